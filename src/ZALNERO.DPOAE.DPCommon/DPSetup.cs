using System;
using System.Xml.Serialization;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// Custom stopping criteria for DP and noise stablity
    /// </summary>
    public enum StabilityStopCriteria
    {
        /// <summary>
        /// Numeric values are fixed and may be stored in settings; do not renumber.
        /// </summary>
        Fast = 1, // 2dB noise stability with 0dB Margin
        Medium = 2, // 2dB noise stability with -1dB Margin
        Precise = 3, // 1dB noise stability with 0dB Margin
    }

    public enum DisplayView { SingleView, DoubleView }
    public enum EarPressureType { Undefined = 0, Ambient=1, Peak=2}

    /// <summary>
    /// Use a bitfield to enable different options with a single flags set
    /// </summary>
    [Flags]
    public enum Features
    {
        None = 0,
        // Enable displaying of the norm data library as identifier mode in the data viewer
        DisplayOfNormData = 0x01,
        // Give the user the ability to edit the norm database
        EditingOfNormData = 0x02,
        ExportImportNormData = 0x04, // Not used
        DPGramTest = 0x08, // Not used
        MultipleTestRecordings = 0x10, // Not used
        DPIOTest = 0x20, // Not used
        DisplayProbeCheckData = 0x40,
        AdvancedSettings = 0x80, // Not used
        PeakPressureOption = 0x100, // Not used
        ManualPressureEqualization = 0x200, // Not used
        CustomStopCriteria = 0x400,  // Not used
        CustomDPCriteria = 0x800,
        CustomPassReferCriteria = 0x1000, // Not used
        DisplayOfZoom = 0x2000, // Not used
        RegulateRejectionLevel = 0x4000, // Not used
        PCOperation = 0x8000, // Not used
        CreateProtocols = 0x10000 // Not used
    }

    /// <summary>
    /// Stop testing after DP found. Note that residual noise and noise stability are the 
    /// important stop conditions for final measurements
    /// </summary>
    [Flags]
    public enum StopCondition
    {
        /// <summary>
        /// Test DP until residual noise or until the DP noise stability stopping criteria
        /// </summary>
        None = 0,
        /// <summary>
        /// Stop testing after DP found. Note that residual noise and noise stability 
        /// are the important factors for stoping criteria on final measurements.
        /// </summary>
        DPFound = 1,
        /// <summary>
        /// Stop testing after residual noise criteria is met
        /// </summary>
        ResidualNoise = 2,
        /// <summary>
        /// Stop testing after stability noise criteria is met
        /// </summary>
        NoiseStability = 4,
        /// <summary>
        /// Used to compare bitmask against all enabled stopping critepa
        /// </summary>
        All = 7,
    }

    /// <summary>
    /// Custom DP criteria
    /// </summary>
    [Flags]
    public enum DPCriteria
    {
        /// <summary>
        /// No criteria
        /// </summary>
        None = 0,

        /// <summary>
        /// Need to have SN relation
        /// </summary>
        SignalNoiseRelation = 0x01,

        /// <summary>
        /// Need to have DP high reliability 
        /// </summary>
        Reliability = 0x02,

        /// <summary>
        /// Specific DP stability setting
        /// </summary>
        DpStability = 0x04,

        /// <summary>
        /// Need to be above minimum level to pass
        /// </summary>
        MinimumLevel = 0x08,
    }

    /// <summary>
    /// Stability not used
    /// </summary>
    public enum DPStability
    {
        /// <summary>
        /// Value equals the stability step in dB.
        /// </summary>
        Off = 0,
        TwoDb = 2,
        FourDb = 4
    }
}
