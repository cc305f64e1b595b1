using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The probe fit picture of one bulk packet while no test runs: the stimulus (spike) over time
    /// in ms and its spectrum over frequency in kHz.
    /// </summary>
    public class TEProbeData
    {
        public XYPoint[] spikeTime;
        public XYPoint[] spikeFrequency;

        public TEProbeData(int timeCount, int frequencyCount)
        {
            spikeTime = new XYPoint[timeCount];
            spikeFrequency = new XYPoint[frequencyCount];
        }
    }
}
