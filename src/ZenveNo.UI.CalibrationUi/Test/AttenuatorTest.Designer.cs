namespace ZenveNo.UI.CalibrationUi.Test
{
    partial class AttenuatorTest
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            Label label2;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttenuatorTest));
            this.tableLayoutPanelOutputs = new TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanelInputs = new TableLayoutPanel();
            this.singleInputTest1 = new SingleInputTest();
            this.singleInputTest2 = new SingleInputTest();
            this.singleInputTest3 = new SingleInputTest();
            this.singleInputTest4 = new SingleInputTest();
            this.monitorTalkback = new MonitorTalkback();
            this.monitorOutput = new MonitorOutputTest();
            label2 = new Label();
            Label label1 = new Label();
            SingleOutputTest singleOutputTest1 = new SingleOutputTest();
            SingleOutputTest singleOutputTest2 = new SingleOutputTest();
            SingleOutputTest singleOutputTest3 = new SingleOutputTest();
            SingleOutputTest singleOutputTest4 = new SingleOutputTest();
            SingleOutputTest singleOutputTest5 = new SingleOutputTest();
            SingleOutputTest singleOutputTest6 = new SingleOutputTest();
            Label label3 = new Label();
            Label label4 = new Label();
            Label label5 = new Label();
            Label label6 = new Label();
            Label label7 = new Label();
            Label label8 = new Label();
            Label label9 = new Label();
            this.tableLayoutPanelOutputs.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.tableLayoutPanelInputs.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // singleOutputTest1
            // 
            resources.ApplyResources(singleOutputTest1, "singleOutputTest1");
            singleOutputTest1.BackColor = System.Drawing.Color.Transparent;
            singleOutputTest1.Name = "singleOutputTest1";
            // 
            // singleOutputTest2
            // 
            resources.ApplyResources(singleOutputTest2, "singleOutputTest2");
            singleOutputTest2.BackColor = System.Drawing.Color.Transparent;
            singleOutputTest2.Name = "singleOutputTest2";
            // 
            // singleOutputTest3
            // 
            resources.ApplyResources(singleOutputTest3, "singleOutputTest3");
            singleOutputTest3.BackColor = System.Drawing.Color.Transparent;
            singleOutputTest3.Name = "singleOutputTest3";
            // 
            // singleOutputTest4
            // 
            resources.ApplyResources(singleOutputTest4, "singleOutputTest4");
            singleOutputTest4.BackColor = System.Drawing.Color.Transparent;
            singleOutputTest4.Name = "singleOutputTest4";
            // 
            // singleOutputTest5
            // 
            resources.ApplyResources(singleOutputTest5, "singleOutputTest5");
            singleOutputTest5.BackColor = System.Drawing.Color.Transparent;
            singleOutputTest5.Name = "singleOutputTest5";
            // 
            // singleOutputTest6
            // 
            resources.ApplyResources(singleOutputTest6, "singleOutputTest6");
            singleOutputTest6.BackColor = System.Drawing.Color.Transparent;
            singleOutputTest6.Name = "singleOutputTest6";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            label7.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.Name = "label8";
            label8.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";
            label9.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tableLayoutPanelOutputs
            // 
            resources.ApplyResources(this.tableLayoutPanelOutputs, "tableLayoutPanelOutputs");
            this.tableLayoutPanelOutputs.Controls.Add(singleOutputTest1, 0, 0);
            this.tableLayoutPanelOutputs.Controls.Add(singleOutputTest2, 0, 1);
            this.tableLayoutPanelOutputs.Controls.Add(singleOutputTest3, 0, 2);
            this.tableLayoutPanelOutputs.Controls.Add(singleOutputTest4, 0, 3);
            this.tableLayoutPanelOutputs.Controls.Add(singleOutputTest5, 0, 4);
            this.tableLayoutPanelOutputs.Controls.Add(singleOutputTest6, 0, 5);
            this.tableLayoutPanelOutputs.Name = "tableLayoutPanelOutputs";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(label1);
            this.flowLayoutPanel1.Controls.Add(label2);
            this.flowLayoutPanel1.Controls.Add(label3);
            this.flowLayoutPanel1.Controls.Add(label4);
            this.flowLayoutPanel1.Controls.Add(label5);
            this.flowLayoutPanel1.Controls.Add(label6);
            this.flowLayoutPanel1.Controls.Add(label7);
            this.flowLayoutPanel1.Controls.Add(label8);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Controls.Add(this.flowLayoutPanel1);
            this.flowLayoutPanel3.Controls.Add(this.tableLayoutPanelOutputs);
            this.flowLayoutPanel3.Controls.Add(label9);
            this.flowLayoutPanel3.Controls.Add(this.tableLayoutPanelInputs);
            this.flowLayoutPanel3.Controls.Add(this.monitorTalkback);
            this.flowLayoutPanel3.Controls.Add(this.monitorOutput);
            resources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            // 
            // tableLayoutPanelInputs
            // 
            resources.ApplyResources(this.tableLayoutPanelInputs, "tableLayoutPanelInputs");
            this.tableLayoutPanelInputs.Controls.Add(this.singleInputTest1, 0, 0);
            this.tableLayoutPanelInputs.Controls.Add(this.singleInputTest2, 0, 1);
            this.tableLayoutPanelInputs.Controls.Add(this.singleInputTest3, 0, 2);
            this.tableLayoutPanelInputs.Controls.Add(this.singleInputTest4, 0, 3);
            this.tableLayoutPanelInputs.Name = "tableLayoutPanelInputs";
            // 
            // singleInputTest1
            // 
            resources.ApplyResources(this.singleInputTest1, "singleInputTest1");
            this.singleInputTest1.BackColor = System.Drawing.Color.Transparent;
            this.singleInputTest1.Name = "singleInputTest1";
            this.singleInputTest1.Load += new System.EventHandler(this.singleInputTest1_Load);
            // 
            // singleInputTest2
            // 
            resources.ApplyResources(this.singleInputTest2, "singleInputTest2");
            this.singleInputTest2.BackColor = System.Drawing.Color.Transparent;
            this.singleInputTest2.Name = "singleInputTest2";
            // 
            // singleInputTest3
            // 
            resources.ApplyResources(this.singleInputTest3, "singleInputTest3");
            this.singleInputTest3.BackColor = System.Drawing.Color.Transparent;
            this.singleInputTest3.Name = "singleInputTest3";
            // 
            // singleInputTest4
            // 
            resources.ApplyResources(this.singleInputTest4, "singleInputTest4");
            this.singleInputTest4.BackColor = System.Drawing.Color.Transparent;
            this.singleInputTest4.Name = "singleInputTest4";
            // 
            // monitorTalkback
            // 
            this.monitorTalkback.AttenuatorTest = null;
            this.monitorTalkback.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.monitorTalkback, "monitorTalkback");
            this.monitorTalkback.MaximumSize = new System.Drawing.Size(474, 50);
            this.monitorTalkback.Name = "monitorTalkback";
            // 
            // monitorOutput
            // 
            resources.ApplyResources(this.monitorOutput, "monitorOutput");
            this.monitorOutput.BackColor = System.Drawing.Color.Transparent;
            this.monitorOutput.Name = "monitorOutput";
            // 
            // AttenuatorTest
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.flowLayoutPanel3);
            resources.ApplyResources(this, "$this");
            this.Name = "AttenuatorTest";
            this.tableLayoutPanelOutputs.ResumeLayout(false);
            this.tableLayoutPanelOutputs.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.tableLayoutPanelInputs.ResumeLayout(false);
            this.tableLayoutPanelInputs.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private TableLayoutPanel tableLayoutPanelOutputs;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private TableLayoutPanel tableLayoutPanelInputs;
        private SingleInputTest singleInputTest4;
        private SingleInputTest singleInputTest1;
        private SingleInputTest singleInputTest2;
        private SingleInputTest singleInputTest3;
        private MonitorTalkback monitorTalkback;
        private MonitorOutputTest monitorOutput;
    }
}
