using System.Windows.Forms.Design;

namespace ZALNERO.ABRIS.HUD
{
    /// <summary>
    /// Designer of the CenterButton: in the designer the button is sized horizontally only, its
    /// height stays as set.
    /// </summary>
    public class HorizontalSizeDesigner : ControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get
            {
                return base.SelectionRules & ~(SelectionRules.TopSizeable | SelectionRules.BottomSizeable);
            }
        }
    }
}
