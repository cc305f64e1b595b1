namespace ZenveNo.UI.CalibrationUi.Test
{
	partial class MonitorOutputTest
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
			if(disposing && (components != null))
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
			this.panelAssistantExternal = new Panel();
			this.checkBoxExternalAssistant5 = new CheckBox();
			this.checkBoxExternalAssistant4 = new CheckBox();
			this.checkBoxExternalAssistant3 = new CheckBox();
			this.checkBoxExternalAssistant2 = new CheckBox();
			this.checkBoxExternalAssistant1 = new CheckBox();
			this.label6 = new Label();
			this.panelExternal = new Panel();
			this.checkBoxExternal5 = new CheckBox();
			this.checkBoxExternal4 = new CheckBox();
			this.checkBoxExternal3 = new CheckBox();
			this.checkBoxExternal2 = new CheckBox();
			this.checkBoxExternal1 = new CheckBox();
			this.label5 = new Label();
			this.panelAssistantVolume = new Panel();
			this.adjustAssistantMasterVolume = new ZenveNo.UI.CalibrationUi.AdjustControl();
			this.panelVolume = new Panel();
			this.adjustMasterVolume = new ZenveNo.UI.CalibrationUi.AdjustControl();
			this.panelAssistantRouting = new Panel();
			this.comboBoxAssistantRouting = new ComboBox();
			this.panelRouting = new Panel();
			this.comboBoxRouting = new ComboBox();
			this.panelMonitorOutput = new Panel();
			this.comboBoxMonitorOutput = new ComboBox();
			this.panelAssistantOutput = new Panel();
			this.comboBoxAssistantOutput = new ComboBox();
			Label label1 = new Label();
			Label label2 = new Label();
			Label label3 = new Label();
			TableLayoutPanel tableLayoutPanel1 = new TableLayoutPanel();
			Label label4 = new Label();
			tableLayoutPanel1.SuspendLayout();
			this.panelAssistantExternal.SuspendLayout();
			this.panelExternal.SuspendLayout();
			this.panelAssistantVolume.SuspendLayout();
			this.panelVolume.SuspendLayout();
			this.panelAssistantRouting.SuspendLayout();
			this.panelRouting.SuspendLayout();
			this.panelMonitorOutput.SuspendLayout();
			this.panelAssistantOutput.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(3, 0);
			label1.Name = "label1";
			label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			label1.Size = new System.Drawing.Size(84, 14);
			label1.TabIndex = 0;
			label1.Text = "Monitor Output:";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(3, 0);
			label2.Name = "label2";
			label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			label2.Size = new System.Drawing.Size(47, 14);
			label2.TabIndex = 0;
			label2.Text = "Routing:";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(3, 0);
			label3.Name = "label3";
			label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			label3.Size = new System.Drawing.Size(90, 14);
			label3.TabIndex = 0;
			label3.Text = "Assitant Routing:";
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.AutoSize = true;
			tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			tableLayoutPanel1.ColumnCount = 2;
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableLayoutPanel1.Controls.Add(this.panelAssistantExternal, 1, 4);
			tableLayoutPanel1.Controls.Add(this.panelExternal, 0, 4);
			tableLayoutPanel1.Controls.Add(this.panelAssistantVolume, 1, 3);
			tableLayoutPanel1.Controls.Add(this.panelVolume, 0, 3);
			tableLayoutPanel1.Controls.Add(this.panelAssistantRouting, 1, 2);
			tableLayoutPanel1.Controls.Add(this.panelRouting, 0, 2);
			tableLayoutPanel1.Controls.Add(this.panelMonitorOutput, 0, 0);
			tableLayoutPanel1.Controls.Add(this.panelAssistantOutput, 1, 0);
			tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 4;
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.Size = new System.Drawing.Size(472, 180);
			tableLayoutPanel1.TabIndex = 5;
			// 
			// panelAssistantExternal
			// 
			this.panelAssistantExternal.AutoSize = true;
			this.panelAssistantExternal.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelAssistantExternal.Controls.Add(this.checkBoxExternalAssistant5);
			this.panelAssistantExternal.Controls.Add(this.checkBoxExternalAssistant4);
			this.panelAssistantExternal.Controls.Add(this.checkBoxExternalAssistant3);
			this.panelAssistantExternal.Controls.Add(this.checkBoxExternalAssistant2);
			this.panelAssistantExternal.Controls.Add(this.checkBoxExternalAssistant1);
			this.panelAssistantExternal.Controls.Add(this.label6);
			this.panelAssistantExternal.Location = new System.Drawing.Point(239, 143);
			this.panelAssistantExternal.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.panelAssistantExternal.Name = "panelAssistantExternal";
			this.panelAssistantExternal.Size = new System.Drawing.Size(183, 37);
			this.panelAssistantExternal.TabIndex = 6;
			// 
			// checkBoxExternalAssistant5
			// 
			this.checkBoxExternalAssistant5.Appearance = System.Windows.Forms.Appearance.Normal;
			this.checkBoxExternalAssistant5.AutoSize = true;
			this.checkBoxExternalAssistant5.ForeColor = System.Drawing.Color.White;
			this.checkBoxExternalAssistant5.Image = null;
			this.checkBoxExternalAssistant5.Location = new System.Drawing.Point(147, 17);
			this.checkBoxExternalAssistant5.Margin = new System.Windows.Forms.Padding(0);
			this.checkBoxExternalAssistant5.MinimumSize = new System.Drawing.Size(0, 0);
			this.checkBoxExternalAssistant5.Name = "checkBoxExternalAssistant5";
			this.checkBoxExternalAssistant5.Size = new System.Drawing.Size(36, 20);
			this.checkBoxExternalAssistant5.TabIndex = 5;
			this.checkBoxExternalAssistant5.Tag = "5";
			this.checkBoxExternalAssistant5.Text = "5";
			this.checkBoxExternalAssistant5.UseVisualStyleBackColor = false;
			this.checkBoxExternalAssistant5.CheckedChanged += new System.EventHandler(this.OnExternalAssistantCheckedChanged);
			// 
			// checkBoxExternalAssistant4
			// 
			this.checkBoxExternalAssistant4.Appearance = System.Windows.Forms.Appearance.Normal;
			this.checkBoxExternalAssistant4.AutoSize = true;
			this.checkBoxExternalAssistant4.ForeColor = System.Drawing.Color.White;
			this.checkBoxExternalAssistant4.Image = null;
			this.checkBoxExternalAssistant4.Location = new System.Drawing.Point(111, 17);
			this.checkBoxExternalAssistant4.Margin = new System.Windows.Forms.Padding(0);
			this.checkBoxExternalAssistant4.MinimumSize = new System.Drawing.Size(0, 0);
			this.checkBoxExternalAssistant4.Name = "checkBoxExternalAssistant4";
			this.checkBoxExternalAssistant4.Size = new System.Drawing.Size(36, 20);
			this.checkBoxExternalAssistant4.TabIndex = 4;
			this.checkBoxExternalAssistant4.Tag = "4";
			this.checkBoxExternalAssistant4.Text = "4";
			this.checkBoxExternalAssistant4.UseVisualStyleBackColor = false;
			this.checkBoxExternalAssistant4.CheckedChanged += new System.EventHandler(this.OnExternalAssistantCheckedChanged);
			// 
			// checkBoxExternalAssistant3
			// 
			this.checkBoxExternalAssistant3.Appearance = System.Windows.Forms.Appearance.Normal;
			this.checkBoxExternalAssistant3.AutoSize = true;
			this.checkBoxExternalAssistant3.ForeColor = System.Drawing.Color.White;
			this.checkBoxExternalAssistant3.Image = null;
			this.checkBoxExternalAssistant3.Location = new System.Drawing.Point(75, 17);
			this.checkBoxExternalAssistant3.Margin = new System.Windows.Forms.Padding(0);
			this.checkBoxExternalAssistant3.MinimumSize = new System.Drawing.Size(0, 0);
			this.checkBoxExternalAssistant3.Name = "checkBoxExternalAssistant3";
			this.checkBoxExternalAssistant3.Size = new System.Drawing.Size(36, 20);
			this.checkBoxExternalAssistant3.TabIndex = 3;
			this.checkBoxExternalAssistant3.Tag = "3";
			this.checkBoxExternalAssistant3.Text = "3";
			this.checkBoxExternalAssistant3.UseVisualStyleBackColor = false;
			this.checkBoxExternalAssistant3.CheckedChanged += new System.EventHandler(this.OnExternalAssistantCheckedChanged);
			// 
			// checkBoxExternalAssistant2
			// 
			this.checkBoxExternalAssistant2.Appearance = System.Windows.Forms.Appearance.Normal;
			this.checkBoxExternalAssistant2.AutoSize = true;
			this.checkBoxExternalAssistant2.ForeColor = System.Drawing.Color.White;
			this.checkBoxExternalAssistant2.Image = null;
			this.checkBoxExternalAssistant2.Location = new System.Drawing.Point(39, 17);
			this.checkBoxExternalAssistant2.Margin = new System.Windows.Forms.Padding(0);
			this.checkBoxExternalAssistant2.MinimumSize = new System.Drawing.Size(0, 0);
			this.checkBoxExternalAssistant2.Name = "checkBoxExternalAssistant2";
			this.checkBoxExternalAssistant2.Size = new System.Drawing.Size(36, 20);
			this.checkBoxExternalAssistant2.TabIndex = 2;
			this.checkBoxExternalAssistant2.Tag = "2";
			this.checkBoxExternalAssistant2.Text = "2";
			this.checkBoxExternalAssistant2.UseVisualStyleBackColor = false;
			this.checkBoxExternalAssistant2.CheckedChanged += new System.EventHandler(this.OnExternalAssistantCheckedChanged);
			// 
			// checkBoxExternalAssistant1
			// 
			this.checkBoxExternalAssistant1.Appearance = System.Windows.Forms.Appearance.Normal;
			this.checkBoxExternalAssistant1.AutoSize = true;
			this.checkBoxExternalAssistant1.ForeColor = System.Drawing.Color.White;
			this.checkBoxExternalAssistant1.Image = null;
			this.checkBoxExternalAssistant1.Location = new System.Drawing.Point(3, 17);
			this.checkBoxExternalAssistant1.Margin = new System.Windows.Forms.Padding(0);
			this.checkBoxExternalAssistant1.MinimumSize = new System.Drawing.Size(0, 0);
			this.checkBoxExternalAssistant1.Name = "checkBoxExternalAssistant1";
			this.checkBoxExternalAssistant1.Size = new System.Drawing.Size(36, 20);
			this.checkBoxExternalAssistant1.TabIndex = 1;
			this.checkBoxExternalAssistant1.Tag = "1";
			this.checkBoxExternalAssistant1.Text = "1";
			this.checkBoxExternalAssistant1.UseVisualStyleBackColor = false;
			this.checkBoxExternalAssistant1.CheckedChanged += new System.EventHandler(this.OnExternalAssistantCheckedChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(3, 0);
			this.label6.Name = "label6";
			this.label6.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.label6.Size = new System.Drawing.Size(127, 14);
			this.label6.TabIndex = 0;
			this.label6.Text = "Assistant External inputs";
			// 
			// panelExternal
			// 
			this.panelExternal.AutoSize = true;
			this.panelExternal.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelExternal.Controls.Add(this.checkBoxExternal5);
			this.panelExternal.Controls.Add(this.checkBoxExternal4);
			this.panelExternal.Controls.Add(this.checkBoxExternal3);
			this.panelExternal.Controls.Add(this.checkBoxExternal2);
			this.panelExternal.Controls.Add(this.checkBoxExternal1);
			this.panelExternal.Controls.Add(this.label5);
			this.panelExternal.Location = new System.Drawing.Point(3, 143);
			this.panelExternal.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.panelExternal.Name = "panelExternal";
			this.panelExternal.Size = new System.Drawing.Size(183, 37);
			this.panelExternal.TabIndex = 1;
			// 
			// checkBoxExternal5
			// 
			this.checkBoxExternal5.Appearance = System.Windows.Forms.Appearance.Normal;
			this.checkBoxExternal5.AutoSize = true;
			this.checkBoxExternal5.ForeColor = System.Drawing.Color.White;
			this.checkBoxExternal5.Image = null;
			this.checkBoxExternal5.Location = new System.Drawing.Point(147, 17);
			this.checkBoxExternal5.Margin = new System.Windows.Forms.Padding(0);
			this.checkBoxExternal5.MinimumSize = new System.Drawing.Size(0, 0);
			this.checkBoxExternal5.Name = "checkBoxExternal5";
			this.checkBoxExternal5.Size = new System.Drawing.Size(36, 20);
			this.checkBoxExternal5.TabIndex = 5;
			this.checkBoxExternal5.Tag = "5";
			this.checkBoxExternal5.Text = "5";
			this.checkBoxExternal5.UseVisualStyleBackColor = false;
			this.checkBoxExternal5.CheckedChanged += new System.EventHandler(this.OnExternalCheckedChanged);
			// 
			// checkBoxExternal4
			// 
			this.checkBoxExternal4.Appearance = System.Windows.Forms.Appearance.Normal;
			this.checkBoxExternal4.AutoSize = true;
			this.checkBoxExternal4.ForeColor = System.Drawing.Color.White;
			this.checkBoxExternal4.Image = null;
			this.checkBoxExternal4.Location = new System.Drawing.Point(111, 17);
			this.checkBoxExternal4.Margin = new System.Windows.Forms.Padding(0);
			this.checkBoxExternal4.MinimumSize = new System.Drawing.Size(0, 0);
			this.checkBoxExternal4.Name = "checkBoxExternal4";
			this.checkBoxExternal4.Size = new System.Drawing.Size(36, 20);
			this.checkBoxExternal4.TabIndex = 4;
			this.checkBoxExternal4.Tag = "4";
			this.checkBoxExternal4.Text = "4";
			this.checkBoxExternal4.UseVisualStyleBackColor = false;
			this.checkBoxExternal4.CheckedChanged += new System.EventHandler(this.OnExternalCheckedChanged);
			// 
			// checkBoxExternal3
			// 
			this.checkBoxExternal3.Appearance = System.Windows.Forms.Appearance.Normal;
			this.checkBoxExternal3.AutoSize = true;
			this.checkBoxExternal3.ForeColor = System.Drawing.Color.White;
			this.checkBoxExternal3.Image = null;
			this.checkBoxExternal3.Location = new System.Drawing.Point(75, 17);
			this.checkBoxExternal3.Margin = new System.Windows.Forms.Padding(0);
			this.checkBoxExternal3.MinimumSize = new System.Drawing.Size(0, 0);
			this.checkBoxExternal3.Name = "checkBoxExternal3";
			this.checkBoxExternal3.Size = new System.Drawing.Size(36, 20);
			this.checkBoxExternal3.TabIndex = 3;
			this.checkBoxExternal3.Tag = "3";
			this.checkBoxExternal3.Text = "3";
			this.checkBoxExternal3.UseVisualStyleBackColor = false;
			this.checkBoxExternal3.CheckedChanged += new System.EventHandler(this.OnExternalCheckedChanged);
			// 
			// checkBoxExternal2
			// 
			this.checkBoxExternal2.Appearance = System.Windows.Forms.Appearance.Normal;
			this.checkBoxExternal2.AutoSize = true;
			this.checkBoxExternal2.ForeColor = System.Drawing.Color.White;
			this.checkBoxExternal2.Image = null;
			this.checkBoxExternal2.Location = new System.Drawing.Point(39, 17);
			this.checkBoxExternal2.Margin = new System.Windows.Forms.Padding(0);
			this.checkBoxExternal2.MinimumSize = new System.Drawing.Size(0, 0);
			this.checkBoxExternal2.Name = "checkBoxExternal2";
			this.checkBoxExternal2.Size = new System.Drawing.Size(36, 20);
			this.checkBoxExternal2.TabIndex = 2;
			this.checkBoxExternal2.Tag = "2";
			this.checkBoxExternal2.Text = "2";
			this.checkBoxExternal2.UseVisualStyleBackColor = false;
			this.checkBoxExternal2.CheckedChanged += new System.EventHandler(this.OnExternalCheckedChanged);
			// 
			// checkBoxExternal1
			// 
			this.checkBoxExternal1.Appearance = System.Windows.Forms.Appearance.Normal;
			this.checkBoxExternal1.AutoSize = true;
			this.checkBoxExternal1.ForeColor = System.Drawing.Color.White;
			this.checkBoxExternal1.Image = null;
			this.checkBoxExternal1.Location = new System.Drawing.Point(3, 17);
			this.checkBoxExternal1.Margin = new System.Windows.Forms.Padding(0);
			this.checkBoxExternal1.MinimumSize = new System.Drawing.Size(0, 0);
			this.checkBoxExternal1.Name = "checkBoxExternal1";
			this.checkBoxExternal1.Size = new System.Drawing.Size(36, 20);
			this.checkBoxExternal1.TabIndex = 1;
			this.checkBoxExternal1.Tag = "1";
			this.checkBoxExternal1.Text = "1";
			this.checkBoxExternal1.UseVisualStyleBackColor = false;
			this.checkBoxExternal1.CheckedChanged += new System.EventHandler(this.OnExternalCheckedChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(3, 0);
			this.label5.Name = "label5";
			this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			this.label5.Size = new System.Drawing.Size(79, 14);
			this.label5.TabIndex = 0;
			this.label5.Text = "External inputs";
			// 
			// panelAssistantVolume
			// 
			this.panelAssistantVolume.AutoSize = true;
			this.panelAssistantVolume.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelAssistantVolume.Controls.Add(this.adjustAssistantMasterVolume);
			this.panelAssistantVolume.Location = new System.Drawing.Point(239, 99);
			this.panelAssistantVolume.Name = "panelAssistantVolume";
			this.panelAssistantVolume.Size = new System.Drawing.Size(230, 41);
			this.panelAssistantVolume.TabIndex = 4;
			// 
			// adjustAssistantMasterVolume
			// 
			this.adjustAssistantMasterVolume.BackColor = System.Drawing.Color.Transparent;
			this.adjustAssistantMasterVolume.LargeStep = 10D;
			this.adjustAssistantMasterVolume.Location = new System.Drawing.Point(3, 3);
			this.adjustAssistantMasterVolume.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.adjustAssistantMasterVolume.Maximum = 100D;
			this.adjustAssistantMasterVolume.MaximumSize = new System.Drawing.Size(50000, 38);
			this.adjustAssistantMasterVolume.Minimum = 0D;
			this.adjustAssistantMasterVolume.MinimumSize = new System.Drawing.Size(0, 38);
			this.adjustAssistantMasterVolume.Name = "adjustAssistantMasterVolume";
			this.adjustAssistantMasterVolume.Size = new System.Drawing.Size(224, 38);
			this.adjustAssistantMasterVolume.StepSize = 1D;
			this.adjustAssistantMasterVolume.TabIndex = 0;
			this.adjustAssistantMasterVolume.Text = "Assistant Master Volume: {0:0} dB";
			this.adjustAssistantMasterVolume.Value = 0D;
			this.adjustAssistantMasterVolume.ValueChanged += new System.EventHandler(this.OnAssistantMasterVolumeChanged);
			// 
			// panelVolume
			// 
			this.panelVolume.AutoSize = true;
			this.panelVolume.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelVolume.Controls.Add(this.adjustMasterVolume);
			this.panelVolume.Location = new System.Drawing.Point(3, 99);
			this.panelVolume.Name = "panelVolume";
			this.panelVolume.Size = new System.Drawing.Size(230, 41);
			this.panelVolume.TabIndex = 3;
			// 
			// adjustMasterVolume
			// 
			this.adjustMasterVolume.BackColor = System.Drawing.Color.Transparent;
			this.adjustMasterVolume.LargeStep = 10D;
			this.adjustMasterVolume.Location = new System.Drawing.Point(0, 3);
			this.adjustMasterVolume.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.adjustMasterVolume.Maximum = 100D;
			this.adjustMasterVolume.MaximumSize = new System.Drawing.Size(50000, 38);
			this.adjustMasterVolume.Minimum = 0D;
			this.adjustMasterVolume.MinimumSize = new System.Drawing.Size(0, 38);
			this.adjustMasterVolume.Name = "adjustMasterVolume";
			this.adjustMasterVolume.Size = new System.Drawing.Size(227, 38);
			this.adjustMasterVolume.StepSize = 1D;
			this.adjustMasterVolume.TabIndex = 0;
			this.adjustMasterVolume.Text = "Master Volume: {0:0} dB";
			this.adjustMasterVolume.Value = 0D;
			this.adjustMasterVolume.ValueChanged += new System.EventHandler(this.OnMasterVolumeChanged);
			// 
			// panelAssistantRouting
			// 
			this.panelAssistantRouting.AutoSize = true;
			this.panelAssistantRouting.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelAssistantRouting.Controls.Add(this.comboBoxAssistantRouting);
			this.panelAssistantRouting.Controls.Add(label3);
			this.panelAssistantRouting.Location = new System.Drawing.Point(239, 51);
			this.panelAssistantRouting.Name = "panelAssistantRouting";
			this.panelAssistantRouting.Size = new System.Drawing.Size(230, 42);
			this.panelAssistantRouting.TabIndex = 1;
			// 
			// comboBoxAssistantRouting
			// 
			this.comboBoxAssistantRouting.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxAssistantRouting.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxAssistantRouting.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.comboBoxAssistantRouting.FormattingEnabled = true;
			this.comboBoxAssistantRouting.IntegralHeight = false;
			this.comboBoxAssistantRouting.Location = new System.Drawing.Point(3, 17);
			this.comboBoxAssistantRouting.Name = "comboBoxAssistantRouting";
			this.comboBoxAssistantRouting.Size = new System.Drawing.Size(224, 22);
			this.comboBoxAssistantRouting.TabIndex = 1;
			this.comboBoxAssistantRouting.SelectedIndexChanged += new System.EventHandler(this.comboBoxAssistantRouting_SelectedIndexChanged);
			// 
			// panelRouting
			// 
			this.panelRouting.AutoSize = true;
			this.panelRouting.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelRouting.Controls.Add(this.comboBoxRouting);
			this.panelRouting.Controls.Add(label2);
			this.panelRouting.Location = new System.Drawing.Point(3, 51);
			this.panelRouting.Name = "panelRouting";
			this.panelRouting.Size = new System.Drawing.Size(230, 42);
			this.panelRouting.TabIndex = 1;
			// 
			// comboBoxRouting
			// 
			this.comboBoxRouting.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxRouting.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxRouting.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.comboBoxRouting.FormattingEnabled = true;
			this.comboBoxRouting.IntegralHeight = false;
			this.comboBoxRouting.Location = new System.Drawing.Point(3, 17);
			this.comboBoxRouting.Name = "comboBoxRouting";
			this.comboBoxRouting.Size = new System.Drawing.Size(224, 22);
			this.comboBoxRouting.TabIndex = 1;
			this.comboBoxRouting.SelectedIndexChanged += new System.EventHandler(this.comboBoxRouting_SelectedIndexChanged);
			// 
			// panelMonitorOutput
			// 
			this.panelMonitorOutput.AutoSize = true;
			this.panelMonitorOutput.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelMonitorOutput.Controls.Add(this.comboBoxMonitorOutput);
			this.panelMonitorOutput.Controls.Add(label1);
			this.panelMonitorOutput.Location = new System.Drawing.Point(3, 3);
			this.panelMonitorOutput.Name = "panelMonitorOutput";
			this.panelMonitorOutput.Size = new System.Drawing.Size(230, 42);
			this.panelMonitorOutput.TabIndex = 0;
			// 
			// comboBoxMonitorOutput
			// 
			this.comboBoxMonitorOutput.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxMonitorOutput.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxMonitorOutput.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.comboBoxMonitorOutput.FormattingEnabled = true;
			this.comboBoxMonitorOutput.IntegralHeight = false;
			this.comboBoxMonitorOutput.Location = new System.Drawing.Point(3, 17);
			this.comboBoxMonitorOutput.Name = "comboBoxMonitorOutput";
			this.comboBoxMonitorOutput.Size = new System.Drawing.Size(224, 22);
			this.comboBoxMonitorOutput.TabIndex = 1;
			this.comboBoxMonitorOutput.SelectedIndexChanged += new System.EventHandler(this.comboBoxMonitorOutput_SelectedIndexChanged);
			// 
			// panelAssistantOutput
			// 
			this.panelAssistantOutput.AutoSize = true;
			this.panelAssistantOutput.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelAssistantOutput.Controls.Add(this.comboBoxAssistantOutput);
			this.panelAssistantOutput.Controls.Add(label4);
			this.panelAssistantOutput.Location = new System.Drawing.Point(239, 3);
			this.panelAssistantOutput.Name = "panelAssistantOutput";
			this.panelAssistantOutput.Size = new System.Drawing.Size(230, 42);
			this.panelAssistantOutput.TabIndex = 0;
			// 
			// comboBoxAssistantOutput
			// 
			this.comboBoxAssistantOutput.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxAssistantOutput.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxAssistantOutput.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.comboBoxAssistantOutput.FormattingEnabled = true;
			this.comboBoxAssistantOutput.IntegralHeight = false;
			this.comboBoxAssistantOutput.Location = new System.Drawing.Point(3, 17);
			this.comboBoxAssistantOutput.Name = "comboBoxAssistantOutput";
			this.comboBoxAssistantOutput.Size = new System.Drawing.Size(224, 22);
			this.comboBoxAssistantOutput.TabIndex = 1;
			this.comboBoxAssistantOutput.SelectedIndexChanged += new System.EventHandler(this.comboBoxAssistantOutput_SelectedIndexChanged);
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(3, 0);
			label4.Name = "label4";
			label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			label4.Size = new System.Drawing.Size(91, 14);
			label4.TabIndex = 0;
			label4.Text = "Assistant Output:";
			// 
			// MonitorOutputTest
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(tableLayoutPanel1);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MinimumSize = new System.Drawing.Size(0, 0);
			this.Name = "MonitorOutputTest";
			this.Size = new System.Drawing.Size(472, 180);
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			this.panelAssistantExternal.ResumeLayout(false);
			this.panelAssistantExternal.PerformLayout();
			this.panelExternal.ResumeLayout(false);
			this.panelExternal.PerformLayout();
			this.panelAssistantVolume.ResumeLayout(false);
			this.panelVolume.ResumeLayout(false);
			this.panelAssistantRouting.ResumeLayout(false);
			this.panelAssistantRouting.PerformLayout();
			this.panelRouting.ResumeLayout(false);
			this.panelRouting.PerformLayout();
			this.panelMonitorOutput.ResumeLayout(false);
			this.panelMonitorOutput.PerformLayout();
			this.panelAssistantOutput.ResumeLayout(false);
			this.panelAssistantOutput.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private Panel panelMonitorOutput;
		private ComboBox comboBoxMonitorOutput;
		private Panel panelAssistantRouting;
		private ComboBox comboBoxAssistantRouting;
		private Panel panelRouting;
		private ComboBox comboBoxRouting;
		private Panel panelVolume;
		private AdjustControl adjustMasterVolume;
		private Panel panelAssistantVolume;
		private AdjustControl adjustAssistantMasterVolume;
		private Panel panelAssistantOutput;
		private ComboBox comboBoxAssistantOutput;
		private Panel panelExternal;
		private CheckBox checkBoxExternal5;
		private CheckBox checkBoxExternal4;
		private CheckBox checkBoxExternal3;
		private CheckBox checkBoxExternal2;
		private CheckBox checkBoxExternal1;
		private Label label5;
		private Panel panelAssistantExternal;
		private CheckBox checkBoxExternalAssistant5;
		private CheckBox checkBoxExternalAssistant4;
		private CheckBox checkBoxExternalAssistant3;
		private CheckBox checkBoxExternalAssistant2;
		private CheckBox checkBoxExternalAssistant1;
		private Label label6;
	}
}
