/*
 * Dialog for entering or editing a client's ID, names, address, postcode, phone and birth date,
 * which also implements IPatient so the entered values are read straight from it. The constructor
 * builds the controls, copies a given client's fields in unless its UniqueId equals
 * ClientSearch.NullGuid, and then applies the OK rule. OnTextChanged keeps OK enabled only while
 * the ID, first-name and last-name boxes all hold text. OK and Cancel close the dialog through
 * their DialogResult values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.UI;


using ZALNERO.Titan.Suite.Logic;

using ZenveNo.GeneralHardware.DeviceSync;

namespace ZALNERO.Titan.Suite.UI
{
    /// <summary>
    /// Dialog that also acts as an IPatient, so the caller reads the entered values back through
    /// the properties below.
    /// </summary>
    public class NewClientForm : ZenveNo.UI.GradientForm, IPatient
    {
        /// <summary>
        /// Holds designer components; Dispose releases it only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ZenveNo.UI.GroupBox groupBox2;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanelClientInfo;
        private ZenveNo.UI.Label label7;
        private ZenveNo.UI.Label label2;
        private ZenveNo.UI.Label label3;
        private ZenveNo.UI.TextBox textboxFirstName;
        private ZenveNo.UI.TextBox textboxLastName;
        private ZenveNo.UI.Label label8;
        private ZenveNo.UI.TextBox textboxPhone;
        private ZenveNo.UI.Label label5;
        private ZenveNo.UI.TextBox textboxId;
        private ZenveNo.UI.Label label4;
        private ZenveNo.UI.Label label6;
        private ZenveNo.UI.TextBox textboxZip;
        private ZenveNo.UI.TextBox textboxAddress;
        private ZenveNo.UI.DateTimePicker dateTimePickerBirthDate;
        private ZenveNo.UI.Button buttonOK;
        private ZenveNo.UI.Button buttonCancel;

        public NewClientForm(IPatient client)
        {
            // Must run first, because every control field is null until InitializeComponent
            // creates it.
            InitializeComponent();

            // Fields are filled only for a real client; a client with the null GUID is treated as
            // new and only gets today's birth date.
            if (client.UniqueId != ClientSearch.NullGuid)
            {
                // Each assignment to the ID and name boxes fires OnTextChanged, so OK stays
                // disabled while those boxes are part-filled (ID set, names still empty) and turns
                // on once all three hold text.
                textboxId.Text = client.Id;
                textboxFirstName.Text = client.FirstName;
                textboxLastName.Text = client.LastName;
                textboxAddress.Text = client.Address;
                textboxZip.Text = client.Zip;
                textboxPhone.Text = client.Telephone;
                // If the picker refuses the stored birth date, it shows today instead of failing
                // to open.
                try
                {
                    dateTimePickerBirthDate.Value = client.BirthDate;
                }
                catch (Exception)
                {
                    dateTimePickerBirthDate.Value = DateTime.Today;
                }
            }
            else
            {
                dateTimePickerBirthDate.Value = DateTime.Today;
            }

            // Applies the OK rule once, so a blank new client starts with OK disabled even though
            // no TextChanged fired.
            OnTextChanged(null, null);
        }

        // Properties
        public Guid UniqueId { get { return Guid.NewGuid(); } }

        /// <summary>
        /// Each property reads the control live, so it returns whatever is in the box at the moment
        /// of reading.
        /// </summary>
        public string FirstName { get { return textboxFirstName.Text; } }
        public string LastName { get { return textboxLastName.Text; } }
        public string Address { get { return textboxAddress.Text; } }
        public string Zip { get { return textboxZip.Text; } }
        /// <summary>
        /// Returns the picker's full Value, which is either the stored birth date or DateTime.Today
        /// at midnight until the user changes it.
        /// </summary>
        public DateTime BirthDate { get { return dateTimePickerBirthDate.Value; } }
        public string Telephone { get { return textboxPhone.Text; } }
        public string Id { get { return textboxId.Text; } }

        /// <summary>
        /// Both this and ChangesSaved return false whatever has been typed into the form.
        /// </summary>
        public bool HasData { get { return false; } }
        public IList<ICombinedSession> CombinedSessions 
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public void RemoveCombinedSessions(IEnumerable<ICombinedSession> combinedSessions)
        {
            throw new Exception("The method or operation is not implemented.");
        }
		
		public bool ChangesSaved { get { return false; } }
		
		public void LoadInfo()
		{
			throw new Exception( "The method or operation is not implemented." );
		}
        

        /// <summary>
        /// Only the ID and name boxes are wired to this handler; phone, address and postcode never
        /// affect OK. Any text, even spaces, counts as filled.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e)
        {
            // For example, ID "42", first "Ann" and last "" gives false; setting last to "Lee"
            // makes all three non-empty, so the result is true.
            bool Enabled = textboxId.Text != "" && textboxFirstName.Text != "" && textboxLastName.Text != "";
            // The local named Enabled hides the form's own Enabled property, so only the OK button
            // is switched, never the form.
            this.buttonOK.Enabled = Enabled;
        }

        public bool HasIdentification
        {
            get { throw new NotSupportedException(); }
        }

        public IEnumerable<IXmlSession> XmlSessions
        {
            get { throw new NotSupportedException(); }
        }

        public int CompareTo(IPatient other)
        {
            throw new NotSupportedException();
        }

        public int CompareTo(object obj)
        {
            throw new NotSupportedException();
        }
        
        #region IDisposable Members

        /// <summary>
        /// Components are released only on explicit disposal; base.Dispose then handles the form
        /// and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Text, sizes and positions come from the form's resources through ApplyResources. The
        /// table puts labels in column 0 and inputs in column 1, with rows 0 to 6 holding ID, first
        /// name, last name, address, postcode, birth date and phone. Layout is suspended during
        /// set-up and resumed only after every control is added. CancelButton makes Esc act as
        /// Cancel, and TopMost keeps the dialog above other windows.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewClientForm));
            this.groupBox2 = new ZenveNo.UI.GroupBox();
            this.tableLayoutPanelClientInfo = new ZenveNo.UI.TableLayoutPanel();
            this.label7 = new ZenveNo.UI.Label();
            this.textboxId = new ZenveNo.UI.TextBox();
            this.label2 = new ZenveNo.UI.Label();
            this.label3 = new ZenveNo.UI.Label();
            this.textboxFirstName = new ZenveNo.UI.TextBox();
            this.textboxLastName = new ZenveNo.UI.TextBox();
            this.label8 = new ZenveNo.UI.Label();
            this.textboxPhone = new ZenveNo.UI.TextBox();
            this.label5 = new ZenveNo.UI.Label();
            this.label4 = new ZenveNo.UI.Label();
            this.label6 = new ZenveNo.UI.Label();
            this.textboxZip = new ZenveNo.UI.TextBox();
            this.textboxAddress = new ZenveNo.UI.TextBox();
            this.dateTimePickerBirthDate = new ZenveNo.UI.DateTimePicker();
            this.buttonOK = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanelClientInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox2.Controls.Add(this.tableLayoutPanelClientInfo);
            this.groupBox2.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // tableLayoutPanelClientInfo
            // 
            resources.ApplyResources(this.tableLayoutPanelClientInfo, "tableLayoutPanelClientInfo");
            this.tableLayoutPanelClientInfo.CellColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(98)))), ((int)(((byte)(109)))));
            this.tableLayoutPanelClientInfo.Controls.Add(this.label7, 0, 3);
            this.tableLayoutPanelClientInfo.Controls.Add(this.textboxId, 1, 0);
            this.tableLayoutPanelClientInfo.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanelClientInfo.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanelClientInfo.Controls.Add(this.textboxFirstName, 1, 1);
            this.tableLayoutPanelClientInfo.Controls.Add(this.textboxLastName, 1, 2);
            this.tableLayoutPanelClientInfo.Controls.Add(this.label8, 0, 6);
            this.tableLayoutPanelClientInfo.Controls.Add(this.textboxPhone, 1, 6);
            this.tableLayoutPanelClientInfo.Controls.Add(this.label5, 0, 0);
            this.tableLayoutPanelClientInfo.Controls.Add(this.label4, 0, 5);
            this.tableLayoutPanelClientInfo.Controls.Add(this.label6, 0, 4);
            this.tableLayoutPanelClientInfo.Controls.Add(this.textboxZip, 1, 4);
            this.tableLayoutPanelClientInfo.Controls.Add(this.textboxAddress, 1, 3);
            this.tableLayoutPanelClientInfo.Controls.Add(this.dateTimePickerBirthDate, 1, 5);
            this.tableLayoutPanelClientInfo.Name = "tableLayoutPanelClientInfo";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            this.label7.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label7.Trim = false;
            // 
            // textboxId
            // 
            this.textboxId.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textboxId.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textboxId, "textboxId");
            this.textboxId.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textboxId.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textboxId.Name = "textboxId";
            this.textboxId.TextBackColor = System.Drawing.SystemColors.Window;
            this.textboxId.TextChanged += new System.EventHandler(OnTextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.Trim = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label3.Trim = false;
            // 
            // textboxFirstName
            // 
            this.textboxFirstName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textboxFirstName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textboxFirstName, "textboxFirstName");
            this.textboxFirstName.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textboxFirstName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textboxFirstName.Name = "textboxFirstName";
            this.textboxFirstName.TextBackColor = System.Drawing.SystemColors.Window;
            this.textboxFirstName.TextChanged += new System.EventHandler(OnTextChanged);
            // 
            // textboxLastName
            // 
            this.textboxLastName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textboxLastName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textboxLastName, "textboxLastName");
            this.textboxLastName.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textboxLastName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textboxLastName.Name = "textboxLastName";
            this.textboxLastName.TextBackColor = System.Drawing.SystemColors.Window;
            this.textboxLastName.TextChanged += new System.EventHandler(OnTextChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            this.label8.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label8.Trim = false;
            // 
            // textboxPhone
            // 
            this.textboxPhone.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textboxPhone.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textboxPhone, "textboxPhone");
            this.textboxPhone.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textboxPhone.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textboxPhone.Name = "textboxPhone";
            this.textboxPhone.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label5.Trim = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label4.Trim = false;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            this.label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label6.Trim = false;
            // 
            // textboxZip
            // 
            this.textboxZip.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textboxZip.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textboxZip, "textboxZip");
            this.textboxZip.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textboxZip.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textboxZip.Name = "textboxZip";
            this.textboxZip.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // textboxAddress
            // 
            this.textboxAddress.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textboxAddress.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textboxAddress, "textboxAddress");
            this.textboxAddress.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textboxAddress.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textboxAddress.Name = "textboxAddress";
            this.textboxAddress.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // dateTimePickerBirthDate
            // 
            resources.ApplyResources(this.dateTimePickerBirthDate, "dateTimePickerBirthDate");
            this.dateTimePickerBirthDate.CalendarForeColor = System.Drawing.Color.Black;
            this.dateTimePickerBirthDate.CalendarTitleBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(98)))), ((int)(((byte)(109)))));
            this.dateTimePickerBirthDate.CalendarTitleForeColor = System.Drawing.Color.White;
            this.dateTimePickerBirthDate.CalendarTrailingForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(134)))), ((int)(((byte)(180)))), ((int)(((byte)(186)))));
            this.dateTimePickerBirthDate.Name = "dateTimePickerBirthDate";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // NewClientForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewClientForm";
            this.TopMost = true;
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tableLayoutPanelClientInfo.ResumeLayout(false);
            this.tableLayoutPanelClientInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
