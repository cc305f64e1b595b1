namespace ZenveNo.License.Enumerators
{
    /// <summary>
    /// The device's licence codes: a module code and a feature code are sent together. A code is
    /// named as its GeneralTypes member, or with "Titan" in front, so that the device can map the
    /// general names to its codes. Features 0x9000 to 0x9FFF are special features, asked with the
    /// feature first.
    /// </summary>
    public enum Types
    {
        None = 0,

        // Modules
        TitanImpedance = 0x0001,
        TitanDPOaeProduct = 0x0002,
        TitanTEOAE = 0x0003,
        TitanABRIS = 0x0004,
        TitanCombinedOverlayModule = 0x0005,
        TitanInfinitytCamera = 0x0006,
        Partner = 0x0010,

        // Suite features
        JawHardwareIoMtsEncoding = 0x9001,

        // DPOAE features
        DPGram = 0x0201,
        DPIo = 0x0202,
        ProbeCheck = 0x0203,
        ViewTemplateData = 0x0204,
        EditTemplateData = 0x0205,
        ExportTemplateData = 0x0206,
        ImportTemplateData = 0x0207,
        DefineTestPoints = 0x0208,
        ViewProbeCheckData = 0x0209,
        ViewResponse = 0x020A,
        EditPP = 0x020B,
        View3DGraph = 0x020C,
        HighFrequencyRange = 0x020D,
        TestPoints20 = 0x020E,
        PCControlled = 0x020F,

        // Impedance features
        Tympanometry = 0x0101,
        ManualTympanometry = 0x0102,
        ReflexThreshold = 0x0103,
        ReflexGrowth = 0x0104,
        ReflexDecay = 0x0105,
        ReflexLatency = 0x0106,
        ReflexContra = 0x0107,
        HighProbeTone = 0x0108,
        ETF1 = 0x0109,
        ETF2 = 0x010A,
        ETF3 = 0x010B,
        SweptProbeTone = 0x010C,
        WideBandTympanometry = 0x010D,
        WideBandAbsorbance = 0x010E,
        WideBandReflex = 0x010F,
        ClassificationPredictors = 0x0110,
        ResearchData = 0x0111,

        // TEOAE features
        TEOAE_OAE_MODE_TEOAE = 0x0301,
        TEOAE_OAE_MODE_SOAE = 0x0302,
        TEOAE_OAE_MODE_CLINICALCE_CE2 = 0x0303,
        TEOAE_FREQUENCY_RANGE = 0x0304,
        TEOAE_NUMBER_OF_BANDS = 0x0305,
        TEOAE_NORM_DATA = 0x0306,
        TEOAE_EXTEND_TEST_TIME = 0x0307,
        TEOAE_EXTEND_CAPABILITIES = 0x0308,
        TEOAE_FFT_DISPLAY = 0x0309,
        TEOAE_ADVANCED_DISPLAY = 0x030A,
        TEOAE_FLEXIBLE_SEGMENTATION_AND_BAND_CONFIG = 0x030B,
        TEOAE_PRESSURIZED = 0x030C,
        TEOAE_PC_CONTROLLED = 0x030D,

        // ABRIS features: 0x0400 plus the number of the ABRIS module's LicenseType
        ABRIS_CLICK = 0x0401,
        ABRIS_CHIRP = 0x0402,
        ABRIS_HILOCHIRP = 0x0403,
        ABRIS_RESIDUAL_NOISE = 0x0404,
        ABRIS_WEIGHTING = 0x0405,
        ABRIS_INTENSITY = 0x0406,
        ABRIS_TIME_LIMIT = 0x0407,
        ABRIS_PC_CONTROLLED = 0x0408,
        ABRIS_NB_CHIRP = 0x0409,

        // Partner device features
        PARTNER_CLINICAL_INTENSITY = 0x1001,
        ILPA_CLINICAL_INTENSITY = 0x1002,

        /// <summary>
        /// Every module: the module a licence key is read for before any module was asked about.
        /// </summary>
        All = 0xFFFF
    }
}
