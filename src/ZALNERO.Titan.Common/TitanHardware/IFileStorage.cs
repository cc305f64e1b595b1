using System.IO;
using ZALNERO.Titan.Common.TitanHardware.Sync;

namespace ZALNERO.Titan.Common.TitanHardware {
  /// <summary>
  /// Device file storage addressed by integer file ids rather than paths; the device that backs it
  /// is exposed through Device.
  /// </summary>
  internal interface IFileStorage {
    /// <summary>
    /// Returns the input stream
    /// </summary>
    /// <param name="fileId"></param>
    /// <returns></returns>
    Stream ReadFile(int fileId);

    /// <summary>
    /// Write data
    /// </summary>
    /// <param name="data"></param>
    /// <param name="fileId"></param>
    /// <param name="type"></param>
    /// <returns>The new fileId</returns>
    int WriteFile(Stream data, int fileId, FileType type);

    /// <summary>
    /// Delete a file
    /// </summary>
    /// <param name="fileId"></param>
    void DeleteFile(int fileId);

    /// <summary>
    /// Delete a directory
    /// </summary>
    /// <param name="directoryId"></param>
    void DeleteDirectory(int directoryId);

    /// <summary>
    /// The device used to read the data
    /// </summary>
    DeviceSync Device { get; }
  }
}
