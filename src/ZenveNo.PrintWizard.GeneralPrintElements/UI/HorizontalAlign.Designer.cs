namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
    partial class HorizontalAlign
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.radioButtonLeft = new ZenveNo.UI.RadioButton();
            this.radioButtonCenter = new ZenveNo.UI.RadioButton();
            this.radioButtonRight = new ZenveNo.UI.RadioButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
            this.tableLayoutPanel1.Controls.Add(this.radioButtonLeft, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.radioButtonCenter, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.radioButtonRight, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(286, 32);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // radioButtonLeft
            // 
            this.radioButtonLeft.Checked = true;
            this.radioButtonLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radioButtonLeft.Name = "radioButtonLeft";
            this.radioButtonLeft.TabIndex = 0;
            this.radioButtonLeft.TabStop = true;
            this.radioButtonLeft.Text = "Left";
            this.radioButtonLeft.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButtonCenter
            // 
            this.radioButtonCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radioButtonCenter.Name = "radioButtonCenter";
            this.radioButtonCenter.TabIndex = 1;
            this.radioButtonCenter.Text = "Center";
            this.radioButtonCenter.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButtonRight
            // 
            this.radioButtonRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radioButtonRight.Name = "radioButtonRight";
            this.radioButtonRight.TabIndex = 2;
            this.radioButtonRight.Text = "Right";
            this.radioButtonRight.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // HorizontalAlign
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "HorizontalAlign";
            this.Size = new System.Drawing.Size(286, 32);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private ZenveNo.UI.RadioButton radioButtonLeft;
        private ZenveNo.UI.RadioButton radioButtonCenter;
        private ZenveNo.UI.RadioButton radioButtonRight;
    }
}
