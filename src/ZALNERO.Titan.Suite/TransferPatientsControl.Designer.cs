namespace ZALNERO.Titan.Suite
{
    partial class TransferPatientsControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransferPatientsControl));
            this.buttonAdd = new ZenveNo.UI.Button();
            this.groupBox9 = new ZenveNo.UI.GroupBox();
            this.buttonDown = new ZenveNo.UI.Button();
            this.buttonUp = new ZenveNo.UI.Button();
            this.listHwPatients = new ZenveNo.UI.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.buttonRemove = new ZenveNo.UI.Button();
            this.buttonApply = new ZenveNo.UI.Button();
            this.groupBoxSearch = new ZenveNo.UI.GroupBox();
            this.textBoxSearchText = new ZenveNo.UI.TextBox();
            this.listDbPatients = new ZenveNo.UI.ListView();
            this.columnHeaderLastName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFirstName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderBirthDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAddress = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderZip = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTelephone = new System.Windows.Forms.ColumnHeader();
            this.label2 = new ZenveNo.UI.Label();
            this.comboBoxSearchField = new ZenveNo.UI.ComboBox();
            this.label1 = new ZenveNo.UI.Label();
            this.groupBox1 = new ZenveNo.UI.GroupBox();
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.groupBox9.SuspendLayout();
            this.groupBoxSearch.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // groupBox9
            // 
            this.groupBox9.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBox9.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox9.Controls.Add(this.buttonDown);
            this.groupBox9.Controls.Add(this.buttonUp);
            this.groupBox9.Controls.Add(this.listHwPatients);
            this.groupBox9.Controls.Add(this.buttonRemove);
            resources.ApplyResources(this.groupBox9, "groupBox9");
            this.groupBox9.ForeColor = System.Drawing.Color.White;
            this.groupBox9.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.PaintType = ZenveNo.UI.GroupBox.PaintTypes.Frame;
            this.groupBox9.TabStop = false;
            // 
            // buttonDown
            // 
            resources.ApplyResources(this.buttonDown, "buttonDown");
            this.buttonDown.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // buttonUp
            // 
            resources.ApplyResources(this.buttonUp, "buttonUp");
            this.buttonUp.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // listHwPatients
            // 
            resources.ApplyResources(this.listHwPatients, "listHwPatients");
            this.listHwPatients.CausesValidation = false;
            this.listHwPatients.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listHwPatients.HideSelection = false;
            this.listHwPatients.Name = "listHwPatients";
            this.listHwPatients.ShowGroups = false;
            this.listHwPatients.UseCompatibleStateImageBehavior = false;
            this.listHwPatients.SelectedIndexChanged += new System.EventHandler(this.listHwPatients_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // buttonRemove
            // 
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // groupBoxSearch
            // 
            this.groupBoxSearch.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBoxSearch.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxSearch.Controls.Add(this.textBoxSearchText);
            this.groupBoxSearch.Controls.Add(this.listDbPatients);
            this.groupBoxSearch.Controls.Add(this.label2);
            this.groupBoxSearch.Controls.Add(this.comboBoxSearchField);
            this.groupBoxSearch.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBoxSearch, "groupBoxSearch");
            this.groupBoxSearch.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBoxSearch.Name = "groupBoxSearch";
            this.groupBoxSearch.PaintType = ZenveNo.UI.GroupBox.PaintTypes.Frame;
            this.groupBoxSearch.TabStop = false;
            // 
            // textBoxSearchText
            // 
            resources.ApplyResources(this.textBoxSearchText, "textBoxSearchText");
            this.textBoxSearchText.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxSearchText.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxSearchText.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxSearchText.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxSearchText.Name = "textBoxSearchText";
            this.textBoxSearchText.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBoxSearchText.TextChanged += new System.EventHandler(this.textBoxSearchText_TextChanged);
            // 
            // listDbPatients
            // 
            resources.ApplyResources(this.listDbPatients, "listDbPatients");
            this.listDbPatients.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderLastName,
            this.columnHeaderFirstName,
            this.columnHeaderBirthDate,
            this.columnHeaderAddress,
            this.columnHeaderZip,
            this.columnHeaderTelephone});
            this.listDbPatients.FullRowSelect = true;
            this.listDbPatients.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.listDbPatients.Name = "listDbPatients";
            this.listDbPatients.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listDbPatients.UseCompatibleStateImageBehavior = false;
            this.listDbPatients.SelectedIndexChanged += new System.EventHandler(this.listDbPatients_SelectedIndexChanged);
            this.listDbPatients.DoubleClick += new System.EventHandler(this.listDbPatients_DoubleClick);
            // 
            // columnHeaderLastName
            // 
            resources.ApplyResources(this.columnHeaderLastName, "columnHeaderLastName");
            // 
            // columnHeaderFirstName
            // 
            resources.ApplyResources(this.columnHeaderFirstName, "columnHeaderFirstName");
            // 
            // columnHeaderBirthDate
            // 
            resources.ApplyResources(this.columnHeaderBirthDate, "columnHeaderBirthDate");
            // 
            // columnHeaderAddress
            // 
            resources.ApplyResources(this.columnHeaderAddress, "columnHeaderAddress");
            // 
            // columnHeaderZip
            // 
            resources.ApplyResources(this.columnHeaderZip, "columnHeaderZip");
            // 
            // columnHeaderTelephone
            // 
            resources.ApplyResources(this.columnHeaderTelephone, "columnHeaderTelephone");
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxSearchField
            // 
            resources.ApplyResources(this.comboBoxSearchField, "comboBoxSearchField");
            this.comboBoxSearchField.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxSearchField.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxSearchField.FormattingEnabled = true;
            this.comboBoxSearchField.Name = "comboBoxSearchField";
            this.comboBoxSearchField.SelectedIndexChanged += new System.EventHandler(this.textBoxSearchText_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.PaintType = ZenveNo.UI.GroupBox.PaintTypes.Panel;
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.groupBoxSearch, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonApply, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox9, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonAdd, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // TransferPatientsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.groupBox1);
            this.Name = "TransferPatientsControl";
            this.Load += new System.EventHandler(this.TransferPatientsForm_Load);
            this.groupBox9.ResumeLayout(false);
            this.groupBoxSearch.ResumeLayout(false);
            this.groupBoxSearch.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ZenveNo.UI.Button buttonAdd;
        private ZenveNo.UI.GroupBox groupBox9;
        private ZenveNo.UI.Button buttonApply;
        private ZenveNo.UI.Button buttonDown;
        private ZenveNo.UI.Button buttonUp;
        private ZenveNo.UI.Button buttonRemove;
        private ZenveNo.UI.ListView listDbPatients;
        private ZenveNo.UI.GroupBox groupBoxSearch;
        private System.Windows.Forms.ColumnHeader columnHeaderLastName;
        private System.Windows.Forms.ColumnHeader columnHeaderFirstName;
        private System.Windows.Forms.ColumnHeader columnHeaderBirthDate;
        private System.Windows.Forms.ColumnHeader columnHeaderAddress;
        private System.Windows.Forms.ColumnHeader columnHeaderZip;
        private ZenveNo.UI.ComboBox comboBoxSearchField;
        private ZenveNo.UI.TextBox textBoxSearchText;
        private ZenveNo.UI.Label label2;
        private ZenveNo.UI.Label label1;
        private ZenveNo.UI.ListView listHwPatients;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private ZenveNo.UI.GroupBox groupBox1;
        private System.Windows.Forms.ColumnHeader columnHeaderTelephone;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
    }
}
