/*
 * Unsigned 32-bit file-system result codes: zero means no error, and each failure has its own
 * fixed value.
 */
namespace ZALNERO.Titan.Common.TitanHardware {

  /// <summary>
  /// File system errors
  /// </summary>
  internal enum FileError : uint { 
        NoError                             = 0x00000000,
        DiskIsFull                          = 0xFFFFFFFF,
        FileNotFound                        = 0x77FFFFFF,
        OutOfRange                          = 0x55FFFFFF
  }
}
