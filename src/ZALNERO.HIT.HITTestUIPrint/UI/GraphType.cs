/*
 * Lets the user choose which HIT test types to graph, the ear side, whether to show limits and,
 * optionally, a header text. Test types, ear side and show-limits each have a field and a
 * property: the setters push the value into the controls, and the control events copy every change
 * back into the field at once. Because of that live copying, Cancel does not undo changes made
 * while the dialog was open; it only returns a Cancel result. The header text has no field and
 * lives only in its text box. Constructor flags hide the header and other groups and resize the
 * form to match.
 */
namespace ZALNERO.HIT.HITTestUIPrint.UI
{
	#region Using Directives

	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Globalization;

	using ZenveNo.GeneralSuiteAndModuleInterface;
	using ZALNERO.HIT.HITCommon;

	#endregion

	public class GraphType : ZenveNo.UI.GradientForm
	{
		/// <summary>
		/// Starts with no bits set, so no test is selected until TestTypes is set or a box is
		/// checked.
		/// </summary>
		private ZALNERO.HIT.HITCommon.HITTestTypes testTypes = ZALNERO.HIT.HITCommon.HITTestTypes.Undefined;
		/// <summary>
		/// Left matches the designer, where radioButtonLeft starts checked.
		/// </summary>
		private EarSide earSide = EarSide.Left;
		/// <summary>
		/// False matches checkBoxShowLimits, whose Checked is not set in InitializeComponent.
		/// </summary>
		private bool showLimits = false;

		/// <summary>
		/// Reads and writes the text box directly, so the text is kept and returned even when
		/// groupBoxHeader is hidden.
		/// </summary>
		public string HeaderOverideText
		{
			get
			{
				return textBoxHeaderOverideText.Text;
			}
			set
			{
				textBoxHeaderOverideText.Text = value;
			}
		}

		/// <summary>
		/// Setting it rewrites all 17 test boxes. Getting it returns the field, which those boxes'
		/// handlers also change.
		/// </summary>
		public HITTestTypes TestTypes
		{
			get
			{
				return testTypes;
			}
			set
			{
				testTypes = value;
				// SetTypes must follow the assignment, since it reads the field and the handlers
				// it triggers modify it.
				SetTypes();
			}
		}

		/// <summary>
		/// The property shares its name with the EarSide type, so EarSide.Left in this class still
		/// refers to the enum member.
		/// </summary>
		public EarSide EarSide
		{
			get
			{
				return earSide;
			}

			set
			{
				earSide = value;
				SetEarSide();
			}
		}

		public bool ShowLimits
		{
			get
			{
				return showLimits;
			}
			// Setting Checked raises CheckedChanged, which copies the same value back into the
			// field.
			set
			{
				showLimits = value;
				checkBoxShowLimits.Checked = showLimits;
			}
		}

		/// <summary>
		/// With both optional groups hidden, the height is 450 and the ear box is widened to the
		/// test box's width.
		/// </summary>
		public GraphType()
			: this(false, false)
		{
		}

		/// <summary>
		/// The header box adds 46 pixels, 496 against 450. When the other box is hidden, the ear
		/// box is widened to the width of the test box.
		/// </summary>
		public GraphType(bool allowSettingOther, bool allowHeaderOverideText)
		{
			// 
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Height = allowHeaderOverideText ? 496 : 450;
			this.groupBoxHeader.Visible = allowHeaderOverideText;
			this.groupBoxOther.Visible = allowSettingOther;
			if (!allowSettingOther)
				groupBoxEar.Width = groupBox1.Width;
		}

		/// <summary>
		/// An unknown value checks the Left button. The field is only rewritten if that check
		/// raises CheckedChanged.
		/// </summary>
		private void SetEarSide()
		{
			if (earSide == EarSide.Left)
				radioButtonLeft.Checked = true;
			else if (earSide == EarSide.Right)
				radioButtonRight.Checked = true;
			else if (earSide == EarSide.Both)
				radioButtonBoth.Checked = true;
			else
				radioButtonLeft.Checked = true;
		}

