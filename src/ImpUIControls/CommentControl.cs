/*
 * Hosts a rich-text comment editor inside a rounded group box, docked to the top of its parent, so
 * a comment can be placed in a display layout. The constructor turns off the editor's save and
 * template-loading features after the designer has turned them on. Loading, unloading, activating
 * and deactivating the control all flip the editor's Closing flag. The comment moves in and out of
 * the control as the Text of a CommentControlSettings object. Most test-session callbacks are left
 * empty because the comment does not depend on test progress.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using ZALNERO.Titan.Suite.Impedance.ImpCommon;

using DisplayWizard;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance;
using ZenveNo;
using ZenveNo.Report;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;

namespace ImpUIControls
{
    public class CommentControl : TitanUserControl, IDockingControl, ISessionObserver, ControlTransferInterface
    {
        private IContainer components;
        private ZenveNo.UI.GroupBox groupBox1;
        private Editor editor;

        public CommentControl()
        {
            InitializeComponent();
            Name = ImpConstants.CommentControlName;
            Dock = DockStyle.Top;
            // These two lines must run after InitializeComponent, which sets CanSave and
            // CanLoadTemplate to true; called earlier, the designer values would win.
            editor.CanSave = false;
            editor.CanLoadTemplate = false;
        }

        /// <summary>
        /// Create and Clone both return a new control that holds only the designer's default text,
        /// so an existing comment is carried over only through GetControlSettings and
        /// SetControlSettings.
        /// </summary>
        public UserControl Create()
        {
            return new CommentControl();
        }

        public DockStyle GetDockStyle()
        {
            return Dock;
        }

        public Size GetDefaultSize()
        {
            return new Size(100, 20);
        }

        /// <summary>
        /// Loading by the display wizard clears Closing and unloading sets it, the same pairing
        /// used by Activate and Deactivate.
        /// </summary>
        public void LoadedByDisplayWizard(List<TestEntry> testes)
        {
            editor.Closing = false;
        }

        public void UnloadedByDisplayWizard()
        {
            editor.Closing = true;
        }

        public IDockingControl Clone()
        {
            return new CommentControl();
        }

        // Observer's function
        public void OnStartTest(int testIndex, int subIndex)
        {
        }

        public void OnDataReady(int p)
        {
        }

        public void OnTestDone(int testIndex, int subIndex)
        {
        }

        public void OnTestChange(int testIndex)
        {
        }

        public void OnSettingsChanged(int testIndex, int subIndex)
        {
        }

        public void OnSubTestDone(int testIndex)
        {
        }

        public void OnSubTestStart(int testIndex)
        {
        }

        /// <summary>
        /// Empties the editor, skipping the call when no editor has been assigned.
        /// </summary>
        public void InitializeUsercontrol()
        {
            if (editor != null)
            {
                editor.Clear();
            }
        }

        public void OnClose()
        {
        }

        public void ClearControl(int testIndex, int subIndex)
        {
        }

        public void OnChangeSelectedEar(ZenveNo.GeneralSuiteAndModuleInterface.EarSide side)
        {
        }

        public void Activate(int testIndex)
        {
            editor.Closing = false;
        }

        public void Deactivate()
        {
            editor.Closing = true;
        }

        public void SetManualMode(bool isManual)
        {
        }

        public void SendMessageToControls(object obj)
        {
        }

        public void DoPause(int testIndex, int subtest, int value)
        {
        }

        public void ShowWarning(int subIndex, string text, int level)
        {
        }

        public void SetTestIndex(int testIndex)
        {
        }

        /// <summary>
        /// If settings is some other ControlSettings subtype, the cast throws InvalidCastException,
        /// which is discarded, and the editor keeps its current text.
        /// </summary>
        public void SetControlSettings(ControlSettings settings)
        {
            try
            {
                var commentControlSettings = (CommentControlSettings)settings;
                editor.DocumentText = commentControlSettings.Text;
            }
            catch (InvalidCastException) { }
        }

        /// <summary>
        /// Returns a new settings object that holds the editor's current document text.
        /// </summary>
        public ControlSettings GetControlSettings()
        {
            return new CommentControlSettings()
            {
                Text = editor.DocumentText
            };

        }

        // Команда на специальные обработки клавиатуры
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // keyData includes modifier bits, so only the bare keys match: plain A gives Keys.A
            // and goes to ProcessDialogKey, while Ctrl+A gives Keys.A | Keys.Control, fails every
            // comparison and falls through to base.ProcessCmdKey.
            var isDialogKey = keyData == Keys.Space ||
                       keyData == Keys.Enter ||
                       keyData == Keys.A ||
                       keyData == Keys.M ||
                       keyData == Keys.L ||
                       keyData == Keys.R ||
                       keyData == Keys.T ||
                       keyData == Keys.P;

            if (isDialogKey) 
                return ProcessDialogKey(keyData);
            return base.ProcessCmdKey(ref msg, keyData);
        }

        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
            
        }

        /// <summary>
        /// base.Dispose sits inside the try, so an exception from components.Dispose skips it, and
        /// any exception raised here is discarded.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch
            {
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// AssociatedTests is read from the resource file and goes through the base-class setter,
        /// which copies the list into the private field.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(CommentControl));
            this.groupBox1 = new ZenveNo.UI.GroupBox();
            this.editor = new Editor();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBox1.CaptionTextAlign = HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.editor);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MinimumSize = new Size(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.PaintType = ZenveNo.UI.GroupBox.PaintTypes.Rounded;
            this.groupBox1.TabStop = false;
            // 
            // editor
            // 
            this.editor.BodyHtml = null;
            this.editor.BodyText = null;
            this.editor.CanLoadTemplate = true;
            this.editor.CanSave = true;
            this.editor.DataChanged = false;
            resources.ApplyResources(this.editor, "editor");
            this.editor.DocumentText = resources.GetString("editor.DocumentText");
            this.editor.EditorBackColor = Color.FromArgb(255, 255, 255);
            this.editor.EditorForeColor = Color.FromArgb(0, 0, 0);
            this.editor.FontSize = ZenveNo.Report.FontSize.Small;
            this.editor.Name = "editor";
            // 
            // CommentControl
            // 
            this.AssociatedTests = (List<int>)resources.GetObject("$this.AssociatedTests");
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.groupBox1);
            resources.ApplyResources(this, "$this");
            this.Name = "CommentControl";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
