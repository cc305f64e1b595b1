namespace ZenveNo.UI.CalibrationUi.Test
{
  partial class FftForm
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
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      this.chart = new ZenveNo.IaGraph.Chart();
      this.SuspendLayout();
      // 
      // chart
      // 
      this.chart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.chart.BackColor = System.Drawing.Color.White;
      this.chart.CurvesInFront = false;
      this.chart.ForceGdiDrawing = false;
      this.chart.Location = new System.Drawing.Point(12, 12);
      this.chart.LockMarkerToMouse = null;
      this.chart.Name = "chart";
      this.chart.ShowCoordinateSystems = true;
      this.chart.Size = new System.Drawing.Size(674, 618);
      this.chart.TabIndex = 0;
      this.chart.TitleText = "";
      this.chart.TitleTextColor = System.Drawing.Color.Black;
      // 
      // FftForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(698, 642);
      this.Controls.Add(this.chart);
      this.Name = "FftForm";
      this.Text = "FFT";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FftForm_FormClosing);
      this.ResumeLayout(false);
    }
    #endregion

    private ZenveNo.IaGraph.Chart chart;
  }
}