		/// <summary>
		/// Setting Checked raises CheckStateChanged, which sets or clears the same bit again from
		/// the box's Tag. This only agrees while each Tag equals its HITTestTypes flag. Bits with
		/// no matching box are kept.
		/// </summary>
		private void SetTypes()
		{
			// For example, TestTypes set to GainCurve | HarmonicDistortion ticks those two boxes
			// and clears the other 15. Each cleared box that was ticked removes its bit through
			// the handler.
			checkBoxAttackRecoveryTime.Checked = ((testTypes & HITTestTypes.AttackRecoveryTime) != 0);
			checkBoxBatteryCurrentDrain.Checked = ((testTypes & HITTestTypes.BatteryCurrentDrain) != 0);
			checkBoxDirectionality.Checked = ((testTypes & HITTestTypes.Directionality) != 0);
			checkBoxEquivalentInputNoise.Checked = ((testTypes & HITTestTypes.EquivalentInputNoise) != 0);
			checkBoxGainCurve.Checked = ((testTypes & HITTestTypes.GainCurve) != 0);
			checkBoxHarmonicDistortion.Checked = ((testTypes & HITTestTypes.HarmonicDistortion) != 0);
			checkBoxInputOutput.Checked = ((testTypes & HITTestTypes.InputOutput) != 0);
			checkBoxIntermodulationDistortion.Checked = ((testTypes & HITTestTypes.IntermodulationDistortion) != 0);
			checkBoxReferenceTestGain.Checked = ((testTypes & HITTestTypes.ReferenceTestGain) != 0);
			checkBoxResponseCurve.Checked = ((testTypes & HITTestTypes.ResponseCurve) != 0);
			checkBoxOspl90.Checked = ((testTypes & HITTestTypes.OSPL90) != 0);
			checkBoxResponseCurveCoil.Checked = ((testTypes & HITTestTypes.CoilResponseCurve) != 0);
			checkBoxFullOnGain.Checked = ((testTypes & HITTestTypes.FullOnGain) != 0);
			checkBoxFullOnGainCoil.Checked = ((testTypes & HITTestTypes.CoilFullOnGain) != 0);
			checkBoxThdCoil.Checked = ((testTypes & HITTestTypes.CoilHarmonicDistortion) != 0);
			checkBoxSinglefrequency.Checked = ((testTypes & HITTestTypes.SingleFrequency) != 0);
			checkBoxDelay.Checked = ((testTypes & HITTestTypes.Delay) != 0);
		}

