/*
 * Picks which response data is shown: average, noise or buffer.
 */
namespace ZALNERO.TEOAE.UI.TETestUI
{
    public enum ResponseViewType
    {
        Average,
        Noise,
        Buffer,
    }
}
