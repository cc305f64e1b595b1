using System;
using System.IO;

namespace ZALNERO.Titan.Common.TitanHardware.Sync {
  /// <summary>
  /// A file independend of an acctual file system
  /// </summary>
  public interface IMetaFile {
    /// <summary>
    /// FileGuid identifies the file apart from any storage, while FileId is the storage id and can
    /// be reassigned.
    /// </summary>
    Stream Data { get; }
    Guid FileGuid { get; }
    int FileId { get; set; }
  }
}
