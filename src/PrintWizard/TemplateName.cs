/*
 * A small dialog that asks for a template name; Name reads and writes the text box instead of the
 * control's own name.
 */
using ZenveNo.UI;

namespace ZenveNo.PrintWizard
{
    public partial class TemplateName : GradientForm
    {
        public new string Name
        {
            get { return textBoxTemplateName.Text; }
            set { textBoxTemplateName.Text = value; }
        }

        public TemplateName(string name)
            : this()
        {
            Name = name;
        }

        public TemplateName()
        {
            InitializeComponent();
        }
    }
}
