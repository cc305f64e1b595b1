namespace ZALNERO.AUD.AUDTestUIPrint
{
	partial class PrintUIAudiogram
	{
        private void InitializeComponent()
        {
            this.chart = new ZALNERO.AUD.TestUI.AUDChart();
            this.toneMaskingTableRight = new ZALNERO.AUD.AUDUIControls.Components.ToneMaskingTable();
            this.toneMaskingTableLeft = new ZALNERO.AUD.AUDUIControls.Components.ToneMaskingTable();
            this.SuspendLayout();
            // 
            // chart
            // 
            this.chart.BackColor = System.Drawing.Color.White;
            this.chart.ColorHearingLossIndexes = System.Drawing.Color.Black;
            this.chart.CursorMode = ZALNERO.AUD.AUDCommon.Enums.CursorMode.Manual;
            this.chart.CurveKHz = null;
            this.chart.CurveShading = null;
            this.chart.CurvesInFront = false;
            this.chart.CurveTopRight = null;
            this.chart.CurveZerodB = null;
            this.chart.Dock = System.Windows.Forms.DockStyle.None;
            this.chart.Location = new System.Drawing.Point(3, 3);
            this.chart.LockMarkerToMouse = null;
            this.chart.Name = "chart";
            this.chart.ShowCoordinateSystems = true;
            this.chart.ShowCPTAMA = false; 
            this.chart.ShowFletcher = false;
            this.chart.Size = new System.Drawing.Size(489, 323);
            this.chart.TabIndex = 0;
            this.chart.TitleTextFont = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.chart.TitleText = ZALNERO.AUD.AUDCommon.Resource.textPrint_ChartTitle;
            this.chart.TitleTextColor = System.Drawing.Color.Black;
            this.chart.AutoSize = true;
            // 
            // toneMaskingTableRight
            // 
            this.toneMaskingTableRight.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.toneMaskingTableLeft.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.toneMaskingTableRight.Dock = this.toneMaskingTableLeft.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toneMaskingTableRight.AutoSizeMode = this.toneMaskingTableLeft.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.toneMaskingTableRight.Location = new System.Drawing.Point(70, 332);
            this.toneMaskingTableLeft.Location = new System.Drawing.Point(70,332);
            this.toneMaskingTableRight.Name = "toneMaskingTableRight";
            this.toneMaskingTableLeft.Name = "toneMaskingTableLeft";
            this.toneMaskingTableRight.Size = new System.Drawing.Size(354, 119);
            this.toneMaskingTableLeft.Size = new System.Drawing.Size(354, 119);
            this.toneMaskingTableRight.TabIndex = this.toneMaskingTableLeft.TabIndex = 1;
            toneMaskingTableRight.SetupForPrint = toneMaskingTableLeft.SetupForPrint = true;
            // 
            // PrintUIAudiogram
            //
            this.Name = "PrintUIAudiogram";
            this.Size = new System.Drawing.Size(495, 454);
            
            this.toneMaskingTableRightHeaderLabel = new ZenveNo.UI.Label();
            this.toneMaskingTableRightHeaderLabel.Name = "toneMaskingTableRightHeaderLabel";
            this.toneMaskingTableLeftHeaderLabel = new ZenveNo.UI.Label();
            this.toneMaskingTableLeftHeaderLabel.Name = "toneMaskingTableLeftHeaderLabel";

            this.toneMaskingTableRightHeaderLabel.AutoSize = this.toneMaskingTableLeftHeaderLabel.AutoSize = true;

            this.toneMaskingTableRightHeaderLabel.Font = this.toneMaskingTableLeftHeaderLabel.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular);
            this.toneMaskingTableRightHeaderLabel.ForeColor = this.toneMaskingTableLeftHeaderLabel.ForeColor = System.Drawing.Color.Black;
            this.toneMaskingTableRightHeaderLabel.TextAlign = this.toneMaskingTableLeftHeaderLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ResumeLayout(false);
        }

        ///////////////////////////////////////////////
        // UI Controls
        ///////////////////////////////////////////////
        private ZALNERO.AUD.AUDUIControls.Components.ToneMaskingTable toneMaskingTableRight;
        private ZALNERO.AUD.AUDUIControls.Components.ToneMaskingTable toneMaskingTableLeft;
        private ZenveNo.UI.Label toneMaskingTableRightHeaderLabel;
        private ZenveNo.UI.Label toneMaskingTableLeftHeaderLabel;
	}
}
