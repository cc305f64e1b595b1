namespace ZenveNo.UI.CalibrationUi.Test
{
  partial class MonitorTalkback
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
      this.adjustControlMonitor = new AdjustControl();
      this.adjustControlTalkBack = new AdjustControl();
      this.SuspendLayout();
      // 
      // adjustControlMonitor
      // 
      this.adjustControlMonitor.BackColor = System.Drawing.Color.Transparent;
      this.adjustControlMonitor.LargeStep = 5D;
      this.adjustControlMonitor.Location = new System.Drawing.Point(3, 0);
      this.adjustControlMonitor.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.adjustControlMonitor.Maximum = 100D;
      this.adjustControlMonitor.MaximumSize = new System.Drawing.Size(50000, 38);
      this.adjustControlMonitor.Minimum = 0D;
      this.adjustControlMonitor.MinimumSize = new System.Drawing.Size(0, 38);
      this.adjustControlMonitor.Name = "adjustControlMonitor";
      this.adjustControlMonitor.Size = new System.Drawing.Size(230, 38);
      this.adjustControlMonitor.StepSize = 1D;
      this.adjustControlMonitor.TabIndex = 0;
      this.adjustControlMonitor.Text = "Monitor level : {0:0} %";
      this.adjustControlMonitor.Value = 0D;
      // 
      // adjustControlTalkBack
      // 
      this.adjustControlTalkBack.BackColor = System.Drawing.Color.Transparent;
      this.adjustControlTalkBack.LargeStep = 5D;
      this.adjustControlTalkBack.Location = new System.Drawing.Point(244, 0);
      this.adjustControlTalkBack.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.adjustControlTalkBack.Maximum = 100D;
      this.adjustControlTalkBack.MaximumSize = new System.Drawing.Size(50000, 38);
      this.adjustControlTalkBack.Minimum = 0D;
      this.adjustControlTalkBack.MinimumSize = new System.Drawing.Size(0, 38);
      this.adjustControlTalkBack.Name = "adjustControlTalkBack";
      this.adjustControlTalkBack.Size = new System.Drawing.Size(230, 38);
      this.adjustControlTalkBack.StepSize = 1D;
      this.adjustControlTalkBack.TabIndex = 0;
      this.adjustControlTalkBack.Text = "Talkback Level : {0:0} %";
      this.adjustControlTalkBack.Value = 0D;
      // 
      // MonitorTalkback
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Teal;
      this.Controls.Add(this.adjustControlTalkBack);
      this.Controls.Add(this.adjustControlMonitor);
      this.MaximumSize = new System.Drawing.Size(474, 38);
      this.MinimumSize = new System.Drawing.Size(0, 0);
      this.Name = "MonitorTalkback";
      this.Size = new System.Drawing.Size(474, 38);
      this.ResumeLayout(false);
    }
    #endregion

    private AdjustControl adjustControlMonitor;
    private AdjustControl adjustControlTalkBack;
  }
}
