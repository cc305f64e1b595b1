/*
 * Shows a two-column user control: four shaded header labels down the first column, with label1
 * spanning both columns, and three white labels beside rows 1 to 3 that show the entries of
 * Values.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ZenveNo.UI;

namespace ZALNERO.AUD.AUDTestUIPrint.UI
{
    public class WRCommentsTable : UserControl
    {
        private string[] values;

        private System.ComponentModel.IContainer components;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private ZenveNo.UI.Label label1;
        private ZenveNo.UI.Label label2;
        private ZenveNo.UI.Label label3;
        private ZenveNo.UI.Label label4;
        private ZenveNo.UI.Label label5;
        private ZenveNo.UI.Label label6;
        private ZenveNo.UI.Label label7;

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Data")]
        public string[] Values
        {
            get
            {
                return values;
            }
            set
            {
                values = value;

                // The array is stored even when it is null or has another length, but the labels
                // are rewritten only for exactly three entries; otherwise they keep their previous
                // text.
                if (value != null && values.Length == 3)
                {
                    label5.Text = value[0];
                    label6.Text = value[1];
                    label7.Text = value[2];
                }
            }
        }

        public WRCommentsTable()
        {
            InitializeComponent();
            // Three null entries pass the length check, so each value label's Text is set to null.
            Values = new string[3];
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WRCommentsTable));
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.label1 = new ZenveNo.UI.Label();
            this.label2 = new ZenveNo.UI.Label();
            this.label3 = new ZenveNo.UI.Label();
            this.label4 = new ZenveNo.UI.Label();
            this.label5 = new ZenveNo.UI.Label();
            this.label6 = new ZenveNo.UI.Label();
            this.label7 = new ZenveNo.UI.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label5, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label6, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label7, 1, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.LightGray;
            this.tableLayoutPanel1.SetColumnSpan(this.label1, 2);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            this.label1.PaintType = ZenveNo.UI.Label.PaintTypes.Header2;
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.LightGray;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.label2.PaintType = ZenveNo.UI.Label.PaintTypes.Header2;
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.LightGray;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            this.label3.PaintType = ZenveNo.UI.Label.PaintTypes.Header2;
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.LightGray;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            this.label4.PaintType = ZenveNo.UI.Label.PaintTypes.Header2;
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BackColor = System.Drawing.Color.White;
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Name = "label5";
            this.label5.PaintType = ZenveNo.UI.Label.PaintTypes.Header2;
            this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.White;
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Name = "label6";
            this.label6.PaintType = ZenveNo.UI.Label.PaintTypes.Header2;
            this.label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColor = System.Drawing.Color.White;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Name = "label7";
            this.label7.PaintType = ZenveNo.UI.Label.PaintTypes.Header2;
            this.label7.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // WRCommentsTable
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "WRCommentsTable";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
