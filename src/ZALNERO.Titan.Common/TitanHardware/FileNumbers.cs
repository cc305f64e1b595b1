/*
 * Integer file numbers as compile-time constants inlined at each use; the two Minor values restart
 * at 0 and 1, so SeesionListMinor equals PatientIndex by value.
 */
namespace ZALNERO.Titan.Common.TitanHardware {
    internal static class FileNumbers {
        internal const int PatientIndex = 0x00001;       // PC  
        internal const int ProtocolList = 0x00002;      // PC
        internal const int NotUsed = 0x00003;
        internal const int TemporaryRight = 0x00004;
        internal const int TemporaryLeft = 0x00005;
        internal const int ImageList = 0x00008;         // PC
        internal const int PatientInfoMinor = 0x0000;   // PC
        internal const int SeesionListMinor = 0x0001;   // PC
    }
}
