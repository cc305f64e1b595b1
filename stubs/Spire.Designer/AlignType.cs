// Stand-in for a commercial run-time form designer library (not served by any registry): the ways the designer lines up the selected controls.
namespace Spire.Designer
{
    /// <summary>
    /// How Align lines up the selected controls: along the primary selection's left, right, top
    /// or bottom edge, or spread out with equal gaps across (Distribute) or down (Spce).
    /// </summary>
    public enum AlignType
    {
        Left,
        Right,
        Top,
        Bottom,
        Distribute,
        Spce
    }

    /// <summary>
    /// Which size SameSize takes over from the primary selection.
    /// </summary>
    public enum SameSizeType
    {
        SameWidth,
        SameHeight,
        SameWidthAndHeight
    }
}
