namespace ZALNERO.IMP.ImpTestUIPrint.UI
{
	partial class ZoomSelector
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZoomSelector));
			this.radioButtonNone = new ZenveNo.UI.RadioButton();
			this.radioButtonAuto = new ZenveNo.UI.RadioButton();
			this.radioButtonScreen = new ZenveNo.UI.RadioButton();
			this.radioButtonFixed = new ZenveNo.UI.RadioButton();
			this.comboBoxZoomFactor = new ZenveNo.UI.ComboBox();
			this.buttonOk = new ZenveNo.UI.Button();
			this.buttonCancel = new ZenveNo.UI.Button();
			this.SuspendLayout();
			// 
			// radioButtonNone
			// 
			resources.ApplyResources(this.radioButtonNone, "radioButtonNone");
			this.radioButtonNone.Checked = true;
			this.radioButtonNone.ForeColor = System.Drawing.Color.White;
			this.radioButtonNone.Name = "radioButtonNone";
			this.radioButtonNone.TabStop = true;
			this.radioButtonNone.UseVisualStyleBackColor = true;
			this.radioButtonNone.CheckedChanged += new System.EventHandler(this.radioButtonNone_CheckedChanged);
			// 
			// radioButtonAuto
			// 
			resources.ApplyResources(this.radioButtonAuto, "radioButtonAuto");
			this.radioButtonAuto.ForeColor = System.Drawing.Color.White;
			this.radioButtonAuto.Name = "radioButtonAuto";
			this.radioButtonAuto.UseVisualStyleBackColor = true;
			this.radioButtonAuto.CheckedChanged += new System.EventHandler(this.radioButtonAuto_CheckedChanged);
			// 
			// radioButtonScreen
			// 
			resources.ApplyResources(this.radioButtonScreen, "radioButtonScreen");
			this.radioButtonScreen.ForeColor = System.Drawing.Color.White;
			this.radioButtonScreen.Name = "radioButtonScreen";
			this.radioButtonScreen.UseVisualStyleBackColor = true;
			this.radioButtonScreen.CheckedChanged += new System.EventHandler(this.radioButtonScreen_CheckedChanged);
			// 
			// radioButtonFixed
			// 
			resources.ApplyResources(this.radioButtonFixed, "radioButtonFixed");
			this.radioButtonFixed.ForeColor = System.Drawing.Color.White;
			this.radioButtonFixed.Name = "radioButtonFixed";
			this.radioButtonFixed.UseVisualStyleBackColor = true;
			this.radioButtonFixed.CheckedChanged += new System.EventHandler(this.radioButtonFixed_CheckedChanged);
			// 
			// comboBoxZoomFactor
			// 
			this.comboBoxZoomFactor.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxZoomFactor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			resources.ApplyResources(this.comboBoxZoomFactor, "comboBoxZoomFactor");
			this.comboBoxZoomFactor.FormattingEnabled = true;
			this.comboBoxZoomFactor.Name = "comboBoxZoomFactor";
			this.comboBoxZoomFactor.SelectedIndexChanged += new System.EventHandler(this.comboBoxZoomFactor_SelectedIndexChanged);
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.ImageTransparentColor = System.Drawing.Color.Empty;
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.Name = "buttonOk";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			// 
			// ZoomSelector
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.comboBoxZoomFactor);
			this.Controls.Add(this.radioButtonFixed);
			this.Controls.Add(this.radioButtonScreen);
			this.Controls.Add(this.radioButtonAuto);
			this.Controls.Add(this.radioButtonNone);
			this.Name = "ZoomSelector";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private ZenveNo.UI.RadioButton radioButtonNone;
		private ZenveNo.UI.RadioButton radioButtonAuto;
		private ZenveNo.UI.RadioButton radioButtonScreen;
		private ZenveNo.UI.RadioButton radioButtonFixed;
		private ZenveNo.UI.ComboBox comboBoxZoomFactor;
		private ZenveNo.UI.Button buttonOk;
		private ZenveNo.UI.Button buttonCancel;
	}
}
