using System.Collections.Generic;
using ZenveNo.GeneralHardware.ABRIS.Calibration;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using ZenveNo.GeneralHardware.OAE.Calibration;

namespace ZenveNo.GeneralHardware.Common.Calibration
{
    /// <summary>
    /// The transducers connected to the device's outputs.
    /// </summary>
    public interface ICalibrationSetup
    {
        IEnumerable<OutputTransducer> SupportedOutputs { get; }

        /// <summary>
        /// The transducer type connected to an output.
        /// </summary>
        TransducerType this[OutputTransducer output] { get; set; }

        IEnumerable<TransducerType> GetSupportedTransducerTypes(OutputTransducer outputTransducer);

        /// <summary>
        /// Sends the changed transducer types to the device.
        /// </summary>
        void Apply();

        void Reload();

        CableType CableType { get; }

        void ProgramCableType(CableType cableType, TransducerType transducerType);

        IImpedanceSetup ImpedanceSetup { get; }

        IAbrisSetup AbrisSetup { get; }

        IDpoaeSetup DpoaeSetup { get; }
    }
}
