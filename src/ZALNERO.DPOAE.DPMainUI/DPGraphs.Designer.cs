namespace ZALNERO.DPOAE.DPMainUI
{
    partial class DPGraphs
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DPGraphs));
            this.contextMenuStripGraph = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.frequencyPlus100ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.frequencyPlus10ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.frequencyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.frequencyMinus10ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.frequencyMinus100ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.levelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nExtMeasurementPointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.continueMeasureFrequencylevelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.normDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.femaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.infantToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.upperPercentileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUpper99 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUpper95 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUpper90 = new System.Windows.Forms.ToolStripMenuItem();
            this.offToolStripMenuItemUpper = new System.Windows.Forms.ToolStripMenuItem();
            this.lowerPercentileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLower10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLower5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLower1 = new System.Windows.Forms.ToolStripMenuItem();
            this.offToolStripMenuItemLower = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.panelUpper = new ZenveNo.UI.Panel();
            this.tableLayoutPanelUpper = new ZenveNo.UI.TableLayoutPanel();
            this.chartUpperLeftAlternate = new ZALNERO.DPOAE.UI.DPTestUI.TestUIProbeCheck();
            this.chartUpperLeft = new ZALNERO.DPOAE.UI.DPTestUI.TestUIResponse();
            this.panelLower = new ZenveNo.UI.Panel();
            this.tableLayoutPanelLower = new ZenveNo.UI.TableLayoutPanel();
            this.chartLowerLeftAlternate = new ZALNERO.DPOAE.UI.DPTestUI.TestUIIO();
            this.chartLowerLeft = new ZALNERO.DPOAE.UI.DPTestUI.TestUIGram();
            this.panelUpperRight = new ZenveNo.UI.Panel();
            this.tableLayoutPanelUpperRight = new ZenveNo.UI.TableLayoutPanel();
            this.chartUpperRightAlternate = new ZALNERO.DPOAE.UI.DPTestUI.TestUIProbeCheck();
            this.chartUpperRight = new ZALNERO.DPOAE.UI.DPTestUI.TestUIResponse();
            this.panelLowerRight = new ZenveNo.UI.Panel();
            this.tableLayoutPanelLowerRight = new ZenveNo.UI.TableLayoutPanel();
            this.chartLowerRightAlternate = new ZALNERO.DPOAE.UI.DPTestUI.TestUIIO();
            this.chartLowerRight = new ZALNERO.DPOAE.UI.DPTestUI.TestUIGram();
            this.tableLayoutPanel2 = new ZenveNo.UI.TableLayoutPanel();
            this.pointSummaryTable1 = new ZALNERO.DPOAE.UI.DPTestUI.PointSummaryTable();
            this.testSummaryTable1 = new ZALNERO.DPOAE.UI.DPTestUI.TestSummaryTable();
            this.contextMenuStripGraph.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelUpper.SuspendLayout();
            this.tableLayoutPanelUpper.SuspendLayout();
            this.panelLower.SuspendLayout();
            this.tableLayoutPanelLower.SuspendLayout();
            this.panelUpperRight.SuspendLayout();
            this.tableLayoutPanelUpperRight.SuspendLayout();
            this.panelLowerRight.SuspendLayout();
            this.tableLayoutPanelLowerRight.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStripGraph
            // 
            this.contextMenuStripGraph.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewToolStripMenuItem,
            this.addToolStripMenuItem,
            this.nExtMeasurementPointToolStripMenuItem,
            this.continueMeasureFrequencylevelToolStripMenuItem,
            this.normDataToolStripMenuItem});
            this.contextMenuStripGraph.Name = "contextMenuStripGraph";
            resources.ApplyResources(this.contextMenuStripGraph, "contextMenuStripGraph");
            this.contextMenuStripGraph.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripGraph_Opening);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomInToolStripMenuItem,
            this.zoomOutToolStripMenuItem,
            this.restoreViewToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            // 
            // zoomInToolStripMenuItem
            // 
            this.zoomInToolStripMenuItem.Name = "zoomInToolStripMenuItem";
            resources.ApplyResources(this.zoomInToolStripMenuItem, "zoomInToolStripMenuItem");
            this.zoomInToolStripMenuItem.Click += new System.EventHandler(this.zoomInToolStripMenuItem_Click);
            // 
            // zoomOutToolStripMenuItem
            // 
            this.zoomOutToolStripMenuItem.Name = "zoomOutToolStripMenuItem";
            resources.ApplyResources(this.zoomOutToolStripMenuItem, "zoomOutToolStripMenuItem");
            this.zoomOutToolStripMenuItem.Click += new System.EventHandler(this.zoomOutToolStripMenuItem_Click);
            // 
            // restoreViewToolStripMenuItem
            // 
            this.restoreViewToolStripMenuItem.Name = "restoreViewToolStripMenuItem";
            resources.ApplyResources(this.restoreViewToolStripMenuItem, "restoreViewToolStripMenuItem");
            this.restoreViewToolStripMenuItem.Click += new System.EventHandler(this.restoreViewToolStripMenuItem_Click);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.frequencyPlus100ToolStripMenuItem,
            this.frequencyPlus10ToolStripMenuItem,
            this.frequencyToolStripMenuItem,
            this.frequencyMinus10ToolStripMenuItem,
            this.frequencyMinus100ToolStripMenuItem,
            this.levelToolStripMenuItem});
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            resources.ApplyResources(this.addToolStripMenuItem, "addToolStripMenuItem");
            // 
            // frequencyPlus100ToolStripMenuItem
            // 
            this.frequencyPlus100ToolStripMenuItem.Name = "frequencyPlus100ToolStripMenuItem";
            resources.ApplyResources(this.frequencyPlus100ToolStripMenuItem, "frequencyPlus100ToolStripMenuItem");
            this.frequencyPlus100ToolStripMenuItem.Click += new System.EventHandler(this.frequencyToolStripMenuItem_Click);
            // 
            // frequencyPlus10ToolStripMenuItem
            // 
            this.frequencyPlus10ToolStripMenuItem.Name = "frequencyPlus10ToolStripMenuItem";
            resources.ApplyResources(this.frequencyPlus10ToolStripMenuItem, "frequencyPlus10ToolStripMenuItem");
            this.frequencyPlus10ToolStripMenuItem.Click += new System.EventHandler(this.frequencyToolStripMenuItem_Click);
            // 
            // frequencyToolStripMenuItem
            // 
            this.frequencyToolStripMenuItem.Name = "frequencyToolStripMenuItem";
            resources.ApplyResources(this.frequencyToolStripMenuItem, "frequencyToolStripMenuItem");
            this.frequencyToolStripMenuItem.Click += new System.EventHandler(this.frequencyToolStripMenuItem_Click);
            // 
            // frequencyMinus10ToolStripMenuItem
            // 
            this.frequencyMinus10ToolStripMenuItem.Name = "frequencyMinus10ToolStripMenuItem";
            resources.ApplyResources(this.frequencyMinus10ToolStripMenuItem, "frequencyMinus10ToolStripMenuItem");
            this.frequencyMinus10ToolStripMenuItem.Click += new System.EventHandler(this.frequencyToolStripMenuItem_Click);
            // 
            // frequencyMinus100ToolStripMenuItem
            // 
            this.frequencyMinus100ToolStripMenuItem.Name = "frequencyMinus100ToolStripMenuItem";
            resources.ApplyResources(this.frequencyMinus100ToolStripMenuItem, "frequencyMinus100ToolStripMenuItem");
            this.frequencyMinus100ToolStripMenuItem.Click += new System.EventHandler(this.frequencyToolStripMenuItem_Click);
            // 
            // levelToolStripMenuItem
            // 
            this.levelToolStripMenuItem.Name = "levelToolStripMenuItem";
            resources.ApplyResources(this.levelToolStripMenuItem, "levelToolStripMenuItem");
            this.levelToolStripMenuItem.Click += new System.EventHandler(this.levelToolStripMenuItem_Click);
            // 
            // nExtMeasurementPointToolStripMenuItem
            // 
            this.nExtMeasurementPointToolStripMenuItem.Name = "nExtMeasurementPointToolStripMenuItem";
            resources.ApplyResources(this.nExtMeasurementPointToolStripMenuItem, "nExtMeasurementPointToolStripMenuItem");
            this.nExtMeasurementPointToolStripMenuItem.Click += new System.EventHandler(this.nExtMeasurementPointToolStripMenuItem_Click);
            // 
            // continueMeasureFrequencylevelToolStripMenuItem
            // 
            this.continueMeasureFrequencylevelToolStripMenuItem.Name = "continueMeasureFrequencylevelToolStripMenuItem";
            resources.ApplyResources(this.continueMeasureFrequencylevelToolStripMenuItem, "continueMeasureFrequencylevelToolStripMenuItem");
            this.continueMeasureFrequencylevelToolStripMenuItem.Click += new System.EventHandler(this.continueMeasureFrequencylevelToolStripMenuItem_Click);
            // 
            // normDataToolStripMenuItem
            // 
            this.normDataToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.maleToolStripMenuItem,
            this.femaleToolStripMenuItem,
            this.infantToolStripMenuItem,
            this.noneToolStripMenuItem,
            this.toolStripSeparator1,
            this.upperPercentileToolStripMenuItem,
            this.lowerPercentileToolStripMenuItem});
            this.normDataToolStripMenuItem.Name = "normDataToolStripMenuItem";
            resources.ApplyResources(this.normDataToolStripMenuItem, "normDataToolStripMenuItem");
            // 
            // maleToolStripMenuItem
            // 
            this.maleToolStripMenuItem.CheckOnClick = true;
            this.maleToolStripMenuItem.Name = "maleToolStripMenuItem";
            resources.ApplyResources(this.maleToolStripMenuItem, "maleToolStripMenuItem");
            this.maleToolStripMenuItem.Tag = "1";
            this.maleToolStripMenuItem.Click += new System.EventHandler(this.normDataToolStripMenuItem_Click);
            // 
            // femaleToolStripMenuItem
            // 
            this.femaleToolStripMenuItem.CheckOnClick = true;
            this.femaleToolStripMenuItem.Name = "femaleToolStripMenuItem";
            resources.ApplyResources(this.femaleToolStripMenuItem, "femaleToolStripMenuItem");
            this.femaleToolStripMenuItem.Tag = "2";
            this.femaleToolStripMenuItem.Click += new System.EventHandler(this.normDataToolStripMenuItem_Click);
            // 
            // infantToolStripMenuItem
            // 
            this.infantToolStripMenuItem.CheckOnClick = true;
            this.infantToolStripMenuItem.Name = "infantToolStripMenuItem";
            resources.ApplyResources(this.infantToolStripMenuItem, "infantToolStripMenuItem");
            this.infantToolStripMenuItem.Tag = "4";
            this.infantToolStripMenuItem.Click += new System.EventHandler(this.normDataToolStripMenuItem_Click);
            // 
            // noneToolStripMenuItem
            // 
            this.noneToolStripMenuItem.Checked = true;
            this.noneToolStripMenuItem.CheckOnClick = true;
            this.noneToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.noneToolStripMenuItem.Name = "noneToolStripMenuItem";
            resources.ApplyResources(this.noneToolStripMenuItem, "noneToolStripMenuItem");
            this.noneToolStripMenuItem.Tag = "0";
            this.noneToolStripMenuItem.Click += new System.EventHandler(this.normDataToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // upperPercentileToolStripMenuItem
            // 
            this.upperPercentileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemUpper99,
            this.toolStripMenuItemUpper95,
            this.toolStripMenuItemUpper90,
            this.offToolStripMenuItemUpper});
            this.upperPercentileToolStripMenuItem.Name = "upperPercentileToolStripMenuItem";
            resources.ApplyResources(this.upperPercentileToolStripMenuItem, "upperPercentileToolStripMenuItem");
            // 
            // toolStripMenuItemUpper99
            // 
            this.toolStripMenuItemUpper99.CheckOnClick = true;
            this.toolStripMenuItemUpper99.Name = "toolStripMenuItemUpper99";
            resources.ApplyResources(this.toolStripMenuItemUpper99, "toolStripMenuItemUpper99");
            this.toolStripMenuItemUpper99.Tag = "99";
            this.toolStripMenuItemUpper99.Click += new System.EventHandler(this.PercentilChecked);
            // 
            // toolStripMenuItemUpper95
            // 
            this.toolStripMenuItemUpper95.Checked = true;
            this.toolStripMenuItemUpper95.CheckOnClick = true;
            this.toolStripMenuItemUpper95.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemUpper95.Name = "toolStripMenuItemUpper95";
            resources.ApplyResources(this.toolStripMenuItemUpper95, "toolStripMenuItemUpper95");
            this.toolStripMenuItemUpper95.Tag = "95";
            this.toolStripMenuItemUpper95.Click += new System.EventHandler(this.PercentilChecked);
            // 
            // toolStripMenuItemUpper90
            // 
            this.toolStripMenuItemUpper90.CheckOnClick = true;
            this.toolStripMenuItemUpper90.Name = "toolStripMenuItemUpper90";
            resources.ApplyResources(this.toolStripMenuItemUpper90, "toolStripMenuItemUpper90");
            this.toolStripMenuItemUpper90.Tag = "90";
            this.toolStripMenuItemUpper90.Click += new System.EventHandler(this.PercentilChecked);
            // 
            // offToolStripMenuItemUpper
            // 
            this.offToolStripMenuItemUpper.CheckOnClick = true;
            this.offToolStripMenuItemUpper.Name = "offToolStripMenuItemUpper";
            resources.ApplyResources(this.offToolStripMenuItemUpper, "offToolStripMenuItemUpper");
            this.offToolStripMenuItemUpper.Tag = "0";
            this.offToolStripMenuItemUpper.Click += new System.EventHandler(this.PercentilChecked);
            // 
            // lowerPercentileToolStripMenuItem
            // 
            this.lowerPercentileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemLower10,
            this.toolStripMenuItemLower5,
            this.toolStripMenuItemLower1,
            this.offToolStripMenuItemLower});
            this.lowerPercentileToolStripMenuItem.Name = "lowerPercentileToolStripMenuItem";
            resources.ApplyResources(this.lowerPercentileToolStripMenuItem, "lowerPercentileToolStripMenuItem");
            // 
            // toolStripMenuItemLower10
            // 
            this.toolStripMenuItemLower10.CheckOnClick = true;
            this.toolStripMenuItemLower10.Name = "toolStripMenuItemLower10";
            resources.ApplyResources(this.toolStripMenuItemLower10, "toolStripMenuItemLower10");
            this.toolStripMenuItemLower10.Tag = "10";
            this.toolStripMenuItemLower10.Click += new System.EventHandler(this.PercentilChecked);
            // 
            // toolStripMenuItemLower5
            // 
            this.toolStripMenuItemLower5.Checked = true;
            this.toolStripMenuItemLower5.CheckOnClick = true;
            this.toolStripMenuItemLower5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemLower5.Name = "toolStripMenuItemLower5";
            resources.ApplyResources(this.toolStripMenuItemLower5, "toolStripMenuItemLower5");
            this.toolStripMenuItemLower5.Tag = "5";
            this.toolStripMenuItemLower5.Click += new System.EventHandler(this.PercentilChecked);
            // 
            // toolStripMenuItemLower1
            // 
            this.toolStripMenuItemLower1.CheckOnClick = true;
            this.toolStripMenuItemLower1.Name = "toolStripMenuItemLower1";
            resources.ApplyResources(this.toolStripMenuItemLower1, "toolStripMenuItemLower1");
            this.toolStripMenuItemLower1.Tag = "1";
            this.toolStripMenuItemLower1.Click += new System.EventHandler(this.PercentilChecked);
            // 
            // offToolStripMenuItemLower
            // 
            this.offToolStripMenuItemLower.CheckOnClick = true;
            this.offToolStripMenuItemLower.Name = "offToolStripMenuItemLower";
            resources.ApplyResources(this.offToolStripMenuItemLower, "offToolStripMenuItemLower");
            this.offToolStripMenuItemLower.Tag = "0";
            this.offToolStripMenuItemLower.Click += new System.EventHandler(this.PercentilChecked);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel1.Controls.Add(this.panelUpper, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelLower, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panelUpperRight, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelLowerRight, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panelUpper
            // 
            this.panelUpper.BackColor = System.Drawing.Color.White;
            this.panelUpper.Controls.Add(this.tableLayoutPanelUpper);
            resources.ApplyResources(this.panelUpper, "panelUpper");
            this.panelUpper.DropShadow = true;
            this.panelUpper.Name = "panelUpper";
            this.panelUpper.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // tableLayoutPanelUpper
            // 
            resources.ApplyResources(this.tableLayoutPanelUpper, "tableLayoutPanelUpper");
            this.tableLayoutPanelUpper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelUpper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelUpper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelUpper.Controls.Add(this.chartUpperLeftAlternate, 0, 0);
            this.tableLayoutPanelUpper.Controls.Add(this.chartUpperLeft, 1, 0);
            this.tableLayoutPanelUpper.Name = "tableLayoutPanelUpper";
            // 
            // chartUpperLeftAlternate
            // 
            this.chartUpperLeftAlternate.BackColor = System.Drawing.Color.White;
            this.chartUpperLeftAlternate.CanZoom = false;
            this.chartUpperLeftAlternate.Curve = null;
            this.chartUpperLeftAlternate.CustomMargin = new System.Windows.Forms.Padding(30, 30, 10, 25);
            this.chartUpperLeftAlternate.Data = null;
            resources.ApplyResources(this.chartUpperLeftAlternate, "chartUpperLeftAlternate");
            this.chartUpperLeftAlternate.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.chartUpperLeftAlternate.HighlightCurve = false;
            this.chartUpperLeftAlternate.HighlightedCurve = null;
            this.chartUpperLeftAlternate.Name = "chartUpperLeftAlternate";
            this.chartUpperLeftAlternate.PrintNumber = 0;
            this.chartUpperLeftAlternate.RenderForPrint = false;
            this.chartUpperLeftAlternate.Test = null;
            // 
            // chartUpperLeft
            // 
            this.chartUpperLeft.BackColor = System.Drawing.Color.White;
            this.chartUpperLeft.CanZoom = true;
            this.chartUpperLeft.Curve = null;
            this.chartUpperLeft.CustomMargin = new System.Windows.Forms.Padding(30, 30, 10, 25);
            resources.ApplyResources(this.chartUpperLeft, "chartUpperLeft");
            this.chartUpperLeft.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.chartUpperLeft.HighlightCurve = false;
            this.chartUpperLeft.HighlightedCurve = null;
            this.chartUpperLeft.Name = "chartUpperLeft";
            this.chartUpperLeft.PrintNumber = 0;
            this.chartUpperLeft.RenderForPrint = false;
            this.chartUpperLeft.Test = null;
            // 
            // panelLower
            // 
            this.panelLower.BackColor = System.Drawing.Color.White;
            this.panelLower.Controls.Add(this.tableLayoutPanelLower);
            resources.ApplyResources(this.panelLower, "panelLower");
            this.panelLower.DropShadow = true;
            this.panelLower.Name = "panelLower";
            this.panelLower.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // tableLayoutPanelLower
            // 
            resources.ApplyResources(this.tableLayoutPanelLower, "tableLayoutPanelLower");
            this.tableLayoutPanelLower.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelLower.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelLower.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelLower.Controls.Add(this.chartLowerLeftAlternate, 0, 0);
            this.tableLayoutPanelLower.Controls.Add(this.chartLowerLeft, 1, 0);
            this.tableLayoutPanelLower.Name = "tableLayoutPanelLower";
            // 
            // chartLowerLeftAlternate
            // 
            this.chartLowerLeftAlternate.BackColor = System.Drawing.Color.White;
            this.chartLowerLeftAlternate.CanZoom = false;
            this.chartLowerLeftAlternate.ContextMenuStrip = this.contextMenuStripGraph;
            this.chartLowerLeftAlternate.Curve = null;
            this.chartLowerLeftAlternate.CustomMargin = new System.Windows.Forms.Padding(-1);
            this.chartLowerLeftAlternate.Data = null;
            resources.ApplyResources(this.chartLowerLeftAlternate, "chartLowerLeftAlternate");
            this.chartLowerLeftAlternate.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.chartLowerLeftAlternate.HighlightCurve = false;
            this.chartLowerLeftAlternate.HighlightedCurve = null;
            this.chartLowerLeftAlternate.Name = "chartLowerLeftAlternate";
            this.chartLowerLeftAlternate.PrintNumber = 0;
            this.chartLowerLeftAlternate.RenderForPrint = false;
            this.chartLowerLeftAlternate.Test = null;
            this.chartLowerLeftAlternate.SelectedLineChanged += new ZALNERO.DPOAE.UI.DPTestUI.SelectedLineChangedHandler(this.chartLowerLeft_SelectedLineChanged);
            // 
            // chartLowerLeft
            // 
            this.chartLowerLeft.BackColor = System.Drawing.Color.White;
            this.chartLowerLeft.CanZoom = true;
            this.chartLowerLeft.ContextMenuStrip = this.contextMenuStripGraph;
            this.chartLowerLeft.Curve = null;
            this.chartLowerLeft.CustomMargin = new System.Windows.Forms.Padding(-1);
            this.chartLowerLeft.Data = null;
            resources.ApplyResources(this.chartLowerLeft, "chartLowerLeft");
            this.chartLowerLeft.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.chartLowerLeft.HighlightCurve = false;
            this.chartLowerLeft.HighlightedCurve = null;
            this.chartLowerLeft.Name = "chartLowerLeft";
            this.chartLowerLeft.PrintNumber = 0;
            this.chartLowerLeft.RenderForPrint = false;
            this.chartLowerLeft.Test = null;
            this.chartLowerLeft.SelectedLineChanged += new ZALNERO.DPOAE.UI.DPTestUI.SelectedLineChangedHandler(this.chartLowerLeft_SelectedLineChanged);
            // 
            // panelUpperRight
            // 
            this.panelUpperRight.BackColor = System.Drawing.Color.White;
            this.panelUpperRight.Controls.Add(this.tableLayoutPanelUpperRight);
            resources.ApplyResources(this.panelUpperRight, "panelUpperRight");
            this.panelUpperRight.DropShadow = true;
            this.panelUpperRight.Name = "panelUpperRight";
            this.panelUpperRight.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // tableLayoutPanelUpperRight
            // 
            resources.ApplyResources(this.tableLayoutPanelUpperRight, "tableLayoutPanelUpperRight");
            this.tableLayoutPanelUpperRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelUpperRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelUpperRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelUpperRight.Controls.Add(this.chartUpperRightAlternate, 0, 0);
            this.tableLayoutPanelUpperRight.Controls.Add(this.chartUpperRight, 1, 0);
            this.tableLayoutPanelUpperRight.Name = "tableLayoutPanelUpperRight";
            // 
            // chartUpperRightAlternate
            // 
            this.chartUpperRightAlternate.BackColor = System.Drawing.Color.White;
            this.chartUpperRightAlternate.CanZoom = false;
            this.chartUpperRightAlternate.Curve = null;
            this.chartUpperRightAlternate.CustomMargin = new System.Windows.Forms.Padding(30, 30, 10, 25);
            this.chartUpperRightAlternate.Data = null;
            resources.ApplyResources(this.chartUpperRightAlternate, "chartUpperRightAlternate");
            this.chartUpperRightAlternate.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.chartUpperRightAlternate.HighlightCurve = false;
            this.chartUpperRightAlternate.HighlightedCurve = null;
            this.chartUpperRightAlternate.Name = "chartUpperRightAlternate";
            this.chartUpperRightAlternate.PrintNumber = 0;
            this.chartUpperRightAlternate.RenderForPrint = false;
            this.chartUpperRightAlternate.Test = null;
            // 
            // chartUpperRight
            // 
            this.chartUpperRight.BackColor = System.Drawing.Color.White;
            this.chartUpperRight.CanZoom = true;
            this.chartUpperRight.Curve = null;
            this.chartUpperRight.CustomMargin = new System.Windows.Forms.Padding(30, 30, 10, 25);
            resources.ApplyResources(this.chartUpperRight, "chartUpperRight");
            this.chartUpperRight.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.chartUpperRight.HighlightCurve = false;
            this.chartUpperRight.HighlightedCurve = null;
            this.chartUpperRight.Name = "chartUpperRight";
            this.chartUpperRight.PrintNumber = 0;
            this.chartUpperRight.RenderForPrint = false;
            this.chartUpperRight.Test = null;
            // 
            // panelLowerRight
            // 
            this.panelLowerRight.BackColor = System.Drawing.Color.White;
            this.panelLowerRight.Controls.Add(this.tableLayoutPanelLowerRight);
            resources.ApplyResources(this.panelLowerRight, "panelLowerRight");
            this.panelLowerRight.DropShadow = true;
            this.panelLowerRight.Name = "panelLowerRight";
            this.panelLowerRight.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // tableLayoutPanelLowerRight
            // 
            resources.ApplyResources(this.tableLayoutPanelLowerRight, "tableLayoutPanelLowerRight");
            this.tableLayoutPanelLowerRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelLowerRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelLowerRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelLowerRight.Controls.Add(this.chartLowerRightAlternate, 0, 0);
            this.tableLayoutPanelLowerRight.Controls.Add(this.chartLowerRight, 1, 0);
            this.tableLayoutPanelLowerRight.Name = "tableLayoutPanelLowerRight";
            // 
            // chartLowerRightAlternate
            // 
            this.chartLowerRightAlternate.BackColor = System.Drawing.Color.White;
            this.chartLowerRightAlternate.CanZoom = false;
            this.chartLowerRightAlternate.ContextMenuStrip = this.contextMenuStripGraph;
            this.chartLowerRightAlternate.Curve = null;
            this.chartLowerRightAlternate.CustomMargin = new System.Windows.Forms.Padding(-1);
            this.chartLowerRightAlternate.Data = null;
            resources.ApplyResources(this.chartLowerRightAlternate, "chartLowerRightAlternate");
            this.chartLowerRightAlternate.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.chartLowerRightAlternate.HighlightCurve = false;
            this.chartLowerRightAlternate.HighlightedCurve = null;
            this.chartLowerRightAlternate.Name = "chartLowerRightAlternate";
            this.chartLowerRightAlternate.PrintNumber = 0;
            this.chartLowerRightAlternate.RenderForPrint = false;
            this.chartLowerRightAlternate.Test = null;
            this.chartLowerRightAlternate.SelectedLineChanged += new ZALNERO.DPOAE.UI.DPTestUI.SelectedLineChangedHandler(this.chartLowerLeft_SelectedLineChanged);
            // 
            // chartLowerRight
            // 
            this.chartLowerRight.BackColor = System.Drawing.Color.White;
            this.chartLowerRight.CanZoom = true;
            this.chartLowerRight.ContextMenuStrip = this.contextMenuStripGraph;
            this.chartLowerRight.Curve = null;
            this.chartLowerRight.CustomMargin = new System.Windows.Forms.Padding(-1);
            this.chartLowerRight.Data = null;
            resources.ApplyResources(this.chartLowerRight, "chartLowerRight");
            this.chartLowerRight.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.chartLowerRight.HighlightCurve = false;
            this.chartLowerRight.HighlightedCurve = null;
            this.chartLowerRight.Name = "chartLowerRight";
            this.chartLowerRight.PrintNumber = 0;
            this.chartLowerRight.RenderForPrint = false;
            this.chartLowerRight.Test = null;
            this.chartLowerRight.SelectedLineChanged += new ZALNERO.DPOAE.UI.DPTestUI.SelectedLineChangedHandler(this.chartLowerLeft_SelectedLineChanged);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 186F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.pointSummaryTable1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.testSummaryTable1, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel1.SetRowSpan(this.tableLayoutPanel2, 2);
            // 
            // pointSummaryTable1
            // 
            resources.ApplyResources(this.pointSummaryTable1, "pointSummaryTable1");
            this.pointSummaryTable1.Name = "pointSummaryTable1";
            this.pointSummaryTable1.Test = null;
            // 
            // testSummaryTable1
            // 
            resources.ApplyResources(this.testSummaryTable1, "testSummaryTable1");
            this.testSummaryTable1.Name = "testSummaryTable1";
            this.testSummaryTable1.Test = null;
            // 
            // DPGraphs
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DPGraphs";
            this.contextMenuStripGraph.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panelUpper.ResumeLayout(false);
            this.tableLayoutPanelUpper.ResumeLayout(false);
            this.panelLower.ResumeLayout(false);
            this.tableLayoutPanelLower.ResumeLayout(false);
            this.panelUpperRight.ResumeLayout(false);
            this.tableLayoutPanelUpperRight.ResumeLayout(false);
            this.panelLowerRight.ResumeLayout(false);
            this.tableLayoutPanelLowerRight.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private ZenveNo.UI.Panel panelUpper;
        private ZenveNo.UI.Panel panelLower;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanelUpper;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanelLower;
        private ZALNERO.DPOAE.UI.DPTestUI.TestUIResponse chartUpperRight;
        private ZALNERO.DPOAE.UI.DPTestUI.TestUIResponse chartUpperLeft;
        private ZALNERO.DPOAE.UI.DPTestUI.TestUIGram chartLowerRight;
        private ZALNERO.DPOAE.UI.DPTestUI.TestUIGram chartLowerLeft;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripGraph;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem frequencyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem levelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem continueMeasureFrequencylevelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem normDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem maleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem femaleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem infantToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem noneToolStripMenuItem;
        private ZALNERO.DPOAE.UI.DPTestUI.TestUIProbeCheck chartUpperLeftAlternate;
        private ZALNERO.DPOAE.UI.DPTestUI.TestUIProbeCheck chartUpperRightAlternate;
        private ZALNERO.DPOAE.UI.DPTestUI.TestUIIO chartLowerRightAlternate;
        private ZALNERO.DPOAE.UI.DPTestUI.TestUIIO chartLowerLeftAlternate;
        private System.Windows.Forms.ToolStripMenuItem upperPercentileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lowerPercentileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUpper90;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUpper95;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUpper99;
        private System.Windows.Forms.ToolStripMenuItem offToolStripMenuItemUpper;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLower1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLower5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLower10;
        private System.Windows.Forms.ToolStripMenuItem offToolStripMenuItemLower;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem frequencyPlus10ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem frequencyPlus100ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem frequencyMinus10ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem frequencyMinus100ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomInToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomOutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nExtMeasurementPointToolStripMenuItem;
        private ZenveNo.UI.Panel panelUpperRight;
        private ZenveNo.UI.Panel panelLowerRight;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanelUpperRight;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanelLowerRight;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel2;
        private ZALNERO.DPOAE.UI.DPTestUI.PointSummaryTable pointSummaryTable1;
        private ZALNERO.DPOAE.UI.DPTestUI.TestSummaryTable testSummaryTable1;
    }
}
