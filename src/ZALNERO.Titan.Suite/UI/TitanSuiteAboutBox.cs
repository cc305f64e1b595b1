/*
 * Shows an About dialog whose version labels are filled from the configuration and from the
 * hardware's IVersionInfo interface, with a development-state tag added to the suite version. One
 * LicenseDialog lives as long as the form. The license button clears that dialog and shows it
 * modally, and LicenseChanged passes on the dialog's flag. The update handler builds a
 * SoftwareUpdater from the four-part version held in uversion. The constructor calls
 * InitializeComponent before anything else because every label it writes is created there.
 */
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using Configuration;

namespace ZALNERO.Titan.Suite.UI
{
    /// <summary>
    /// Dialog for displaying information about Suite (version, license etc.)
    /// </summary>
    internal class TitanSuiteAboutBox : ZenveNo.UI.GradientForm
    {
        /// <summary>
        /// The product name given to the SoftwareUpdater together with uversion.
        /// </summary>
        private const string updateProductName = "Titan Suite";
        /// <summary>
        /// Shared by licenseButton_Click, which shows it, and LicenseChanged, which reads its flag.
        /// </summary>
        private readonly LicenseDialog licenseDialog;
        private readonly AutoUpdate.Version uversion;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private ZenveNo.UI.Button licenseButton;
        private ZenveNo.UI.GroupBox groupBox1;
        private ZenveNo.UI.Label labelFirmwareVersionValue;
        private ZenveNo.UI.Label labelHardwareVersionValue;
        private ZenveNo.UI.Label labelSuiteVersionValue;
        private ZenveNo.UI.Label label1;
        private ZenveNo.UI.Label label2;
        private ZenveNo.UI.Label label3;
        private ZenveNo.UI.GroupBox groupBoxEvrovex;
        private ZenveNo.UI.Label labelLicense;
        private ZenveNo.UI.Label label4;
        private ZenveNo.UI.Label labelLogo;
        private ZenveNo.UI.Label labelBuildVersionValue;
        private ZenveNo.UI.Label label6;
        private ZenveNo.UI.Panel panel1;
        private ZenveNo.UI.Label labelCALIBVersion;
        private ZenveNo.UI.Label label15;
        private ZenveNo.UI.Label labelMCUVersion;
        private ZenveNo.UI.Label label17;
        private ZenveNo.UI.Label labelABRISVersion;
        private ZenveNo.UI.Label label13;
        private ZenveNo.UI.Label labelTEVersion;
        private ZenveNo.UI.Label label11;
        private ZenveNo.UI.Label labelDPVersion;
        private ZenveNo.UI.Label label9;
        private ZenveNo.UI.Label labelIMPVersion;
        private ZenveNo.UI.Label label7;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="hardware"></param>
        /// <param name="config"></param>
        public TitanSuiteAboutBox(IGeneralHardware hardware, Configuration.IConfiguration config)
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            // Keeps all four parts, Revision included, for the update check. The label below shows
            // only three.
            uversion = new AutoUpdate.Version(config.SuiteVersion.Major, config.SuiteVersion.Minor, config.SuiteVersion.Build, config.SuiteVersion.Revision);
            // The beta print wizard replaces the whole window title, not just a suffix.
            if (config.UseLocalPrintWizard)
                Text = "******* The SW is using Beta version of the Print Wizard  **************";
            // The three parts are joined with no padding, so 3.2.15 shows as "3.2.15", unlike the
            // padded firmware text further down.
            labelSuiteVersionValue.Text = config.SuiteVersion.Major + "." + config.SuiteVersion.Minor + "." + config.SuiteVersion.Build;
            // The three checks test one enum value, so at most one tag is added. For example, Beta
            // gives "3.2.15 BETA", and any other state adds nothing.
            if (config.DevelopmentState == DevelopmentState.Alpha)
                labelSuiteVersionValue.Text = labelSuiteVersionValue.Text + " ALPHA";
            if (config.DevelopmentState == DevelopmentState.Beta)
                labelSuiteVersionValue.Text = labelSuiteVersionValue.Text + " BETA";
            if (config.DevelopmentState == DevelopmentState.ReleaseCand)
                labelSuiteVersionValue.Text = labelSuiteVersionValue.Text + " RC";

