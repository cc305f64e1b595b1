namespace ZenveNo.UI.CalibrationUi.HitRem
{
    partial class PreRecordedCoupler
    {
        InstructionsControl instructionsControl;
        ComboBox comboBoxType;
        Button buttonStart;
        Button buttonDelete;
        Graph graph;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(PreRecordedCoupler));
            this.instructionsControl = new InstructionsControl();
            this.comboBoxType = new ComboBox();
            this.buttonStart = new Button();
            this.buttonDelete = new Button();
            this.graph = new Graph();
            this.SuspendLayout();
            // 
            // instructionsControl
            // 
            resources.ApplyResources(this.instructionsControl, "instructionsControl");
            this.instructionsControl.BackColor = System.Drawing.Color.Transparent;
            this.instructionsControl.MinimumSize = new System.Drawing.Size(394, 205);
            this.instructionsControl.Name = "instructionsControl";
            // 
            // comboBoxType
            // 
            this.comboBoxType.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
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
            // buttonDelete
            // 
            this.buttonDelete.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // graph
            // 
            resources.ApplyResources(this.graph, "graph1");
            this.graph.BackColor = System.Drawing.Color.Transparent;
            this.graph.Name = "graph1";
            // 
            // PreRecordedCoupler
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.graph);
            this.Controls.Add(this.instructionsControl);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonStart);
            this.Name = "PreRecordedCoupler";
            this.ResumeLayout(false);
        }
    }
}
