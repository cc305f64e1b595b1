using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The impedance calibration standard: frequencies, levels and default values per transducer and output.
    /// </summary>
    public interface IImpedanceStandard
    {
        IList<int> GetFrequencies(OutputTransducer outputTransducer, TransducerType transducerType, SignalType signalType);

        double GetDefaultCalibrationLevel(TransducerType transducerType, OutputTransducer outputTransducer, SignalType signalType, int frequency);

        IEnumerable<CalibrationInfo> GetCalibrationInfos(TransducerType transducerType, OutputTransducer outputTransducer);
    }
}
