namespace ZALNERO.Titan.Common.TitanHardware {
  /// <summary>
  /// The file type determine the write location
  /// </summary>
  internal enum FileType : ushort {
        /// <summary>
        /// The enum is ushort, so every value, including Protocol at 0x4000, fits in 16 bits;
        /// Patient is 0, so it is also the default FileType.
        /// </summary>
        Data = 0x02,
        Patient = 0x00,
        Protocol = 0x4000,
        Image = 0x08
  }

  /// <summary>
  /// Values are powers of two, although the enum is not marked as flags.
  /// </summary>
  internal enum FileWriteMode {
    NewFile = 1,
    AppendFile = 2,
    OverwriteFile = 4,
  }
}
