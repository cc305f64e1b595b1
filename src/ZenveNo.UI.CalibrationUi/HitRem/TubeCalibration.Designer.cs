namespace ZenveNo.UI.CalibrationUi.HitRem
{

    public partial class TubeCalibration
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TubeCalibration));
            this.instructionsControl = new InstructionsControl();
            this.comboBoxType = new ComboBox();
            this.buttonStart = new Button();
            this.buttonDeleteLocal = new Button();
            this.graph = new Graph();
            this.comboBoxOutput = new ComboBox();
            this.SuspendLayout();
            // 
            // instructionsControl
            // 
            resources.ApplyResources(this.instructionsControl, "instructionsControl");
            this.instructionsControl.BackColor = System.Drawing.Color.Transparent;
            this.instructionsControl.Name = "instructionsControl";
            // 
            // comboBoxType
            // 
            this.comboBoxType.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxType, "comboBoxType");
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // buttonStart
            // 
            this.buttonStart.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonStart, "buttonStart");
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // buttonDeleteLocal
            // 
            this.buttonDeleteLocal.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonDeleteLocal, "buttonDeleteLocal");
            this.buttonDeleteLocal.Name = "buttonDeleteLocal";
            this.buttonDeleteLocal.Click += new System.EventHandler(this.buttonDeleteLocal_Click);
            // 
            // graph
            // 
            resources.ApplyResources(this.graph, "graph");
            this.graph.BackColor = System.Drawing.Color.Transparent;
            this.graph.GraphSetup = GraphSetupType.Other;
            this.graph.Name = "graph";
            // 
            // comboBoxOutput
            // 
            this.comboBoxOutput.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxOutput.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxOutput, "comboBoxOutput");
            this.comboBoxOutput.FormattingEnabled = true;
            this.comboBoxOutput.Name = "comboBoxOutput";
            this.comboBoxOutput.SelectedIndexChanged += new System.EventHandler(this.comboBoxOutput_SelectedIndexChanged);
            // 
            // TubeCalibration
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.graph);
            this.Controls.Add(this.buttonDeleteLocal);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.comboBoxOutput);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.instructionsControl);
            this.Name = "TubeCalibration";
            this.ResumeLayout(false);
        }

        private InstructionsControl instructionsControl;
        private ComboBox comboBoxType;
        private Button buttonStart;
        private Button buttonDeleteLocal;
        private Graph graph;
        private ComboBox comboBoxOutput;
    }
}
