using ZenveNo.IaGraph;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZALNERO.AUD.AUDData;

namespace ZALNERO.AUD.TestUI
{
  /// <summary>
  /// Creates the logic for rendering tones in ToneTestUI.
  /// Uses the BSA rendering logic for non-air conducted tones when BSA is requested.
  /// </summary>
  internal class ToneUILogicCreator
  {
    public ToneUILogicCreator(){}

    /// <summary>
    /// The BSA logic is used only when it is requested and the tone is not air conducted.
    /// Air-conducted tones always get ToneUILogic.
    /// </summary>
    public static ToneUILogic Create(ToneData toneData, CoordinateSystem coord, AUDChart c, bool AsColored, bool useBSA, bool OffSetBC)
    {
      if (useBSA && toneData.Conduction != ConductionTypes.AC)
      {
        return new ToneUILogicBSA(toneData, coord, c, AsColored, OffSetBC);
      }
      else
      {
        return new ToneUILogic(toneData, coord, c, AsColored, OffSetBC);
      }
    }

    /// <summary>
    /// dpi reaches only ToneUILogic; the BSA logic is built without it.
    /// </summary>
    public static ToneUILogic Create(ToneData toneData, CoordinateSystem coord, AUDChart c, bool AsColored, bool useBSA, int dpi, bool OffSetBC)
    {
      if (useBSA && toneData.Conduction != ConductionTypes.AC)
      {
        return new ToneUILogicBSA(toneData, coord, c, AsColored, OffSetBC);
      }
      else
      {
        return new ToneUILogic(toneData, coord, c, AsColored, dpi, OffSetBC);
      }
    }
  }
}
