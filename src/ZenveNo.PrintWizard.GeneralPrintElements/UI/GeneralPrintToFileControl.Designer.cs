namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
    partial class GeneralPrintToFileControl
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
            this.groupBox = new ZenveNo.UI.GroupBox();
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.pictureBoxPdf = new System.Windows.Forms.PictureBox();
            this.checkBoxEnabled = new ZenveNo.UI.CheckBox();
            this.textBoxPath = new ZenveNo.UI.TextBox();
            this.buttonBrowse = new ZenveNo.UI.Button();
            this.checkBoxOpen = new ZenveNo.UI.CheckBox();
            this.groupBox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPdf)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.tableLayoutPanel1);
            this.groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox.Name = "groupBox";
            this.groupBox.TabIndex = 0;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Print to file";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.Controls.Add(this.pictureBoxPdf, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxEnabled, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBoxPath, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonBrowse, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxOpen, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // pictureBoxPdf
            // 
            this.pictureBoxPdf.Image = ZenveNo.PrintWizard.GeneralPrintElements.Properties.Resources.pdf_24x24;
            this.pictureBoxPdf.Name = "pictureBoxPdf";
            this.pictureBoxPdf.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxPdf.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxPdf.TabIndex = 0;
            this.pictureBoxPdf.TabStop = false;
            // 
            // checkBoxEnabled
            // 
            this.checkBoxEnabled.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxEnabled.Name = "checkBoxEnabled";
            this.checkBoxEnabled.TabIndex = 1;
            this.checkBoxEnabled.Text = "Print to PDF file";
            this.checkBoxEnabled.CheckedChanged += new System.EventHandler(this.checkBoxEnabled_CheckedChanged);
            // 
            // textBoxPath
            // 
            this.textBoxPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxPath.Enabled = false;
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.TabIndex = 2;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonBrowse.Enabled = false;
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.TabIndex = 3;
            this.buttonBrowse.Text = "...";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // checkBoxOpen
            // 
            this.checkBoxOpen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxOpen.Enabled = false;
            this.checkBoxOpen.Name = "checkBoxOpen";
            this.checkBoxOpen.TabIndex = 4;
            this.checkBoxOpen.Text = "Open the file after creation";
            // 
            // GeneralPrintToFileControl
            // 
            this.Controls.Add(this.groupBox);
            this.Name = "GeneralPrintToFileControl";
            this.Size = new System.Drawing.Size(320, 120);
            this.groupBox.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPdf)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private ZenveNo.UI.GroupBox groupBox;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox pictureBoxPdf;
        private ZenveNo.UI.CheckBox checkBoxEnabled;
        private ZenveNo.UI.TextBox textBoxPath;
        private ZenveNo.UI.Button buttonBrowse;
        private ZenveNo.UI.CheckBox checkBoxOpen;
    }
}
