namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
    partial class FieldSelector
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
            this.listViewFields = new ZenveNo.UI.ListView();
            this.columnHeaderField = new System.Windows.Forms.ColumnHeader();
            this.buttonUp = new ZenveNo.UI.IconButton();
            this.buttonDown = new ZenveNo.UI.IconButton();
            this.buttonInsert = new ZenveNo.UI.IconButton();
            this.buttonRemove = new ZenveNo.UI.IconButton();
            this.checkBoxUseGlobally = new ZenveNo.UI.CheckBox();
            this.buttonReset = new ZenveNo.UI.Button();
            this.buttonOK = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Controls.Add(this.listViewFields, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonUp, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonDown, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonInsert, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.buttonRemove, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.checkBoxUseGlobally, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.buttonReset, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.buttonOK, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 1, 6);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(6);
            this.tableLayoutPanel1.RowCount = 7;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(340, 400);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // listViewFields
            // 
            this.listViewFields.CheckBoxes = true;
            this.listViewFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderField});
            this.tableLayoutPanel1.SetColumnSpan(this.listViewFields, 2);
            this.tableLayoutPanel1.SetRowSpan(this.listViewFields, 5);
            this.listViewFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewFields.FullRowSelect = true;
            this.listViewFields.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewFields.HideSelection = false;
            this.listViewFields.LabelEdit = true;
            this.listViewFields.MultiSelect = false;
            this.listViewFields.Name = "listViewFields";
            this.listViewFields.TabIndex = 0;
            this.listViewFields.UseCompatibleStateImageBehavior = false;
            this.listViewFields.View = System.Windows.Forms.View.Details;
            this.listViewFields.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewFields_AfterLabelEdit);
            this.listViewFields.SelectedIndexChanged += new System.EventHandler(this.listViewFields_SelectedIndexChanged);
            // 
            // columnHeaderField
            // 
            this.columnHeaderField.Width = 250;
            // 
            // buttonUp
            // 
            this.buttonUp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonUp.Enabled = false;
            this.buttonUp.Image = ZenveNo.PrintWizard.GeneralPrintElements.Properties.Resources.Up_white_24x24;
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.TabIndex = 1;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            this.buttonDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDown.Enabled = false;
            this.buttonDown.Image = ZenveNo.PrintWizard.GeneralPrintElements.Properties.Resources.Down_white_24x24;
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.TabIndex = 2;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // buttonInsert
            // 
            this.buttonInsert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonInsert.Image = ZenveNo.PrintWizard.GeneralPrintElements.Properties.Resources.Insert_white_24x24;
            this.buttonInsert.Name = "buttonInsert";
            this.buttonInsert.TabIndex = 3;
            this.buttonInsert.Click += new System.EventHandler(this.buttonInsert_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonRemove.Enabled = false;
            this.buttonRemove.Image = ZenveNo.PrintWizard.GeneralPrintElements.Properties.Resources.Remove_24x24;
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.TabIndex = 4;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // checkBoxUseGlobally
            // 
            this.checkBoxUseGlobally.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxUseGlobally.Name = "checkBoxUseGlobally";
            this.checkBoxUseGlobally.TabIndex = 5;
            this.checkBoxUseGlobally.Text = "Use for all elements";
            // 
            // buttonReset
            // 
            this.buttonReset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.TabIndex = 6;
            this.buttonReset.Text = "Default fields";
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            // 
            // FieldSelector
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(340, 400);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FieldSelector";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select fields";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private ZenveNo.UI.ListView listViewFields;
        private System.Windows.Forms.ColumnHeader columnHeaderField;
        private ZenveNo.UI.IconButton buttonUp;
        private ZenveNo.UI.IconButton buttonDown;
        private ZenveNo.UI.IconButton buttonInsert;
        private ZenveNo.UI.IconButton buttonRemove;
        private ZenveNo.UI.CheckBox checkBoxUseGlobally;
        private ZenveNo.UI.Button buttonReset;
        private ZenveNo.UI.Button buttonOK;
        private ZenveNo.UI.Button buttonCancel;
    }
}
