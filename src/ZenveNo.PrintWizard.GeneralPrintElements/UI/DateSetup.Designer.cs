namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
    partial class DateSetup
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.fontEditor = new ZenveNo.PrintWizard.GeneralPrintElements.UI.FontEditor();
            this.labelFormat = new ZenveNo.UI.Label();
            this.comboBoxFormat = new ZenveNo.UI.ComboBox();
            this.labelExample = new ZenveNo.UI.Label();
            this.checkBoxCurrentCulture = new ZenveNo.UI.CheckBox();
            this.comboBoxCulture = new ZenveNo.UI.ComboBox();
            this.buttonOK = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.fontEditor, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelFormat, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxFormat, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelExample, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxCurrentCulture, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxCulture, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.buttonOK, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 1, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(6);
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 92F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(320, 240);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // fontEditor
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.fontEditor, 2);
            this.fontEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fontEditor.MinimumSize = new System.Drawing.Size(288, 85);
            this.fontEditor.Name = "fontEditor";
            this.fontEditor.TabIndex = 0;
            // 
            // labelFormat
            // 
            this.labelFormat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFormat.Name = "labelFormat";
            this.labelFormat.TabIndex = 1;
            this.labelFormat.Text = "Format";
            this.labelFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxFormat
            // 
            this.comboBoxFormat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFormat.Name = "comboBoxFormat";
            this.comboBoxFormat.TabIndex = 2;
            this.comboBoxFormat.SelectedIndexChanged += new System.EventHandler(this.Selection_Changed);
            // 
            // labelExample
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.labelExample, 2);
            this.labelExample.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelExample.Name = "labelExample";
            this.labelExample.TabIndex = 3;
            this.labelExample.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBoxCurrentCulture
            // 
            this.checkBoxCurrentCulture.Checked = true;
            this.checkBoxCurrentCulture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxCurrentCulture.Name = "checkBoxCurrentCulture";
            this.checkBoxCurrentCulture.TabIndex = 4;
            this.checkBoxCurrentCulture.Text = "Use current culture";
            this.checkBoxCurrentCulture.CheckedChanged += new System.EventHandler(this.checkBoxCurrentCulture_CheckedChanged);
            // 
            // comboBoxCulture
            // 
            this.comboBoxCulture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxCulture.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCulture.Enabled = false;
            this.comboBoxCulture.Name = "comboBoxCulture";
            this.comboBoxCulture.TabIndex = 5;
            this.comboBoxCulture.SelectedIndexChanged += new System.EventHandler(this.Selection_Changed);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            // 
            // DateSetup
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(320, 240);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DateSetup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Date setup";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private FontEditor fontEditor;
        private ZenveNo.UI.Label labelFormat;
        private ZenveNo.UI.ComboBox comboBoxFormat;
        private ZenveNo.UI.Label labelExample;
        private ZenveNo.UI.CheckBox checkBoxCurrentCulture;
        private ZenveNo.UI.ComboBox comboBoxCulture;
        private ZenveNo.UI.Button buttonOK;
        private ZenveNo.UI.Button buttonCancel;
    }
}
