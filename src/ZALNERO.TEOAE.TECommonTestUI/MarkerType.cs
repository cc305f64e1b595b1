/*
 * Lists marker kinds; Undefined comes first, so it is the enum's zero default.
 */
namespace ZALNERO.TEOAE.TECommonTestUI
{
    public enum MarkerType
    {
        Undefined,
        ResponseLow,
        ResponseHigh,
        ReproLow,
        ReproHigh
    }
}
