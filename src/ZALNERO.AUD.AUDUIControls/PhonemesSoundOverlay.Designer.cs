namespace ZALNERO.AUD.AUDUIControls
{
	partial class PhonemesSoundOverlay
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnAddNewItem = new ZenveNo.UI.Button();
			this.pictureBoxSample = new System.Windows.Forms.PictureBox();
			this.panel1 = new ZenveNo.UI.Panel();
			this.groupBoxFontSize = new ZenveNo.UI.GroupBox();
			this.numericUpDownDisplaySize = new System.Windows.Forms.NumericUpDown();
			this.label2 = new ZenveNo.UI.Label();
			this.btnDefaultSettings = new ZenveNo.UI.Button();
			this.flowLayoutPanelItems = new ZenveNo.UI.FlowPanel();
			this.panel2 = new ZenveNo.UI.Panel();
			( (System.ComponentModel.ISupportInitialize) ( this.pictureBoxSample ) ).BeginInit();
			this.panel1.SuspendLayout();
			this.groupBoxFontSize.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize) ( this.numericUpDownDisplaySize ) ).BeginInit();
			this.SuspendLayout();
			// 
			// btnAddNewItem
			// 
			this.btnAddNewItem.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.btnAddNewItem.ButtonStyle = ZenveNo.UI.Button.Style.M350075;
			this.btnAddNewItem.Location = new System.Drawing.Point( 224, 8 );
			this.btnAddNewItem.Name = "btnAddNewItem";
			this.btnAddNewItem.Size = new System.Drawing.Size( 104, 24 );
			this.btnAddNewItem.TabIndex = 214;
			this.btnAddNewItem.Text = "Add new item";
			this.btnAddNewItem.Click += new System.EventHandler( this.BtnAddNewItemClick );
			// 
			// pictureBoxSample
			// 
			this.pictureBoxSample.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
									| System.Windows.Forms.AnchorStyles.Left )
									| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.pictureBoxSample.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBoxSample.Image = global::ZALNERO.AUD.AUDUIControls.Properties.Resources.NoPhonemesSoundOverlaySetup;
			this.pictureBoxSample.Location = new System.Drawing.Point( 63, 1 );
			this.pictureBoxSample.Name = "pictureBoxSample";
			this.pictureBoxSample.Size = new System.Drawing.Size( 265, 257 );
			this.pictureBoxSample.TabIndex = 216;
			this.pictureBoxSample.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
									| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.panel1.BorderStyle = ZenveNo.UI.Panel.Style.Dotted;
			this.panel1.Controls.Add( this.groupBoxFontSize );
			this.panel1.Controls.Add( this.btnDefaultSettings );
			this.panel1.Location = new System.Drawing.Point( 0, 330 );
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding( 5 );
			this.panel1.Size = new System.Drawing.Size( 331, 103 );
			this.panel1.TabIndex = 217;
			// 
			// groupBoxFontSize
			// 
			this.groupBoxFontSize.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
									| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.groupBoxFontSize.Controls.Add( this.numericUpDownDisplaySize );
			this.groupBoxFontSize.Controls.Add( this.label2 );
			this.groupBoxFontSize.Location = new System.Drawing.Point( 7, 7 );
			this.groupBoxFontSize.Name = "groupBoxFontSize";
			this.groupBoxFontSize.Size = new System.Drawing.Size( 156, 38 );
			this.groupBoxFontSize.TabIndex = 218;
			this.groupBoxFontSize.TabStop = false;
			this.groupBoxFontSize.Text = "Set Font Size";
			// 
			// numericUpDownDisplaySize
			// 
			this.numericUpDownDisplaySize.Location = new System.Drawing.Point( 119, 13 );
			this.numericUpDownDisplaySize.Minimum = new decimal( new int[] {
									1,
									0,
									0,
									0} );
			this.numericUpDownDisplaySize.Name = "numericUpDownDisplaySize";
			this.numericUpDownDisplaySize.Size = new System.Drawing.Size( 32, 20 );
			this.numericUpDownDisplaySize.TabIndex = 219;
			this.numericUpDownDisplaySize.Value = new decimal( new int[] {
									14,
									0,
									0,
									0} );
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point( 8, 16 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 102, 13 );
			this.label2.TabIndex = 218;
			this.label2.Text = "Display font size(px):";
			// 
			// btnDefaultSettings
			// 
			this.btnDefaultSettings.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.btnDefaultSettings.ButtonStyle = ZenveNo.UI.Button.Style.M350075;
			this.btnDefaultSettings.Location = new System.Drawing.Point( 166, 9 );
			this.btnDefaultSettings.Name = "btnDefaultSettings";
			this.btnDefaultSettings.Size = new System.Drawing.Size( 157, 36 );
			this.btnDefaultSettings.TabIndex = 214;
			this.btnDefaultSettings.Text = "Add all phonemes with default settings";
			// 
			// flowLayoutPanelItems
			// 
			this.flowLayoutPanelItems.AutoScroll = true;
			this.flowLayoutPanelItems.Dock = System.Windows.Forms.DockStyle.Left;
			this.flowLayoutPanelItems.Location = new System.Drawing.Point( 0, 0 );
			this.flowLayoutPanelItems.Name = "flowLayoutPanelItems";
			this.flowLayoutPanelItems.Size = new System.Drawing.Size( 355, 259 );
			this.flowLayoutPanelItems.TabIndex = 218;
			// 
			// panel2
			// 
			this.panel2.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
									| System.Windows.Forms.AnchorStyles.Left )
									| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.panel2.BorderStyle = ZenveNo.UI.Panel.Style.Dotted;
			this.panel2.Controls.Add( this.pictureBoxSample );
			this.panel2.Location = new System.Drawing.Point( 354, 35 );
			this.panel2.Name = "panel2";
			this.panel2.Padding = new System.Windows.Forms.Padding( 5 );
			this.panel2.Size = new System.Drawing.Size( 331, 225 );
			this.panel2.TabIndex = 218;
			// 
			// PhonemesSoundOverlay
			// 
			this.Controls.Add( this.flowLayoutPanelItems );
			this.Controls.Add( this.panel2 );
			this.Controls.Add( this.panel1 );
			this.Controls.Add( this.btnAddNewItem );
			this.Name = "PhonemesSoundOverlay";
			this.Size = new System.Drawing.Size( 700, 300 );
			( (System.ComponentModel.ISupportInitialize) ( this.pictureBoxSample ) ).EndInit();
			this.panel1.ResumeLayout( false );
			this.groupBoxFontSize.ResumeLayout( false );
			this.groupBoxFontSize.PerformLayout();
			( (System.ComponentModel.ISupportInitialize) ( this.numericUpDownDisplaySize ) ).EndInit();
			this.ResumeLayout( false );
		}

		#endregion

		private ZenveNo.UI.Button btnAddNewItem;
		private System.Windows.Forms.PictureBox pictureBoxSample;
		private ZenveNo.UI.Panel panel1;
		private ZenveNo.UI.Button btnDefaultSettings;
		private ZenveNo.UI.FlowPanel flowLayoutPanelItems;
		private ZenveNo.UI.Panel panel2;
		private ZenveNo.UI.GroupBox groupBoxFontSize;
		private System.Windows.Forms.NumericUpDown numericUpDownDisplaySize;
		private ZenveNo.UI.Label label2;
	}
}
