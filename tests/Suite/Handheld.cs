using System;
using System.IO;
using System.Linq;
using ZALNERO.Titan.Common.TitanHardware;
using ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.ModuleControlInterface;
using ModuleId = ZenveNo.DatabaseInterface.ModuleId;

namespace Tests.Suite
{
    /// <summary>
    /// What the device's user does away from the computer: a client is tested with a protocol the
    /// suite has put on the device, and the device stores the session with the client. The
    /// simulated device has no hand-held part, so the session is written into its files as the
    /// device stores it: the client's session list (date, data file of each ear, protocol file) and
    /// the data file of the right ear with one tympanometry result.
    /// </summary>
    internal static class Handheld
    {
        private static string DeviceFolder
        {
            get { return Path.Combine(TitanHwCreator.DataPath.Replace('\\', '/'), "SimulatedHardwareData"); }
        }

        /// <summary>
        /// The impedance module's protocol on the device, put there as the suite puts a protocol.
        /// </summary>
        public static int SendTympanometryProtocol(IDeviceSync device, IModule impedance)
        {
            ICombinedProtocolList protocols = device.CombinedProtocolList;
            protocols.Load();
            ICombinedProtocol combined = protocols.NewCombinedProtocol("Tympanometry", ModuleId.None);
            IProtocol protocol = combined.AddProtocol(ModuleId.IMP);
            impedance.ModuleSync.GetProtocolSetup("Tympanometry", protocol);
            combined.AddTest(protocol.TestSetups[0], 0);
            protocols.Save();
            return combined.FileId;
        }

        /// <summary>
        /// Records a tympanometry of the right ear at the time with the protocol, as a session of the
        /// device client of that unique id; each further time adds a session of the left ear alone.
        /// </summary>
        public static void RecordTympanometry(Guid client, DateTime time, int protocolFileId, params DateTime[] leftEarTimes)
        {
            // The index entry of the client: 64 bytes of name, the client file, the session file,
            // the unique id and two reserved numbers.
            string indexFile = Path.Combine(DeviceFolder, "INDEX.BIN");
            byte[] index = File.ReadAllBytes(indexFile);
            int entry = Enumerable.Range(0, index.Length / 96)
                .Single(i => new Guid(index.Skip(i * 96 + 72).Take(16).ToArray()) == client) * 96;
            int directory = BitConverter.ToInt32(index, entry + 64) >> 16;
            BitConverter.GetBytes((directory << 16) | 1).CopyTo(index, entry + 68);
            File.WriteAllBytes(indexFile, index);

            string clientFolder = Path.Combine(DeviceFolder, string.Format("CLI{0:00000}", directory - 2));
            using (BinaryWriter sessions = new BinaryWriter(File.Create(Path.Combine(clientFolder, "SESSION.BIN"))))
            {
                sessions.Write(WriteRawDate(time));
                sessions.Write((directory << 16) | 2);   // right ear
                sessions.Write(0);                       // no left ear
                sessions.Write(protocolFileId & 0xFFFF);
                for (int i = 0; i < leftEarTimes.Length; i++)
                {
                    sessions.Write(WriteRawDate(leftEarTimes[i]));
                    sessions.Write(0);                           // no right ear
                    sessions.Write((directory << 16) | (3 + i)); // left ear
                    sessions.Write(protocolFileId & 0xFFFF);
                }
            }

            using (BinaryWriter data = new BinaryWriter(File.Create(Path.Combine(clientFolder, "FIL00002.BIN"))))
            {
                short[][] points = { new short[] { 200, 300, 0 }, new short[] { 0, 900, 50 }, new short[] { -200, 400, 100 } };
                data.Write((ushort)(8 + 30 + 6 * points.Length));
                data.Write((byte)0);        // version
                data.Write((byte)0);        // reason
                data.Write(0u);             // measurement number
                data.Write((short)226);     // probe tone
                data.Write((ushort)1);      // pump speed
                data.Write((short)200);     // start pressure
                data.Write((short)-400);    // stop pressure
                data.Write((short)0);       // tympanometry
                data.Write((short)1200);    // ear canal volume, 1.2 ml
                data.Write((short)900);     // peak compliance, 0.9 ml
                data.Write((short)0);       // peak pressure
                data.Write((short)50);      // middle ear pressure
                data.Write((short)1100);    // ear canal admittance
                data.Write((short)0);
                data.Write((short)0);
                data.Write((short)0);
                data.Write((byte)0);
                data.Write((byte)0);
                data.Write((short)points.Length);
                foreach (short[] point in points)
                {
                    data.Write(point[0]);
                    data.Write(point[1]);
                    data.Write(point[2]);
                }
            }
        }

        /// <summary>
        /// The device's packed date: date in the low word, time in the high word, seconds halved.
        /// </summary>
        private static uint WriteRawDate(DateTime time)
        {
            uint date = (uint)(((time.Year - 1980) << 9) + (time.Month << 5) + time.Day);
            uint clock = (uint)((time.Hour << 11) + (time.Minute << 5) + time.Second / 2);
            return (clock << 16) | date;
        }
    }
}
