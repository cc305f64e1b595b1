using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.OAE.Calibration
{
    /// <summary>
    /// The transducers on the DPOAE outputs and their default calibration.
    /// </summary>
    public interface IDpoaeSetup
    {
        IEnumerable<OutputTransducer> SupportedOutputs { get; }

        TransducerType this[OutputTransducer outputTransducer] { get; }

        void SetDefaultCalibrations(OutputTransducer outputTransducer);

        void Apply(OutputTransducer outputTransducer);
    }
}
