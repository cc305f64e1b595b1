using System.ComponentModel;
using System.Windows.Forms;

namespace ZenveNo.UI
{
    /// <summary>
    /// A check box in the standard or the flat look.
    /// </summary>
    public class CheckBox : System.Windows.Forms.CheckBox
    {
        /// <summary>
        /// The check box styles.
        /// </summary>
        public enum PaintTypes
        {
            Standard = 0,
            Flat = 1
        }

        private PaintTypes paintType = PaintTypes.Standard;

        /// <summary>
        /// The style the check box is drawn in.
        /// </summary>
        [DefaultValue(PaintTypes.Standard)]
        public PaintTypes PaintType
        {
            get { return paintType; }
            set
            {
                paintType = value;
                FlatStyle = value == PaintTypes.Flat ? FlatStyle.Flat : FlatStyle.Standard;
            }
        }
    }
}