		#region Methods :: Events handlers
		/// <summary>
		/// Each test box's Tag holds its flag as a decimal string, parsed with the invariant
		/// culture. The bit is ORed in when checked and masked out when cleared. Checking the boxes
		/// tagged "2" and "4" from zero gives 6.
		/// </summary>
		private void CheckBoxTypesCheckedStateChanged(object sender, System.EventArgs e)
		{
			// Unchecking the box tagged "4" from 6 gives 6 & ~4 = 2. The Tag must parse as a
			// decimal integer. A null Tag converts to 0 and leaves testTypes unchanged whether the
			// box is checked or cleared.
			if(((ZenveNo.UI.CheckBox)sender).Checked)
				testTypes |= (HITTestTypes)Convert.ToInt32(((ZenveNo.UI.CheckBox)sender).Tag, CultureInfo.InvariantCulture);
			else
				testTypes &= ~(HITTestTypes)Convert.ToInt32(((ZenveNo.UI.CheckBox)sender).Tag, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// DialogResult OK comes from the button's own setting, not from this handler.
		/// </summary>
		private void ButtonOkClick(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Raised by the button being unchecked as well as the one being checked. Any state that is
		/// neither Left nor Right is read as Both.
		/// </summary>
		private void RadioEarSideCheck(object sender, System.EventArgs e)
		{
			// Every call re-reads all three buttons, so whichever of the paired events fires last
			// leaves the field matching the final selection.
			if (radioButtonLeft.Checked)
				earSide = EarSide.Left;
			else if (radioButtonRight.Checked)
				earSide = EarSide.Right;
			else
				earSide = EarSide.Both;
		}

		private void CheckBoxShowLimitsCheckedChanged(object sender, System.EventArgs e)
		{
			showLimits = checkBoxShowLimits.Checked;
		}
		#endregion

		/// <summary>
		/// Disposes the designer container only when disposing is true, then defers to the base
		/// form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required by Visual Studio
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphType));
			this.groupBox1 = new ZenveNo.UI.GroupBox();
			this.textBoxHeaderOverideText = new ZenveNo.UI.TextBox();
			this.checkBoxDelay = new ZenveNo.UI.CheckBox();
			this.checkBoxSinglefrequency = new ZenveNo.UI.CheckBox();
			this.checkBoxThdCoil = new ZenveNo.UI.CheckBox();
			this.checkBoxFullOnGainCoil = new ZenveNo.UI.CheckBox();
			this.checkBoxFullOnGain = new ZenveNo.UI.CheckBox();
			this.checkBoxResponseCurveCoil = new ZenveNo.UI.CheckBox();
			this.checkBoxOspl90 = new ZenveNo.UI.CheckBox();
			this.checkBoxResponseCurve = new ZenveNo.UI.CheckBox();
			this.checkBoxReferenceTestGain = new ZenveNo.UI.CheckBox();
			this.checkBoxIntermodulationDistortion = new ZenveNo.UI.CheckBox();
			this.checkBoxInputOutput = new ZenveNo.UI.CheckBox();
			this.checkBoxHarmonicDistortion = new ZenveNo.UI.CheckBox();
			this.checkBoxGainCurve = new ZenveNo.UI.CheckBox();
			this.checkBoxEquivalentInputNoise = new ZenveNo.UI.CheckBox();
			this.checkBoxDirectionality = new ZenveNo.UI.CheckBox();
			this.checkBoxBatteryCurrentDrain = new ZenveNo.UI.CheckBox();
			this.checkBoxAttackRecoveryTime = new ZenveNo.UI.CheckBox();
			this.groupBoxEar = new ZenveNo.UI.GroupBox();
			this.flowPanel1 = new ZenveNo.UI.FlowPanel();
			this.radioButtonLeft = new ZenveNo.UI.RadioButton();
			this.radioButtonRight = new ZenveNo.UI.RadioButton();
			this.radioButtonBoth = new ZenveNo.UI.RadioButton();
			this.buttonOk = new ZenveNo.UI.Button();
			this.buttonCancel = new ZenveNo.UI.Button();
			this.groupBoxOther = new ZenveNo.UI.GroupBox();
			this.checkBoxShowLimits = new ZenveNo.UI.CheckBox();
			this.groupBoxHeader = new ZenveNo.UI.GroupBox();
			this.groupBox1.SuspendLayout();
			this.groupBoxEar.SuspendLayout();
			this.flowPanel1.SuspendLayout();
			this.groupBoxOther.SuspendLayout();
			this.groupBoxHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.CaptionFormat = ZenveNo.UI.Wrap.None;
			this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBox1.Controls.Add(this.checkBoxDelay);
			this.groupBox1.Controls.Add(this.checkBoxSinglefrequency);
			this.groupBox1.Controls.Add(this.checkBoxThdCoil);
			this.groupBox1.Controls.Add(this.checkBoxFullOnGainCoil);
			this.groupBox1.Controls.Add(this.checkBoxFullOnGain);
			this.groupBox1.Controls.Add(this.checkBoxResponseCurveCoil);
			this.groupBox1.Controls.Add(this.checkBoxOspl90);
			this.groupBox1.Controls.Add(this.checkBoxResponseCurve);
			this.groupBox1.Controls.Add(this.checkBoxReferenceTestGain);
			this.groupBox1.Controls.Add(this.checkBoxIntermodulationDistortion);
			this.groupBox1.Controls.Add(this.checkBoxInputOutput);
			this.groupBox1.Controls.Add(this.checkBoxHarmonicDistortion);
			this.groupBox1.Controls.Add(this.checkBoxGainCurve);
			this.groupBox1.Controls.Add(this.checkBoxEquivalentInputNoise);
			this.groupBox1.Controls.Add(this.checkBoxDirectionality);
			this.groupBox1.Controls.Add(this.checkBoxBatteryCurrentDrain);
			this.groupBox1.Controls.Add(this.checkBoxAttackRecoveryTime);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.MakeRoomForImage = false;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// textBoxHeaderOverideText
			// 
			resources.ApplyResources(this.textBoxHeaderOverideText, "textBoxHeaderOverideText");
			this.textBoxHeaderOverideText.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
			this.textBoxHeaderOverideText.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
			this.textBoxHeaderOverideText.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.textBoxHeaderOverideText.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBoxHeaderOverideText.Name = "textBoxHeaderOverideText";
			this.textBoxHeaderOverideText.TextBackColor = System.Drawing.SystemColors.Window;
			// 
			// checkBoxDelay
			// 
			resources.ApplyResources(this.checkBoxDelay, "checkBoxDelay");
			this.checkBoxDelay.ForeColor = System.Drawing.Color.White;
			this.checkBoxDelay.Name = "checkBoxDelay";
			this.checkBoxDelay.Tag = "524288";
			this.checkBoxDelay.UseVisualStyleBackColor = true;
			this.checkBoxDelay.CheckStateChanged += new System.EventHandler(this.CheckBoxTypesCheckedStateChanged);
			// 
			// checkBoxSinglefrequency
			// 
			resources.ApplyResources(this.checkBoxSinglefrequency, "checkBoxSinglefrequency");
			this.checkBoxSinglefrequency.ForeColor = System.Drawing.Color.White;
			this.checkBoxSinglefrequency.Name = "checkBoxSinglefrequency";
			this.checkBoxSinglefrequency.Tag = "2048";
			this.checkBoxSinglefrequency.UseVisualStyleBackColor = true;
			this.checkBoxSinglefrequency.CheckStateChanged += new System.EventHandler(this.CheckBoxTypesCheckedStateChanged);
			// 
			// checkBoxThdCoil
			// 
			resources.ApplyResources(this.checkBoxThdCoil, "checkBoxThdCoil");
			this.checkBoxThdCoil.ForeColor = System.Drawing.Color.White;
			this.checkBoxThdCoil.Name = "checkBoxThdCoil";
			this.checkBoxThdCoil.Tag = "262144";
			this.checkBoxThdCoil.UseVisualStyleBackColor = true;
			this.checkBoxThdCoil.CheckStateChanged += new System.EventHandler(this.CheckBoxTypesCheckedStateChanged);
			// 
			// checkBoxFullOnGainCoil
			// 
			resources.ApplyResources(this.checkBoxFullOnGainCoil, "checkBoxFullOnGainCoil");
			this.checkBoxFullOnGainCoil.ForeColor = System.Drawing.Color.White;
			this.checkBoxFullOnGainCoil.Name = "checkBoxFullOnGainCoil";
			this.checkBoxFullOnGainCoil.Tag = "65536";
			this.checkBoxFullOnGainCoil.UseVisualStyleBackColor = true;
			this.checkBoxFullOnGainCoil.CheckStateChanged += new System.EventHandler(this.CheckBoxTypesCheckedStateChanged);
			// 
			// checkBoxFullOnGain
			// 
			resources.ApplyResources(this.checkBoxFullOnGain, "checkBoxFullOnGain");
			this.checkBoxFullOnGain.ForeColor = System.Drawing.Color.White;
			this.checkBoxFullOnGain.Name = "checkBoxFullOnGain";
			this.checkBoxFullOnGain.Tag = "32768";
			this.checkBoxFullOnGain.UseVisualStyleBackColor = true;
			this.checkBoxFullOnGain.CheckStateChanged += new System.EventHandler(this.CheckBoxTypesCheckedStateChanged);
			// 
			// checkBoxResponseCurveCoil
			// 
			resources.ApplyResources(this.checkBoxResponseCurveCoil, "checkBoxResponseCurveCoil");
			this.checkBoxResponseCurveCoil.ForeColor = System.Drawing.Color.White;
			this.checkBoxResponseCurveCoil.Name = "checkBoxResponseCurveCoil";
			this.checkBoxResponseCurveCoil.Tag = "131072";
			this.checkBoxResponseCurveCoil.UseVisualStyleBackColor = true;
			this.checkBoxResponseCurveCoil.CheckStateChanged += new System.EventHandler(this.CheckBoxTypesCheckedStateChanged);
			// 
			// checkBoxOspl90
			// 
			resources.ApplyResources(this.checkBoxOspl90, "checkBoxOspl90");
			this.checkBoxOspl90.ForeColor = System.Drawing.Color.White;
			this.checkBoxOspl90.Name = "checkBoxOspl90";
			this.checkBoxOspl90.Tag = "16384";
			this.checkBoxOspl90.UseVisualStyleBackColor = true;
			this.checkBoxOspl90.CheckStateChanged += new System.EventHandler(this.CheckBoxTypesCheckedStateChanged);
			// 
			// checkBoxResponseCurve
			// 
			resources.ApplyResources(this.checkBoxResponseCurve, "checkBoxResponseCurve");
			this.checkBoxResponseCurve.ForeColor = System.Drawing.Color.White;
			this.checkBoxResponseCurve.Name = "checkBoxResponseCurve";
			this.checkBoxResponseCurve.Tag = "1";
			this.checkBoxResponseCurve.UseVisualStyleBackColor = true;
			this.checkBoxResponseCurve.CheckStateChanged += new System.EventHandler(this.CheckBoxTypesCheckedStateChanged);
			// 
			// checkBoxReferenceTestGain
			// 
			resources.ApplyResources(this.checkBoxReferenceTestGain, "checkBoxReferenceTestGain");
			this.checkBoxReferenceTestGain.ForeColor = System.Drawing.Color.White;
			this.checkBoxReferenceTestGain.Name = "checkBoxReferenceTestGain";
			this.checkBoxReferenceTestGain.Tag = "256";
			this.checkBoxReferenceTestGain.UseVisualStyleBackColor = true;
			this.checkBoxReferenceTestGain.CheckStateChanged += new System.EventHandler(this.CheckBoxTypesCheckedStateChanged);
			// 
			// checkBoxIntermodulationDistortion
			// 
			resources.ApplyResources(this.checkBoxIntermodulationDistortion, "checkBoxIntermodulationDistortion");
			this.checkBoxIntermodulationDistortion.ForeColor = System.Drawing.Color.White;
			this.checkBoxIntermodulationDistortion.Name = "checkBoxIntermodulationDistortion";
			this.checkBoxIntermodulationDistortion.Tag = "8";
			this.checkBoxIntermodulationDistortion.UseVisualStyleBackColor = true;
			this.checkBoxIntermodulationDistortion.CheckStateChanged += new System.EventHandler(this.CheckBoxTypesCheckedStateChanged);
			// 
			// checkBoxInputOutput
			// 
			resources.ApplyResources(this.checkBoxInputOutput, "checkBoxInputOutput");
			this.checkBoxInputOutput.ForeColor = System.Drawing.Color.White;
			this.checkBoxInputOutput.Name = "checkBoxInputOutput";
			this.checkBoxInputOutput.Tag = "16";
			this.checkBoxInputOutput.UseVisualStyleBackColor = true;
			this.checkBoxInputOutput.CheckStateChanged += new System.EventHandler(this.CheckBoxTypesCheckedStateChanged);
			// 
			// checkBoxHarmonicDistortion
			// 
			resources.ApplyResources(this.checkBoxHarmonicDistortion, "checkBoxHarmonicDistortion");
			this.checkBoxHarmonicDistortion.ForeColor = System.Drawing.Color.White;
			this.checkBoxHarmonicDistortion.Name = "checkBoxHarmonicDistortion";
			this.checkBoxHarmonicDistortion.Tag = "4";
			this.checkBoxHarmonicDistortion.UseVisualStyleBackColor = true;
			this.checkBoxHarmonicDistortion.CheckStateChanged += new System.EventHandler(this.CheckBoxTypesCheckedStateChanged);
			// 
			// checkBoxGainCurve
			// 
			resources.ApplyResources(this.checkBoxGainCurve, "checkBoxGainCurve");
			this.checkBoxGainCurve.ForeColor = System.Drawing.Color.White;
			this.checkBoxGainCurve.Name = "checkBoxGainCurve";
			this.checkBoxGainCurve.Tag = "2";
			this.checkBoxGainCurve.UseVisualStyleBackColor = true;
			this.checkBoxGainCurve.CheckStateChanged += new System.EventHandler(this.CheckBoxTypesCheckedStateChanged);
			// 
			// checkBoxEquivalentInputNoise
			// 
			resources.ApplyResources(this.checkBoxEquivalentInputNoise, "checkBoxEquivalentInputNoise");
			this.checkBoxEquivalentInputNoise.ForeColor = System.Drawing.Color.White;
			this.checkBoxEquivalentInputNoise.Name = "checkBoxEquivalentInputNoise";
			this.checkBoxEquivalentInputNoise.Tag = "128";
			this.checkBoxEquivalentInputNoise.UseVisualStyleBackColor = true;
			this.checkBoxEquivalentInputNoise.CheckStateChanged += new System.EventHandler(this.CheckBoxTypesCheckedStateChanged);
			// 
			// checkBoxDirectionality
			// 
			resources.ApplyResources(this.checkBoxDirectionality, "checkBoxDirectionality");
			this.checkBoxDirectionality.ForeColor = System.Drawing.Color.White;
			this.checkBoxDirectionality.Name = "checkBoxDirectionality";
			this.checkBoxDirectionality.Tag = "512";
			this.checkBoxDirectionality.UseVisualStyleBackColor = true;
			this.checkBoxDirectionality.CheckStateChanged += new System.EventHandler(this.CheckBoxTypesCheckedStateChanged);
			// 
			// checkBoxBatteryCurrentDrain
			// 
			resources.ApplyResources(this.checkBoxBatteryCurrentDrain, "checkBoxBatteryCurrentDrain");
			this.checkBoxBatteryCurrentDrain.ForeColor = System.Drawing.Color.White;
			this.checkBoxBatteryCurrentDrain.Name = "checkBoxBatteryCurrentDrain";
			this.checkBoxBatteryCurrentDrain.Tag = "64";
			this.checkBoxBatteryCurrentDrain.UseVisualStyleBackColor = true;
			this.checkBoxBatteryCurrentDrain.CheckStateChanged += new System.EventHandler(this.CheckBoxTypesCheckedStateChanged);
			// 
			// checkBoxAttackRecoveryTime
			// 
			resources.ApplyResources(this.checkBoxAttackRecoveryTime, "checkBoxAttackRecoveryTime");
			this.checkBoxAttackRecoveryTime.ForeColor = System.Drawing.Color.White;
			this.checkBoxAttackRecoveryTime.Name = "checkBoxAttackRecoveryTime";
			this.checkBoxAttackRecoveryTime.Tag = "32";
			this.checkBoxAttackRecoveryTime.UseVisualStyleBackColor = true;
			this.checkBoxAttackRecoveryTime.CheckStateChanged += new System.EventHandler(this.CheckBoxTypesCheckedStateChanged);
			// 
			// groupBoxEar
			// 
			this.groupBoxEar.CaptionFormat = ZenveNo.UI.Wrap.None;
			this.groupBoxEar.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBoxEar.Controls.Add(this.flowPanel1);
			resources.ApplyResources(this.groupBoxEar, "groupBoxEar");
			this.groupBoxEar.MakeRoomForImage = false;
			this.groupBoxEar.Name = "groupBoxEar";
			this.groupBoxEar.TabStop = false;
			// 
			// flowPanel1
			// 
			this.flowPanel1.Controls.Add(this.radioButtonLeft);
			this.flowPanel1.Controls.Add(this.radioButtonRight);
			this.flowPanel1.Controls.Add(this.radioButtonBoth);
			resources.ApplyResources(this.flowPanel1, "flowPanel1");
			this.flowPanel1.Name = "flowPanel1";
			// 
			// radioButtonLeft
			// 
			resources.ApplyResources(this.radioButtonLeft, "radioButtonLeft");
			this.radioButtonLeft.Checked = true;
			this.radioButtonLeft.ForeColor = System.Drawing.Color.White;
			this.radioButtonLeft.Name = "radioButtonLeft";
			this.radioButtonLeft.TabStop = true;
			this.radioButtonLeft.UseVisualStyleBackColor = true;
			this.radioButtonLeft.CheckedChanged += new System.EventHandler(this.RadioEarSideCheck);
			// 
			// radioButtonRight
			// 
			resources.ApplyResources(this.radioButtonRight, "radioButtonRight");
			this.radioButtonRight.ForeColor = System.Drawing.Color.White;
			this.radioButtonRight.Name = "radioButtonRight";
			this.radioButtonRight.TabStop = true;
			this.radioButtonRight.UseVisualStyleBackColor = true;
			this.radioButtonRight.CheckedChanged += new System.EventHandler(this.RadioEarSideCheck);
			// 
			// radioButtonBoth
			// 
			resources.ApplyResources(this.radioButtonBoth, "radioButtonBoth");
			this.radioButtonBoth.ForeColor = System.Drawing.Color.White;
			this.radioButtonBoth.Name = "radioButtonBoth";
			this.radioButtonBoth.TabStop = true;
			this.radioButtonBoth.UseVisualStyleBackColor = true;
			this.radioButtonBoth.CheckedChanged += new System.EventHandler(this.RadioEarSideCheck);
			// 
			// buttonOk
			// 
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Click += new System.EventHandler(this.ButtonOkClick);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonCancel.Name = "buttonCancel";
			// 
			// groupBoxOther
			// 
			this.groupBoxOther.CaptionFormat = ZenveNo.UI.Wrap.None;
			this.groupBoxOther.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBoxOther.Controls.Add(this.checkBoxShowLimits);
			resources.ApplyResources(this.groupBoxOther, "groupBoxOther");
			this.groupBoxOther.MakeRoomForImage = false;
			this.groupBoxOther.Name = "groupBoxOther";
			this.groupBoxOther.TabStop = false;
			// 
			// checkBoxShowLimits
			// 
			resources.ApplyResources(this.checkBoxShowLimits, "checkBoxShowLimits");
			this.checkBoxShowLimits.ForeColor = System.Drawing.Color.White;
			this.checkBoxShowLimits.Name = "checkBoxShowLimits";
			this.checkBoxShowLimits.UseVisualStyleBackColor = false;
			this.checkBoxShowLimits.CheckedChanged += new System.EventHandler(this.CheckBoxShowLimitsCheckedChanged);
			// 
			// groupBoxHeader
			// 
			this.groupBoxHeader.CaptionFormat = ZenveNo.UI.Wrap.None;
			this.groupBoxHeader.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBoxHeader.Controls.Add(this.textBoxHeaderOverideText);
			resources.ApplyResources(this.groupBoxHeader, "groupBoxHeader");
			this.groupBoxHeader.MakeRoomForImage = false;
			this.groupBoxHeader.Name = "groupBoxHeader";
			this.groupBoxHeader.TabStop = false;
			// 
			// GraphType
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.buttonCancel;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.groupBoxHeader);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.groupBoxOther);
			this.Controls.Add(this.groupBoxEar);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GraphType";
			this.ShowIcon = false;
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBoxEar.ResumeLayout(false);
			this.flowPanel1.ResumeLayout(false);
			this.flowPanel1.PerformLayout();
			this.groupBoxOther.ResumeLayout(false);
			this.groupBoxOther.PerformLayout();
			this.groupBoxHeader.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// groupBox1 holds the 17 test-type boxes. Its width is what groupBoxEar is stretched to
		/// when groupBoxOther is hidden.
		/// </summary>
		private ZenveNo.UI.GroupBox groupBox1;
		private ZenveNo.UI.GroupBox groupBoxEar;
		private ZenveNo.UI.RadioButton radioButtonBoth;
		private ZenveNo.UI.RadioButton radioButtonRight;
		private ZenveNo.UI.RadioButton radioButtonLeft;
		private ZenveNo.UI.Button buttonOk;
		private ZenveNo.UI.Button buttonCancel;
		private ZenveNo.UI.CheckBox checkBoxHarmonicDistortion;
		private ZenveNo.UI.CheckBox checkBoxGainCurve;
		private ZenveNo.UI.CheckBox checkBoxEquivalentInputNoise;
		private ZenveNo.UI.CheckBox checkBoxDirectionality;
		private ZenveNo.UI.CheckBox checkBoxBatteryCurrentDrain;
		private ZenveNo.UI.CheckBox checkBoxAttackRecoveryTime;
		private ZenveNo.UI.CheckBox checkBoxInputOutput;
		private ZenveNo.UI.CheckBox checkBoxResponseCurve;
		private ZenveNo.UI.CheckBox checkBoxReferenceTestGain;
		private ZenveNo.UI.CheckBox checkBoxIntermodulationDistortion;
		private ZenveNo.UI.CheckBox checkBoxOspl90;
		private ZenveNo.UI.CheckBox checkBoxThdCoil;
		private ZenveNo.UI.CheckBox checkBoxFullOnGainCoil;
		private ZenveNo.UI.CheckBox checkBoxFullOnGain;
		private ZenveNo.UI.CheckBox checkBoxResponseCurveCoil;
		private ZenveNo.UI.CheckBox checkBoxSinglefrequency;
		private ZenveNo.UI.CheckBox checkBoxDelay;
		private ZenveNo.UI.FlowPanel flowPanel1;
		private ZenveNo.UI.GroupBox groupBoxOther;
		/// <summary>
		/// This is the only control in groupBoxOther, so hiding that group removes the option from
		/// view while the ShowLimits property still works.
		/// </summary>
		private ZenveNo.UI.CheckBox checkBoxShowLimits;
		/// <summary>
		/// Sits in groupBoxHeader and is the only storage for HeaderOverideText.
		/// </summary>
		private ZenveNo.UI.TextBox textBoxHeaderOverideText;
		private ZenveNo.UI.GroupBox groupBoxHeader;
	}
}
