/*
 * A settings dialog that shows one stored key for each of four test modules and lets the user
 * enter and save a new key for each one separately. The constructor keeps the hardware reference,
 * and every later read or write goes through the ILicense interface fetched from it. On Load, and
 * in each save handler, IsLicensedGeneral is called for the matching module before GetLicenseKey
 * or SetLicenseKey. Each accepted key sets a flag the owner can read after the dialog closes, and
 * a rejected key leaves the box contents for correction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using ZenveNo.Data;
using ZenveNo.UI;
using ZenveNo.License;
using ZenveNo.License.Enumerators;
using ZenveNo.GeneralHardware;

using ZALNERO.Titan.SuiteControls;

using ZALNERO.Titan.Suite.UI.Properties;

using Button = ZenveNo.UI.Button;
using GroupBox = ZenveNo.UI.GroupBox;
using Label = ZenveNo.UI.Label;
using TextBox = ZenveNo.UI.TextBox;
using Panel = System.Windows.Forms.Panel;

namespace ZALNERO.Titan.Suite.UI
{
	/// <summary>
	/// Shows the stored key of each test module (impedance, DP, ABRIS, TEOAE) and lets a new key be
	/// saved for each one separately.
	/// </summary>
	public class LicenseDialog : ZenveNo.UI.GradientForm
	{
        /// <summary>
        /// Source of the ILicense interface for the Load step and all four save handlers. It is set
        /// once in the constructor and never replaced.
        /// </summary>
        IGeneralHardware hardware;
        /// <summary>
        /// The constructor saves the caption template here before replacing Text with its formatted
        /// form. Nothing else in this class reads it.
        /// </summary>
        string titleText;
        /// <summary>
        /// Becomes true after the first accepted key and is never reset, so the owner can read it
        /// once the dialog closes.
        /// </summary>
        bool licenseChanged;
        /// <summary>
        /// Read-only view of licenseChanged. It stays true after one successful save, even if a
        /// later save fails.
        /// </summary>
        public bool LicenseChanged
        {
            get
            {
                return licenseChanged;
            }
        }

        /// <summary>
        /// Disposed only when non-null. InitializeComponent here never assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Its DialogResult is Cancel, so clicking it closes a modally shown dialog with Cancel.
        /// Keys already saved stay saved, and LicenseChanged still reports them.
        /// </summary>
        private Button button1;
        /// <summary>
        /// hardware must not be null, because its Serial is read here. The designer-set caption is
        /// a format string whose {0} takes the serial, and titleText keeps the unformatted
        /// template.
        /// </summary>
        public LicenseDialog(IGeneralHardware hardware)
        {
            // This must run first, because the caption template read on the next lines comes from
            // the resources applied here.
            InitializeComponent();
            this.hardware = hardware;
            this.titleText = this.Text;
            // If the template is "Keys {0}" and Serial is "42", the caption becomes "Keys 42".
            this.Text = string.Format(this.titleText, this.hardware.Serial);
        }
        private void LicenseDialog_Load(object sender, EventArgs e)
        {
            // With no hardware, the current-key boxes keep whatever text the designer resources
            // gave them.
            if (this.hardware != null)
            {
                // Each module's key is read right after IsLicensedGeneral is called for that
                // module. The call's result is not used, so keep each pair together and in this
                // order.
                ILicense iLicense = (ILicense)this.hardware.GetInterface<ILicense>();
                iLicense.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.None);
                this.textBoxCurrentImp.Text = iLicense.GetLicenseKey();
                iLicense.IsLicensedGeneral(GeneralTypes.DPOaeProduct, GeneralTypes.None);
                this.textBoxCurrentDP.Text = iLicense.GetLicenseKey();
                iLicense.IsLicensedGeneral(GeneralTypes.ABRIS, GeneralTypes.None);
                this.textBoxCurrentABRIS.Text = iLicense.GetLicenseKey();
                iLicense.IsLicensedGeneral(GeneralTypes.TEOAE, GeneralTypes.None);
                this.textBoxCurrentTeoae.Text = iLicense.GetLicenseKey();
            }
        }

        /// <summary>
        /// Saves the impedance key. Only a rejected key leaves the typed text in place, so it can
        /// be corrected after the warning.
        /// </summary>
        private void buttonSaveImp_Click(object sender, EventArgs e)
        {
            // Mouse clicks with any button other than left are ignored. Plain EventArgs, as from
            // keyboard activation, and a null e still go through, and the exact-type test lets
            // MouseEventArgs subclasses through as well.
            if ((e != null) && (e.GetType() == typeof(MouseEventArgs)) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            // The interface is fetched again on every click rather than cached in a field.
            ILicense iLicense = (ILicense)this.hardware.GetInterface<ILicense>();
            // The same module value as the Impedance pair in LicenseDialog_Load, so both code
            // paths work on one key.
            iLicense.IsLicensedGeneral(GeneralTypes.Impedance, GeneralTypes.None);
            // On success the shown key is read back from the license interface, not copied from
            // the input box.
            if (iLicense.SetLicenseKey(this.textBoxNewImp.Text))
            {
                this.textBoxCurrentImp.Text = iLicense.GetLicenseKey();
                // The input box is cleared only when the key was accepted.
                this.textBoxNewImp.Text = "";
                // Nothing resets this flag, so one accepted key keeps LicenseChanged true for the
                // dialog's lifetime.
                licenseChanged = true;
            }
            else
            {
                // Shown modally with this form as owner. The typed key, the current key and the
                // flag are left unchanged.
                TitanMessageBox.Show(this, Resources.String_InvalidLicenseKey, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            };
        }

        /// <summary>
        /// Same steps as buttonSaveImp_Click, for the DP module.
        /// </summary>
        private void buttonSaveDP_Click(object sender, EventArgs e)
        {
            // Same mouse-button filter as in buttonSaveImp_Click.
            if ((e != null) && (e.GetType() == typeof(MouseEventArgs)) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            ILicense iLicense = (ILicense)this.hardware.GetInterface<ILicense>();
            // Must name the same module as the DP pair in LicenseDialog_Load.
            iLicense.IsLicensedGeneral(GeneralTypes.DPOaeProduct, GeneralTypes.None);
            if (iLicense.SetLicenseKey(this.textBoxNewDP.Text))
            {
                this.textBoxCurrentDP.Text = iLicense.GetLicenseKey();
                this.textBoxNewDP.Text = "";
                licenseChanged = true;
            }
            else
            {
                TitanMessageBox.Show(this, Resources.String_InvalidLicenseKey, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            };
        }

        /// <summary>
        /// Same steps as buttonSaveImp_Click, for the ABRIS module.
        /// </summary>
        private void buttonSaveABRIS_Click(object sender, EventArgs e)
        {
            if ((e != null) && (e.GetType() == typeof(MouseEventArgs)) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            ILicense iLicense = (ILicense)this.hardware.GetInterface<ILicense>();
            // Must name the same module as the ABRIS pair in LicenseDialog_Load.
            iLicense.IsLicensedGeneral(GeneralTypes.ABRIS, GeneralTypes.None);
            if (iLicense.SetLicenseKey(this.textBoxNewABRIS.Text))
            {
                this.textBoxCurrentABRIS.Text = iLicense.GetLicenseKey();
                this.textBoxNewABRIS.Text = "";
                licenseChanged = true;
            }
            else
            {
                TitanMessageBox.Show(this, Resources.String_InvalidLicenseKey, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            };
        }

        /// <summary>
        /// Same steps as buttonSaveImp_Click, for the TEOAE module.
        /// </summary>
        private void buttonSaveTeoae_Click(object sender, EventArgs e)
        {
            if ((e != null) && (e.GetType() == typeof(MouseEventArgs)) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            ILicense iLicense = (ILicense)this.hardware.GetInterface<ILicense>();
            // Must name the same module as the TEOAE pair in LicenseDialog_Load.
            iLicense.IsLicensedGeneral(GeneralTypes.TEOAE, GeneralTypes.None);
            if (iLicense.SetLicenseKey(this.textBoxNewTeoae.Text))
            {
                this.textBoxCurrentTeoae.Text = iLicense.GetLicenseKey();
                this.textBoxNewTeoae.Text = "";
                licenseChanged = true;
            }
            else
            {
                TitanMessageBox.Show(this, Resources.String_InvalidLicenseKey, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            };
        }

        /// <summary>
        /// Clears only the new-key boxes. The current keys and LicenseChanged keep their values.
        /// </summary>
        public void ClearInputFields()
        {
            // The four assignments are independent, so their order does not matter.
            this.textBoxNewABRIS.Text = "";
            this.textBoxNewImp.Text = "";
            this.textBoxNewDP.Text = "";
            this.textBoxNewTeoae.Text = "";
        }

		/// <summary>
		/// Releases the resources used by the Form.
		/// </summary>
		/// <param name="disposing">True if called from the Dispose method, false if called from a finalizer.</param>
		protected override void Dispose( bool disposing )
		{
			// Child objects are released only on an explicit Dispose, not when this runs from a
			// finalizer.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// Text, position and size of each control come from the form's resources through
        /// ApplyResources. The current-key boxes are made read-only, each save button is wired to
        /// its handler, and LicenseDialog_Load is attached last. Layout is suspended on every
        /// container until all children are added.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseDialog));
            this.button1 = new Button();
            this.groupBox3 = new GroupBox();
            this.buttonSaveImp = new Button();
            this.label5 = new Label();
            this.textBoxNewImp = new TextBox();
            this.textBoxCurrentImp = new TextBox();
            this.label6 = new Label();
            this.groupBox1 = new GroupBox();
            this.buttonSaveDP = new Button();
            this.label1 = new Label();
            this.textBoxNewDP = new TextBox();
            this.textBoxCurrentDP = new TextBox();
            this.label2 = new Label();
            this.groupBox2 = new GroupBox();
            this.buttonSaveABRIS = new Button();
            this.label3 = new Label();
            this.textBoxNewABRIS = new TextBox();
            this.textBoxCurrentABRIS = new TextBox();
            this.label4 = new Label();
            this.groupBox4 = new GroupBox();
            this.buttonSaveTeoae = new Button();
            this.label7 = new Label();
            this.textBoxNewTeoae = new TextBox();
            this.textBoxCurrentTeoae = new TextBox();
            this.label8 = new Label();
            this.panel1 = new Panel();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.ImageTransparentColor = System.Drawing.Color.Empty;
            this.button1.Name = "button1";
            // 
            // groupBox3
            // 
            this.groupBox3.CaptionFormat = Wrap.None;
            this.groupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox3.Controls.Add(this.buttonSaveImp);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.textBoxNewImp);
            this.groupBox3.Controls.Add(this.textBoxCurrentImp);
            this.groupBox3.Controls.Add(this.label6);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.MakeRoomForImage = false;
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // buttonSaveImp
            // 
            resources.ApplyResources(this.buttonSaveImp, "buttonSaveImp");
            this.buttonSaveImp.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonSaveImp.Name = "buttonSaveImp";
            this.buttonSaveImp.Click += new System.EventHandler(this.buttonSaveImp_Click);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label5.BorderWidth = 1F;
            this.label5.Name = "label5";
            this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxNewImp
            // 
            resources.ApplyResources(this.textBoxNewImp, "textBoxNewImp");
            this.textBoxNewImp.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxNewImp.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxNewImp.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxNewImp.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxNewImp.Name = "textBoxNewImp";
            this.textBoxNewImp.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // textBoxCurrentImp
            // 
            resources.ApplyResources(this.textBoxCurrentImp, "textBoxCurrentImp");
            this.textBoxCurrentImp.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxCurrentImp.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxCurrentImp.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxCurrentImp.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxCurrentImp.Name = "textBoxCurrentImp";
            this.textBoxCurrentImp.ReadOnly = true;
            this.textBoxCurrentImp.TextBackColor = System.Drawing.SystemColors.Control;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label6.BorderWidth = 1F;
            this.label6.Name = "label6";
            this.label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = Wrap.None;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.buttonSaveDP);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.textBoxNewDP);
            this.groupBox1.Controls.Add(this.textBoxCurrentDP);
            this.groupBox1.Controls.Add(this.label2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MakeRoomForImage = false;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // buttonSaveDP
            // 
            resources.ApplyResources(this.buttonSaveDP, "buttonSaveDP");
            this.buttonSaveDP.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonSaveDP.Name = "buttonSaveDP";
            this.buttonSaveDP.Click += new System.EventHandler(this.buttonSaveDP_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label1.BorderWidth = 1F;
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxNewDP
            // 
            resources.ApplyResources(this.textBoxNewDP, "textBoxNewDP");
            this.textBoxNewDP.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxNewDP.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxNewDP.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxNewDP.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxNewDP.Name = "textBoxNewDP";
            this.textBoxNewDP.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // textBoxCurrentDP
            // 
            resources.ApplyResources(this.textBoxCurrentDP, "textBoxCurrentDP");
            this.textBoxCurrentDP.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxCurrentDP.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxCurrentDP.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxCurrentDP.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxCurrentDP.Name = "textBoxCurrentDP";
            this.textBoxCurrentDP.ReadOnly = true;
            this.textBoxCurrentDP.TextBackColor = System.Drawing.SystemColors.Control;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label2.BorderWidth = 1F;
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox2
            // 
            this.groupBox2.CaptionFormat = Wrap.None;
            this.groupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox2.Controls.Add(this.buttonSaveABRIS);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.textBoxNewABRIS);
            this.groupBox2.Controls.Add(this.textBoxCurrentABRIS);
            this.groupBox2.Controls.Add(this.label4);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.MakeRoomForImage = false;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // buttonSaveABRIS
            // 
            resources.ApplyResources(this.buttonSaveABRIS, "buttonSaveABRIS");
            this.buttonSaveABRIS.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonSaveABRIS.Name = "buttonSaveABRIS";
            this.buttonSaveABRIS.Click += new System.EventHandler(this.buttonSaveABRIS_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label3.BorderWidth = 1F;
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxNewABRIS
            // 
            resources.ApplyResources(this.textBoxNewABRIS, "textBoxNewABRIS");
            this.textBoxNewABRIS.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxNewABRIS.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxNewABRIS.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxNewABRIS.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxNewABRIS.Name = "textBoxNewABRIS";
            this.textBoxNewABRIS.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // textBoxCurrentABRIS
            // 
            resources.ApplyResources(this.textBoxCurrentABRIS, "textBoxCurrentABRIS");
            this.textBoxCurrentABRIS.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxCurrentABRIS.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxCurrentABRIS.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxCurrentABRIS.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxCurrentABRIS.Name = "textBoxCurrentABRIS";
            this.textBoxCurrentABRIS.ReadOnly = true;
            this.textBoxCurrentABRIS.TextBackColor = System.Drawing.SystemColors.Control;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label4.BorderWidth = 1F;
            this.label4.Name = "label4";
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox4
            // 
            this.groupBox4.CaptionFormat = Wrap.None;
            this.groupBox4.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox4.Controls.Add(this.buttonSaveTeoae);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.textBoxNewTeoae);
            this.groupBox4.Controls.Add(this.textBoxCurrentTeoae);
            this.groupBox4.Controls.Add(this.label8);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.MakeRoomForImage = false;
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // buttonSaveTeoae
            // 
            resources.ApplyResources(this.buttonSaveTeoae, "buttonSaveTeoae");
            this.buttonSaveTeoae.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonSaveTeoae.Name = "buttonSaveTeoae";
            this.buttonSaveTeoae.Click += new System.EventHandler(this.buttonSaveTeoae_Click);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label7.BorderWidth = 1F;
            this.label7.Name = "label7";
            this.label7.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxNewTeoae
            // 
            resources.ApplyResources(this.textBoxNewTeoae, "textBoxNewTeoae");
            this.textBoxNewTeoae.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxNewTeoae.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxNewTeoae.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxNewTeoae.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxNewTeoae.Name = "textBoxNewTeoae";
            this.textBoxNewTeoae.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // textBoxCurrentTeoae
            // 
            resources.ApplyResources(this.textBoxCurrentTeoae, "textBoxCurrentTeoae");
            this.textBoxCurrentTeoae.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxCurrentTeoae.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxCurrentTeoae.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxCurrentTeoae.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxCurrentTeoae.Name = "textBoxCurrentTeoae";
            this.textBoxCurrentTeoae.ReadOnly = true;
            this.textBoxCurrentTeoae.TextBackColor = System.Drawing.SystemColors.Control;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label8.BorderWidth = 1F;
            this.label8.Name = "label8";
            this.label8.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.groupBox4);
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Name = "panel1";
            // 
            // LicenseDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.LicenseDialog_Load);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Designer-created controls. Each of the four group boxes holds one module's current-key
        /// box, new-key box, save button and two labels.
        /// </summary>
        private Panel panel1;
        private GroupBox groupBox3;
        private Button buttonSaveImp;
        private Label label5;
        private TextBox textBoxNewImp;
        private TextBox textBoxCurrentImp;
        private Label label6;
        private GroupBox groupBox1;
        private Button buttonSaveDP;
        private Label label1;
        private TextBox textBoxNewDP;
        private TextBox textBoxCurrentDP;
        private Label label2;
        private GroupBox groupBox2;
        private Button buttonSaveABRIS;
        private Label label3;
        private TextBox textBoxNewABRIS;
        private TextBox textBoxCurrentABRIS;
        private Label label4;
        private GroupBox groupBox4;
        private Button buttonSaveTeoae;
        private Label label7;
        private TextBox textBoxNewTeoae;
        private TextBox textBoxCurrentTeoae;
        private Label label8;
	}
}
