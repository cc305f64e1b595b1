namespace ZALNERO.DPOAE.DPSettingsUI
{
  partial class AdvancedFeaturesControl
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
      if( disposing && ( components != null ) )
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedFeaturesControl));
      this.sliderRatio = new ZenveNo.UI.Slider();
      this.labelRatio = new ZenveNo.UI.Label();
      this.labelRatioValue = new ZenveNo.UI.Label();
      this.labelRelation = new ZenveNo.UI.Label();
      this.labelRelationValue = new ZenveNo.UI.Label();
      this.sliderRelation = new ZenveNo.UI.Slider();
      this.labelTolerance = new ZenveNo.UI.Label();
      this.numericUpDownTolerance = new System.Windows.Forms.NumericUpDown();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.label1 = new ZenveNo.UI.Label();
      this.checkBoxAmbientPressure = new ZenveNo.UI.CheckBox();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTolerance)).BeginInit();
      this.SuspendLayout();
      // 
      // sliderRatio
      // 
      this.sliderRatio.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.sliderRatio, "sliderRatio");
      this.sliderRatio.ForeColor = System.Drawing.Color.White;
      this.sliderRatio.Maximum = 136;
      this.sliderRatio.Minimum = 110;
      this.sliderRatio.Name = "sliderRatio";
      this.sliderRatio.TabStop = true;
      this.sliderRatio.Value = 122;
      this.sliderRatio.ValueChanged += new System.EventHandler(this.sliderRatio_ValueChanged);
      // 
      // labelRatio
      // 
      resources.ApplyResources(this.labelRatio, "labelRatio");
      this.labelRatio.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.labelRatio.BorderWidth = 1F;
      this.labelRatio.Name = "labelRatio";
      this.labelRatio.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // labelRatioValue
      // 
      resources.ApplyResources(this.labelRatioValue, "labelRatioValue");
      this.labelRatioValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.labelRatioValue.BorderWidth = 1F;
      this.labelRatioValue.Name = "labelRatioValue";
      this.labelRatioValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // labelRelation
      // 
      resources.ApplyResources(this.labelRelation, "labelRelation");
      this.labelRelation.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.labelRelation.BorderWidth = 1F;
      this.labelRelation.Name = "labelRelation";
      this.labelRelation.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // labelRelationValue
      // 
      resources.ApplyResources(this.labelRelationValue, "labelRelationValue");
      this.labelRelationValue.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.labelRelationValue.BorderWidth = 1F;
      this.labelRelationValue.Name = "labelRelationValue";
      this.labelRelationValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // sliderRelation
      // 
      this.sliderRelation.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.sliderRelation, "sliderRelation");
      this.sliderRelation.ForeColor = System.Drawing.Color.White;
      this.sliderRelation.Maximum = 20;
      this.sliderRelation.Name = "sliderRelation";
      this.sliderRelation.TabStop = true;
      this.sliderRelation.Value = 10;
      this.sliderRelation.ValueChanged += new System.EventHandler(this.sliderRelation_ValueChanged);
      // 
      // labelTolerance
      // 
      resources.ApplyResources(this.labelTolerance, "labelTolerance");
      this.labelTolerance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.labelTolerance.BorderWidth = 1F;
      this.labelTolerance.Name = "labelTolerance";
      this.labelTolerance.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // numericUpDownTolerance
      // 
      resources.ApplyResources(this.numericUpDownTolerance, "numericUpDownTolerance");
      this.numericUpDownTolerance.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
      this.numericUpDownTolerance.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericUpDownTolerance.Name = "numericUpDownTolerance";
      this.numericUpDownTolerance.ReadOnly = true;
      this.toolTip1.SetToolTip(this.numericUpDownTolerance, resources.GetString("numericUpDownTolerance.ToolTip"));
      this.numericUpDownTolerance.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
      this.numericUpDownTolerance.ValueChanged += new System.EventHandler(this.numericUpDownTolerance_ValueChanged);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.label1.BorderWidth = 1F;
      this.label1.Name = "label1";
      this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // checkBoxAmbientPressure
      // 
      resources.ApplyResources(this.checkBoxAmbientPressure, "checkBoxAmbientPressure");
      this.checkBoxAmbientPressure.Checked = true;
      this.checkBoxAmbientPressure.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxAmbientPressure.ForeColor = System.Drawing.Color.White;
      this.checkBoxAmbientPressure.Name = "checkBoxAmbientPressure";
      this.checkBoxAmbientPressure.UseVisualStyleBackColor = false;
      this.checkBoxAmbientPressure.CheckedChanged += new System.EventHandler(this.checkBoxAmbientPressure_CheckedChanged);
      // 
      // AdvancedFeaturesControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.DarkRed;
      this.Controls.Add(this.checkBoxAmbientPressure);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.numericUpDownTolerance);
      this.Controls.Add(this.labelTolerance);
      this.Controls.Add(this.sliderRatio);
      this.Controls.Add(this.labelRatio);
      this.Controls.Add(this.labelRatioValue);
      this.Controls.Add(this.labelRelation);
      this.Controls.Add(this.labelRelationValue);
      this.Controls.Add(this.sliderRelation);
      this.DoubleBuffered = true;
      this.Name = "AdvancedFeaturesControl";
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTolerance)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private ZenveNo.UI.Slider sliderRatio;
    private ZenveNo.UI.Label labelRatio;
    private ZenveNo.UI.Label labelRatioValue;
    private ZenveNo.UI.Label labelRelation;
    private ZenveNo.UI.Label labelRelationValue;
    private ZenveNo.UI.Slider sliderRelation;
    private ZenveNo.UI.Label labelTolerance;
    private System.Windows.Forms.NumericUpDown numericUpDownTolerance;
    private System.Windows.Forms.ToolTip toolTip1;
    private ZenveNo.UI.Label label1;
    private ZenveNo.UI.CheckBox checkBoxAmbientPressure;
  }
}
