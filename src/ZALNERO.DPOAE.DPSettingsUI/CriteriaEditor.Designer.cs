namespace ZALNERO.DPOAE.DPSettingsUI
{
    partial class CriteriaEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CriteriaEditor));
            this.btnCancel = new ZenveNo.UI.Button();
            this.btnSave = new ZenveNo.UI.Button();
            this.label1DPStability = new ZenveNo.UI.Label();
            this.label1MinLevel = new ZenveNo.UI.Label();
            this.labelSignalNoise = new ZenveNo.UI.Label();
            this.groupBox1 = new ZenveNo.UI.GroupBox();
            this.numericUpDownStability = new System.Windows.Forms.NumericUpDown();
            this.checkBoxMandatory = new ZenveNo.UI.CheckBox();
            this.numericUpDownResidualNoise = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownSignalNoiseRatio = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownMinimumLevel = new System.Windows.Forms.NumericUpDown();
            this.labelResidualNoise = new ZenveNo.UI.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStability)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownResidualNoise)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSignalNoiseRatio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinimumLevel)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label1DPStability
            // 
            resources.ApplyResources(this.label1DPStability, "label1DPStability");
            this.label1DPStability.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label1DPStability.BorderWidth = 1F;
            this.label1DPStability.Name = "label1DPStability";
            this.label1DPStability.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1MinLevel
            // 
            resources.ApplyResources(this.label1MinLevel, "label1MinLevel");
            this.label1MinLevel.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.label1MinLevel.BorderWidth = 1F;
            this.label1MinLevel.Name = "label1MinLevel";
            this.label1MinLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSignalNoise
            // 
            resources.ApplyResources(this.labelSignalNoise, "labelSignalNoise");
            this.labelSignalNoise.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelSignalNoise.BorderWidth = 1F;
            this.labelSignalNoise.Name = "labelSignalNoise";
            this.labelSignalNoise.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.numericUpDownStability);
            this.groupBox1.Controls.Add(this.checkBoxMandatory);
            this.groupBox1.Controls.Add(this.numericUpDownResidualNoise);
            this.groupBox1.Controls.Add(this.numericUpDownSignalNoiseRatio);
            this.groupBox1.Controls.Add(this.numericUpDownMinimumLevel);
            this.groupBox1.Controls.Add(this.labelResidualNoise);
            this.groupBox1.Controls.Add(this.labelSignalNoise);
            this.groupBox1.Controls.Add(this.label1MinLevel);
            this.groupBox1.Controls.Add(this.label1DPStability);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // numericUpDownStability
            // 
            this.numericUpDownStability.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            resources.ApplyResources(this.numericUpDownStability, "numericUpDownStability");
            this.numericUpDownStability.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.numericUpDownStability.Name = "numericUpDownStability";
            this.numericUpDownStability.ReadOnly = true;
            this.numericUpDownStability.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDownStability.Validated += new System.EventHandler(this.controls_Validated);
            // 
            // checkBoxMandatory
            // 
            resources.ApplyResources(this.checkBoxMandatory, "checkBoxMandatory");
            this.checkBoxMandatory.Checked = true;
            this.checkBoxMandatory.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxMandatory.ForeColor = System.Drawing.Color.White;
            this.checkBoxMandatory.Name = "checkBoxMandatory";
            this.checkBoxMandatory.UseVisualStyleBackColor = true;
            this.checkBoxMandatory.Validated += new System.EventHandler(this.controls_Validated);
            // 
            // numericUpDownResidualNoise
            // 
            resources.ApplyResources(this.numericUpDownResidualNoise, "numericUpDownResidualNoise");
            this.numericUpDownResidualNoise.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownResidualNoise.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.numericUpDownResidualNoise.Name = "numericUpDownResidualNoise";
            this.numericUpDownResidualNoise.ReadOnly = true;
            this.numericUpDownResidualNoise.Value = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.numericUpDownResidualNoise.Validated += new System.EventHandler(this.controls_Validated);
            // 
            // numericUpDownSignalNoiseRatio
            // 
            resources.ApplyResources(this.numericUpDownSignalNoiseRatio, "numericUpDownSignalNoiseRatio");
            this.numericUpDownSignalNoiseRatio.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericUpDownSignalNoiseRatio.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownSignalNoiseRatio.Name = "numericUpDownSignalNoiseRatio";
            this.numericUpDownSignalNoiseRatio.ReadOnly = true;
            this.numericUpDownSignalNoiseRatio.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownSignalNoiseRatio.Validated += new System.EventHandler(this.controls_Validated);
            // 
            // numericUpDownMinimumLevel
            // 
            resources.ApplyResources(this.numericUpDownMinimumLevel, "numericUpDownMinimumLevel");
            this.numericUpDownMinimumLevel.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.numericUpDownMinimumLevel.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.numericUpDownMinimumLevel.Name = "numericUpDownMinimumLevel";
            this.numericUpDownMinimumLevel.ReadOnly = true;
            this.numericUpDownMinimumLevel.Value = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.numericUpDownMinimumLevel.Validated += new System.EventHandler(this.controls_Validated);
            // 
            // labelResidualNoise
            // 
            resources.ApplyResources(this.labelResidualNoise, "labelResidualNoise");
            this.labelResidualNoise.BorderColor = System.Drawing.Color.FromArgb(60, 0, 0, 0);
            this.labelResidualNoise.BorderWidth = 1F;
            this.labelResidualNoise.Name = "labelResidualNoise";
            this.labelResidualNoise.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // CriteriaEditor
            // 
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CriteriaEditor";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStability)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownResidualNoise)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSignalNoiseRatio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMinimumLevel)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private ZenveNo.UI.Button btnCancel;
        private ZenveNo.UI.Button btnSave;
        private ZenveNo.UI.Label label1DPStability;
        private ZenveNo.UI.Label label1MinLevel;
        private ZenveNo.UI.Label labelSignalNoise;
        private ZenveNo.UI.GroupBox groupBox1;
        private ZenveNo.UI.Label labelResidualNoise;
        private System.Windows.Forms.NumericUpDown numericUpDownSignalNoiseRatio;
        private System.Windows.Forms.NumericUpDown numericUpDownMinimumLevel;
        private ZenveNo.UI.CheckBox checkBoxMandatory;
        private System.Windows.Forms.NumericUpDown numericUpDownResidualNoise;
        private System.Windows.Forms.NumericUpDown numericUpDownStability;
    }
}
