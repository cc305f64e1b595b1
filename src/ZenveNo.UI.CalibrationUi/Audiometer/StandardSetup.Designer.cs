using ZenveNoControls = ZenveNo.UI;

namespace ZenveNo.UI.CalibrationUi.Audiometer
{
    partial class StandardSetup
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StandardSetup));
            this.instructionsControl1 = new ZenveNo.UI.CalibrationUi.InstructionsControl();
            this.comboBoxToneStandard = new ZenveNoControls.ComboBox();
            this.comboBoxSpeechStandard = new ZenveNoControls.ComboBox();
            this.comboBoxMethod = new ZenveNoControls.ComboBox();
            this.buttonViewSpeechStandard = new ZenveNoControls.Button();
            this.buttonViewToneStandard = new ZenveNoControls.Button();
            this.panelTone = new ZenveNoControls.Panel();
            this.flowPanel1 = new ZenveNoControls.FlowPanel();
            this.panelSpeech = new ZenveNoControls.Panel();
            this.panelMethod = new ZenveNoControls.Panel();
            this.panelLevel = new ZenveNoControls.Panel();
            this.comboBoxLevel = new ZenveNoControls.ComboBox();
            ZenveNoControls.Label label1 = new ZenveNoControls.Label();
            ZenveNoControls.Label label2 = new ZenveNoControls.Label();
            ZenveNoControls.Label label3 = new ZenveNoControls.Label();
            ZenveNoControls.Label label4 = new ZenveNoControls.Label();
            this.panelTone.SuspendLayout();
            this.flowPanel1.SuspendLayout();
            this.panelSpeech.SuspendLayout();
            this.panelMethod.SuspendLayout();
            this.panelLevel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            label1.BorderWidth = 1F;
            label1.Name = "label1";
            label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            label2.BorderWidth = 1F;
            label2.Name = "label2";
            label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            label3.BorderWidth = 1F;
            label3.Name = "label3";
            label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            label4.BorderWidth = 1F;
            label4.Name = "label4";
            label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // instructionsControl1
            // 
            resources.ApplyResources(this.instructionsControl1, "instructionsControl1");
            this.instructionsControl1.BackColor = System.Drawing.Color.Transparent;
            this.instructionsControl1.Name = "instructionsControl1";
            // 
            // comboBoxToneStandard
            // 
            this.comboBoxToneStandard.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxToneStandard.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxToneStandard, "comboBoxToneStandard");
            this.comboBoxToneStandard.FormattingEnabled = true;
            this.comboBoxToneStandard.Name = "comboBoxToneStandard";
            this.comboBoxToneStandard.SelectedIndexChanged += new System.EventHandler(this.comboBoxToneStandard_SelectedIndexChanged);
            // 
            // comboBoxSpeechStandard
            // 
            this.comboBoxSpeechStandard.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxSpeechStandard.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxSpeechStandard, "comboBoxSpeechStandard");
            this.comboBoxSpeechStandard.FormattingEnabled = true;
            this.comboBoxSpeechStandard.Name = "comboBoxSpeechStandard";
            this.comboBoxSpeechStandard.SelectedIndexChanged += new System.EventHandler(this.comboBoxSpeechStandard_SelectedIndexChanged);
            // 
            // comboBoxMethod
            // 
            this.comboBoxMethod.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxMethod.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxMethod, "comboBoxMethod");
            this.comboBoxMethod.FormattingEnabled = true;
            this.comboBoxMethod.Name = "comboBoxMethod";
            this.comboBoxMethod.SelectedIndexChanged += new System.EventHandler(this.comboBoxMethod_SelectedIndexChanged);
            // 
            // buttonViewSpeechStandard
            // 
            this.buttonViewSpeechStandard.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonViewSpeechStandard, "buttonViewSpeechStandard");
            this.buttonViewSpeechStandard.Name = "buttonViewSpeechStandard";
            this.buttonViewSpeechStandard.Click += new System.EventHandler(this.buttonViewSpeechStandard_Click);
            // 
            // buttonViewToneStandard
            // 
            this.buttonViewToneStandard.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonViewToneStandard, "buttonViewToneStandard");
            this.buttonViewToneStandard.Name = "buttonViewToneStandard";
            this.buttonViewToneStandard.Click += new System.EventHandler(this.buttonViewToneStandard_Click);
            // 
            // panelTone
            // 
            resources.ApplyResources(this.panelTone, "panelTone");
            this.panelTone.Controls.Add(this.comboBoxToneStandard);
            this.panelTone.Controls.Add(this.buttonViewToneStandard);
            this.panelTone.Controls.Add(label1);
            this.panelTone.Name = "panelTone";
            // 
            // flowPanel1
            // 
            this.flowPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowPanel1.Controls.Add(this.panelTone);
            this.flowPanel1.Controls.Add(this.panelSpeech);
            this.flowPanel1.Controls.Add(this.panelMethod);
            this.flowPanel1.Controls.Add(this.panelLevel);
            resources.ApplyResources(this.flowPanel1, "flowPanel1");
            this.flowPanel1.Name = "flowPanel1";
            // 
            // panelSpeech
            // 
            resources.ApplyResources(this.panelSpeech, "panelSpeech");
            this.panelSpeech.Controls.Add(label2);
            this.panelSpeech.Controls.Add(this.buttonViewSpeechStandard);
            this.panelSpeech.Controls.Add(this.comboBoxSpeechStandard);
            this.panelSpeech.Name = "panelSpeech";
            // 
            // panelMethod
            // 
            resources.ApplyResources(this.panelMethod, "panelMethod");
            this.panelMethod.Controls.Add(label3);
            this.panelMethod.Controls.Add(this.comboBoxMethod);
            this.panelMethod.Name = "panelMethod";
            // 
            // panelLevel
            // 
            resources.ApplyResources(this.panelLevel, "panelLevel");
            this.panelLevel.Controls.Add(label4);
            this.panelLevel.Controls.Add(this.comboBoxLevel);
            this.panelLevel.Name = "panelLevel";
            // 
            // comboBoxLevel
            // 
            this.comboBoxLevel.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxLevel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxLevel, "comboBoxLevel");
            this.comboBoxLevel.FormattingEnabled = true;
            this.comboBoxLevel.Name = "comboBoxLevel";
            this.comboBoxLevel.SelectedIndexChanged += new System.EventHandler(this.comboBoxLevel_SelectedIndexChanged);
            // 
            // StandardSetup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.flowPanel1);
            this.Controls.Add(this.instructionsControl1);
            this.Name = "StandardSetup";
            this.panelTone.ResumeLayout(false);
            this.panelTone.PerformLayout();
            this.flowPanel1.ResumeLayout(false);
            this.flowPanel1.PerformLayout();
            this.panelSpeech.ResumeLayout(false);
            this.panelSpeech.PerformLayout();
            this.panelMethod.ResumeLayout(false);
            this.panelMethod.PerformLayout();
            this.panelLevel.ResumeLayout(false);
            this.panelLevel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ZenveNo.UI.CalibrationUi.InstructionsControl instructionsControl1;
        private ZenveNoControls.ComboBox comboBoxToneStandard;
        private ZenveNoControls.ComboBox comboBoxSpeechStandard;
        private ZenveNoControls.ComboBox comboBoxMethod;
        private ZenveNoControls.Button buttonViewSpeechStandard;
        private ZenveNoControls.Button buttonViewToneStandard;
        private ZenveNoControls.Panel panelTone;
        private ZenveNoControls.FlowPanel flowPanel1;
        private ZenveNoControls.Panel panelSpeech;
        private ZenveNoControls.Panel panelMethod;
        private ZenveNoControls.Panel panelLevel;
        private ZenveNoControls.ComboBox comboBoxLevel;
    }
}
