namespace ZenveNo.UI.CalibrationUi.Impedance
{

    public partial class PuretoneTest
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
            this.sliderFrequency = new Slider();
            this.comboBoxChannel = new ComboBox();
            this.label1 = new Label();
            this.labelFrequency = new Label();
            this.buttonOnOff = new Button();
            this.SuspendLayout();
            // 
            // sliderFrequency
            // 
            this.sliderFrequency.BackColor = System.Drawing.Color.Transparent;
            this.sliderFrequency.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sliderFrequency.ForeColor = System.Drawing.Color.White;
            this.sliderFrequency.LargeChange = 50;
            this.sliderFrequency.Location = new System.Drawing.Point(32, 75);
            this.sliderFrequency.Maximum = 8000;
            this.sliderFrequency.Minimum = 20;
            this.sliderFrequency.Name = "sliderFrequency";
            this.sliderFrequency.Size = new System.Drawing.Size(411, 18);
            this.sliderFrequency.TabIndex = 0;
            this.sliderFrequency.TabStop = true;
            this.sliderFrequency.Value = 20;
            this.sliderFrequency.ValueChanged += new System.EventHandler(this.sliderFrequency_ValueChanged);
            // 
            // comboBoxChannel
            // 
            this.comboBoxChannel.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxChannel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxChannel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.comboBoxChannel.FormattingEnabled = true;
            this.comboBoxChannel.IntegralHeight = false;
            this.comboBoxChannel.Items.AddRange(new object[] {
            "Channel 1",
            "Channel 2",
            "Channel 1 & 2"});
            this.comboBoxChannel.Location = new System.Drawing.Point(81, 31);
            this.comboBoxChannel.Name = "comboBoxChannel";
            this.comboBoxChannel.Size = new System.Drawing.Size(121, 22);
            this.comboBoxChannel.TabIndex = 1;
            this.comboBoxChannel.SelectedIndexChanged += new System.EventHandler(this.comboBoxChannel_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label1.BorderWidth = 1F;
            this.label1.Location = new System.Drawing.Point(29, 34);
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label1.Size = new System.Drawing.Size(44, 14);
            this.label1.TabIndex = 2;
            this.label1.Text = "Channel";
            // 
            // labelFrequency
            // 
            this.labelFrequency.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelFrequency.BorderWidth = 1F;
            this.labelFrequency.Location = new System.Drawing.Point(3, 96);
            this.labelFrequency.Name = "labelFrequency";
            this.labelFrequency.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelFrequency.Size = new System.Drawing.Size(474, 23);
            this.labelFrequency.TabIndex = 3;
            this.labelFrequency.Text = "frequency = {0}";
            this.labelFrequency.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonOnOff
            // 
            this.buttonOnOff.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonOnOff.Location = new System.Drawing.Point(362, 26);
            this.buttonOnOff.Name = "buttonOnOff";
            this.buttonOnOff.Size = new System.Drawing.Size(81, 28);
            this.buttonOnOff.TabIndex = 4;
            this.buttonOnOff.Text = "Turn on";
            this.buttonOnOff.Click += new System.EventHandler(this.buttonOnOff_Click);
            // 
            // PuretoneTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.buttonOnOff);
            this.Controls.Add(this.labelFrequency);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxChannel);
            this.Controls.Add(this.sliderFrequency);
            this.Name = "PuretoneTest";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Slider sliderFrequency;
        private ComboBox comboBoxChannel;
        private Label label1;
        private Label labelFrequency;
        private Button buttonOnOff;
    }
}
