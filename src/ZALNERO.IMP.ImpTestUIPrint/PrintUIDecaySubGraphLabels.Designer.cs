namespace ZALNERO.IMP.ImpTestUIPrint
{
    partial class PrintUIDecaySubGraphLabels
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUIDecaySubGraphLabels));
            this.levelLabel = new ZenveNo.UI.Label();
            this.pressureLabel = new ZenveNo.UI.Label();
            this.decayLabel = new ZenveNo.UI.Label();
            this.stimulusLable = new ZenveNo.UI.Label();
            this.SuspendLayout();
            // 
            // levelLabel
            // 
            resources.ApplyResources(this.levelLabel, "levelLabel");
            this.levelLabel.ForeColor = System.Drawing.Color.Black;
            this.levelLabel.Name = "levelLabel";
            this.levelLabel.PaintType = ZenveNo.UI.Label.PaintTypes.Draw;
            this.levelLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pressureLabel
            // 
            resources.ApplyResources(this.pressureLabel, "pressureLabel");
            this.pressureLabel.ForeColor = System.Drawing.Color.Black;
            this.pressureLabel.Name = "pressureLabel";
            this.pressureLabel.PaintType = ZenveNo.UI.Label.PaintTypes.Draw;
            this.pressureLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // decayLabel
            // 
            resources.ApplyResources(this.decayLabel, "decayLabel");
            this.decayLabel.ForeColor = System.Drawing.Color.Black;
            this.decayLabel.Name = "decayLabel";
            this.decayLabel.PaintType = ZenveNo.UI.Label.PaintTypes.Draw;
            this.decayLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // stimulusLable
            // 
            resources.ApplyResources(this.stimulusLable, "stimulusLable");
            this.stimulusLable.ForeColor = System.Drawing.Color.Black;
            this.stimulusLable.Name = "stimulusLable";
            this.stimulusLable.PaintType = ZenveNo.UI.Label.PaintTypes.Draw;
            this.stimulusLable.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.stimulusLable);
            this.Controls.Add(this.decayLabel);
            this.Controls.Add(this.pressureLabel);
            this.Controls.Add(this.levelLabel);
            this.Name = "PrintUIDecaySubGraphLabels";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ZenveNo.UI.Label levelLabel;
        private ZenveNo.UI.Label pressureLabel;
        private ZenveNo.UI.Label decayLabel;
        private ZenveNo.UI.Label stimulusLable;        

    }
}
