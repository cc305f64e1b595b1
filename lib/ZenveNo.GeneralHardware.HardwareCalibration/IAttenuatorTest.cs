/*
 * Drives the device's attenuators directly. Output and input attenuators are configured one by one
 * through their arrays, and the Supported lists offer the transducers and signals to choose from.
 * Spectra are delivered through NewFft.
 */
using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.HardwareCalibration
{
    /// <summary>
    /// Direct test of the device's attenuators, inputs and monitor outputs.
    /// </summary>
    public interface IAttenuatorTest : IMeasurement
    {
        IOutputAttenuator[] Outputs { get; }

        IInputAttenuator[] Inputs { get; }

        IEnumerable<DirectOutputTransducer> SupportedOutputs { get; }

        IEnumerable<DirectInputTransducer> SupportedInputs { get; }

        IEnumerable<TestSignal> SupportedSignals { get; }

        IMonitorOutput MonitorOutput { get; }

        IMonitorOutput AssistantMonitorOutput { get; }

        double MonitorLevel { get; set; }

        double TalkBackLevel { get; set; }

        bool FftActive { get; }

        /// <summary>
        /// The spacing in Hz between neighbouring values of each spectrum array.
        /// </summary>
        double FftFrequencyStep { get; }

        event NewFftDelegate NewFft;
    }
}
