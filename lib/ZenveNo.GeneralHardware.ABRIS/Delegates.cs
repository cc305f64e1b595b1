/*
 * Delegate types for the events of IABRISMeasurement, from messages and progress data to test end,
 * electrode and probe checks, transducer changes, errors and a synchronized start.
 */
using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.ABRIS
{
    public delegate void OnMessageDelegate(ABRISMessageType type, string message);

    public delegate void OnDataReadyDelegate(ReadyData data);

    public delegate void OnRawDataDelegate(int earSide, double[] samples, int averaging, NoiseState noise);

    /// <summary>
    /// result carries two TestResult values: one for high or both, one for low.
    /// </summary>
    public delegate void OnEndTestDelegate(ABRISTestResult result, int earSide);

    public delegate void OnElectrodeCheckDelegate(int impedance1, int impedance2, int impedance3, int impedance4, int eeg1, int eeg2, int eeg3, int eeg4);

    /// <summary>
    /// status can hold several ABRISProbeStatus bits at once.
    /// </summary>
    public delegate void OnProbeCheckDelegate(ABRISProbeStatus status, string message);

    /// <summary>
    /// choices can mix TransducerType values cast to TransducerChoiceEnum with TestSimultaneously,
    /// which is 100.
    /// </summary>
    public delegate void OnTransducerChangeEventDelegate(TransducerType left, TransducerType right, string message, List<TransducerChoiceEnum> choices, int earSide);

    public delegate void OnTransducerChangeSetDelegate(TransducerType left, TransducerType right);

    public delegate void OnErrorDelegate(string message);

    public delegate void OnSyncStart(TransducerType transducer, int earSide, int stimulus, int intensity1, int intensity2, int rejectionLevel, int residualNoise, int timeOutSec, bool showOutputAsCurve, bool autoStart);
}
