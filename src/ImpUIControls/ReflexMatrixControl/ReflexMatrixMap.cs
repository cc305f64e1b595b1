/*
 * Declares parameterless callback delegates, a title-update delegate, a two-string data delegate
 * and a display size enum; none of them hold logic or state.
 */
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.CommonTools;

namespace ImpUIControls.ReflexMatrixControl
{
    #region StartManualTest
    public delegate void StartManualTest();
    #endregion

    #region CloseZoomForm
    public delegate void CloseZoomForm();
    #endregion

    #region UpdateMainGraphTitle
    /// <summary>
    /// Pressure and probe tone frequency arrive as strings rather than numbers, so they are
    /// formatted before the call.
    /// </summary>
    public delegate void UpdateMainGraphTitle(string pressure,
                                                      string probeToneFreq);
    #endregion

    #region EndOfManualTest
    public delegate void EndOfManualTest();
    #endregion

    #region NewData
    public delegate void NewData(string a, string s);
    #endregion

    #region DisplayMode
    public enum DisplayMode { DisplayAll, Small, smallPlus, Medium, MediumPlus, Large };
    #endregion

}
