namespace ZALNERO.HIT.HITTestUIPrint
{
	partial class PrintUICommon
	{
		/// <summary> 
		/// Designer variabler.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Designer generated code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUICommon));
            this.chart = new ZALNERO.HIT.TestUI.HITChart();
            this.SuspendLayout();
            // 
            // chart
            // 
            this.chart.BackColor = System.Drawing.Color.White;
            this.chart.CurvesInFront = false;
            resources.ApplyResources(this.chart, "chart");
            this.chart.InputlevelValue = 70;
            this.chart.LockMarkerToMouse = null;
            this.chart.Name = "chart";
            this.chart.ScrollBarInputLevelVisible = true;
            this.chart.ShowCoordinateSystems = true;
            this.chart.TitleText = "Chart title";
            this.chart.TitleTextColor = System.Drawing.Color.Black;
            this.chart.UpDownButtonVisible = true;
            // 
            // PrintUICommon
            // 
            this.Controls.Add(this.chart);
            this.Name = "PrintUICommon";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

		}

		#endregion
	}
}
