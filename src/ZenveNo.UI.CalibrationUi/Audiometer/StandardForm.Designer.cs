namespace ZenveNo.UI.CalibrationUi.Audiometer
{
	partial class StandardForm
	{
		private System.ComponentModel.IContainer components = null;

		private ComboBox comboBoxTransducer;
		private ListView listViewValues;
		private System.Windows.Forms.ColumnHeader columnSignal;
		private System.Windows.Forms.ColumnHeader columnFrequency;
		private System.Windows.Forms.ColumnHeader columnConversion;
		private System.Windows.Forms.ColumnHeader columnMaximum;
		private Button buttonClose;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.comboBoxTransducer = new ComboBox();
			this.listViewValues = new ListView();
			this.columnSignal = new System.Windows.Forms.ColumnHeader();
			this.columnFrequency = new System.Windows.Forms.ColumnHeader();
			this.columnConversion = new System.Windows.Forms.ColumnHeader();
			this.columnMaximum = new System.Windows.Forms.ColumnHeader();
			this.buttonClose = new Button();
			this.SuspendLayout();
			// 
			// comboBoxTransducer
			// 
			this.comboBoxTransducer.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxTransducer.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxTransducer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTransducer.FormattingEnabled = true;
			this.comboBoxTransducer.Location = new System.Drawing.Point(12, 12);
			this.comboBoxTransducer.Name = "comboBoxTransducer";
			this.comboBoxTransducer.Size = new System.Drawing.Size(250, 21);
			this.comboBoxTransducer.TabIndex = 0;
			this.comboBoxTransducer.SelectedIndexChanged += new System.EventHandler(this.comboBoxTransducer_SelectedIndexChanged);
			// 
			// listViewValues
			// 
			this.listViewValues.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.listViewValues.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnSignal,
            this.columnFrequency,
            this.columnConversion,
            this.columnMaximum});
			this.listViewValues.FullRowSelect = true;
			this.listViewValues.Location = new System.Drawing.Point(12, 42);
			this.listViewValues.Name = "listViewValues";
			this.listViewValues.Size = new System.Drawing.Size(460, 360);
			this.listViewValues.TabIndex = 1;
			this.listViewValues.View = System.Windows.Forms.View.Details;
			// 
			// columnSignal
			// 
			this.columnSignal.Text = "Signal";
			this.columnSignal.Width = 150;
			// 
			// columnFrequency
			// 
			this.columnFrequency.Text = "Frequency [Hz]";
			this.columnFrequency.Width = 90;
			// 
			// columnConversion
			// 
			this.columnConversion.Text = "HL to SPL [dB]";
			this.columnConversion.Width = 100;
			// 
			// columnMaximum
			// 
			this.columnMaximum.Text = "Maximum [dB HL]";
			this.columnMaximum.Width = 100;
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonClose.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonClose.Location = new System.Drawing.Point(397, 410);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 25);
			this.buttonClose.TabIndex = 2;
			this.buttonClose.Text = "Close";
			// 
			// StandardForm
			// 
			this.AcceptButton = this.buttonClose;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(484, 447);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.listViewValues);
			this.Controls.Add(this.comboBoxTransducer);
			this.MinimizeBox = false;
			this.Name = "StandardForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		#endregion
	}
}
