using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.ABRIS.Calibration
{
    /// <summary>
    /// The transducers on the ABRIS outputs and their default calibration.
    /// </summary>
    public interface IAbrisSetup
    {
        IEnumerable<OutputTransducer> SupportedOutputs { get; }

        TransducerType this[OutputTransducer outputTransducer] { get; }

        void SetDefaultCalibrations(OutputTransducer outputTransducer);

        void Apply(OutputTransducer outputTransducer);
    }
}
