/*
 * Mutable holder for manual tympanometry recording state, with the pressure level label defaulting
 * to "NONE".
 */
namespace ZALNERO.Titan.Suite.Impedance.ManualTestInfo
{
    public class ManualTympTestInfo
    {
        public int desiredPressure;
        public bool clearData;
        public bool isRecording;
        public string ManualPressureLevel = "NONE";
    }
}
