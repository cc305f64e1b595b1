/*
 * Gives the supported outputs, the transducer types each output can take, the transducer setup of
 * each output and the free-field setup. It also loads pre-calibration for chosen outputs and
 * applies the setup.
 */
using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.Audiometer.Calibration
{
    /// <summary>
    /// The setup of the audiometer's outputs.
    /// </summary>
    public interface ICalibrationSetup
    {
        IEnumerable<OutputTransducer> SupportedOutputs { get; }

        IEnumerable<TransducerType> GetSupportedTransducerTypes(OutputTransducer output);

        ITransducerSetup GetTransducerSetup(OutputTransducer output);

        IFreeFieldSetup FreeFieldSetup { get; }

        void LoadPreCalibration(OutputTransducer[] outputs);

        void Apply();
    }
}
