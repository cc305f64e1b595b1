/*
 * Picks whether the probe view, the response view, or both are shown.
 */
namespace ZALNERO.TEOAE.UI.TETestUI
{
    public enum ProbeViewType
    {
        ProbeView,
        ResponseView,
        Both
    }
}
