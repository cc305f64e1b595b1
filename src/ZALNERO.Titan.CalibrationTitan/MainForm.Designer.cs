namespace ZALNERO.Titan.CalibrationTitan
{
    partial class MainForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.buttonOK = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.groupBoxActive = new ZenveNo.UI.GroupBox();
            this.panelRight = new ZenveNo.UI.Panel();
            this.menuGroupBox2 = new ZenveNo.UI.MenuGroupBox();
            this.radioButtonMain = new ZenveNo.UI.RadioButton();
            this.panelLeft = new ZenveNo.UI.TableLayoutPanel();
            this.selectionControl1 = new ZenveNo.UI.CalibrationUi.SelectionControl();
            this.buttonSave = new ZenveNo.UI.Button();
            this.labelShoulderBox = new ZenveNo.UI.Label();
            this.labelProbe = new ZenveNo.UI.Label();
            this.labelCable = new ZenveNo.UI.Label();
            this.menuGroupBox3 = new ZenveNo.UI.MenuGroupBox();
            this.mainControl = new ZALNERO.Titan.CalibrationTitan.MainControl();
            this.groupBoxActive.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.menuGroupBox2.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.menuGroupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabStop = false;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabStop = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBoxActive
            // 
            resources.ApplyResources(this.groupBoxActive, "groupBoxActive");
            this.groupBoxActive.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBoxActive.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxActive.Controls.Add(this.mainControl);
            this.groupBoxActive.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBoxActive.Name = "groupBoxActive";
            this.groupBoxActive.TabStop = false;
            // 
            // panelRight
            // 
            resources.ApplyResources(this.panelRight, "panelRight");
            this.panelRight.Controls.Add(this.groupBoxActive);
            this.panelRight.Name = "panelRight";
            // 
            // menuGroupBox2
            // 
            resources.ApplyResources(this.menuGroupBox2, "menuGroupBox2");
            this.menuGroupBox2.CanToggle = false;
            this.menuGroupBox2.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.None;
            this.menuGroupBox2.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.Normal;
            this.menuGroupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox2.Controls.Add(this.radioButtonMain);
            this.menuGroupBox2.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox2.Name = "menuGroupBox2";
            this.menuGroupBox2.RoundedCorners = ((ZenveNo.UI.Corners)((ZenveNo.UI.Corners.BottomLeft | ZenveNo.UI.Corners.BottomRight)));
            // 
            // radioButtonMain
            // 
            resources.ApplyResources(this.radioButtonMain, "radioButtonMain");
            this.radioButtonMain.ForeColor = System.Drawing.Color.White;
            this.radioButtonMain.Image = null;
            this.radioButtonMain.Name = "radioButtonMain";
            this.radioButtonMain.UseVisualStyleBackColor = true;
            this.radioButtonMain.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // panelLeft
            // 
            resources.ApplyResources(this.panelLeft, "panelLeft");
            this.panelLeft.Controls.Add(this.selectionControl1, 0, 0);
            this.panelLeft.Name = "panelLeft";
            // 
            // selectionControl1
            // 
            resources.ApplyResources(this.selectionControl1, "selectionControl1");
            this.selectionControl1.BackColor = System.Drawing.Color.Transparent;
            this.selectionControl1.Name = "selectionControl1";
            this.selectionControl1.TabStop = false;
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // labelShoulderBox
            // 
            resources.ApplyResources(this.labelShoulderBox, "labelShoulderBox");
            this.labelShoulderBox.Name = "labelShoulderBox";
            this.labelShoulderBox.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelProbe
            // 
            resources.ApplyResources(this.labelProbe, "labelProbe");
            this.labelProbe.Name = "labelProbe";
            this.labelProbe.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelCable
            // 
            resources.ApplyResources(this.labelCable, "labelCable");
            this.labelCable.Name = "labelCable";
            this.labelCable.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // menuGroupBox3
            // 
            resources.ApplyResources(this.menuGroupBox3, "menuGroupBox3");
            this.menuGroupBox3.CanToggle = false;
            this.menuGroupBox3.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.None;
            this.menuGroupBox3.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.Normal;
            this.menuGroupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.menuGroupBox3.Controls.Add(this.labelCable);
            this.menuGroupBox3.Controls.Add(this.labelProbe);
            this.menuGroupBox3.Controls.Add(this.labelShoulderBox);
            this.menuGroupBox3.ForeColor = System.Drawing.Color.White;
            this.menuGroupBox3.Name = "menuGroupBox3";
            this.menuGroupBox3.RoundedCorners = ((ZenveNo.UI.Corners)((ZenveNo.UI.Corners.TopLeft | ZenveNo.UI.Corners.TopRight)));
            // 
            // mainControl
            // 
            this.mainControl.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.mainControl, "mainControl");
            this.mainControl.MinimumSize = new System.Drawing.Size(480, 500);
            this.mainControl.Name = "mainControl";
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.menuGroupBox2);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.menuGroupBox3);
            this.Name = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.groupBoxActive.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.menuGroupBox2.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            this.panelLeft.PerformLayout();
            this.menuGroupBox3.ResumeLayout(false);
            this.menuGroupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ZenveNo.UI.Button buttonOK;
        private ZenveNo.UI.Button buttonCancel;
        private ZenveNo.UI.GroupBox groupBoxActive;
        private MainControl mainControl;
        private ZenveNo.UI.Panel panelRight;
        private ZenveNo.UI.CalibrationUi.SelectionControl selectionControl1;
        private ZenveNo.UI.MenuGroupBox menuGroupBox2;
        private ZenveNo.UI.RadioButton radioButtonMain;
        private ZenveNo.UI.TableLayoutPanel panelLeft;
        private ZenveNo.UI.Button buttonSave;
        private ZenveNo.UI.Label labelShoulderBox;
        private ZenveNo.UI.Label labelProbe;
        private ZenveNo.UI.Label labelCable;
        private ZenveNo.UI.MenuGroupBox menuGroupBox3;
    }
}
