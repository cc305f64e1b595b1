using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.ABRIS.Calibration
{
    /// <summary>
    /// The ABRIS calibration standard: frequencies, levels and default values per transducer and output.
    /// </summary>
    public interface IAbrisStandard
    {
        double GetDefaultCalibrationLevel(TransducerType transducerType, OutputTransducer outputTransducer, SignalType signalType, int frequency);

        IEnumerable<CalibrationInfo> GetCalibrationInfos(TransducerType transducerType, OutputTransducer outputTransducer);
    }
}
