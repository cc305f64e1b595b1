/*
 * Lets the user choose which HITPrintTable flags are set, one check box per flag, and returns the
 * choice as one combined value. The checkBoxes map is the only link between flags and controls.
 * The constructor fills it right after InitializeComponent creates the boxes. Assigning Columns
 * walks the map to tick boxes, and the OK handler walks it to rebuild the value. Cancel closes
 * through buttonCancel's DialogResult and never touches the field, so Columns still holds what it
 * held before the dialog opened.
 */
using HITCommon = ZALNERO.HIT.HITCommon;
using System;

namespace ZALNERO.HIT.HITTestUIPrint.UI
{
	/// <summary>
	/// Dialog that maps each HITPrintTable flag to one check box and returns the ticked flags as a
	/// single combined value in Columns.
	/// </summary>
	public class ColumnSelector : ZenveNo.UI.GradientForm
	{
        /// <summary>
        /// Both SetTable and the OK handler iterate this map. A box missing from it is neither
        /// ticked from Columns nor read back on OK, and a flag missing from it is dropped on OK.
        /// </summary>
        private System.Collections.Generic.Dictionary<HITCommon.HITPrintTable, ZenveNo.UI.CheckBox> checkBoxes = 
            new System.Collections.Generic.Dictionary<HITCommon.HITPrintTable, ZenveNo.UI.CheckBox>();

        /// <summary>
        /// Combined flag bits. This holds ~0 from the constructor until Columns is assigned or OK
        /// is pressed.
        /// </summary>
        private HITCommon.HITPrintTable columns;

        /// <summary>
        /// Cancel leaves this value as it was. Only OK rebuilds it from the boxes.
        /// </summary>
        public HITCommon.HITPrintTable Columns
        {
            set
            {
                // The field is stored before SetTable, because SetTable reads it to tick the
                // boxes.
                columns = value;
                // Boxes whose flag bit is clear are unticked here, not left as they were, so every
                // mapped box reflects the new value.
                SetTable();
            }

            // Returns the stored bits without reading the boxes, so ticking boxes has no effect on
            // this value until OK is pressed.
            get
            {
                return columns;
            }
        }

        public ColumnSelector() 
        {
            InitializeComponent();

            // ~0 sets every bit, including bits no check box maps. The field is set directly, so
            // the boxes keep their designer state until Columns is assigned.
            this.columns = ~(HITCommon.HITPrintTable)0;

            // Must follow InitializeComponent, which creates the boxes. Add throws on a repeated
            // key, so each flag can map to only one box.
            checkBoxes.Add(HITCommon.HITPrintTable.LowStimulus, checkBoxLowStimulus);
            checkBoxes.Add(HITCommon.HITPrintTable.HighStimulus, checkBoxHighStimulus);
            checkBoxes.Add(HITCommon.HITPrintTable.StimulusType, checkBoxStimulusType);
            checkBoxes.Add(HITCommon.HITPrintTable.Frequency, checkBoxFrequency);
            checkBoxes.Add(HITCommon.HITPrintTable.SweepSpeed, checkBoxSweepSpeed);
            checkBoxes.Add(HITCommon.HITPrintTable.CouplerType, checkBoxCouplerType);
            checkBoxes.Add(HITCommon.HITPrintTable.AttackTime, checkBoxAttackTime);
            checkBoxes.Add(HITCommon.HITPrintTable.RecoveryTime, checkBoxRecoveryTime);
            checkBoxes.Add(HITCommon.HITPrintTable.Battery, checkBoxBattery);
            checkBoxes.Add(HITCommon.HITPrintTable.InputLevel, checkBoxInputLevel);
            checkBoxes.Add(HITCommon.HITPrintTable.RefFrequency, checkBoxRefFrequency);
            checkBoxes.Add(HITCommon.HITPrintTable.RefCurrent, checkBoxRefCurrent);
            checkBoxes.Add(HITCommon.HITPrintTable.MaxDifferenceLevel, checkBoxMaxDifferenceLevel);
            checkBoxes.Add(HITCommon.HITPrintTable.MaxDifferenceGain, checkBoxMaxDifferenceGain);
            checkBoxes.Add(HITCommon.HITPrintTable.GainAtRefFrequency, checkBoxGainAtRefFrequency);
            checkBoxes.Add(HITCommon.HITPrintTable.EquivalentInputNoise, checkBoxEquivalentInputNoise);
            checkBoxes.Add(HITCommon.HITPrintTable.MaxGain, checkBoxMaxGain);
            checkBoxes.Add(HITCommon.HITPrintTable.MaxGainFrequency, checkBoxMaxGainFrequency);
            checkBoxes.Add(HITCommon.HITPrintTable.KneePoint, checkBoxKneePoint);
            checkBoxes.Add(HITCommon.HITPrintTable.Resolution, checkBoxResolution);
            checkBoxes.Add(HITCommon.HITPrintTable.Fundamental, checkBoxFundamental);
            checkBoxes.Add(HITCommon.HITPrintTable.RefTarget, checkBoxRefTarget);
            checkBoxes.Add(HITCommon.HITPrintTable.Distortion, checkBoxDistortion);
            checkBoxes.Add(HITCommon.HITPrintTable.SmoothingIndex, checkBoxSmoothingIndex);


        }

