namespace ZALNERO.DPOAE.DPSettingsUI
{
  partial class AutoFrequencies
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoFrequencies));
      this.labelStartFrequency = new ZenveNo.UI.Label();
      this.textBoxStartFrequency = new ZenveNo.UI.TextBox();
      this.labelStopFrequency = new ZenveNo.UI.Label();
      this.textBoxStopFrequency = new ZenveNo.UI.TextBox();
      this.buttonGenerate = new ZenveNo.UI.Button();
      this.checkBoxLogarithmic = new ZenveNo.UI.CheckBox();
      this.labelFrequencies = new ZenveNo.UI.Label();
      this.numericUpDownFrequencies = new System.Windows.Forms.NumericUpDown();
      this.toolTip1 = new ZenveNo.UI.ToolTip();
      this.buttonCancel = new ZenveNo.UI.Button();
      this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrequencies)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
      this.SuspendLayout();
      // 
      // labelStartFrequency
      // 
      resources.ApplyResources(this.labelStartFrequency, "labelStartFrequency");
      this.labelStartFrequency.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.labelStartFrequency.BorderWidth = 1F;
      this.labelStartFrequency.Name = "labelStartFrequency";
      this.labelStartFrequency.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      this.toolTip1.SetToolTip(this.labelStartFrequency, resources.GetString("labelStartFrequency.ToolTip"));
      // 
      // textBoxStartFrequency
      // 
      resources.ApplyResources(this.textBoxStartFrequency, "textBoxStartFrequency");
      this.textBoxStartFrequency.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
      this.textBoxStartFrequency.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
      this.textBoxStartFrequency.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
      this.textBoxStartFrequency.ForeColor = System.Drawing.SystemColors.WindowText;
      this.textBoxStartFrequency.Name = "textBoxStartFrequency";
      this.textBoxStartFrequency.TextBackColor = System.Drawing.SystemColors.Window;
      this.textBoxStartFrequency.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Validating);
      // 
      // labelStopFrequency
      // 
      resources.ApplyResources(this.labelStopFrequency, "labelStopFrequency");
      this.labelStopFrequency.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.labelStopFrequency.BorderWidth = 1F;
      this.labelStopFrequency.Name = "labelStopFrequency";
      this.labelStopFrequency.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      this.toolTip1.SetToolTip(this.labelStopFrequency, resources.GetString("labelStopFrequency.ToolTip"));
      // 
      // textBoxStopFrequency
      // 
      resources.ApplyResources(this.textBoxStopFrequency, "textBoxStopFrequency");
      this.textBoxStopFrequency.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
      this.textBoxStopFrequency.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
      this.textBoxStopFrequency.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
      this.textBoxStopFrequency.ForeColor = System.Drawing.SystemColors.WindowText;
      this.textBoxStopFrequency.Name = "textBoxStopFrequency";
      this.textBoxStopFrequency.TextBackColor = System.Drawing.SystemColors.Window;
      this.textBoxStopFrequency.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_Validating);
      // 
      // buttonGenerate
      // 
      this.buttonGenerate.ImageTransparentColor = System.Drawing.Color.Empty;
      resources.ApplyResources(this.buttonGenerate, "buttonGenerate");
      this.buttonGenerate.Name = "buttonGenerate";
      this.buttonGenerate.Click += new System.EventHandler(this.buttonGenerate_Click);
      // 
      // checkBoxLogarithmic
      // 
      resources.ApplyResources(this.checkBoxLogarithmic, "checkBoxLogarithmic");
      this.checkBoxLogarithmic.Checked = true;
      this.checkBoxLogarithmic.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxLogarithmic.ForeColor = System.Drawing.Color.White;
      this.checkBoxLogarithmic.Name = "checkBoxLogarithmic";
      this.checkBoxLogarithmic.UseVisualStyleBackColor = true;
      // 
      // labelFrequencies
      // 
      resources.ApplyResources(this.labelFrequencies, "labelFrequencies");
      this.labelFrequencies.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.labelFrequencies.BorderWidth = 1F;
      this.labelFrequencies.Name = "labelFrequencies";
      this.labelFrequencies.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // numericUpDownFrequencies
      // 
      resources.ApplyResources(this.numericUpDownFrequencies, "numericUpDownFrequencies");
      this.numericUpDownFrequencies.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
      this.numericUpDownFrequencies.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
      this.numericUpDownFrequencies.Name = "numericUpDownFrequencies";
      this.numericUpDownFrequencies.ReadOnly = true;
      this.numericUpDownFrequencies.Value = new decimal(new int[] {
            3,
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
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.Name = "buttonCancel";
      // 
      // errorProvider1
      // 
      this.errorProvider1.ContainerControl = this;
      // 
      // AutoFrequencies
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.numericUpDownFrequencies);
      this.Controls.Add(this.labelFrequencies);
      this.Controls.Add(this.checkBoxLogarithmic);
      this.Controls.Add(this.buttonGenerate);
      this.Controls.Add(this.textBoxStopFrequency);
      this.Controls.Add(this.labelStopFrequency);
      this.Controls.Add(this.textBoxStartFrequency);
      this.Controls.Add(this.labelStartFrequency);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AutoFrequencies";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrequencies)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
    private ZenveNo.UI.Label labelStartFrequency;
    private ZenveNo.UI.TextBox textBoxStartFrequency;
    private ZenveNo.UI.Label labelStopFrequency;
    private ZenveNo.UI.TextBox textBoxStopFrequency;
    private ZenveNo.UI.Button buttonGenerate;
    private ZenveNo.UI.CheckBox checkBoxLogarithmic;
    private ZenveNo.UI.Label labelFrequencies;
    private System.Windows.Forms.NumericUpDown numericUpDownFrequencies;
    private ZenveNo.UI.ToolTip toolTip1;
    private ZenveNo.UI.Button buttonCancel;
    private System.Windows.Forms.ErrorProvider errorProvider1;
  }
}
