using System;
using ZenveNo.License.Enumerators;
using ZenveNo.License;
using ZenveNo.GeneralHardware;
using TEConfig;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// Class for reading licences from device and calculate what license is valid
    /// </summary>
    public class LicenseManager
    {
        /// <summary>
        /// Instance used in the class
        /// </summary>
        private static LicenseManager instance;

        /// <summary>
        /// To indicate if the system has a license for Clinical OAE
        /// </summary>
        private bool hasTEOAELicense = true;

        /// <summary>
        /// To indicate if the system has a license for Survey OAE
        /// </summary>
        private bool hasSOAELicense = true;

        /// <summary>
        /// To indicate if the system has a license for Clinical Click OAE
        /// </summary>
        private bool hasCE2OAELicense = true;

        /// <summary>
        /// To indicate if the system has a license for Advanded Display
        /// </summary>
        private bool hasAdvancedDisplayLicense = true;

        /// <summary>
        /// To indicate if the system has a license for FFT Display
        /// </summary>
        private bool hasFftDisplayLicense = true;

        /// <summary>
        /// To indicate if the system has a license for Flexible Segmantation & Band Configuration
        /// </summary>
        private bool hasFlexibleSegmentationBandConfigLicense = true;

        /// <summary>
        /// To indicate if the system has a license for Frequency Range
        /// </summary>
        private bool hasFrequencyRangeLicense = true;

        /// <summary>
        /// To indicate if the system has a license for Norm Data
        /// </summary>
        private bool hasNormDataLicense = true;

        /// <summary>
        /// To indicate if the system has a license for Number Of Bands
        /// </summary>
        private bool hasNumberOfBandsLicense = true;

        /// <summary>
        /// To indicate if the system has a license for Pressurized
        /// </summary>
        private bool hasPressurizedLicense = true;

        /// <summary>
        /// To indicate if the system has a license for Extended Capabilities
        /// </summary>
        private bool hasExtendCapabilitiesLicense = true;

        /// <summary>
        /// To indicate if the system has a license for Extended Test Time
        /// </summary>
        private bool hasExtendedTestTimeLicense = true;

        /// <summary>
        /// To indicate if the system has a license for PC Controlled
        /// </summary>
        private bool hasPCControlledLicense = true;

        /// <summary>
        /// To indicate if the system has a license for Clinical intensity
        /// </summary>
        private bool hasClinicalIntensityLicense = true;

        /// <summary>
        /// Minimal clinical frequency
        /// </summary>
        public static int MinClinicalFrequency = 500;

        /// <summary>
        /// Maximual clinical frequency
        /// </summary>
        public static int MaxClinicalFrequency = 5500;



        /// <summary>
        /// Constructor of the class, all licences are valid until they are read from a device
        /// </summary>
        private LicenseManager()
        {
        }

        /// <summary>
        /// Because of this class is a singleton, an instance is required
        /// </summary>
        /// <returns></returns>
        public static LicenseManager Instance()
        {
            // Lazy creation without locking, so the first call must not race with another thread
            // or two instances can exist.
            if (instance == null) instance = new LicenseManager();
            return instance;
        }

        /// <summary>
        /// Read the licence from a Hardware
        /// </summary>
        /// <param name="hardware"></param>
        public void ReadLicense(IGeneralHardware hardware)
        {
            // With no hardware or no license interface the flags keep their previous values, which
            // start out all true, so every feature stays enabled until a device reports otherwise.
            if (hardware == null) return;
            ILicense license = hardware.GetInterface<ILicense>();
            if (license == null) return;

            // Every general flag is overwritten on each read, so a later device with fewer
            // licenses turns features off again.
            this.hasTEOAELicense = license.IsLicensedGeneral(GeneralTypes.TEOAE, GeneralTypes.TEOAE_OAE_MODE_TEOAE);
            this.hasSOAELicense = license.IsLicensedGeneral(GeneralTypes.TEOAE, GeneralTypes.TEOAE_OAE_MODE_SOAE);
            this.hasCE2OAELicense = license.IsLicensedGeneral(GeneralTypes.TEOAE, GeneralTypes.TEOAE_OAE_MODE_CLINICALCE_CE2);
            this.hasFrequencyRangeLicense = license.IsLicensedGeneral(GeneralTypes.TEOAE, GeneralTypes.TEOAE_FREQUENCY_RANGE);
            this.hasNumberOfBandsLicense = license.IsLicensedGeneral(GeneralTypes.TEOAE, GeneralTypes.TEOAE_NUMBER_OF_BANDS);
            this.hasNormDataLicense = license.IsLicensedGeneral(GeneralTypes.TEOAE, GeneralTypes.TEOAE_NORM_DATA);
            this.hasExtendedTestTimeLicense = license.IsLicensedGeneral(GeneralTypes.TEOAE, GeneralTypes.TEOAE_EXTEND_TEST_TIME);
            this.hasExtendCapabilitiesLicense = license.IsLicensedGeneral(GeneralTypes.TEOAE, GeneralTypes.TEOAE_EXTEND_CAPABILITIES);
            this.hasFftDisplayLicense = license.IsLicensedGeneral(GeneralTypes.TEOAE, GeneralTypes.TEOAE_FFT_DISPLAY);
            this.hasAdvancedDisplayLicense = license.IsLicensedGeneral(GeneralTypes.TEOAE, GeneralTypes.TEOAE_ADVANCED_DISPLAY);
            this.hasFlexibleSegmentationBandConfigLicense = license.IsLicensedGeneral(GeneralTypes.TEOAE, GeneralTypes.TEOAE_FLEXIBLE_SEGMENTATION_AND_BAND_CONFIG);
            this.hasPressurizedLicense = license.IsLicensedGeneral(GeneralTypes.TEOAE, GeneralTypes.TEOAE_PRESSURIZED);
            this.hasPCControlledLicense = license.IsLicensedGeneral(GeneralTypes.TEOAE, GeneralTypes.TEOAE_PC_CONTROLLED);

            // Clinical intensity is only re-read for Partner64 and Partner68 hardware; on any other
            // hardware the flag keeps its earlier value, true at start.
            if (TEConfig.TEConfig.Configuration.HardwareID == Configuration.HardwareId.Partner64)
                this.hasClinicalIntensityLicense = (TEConfig.TEConfig.Configuration.HardwareID == Configuration.HardwareId.Partner64) &&
                    license.IsLicensed(Types.Partner, Types.PARTNER_CLINICAL_INTENSITY);

            // Partner68 checks a different license type than Partner64, although both are read under the
            // Partner group.
            if (TEConfig.TEConfig.Configuration.HardwareID == Configuration.HardwareId.Partner68)
                this.hasClinicalIntensityLicense = (TEConfig.TEConfig.Configuration.HardwareID == Configuration.HardwareId.Partner68) &&
                    license.IsLicensed(Types.Partner, Types.ILPA_CLINICAL_INTENSITY);
        }

        /// <summary>
        /// To indicate if a Licence for a specific variable exist
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool HasLicense(LicenseType type)
        {
            // Both TestCapabilities and ExtendedTestTime are separate flags, so each maps to its own
            // field.
            if (type == LicenseType.TEOAE) return this.hasTEOAELicense;
            if (type == LicenseType.CEOAE) return this.hasCE2OAELicense;
            if (type == LicenseType.SOAE) return this.hasSOAELicense;
            if (type == LicenseType.AdvancedDisplay) return this.hasAdvancedDisplayLicense;
            if (type == LicenseType.FftDisplay) return this.hasFftDisplayLicense;
            if (type == LicenseType.FrequencyBandConfig) return this.hasFlexibleSegmentationBandConfigLicense;
            if (type == LicenseType.FrequencyRange) return this.hasFrequencyRangeLicense;
            if (type == LicenseType.NormData) return this.hasNormDataLicense;
            if (type == LicenseType.NumberOfBands) return this.hasNumberOfBandsLicense;
            if (type == LicenseType.Pressurized) return this.hasPressurizedLicense;
            if (type == LicenseType.TestCapabilities) return this.hasExtendCapabilitiesLicense;
            if (type == LicenseType.ExtendedTestTime) return this.hasExtendedTestTimeLicense;
            if (type == LicenseType.ClinicalIntensity) return this.hasClinicalIntensityLicense;
            if (type == LicenseType.PC_CONTROLLED) return this.hasPCControlledLicense;
            // Any type not listed here is reported as unlicensed.
            return false;
        }

        public int MinFrequency
        {
            get
            {
                // With the frequency range license the limits come from the public static fields,
                // so changing those fields changes the licensed range for every caller.
                if (this.hasFrequencyRangeLicense) return MinClinicalFrequency;
                // Without the license the lower limit is 840 instead of 500 by default.
                return 840;
            }
        }

        public int MaxFrequency
        {
            get
            {
                if (this.hasFrequencyRangeLicense) return MaxClinicalFrequency;
                // Without the license the upper limit is 4800 instead of 5500 by default, giving a
                // usable span of 840 to 4800.
                return 4800;
            }
        }

        public int MaxBandCount
        {
            get
            {
                // The band limit rises from 6 to 100 when the number of bands license is present.
                if (this.hasNumberOfBandsLicense) return 100;
                return 6;
            }
        }

        public int MinIntensity
        {
            get
            {
                // Clinical intensity widens the range at both ends, from 60 to 84 up to 30 to 90.
                if (this.hasClinicalIntensityLicense) return 30;
                return 60;
            }
        }

        public int MaxIntensity
        {
            get
            {
                if (this.hasClinicalIntensityLicense) return 90;
                return 84;
            }
        }

        public bool BandConfiguration
        {
            get
            {
                return this.hasFlexibleSegmentationBandConfigLicense;
            }
        }

        public bool AdvancedDisplay
        {
            get
            {
                return this.hasAdvancedDisplayLicense;
            }
        }

        public bool Pressurized
        {
            get
            {
                return this.hasPressurizedLicense;
            }
        }

        public bool ExtendedTestTime
        {
            get
            {
                return this.hasExtendedTestTimeLicense;
            }
        }

        public bool ExtendTesting
        {
            get
            {
                return this.hasExtendCapabilitiesLicense;
            }
        }

        public bool FFTView
        {
            get
            {
                return this.hasFftDisplayLicense;
            }
        }

        public bool NormData
        {
            get
            {
                return this.hasNormDataLicense;
            }
        }

        public bool PCControlled
        {
            get
            {
                return this.hasPCControlledLicense;
            }
        }
    }
}
