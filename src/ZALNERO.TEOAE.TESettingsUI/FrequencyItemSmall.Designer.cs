namespace ZALNERO.TEOAE.TESettingsUI
{
    partial class FrequencyItemSmall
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

        private void InitializeComponent()
        {
            this.checkBoxSelected = new ZenveNo.UI.CheckBox();
            this.SuspendLayout();
            // 
            // checkBoxSelected
            // 
            this.checkBoxSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBoxSelected.Name = "checkBoxSelected";
            this.checkBoxSelected.TabIndex = 0;
            this.checkBoxSelected.UseVisualStyleBackColor = true;
            // 
            // FrequencyItemSmall
            // 
            this.Controls.Add(this.checkBoxSelected);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FrequencyItemSmall";
            this.Size = new System.Drawing.Size(70, 22);
            this.ResumeLayout(false);
        }

        private ZenveNo.UI.CheckBox checkBoxSelected;
    }
}