            // Created before the early return below, so the license button and LicenseChanged work
            // even without version info.
            licenseDialog = new LicenseDialog(hardware);
            // Set before the hardware check, so the build version shows even when the early return
            // is taken.
            labelBuildVersionValue.Text = config.BuildVersion.ToString();

            var ver = hardware.GetInterface<IVersionInfo>();
            // Without full version info, the hardware and firmware labels keep their designer text
            // and panel1 is not hidden.
            if ((ver == null) || (ver.HardwareVersion == null) || (ver.FirmwareVersion == null))
                return;

            // versions for hardware/firmware
            labelHardwareVersionValue.Text = string.Format("{0}.{1:00}", ver.HardwareVersion.Major, ver.HardwareVersion.Minor);
            // Minor and Build are padded to two digits: firmware 1.3.7 shows as "1.03.07",
            // hardware 2.5 as "2.05".
            labelFirmwareVersionValue.Text = string.Format("{0}.{1:00}.{2:00}", ver.FirmwareVersion.Major, ver.FirmwareVersion.Minor, ver.FirmwareVersion.Build);

            this.panel1.Visible = false;
        }

      #region Properties

        /// <summary>
        /// Forwards the dialog's own flag rather than a copy, so the value can change each time the
        /// dialog is shown.
        /// </summary>
        public bool LicenseChanged
        {
            // Reads the one dialog reused by every click of licenseButton.
            get { return licenseDialog.LicenseChanged; }
        }
      #endregion
        #region Event Handlers