        /// <summary>
        /// Runs the parameterless constructor first, so the map and the ~0 default are in place
        /// before these two boxes are touched.
        /// </summary>
        public ColumnSelector(bool responseGainIoTable): this()
        {
            // Enables these two boxes whatever enabled state the resources give them.
            checkBoxSweepSpeed.Enabled = true;
            checkBoxFrequency.Enabled = true;
        }

        /// <summary>
        /// A box is ticked when its key shares any bit with columns. For example, Columns set to
        /// LowStimulus | Battery leaves those two boxes ticked and clears the other 22. Bits that
        /// no key covers, such as the extra bits of the ~0 default, are ignored.
        /// </summary>
        private void SetTable()
        {
            foreach (System.Collections.Generic.KeyValuePair<
                ZALNERO.HIT.HITCommon.HITPrintTable, ZenveNo.UI.CheckBox> check in checkBoxes)
            {
                check.Value.Checked = 
                    ((columns & check.Key) == 0) ? false : true;
            }
        }

        /// <summary>
        /// buttonOk has no DialogResult in InitializeComponent, unlike buttonCancel, so this
        /// handler sets OK itself before rebuilding Columns.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            
            // Cleared first so unticked boxes and unmapped bits drop out. With no boxes ticked the
            // result is 0, not the all-bits default.
            columns = 0;

            foreach (System.Collections.Generic.KeyValuePair<
                HITCommon.HITPrintTable, ZenveNo.UI.CheckBox> check in checkBoxes)
            {
                // Only Checked is read, so a box that is disabled but ticked still adds its flag.
                if (check.Value.Checked == true)
                {
                    // Each ticked box ORs in its own flag. For example, two ticked boxes give the
                    // union of their two flags.
                    columns |= check.Key;
                }
            }
            
            this.Close();
        }

