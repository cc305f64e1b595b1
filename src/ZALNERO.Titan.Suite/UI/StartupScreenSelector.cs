/*
 * A dialog that offers one radio button per startup module and keeps a module id in a single field
 * that the property setter, the five change handlers and the getter all share. Callers set
 * StartupModuleId to check a button, show the dialog, then read the property back. The OK and
 * Cancel buttons carry the DialogResult values OK and Cancel, and their click handlers do nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.DatabaseInterface;

namespace ZALNERO.Titan.Suite.UI
{
    /// <summary>
    /// Dialog for selecting the module shown at startup.
    /// </summary>
    public class StartupScreenSelector : ZenveNo.UI.GradientForm
    {
        #region Data

        /// <summary>
        /// Newly selected module id (0 - main module)
        /// </summary>
        private ModuleId newModuleId = ModuleId.None;
        private System.ComponentModel.IContainer components = (System.ComponentModel.IContainer) null;
        private ZenveNo.UI.RadioButton radioButtonMain;
        private ZenveNo.UI.RadioButton radioButtonImp;
        private ZenveNo.UI.RadioButton radioButtonAbris;
        private ZenveNo.UI.RadioButton radioButtonDp;
        private ZenveNo.UI.RadioButton radioButtonTe;
        private ZenveNo.UI.Button buttonCancel;
        private ZenveNo.UI.Button buttonOK;

        #endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        public StartupScreenSelector()
        {
            // Creates the radio buttons the StartupModuleId setter checks, so it must run before
            // that property is set.
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// These handlers do not test Checked, so a button being cleared also writes its id; the id
        /// kept is the one written by the last event raised.
        /// </summary>
        private void radioButtonMain_CheckedChanged(object sender, EventArgs e) {
            // The main button writes ModuleId.None, and the setter maps None back to this button,
            // so None means the main module here.
            this.newModuleId = ModuleId.None;
        }

        private void radioButtonImp_CheckedChanged(object sender, EventArgs e) {
            this.newModuleId = ModuleId.IMP;
        }

        private void radioButtonAbris_CheckedChanged(object sender, EventArgs e) {
            this.newModuleId = ModuleId.ABRIS;
        }

        private void radioButtonDp_CheckedChanged(object sender, EventArgs e) {
            this.newModuleId = ModuleId.DPOAE;
        }

        private void radioButtonTe_CheckedChanged(object sender, EventArgs e) {
            this.newModuleId = ModuleId.TEOAE;
        }

        private void buttonOK_Click(object sender, EventArgs e) {

        }

        private void buttonCancel_Click(object sender, EventArgs e){

        }


        /// <summary>
        /// Read after the dialog closes; it holds the last selection even after Cancel, so callers
        /// check the DialogResult first.
        /// </summary>
        public ModuleId StartupModuleId
        {
            // Returns the field itself rather than asking which button is checked, so it gives
            // whichever write came last, from the setter or from a handler.
            get { return newModuleId; }
            set
            {
                // Stored before the switch so the getter has this value even if checking a button
                // raises no change event.
                newModuleId = value;
                // The mapping mirrors the handlers. For example, setting DPOAE checks
                // radioButtonDp, whose handler writes DPOAE, and setting TEOAE checks
                // radioButtonTe, whose handler writes TEOAE.
                switch (newModuleId)
                {
                    case ModuleId.None:                        
                        // None selects the main button, so passing None through the setter and
                        // then the getter gives None back.
                        radioButtonMain.Checked = true;
                        break;
                    case ModuleId.IMP:
                        radioButtonImp.Checked = true;
                        break;
                    case ModuleId.TEOAE:
                        radioButtonTe.Checked = true;
                        break;
                    case ModuleId.DPOAE:
                        radioButtonDp.Checked = true;
                        break;
                    case ModuleId.ABRIS:
                        radioButtonAbris.Checked = true;
                        break;
                    // Unknown ids fall back to the main button; the passed value stays stored
                    // unless a change event overwrites it.
                    default:
                        radioButtonMain.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing){
            // The container is disposed only on an explicit Dispose call, where disposing is true,
            // and not when disposing is false.
            if (disposing && ((this.components != null))) {
                this.components.Dispose();
            }
            // Runs in both cases so the base form still releases its own resources.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code        
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent(){
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartupScreenSelector));
            this.radioButtonMain = new ZenveNo.UI.RadioButton();
            this.radioButtonImp = new ZenveNo.UI.RadioButton();
            this.radioButtonAbris = new ZenveNo.UI.RadioButton();
            this.radioButtonDp = new ZenveNo.UI.RadioButton();
            this.radioButtonTe = new ZenveNo.UI.RadioButton();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.buttonOK = new ZenveNo.UI.Button();
            this.SuspendLayout();
            // 
            // radioButtonMain
            // 
            resources.ApplyResources(this.radioButtonMain, "radioButtonMain");
            this.radioButtonMain.ForeColor = System.Drawing.Color.White;
            this.radioButtonMain.Name = "radioButtonMain";
            this.radioButtonMain.TabStop = true;
            this.radioButtonMain.UseVisualStyleBackColor = false;
            this.radioButtonMain.CheckedChanged += new System.EventHandler(this.radioButtonMain_CheckedChanged);
            // 
            // radioButtonImp
            // 
            resources.ApplyResources(this.radioButtonImp, "radioButtonImp");
            this.radioButtonImp.ForeColor = System.Drawing.Color.White;
            this.radioButtonImp.Name = "radioButtonImp";
            this.radioButtonImp.TabStop = true;
            this.radioButtonImp.UseVisualStyleBackColor = false;
            this.radioButtonImp.CheckedChanged += new System.EventHandler(this.radioButtonImp_CheckedChanged);
            // 
            // radioButtonAbris
            // 
            resources.ApplyResources(this.radioButtonAbris, "radioButtonAbris");
            this.radioButtonAbris.ForeColor = System.Drawing.Color.White;
            this.radioButtonAbris.Name = "radioButtonAbris";
            this.radioButtonAbris.TabStop = true;
            this.radioButtonAbris.UseVisualStyleBackColor = false;
            this.radioButtonAbris.CheckedChanged += new System.EventHandler(this.radioButtonAbris_CheckedChanged);
            // 
            // radioButtonDp
            // 
            resources.ApplyResources(this.radioButtonDp, "radioButtonDp");
            this.radioButtonDp.ForeColor = System.Drawing.Color.White;
            this.radioButtonDp.Name = "radioButtonDp";
            this.radioButtonDp.TabStop = true;
            this.radioButtonDp.UseVisualStyleBackColor = false;
            this.radioButtonDp.CheckedChanged += new System.EventHandler(this.radioButtonDp_CheckedChanged);
            // 
            // radioButtonTe
            // 
            resources.ApplyResources(this.radioButtonTe, "radioButtonTe");
            this.radioButtonTe.ForeColor = System.Drawing.Color.White;
            this.radioButtonTe.Name = "radioButtonTe";
            this.radioButtonTe.TabStop = true;
            this.radioButtonTe.UseVisualStyleBackColor = false;
            this.radioButtonTe.CheckedChanged += new System.EventHandler(this.radioButtonTe_CheckedChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // StartupScreenSelector
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.radioButtonTe);
            this.Controls.Add(this.radioButtonDp);
            this.Controls.Add(this.radioButtonAbris);
            this.Controls.Add(this.radioButtonImp);
            this.Controls.Add(this.radioButtonMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StartupScreenSelector";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
