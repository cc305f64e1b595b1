namespace ZALNERO.Titan.Suite.UI
{
    partial class ConnectHardwareDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectHardwareDialog));
            this.buttonSimulation = new ZenveNo.UI.Button();
            this.label1 = new ZenveNo.UI.Label();
            this.tableLayoutPanelDetectedHardware = new System.Windows.Forms.TableLayoutPanel();
            this.buttonHw = new ZenveNo.UI.Button();
            this.labelConnectTo = new ZenveNo.UI.Label();
            this.progressIndicator = new ZenveNo.UI.ProgressIndicator();
            this.buttonSearch = new ZenveNo.UI.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.tableLayoutPanelDetectedHardware.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSimulation
            // 
            resources.ApplyResources(this.buttonSimulation, "buttonSimulation");
            this.buttonSimulation.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonSimulation.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonSimulation.Name = "buttonSimulation";
            this.buttonSimulation.Click += new System.EventHandler(this.buttonSimulation_Click);
            // 
            // label1
            // 
            this.label1.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label1.BorderWidth = 1F;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tableLayoutPanelDetectedHardware
            // 
            resources.ApplyResources(this.tableLayoutPanelDetectedHardware, "tableLayoutPanelDetectedHardware");
            this.tableLayoutPanelDetectedHardware.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanelDetectedHardware.Controls.Add(this.buttonHw, 0, 0);
            this.tableLayoutPanelDetectedHardware.Name = "tableLayoutPanelDetectedHardware";
            // 
            // buttonHw
            // 
            resources.ApplyResources(this.buttonHw, "buttonHw");
            this.buttonHw.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonHw.Name = "buttonHw";
            // 
            // labelConnectTo
            // 
            this.labelConnectTo.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelConnectTo.BorderWidth = 1F;
            resources.ApplyResources(this.labelConnectTo, "labelConnectTo");
            this.labelConnectTo.Name = "labelConnectTo";
            this.labelConnectTo.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // progressIndicator
            // 
            this.progressIndicator.Active = false;
            resources.ApplyResources(this.progressIndicator, "progressIndicator");
            this.progressIndicator.ForeColor = System.Drawing.Color.White;
            this.progressIndicator.Name = "progressIndicator";
            // 
            // buttonSearch
            // 
            resources.ApplyResources(this.buttonSearch, "buttonSearch");
            this.buttonSearch.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 250;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.buttonSimulation, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanelDetectedHardware, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.progressIndicator, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.buttonSearch, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelConnectTo, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // ConnectHardwareDialog
            // 
            this.AcceptButton = this.buttonSimulation;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonSimulation;
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectHardwareDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConnectHardwareDialog_FormClosing);
            this.Load += new System.EventHandler(this.ConnectHardwareDialog_Load);
            this.tableLayoutPanelDetectedHardware.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private ZenveNo.UI.Button buttonSimulation;
        private ZenveNo.UI.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDetectedHardware;
        private ZenveNo.UI.Label labelConnectTo;
        private System.Windows.Forms.Timer timer1;
        private ZenveNo.UI.ProgressIndicator progressIndicator;
        private ZenveNo.UI.Button buttonSearch;
        private ZenveNo.UI.Button buttonHw;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
    }
}