        /// <summary>
        /// The container is disposed only on an explicit Dispose, where disposing is true. The null
        /// check covers a container that was never created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private ZenveNo.UI.GroupBox groupBox1;
        private ZenveNo.UI.Button buttonCancel;
        private ZenveNo.UI.Button buttonOk;
        private ZenveNo.UI.CheckBox checkBoxFrequency;
        private ZenveNo.UI.CheckBox checkBoxCouplerType;
        private ZenveNo.UI.CheckBox checkBoxSweepSpeed;
        private ZenveNo.UI.CheckBox checkBoxInputLevel;
        private ZenveNo.UI.CheckBox checkBoxStimulusType;
        private ZenveNo.UI.CheckBox checkBoxHighStimulus;
        private ZenveNo.UI.CheckBox checkBoxLowStimulus;
        private ZenveNo.UI.CheckBox checkBoxKneePoint;
        private ZenveNo.UI.CheckBox checkBoxMaxGainFrequency;
        private ZenveNo.UI.CheckBox checkBoxMaxGain;
        private ZenveNo.UI.CheckBox checkBoxEquivalentInputNoise;
        private ZenveNo.UI.CheckBox checkBoxGainAtRefFrequency;
        private ZenveNo.UI.CheckBox checkBoxMaxDifferenceGain;
        private ZenveNo.UI.CheckBox checkBoxMaxDifferenceLevel;
        private ZenveNo.UI.CheckBox checkBoxRefCurrent;
        private ZenveNo.UI.CheckBox checkBoxRefFrequency;
        private ZenveNo.UI.CheckBox checkBoxBattery;
        private ZenveNo.UI.CheckBox checkBoxRecoveryTime;
        private ZenveNo.UI.CheckBox checkBoxAttackTime;
        private ZenveNo.UI.CheckBox checkBoxResolution;
        private ZenveNo.UI.CheckBox checkBoxFundamental;
        private ZenveNo.UI.CheckBox checkBoxRefTarget;
        private ZenveNo.UI.CheckBox checkBoxDistortion;
        private ZenveNo.UI.CheckBox checkBoxSmoothingIndex;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Creates every control, puts all 24 check boxes into groupBox1 and applies text and
        /// layout from the form's resources. The check box fields stay null until this runs, which
        /// is why the constructor fills the map afterwards. Only buttonOk's Click is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(
                typeof(ZALNERO.HIT.HITTestUIPrint.UI.ColumnSelector));
            this.groupBox1 = new ZenveNo.UI.GroupBox();
            this.checkBoxDistortion = new ZenveNo.UI.CheckBox();
            this.checkBoxRefTarget = new ZenveNo.UI.CheckBox();
            this.checkBoxFundamental = new ZenveNo.UI.CheckBox();
            this.checkBoxResolution = new ZenveNo.UI.CheckBox();
            this.checkBoxKneePoint = new ZenveNo.UI.CheckBox();
            this.checkBoxMaxGainFrequency = new ZenveNo.UI.CheckBox();
            this.checkBoxMaxGain = new ZenveNo.UI.CheckBox();
            this.checkBoxEquivalentInputNoise = new ZenveNo.UI.CheckBox();
            this.checkBoxGainAtRefFrequency = new ZenveNo.UI.CheckBox();
            this.checkBoxMaxDifferenceGain = new ZenveNo.UI.CheckBox();
            this.checkBoxMaxDifferenceLevel = new ZenveNo.UI.CheckBox();
            this.checkBoxRefCurrent = new ZenveNo.UI.CheckBox();
            this.checkBoxRefFrequency = new ZenveNo.UI.CheckBox();
            this.checkBoxBattery = new ZenveNo.UI.CheckBox();
            this.checkBoxRecoveryTime = new ZenveNo.UI.CheckBox();
            this.checkBoxAttackTime = new ZenveNo.UI.CheckBox();
            this.checkBoxFrequency = new ZenveNo.UI.CheckBox();
            this.checkBoxCouplerType = new ZenveNo.UI.CheckBox();
            this.checkBoxSweepSpeed = new ZenveNo.UI.CheckBox();
            this.checkBoxInputLevel = new ZenveNo.UI.CheckBox();
            this.checkBoxStimulusType = new ZenveNo.UI.CheckBox();
            this.checkBoxHighStimulus = new ZenveNo.UI.CheckBox();
            this.checkBoxLowStimulus = new ZenveNo.UI.CheckBox();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.buttonOk = new ZenveNo.UI.Button();
            this.checkBoxSmoothingIndex = new ZenveNo.UI.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZenveNo.UI.Wrap.Hide;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.checkBoxSmoothingIndex);
            this.groupBox1.Controls.Add(this.checkBoxDistortion);
            this.groupBox1.Controls.Add(this.checkBoxRefTarget);
            this.groupBox1.Controls.Add(this.checkBoxFundamental);
            this.groupBox1.Controls.Add(this.checkBoxResolution);
            this.groupBox1.Controls.Add(this.checkBoxKneePoint);
            this.groupBox1.Controls.Add(this.checkBoxMaxGainFrequency);
            this.groupBox1.Controls.Add(this.checkBoxMaxGain);
            this.groupBox1.Controls.Add(this.checkBoxEquivalentInputNoise);
            this.groupBox1.Controls.Add(this.checkBoxGainAtRefFrequency);
            this.groupBox1.Controls.Add(this.checkBoxMaxDifferenceGain);
            this.groupBox1.Controls.Add(this.checkBoxMaxDifferenceLevel);
            this.groupBox1.Controls.Add(this.checkBoxRefCurrent);
            this.groupBox1.Controls.Add(this.checkBoxRefFrequency);
            this.groupBox1.Controls.Add(this.checkBoxBattery);
            this.groupBox1.Controls.Add(this.checkBoxRecoveryTime);
            this.groupBox1.Controls.Add(this.checkBoxAttackTime);
            this.groupBox1.Controls.Add(this.checkBoxFrequency);
            this.groupBox1.Controls.Add(this.checkBoxCouplerType);
            this.groupBox1.Controls.Add(this.checkBoxSweepSpeed);
            this.groupBox1.Controls.Add(this.checkBoxInputLevel);
            this.groupBox1.Controls.Add(this.checkBoxStimulusType);
            this.groupBox1.Controls.Add(this.checkBoxHighStimulus);
            this.groupBox1.Controls.Add(this.checkBoxLowStimulus);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // checkBoxDistortion
            // 
            resources.ApplyResources(this.checkBoxDistortion, "checkBoxDistortion");
            this.checkBoxDistortion.ForeColor = System.Drawing.Color.White;
            this.checkBoxDistortion.Image = null;
            this.checkBoxDistortion.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxDistortion.Name = "checkBoxDistortion";
            this.checkBoxDistortion.UseVisualStyleBackColor = true;
            // 
            // checkBoxRefTarget
            // 
            resources.ApplyResources(this.checkBoxRefTarget, "checkBoxRefTarget");
            this.checkBoxRefTarget.ForeColor = System.Drawing.Color.White;
            this.checkBoxRefTarget.Image = null;
            this.checkBoxRefTarget.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxRefTarget.Name = "checkBoxRefTarget";
            this.checkBoxRefTarget.UseVisualStyleBackColor = true;
            // 
            // checkBoxFundamental
            // 
            resources.ApplyResources(this.checkBoxFundamental, "checkBoxFundamental");
            this.checkBoxFundamental.ForeColor = System.Drawing.Color.White;
            this.checkBoxFundamental.Image = null;
            this.checkBoxFundamental.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxFundamental.Name = "checkBoxFundamental";
            this.checkBoxFundamental.UseVisualStyleBackColor = true;
            // 
            // checkBoxResolution
            // 
            resources.ApplyResources(this.checkBoxResolution, "checkBoxResolution");
            this.checkBoxResolution.ForeColor = System.Drawing.Color.White;
            this.checkBoxResolution.Image = null;
            this.checkBoxResolution.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxResolution.Name = "checkBoxResolution";
            this.checkBoxResolution.UseVisualStyleBackColor = true;
            // 
            // checkBoxKneePoint
            // 
            resources.ApplyResources(this.checkBoxKneePoint, "checkBoxKneePoint");
            this.checkBoxKneePoint.ForeColor = System.Drawing.Color.White;
            this.checkBoxKneePoint.Image = null;
            this.checkBoxKneePoint.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxKneePoint.Name = "checkBoxKneePoint";
            this.checkBoxKneePoint.UseVisualStyleBackColor = true;
            // 
            // checkBoxMaxGainFrequency
            // 
            resources.ApplyResources(this.checkBoxMaxGainFrequency, "checkBoxMaxGainFrequency");
            this.checkBoxMaxGainFrequency.ForeColor = System.Drawing.Color.White;
            this.checkBoxMaxGainFrequency.Image = null;
            this.checkBoxMaxGainFrequency.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxMaxGainFrequency.Name = "checkBoxMaxGainFrequency";
            this.checkBoxMaxGainFrequency.UseVisualStyleBackColor = true;
            // 
            // checkBoxMaxGain
            // 
            resources.ApplyResources(this.checkBoxMaxGain, "checkBoxMaxGain");
            this.checkBoxMaxGain.ForeColor = System.Drawing.Color.White;
            this.checkBoxMaxGain.Image = null;
            this.checkBoxMaxGain.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxMaxGain.Name = "checkBoxMaxGain";
            this.checkBoxMaxGain.UseVisualStyleBackColor = true;
            // 
            // checkBoxEquivalentInputNoise
            // 
            resources.ApplyResources(this.checkBoxEquivalentInputNoise, "checkBoxEquivalentInputNoise");
            this.checkBoxEquivalentInputNoise.ForeColor = System.Drawing.Color.White;
            this.checkBoxEquivalentInputNoise.Image = null;
            this.checkBoxEquivalentInputNoise.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxEquivalentInputNoise.Name = "checkBoxEquivalentInputNoise";
            this.checkBoxEquivalentInputNoise.UseVisualStyleBackColor = true;
            // 
            // checkBoxGainAtRefFrequency
            // 
            resources.ApplyResources(this.checkBoxGainAtRefFrequency, "checkBoxGainAtRefFrequency");
            this.checkBoxGainAtRefFrequency.ForeColor = System.Drawing.Color.White;
            this.checkBoxGainAtRefFrequency.Image = null;
            this.checkBoxGainAtRefFrequency.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxGainAtRefFrequency.Name = "checkBoxGainAtRefFrequency";
            this.checkBoxGainAtRefFrequency.UseVisualStyleBackColor = true;
            // 
            // checkBoxMaxDifferenceGain
            // 
            resources.ApplyResources(this.checkBoxMaxDifferenceGain, "checkBoxMaxDifferenceGain");
            this.checkBoxMaxDifferenceGain.ForeColor = System.Drawing.Color.White;
            this.checkBoxMaxDifferenceGain.Image = null;
            this.checkBoxMaxDifferenceGain.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxMaxDifferenceGain.Name = "checkBoxMaxDifferenceGain";
            this.checkBoxMaxDifferenceGain.UseVisualStyleBackColor = true;
            // 
            // checkBoxMaxDifferenceLevel
            // 
            resources.ApplyResources(this.checkBoxMaxDifferenceLevel, "checkBoxMaxDifferenceLevel");
            this.checkBoxMaxDifferenceLevel.ForeColor = System.Drawing.Color.White;
            this.checkBoxMaxDifferenceLevel.Image = null;
            this.checkBoxMaxDifferenceLevel.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxMaxDifferenceLevel.Name = "checkBoxMaxDifferenceLevel";
            this.checkBoxMaxDifferenceLevel.UseVisualStyleBackColor = true;
            // 
            // checkBoxRefCurrent
            // 
            resources.ApplyResources(this.checkBoxRefCurrent, "checkBoxRefCurrent");
            this.checkBoxRefCurrent.ForeColor = System.Drawing.Color.White;
            this.checkBoxRefCurrent.Image = null;
            this.checkBoxRefCurrent.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxRefCurrent.Name = "checkBoxRefCurrent";
            this.checkBoxRefCurrent.UseVisualStyleBackColor = true;
            // 
            // checkBoxRefFrequency
            // 
            resources.ApplyResources(this.checkBoxRefFrequency, "checkBoxRefFrequency");
            this.checkBoxRefFrequency.ForeColor = System.Drawing.Color.White;
            this.checkBoxRefFrequency.Image = null;
            this.checkBoxRefFrequency.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxRefFrequency.Name = "checkBoxRefFrequency";
            this.checkBoxRefFrequency.UseVisualStyleBackColor = true;
            // 
            // checkBoxBattery
            // 
            resources.ApplyResources(this.checkBoxBattery, "checkBoxBattery");
            this.checkBoxBattery.ForeColor = System.Drawing.Color.White;
            this.checkBoxBattery.Image = null;
            this.checkBoxBattery.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxBattery.Name = "checkBoxBattery";
            this.checkBoxBattery.UseVisualStyleBackColor = true;
            // 
            // checkBoxRecoveryTime
            // 
            resources.ApplyResources(this.checkBoxRecoveryTime, "checkBoxRecoveryTime");
            this.checkBoxRecoveryTime.ForeColor = System.Drawing.Color.White;
            this.checkBoxRecoveryTime.Image = null;
            this.checkBoxRecoveryTime.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxRecoveryTime.Name = "checkBoxRecoveryTime";
            this.checkBoxRecoveryTime.UseVisualStyleBackColor = true;
            // 
            // checkBoxAttackTime
            // 
            resources.ApplyResources(this.checkBoxAttackTime, "checkBoxAttackTime");
            this.checkBoxAttackTime.ForeColor = System.Drawing.Color.White;
            this.checkBoxAttackTime.Image = null;
            this.checkBoxAttackTime.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxAttackTime.Name = "checkBoxAttackTime";
            this.checkBoxAttackTime.UseVisualStyleBackColor = true;
            // 
            // checkBoxFrequency
            // 
            resources.ApplyResources(this.checkBoxFrequency, "checkBoxFrequency");
            this.checkBoxFrequency.ForeColor = System.Drawing.Color.White;
            this.checkBoxFrequency.Image = null;
            this.checkBoxFrequency.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxFrequency.Name = "checkBoxFrequency";
            this.checkBoxFrequency.UseVisualStyleBackColor = true;
            // 
            // checkBoxCouplerType
            // 
            resources.ApplyResources(this.checkBoxCouplerType, "checkBoxCouplerType");
            this.checkBoxCouplerType.ForeColor = System.Drawing.Color.White;
            this.checkBoxCouplerType.Image = null;
            this.checkBoxCouplerType.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxCouplerType.Name = "checkBoxCouplerType";
            this.checkBoxCouplerType.UseVisualStyleBackColor = true;
            // 
            // checkBoxSweepSpeed
            // 
            resources.ApplyResources(this.checkBoxSweepSpeed, "checkBoxSweepSpeed");
            this.checkBoxSweepSpeed.ForeColor = System.Drawing.Color.White;
            this.checkBoxSweepSpeed.Image = null;
            this.checkBoxSweepSpeed.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxSweepSpeed.Name = "checkBoxSweepSpeed";
            this.checkBoxSweepSpeed.UseVisualStyleBackColor = true;
            // 
            // checkBoxInputLevel
            // 
            resources.ApplyResources(this.checkBoxInputLevel, "checkBoxInputLevel");
            this.checkBoxInputLevel.ForeColor = System.Drawing.Color.White;
            this.checkBoxInputLevel.Image = null;
            this.checkBoxInputLevel.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxInputLevel.Name = "checkBoxInputLevel";
            this.checkBoxInputLevel.UseVisualStyleBackColor = true;
            // 
            // checkBoxStimulusType
            // 
            resources.ApplyResources(this.checkBoxStimulusType, "checkBoxStimulusType");
            this.checkBoxStimulusType.ForeColor = System.Drawing.Color.White;
            this.checkBoxStimulusType.Image = null;
            this.checkBoxStimulusType.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxStimulusType.Name = "checkBoxStimulusType";
            this.checkBoxStimulusType.UseVisualStyleBackColor = true;
            // 
            // checkBoxHighStimulus
            // 
            resources.ApplyResources(this.checkBoxHighStimulus, "checkBoxHighStimulus");
            this.checkBoxHighStimulus.ForeColor = System.Drawing.Color.White;
            this.checkBoxHighStimulus.Image = null;
            this.checkBoxHighStimulus.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxHighStimulus.Name = "checkBoxHighStimulus";
            this.checkBoxHighStimulus.UseVisualStyleBackColor = true;
            // 
            // checkBoxLowStimulus
            // 
            resources.ApplyResources(this.checkBoxLowStimulus, "checkBoxLowStimulus");
            this.checkBoxLowStimulus.ForeColor = System.Drawing.Color.White;
            this.checkBoxLowStimulus.Image = null;
            this.checkBoxLowStimulus.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxLowStimulus.Name = "checkBoxLowStimulus";
            this.checkBoxLowStimulus.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonOk
            // 
            this.buttonOk.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // checkBoxSmoothingIndex
            // 
            resources.ApplyResources(this.checkBoxSmoothingIndex, "checkBoxSmoothingIndex");
            this.checkBoxSmoothingIndex.ForeColor = System.Drawing.Color.White;
            this.checkBoxSmoothingIndex.Image = null;
            this.checkBoxSmoothingIndex.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxSmoothingIndex.Name = "checkBoxSmoothingIndex";
            this.checkBoxSmoothingIndex.Tag = "33554432";
            this.checkBoxSmoothingIndex.UseVisualStyleBackColor = true;
            // 
            // ColumnSelector
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColumnSelector";
            this.ShowIcon = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
