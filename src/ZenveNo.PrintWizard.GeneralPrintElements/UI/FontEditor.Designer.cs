namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
    partial class FontEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FontEditor));
            this.panel1 = new ZenveNo.UI.Panel();
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.comboBoxFonts = new ZenveNo.UI.ComboBox();
            this.checkBoxWrap = new ZenveNo.UI.CheckBox();
            this.numericUpDownFontSize = new System.Windows.Forms.NumericUpDown();
            this.checkBoxFitToSize = new ZenveNo.UI.CheckBox();
            this.checkBoxBold = new ZenveNo.UI.CheckBox();
            this.checkBoxUnderline = new ZenveNo.UI.CheckBox();
            this.checkBoxItalic = new ZenveNo.UI.CheckBox();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFontSize)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.MinimumSize = new System.Drawing.Size(270, 76);
            this.panel1.Name = "panel1";
            this.panel1.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.comboBoxFonts, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxWrap, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.numericUpDownFontSize, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxFitToSize, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxBold, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxUnderline, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxItalic, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // comboBoxFonts
            // 
            this.comboBoxFonts.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel1.SetColumnSpan(this.comboBoxFonts, 2);
            this.comboBoxFonts.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxFonts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            resources.ApplyResources(this.comboBoxFonts, "comboBoxFonts");
            this.comboBoxFonts.FormattingEnabled = true;
            this.comboBoxFonts.Name = "comboBoxFonts";
            this.comboBoxFonts.SelectedIndexChanged += new System.EventHandler(this.MyFontChanged);
            // 
            // checkBoxWrap
            // 
            resources.ApplyResources(this.checkBoxWrap, "checkBoxWrap");
            this.checkBoxWrap.ForeColor = System.Drawing.Color.White;
            this.checkBoxWrap.Image = null;
            this.checkBoxWrap.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxWrap.Name = "checkBoxWrap";
            this.checkBoxWrap.UseVisualStyleBackColor = true;
            this.checkBoxWrap.CheckStateChanged += new System.EventHandler(this.MyFontChanged);
            // 
            // numericUpDownFontSize
            // 
            resources.ApplyResources(this.numericUpDownFontSize, "numericUpDownFontSize");
            this.numericUpDownFontSize.Name = "numericUpDownFontSize";
            this.numericUpDownFontSize.Value = new decimal(new int[] {
            11,
            0,
            0,
            0});
            this.numericUpDownFontSize.ValueChanged += new System.EventHandler(this.MyFontChanged);
            // 
            // checkBoxFitToSize
            // 
            resources.ApplyResources(this.checkBoxFitToSize, "checkBoxFitToSize");
            this.checkBoxFitToSize.ForeColor = System.Drawing.Color.White;
            this.checkBoxFitToSize.Image = null;
            this.checkBoxFitToSize.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxFitToSize.Name = "checkBoxFitToSize";
            this.checkBoxFitToSize.UseVisualStyleBackColor = true;
            this.checkBoxFitToSize.CheckStateChanged += new System.EventHandler(this.checkBoxFitToSize_CheckStateChanged);
            // 
            // checkBoxBold
            // 
            resources.ApplyResources(this.checkBoxBold, "checkBoxBold");
            this.checkBoxBold.ForeColor = System.Drawing.Color.White;
            this.checkBoxBold.Image = null;
            this.checkBoxBold.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxBold.Name = "checkBoxBold";
            this.checkBoxBold.UseVisualStyleBackColor = true;
            this.checkBoxBold.CheckStateChanged += new System.EventHandler(this.MyFontChanged);
            // 
            // checkBoxUnderline
            // 
            resources.ApplyResources(this.checkBoxUnderline, "checkBoxUnderline");
            this.checkBoxUnderline.ForeColor = System.Drawing.Color.White;
            this.checkBoxUnderline.Image = null;
            this.checkBoxUnderline.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxUnderline.Name = "checkBoxUnderline";
            this.checkBoxUnderline.UseVisualStyleBackColor = true;
            this.checkBoxUnderline.CheckStateChanged += new System.EventHandler(this.MyFontChanged);
            // 
            // checkBoxItalic
            // 
            resources.ApplyResources(this.checkBoxItalic, "checkBoxItalic");
            this.checkBoxItalic.ForeColor = System.Drawing.Color.White;
            this.checkBoxItalic.Image = null;
            this.checkBoxItalic.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxItalic.Name = "checkBoxItalic";
            this.checkBoxItalic.UseVisualStyleBackColor = true;
            this.checkBoxItalic.CheckStateChanged += new System.EventHandler(this.MyFontChanged);
            // 
            // FontEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(288, 85);
            this.Name = "FontEditor";
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFontSize)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ZenveNo.UI.Panel panel1;
        private ZenveNo.UI.CheckBox checkBoxWrap;
        private ZenveNo.UI.CheckBox checkBoxFitToSize;
        private System.Windows.Forms.NumericUpDown numericUpDownFontSize;
        private ZenveNo.UI.ComboBox comboBoxFonts;
        private ZenveNo.UI.CheckBox checkBoxUnderline;
        private ZenveNo.UI.CheckBox checkBoxItalic;
        private ZenveNo.UI.CheckBox checkBoxBold;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
    }
}
