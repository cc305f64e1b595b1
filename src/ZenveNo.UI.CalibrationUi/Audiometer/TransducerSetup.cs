/*
 * Maps the hardware's supported output transducers onto six per-transducer setup rows, hides any
 * row whose outputs are absent, and re-raises the rows' value changes as this control's own
 * ValuesChanged event. Activate must run first: it fetches the calibration setup and, if the
 * hardware offers one, a unique-ID reader. That reader's plug events enable or disable rows and
 * show an error panel when a plug reads as incorrect. Deactivate unsubscribes those events and
 * calls Apply on the setup, and the error panel lets the user pick incorrect transducers to have
 * their cables programmed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenveNo.CommonTools.CollectionTools;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Audiometer;
using ZenveNo.GeneralHardware.Audiometer.Calibration;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.Logic.Tools;
using ICalibrationSetup = ZenveNo.GeneralHardware.Audiometer.Calibration.ICalibrationSetup;

namespace ZenveNo.UI.CalibrationUi.Audiometer {
	[ToolboxItem(false)]
	public class TransducerSetup : UserControlBase, ICalibrationControl {
		private ICalibrationSetup setup;
		private IUniqueIdReader uniqueIdReader;
		private readonly SingleTransducerSetupControl[] transducerSetups;
		private IGeneralHardware hardware;

		private IContainer components;
		private InstructionsControl instructionsControl1;
		private Label label2;
		private Label label3;
		private Label label4;
		private SingleTransducerSetupControl transducerSetupHeadset;
		private SingleTransducerSetupControl transducerSetupInsertPhone;
		private SingleTransducerSetupControl transducerSetupInsertMasking;
		private SingleTransducerSetupControl transducerSetupBone;
		private SingleTransducerSetupControl transducerSetupHighFrequency;
		private TableLayoutPanel tableLayoutPanel1;
		private Panel panelSerialHeader;
		private SingleTransducerSetupControl transducerSetupBone2;
		private Panel panelUniqueIdError;
		private Button buttonProgramHeadset1;
		private Label label1;

		/// <summary>
		/// The only outputs whose plug state FindIncorrectTransducers checks, so the error panel
		/// and the programming dialog consider just these five.
		/// </summary>
		private static readonly OutputTransducer[] OutputTransducers = new[] {
			OutputTransducer.TDH1, OutputTransducer.TDH2,
			OutputTransducer.CIP1, OutputTransducer.CIP2,
			OutputTransducer.Bone
		};

		/// <summary>
		/// Registers this assembly's resource manager with EnumWrapper&lt;TransducerType&gt; once,
		/// before any instance is built.
		/// </summary>
		static TransducerSetup() {
			EnumWrapper<TransducerType>.SetResourceManager(Properties.Resources.ResourceManager);
		}

		public TransducerSetup() {
			InitializeComponent();
			// Must follow InitializeComponent, because the row fields are null until the designer
			// code creates them.
			transducerSetups = new SingleTransducerSetupControl[] {
					transducerSetupHeadset, transducerSetupInsertPhone,
					transducerSetupInsertMasking, transducerSetupBone, 
					transducerSetupBone2, transducerSetupHighFrequency
				};
			foreach(var control in transducerSetups)
				control.ValuesChanged += transducerSetup_ValuesChanged;
			SupportsSerialNumbers = true;
		}

		public void Activate(IGeneralHardware hardware) {
			this.hardware = hardware;
			setup = hardware.GetInterface<ICalibrationSetup>();
			// Works on a copy with None removed and sorted, because AutoSetupTransducer uses
			// BinarySearch, which needs a sorted list.
			var outputs = new List<OutputTransducer>(setup.SupportedOutputs);
			outputs.Remove(OutputTransducer.None);
			outputs.Sort();
			AutoSetupTransducer(outputs, transducerSetupHeadset, OutputTransducer.TDH1, OutputTransducer.TDH2);
			AutoSetupTransducer(outputs, transducerSetupInsertPhone, OutputTransducer.CIP1, OutputTransducer.CIP2);
			// These rows pass None as the right output, and None was removed above, so the row is
			// either mono with the left output or hidden.
			AutoSetupTransducer(outputs, transducerSetupInsertMasking, OutputTransducer.BC1, OutputTransducer.None);
			AutoSetupTransducer(outputs, transducerSetupBone, OutputTransducer.Bone, OutputTransducer.None);
			AutoSetupTransducer(outputs, transducerSetupBone2, OutputTransducer.Bone2, OutputTransducer.None);

			// The high-frequency row uses CIP3/CIP4 when CIP3 is offered and otherwise falls back
			// to the combined CIP1BC1/CIP2BC2 outputs.
			if(outputs.Contains(OutputTransducer.CIP3))
				AutoSetupTransducer(outputs, transducerSetupHighFrequency, OutputTransducer.CIP3, OutputTransducer.CIP4);
			else
				AutoSetupTransducer(outputs, transducerSetupHighFrequency, OutputTransducer.CIP1BC1, OutputTransducer.CIP2BC2);

			uniqueIdReader = hardware.GetInterface<IUniqueIdReader>();
			panelUniqueIdError.Visible = false;
			if(uniqueIdReader != null) {
				uniqueIdReader.IncorrectPlugInserted += CheckInsertedPlugs;
				uniqueIdReader.CorrectPlugInserted += CheckInsertedPlugs;
				uniqueIdReader.PlugRemoved += CheckInsertedPlugs;
				// Seeds the row states: TDH1 refreshes both the headset and insert-phone rows, and
				// Bone refreshes the bone row; each call also recomputes the error panel.
				CheckInsertedPlugs(OutputTransducer.TDH1);
				CheckInsertedPlugs(OutputTransducer.Bone);
			}
		}

		/// <summary>
		/// Outputs other than the listed ones change no row and only refresh the error panel; UI
		/// updates go through BeginInvoke so they run on the control's thread.
		/// </summary>
		private void CheckInsertedPlugs(OutputTransducer outputTransducer) {
			switch(outputTransducer) {
				case OutputTransducer.TDH1:
				case OutputTransducer.TDH2:
				case OutputTransducer.CIP1:
				case OutputTransducer.CIP2:
					EnableControl(transducerSetupHeadset, GetJointState(OutputTransducer.TDH1, OutputTransducer.TDH2) != PlugState.NoPlug);
					EnableControl(transducerSetupInsertPhone, GetJointState(OutputTransducer.CIP1, OutputTransducer.CIP2) != PlugState.NoPlug);
					break;
				case OutputTransducer.Bone:
					EnableControl(transducerSetupBone, uniqueIdReader.GetState(outputTransducer) != PlugState.NoPlug);
					break;
			}
			BeginInvoke((Action) (() => panelUniqueIdError.Visible = FindIncorrectTransducers().Any()));
		}

		/// <summary>
		/// Correct needs both sides correct, and a missing plug on either side wins over an
		/// incorrect one: left Correct with right NoPlug gives NoPlug, which disables the row,
		/// while left Incorrect with right Correct gives Incorrect, which keeps it enabled.
		/// </summary>
		private PlugState GetJointState(OutputTransducer leftTransducer, OutputTransducer rightTransducer) {
			var stateLeft = uniqueIdReader.GetState(leftTransducer);
			var stateRight = uniqueIdReader.GetState(rightTransducer);
			if(stateLeft == PlugState.Correct && stateRight == PlugState.Correct) return PlugState.Correct;
			if(stateLeft == PlugState.NoPlug || stateRight == PlugState.NoPlug) return PlugState.NoPlug;
			return PlugState.Incorrect;
		}

		private void EnableControl(Control control, bool enabled) {
			BeginInvoke((Action) (() => control.Enabled = enabled));
		}

		/// <summary>
		/// Transducer types are always queried for leftOutput, even when only the right output
		/// exists, in which case the right output is placed in the left slot: with outputs {TDH2},
		/// the headset row gets TDH2 on its left and nothing on its right. With neither output, the
		/// row gets a one-element array of the default TransducerType and no outputs, and is
		/// hidden.
		/// </summary>
		private void AutoSetupTransducer(List<OutputTransducer> outputs, SingleTransducerSetupControl transducerSetup, OutputTransducer leftOutput,
			OutputTransducer rightOutput) {
			var transducerTypes = setup.GetSupportedTransducerTypes(leftOutput);
			var leftAvailable = outputs.BinarySearch(leftOutput) >= 0;
			var rightAvailable = outputs.BinarySearch(rightOutput) >= 0;
			if(!leftAvailable && !rightAvailable) {
				transducerSetup.SetupTransducerTypes(new TransducerType[1]);
				SetTransducerSetup(transducerSetup, OutputTransducer.None, OutputTransducer.None);
				transducerSetup.Hide();
				return;
			}
			transducerSetup.Show();
			if(leftAvailable && rightAvailable) {
				transducerSetup.SetupTransducerTypes(transducerTypes);
				SetTransducerSetup(transducerSetup, leftOutput, rightOutput);
			} else if(leftAvailable) {
				transducerSetup.SetupTransducerTypes(transducerTypes);
				SetTransducerSetup(transducerSetup, leftOutput, OutputTransducer.None);
			} else {
				transducerSetup.SetupTransducerTypes(transducerTypes);
				SetTransducerSetup(transducerSetup, rightOutput, OutputTransducer.None);
			}
		}

		/// <summary>
		/// Relies on Activate having set setup.
		/// </summary>
		public void Deactivate() {
			if(uniqueIdReader != null) {
				uniqueIdReader.IncorrectPlugInserted -= CheckInsertedPlugs;
				uniqueIdReader.CorrectPlugInserted -= CheckInsertedPlugs;
				uniqueIdReader.PlugRemoved -= CheckInsertedPlugs;
			}
			setup.Apply();
		}

		public void Save() {
		}

		public Control Ui { get { return this; } }
		/// <summary>
		/// Write-only; toggles the serial-number column on every row together with the shared
		/// header.
		/// </summary>
		public bool SupportsSerialNumbers {
			set {
				foreach(var control in transducerSetups) 
					control.SupportsSerialNumbers = value;
				panelSerialHeader.Visible = value;
			}
		}

		/// <summary>
		/// Starts with an empty handler so raising the event without subscribers does not throw.
		/// </summary>
		public event ValuesChangedDelegate ValuesChanged = () => { };

		public override string ToString() {
			return "Transducer Setup";
		}

		#region Private

		/// <summary>
		/// A None output becomes a null setup for that side.
		/// </summary>
		private void SetTransducerSetup(
			SingleTransducerSetupControl transducerSetup, OutputTransducer transducerLeft, OutputTransducer transducerRight) {

			var setupLeft = transducerLeft == OutputTransducer.None ? null : setup.GetTransducerSetup(transducerLeft);
			var setupRight = transducerRight == OutputTransducer.None ? null : setup.GetTransducerSetup(transducerRight);

			transducerSetup.SetupTransducerOutputs(setupLeft, setupRight);
		}

		private void transducerSetup_ValuesChanged() {
			ValuesChanged();
		}

		#endregion Private

		/// <summary>
		/// Any result other than OK returns without programming; otherwise the programmer interface
		/// is fetched at click time and each selected transducer's cable is programmed in turn.
		/// </summary>
		private void buttonProgramHeadset1_Click(object sender, EventArgs e) {
			var form = new ProgramCableForm(FindIncorrectTransducers());
			if(form.ShowDialog() != DialogResult.OK) return;
			var programmer = hardware.GetInterface<IUniqueIdProgrammer>();
			form.SelectedTransducers.ForEach(programmer.ProgramCable);
		}

		/// <summary>
		/// Evaluated lazily, so plug states are read again each time the result is enumerated.
		/// </summary>
		private IEnumerable<OutputTransducer> FindIncorrectTransducers() {
			return OutputTransducers.Where(transducer => (uniqueIdReader.GetState(transducer) == PlugState.Incorrect));
		}

		protected override void Dispose(bool disposing) {
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Text and positions come from the resource file, and the program button's Click handler
		/// is wired here.
		/// </summary>
		private void InitializeComponent() {
			var resources = new ComponentResourceManager(typeof(TransducerSetup));
			instructionsControl1 = new InstructionsControl();
			label2 = new Label();
			label3 = new Label();
			label4 = new Label();
			transducerSetupHeadset = new SingleTransducerSetupControl();
			transducerSetupInsertPhone = new SingleTransducerSetupControl();
			transducerSetupInsertMasking = new SingleTransducerSetupControl();
			transducerSetupBone = new SingleTransducerSetupControl();
			transducerSetupHighFrequency = new SingleTransducerSetupControl();
			tableLayoutPanel1 = new TableLayoutPanel();
			transducerSetupBone2 = new SingleTransducerSetupControl();
			panelUniqueIdError = new Panel();
			label1 = new Label();
			buttonProgramHeadset1 = new Button();
			panelSerialHeader = new Panel();
			tableLayoutPanel1.SuspendLayout();
			panelUniqueIdError.SuspendLayout();
			panelSerialHeader.SuspendLayout();
			SuspendLayout();
			// instructionsControl1
			resources.ApplyResources(instructionsControl1, "instructionsControl1");
			instructionsControl1.BackColor = Color.Transparent;
			instructionsControl1.Name = "instructionsControl1";
			// label2
			label2.BorderColor = Color.FromArgb(60, 0, 0, 0);
			label2.BorderWidth = 1f;
			resources.ApplyResources(label2, "label2");
			label2.Name = "label2";
			label2.RequiredIndicatorAlign = ContentAlignment.TopRight;
			// label3
			label3.BorderColor = Color.FromArgb(60, 0, 0, 0);
			label3.BorderWidth = 1f;
			resources.ApplyResources(label3, "label3");
			label3.Name = "label3";
			label3.RequiredIndicatorAlign = ContentAlignment.TopRight;
			// label4
			label4.BorderColor = Color.FromArgb(60, 0, 0, 0);
			label4.BorderWidth = 1f;
			resources.ApplyResources(label4, "label4");
			label4.Name = "label4";
			label4.RequiredIndicatorAlign = ContentAlignment.TopRight;
			// transducerSetupHeadset
			transducerSetupHeadset.BackColor = Color.Transparent;
			resources.ApplyResources(transducerSetupHeadset, "transducerSetupHeadset");
			transducerSetupHeadset.Name = "transducerSetupHeadset";
			transducerSetupHeadset.Stereo = true;
			// transducerSetupInsertPhone
			transducerSetupInsertPhone.BackColor = Color.Transparent;
			resources.ApplyResources(transducerSetupInsertPhone, "transducerSetupInsertPhone");
			transducerSetupInsertPhone.Name = "transducerSetupInsertPhone";
			transducerSetupInsertPhone.Stereo = true;
			// transducerSetupInsertMasking
			transducerSetupInsertMasking.BackColor = Color.Transparent;
			resources.ApplyResources(transducerSetupInsertMasking, "transducerSetupInsertMasking");
			transducerSetupInsertMasking.Name = "transducerSetupInsertMasking";
			transducerSetupInsertMasking.Stereo = false;
			// transducerSetupBone
			transducerSetupBone.BackColor = Color.Transparent;
			resources.ApplyResources(transducerSetupBone, "transducerSetupBone");
			transducerSetupBone.Name = "transducerSetupBone";
			transducerSetupBone.Stereo = false;
			// transducerSetupHighFrequency
			transducerSetupHighFrequency.BackColor = Color.Transparent;
			resources.ApplyResources(transducerSetupHighFrequency, "transducerSetupHighFrequency");
			transducerSetupHighFrequency.Name = "transducerSetupHighFrequency";
			transducerSetupHighFrequency.Stereo = true;
			// tableLayoutPanel1
			resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
			tableLayoutPanel1.Controls.Add(transducerSetupHeadset, 0, 0);
			tableLayoutPanel1.Controls.Add(transducerSetupInsertMasking, 0, 1);
			tableLayoutPanel1.Controls.Add(transducerSetupBone, 0, 2);
			tableLayoutPanel1.Controls.Add(transducerSetupInsertPhone, 0, 1);
			tableLayoutPanel1.Controls.Add(transducerSetupHighFrequency, 0, 5);
			tableLayoutPanel1.Controls.Add(transducerSetupBone2, 0, 4);
			tableLayoutPanel1.Controls.Add(panelUniqueIdError, 0, 6);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			// transducerSetupBone2
			transducerSetupBone2.BackColor = Color.Transparent;
			resources.ApplyResources(transducerSetupBone2, "transducerSetupBone2");
			transducerSetupBone2.Name = "transducerSetupBone2";
			transducerSetupBone2.Stereo = false;
			// panelUniqueIdError
			panelUniqueIdError.Controls.Add(label1);
			panelUniqueIdError.Controls.Add(buttonProgramHeadset1);
			resources.ApplyResources(panelUniqueIdError, "panelUniqueIdError");
			panelUniqueIdError.Name = "panelUniqueIdError";
			// label1
			label1.BorderColor = Color.FromArgb(60, 0, 0, 0);
			label1.BorderWidth = 1f;
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			label1.RequiredIndicatorAlign = ContentAlignment.TopRight;
			// buttonProgramHeadset1
			buttonProgramHeadset1.ImageTransparentColor = Color.Empty;
			resources.ApplyResources(buttonProgramHeadset1, "buttonProgramHeadset1");
			buttonProgramHeadset1.Name = "buttonProgramHeadset1";
			buttonProgramHeadset1.Click += buttonProgramHeadset1_Click;
			// panelSerialHeader
			panelSerialHeader.Controls.Add(label2);
			panelSerialHeader.Controls.Add(label4);
			panelSerialHeader.Controls.Add(label3);
			resources.ApplyResources(panelSerialHeader, "panelSerialHeader");
			panelSerialHeader.Name = "panelSerialHeader";
			// TransducerSetup
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.Teal;
			Controls.Add(tableLayoutPanel1);
			Controls.Add(instructionsControl1);
			Controls.Add(panelSerialHeader);
			Name = "TransducerSetup";
			tableLayoutPanel1.ResumeLayout(false);
			panelUniqueIdError.ResumeLayout(false);
			panelSerialHeader.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
