namespace TESettingsUI
{
    partial class SOAEControl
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

        private void InitializeComponent()
        {
            this.nameOfSelectedTestTextBox = new ZenveNo.UI.TextBox();
            this.nameOfSelectedTestLabel = new ZenveNo.UI.Label();
            this.SuspendLayout();
            // 
            // nameOfSelectedTestTextBox
            // 
            this.nameOfSelectedTestTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.nameOfSelectedTestTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.nameOfSelectedTestTextBox.AutoSize = false;
            this.nameOfSelectedTestTextBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            this.nameOfSelectedTestTextBox.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.nameOfSelectedTestTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.nameOfSelectedTestTextBox.Location = new System.Drawing.Point(13, 25);
            this.nameOfSelectedTestTextBox.Name = "nameOfSelectedTestTextBox";
            this.nameOfSelectedTestTextBox.RegularExpression = null;
            this.nameOfSelectedTestTextBox.Size = new System.Drawing.Size(200, 26);
            this.nameOfSelectedTestTextBox.TabIndex = 25;
            this.nameOfSelectedTestTextBox.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // nameOfSelectedTestLabel
            // 
            this.nameOfSelectedTestLabel.AutoSize = true;
            this.nameOfSelectedTestLabel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.nameOfSelectedTestLabel.BorderWidth = 1F;
            this.nameOfSelectedTestLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.nameOfSelectedTestLabel.Location = new System.Drawing.Point(7, 8);
            this.nameOfSelectedTestLabel.Margin = new System.Windows.Forms.Padding(7, 0, 2, 0);
            this.nameOfSelectedTestLabel.Name = "nameOfSelectedTestLabel";
            this.nameOfSelectedTestLabel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nameOfSelectedTestLabel.Size = new System.Drawing.Size(113, 14);
            this.nameOfSelectedTestLabel.TabIndex = 24;
            this.nameOfSelectedTestLabel.Text = "Name of selected test";
            // 
            // SOAEControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Maroon;
            this.Controls.Add(this.nameOfSelectedTestTextBox);
            this.Controls.Add(this.nameOfSelectedTestLabel);
            this.Name = "SOAEControl";
            this.Size = new System.Drawing.Size(607, 766);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ZenveNo.UI.TextBox nameOfSelectedTestTextBox;
        private ZenveNo.UI.Label nameOfSelectedTestLabel;
    }
}
