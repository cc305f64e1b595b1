namespace ZenveNo.UI.CalibrationUi.Test
{
    using System;

    using ZenveNo.GeneralHardware.Audiometer;
    using ZenveNo.GeneralHardware.Auxiliary;
    using CalibrationUi.Properties;
    
    partial class PatientResponseKeyboardTest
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
            this.groupBox2 = new ZenveNo.UI.GroupBox();
            this.label2 = new ZenveNo.UI.Label();
            this.label1 = new ZenveNo.UI.Label();
            this.statusLedRight = new ZenveNo.UI.StatusLED();
            this.statusLedLeft = new ZenveNo.UI.StatusLED();
            this.groupBox1 = new ZenveNo.UI.GroupBox();
            this.buttonCalibrate = new ZenveNo.UI.Button();
            this.listBoxKeyboardEvents = new ZenveNo.UI.ListBox();
            this.labelFirmwareversion = new ZenveNo.UI.Label();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.statusLedRight);
            this.groupBox2.Controls.Add(this.statusLedLeft);
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(474, 102);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Patient response";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 66);
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.Size = new System.Drawing.Size(116, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Right patient response";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 42);
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Size = new System.Drawing.Size(110, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Left patient response";
            // 
            // statusLedRight
            // 
            this.statusLedRight.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.statusLedRight.Location = new System.Drawing.Point(154, 66);
            this.statusLedRight.Name = "statusLedRight";
            this.statusLedRight.Size = new System.Drawing.Size(46, 18);
            this.statusLedRight.TabIndex = 0;
            this.statusLedRight.Text = "statusLED1";
            this.statusLedRight.Visible = false;
            // 
            // statusLedLeft
            // 
            this.statusLedLeft.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.statusLedLeft.Location = new System.Drawing.Point(154, 42);
            this.statusLedLeft.Name = "statusLedLeft";
            this.statusLedLeft.Size = new System.Drawing.Size(46, 18);
            this.statusLedLeft.StatusColor = ZenveNo.UI.StatusLED.StatusColors.Green;
            this.statusLedLeft.TabIndex = 0;
            this.statusLedLeft.Text = "statusLED1";
            this.statusLedLeft.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.buttonCalibrate);
            this.groupBox1.Controls.Add(this.listBoxKeyboardEvents);
            this.groupBox1.Controls.Add(this.labelFirmwareversion);
            this.groupBox1.Location = new System.Drawing.Point(3, 111);
            this.groupBox1.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(474, 386);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Keyboard";
            // 
            // buttonCalibrate
            // 
            this.buttonCalibrate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCalibrate.AutoSize = true;
            this.buttonCalibrate.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCalibrate.Location = new System.Drawing.Point(265, 42);
            this.buttonCalibrate.Name = "buttonCalibrate";
            this.buttonCalibrate.Size = new System.Drawing.Size(194, 29);
            this.buttonCalibrate.TabIndex = 2;
            this.buttonCalibrate.Text = "Hardware Calibration (factory only)";
            this.buttonCalibrate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCalibrate.Click += new System.EventHandler(this.buttonCalibrate_Click);            
            // 
            // listBoxKeyboardEvents
            // 
            this.listBoxKeyboardEvents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxKeyboardEvents.BackColor = System.Drawing.Color.Transparent;
            this.listBoxKeyboardEvents.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBoxKeyboardEvents.ForeColor = System.Drawing.Color.Black;
            this.listBoxKeyboardEvents.FormattingEnabled = true;
            this.listBoxKeyboardEvents.Location = new System.Drawing.Point(18, 74);
            this.listBoxKeyboardEvents.Name = "listBoxKeyboardEvents";
            this.listBoxKeyboardEvents.Size = new System.Drawing.Size(438, 289);
            this.listBoxKeyboardEvents.TabIndex = 1;
            // 
            // labelFirmwareversion
            // 
            this.labelFirmwareversion.AutoSize = true;
            this.labelFirmwareversion.Location = new System.Drawing.Point(18, 50);
            this.labelFirmwareversion.Name = "labelFirmwareversion";
            this.labelFirmwareversion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelFirmwareversion.Size = new System.Drawing.Size(112, 13);
            this.labelFirmwareversion.TabIndex = 0;
            this.labelFirmwareversion.Text = "Firmware version: {0}";
            // 
            // PatientResponseKeyboardTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "PatientResponseKeyboardTest";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ZenveNo.UI.Label labelFirmwareversion;
        private ZenveNo.UI.GroupBox groupBox1;
        private ZenveNo.UI.GroupBox groupBox2;
        private ZenveNo.UI.Label label2;
        private ZenveNo.UI.Label label1;
        private UI.StatusLED statusLedRight;
        private UI.StatusLED statusLedLeft;
        private ZenveNo.UI.Button buttonCalibrate;
        private ZenveNo.UI.ListBox listBoxKeyboardEvents;
    }
}
