namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>The various license types, given as bit numbers.</summary>
    public enum LicenseType
    {
        /// <summary>No license</summary>
        NONE = 0x0,

        /// <summary>Custom frequency range</summary>
        FrequencyRange = 0x1,

        /// <summary>Number of bands</summary>
        NumberOfBands = 0x02,

        /// <summary>Normatives</summary>
        NormData = 3,

        /// <summary>Extended test time</summary>
        ExtendedTestTime = 4,

        /// <summary>Test capabilities</summary>
        TestCapabilities = 5,

        /// <summary>FFT display</summary>
        FftDisplay = 6,

        /// <summary>Advanced Display</summary>
        AdvancedDisplay = 7,

        /// <summary>Frequency band configuration</summary>
        FrequencyBandConfig = 8,

        /// <summary>Pressurized mode</summary>
        Pressurized = 9,

        /// <summary>Clinical stimulus intensity</summary>
        ClinicalIntensity = 16,

        /// <summary>Transient evoked otoacoustic emissions</summary>
        TEOAE = 10,

        /// <summary>Spontaneous otoacoustic emissions</summary>
        SOAE = 11,

        /// <summary>Constant-artifact otoacoustic emissions</summary>
        CEOAE = 12,

        /// <summary>PC controlled license</summary>
        PC_CONTROLLED = 13
    }
}
