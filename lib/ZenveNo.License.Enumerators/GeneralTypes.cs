namespace ZenveNo.License.Enumerators
{
    /// <summary>
    /// Modules and features as the suite and its modules ask for them. A device maps each one to
    /// its own code by name (see Types); every member has its own value, since the name is read
    /// back from the value.
    /// </summary>
    public enum GeneralTypes
    {
        /// <summary>
        /// No module, or no feature: the module itself is asked about.
        /// </summary>
        None = 0,

        // Modules
        Impedance,
        DPOaeProduct,
        TEOAE,
        ABRIS,
        CombinedOverlayModule,
        /// <summary>
        /// The suite's data transfer with the device.
        /// </summary>
        InfinitytCamera,

        // Suite features
        TitanUploadSessions,
        TitanQuickTransferInCombinedProtocols,
        JawHardwareIoMtsEncoding,

        // DPOAE features
        DPGram,
        DPIo,
        ProbeCheck,
        ViewTemplateData,
        EditTemplateData,
        ExportTemplateData,
        ImportTemplateData,
        DefineTestPoints,
        ViewProbeCheckData,
        ViewResponse,
        EditPP,
        View3DGraph,
        HighFrequencyRange,
        TestPoints20,
        PCControlled,

        // Impedance features
        Tympanometry,
        ManualTympanometry,
        ReflexThreshold,
        ReflexGrowth,
        ReflexDecay,
        ReflexLatency,
        ReflexContra,
        HighProbeTone,
        ETF1,
        ETF2,
        ETF3,
        SweptProbeTone,
        WideBandTympanometry,
        WideBandAbsorbance,
        WideBandReflex,
        ClassificationPredictors,
        ResearchData,

        // TEOAE features
        TEOAE_OAE_MODE_TEOAE,
        TEOAE_OAE_MODE_SOAE,
        TEOAE_OAE_MODE_CLINICALCE_CE2,
        TEOAE_FREQUENCY_RANGE,
        TEOAE_NUMBER_OF_BANDS,
        TEOAE_NORM_DATA,
        TEOAE_EXTEND_TEST_TIME,
        TEOAE_EXTEND_CAPABILITIES,
        TEOAE_FFT_DISPLAY,
        TEOAE_ADVANCED_DISPLAY,
        TEOAE_FLEXIBLE_SEGMENTATION_AND_BAND_CONFIG,
        TEOAE_PRESSURIZED,
        TEOAE_PC_CONTROLLED,

        // ABRIS features (in the order of the ABRIS module's LicenseType)
        ABRIS_CLICK,
        ABRIS_CHIRP,
        ABRIS_HILOCHIRP,
        ABRIS_RESIDUAL_NOISE,
        ABRIS_WEIGHTING,
        ABRIS_INTENSITY,
        ABRIS_TIME_LIMIT,
        ABRIS_PC_CONTROLLED,
        ABRIS_NB_CHIRP
    }
}