        /// <summary>
        /// Wired to linkLabel1.LinkClicked in InitializeComponent. Process.Start hands the string
        /// to the shell, which opens it with the default handler.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("www.vendor.example");
        }

        /// <summary>
        /// Wired to licenseButton.Click in InitializeComponent.
        /// </summary>
        private void licenseButton_Click(object sender, System.EventArgs e)
        {
            // Only non-left mouse clicks are ignored, and keyboard activation passes plain
            // EventArgs and goes through. The exact type match also lets subclasses of
            // MouseEventArgs through.
            if ((e != null) && (e.GetType() == typeof(System.Windows.Forms.MouseEventArgs)) && (((System.Windows.Forms.MouseEventArgs)e).Button != System.Windows.Forms.MouseButtons.Left))
                return;

            // The dialog is reused, so old input is cleared before each showing.
            licenseDialog.ClearInputFields();
            // Blocks until the license dialog closes. The dialog result is not read here; any
            // change is reported only through LicenseChanged.
            licenseDialog.ShowDialog();
        }
        #endregion

        /// <summary>
        /// Uses the same left-button filter as licenseButton_Click.
        /// </summary>
        private void buttonSoftwareUpdates_Click(object sender, System.EventArgs e)
        {
            if ((e != null) && (e.GetType() == typeof(System.Windows.Forms.MouseEventArgs)) && (((System.Windows.Forms.MouseEventArgs)e).Button != System.Windows.Forms.MouseButtons.Left))
                return;

            // Passes this form as owner, plus the four-part version.
            AutoUpdate.SoftwareUpdater checkForUpdateForm = new AutoUpdate.SoftwareUpdater(this, updateProductName, uversion);
            // A new updater is built on every call, unlike the license dialog, which is reused.
            checkForUpdateForm.CheckForUpdatesNow();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container, and only on an explicit dispose. The base
            // class handles the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Runs first in the constructor. ApplyResources loads text, position and size from the
        /// form's resource file, so any label the constructor does not overwrite keeps that text.
        /// Layout is suspended on the form, both group boxes and panel1 while the controls are
        /// added, and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TitanSuiteAboutBox));
            this.licenseButton = new ZenveNo.UI.Button();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.groupBox1 = new ZenveNo.UI.GroupBox();
            this.labelBuildVersionValue = new ZenveNo.UI.Label();
            this.label6 = new ZenveNo.UI.Label();
            this.labelFirmwareVersionValue = new ZenveNo.UI.Label();
            this.labelHardwareVersionValue = new ZenveNo.UI.Label();
            this.labelSuiteVersionValue = new ZenveNo.UI.Label();
            this.label1 = new ZenveNo.UI.Label();
            this.label2 = new ZenveNo.UI.Label();
            this.label3 = new ZenveNo.UI.Label();
            this.groupBoxEvrovex = new ZenveNo.UI.GroupBox();
            this.labelLogo = new ZenveNo.UI.Label();
            this.labelLicense = new ZenveNo.UI.Label();
            this.label4 = new ZenveNo.UI.Label();
            this.panel1 = new ZenveNo.UI.Panel();
            this.labelIMPVersion = new ZenveNo.UI.Label();
            this.label7 = new ZenveNo.UI.Label();
            this.labelDPVersion = new ZenveNo.UI.Label();
            this.label9 = new ZenveNo.UI.Label();
            this.labelTEVersion = new ZenveNo.UI.Label();
            this.label11 = new ZenveNo.UI.Label();
            this.labelABRISVersion = new ZenveNo.UI.Label();
            this.label13 = new ZenveNo.UI.Label();
            this.labelCALIBVersion = new ZenveNo.UI.Label();
            this.label15 = new ZenveNo.UI.Label();
            this.labelMCUVersion = new ZenveNo.UI.Label();
            this.label17 = new ZenveNo.UI.Label();
            this.groupBox1.SuspendLayout();
            this.groupBoxEvrovex.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // licenseButton
            // 
            this.licenseButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.licenseButton, "licenseButton");
            this.licenseButton.Name = "licenseButton";
            this.licenseButton.Click += new System.EventHandler(this.licenseButton_Click);
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.labelBuildVersionValue);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.labelFirmwareVersionValue);
            this.groupBox1.Controls.Add(this.labelHardwareVersionValue);
            this.groupBox1.Controls.Add(this.labelSuiteVersionValue);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.licenseButton);
            this.groupBox1.Controls.Add(this.label3);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MakeRoomForImage = false;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // labelBuildVersionValue
            // 
            resources.ApplyResources(this.labelBuildVersionValue, "labelBuildVersionValue");
            this.labelBuildVersionValue.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelBuildVersionValue.BorderWidth = 1F;
            this.labelBuildVersionValue.Name = "labelBuildVersionValue";
            this.labelBuildVersionValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label6.BorderWidth = 1F;
            this.label6.Name = "label6";
            this.label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelFirmwareVersionValue
            // 
            resources.ApplyResources(this.labelFirmwareVersionValue, "labelFirmwareVersionValue");
            this.labelFirmwareVersionValue.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelFirmwareVersionValue.BorderWidth = 1F;
            this.labelFirmwareVersionValue.Name = "labelFirmwareVersionValue";
            this.labelFirmwareVersionValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelHardwareVersionValue
            // 
            resources.ApplyResources(this.labelHardwareVersionValue, "labelHardwareVersionValue");
            this.labelHardwareVersionValue.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelHardwareVersionValue.BorderWidth = 1F;
            this.labelHardwareVersionValue.Name = "labelHardwareVersionValue";
            this.labelHardwareVersionValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSuiteVersionValue
            // 
            resources.ApplyResources(this.labelSuiteVersionValue, "labelSuiteVersionValue");
            this.labelSuiteVersionValue.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelSuiteVersionValue.BorderWidth = 1F;
            this.labelSuiteVersionValue.Name = "labelSuiteVersionValue";
            this.labelSuiteVersionValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label1.BorderWidth = 1F;
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label2.BorderWidth = 1F;
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label3.BorderWidth = 1F;
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBoxEvrovex
            // 
            this.groupBoxEvrovex.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBoxEvrovex.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxEvrovex.Controls.Add(this.labelLogo);
            this.groupBoxEvrovex.Controls.Add(this.linkLabel1);
            this.groupBoxEvrovex.Controls.Add(this.labelLicense);
            this.groupBoxEvrovex.Controls.Add(this.label4);
            resources.ApplyResources(this.groupBoxEvrovex, "groupBoxEvrovex");
            this.groupBoxEvrovex.MakeRoomForImage = false;
            this.groupBoxEvrovex.Name = "groupBoxEvrovex";
            this.groupBoxEvrovex.TabStop = false;
            // 
            // labelLogo
            // 
            this.labelLogo.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelLogo.BorderWidth = 1F;
            this.labelLogo.Image = global::ZALNERO.Titan.Suite.UI.Properties.Resources.Logo_200x41;
            resources.ApplyResources(this.labelLogo, "labelLogo");
            this.labelLogo.Name = "labelLogo";
            this.labelLogo.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelLicense
            // 
            this.labelLicense.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelLicense.BorderWidth = 1F;
            resources.ApplyResources(this.labelLicense, "labelLicense");
            this.labelLicense.Name = "labelLicense";
            this.labelLicense.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label4.BorderWidth = 1F;
            this.label4.Name = "label4";
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelCALIBVersion);
            this.panel1.Controls.Add(this.label15);
            this.panel1.Controls.Add(this.labelMCUVersion);
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.labelABRISVersion);
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.labelTEVersion);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.labelDPVersion);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.labelIMPVersion);
            this.panel1.Controls.Add(this.label7);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // labelIMPVersion
            // 
            resources.ApplyResources(this.labelIMPVersion, "labelIMPVersion");
            this.labelIMPVersion.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelIMPVersion.BorderWidth = 1F;
            this.labelIMPVersion.Name = "labelIMPVersion";
            this.labelIMPVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label7.BorderWidth = 1F;
            this.label7.Name = "label7";
            this.label7.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelDPVersion
            // 
            resources.ApplyResources(this.labelDPVersion, "labelDPVersion");
            this.labelDPVersion.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelDPVersion.BorderWidth = 1F;
            this.labelDPVersion.Name = "labelDPVersion";
            this.labelDPVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label9.BorderWidth = 1F;
            this.label9.Name = "label9";
            this.label9.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelTEVersion
            // 
            resources.ApplyResources(this.labelTEVersion, "labelTEVersion");
            this.labelTEVersion.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelTEVersion.BorderWidth = 1F;
            this.labelTEVersion.Name = "labelTEVersion";
            this.labelTEVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label11.BorderWidth = 1F;
            this.label11.Name = "label11";
            this.label11.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelABRISVersion
            // 
            resources.ApplyResources(this.labelABRISVersion, "labelABRISVersion");
            this.labelABRISVersion.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelABRISVersion.BorderWidth = 1F;
            this.labelABRISVersion.Name = "labelABRISVersion";
            this.labelABRISVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label13.BorderWidth = 1F;
            this.label13.Name = "label13";
            this.label13.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelCALIBVersion
            // 
            resources.ApplyResources(this.labelCALIBVersion, "labelCALIBVersion");
            this.labelCALIBVersion.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelCALIBVersion.BorderWidth = 1F;
            this.labelCALIBVersion.Name = "labelCALIBVersion";
            this.labelCALIBVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label15.BorderWidth = 1F;
            this.label15.Name = "label15";
            this.label15.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelMCUVersion
            // 
            resources.ApplyResources(this.labelMCUVersion, "labelMCUVersion");
            this.labelMCUVersion.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelMCUVersion.BorderWidth = 1F;
            this.labelMCUVersion.Name = "labelMCUVersion";
            this.labelMCUVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label17.BorderWidth = 1F;
            this.label17.Name = "label17";
            this.label17.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TitanSuiteAboutBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBoxEvrovex);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TitanSuiteAboutBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxEvrovex.ResumeLayout(false);
            this.groupBoxEvrovex.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
