/*
 * Shared delegate signatures and enums for the UI controls, giving callback shapes and option sets
 * without behaviour.
 */
using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ImpUIControls
{
    // the dealgate used to force the Media to have the same aspect as our ImpGraph
    public delegate void SetHeightDelegate(int h);

    #region WbtViewingOption
    /// <summary>
    /// Each value is a distinct power of two, so options combine bitwise, e.g. ShowY | Phase = 1 +
    /// 8 = 9, and each is tested with &amp;.
    /// </summary>
    public enum WbtViewingOption { 
        ShowY = 1, ShowG = 2, ShowB = 4, Phase = 8, Absorbance = 16 
    }
    #endregion

    #region ShowCompensatedChangedDelegate
    public delegate void ShowCompensatedChangedDelegate(bool showCompensated);
    #endregion

    #region ShowWbaExampleDataDelegate
    public delegate void ShowWbaExampleDataDelegate(
        ZALNERO.Titan.Suite.Impedance.Enums.WBAExampleCondition condition, List<XYPoint> data, 
        System.Drawing.Color color);
    #endregion

    #region ZoomFactorChangedDelegate
    public delegate void ZoomFactorChangedDelegate(double zoomFactor);
    #endregion

    #region TitanControlSize
    /// <summary>
    /// Undefined is 0, the default for an unset field, and Large, Medium and Small follow as 1, 2
    /// and 3.
    /// </summary>
    public enum TitanControlSize { Undefined = 0, Large, Medium, Small }
    #endregion

    #region ColorId
    internal enum ColorId { Undefined = 0, MultiColor, LeftColor, RightColor }
    #endregion
}
