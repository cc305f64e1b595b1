namespace ZenveNo.UI.CalibrationUi.Test
{
    partial class SingleOutputTest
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SingleOutputTest));
            this.checkBoxToneSwitch = new CheckBox();
            this.checkBoxPulse = new CheckBox();
            this.comboBoxSignal = new ComboBox();
            this.comboBoxFrequency = new ComboBox();
            this.comboBoxDamping = new ComboBox();
            this.comboBoxFixed = new ComboBox();
            this.checkBoxExtRange = new CheckBox();
            this.comboBoxOutput = new ComboBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxToneSwitch
            // 
            resources.ApplyResources(this.checkBoxToneSwitch, "checkBoxToneSwitch");
            this.checkBoxToneSwitch.ForeColor = System.Drawing.Color.White;
            this.checkBoxToneSwitch.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxToneSwitch.Name = "checkBoxToneSwitch";
            this.checkBoxToneSwitch.UseVisualStyleBackColor = true;
            this.checkBoxToneSwitch.CheckedChanged += new System.EventHandler(this.checkBoxToneSwitch_CheckedChanged);
            // 
            // checkBoxPulse
            // 
            resources.ApplyResources(this.checkBoxPulse, "checkBoxPulse");
            this.checkBoxPulse.ForeColor = System.Drawing.Color.White;
            this.checkBoxPulse.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxPulse.Name = "checkBoxPulse";
            this.checkBoxPulse.UseVisualStyleBackColor = true;
            this.checkBoxPulse.CheckedChanged += new System.EventHandler(this.checkBoxPulse_CheckedChanged);
            // 
            // comboBoxSignal
            // 
            this.comboBoxSignal.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxSignal.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxSignal, "comboBoxSignal");
            this.comboBoxSignal.FormattingEnabled = true;
            this.comboBoxSignal.Name = "comboBoxSignal";
            this.comboBoxSignal.SelectedIndexChanged += new System.EventHandler(this.comboBoxSignal_SelectedIndexChanged);
            // 
            // comboBoxFrequency
            // 
            this.comboBoxFrequency.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxFrequency.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxFrequency, "comboBoxFrequency");
            this.comboBoxFrequency.FormattingEnabled = true;
            this.comboBoxFrequency.Name = "comboBoxFrequency";
            this.comboBoxFrequency.SelectedIndexChanged += new System.EventHandler(this.comboBoxFrequency_SelectedIndexChanged);
            // 
            // comboBoxDamping
            // 
            this.comboBoxDamping.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxDamping.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxDamping, "comboBoxDamping");
            this.comboBoxDamping.FormattingEnabled = true;
            this.comboBoxDamping.Name = "comboBoxDamping";
            this.comboBoxDamping.SelectedIndexChanged += new System.EventHandler(this.comboBoxDamping_SelectedIndexChanged);
            // 
            // comboBoxFixed
            // 
            this.comboBoxFixed.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxFixed.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxFixed, "comboBoxFixed");
            this.comboBoxFixed.FormattingEnabled = true;
            this.comboBoxFixed.Name = "comboBoxFixed";
            this.comboBoxFixed.SelectedIndexChanged += new System.EventHandler(this.comboBoxFixed_SelectedIndexChanged);
            // 
            // checkBoxExtRange
            // 
            resources.ApplyResources(this.checkBoxExtRange, "checkBoxExtRange");
            this.checkBoxExtRange.ForeColor = System.Drawing.Color.White;
            this.checkBoxExtRange.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxExtRange.Name = "checkBoxExtRange";
            this.checkBoxExtRange.UseVisualStyleBackColor = true;
            this.checkBoxExtRange.CheckedChanged += new System.EventHandler(this.checkBoxExtRange_CheckedChanged);
            // 
            // comboBoxOutput
            // 
            this.comboBoxOutput.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxOutput.DisplayMember = "TestboxSpeakerExternal";
            this.comboBoxOutput.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxOutput, "comboBoxOutput");
            this.comboBoxOutput.FormattingEnabled = true;
            this.comboBoxOutput.Name = "comboBoxOutput";
            this.comboBoxOutput.SelectedIndexChanged += new System.EventHandler(this.comboBoxOutput_SelectedIndexChanged);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.checkBoxToneSwitch);
            this.flowLayoutPanel1.Controls.Add(this.checkBoxPulse);
            this.flowLayoutPanel1.Controls.Add(this.comboBoxSignal);
            this.flowLayoutPanel1.Controls.Add(this.comboBoxFrequency);
            this.flowLayoutPanel1.Controls.Add(this.comboBoxDamping);
            this.flowLayoutPanel1.Controls.Add(this.comboBoxFixed);
            this.flowLayoutPanel1.Controls.Add(this.checkBoxExtRange);
            this.flowLayoutPanel1.Controls.Add(this.comboBoxOutput);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // SingleOutputTest
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.flowLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(0, 0);
            this.Name = "SingleOutputTest";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private CheckBox checkBoxToneSwitch;
        private CheckBox checkBoxPulse;
        private ComboBox comboBoxSignal;
        private ComboBox comboBoxFrequency;
        private ComboBox comboBoxDamping;
        private ComboBox comboBoxFixed;
        private CheckBox checkBoxExtRange;
        private ComboBox comboBoxOutput;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}
