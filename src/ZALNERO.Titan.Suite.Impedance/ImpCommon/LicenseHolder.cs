/*
 * Keeps one shared set of impedance licence flags that the screens query by test type. Instance
 * creates the holder on first use. InitLicenseManager replaces the flags with what the device's
 * licence interface reports, and InitSimulationLicense sets them all. Both methods, and UpdateUI,
 * end by raising LicenseChangeEvent so that subscribers read the flags again. HasLicense and
 * GetLicenseList turn TestType values into flags, and Pause always counts as allowed.
 */
using System.Collections.Generic;
using ZenveNo.GeneralHardware;
using ZenveNo.License;
using ZenveNo.License.Enumerators;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpCommon
{
    /// <summary>
    /// Holds the impedance licences read from the device. Until a device grants them every licence
    /// is off; simulation sets them all on.
    /// </summary>
    public class LicenseHolder
    {
        #region Singleton

        /// <summary>
        /// The single instance, held in a static field. It is created on the first Instance call
        /// and kept for the rest of the program.
        /// </summary>
        private static LicenseHolder licenseHolder;

        #endregion

        #region Events

        /// <summary>
        /// Raised with no arguments after each licence update and by UpdateUI. A handler has to
        /// read the properties again to see the new state.
        /// </summary>
        public event LicenseChangeDelegate LicenseChangeEvent;

        #endregion

        #region Public properties

        /// <summary>
        /// The setters are private, so only InitLicenses, InitLicenseManager and
        /// InitSimulationLicense change the flags.
        /// </summary>
        public bool HasLicenseToPCControl { get; private set; }
        public bool HasLicenseToTympanometry { get; private set; }
        public bool HasLicenseToManualTympanometry { get; private set; }
        public bool HasLicenseToReflexThreshold { get; private set; }
        public bool HasLicenseToReflexGrowth { get; private set; }
        public bool HasLicenseToReflexDecay { get; private set; }
        public bool HasLicenseToReflexLatency { get; private set; }
        /// <summary>
        /// ReflexContra, PCControl, ManualTympanometry and HighProbeTone have no TestType case in
        /// HasLicense. They can be checked only through their own properties.
        /// </summary>
        public bool HasLicenseToReflexContra { get; private set; }
        public bool HasLicenseToHighProbeTone { get; private set; }
        public bool HasLicenseToETF1 { get; private set; }
        public bool HasLicenseToETF2 { get; private set; }
        public bool HasLicenseToETF3 { get; private set; }
        public bool HasLicenseToSweptProbeTone { get; private set; }
        public bool HasLicenseToWideBandTympanometry { get; private set; }
        public bool HasLicenseToWideBandAbsorbance { get; private set; }
        public bool HasLicenseToWideBandReflex { get; private set; }
        public bool HasLicenseToClassificationPredictors { get; private set; }
        public bool HasLicenseToResearchData { get; private set; }

        #endregion

        #region Construction

        /// <summary>
        /// The constructor is private, so Instance is the only way to get a holder, and that holder
        /// starts with every flag cleared.
        /// </summary>
        private LicenseHolder()
        {
            InitLicenses();
        }

        public static LicenseHolder Instance()
        {
            // The first call creates the holder. Every later call returns the same object.
            return licenseHolder ?? (licenseHolder = new LicenseHolder());
        }

        #endregion

        #region event methods

        /// <summary>
        /// Reads the licences from the device. A device without the licence interface leaves every
        /// licence off.
        /// </summary>
        /// <param name="hardware">The hardware from which the license information are extracted.</param>
        public void InitLicenseManager(IGeneralHardware hardware)
        {
            // Clearing comes first so that flags from an earlier device do not survive when the
            // new hardware is null or has no licence interface.
            InitLicenses();

            if (hardware != null)
            {
                // A null result means the device offers no licence interface, and every flag then
                // stays false.
                ILicense license = hardware.GetInterface<ILicense>();
                if (license != null)
                {
                    // Each flag asks for the Impedance general type together with one feature, so
                    // a feature licensed under another module does not count here.
                    HasLicenseToPCControl = license.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.PCControlled);
                    HasLicenseToTympanometry = license.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.Tympanometry);
                    HasLicenseToManualTympanometry = license.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.ManualTympanometry);
                    HasLicenseToReflexThreshold = license.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.ReflexThreshold);
                    HasLicenseToReflexGrowth = license.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.ReflexGrowth);
                    HasLicenseToReflexDecay = license.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.ReflexDecay);
                    HasLicenseToReflexLatency = license.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.ReflexLatency);
                    HasLicenseToReflexContra = license.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.ReflexContra);
                    HasLicenseToHighProbeTone = license.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.HighProbeTone);
                    HasLicenseToETF1 = license.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.ETF1);
                    HasLicenseToETF2 = license.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.ETF2);
                    HasLicenseToETF3 = license.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.ETF3);
                    HasLicenseToSweptProbeTone = license.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.SweptProbeTone);
                    HasLicenseToWideBandTympanometry = license.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.WideBandTympanometry);
                    HasLicenseToWideBandAbsorbance = license.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.WideBandAbsorbance);
                    HasLicenseToWideBandReflex = license.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.WideBandReflex);
                    HasLicenseToClassificationPredictors = license.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.ClassificationPredictors);
                    HasLicenseToResearchData = license.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.ResearchData);
                }
            }

            // The event is raised on every path, including null hardware, so the screens can also
            // disable tests that were licensed before.
            InvokeLicenseChanged();
        }

        /// <summary>
        /// Simulated hardware may run every test.
        /// </summary>
        public void InitSimulationLicense()
        {
            // InitLicenses is not called first here, because every flag is overwritten with true
            // anyway.
            HasLicenseToPCControl = true;
            HasLicenseToTympanometry = true;
            HasLicenseToManualTympanometry = true;
            HasLicenseToReflexThreshold = true;
            HasLicenseToReflexGrowth = true;
            HasLicenseToReflexDecay = true;
            HasLicenseToReflexLatency = true;
            HasLicenseToReflexContra = true;
            HasLicenseToHighProbeTone = true;
            HasLicenseToETF1 = true;
            HasLicenseToETF2 = true;
            HasLicenseToETF3 = true;
            HasLicenseToSweptProbeTone = true;
            HasLicenseToWideBandTympanometry = true;
            HasLicenseToWideBandAbsorbance = true;
            HasLicenseToWideBandReflex = true;
            HasLicenseToClassificationPredictors = true;
            HasLicenseToResearchData = true;

            InvokeLicenseChanged();
        }

        /// <summary>
        /// Tells the screens to read the licences again.
        /// </summary>
        public void UpdateUI()
        {
            // The flags are not changed; subscribers only refresh from the current values.
            InvokeLicenseChanged();
        }

        private void InvokeLicenseChanged()
        {
            // With no subscribers the delegate is null, and nothing is raised.
            if (LicenseChangeEvent != null)
            {
                LicenseChangeEvent();
            }
        }

        #endregion

        /// <summary>
        /// Maps a test type to its licence flag. For example, with no device every call returns
        /// false except Pause, which returns true.
        /// </summary>
        public bool HasLicense(TestType testType)
        {
            switch (testType)
            {
                case TestType.Tympanometry:
                    return HasLicenseToTympanometry;
                case TestType.ReflexThreshold:
                    return HasLicenseToReflexThreshold;
                case TestType.ReflexGrowth:
                    return HasLicenseToReflexGrowth;
                case TestType.ReflexDecay:
                    return HasLicenseToReflexDecay;
                case TestType.ReflexLatency:
                    return HasLicenseToReflexLatency;
                case TestType.Etf1:
                    return HasLicenseToETF1;
                case TestType.Etf2:
                    return HasLicenseToETF2;
                case TestType.Etf3:
                    return HasLicenseToETF3;
                case TestType.SweptProbeTone:
                    return HasLicenseToSweptProbeTone;
                case TestType.WideBandTympanometry:
                    return HasLicenseToWideBandTympanometry;
                case TestType.WideBandAbsorbance:
                    return HasLicenseToWideBandAbsorbance;
                case TestType.WideBandReflex:
                    return HasLicenseToWideBandReflex;
                case TestType.ClassificationPredictors:
                    return HasLicenseToClassificationPredictors;
                case TestType.ResearchData:
                    return HasLicenseToResearchData;
                // A pause uses no measurement.
                case TestType.Pause:
                    return true;
                // Test types not listed here are reported as unlicensed.
                default:
                    return false;
            }
        }

        /// <summary>
        /// One entry per test type, in the same order.
        /// </summary>
        public List<bool> GetLicenseList(List<TestType> typeList)
        {
            // The result has the same length and order as typeList. For example, [Tympanometry,
            // Pause, NoTest] with no licences gives [false, true, false].
            List<bool> list = new List<bool>();
            // A null typeList makes the foreach throw a NullReferenceException, and an empty list
            // gives an empty result.
            foreach (TestType testType in typeList)
            {
                list.Add(HasLicense(testType));
            }
            return list;
        }

        #region Methods

        /// <summary>
        /// Every licence starts off.
        /// </summary>
        private void InitLicenses()
        {
            // This method raises no event itself. The constructor runs it silently, and
            // InitLicenseManager raises the event after it finishes.
            HasLicenseToPCControl = false;
            HasLicenseToTympanometry = false;
            HasLicenseToManualTympanometry = false;
            HasLicenseToReflexThreshold = false;
            HasLicenseToReflexGrowth = false;
            HasLicenseToReflexDecay = false;
            HasLicenseToReflexLatency = false;
            HasLicenseToReflexContra = false;
            HasLicenseToHighProbeTone = false;
            HasLicenseToETF1 = false;
            HasLicenseToETF2 = false;
            HasLicenseToETF3 = false;
            HasLicenseToSweptProbeTone = false;
            HasLicenseToWideBandTympanometry = false;
            HasLicenseToWideBandAbsorbance = false;
            HasLicenseToWideBandReflex = false;
            HasLicenseToClassificationPredictors = false;
            HasLicenseToResearchData = false;
        }

        #endregion
    }
}
