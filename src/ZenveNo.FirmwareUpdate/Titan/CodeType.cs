/*
 * MCU and DSP code kinds with explicit numeric values that are not sequential.
 */
namespace ZenveNo.FirmwareUpdate.Titan
{
  enum CodeType
  {
    McuCode = 2,
    McuCodeUi = 12,
    DspCodeImp = 3,
    DspCodeCalibration = 5,
    DspCodeOae = 6,
    DspCodeAbr = 8,
    DspCodeTeoae = 7
  }
}
