namespace ZALNERO.AUD.AUDUIControls
{
    partial class PhonemesSoundOverlayItem
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( PhonemesSoundOverlayItem ) );
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.numericUpDownDb = new System.Windows.Forms.NumericUpDown();
            this.pictureBoxSample = new System.Windows.Forms.PictureBox();
            this.numericUpDownHz = new System.Windows.Forms.NumericUpDown();
            this.txtChartText = new ZenveNo.UI.TextBox();
            this.label1 = new ZenveNo.UI.Label();
            this.label2 = new ZenveNo.UI.Label();
            ( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownDb ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.pictureBoxSample ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownHz ) ).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ZALNERO.AUD.AUDUIControls.Properties.Resources.Cross;
            resources.ApplyResources( this.pictureBox1, "pictureBox1" );
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler( this.PictureBox1Click );
            // 
            // numericUpDownDb
            // 
            resources.ApplyResources( this.numericUpDownDb, "numericUpDownDb" );
            this.numericUpDownDb.Maximum = new decimal( new int[] { 120, 0, 0, 0 } );
            this.numericUpDownDb.Minimum = new decimal( new int[] { 10, 0, 0, -2147483648 } );
            this.numericUpDownDb.Name = "numericUpDownDb";
            // 
            // pictureBoxSample
            // 
            this.pictureBoxSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources( this.pictureBoxSample, "pictureBoxSample" );
            this.pictureBoxSample.Name = "pictureBoxSample";
            this.pictureBoxSample.TabStop = false;
            this.pictureBoxSample.Click += new System.EventHandler( this.PictureBoxSampleClick );
            this.pictureBoxSample.MouseEnter += new System.EventHandler( this.PictureBoxSampleMouseEnter );
            this.pictureBoxSample.MouseLeave += new System.EventHandler( this.PictureBoxSampleMouseLeave );
            // 
            // numericUpDownHz
            // 
            this.numericUpDownHz.Increment = new decimal( new int[] { 50, 0, 0, 0 } );
            resources.ApplyResources( this.numericUpDownHz, "numericUpDownHz" );
            this.numericUpDownHz.Maximum = new decimal( new int[] { 20000, 0, 0, 0 } );
            this.numericUpDownHz.Name = "numericUpDownHz";
            // 
            // txtChartText
            // 
            this.txtChartText.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.txtChartText.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources( this.txtChartText, "txtChartText" );
            this.txtChartText.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.txtChartText.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtChartText.Name = "txtChartText";
            this.txtChartText.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // label1
            // 
            resources.ApplyResources( this.label1, "label1" );
            this.label1.BorderColor = System.Drawing.Color.FromArgb( 60, 0, 0, 0 );
            this.label1.BorderWidth = 1F;
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            resources.ApplyResources( this.label2, "label2" );
            this.label2.BorderColor = System.Drawing.Color.FromArgb( 60, 0, 0, 0 );
            this.label2.BorderWidth = 1F;
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PhonemesSoundOverlayItem
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add( this.txtChartText );
            this.Controls.Add( this.pictureBox1 );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.numericUpDownDb );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.pictureBoxSample );
            this.Controls.Add( this.numericUpDownHz );
            this.Name = "PhonemesSoundOverlayItem";
            resources.ApplyResources( this, "$this" );
            ( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownDb ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.pictureBoxSample ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownHz ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        private ZenveNo.UI.Label label1;
        private ZenveNo.UI.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDownDb;
        private System.Windows.Forms.NumericUpDown numericUpDownHz;
        private System.Windows.Forms.PictureBox pictureBoxSample;
        private System.Windows.Forms.PictureBox pictureBox1;
        private ZenveNo.UI.TextBox txtChartText;
    }
}
