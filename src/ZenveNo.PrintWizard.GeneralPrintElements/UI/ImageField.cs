using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
    /// <summary>
    /// A picture among the fields of a client or clinic element, shown at its own size.
    /// </summary>
    public partial class ImageField : UserControl
    {
        public ImageField()
        {
            InitializeComponent();
        }

        public ImageField(Image image) : this()
        {
            pictureBox.Image = image;
        }

        /// <summary>
        /// The picture box; the element draws its Image at its Location and Size.
        /// </summary>
        public PictureBox Field
        {
            get { return pictureBox; }
        }
    }
}
