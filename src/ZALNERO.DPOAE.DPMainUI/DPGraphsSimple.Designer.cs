namespace ZALNERO.DPOAE.DPMainUI
{
    partial class DPGraphsSimple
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DPGraphsSimple));
            this.tableLayoutPanelLower = new ZenveNo.UI.TableLayoutPanel();
            this.panelLeft = new ZenveNo.UI.Panel();
            this.tableLayoutPanel2 = new ZenveNo.UI.TableLayoutPanel();
            this.passReferStatusLeft = new ZALNERO.DPOAE.UI.DPTestUI.PassReferStatus();
            this.testUISimpleLeft = new ZALNERO.DPOAE.UI.DPTestUI.TestUISimple();
            this.panelRight = new ZenveNo.UI.Panel();
            this.tableLayoutPanel3 = new ZenveNo.UI.TableLayoutPanel();
            this.passReferStatusRight = new ZALNERO.DPOAE.UI.DPTestUI.PassReferStatus();
            this.testUISimpleRight = new ZALNERO.DPOAE.UI.DPTestUI.TestUISimple();
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.pointSummaryTable1 = new ZALNERO.DPOAE.UI.DPTestUI.PointSummaryTable();
            this.testSummaryTable1 = new ZALNERO.DPOAE.UI.DPTestUI.TestSummaryTable();
            this.tableLayoutPanelLower.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelLower
            // 
            resources.ApplyResources(this.tableLayoutPanelLower, "tableLayoutPanelLower");
            this.tableLayoutPanelLower.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelLower.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelLower.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanelLower.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelLower.Controls.Add(this.panelLeft, 0, 0);
            this.tableLayoutPanelLower.Controls.Add(this.panelRight, 1, 0);
            this.tableLayoutPanelLower.Controls.Add(this.tableLayoutPanel1, 2, 0);
            this.tableLayoutPanelLower.Name = "tableLayoutPanelLower";
            // 
            // panelLeft
            // 
            this.panelLeft.BackColor = System.Drawing.Color.White;
            this.panelLeft.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.panelLeft, "panelLeft");
            this.panelLeft.DropShadow = true;
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.passReferStatusLeft, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.testUISimpleLeft, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // passReferStatusLeft
            // 
            resources.ApplyResources(this.passReferStatusLeft, "passReferStatusLeft");
            this.passReferStatusLeft.Name = "passReferStatusLeft";
            this.passReferStatusLeft.Status = ZALNERO.DPOAE.DPCommon.TestStatus.None;
            // 
            // testUISimpleLeft
            // 
            this.testUISimpleLeft.CanZoom = false;
            this.testUISimpleLeft.Curve = null;
            this.testUISimpleLeft.CustomMargin = new System.Windows.Forms.Padding(-1);
            this.testUISimpleLeft.Data = null;
            resources.ApplyResources(this.testUISimpleLeft, "testUISimpleLeft");
            this.testUISimpleLeft.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Left;
            this.testUISimpleLeft.HighlightCurve = false;
            this.testUISimpleLeft.HighlightedCurve = null;
            this.testUISimpleLeft.Name = "testUISimpleLeft";
            this.testUISimpleLeft.PrintNumber = 0;
            this.testUISimpleLeft.RenderForPrint = false;
            this.testUISimpleLeft.Test = null;
            // 
            // panelRight
            // 
            this.panelRight.BackColor = System.Drawing.Color.White;
            this.panelRight.Controls.Add(this.tableLayoutPanel3);
            resources.ApplyResources(this.panelRight, "panelRight");
            this.panelRight.DropShadow = true;
            this.panelRight.Name = "panelRight";
            this.panelRight.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.passReferStatusRight, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.testUISimpleRight, 0, 1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // passReferStatusRight
            // 
            resources.ApplyResources(this.passReferStatusRight, "passReferStatusRight");
            this.passReferStatusRight.Name = "passReferStatusRight";
            this.passReferStatusRight.Status = ZALNERO.DPOAE.DPCommon.TestStatus.None;
            // 
            // testUISimpleRight
            // 
            this.testUISimpleRight.CanZoom = false;
            this.testUISimpleRight.Curve = null;
            this.testUISimpleRight.CustomMargin = new System.Windows.Forms.Padding(-1);
            this.testUISimpleRight.Data = null;
            resources.ApplyResources(this.testUISimpleRight, "testUISimpleRight");
            this.testUISimpleRight.EarSide = ZenveNo.GeneralSuiteAndModuleInterface.EarSide.Right;
            this.testUISimpleRight.HighlightCurve = false;
            this.testUISimpleRight.HighlightedCurve = null;
            this.testUISimpleRight.Name = "testUISimpleRight";
            this.testUISimpleRight.PrintNumber = 0;
            this.testUISimpleRight.RenderForPrint = false;
            this.testUISimpleRight.Test = null;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.pointSummaryTable1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.testSummaryTable1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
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
            // DPGraphsSimple
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelLower);
            this.Name = "DPGraphsSimple";
            this.tableLayoutPanelLower.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ZenveNo.UI.TableLayoutPanel tableLayoutPanelLower;
        private ZALNERO.DPOAE.UI.DPTestUI.TestUISimple testUISimpleLeft;
        private ZALNERO.DPOAE.UI.DPTestUI.TestUISimple testUISimpleRight;
        private ZALNERO.DPOAE.UI.DPTestUI.PassReferStatus passReferStatusLeft;
        private ZALNERO.DPOAE.UI.DPTestUI.PassReferStatus passReferStatusRight;
        private ZenveNo.UI.Panel panelLeft;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel2;
        private ZenveNo.UI.Panel panelRight;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel3;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private ZALNERO.DPOAE.UI.DPTestUI.PointSummaryTable pointSummaryTable1;
        private ZALNERO.DPOAE.UI.DPTestUI.TestSummaryTable testSummaryTable1;
    }
}
