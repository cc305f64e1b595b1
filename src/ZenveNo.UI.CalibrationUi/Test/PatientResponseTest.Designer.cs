namespace ZenveNo.UI.CalibrationUi.Test
{
  partial class PatientResponseTest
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
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      this.groupBox2 = new GroupBox();
      this.label2 = new Label();
      this.label1 = new Label();
      this.statusLedRight = new StatusLED();
      this.statusLedLeft = new StatusLED();
      this.groupBox2.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox2
      // 
      this.groupBox2.CaptionFormat = Wrap.None;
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
      this.statusLedRight.StatusColor = StatusLED.StatusColors.Green;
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
      this.statusLedLeft.TabIndex = 0;
      this.statusLedLeft.Text = "statusLED1";
      this.statusLedLeft.Visible = false;
      // 
      // PatientResponseTest
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Teal;
      this.Controls.Add(this.groupBox2);
      this.Name = "PatientResponseTest";
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion

    private GroupBox groupBox2;
    private Label label2;
    private Label label1;
    private StatusLED statusLedRight;
    private StatusLED statusLedLeft;
  }
}
