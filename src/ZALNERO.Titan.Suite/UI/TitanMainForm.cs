/*
 * Hosts SuiteMainControl in a maximized window and acts as the module a database shell drives
 * through IDatabaseModule. The constructor sets up crash reporting tagged with the installed
 * version and shows a splash screen while it builds the docked control. It then shows a throwaway
 * WPF window. The shell sets Database and the FormClosing callback, then calls Initialize,
 * Activate, Deactivate and Run, and calls Finalizer to tear everything down. On close the suite
 * control gets the first say; otherwise the shell callback runs, and with a remote database the
 * form hides instead of closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Remoting;
using ZenveNo.DatabaseInterface;
using ZenveNo.DatabaseInterface.Shell;
using ZALNERO.SampleCode.MvvmSample;
using ZALNERO.Titan.Suite.UI.Properties;
using Microsoft.Win32;
using Timer = System.Windows.Forms.Timer;

namespace ZALNERO.Titan.Suite.UI
{
    public class TitanMainForm : ZenveNo.UI.GradientForm, IDatabaseModule
    {
        #region private fields
        private IDatabase database;
        /// <summary>
        /// Supplied by the shell through IDatabaseModule.FormClosing and invoked when a close is
        /// not cancelled.
        /// </summary>
        private System.CrossAppDomainDelegate formClosing;
        private readonly ZenveNo.UI.Splash splash;
        private SuiteMainControl suiteControl;
        private System.ComponentModel.IContainer components;
        #endregion

        #region constructor
        public TitanMainForm(Configuration.IConfiguration config, Configuration.IModuleCreator creator, Configuration.IHardwareCreator hardwarecreator)
        {
            SuiteControls.TitanMessageBox.SuiteName = config.SuiteName;
            // CrashReport Logger Initialization Start
            object VersionDirectory;
            try
            {
                // If the key is missing, OpenSubKey returns null and GetValue throws; the catch
                // then labels the version "Debug".
                Microsoft.Win32.RegistryKey InstallDirectory = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ZALNERO\\Titan Suite\\");
                VersionDirectory = InstallDirectory.GetValue("InstallVersion");
            }
            catch
            {
                VersionDirectory = "Debug";
            }
            ZenveNo.CrashReportIA.CrashReportIA CrashReportIA = new ZenveNo.CrashReportIA.CrashReportIA();
            // Reports are tagged with the suite name and version, for example "<SuiteName> Debug".
            CrashReportIA.EnableCrashReport(Resources.SuiteName + " " + VersionDirectory);

            // CrashReport Logger Initialization End
            splash = new ZenveNo.UI.Splash(this, Resources.Loading);
            splash.Show();
           
            // The control is added before InitializeComponent, which then sets the form's size and
            // hooks the FormClosing and Load handlers.
            suiteControl = new SuiteMainControl(config, creator, hardwarecreator);
            
            suiteControl.BackColor = Color.Transparent;
            suiteControl.Dock = DockStyle.Fill;
            suiteControl.Location = new Point(0, 0);
            suiteControl.Name = "suiteControl";
            suiteControl.Size = new Size(1024, 768);
            suiteControl.TabIndex = 0;
            Controls.Add(suiteControl);
           
            InitializeComponent();
            // The splash covers only the construction of the control and is disposed right after.
            splash.Close();
            splash.Dispose();
            suiteControl.CloseRequest += suiteControl_CloseRequest;

            // We need to run 1 dummy window, to make the readout window always show up on top.
            // Where WPF is missing (under Mono) there is no WPF window to bring up either.
            try
            {
                // A FileNotFoundException, raised where the WPF assemblies cannot be loaded, is
                // ignored so the form still starts.
                ShowDummyWindow();
            }
            catch (System.IO.FileNotFoundException)
            {
            }
            WindowState = FormWindowState.Maximized;

        }
        #endregion
        /// <summary>
        /// Kept apart, so that the WPF window types are only loaded here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ShowDummyWindow()
        {
            // The window is shown and closed at once; it is never kept.
            DummyWindow wd = new DummyWindow();
            wd.Show();
            wd.Close();
        }

        #region public properties
        public string DataPath
        {
            // Both paths are read from the suite held by the control, so they fail after Finalizer
            // sets suiteControl to null.
            get { return suiteControl.Suite.SuiteDataPath; }
        }
        public string ClientDataPath
        {
            get { return suiteControl.Suite.SuiteClientDataPath; }
        }
        public string Version
        {
            get { return GetType().Assembly.GetName().Version.ToString(); }
        }
        #endregion
        #region public methods
        public void Initialize()
        {
            suiteControl.Initialize();
        }

        public void Finalizer()
        {
            // The handler is unhooked first, so the final Close() neither consults the suite
            // control nor calls the shell, and it is not turned into a hide for remote databases.
            FormClosing -= WrapperForm_FormClosing;
            if (suiteControl != null)
            {
                suiteControl.Deinitialize();
                suiteControl = null;
            }
            database = null;
            formClosing = null;
            Close();
        }

        void IDatabaseModule.Activate()
        {
            // The title becomes "SuiteName - FirstName LastName", so Database must be set before
            // activation.
            Text = Properties.Resources.SuiteName + " - " + database.CurrentClient.FirstName + " " + database.CurrentClient.LastName;
            Show();
            suiteControl.Activate();
        }

        public void Deactivate()
        {
            Hide();
            suiteControl.Deactivate();

        }

        public void Run()
        {
            try
            {
                // Blocks in the message loop until the form closes; exceptions escaping it are
                // discarded, and AutoDispose cleanup runs in every case.
                Application.Run(this);
            }
            catch (Exception)
            {
            }
            finally
            {
                ZenveNo.Logic.Tools.AutoDispose.Cleanup();
            }
            
        }
           #endregion

        #region public properties in interface IDatabaseModule
        public IDatabase Database
        {
            set
            {
                database = value;
                // Write-only: the value is kept for the title and the close check and is also
                // handed to the suite control.
                suiteControl.Database = database;
            }
        }

        CrossAppDomainDelegate IDatabaseModule.FormClosing
        {
            set
            {
                formClosing = value;
            }
        }
        #endregion

        #region events methods
        private void WrapperForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The suite control may set e.Cancel, and in that case nothing below runs.
            suiteControl.ParentForm_FormClosing(sender, e);
            if (!e.Cancel)
            {
                if (formClosing != null)
                    formClosing();
                // With a remote database the form is hidden and the close is cancelled, so the
                // same instance can be activated again later.
                if (database.DatabaseType == DatabaseType.RemoteDatabase)
                {
                    Hide();
                    e.Cancel = true;

                    return;
                }
            }
        }
        void suiteControl_CloseRequest()
        {
            // Goes through the normal closing path, so WrapperForm_FormClosing still applies.
            Close();
        }
        private void MainForm_Load(object sender, EventArgs e)
        {
            Activate();
        }
        #endregion

        #region IModule Members

        string IDatabaseModule.Name
        {
            // Returns "TitanMainForm", the Name set in InitializeComponent.
            get { return Name; }
        }
        #endregion

        #region designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The client size matches the 1024x768 size given to the docked suite control.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Inherit;
            BackColor = Color.Fuchsia;
            ForeColor = SystemColors.ControlText;
            ClientSize = new Size(1024, 768);
            Icon = Resources.Evrovex;
            Name = "TitanMainForm";
            Text = "Titan suite";
            FormClosing += WrapperForm_FormClosing;
            Load += MainForm_Load;
            ResumeLayout(false);
        }
        #endregion
    }
}
