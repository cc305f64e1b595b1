/*
 * Declares delegate signatures for a chart mouse-down, a marker move carrying speech data, and a
 * mouse-over that passes the control and an enter flag.
 */
using ZALNERO.AUD.AUDData;


namespace ZALNERO.AUD.TestUI
{
    public delegate void MLDChartMouseDownDelegate();
    public delegate void MyMarkerMovedDelegate(SpeechData data);
    public delegate void MLDChartMouseOverDelegate(TestMLDUIControl chart1, bool enter);
}
