using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using AxWMPLib;
using WMPLib;

using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using ImpCommon = ZALNERO.Titan.Suite.Impedance.ImpCommon;

namespace ImpUIControls
{
    /// <summary>
    /// control to play a movie file chosen by the user
    /// </summary>
    public class EntertainmentControl : TitanUserControl, DisplayWizard.IDockingControl,
        ZALNERO.Titan.Suite.Impedance.ISessionObserver, ControlTransferInterface
    {
        private AxWindowsMediaPlayer axWindowsMediaPlayer1;
        string file = "";
        private ZenveNo.UI.Label labelMediaNotAvailable;
        private System.ComponentModel.IContainer components;
        private ZenveNo.UI.GroupBox groupBox1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem addFileToolStripMenuItem;
        private ZenveNo.UI.IconButton iconButton1;
        private ZenveNo.UI.ToolTip toolTip1;

        public EntertainmentControl()
        {
            this.InitializeComponent();

            // set name for control. This will also be the Caption.
            Name = ImpCommon.ImpConstants.EntertainmentControlName;

            // instantiate ActiveX component
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EntertainmentControl));
            string mediaPlayer = "WMPlayer.OCX";
            // The ProgID is looked up in the registry (Mono has no COM activation); a missing ProgID
            // lets the control fall back to the notice label on machines without the media
            // player.
            if (Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(mediaPlayer) != null) // is active X available?               
            {
                this.axWindowsMediaPlayer1 = new AxWindowsMediaPlayer();
                ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).BeginInit();
                // The player is added to the group box before its resources and state are applied,
                // so that it is parented when EndInit creates it.
                this.groupBox1.Controls.Add((Control)this.axWindowsMediaPlayer1);
                resources.ApplyResources(this.axWindowsMediaPlayer1, "axWindowsMediaPlayer1");
                this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
                // The stored OCX state must be applied between BeginInit and EndInit, before the
                // ActiveX control is fully created.
                this.axWindowsMediaPlayer1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWindowsMediaPlayer1.OcxState")));
                ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
                this.axWindowsMediaPlayer1.Dock = DockStyle.Fill;

