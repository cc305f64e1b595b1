namespace ZenveNo.AudiogramSuiteAndModuleInterface
{
    /// <summary>
    /// Method of sound transmission to the inner ear.
    /// </summary>
    public enum ConductionTypes
    {
        /// <summary>
        /// AC is 0, so a default-initialised ConductionTypes field reads AC, not None.
        /// </summary>
        AC,  // Air Conduction with ear covered
        BC,  // Bone Conduction
        FF,  // Free Field
        IP,  // Impedance testing
        None // Unknown or not applicable
    }

    /// <summary>
    /// Type of sound input to audiometer.
    /// </summary>
    public enum InputTypes
    {
        Undefined = -1,
        /// <summary>
        /// Tone is 0 and is therefore the default, not Undefined (-1).
        /// </summary>
        Tone,
        WarbleTone,
        NB,
        WN,
        SN,
        CD,
        MIC,
        Wavefile,
        TEN_Noise,
        PedNoise
    }
    /// <summary>
    /// Method of intensity setting.
    /// </summary>
    public enum IntesityStatus
    {
        Undefined = -1,
        /// <summary>
        /// Intensity is determined by the user.
        /// </summary>
        Passive = 0,
        /// <summary>
        /// User is adapting the intensity.
        /// </summary>
        Running,
        /// <summary>
        /// Ready to adapt (Arrow buttons are be pressed)
        /// </summary>
        Waiting
    }

    /// <summary>
    /// Method of stimuli chopping.
    /// </summary>
    public enum PulseType
    {
        /// <summary>
        /// Multi is 0 and is the default for an unset field.
        /// </summary>
        Multi,
        Single,
        Continuous,
    }

    /// <summary>
    /// Thresholds can be saved under different measurement types.
    /// </summary>
    public enum MeasurementTypes
    {
        Undefined = -1,
        /// <summary>
        /// HL is 0, so an unset field reads HL. SDS1..SDS3 are 3..5 and SRT is 6.
        /// </summary>
        HL,
        MCL,
        UCL,
        SDS1,
        SDS2,
        SDS3,
        SRT,
        TT
    }

    /// <summary>
    /// Thresholds can be saved under different measurement types.
    /// </summary>
    public enum SpeechMeasurementTypes
    {
        Undefined = -1,
        /// <summary>
        /// SRT is 0 here but 6 in MeasurementTypes. WR1 is pinned to 3, so WR1..WR3 are 3..5, the
        /// same numbers as SDS1..SDS3, while SRT does not line up. Cast between the two enums with
        /// care.
        /// </summary>
        SRT,
        WR1 = 3,
        WR2,
        WR3,
    }

    public enum SubMeasurementTypes
    {
        Undefined = -1,
        /// <summary>
        /// HL, MCL and UCL (0..2) have the same numbers as in MeasurementTypes. TT is 3 here but 7
        /// there.
        /// </summary>
        HL,
        MCL,
        UCL,
        TT,
    }

    /// <summary>
    /// Thresholds are tagged with this field.
    /// </summary>
    public enum THCondidtion
    {
        Undefined = -1,

        Unaided = 0,
        Aided,
    }

    /// <summary>
    /// Status of a threshold point in an audiogram.
    /// </summary>
    public enum ThresholdStatus
    {
        Undefined = -1,
        /// <summary>
        /// Heard is 0, so an unset status reads Heard rather than Undefined.
        /// </summary>
        Heard = 0,
        NotHeard,
        NoReaction,
        HeardCenter,
        HeardRight,
        HeardLeft,
        CouldNotTest,
        DidNotTest,
    }

    /// <summary>
    /// Type of Transducer
    /// </summary>
    public enum TransducerTypes
    {
        /// <summary>
        /// Undefined is 0, so an unset transducer reads Undefined.
        /// </summary>
        Undefined = 0,
        TDH39,
        HDA200,
        HDA280,
        B71,
        A20,
        EAR3A,
        EAR5A,
        CIR22,
        KossR80,
        Holmco8103,
        DD45,
        BKH10,
        FreeFieldPower,
        FreeFieldLine,
        FreeFieldSpeaker,
        HDA300,
        B81,
        IP30,
    }

    /// <summary>
    /// Enums for the type of Curves on an audiogram.
    /// </summary>
    public enum AUDCurveType
    {
        Undefined = 0,
        ResultCurve,
        CorrectedCurve,
        AdjustedCurve,
        FreeCurve

    }

    /// <summary>
    /// Style for the lines in the audiogram
    /// </summary>
    public enum LineTypes
    {
        /// <summary>
        /// Solid is 0 and is the default style.
        /// </summary>
        Solid,
        Dashed,
        Dotted,
        None
    }

    public enum SpeechMaterial
    {
        Unknown = -1,
        Words,
        Numbers,
        Sentences,
    }

    /// <summary>
    ///     SingleSyllabic - the speech material has single syllable
    ///     MultiSyllabic  - multi syllable
    /// </summary>
    public enum Syllabic
    {
        Unknown = -1,
        SingleSyllabic,
        MultiSyllabic
    }

    public enum TestType
    {
        /// <summary>
        /// No member has the value 0, so default(TestType) is an unnamed value rather than
        /// Undefined.
        /// </summary>
        Undefined = -1,
        Tone = 1,
        Speech = 2,
        MLD = 3,
        Weber = 4,
        SISI = 5,
        HLS= 6,
        MHA = 7,
        Knaster=8,
        QuickSIN=9,
        HoertechOldenburger=10,
        ToneDecay=11,
        HughsonWestlake = 12,
        Ael = 13,
        Bekesy = 14,
        Uml = 15,
        Abr = 16,
        Dpoae2 = 17,
        AutoTymp = 18
    }
}
