/*
 * Lists chart kinds; Unknown comes first, so it is the enum's zero default.
 */
namespace ZALNERO.TEOAE.TECommonTestUI
{
    public enum TEChartType
    {
        Unknown,
        ProbeFFT,
        ProbeClick,
        EchoClick,
        EchoFFT
    }
}