                // autoStart is off so that assigning a URL only loads the movie. Playback then
                // waits for the user.
                axWindowsMediaPlayer1.settings.autoStart = false;
                // The movie plays once and does not loop.
                axWindowsMediaPlayer1.settings.playCount = 1;
                axWindowsMediaPlayer1.Show();
                axWindowsMediaPlayer1.stretchToFit = true;
            }
            else //if not available, control will display a message in a label field instead
            {
                
                // With no player, the add-file button and the menu item are removed so that no
                // file can be picked. The button handler writes to the player without a null
                // check.
                this.groupBox1.Controls.Remove(this.iconButton1);
                this.menuStrip1.Items.Clear();
                labelMediaNotAvailable = new ZenveNo.UI.Label();
                this.labelMediaNotAvailable.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
                this.labelMediaNotAvailable.BorderWidth = 1F;
                resources.ApplyResources(this.labelMediaNotAvailable, "labelMediaNotAvailable");
                this.labelMediaNotAvailable.ForeColor = System.Drawing.Color.Black;
                this.labelMediaNotAvailable.Name = "labelMediaNotAvailable";
                this.labelMediaNotAvailable.RequiredIndicatorAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.groupBox1.Controls.Add(this.labelMediaNotAvailable);
                this.labelMediaNotAvailable.Dock = DockStyle.Fill;
            }

            // At this point the file is always empty. The caption gets the real name later, from
            // SetControlSettings or from a file choice.
            this.groupBox1.Text = file;
        }

        // IDockingControl

        /// <summary>
        /// create a new control
        /// </summary>
        /// <returns>a new Entertainment Control</returns>
        public UserControl Create()
        {
            return new EntertainmentControl();
        }

        /// <summary>
        /// determine where the Entertainment Control can be docked
        /// </summary>
        /// <returns>the current docking style of the control</returns>
        public DockStyle GetDockStyle()
        {
            return this.Dock;
        }

        /// <summary>
        /// Set the default docking size of the Entertainment Control
        /// </summary>
        /// <returns>A panel 50 px wide and 100 px high</returns>
        public Size GetDefaultSize()
        {
            return new Size(50, 100);
        }

        /// <summary>
        /// Show the menu on loading.
        /// </summary>
        public void LoadedByDisplayWizard(List<DisplayWizard.TestEntry> testes)
        {
            // The menu is only shown while the control is hosted by the display wizard.
            // UnloadedByDisplayWizard removes it again.
            groupBox1.Controls.Add(this.menuStrip1);
        }

        ///<summary>
        /// Remove the menu when moved back into the GridLayout
        /// </summary>
        public void UnloadedByDisplayWizard()
        {
            groupBox1.Controls.Remove(this.menuStrip1);
        }

        public DisplayWizard.IDockingControl Clone()
        {
            // The clone is a fresh control. The chosen file is not copied across; callers transfer
            // it through the settings methods.
            return new EntertainmentControl();
        }

        // ISessionObserver
        /// <summary>
        /// <see cref="ISessionObserver.OnStartTest"/>
        /// </summary>
        ///<param name="testIndex">Index of the test to be started, but only if it will be of interest to this control. -1 
        ///if no test can be started.</param>
        public void OnStartTest(int testIndex, int subIndex)
        {
            // no observer needed in this control
        }

        /// <summary>
        /// <see cref="ISessionObserver.OnDataReady"/>
        /// </summary>
        public void OnDataReady(int p)
        {
            // no response required in this control
        }

        public void ClearControl(int testIndex, int subIndex)
        {
        }

        /// <summary>
        /// This procedure is called when all asynchronous operations are complete 
        /// and the manager wants to notify all the observers of TestChange. This can entail saving, 
        /// loading data, cleaning up unity Matrix, etc.
        /// </summary>
        /// <param name="testIndex">The index of the test that has completed</param>
        public void OnTestDone(int testIndex, int subIndex)
        {

        }
        /// <summary>
        /// <see cref="ISessionObserver.OnSubTestDone"/>
        /// </summary>
        /// <param name="testIndex"><see cref="ISessionObserver.OnSettingsChanged"/></param>
        public void OnSubTestDone(int testIndex)
        {
        }

        /// <summary>
        /// <see cref="ISessionObserver.OnSubTestStart"/>
        /// </summary>
        /// <param name="testIndex"><see cref="ISessionObserver.OnSubTestStart"/></param>
        public void OnSubTestStart(int testIndex)
        {
        }

        /// <summary>
        /// <see cref="ISessionObserver.OnTestChange"/>
        /// </summary>
        /// <param name="testIndex"><see cref="ISessionObserver.OnSettingsChanged"/></param>
        public void OnTestChange(int testIndex)
        {
        }

        /// <summary>
        /// <see cref="ISessionObserver.OnSettingsChanged"/>
        /// </summary>
        /// <param name="testIndex"><see cref="ISessionObserver.OnSettingsChanged"/></param>
        public void OnSettingsChanged(int testIndex, int subIndex)
        {
        }

        /// <summary>
        /// <see cref="ISessionObserver.InitializeUsercontrol"/>
        /// </summary>
        public void InitializeUsercontrol()
        {
        }

        /// <summary>
        /// <see cref="ISessionObserver.OnClose"/>
        /// </summary>
        public void OnClose()
        {
        }

        /// <summary>
        /// <see cref="ISessionObserver.OnChangeSelectedEar"/>
        /// </summary>
        /// <param name="side"><see cref="ISessionObserver.OnSettingsChanged"/></param>
        public void OnChangeSelectedEar(ZenveNo.GeneralSuiteAndModuleInterface.EarSide side)
        {
        }

        /// <summary>
        /// <see cref="ISessionObserver.Activate"/>
        /// </summary>
        /// <param name="testIndex"><see cref="ISessionObserver.OnSettingsChanged"/></param>
        public void Activate(int testIndex)
        {
            // Without the player ActiveX the field is never created, so every member that touches
            // the player must first check it for null.
            if (this.axWindowsMediaPlayer1 == null)
            {
                return;
            }
            // Assigning the URL reloads the media, so it is only set when it differs. Otherwise
            // each reactivation would restart the movie from the beginning.
            if (this.axWindowsMediaPlayer1.URL != file)
            {
                this.axWindowsMediaPlayer1.URL = file;
            }
        }

        /// <summary>
        /// <see cref="ISessionObserver.Deactivate"/>
        /// </summary>
        public void Deactivate()
        {
            if (this.axWindowsMediaPlayer1 == null)
            {
                return;
            }
            // Clearing the URL unloads the movie and stops playback. Activate then reloads it,
            // because the URL no longer matches the stored file.
            this.axWindowsMediaPlayer1.URL = "";
        }

        /// <summary>
        /// <see cref="ISessionObserver.SetManualMode"/>
        /// </summary>
        /// <param name="isManual"><see cref="ISessionObserver.OnSettingsChanged"/></param>
        public void SetManualMode(bool isManual)
        {
        }

        public void SendMessageToControls(object obj)
        {
        }

        /// <summary>
        /// <see cref="ISessionObserver.DoPause"/>
        /// </summary>
        /// <param name="testIndex"><see cref="ISessionObserver.OnSettingsChanged"/></param>
        /// <param name="subtest"><see cref="ISessionObserver.OnSettingsChanged"/></param>
        /// <param name="value"><see cref="ISessionObserver.OnSettingsChanged"/></param>
        public void DoPause(int testIndex, int subtest, int value)
        {
        }

        /// <summary>
        /// <see cref="ISessionObserver.ShowWarning"/>
        /// </summary>
        public void ShowWarning(int subIndex, string text, int level)
        {
        }

        /// <summary>
        /// <see cref="ISessionObserver.SetTestIndex"/>
        /// </summary>
        /// <param name="testIndex"><see cref="ISessionObserver.OnSettingsChanged"/></param>
        public void SetTestIndex(int testIndex)
        {
        }

        private void addFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // After ShowDialog returns, the dialog is not disposed here.
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = System.Environment.CurrentDirectory;
            openFileDialog1.DefaultExt = "*.wmv";
            openFileDialog1.Filter = "Movie files |*.wmv;*.avi;*.mpeg|All files (*.*)|*.*";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;
            // A cancelled dialog keeps the stored file and the caption.
            if (openFileDialog1.ShowDialog() != DialogResult.OK) return;
            file = openFileDialog1.FileName;
            this.groupBox1.Text = FileName(file);
        }

        static string FileName(string path)
        {
            string name = "";
            // This walks backwards and stops at the first separator, so only the last path segment
            // is kept. For example, "C:\Movies\clip.wmv" gives "clip.wmv". A path with no
            // separator is returned whole, and an empty path gives an empty string.
            for (int i = path.Length - 1; i >= 0; i--)
            {
                // Both backslash and forward slash count as separators, so both kinds of path
                // work.
                if (path[i] == '\\' | path[i] == '/') break;
                name = path[i] + name;
            }
            return name;
        }

        private void iconButton1_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = System.Environment.CurrentDirectory;
            openFileDialog1.DefaultExt = "*.wmv";
            openFileDialog1.Filter = "Movie files |*.wmv;*.avi;*.mpeg|All files (*.*)|*.*";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;
            if (openFileDialog1.ShowDialog() != DialogResult.OK) return;
            file = openFileDialog1.FileName;
            // This handler assumes the player exists. It is only reachable when the player was
            // created, because the constructor removes this button otherwise.
            this.axWindowsMediaPlayer1.URL = file;

            this.groupBox1.Text = FileName(file);
        }

        private void groupBox1_Resize(object sender, EventArgs e)
        {
            // The button is placed 15 px square, 30 px from the right edge of the control, to keep
            // it in the caption area as the box resizes.
            iconButton1.Bounds = new Rectangle(this.Width - 30, 10, 15, 15);
        }

        #region ControlTransferInterface Members

        public void SetControlSettings(ControlSettings settings)
        {
            // Settings of any other type are ignored, which leaves the current file and caption
            // unchanged.
            try
            {
                ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.EntertainmentControlSettings currentSettings =
                    (ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting.EntertainmentControlSettings)settings;

                // Only the file path is restored here. The player is not told about it until
                // Activate runs.
                file = currentSettings.file;
                this.groupBox1.Text = FileName(file);
            }
            catch (System.InvalidCastException)
            {

            }
        }

        public ControlSettings GetControlSettings()
        {
            EntertainmentControlSettings currentSettings = new EntertainmentControlSettings();
            currentSettings.file = file;
            return currentSettings;
        }
        #endregion

        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
        }      

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Exceptions during disposal, including those from the ActiveX host, are swallowed so
            // that closing the panel does not fail.
            try
            {
                if (disposing)
                {
                    if (components != null) components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch { }
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EntertainmentControl));
            this.groupBox1 = new ZenveNo.UI.GroupBox();
            this.iconButton1 = new ZenveNo.UI.IconButton();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.addFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new ZenveNo.UI.ToolTip();
            this.groupBox1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZenveNo.UI.Wrap.Normal;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.iconButton1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MakeRoomForImage = false;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.PaintType = ZenveNo.UI.GroupBox.PaintTypes.WindowsXP;
            this.groupBox1.TabStop = false;
            this.groupBox1.Resize += new System.EventHandler(this.groupBox1_Resize);
            // 
            // iconButton1
            // 
            resources.ApplyResources(this.iconButton1, "iconButton1");
            this.iconButton1.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.iconButton1.Image = global::ImpUIControls.Properties.Resources.plus;
            this.iconButton1.ImageTransparentColor = System.Drawing.Color.Empty;
            this.iconButton1.Name = "iconButton1";
            this.toolTip1.SetToolTip(this.iconButton1, resources.GetString("iconButton1.ToolTip"));
            this.iconButton1.Click += new System.EventHandler(this.iconButton1_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addFileToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            this.toolTip1.SetToolTip(this.menuStrip1, resources.GetString("menuStrip1.ToolTip"));
            // 
            // addFileToolStripMenuItem
            // 
            this.addFileToolStripMenuItem.Name = "addFileToolStripMenuItem";
            resources.ApplyResources(this.addFileToolStripMenuItem, "addFileToolStripMenuItem");
            this.addFileToolStripMenuItem.Click += new System.EventHandler(this.addFileToolStripMenuItem_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // EntertainmentControl
            // 
            this.AssociatedTests = ((System.Collections.Generic.List<int>)(resources.GetObject("$this.AssociatedTests")));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBox1);
            resources.ApplyResources(this, "$this");
            this.Name = "EntertainmentControl";
            this.groupBox1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    } // public class EntertainmentControl : TitanUserControl, DisplayWizard.IDockingControl,
} // namespace ImpUIControls
