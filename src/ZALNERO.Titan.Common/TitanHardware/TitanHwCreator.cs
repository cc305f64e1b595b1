/*
 * Creates IGeneralHardware instances: a Titan device set up with a PC connection type or from pid,
 * or a simulated device. It also holds a data folder path shared by all callers.
 */
using System;
using ZenveNo.GeneralHardware;
using ZALNERO.Titan.Common.Simulated;

namespace ZALNERO.Titan.Common.TitanHardware
{
    public static class TitanHwCreator
    {
        private static string dataPath;

        static TitanHwCreator()
        {
            // Built from the common application-data folder and ends with a backslash; a value
            // assigned through DataPath replaces it exactly as given.
            dataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Evrovex\Titan Suite\";
        }

        public static string DataPath
        { 
            get { return dataPath;}
            set { dataPath = value; }
        }

        public static IGeneralHardware CreateHardware(PcConnectionType pcConnectionType = PcConnectionType.PcControlled)
        {
            return new TitanHardware { PcConnectionType = pcConnectionType };
        }

        public static IGeneralHardware CreateHardware(int pid)
        {
            return new TitanHardware(pid);
        }

        public static IGeneralHardware CreateSimulatedHardware()
        {
            return new SimulatedHardware();
        }
    }
}
