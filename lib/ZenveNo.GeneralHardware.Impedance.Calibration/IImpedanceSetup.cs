using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The transducers on the impedance outputs and their default calibration.
    /// </summary>
    public interface IImpedanceSetup
    {
        IEnumerable<OutputTransducer> SupportedOutputs { get; }

        TransducerType this[OutputTransducer outputTransducer] { get; }

        void SetDefaultCalibrations(OutputTransducer outputTransducer);

        void Apply(OutputTransducer outputTransducer);
    }
}
