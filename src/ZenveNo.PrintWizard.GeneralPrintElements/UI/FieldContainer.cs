using System;
using System.Windows.Forms;

namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
    /// <summary>
    /// Lays out the fields of a client or clinic element (StringField and ImageField controls in
    /// Panel) one under the other; every string field is made as wide as the container, so the
    /// element reads the field positions from here when it prints.
    /// </summary>
    public partial class FieldContainer : UserControl
    {
        public FieldContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The panel holding the fields, in print order.
        /// </summary>
        public Panel Panel
        {
            get { return flowPanel; }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            foreach (Control control in flowPanel.Controls)
            {
                SetFieldWidth(control);
            }
        }

        private void flowPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            SetFieldWidth(e.Control);
        }

        /// <summary>
        /// StringField.Width hides Control.Width and shares the width out between label and value,
        /// so it is set through a StringField reference.
        /// </summary>
        private void SetFieldWidth(Control control)
        {
            StringField field = control as StringField;
            if (field != null)
            {
                field.Width = flowPanel.ClientSize.Width - field.Margin.Horizontal;
            }
        }
    }
}
