using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.OAE.Calibration
{
    /// <summary>
    /// The DPOAE calibration standard: frequencies, levels and default values per transducer and output.
    /// </summary>
    public interface IDpoaeStandard
    {
        double GetDefaultCalibrationLevel(TransducerType transducerType, OutputTransducer outputTransducer, SignalType signalType, int frequency);

        IList<int> GetFrequencies(OutputTransducer outputTransducer, TransducerType transducerType, SignalType signalType);

        CalibrationInfo GetCalibrationInfo(TransducerType transducerType, OutputTransducer outputTransducer, SignalType signalType, int frequency);

        IEnumerable<CalibrationInfo> GetCalibrationInfos(TransducerType transducerType, OutputTransducer outputTransducer);
    }
}
