using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.UI.CalibrationUi
{
    /// <summary>
    /// The box of one calibration group in the program's left panel: the group's name as caption
    /// and the selection buttons of its pages below it, one under the other.
    /// </summary>
    [ToolboxItem(false)]
    public class SelectionControl : UserControl
    {
        private MenuGroupBox menuGroupBox;
        private FlowPanel flowPanel;

        public SelectionControl()
        {
            InitializeComponent();
            DoubleBuffered = true;
        }

        /// <summary>
        /// The caption of the box.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return menuGroupBox.Text; }
            set { menuGroupBox.Text = value; }
        }

        /// <summary>
        /// Adds a selection button below the ones already added.
        /// </summary>
        public void AddControl(Control control)
        {
            flowPanel.Controls.Add(control);
        }

        /// <summary>
        /// Sizes the box to its caption and buttons, once all buttons are added.
        /// </summary>
        public void AllControlsAdded()
        {
            int width = 0;
            int height = 0;
            foreach (Control control in flowPanel.Controls)
            {
                width = System.Math.Max(width, control.Width + control.Margin.Horizontal);
                height += control.Height + control.Margin.Vertical;
            }
            Size = new Size(width + menuGroupBox.Padding.Horizontal + flowPanel.Padding.Horizontal + Padding.Horizontal,
                height + menuGroupBox.CaptionHeight + menuGroupBox.Padding.Vertical + flowPanel.Padding.Vertical + Padding.Vertical);
        }

        private void InitializeComponent()
        {
            this.menuGroupBox = new ZenveNo.UI.MenuGroupBox();
            this.flowPanel = new ZenveNo.UI.FlowPanel();
            this.menuGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuGroupBox
            // 
            this.menuGroupBox.CanToggle = false;
            this.menuGroupBox.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.Normal;
            this.menuGroupBox.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox.Controls.Add(this.flowPanel);
            this.menuGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.menuGroupBox.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox.Name = "menuGroupBox";
            this.menuGroupBox.Padding = new System.Windows.Forms.Padding(2);
            // 
            // flowPanel
            // 
            this.flowPanel.BackColor = System.Drawing.Color.Transparent;
            this.flowPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowPanel.Name = "flowPanel";
            this.flowPanel.WrapContents = false;
            // 
            // SelectionControl
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.menuGroupBox);
            this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.Name = "SelectionControl";
            this.Size = new System.Drawing.Size(159, 48);
            this.menuGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
