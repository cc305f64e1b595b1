using System.IO;
using ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Sync {
  /// <summary>
  /// Sync version of the iMeasurement class
  /// </summary>
  internal interface ISyncMeasurement {
    /// <summary>
    /// Reads the device setup first so ProcessHardwareData can interpret the synced bytes.
    /// </summary>
    void GetHardwareSetup(IStandardCommunication comm);
    void ProcessHardwareData(BinaryReader reader);
  }
}
