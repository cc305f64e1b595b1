/*
 * A small row control that pairs a check box with a test name, used as a test entry in the
 * combined display. The name label shortens long names with "..." to fit its width, and entries of
 * undefined type hide their check box.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.UI;
using ZenveNo;
using ZenveNo.XmlTools;

namespace DisplayWizard
{
    /// <summary>
    /// test entry to use in combined display
    /// </summary>
    public class ProtocolEntry : UserControl
    {
        #region vars
        public ZenveNo.UI.CheckBox checkBox;
        public System.Windows.Forms.ToolTip LinkToolTip;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private ZenveNo.UI.Label EntryName;
        /// <summary>
        /// -1 matches DWTestType.Undefined.
        /// </summary>
        public int testType = -1; // -1 for undefined
        private System.ComponentModel.IContainer components = null;
        #endregion


        #region ctors
        /// <summary>
        /// Child controls are created only by InitializeComponent, so TestName needs the other
        /// constructor.
        /// </summary>
        public ProtocolEntry()
        {
        }


        public ProtocolEntry(int type)
        {
            testType = type;
            InitializeComponent();
            if (type == (int)DWTestType.Undefined)
                checkBox.Visible = false;
        }
        #endregion

        #region accessors
        public string TestName
        {
            get { return EntryName.Text; }
            set 
            {
                // With a 100 px label, text over 90 px is cut: prefixes from longest down get
                // "..." until one measures under 95 px; if none fits, the label keeps its old
                // text.
                Size nameSize = TextRenderer.MeasureText(value, EntryName.Font);
                if (nameSize.Width > EntryName.Width - 10)
                {
                    string newName = "";
                    for (int i = value.Length; i > 0; i--)
                    {
                        newName = value.Substring(0, i) + @"...";
                        nameSize = TextRenderer.MeasureText(newName, EntryName.Font);
                        if (nameSize.Width < EntryName.Width - 5)
                        {
                            EntryName.Text = newName;
                            break;
                        }
                    }
                }
                else
                    EntryName.Text = value;
            }

        }
        #endregion


        /// <summary>
        /// The components container owns the tool tip, so disposing it releases that too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtocolEntry));
            this.LinkToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.checkBox = new ZenveNo.UI.CheckBox();
            this.EntryName = new ZenveNo.UI.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.checkBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.EntryName, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // checkBox
            // 
            resources.ApplyResources(this.checkBox, "checkBox");
            this.checkBox.ForeColor = System.Drawing.Color.White;
            this.checkBox.Image = null;
            this.checkBox.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBox.Name = "checkBox";
            this.checkBox.UseVisualStyleBackColor = true;
            // 
            // EntryName
            // 
            resources.ApplyResources(this.EntryName, "EntryName");
            this.EntryName.Name = "EntryName";
            this.EntryName.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ProtocolEntry
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(0)))), ((int)(((byte)(98)))), ((int)(((byte)(109)))));
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "ProtocolEntry";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
