namespace ZALNERO.DPOAE.DPSettingsUI
{
  partial class AutoLevels
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoLevels));
      this.labelStartLevel = new ZenveNo.UI.Label();
      this.textBoxStartLevel = new ZenveNo.UI.TextBox();
      this.labelStopLevel = new ZenveNo.UI.Label();
      this.textBoxStopLevel = new ZenveNo.UI.TextBox();
      this.buttonGenerate = new ZenveNo.UI.Button();
      this.labelLevels = new ZenveNo.UI.Label();
      this.numericUpDownLevels = new System.Windows.Forms.NumericUpDown();
      this.toolTip1 = new ZenveNo.UI.ToolTip();
      this.buttonCancel = new ZenveNo.UI.Button();
      this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevels)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
      this.SuspendLayout();
      // 
      // labelStartLevel
      // 
      resources.ApplyResources(this.labelStartLevel, "labelStartLevel");
      this.labelStartLevel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.labelStartLevel.BorderWidth = 1F;
      this.labelStartLevel.Name = "labelStartLevel";
      this.labelStartLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      this.toolTip1.SetToolTip(this.labelStartLevel, resources.GetString("labelStartLevel.ToolTip"));
      // 
      // textBoxStartLevel
      // 
      resources.ApplyResources(this.textBoxStartLevel, "textBoxStartLevel");
      this.textBoxStartLevel.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
      this.textBoxStartLevel.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
      this.textBoxStartLevel.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
      this.textBoxStartLevel.ForeColor = System.Drawing.SystemColors.WindowText;
      this.textBoxStartLevel.Name = "textBoxStartLevel";
      this.textBoxStartLevel.TextBackColor = System.Drawing.SystemColors.Window;
      this.textBoxStartLevel.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Validating);
      // 
      // labelStopLevel
      // 
      resources.ApplyResources(this.labelStopLevel, "labelStopLevel");
      this.labelStopLevel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.labelStopLevel.BorderWidth = 1F;
      this.labelStopLevel.Name = "labelStopLevel";
      this.labelStopLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      this.toolTip1.SetToolTip(this.labelStopLevel, resources.GetString("labelStopLevel.ToolTip"));
      // 
      // textBoxStopLevel
      // 
      resources.ApplyResources(this.textBoxStopLevel, "textBoxStopLevel");
      this.textBoxStopLevel.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
      this.textBoxStopLevel.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
      this.textBoxStopLevel.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
      this.textBoxStopLevel.ForeColor = System.Drawing.SystemColors.WindowText;
      this.textBoxStopLevel.Name = "textBoxStopLevel";
      this.textBoxStopLevel.TextBackColor = System.Drawing.SystemColors.Window;
      this.textBoxStopLevel.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Validating);
      // 
      // buttonGenerate
      // 
      this.buttonGenerate.ImageTransparentColor = System.Drawing.Color.Empty;
      resources.ApplyResources(this.buttonGenerate, "buttonGenerate");
      this.buttonGenerate.Name = "buttonGenerate";
      this.buttonGenerate.Click += new System.EventHandler(this.buttonGenerate_Click);
      // 
      // labelLevels
      // 
      resources.ApplyResources(this.labelLevels, "labelLevels");
      this.labelLevels.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.labelLevels.BorderWidth = 1F;
      this.labelLevels.Name = "labelLevels";
      this.labelLevels.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // numericUpDownLevels
      // 
      resources.ApplyResources(this.numericUpDownLevels, "numericUpDownLevels");
      this.numericUpDownLevels.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
      this.numericUpDownLevels.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
      this.numericUpDownLevels.Name = "numericUpDownLevels";
      this.numericUpDownLevels.ReadOnly = true;
      this.numericUpDownLevels.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
      // 
      // toolTip1
      // 
      this.toolTip1.BackColor = System.Drawing.Color.Transparent;
      this.toolTip1.OwnerDraw = true;
      // 
      // buttonCancel
      // 
      this.buttonCancel.CausesValidation = false;
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.Name = "buttonCancel";
      // 
      // errorProvider1
      // 
      this.errorProvider1.ContainerControl = this;
      // 
      // AutoLevels
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.numericUpDownLevels);
      this.Controls.Add(this.labelLevels);
      this.Controls.Add(this.buttonGenerate);
      this.Controls.Add(this.textBoxStopLevel);
      this.Controls.Add(this.labelStopLevel);
      this.Controls.Add(this.textBoxStartLevel);
      this.Controls.Add(this.labelStartLevel);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AutoLevels";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevels)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
    private ZenveNo.UI.Label labelStartLevel;
    private ZenveNo.UI.TextBox textBoxStartLevel;
    private ZenveNo.UI.Label labelStopLevel;
    private ZenveNo.UI.TextBox textBoxStopLevel;
    private ZenveNo.UI.Button buttonGenerate;
    private ZenveNo.UI.Label labelLevels;
    private System.Windows.Forms.NumericUpDown numericUpDownLevels;
    private ZenveNo.UI.ToolTip toolTip1;
    private ZenveNo.UI.Button buttonCancel;
    private System.Windows.Forms.ErrorProvider errorProvider1;
  }
}
