/*
 * DSP code kinds compared with each image's detected type; Unknown is zero.
 */
namespace ZenveNo.FirmwareUpdate.Titan
{
  enum DspCodeType
  {
    Unknown = 0x0000,
    Calib = 0x0302,
    Imp =  0x0301,
    Dpoae = 0x0303,
    Abr =  0x0304,
    Teoae = 0x0305,
  }
}
