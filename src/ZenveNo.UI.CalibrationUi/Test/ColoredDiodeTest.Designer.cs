using System.Windows.Forms;

namespace ZenveNo.UI.CalibrationUi.Test
{
    partial class ColoredDiodeTest
    {
        private System.ComponentModel.IContainer components = null;
        private InstructionsControl instructionsControl1;
        private ComboBox comboBoxColor;

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Label label1;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColoredDiodeTest));
            instructionsControl1 = new InstructionsControl();
            comboBoxColor = new ComboBox();
            label1 = new Label();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // instructionsControl1
            // 
            resources.ApplyResources(instructionsControl1, "instructionsControl1");
            instructionsControl1.BackColor = System.Drawing.Color.Transparent;
            instructionsControl1.MinimumSize = new System.Drawing.Size(394, 205);
            instructionsControl1.Name = "instructionsControl1";
            instructionsControl1.TabStop = false;
            // 
            // comboBoxColor
            // 
            comboBoxColor.BackColor = System.Drawing.SystemColors.Control;
            comboBoxColor.DrawMode = DrawMode.OwnerDrawFixed;
            resources.ApplyResources(comboBoxColor, "comboBoxColor");
            comboBoxColor.FormattingEnabled = true;
            comboBoxColor.Name = "comboBoxColor";
            comboBoxColor.TabStop = false;
            comboBoxColor.SelectedIndexChanged += new System.EventHandler(comboBoxColor_SelectedIndexChanged);
            // 
            // ColoredDiodeTest
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.Teal;
            Controls.Add(instructionsControl1);
            Controls.Add(comboBoxColor);
            Controls.Add(label1);
            Name = "ColoredDiodeTest";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
