using System.IO;

namespace Tests.Device
{
    /// <summary>
    /// The simulated hardware keeps its device files in this folder under the program data
    /// (TitanHwCreator.DataPath); tests set it aside with ProgramData.
    /// </summary>
    internal static class Simulation
    {
        public static readonly string DataFolder = Path.Combine("Evrovex", "Titan Suite", "SimulatedHardwareData");
    }
}
