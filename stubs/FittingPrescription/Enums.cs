// Stand-in for the outside licensed fitting prescription library (ZenveNo.FittingPrescription): the settings types REM stores; no prescription formula, no targets.
namespace ZenveNo.FittingPrescription
{
    /// <summary>
    /// The prescription rule.
    /// </summary>
    public enum FittingPrescriptionType
    {
        NAL_NL1,
        DSLMIO
    }

    /// <summary>
    /// Gain kept in reserve above the prescription.
    /// </summary>
    public enum ReserveGain
    {
        dB0,
        dB5,
        dB10,
        dB15
    }

    /// <summary>
    /// The direction the sound comes from, seen from the head.
    /// </summary>
    public enum AzimuthAngle
    {
        Zero,
        FortyFive,
        Ninety
    }

    /// <summary>
    /// The client's age group.
    /// </summary>
    public enum Age
    {
        Undef,
        Adult
    }

    /// <summary>
    /// Adult or paediatric client (the library spells the latter Patriatic).
    /// </summary>
    public enum ClientType
    {
        Adult,
        Patriatic
    }

    /// <summary>
    /// One or two hearing aids.
    /// </summary>
    public enum HearingAidNumbers
    {
        Unilateral,
        Bilateral
    }

    /// <summary>
    /// The style of hearing aid.
    /// </summary>
    public enum HearingAidStyle
    {
        BTE,
        ITE,
        ITC,
        CIC,
        Body
    }

    /// <summary>
    /// The vent of the earmould.
    /// </summary>
    public enum VentTypes
    {
        None,
        OCCLUDED,
        TIGHT,
        OPEN
    }

    /// <summary>
    /// The transducer the audiogram was measured with.
    /// </summary>
    public enum Transducers
    {
        TDH,
        INSERT_TIP,
        INSERT_EARMOLD,
        FreeField
    }

    /// <summary>
    /// The tubing of the hearing aid (NAL-NL1).
    /// </summary>
    public enum TubingNAL_NL1
    {
        None,
        No13,
        ThinTube
    }

    /// <summary>
    /// The output limit applied to the targets (NAL-NL1).
    /// </summary>
    public enum LimitNAL_NL1
    {
        None,
        MPO
    }

    /// <summary>
    /// The hearing aid's circuit (DSL m[i/o]).
    /// </summary>
    public enum CircuitTypeDSL_mi_o
    {
        Linear,
        WDRC
    }

    /// <summary>
    /// The listening environment (DSL m[i/o]).
    /// </summary>
    public enum EnvironmentTypeDSL_mi_o
    {
        Quiet,
        Noise
    }

    /// <summary>
    /// The signal the targets are verified with.
    /// </summary>
    public enum VerificationSignal
    {
        Speech,
        PureTone
    }
}
