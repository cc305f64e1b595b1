using System;
using System.Linq;
using System.Windows.Forms;
using ZenveNo.CommonTools.BitTools;
using ZenveNo.GeneralHardware.Audiometer;
using ZenveNo.GeneralHardware.HardwareCalibration;
using ZenveNo.Logic.Tools;

namespace ZenveNo.UI.CalibrationUi.Test
{
	////////////////////////////////////////////////////////////////////////////////////// 
	//
	/// <summary>
	/// Monitor Output Subsystem Test.
	/// </summary>
	////////////////////////////////////////////////////////////////////////////////////// 
	public partial class MonitorOutputTest : UserControlBase
	{
		////////////////////////////////////////////////////////////////////////////////// 
		//
		#region Private Fields
		// the main monitor output
		private IMonitorOutput mainOutput;

		// the assistant monitor output
		private IMonitorOutput assistantOutput;
		#endregion
		// Private Fields

		////////////////////////////////////////////////////////////////////////////////// 
		//
		#region Contruction
		/// ///////////////////////////////////////////////////////////////////////////////////////////
		// MonitorOutputTest (constructor)
		/// <summary>
		/// Creates the monitor output test control.
		/// </summary>
		public MonitorOutputTest()
		{
			InitializeComponent();
		}
		#endregion
		// Contruction
		////////////////////////////////////////////////////////////////////////////////// 
		//
		#region Attenuator Test
		/// ///////////////////////////////////////////////////////////////////////////////////////////
		// AttenuatorTest (property)
		/// <summary>
		/// This is the setter for the Current System IAttenuatorTest object.
		/// </summary>
		/// 
		public IAttenuatorTest AttenuatorTest
		{
			// Each call appends to the combo boxes again, so this setter is meant to be set once
			// per control.
			set
			{
				// Hide the whole control before touching MonitorOutput, so the fields stay null on
				// a device without the feature.
				if(!value.GetFeatureSupported("MonitorOutput"))
				{
					Visible = false;
					return;
				}

				// our calibrated mainOutput
				mainOutput = value.MonitorOutput;

				// our calibrated assistantOutput
				assistantOutput = value.AssistantMonitorOutput;

				// Without a main output the whole control is hidden and the assistant output is
				// not set up at all.
				if(mainOutput == null)
				{
					Visible = false;
					return;
				}

				// setup the main panels
				SetupOutputs(mainOutput, comboBoxMonitorOutput, panelMonitorOutput);

				SetupRouting(mainOutput, comboBoxRouting, panelRouting);

				SetupVolume(mainOutput, adjustMasterVolume, panelVolume);

				SetupExternal(mainOutput, value, panelExternal);

				// The main panels are already set up at this point, so a missing assistant only
				// hides the right-hand column.
				if(assistantOutput == null)
				{
					panelAssistantOutput.Visible = false;
					panelAssistantRouting.Visible = false;
					panelAssistantVolume.Visible = false;
					panelAssistantExternal.Visible = false;
					return;
				}

				// setup the assistant panels
				SetupOutputs(assistantOutput, comboBoxAssistantOutput, panelAssistantOutput);

				SetupRouting(assistantOutput, comboBoxAssistantRouting, panelAssistantRouting);

				SetupVolume(assistantOutput, adjustAssistantMasterVolume, panelAssistantVolume);

				SetupExternal(assistantOutput, value, panelAssistantExternal);
			}
		}
		#endregion
		// Attenuator Test

		////////////////////////////////////////////////////////////////////////////////// 
		//
		#region Setup Methods
		/// ///////////////////////////////////////////////////////////////////////////////////////////
		// SetupOutputs
		/// <summary>
		/// Fills the given comboBox with the supported outputs of the given monitorOutput.
		/// </summary>
		private void SetupOutputs(IMonitorOutput monitorOutput, ComboBox comboBox, Panel panel)
		{
			foreach(MonitorOutput output in monitorOutput.SupportedOutputs)
			{
				comboBox.Items.Add(new EnumWrapper<MonitorOutput>(output));
			}

			var count = comboBox.Items.Count;
			// With one supported output the selection is still applied and written to the device,
			// even though the panel stays hidden.
			if(count > 0)
			{
				// Assigning SelectedItem raises SelectedIndexChanged, whose handler writes the
				// output back to the device. This is why the fields are assigned before any Setup
				// call. The match only succeeds if EnumWrapper instances with the same value
				// compare equal.
				comboBox.SelectedItem = new EnumWrapper<MonitorOutput>(monitorOutput.Output);
			}

			// only show the panel when there is something to choose
			panel.Visible = count > 1;
		}

		/// ///////////////////////////////////////////////////////////////////////////////////////////
		// SetupRouting
		/// <summary>
		/// Fills the given comboBox with the routing choices, if the given monitorOutput supports routing.
		/// </summary>
		private void SetupRouting(IMonitorOutput monitorOutput, ComboBox comboBox, Panel panel)
		{
			if(!monitorOutput.SupportsMonitorRouting)
			{
				panel.Visible = false;
				return;
			}

			panel.Visible = true;

			// The routing choices are a fixed list in this order, not read from the device.
			comboBox.Items.AddRange(new object[]
			{
				new EnumWrapper<MonitorRouting>(MonitorRouting.Off),
				new EnumWrapper<MonitorRouting>(MonitorRouting.Both),
				new EnumWrapper<MonitorRouting>(MonitorRouting.Left),
				new EnumWrapper<MonitorRouting>(MonitorRouting.Right)
			});

			comboBox.SelectedItem = new EnumWrapper<MonitorRouting>(monitorOutput.MonitorRouting);
		}

		/// ///////////////////////////////////////////////////////////////////////////////////////////
		// SetupVolume
		/// <summary>
		/// Shows the master volume of the given monitorOutput, if it is supported.
		/// </summary>
		private void SetupVolume(IMonitorOutput monitorOutput, AdjustControl adjust, Panel panel)
		{
			if(!monitorOutput.SupportsMasterVolume)
			{
				panel.Visible = false;
				return;
			}

			panel.Visible = true;

			// This raises ValueChanged, whose handler writes the same volume back to the device.
			// The designer limits the control to 0 to 100 in steps of 1.
			adjust.Value = monitorOutput.MasterVolume;
		}

		/// ///////////////////////////////////////////////////////////////////////////////////////////
		// SetupExternal
		/// <summary>
		/// Sets up the external input check boxes of the given panel, if external input is supported.
		/// </summary>
		private void SetupExternal(IMonitorOutput monitorOutput, IAttenuatorTest attenuatorTest, Panel panel)
		{
			if(!monitorOutput.SupportsExternalInput)
			{
				panel.Visible = false;
				return;
			}

			panel.Visible = true;

			// the number of available inputs
			var inputCount = attenuatorTest.Inputs.Length;

			// the last input is the talk back input, if it is fully controlled
			var talkBackIndex = attenuatorTest.GetFeatureSupported("Full TalkBack InputControl") ? inputCount - 1 : -1;

			foreach(var checkBox in panel.Controls.OfType<CheckBox>())
			{
				var index = GetIndex(checkBox);

				// Tags 1 to 5 map to indexes 0 to 4. With 3 inputs, boxes 4 and 5 are hidden, and
				// only five inputs can ever be shown. Hidden boxes still have Enabled and Checked
				// set below.
				checkBox.Visible = index < inputCount;

				if(index == talkBackIndex)
				{
					checkBox.Enabled = false;
					// Checking the box raises CheckedChanged, which sets the talk-back bit in the
					// device mask. Disabling the box keeps the user from clearing it.
					checkBox.Checked = true;
				}
				else
				{
					checkBox.Enabled = true;
					// The boxes start unchecked, so this raises no event and no bits are cleared
					// on first setup. The boxes do not reflect the mask already in the device.
					checkBox.Checked = false;
				}
			}
		}
		#endregion
		// Setup Methods

		////////////////////////////////////////////////////////////////////////////////// 
		//
		#region Event Handlers
		/// ///////////////////////////////////////////////////////////////////////////////////////////
		// comboBoxMonitorOutput_SelectedIndexChanged
		/// <summary>
		/// This event handler occurs when the user changes the selected item in the comboBoxMonitorOutput control.
		/// </summary>
		private void comboBoxMonitorOutput_SelectedIndexChanged(object sender, EventArgs e)
		{
			var index = (MonitorOutput) (EnumWrapper<MonitorOutput>) comboBoxMonitorOutput.SelectedItem;

			// Every selection change goes straight to the device; there is no separate apply step.
			mainOutput.Output = index;
		}

		/// ///////////////////////////////////////////////////////////////////////////////////////////
		// comboBoxAssistantOutput_SelectedIndexChanged
		/// <summary>
		/// This event handler occurs when the user changes the selected item in the comboBoxAssistantOutput control.
		/// </summary>
		private void comboBoxAssistantOutput_SelectedIndexChanged(object sender, EventArgs e)
		{
			var index = (MonitorOutput) (EnumWrapper<MonitorOutput>) comboBoxAssistantOutput.SelectedItem;

			assistantOutput.Output = index;
		}

		/// ///////////////////////////////////////////////////////////////////////////////////////////
		// comboBoxRouting_SelectedIndexChanged
		/// <summary>
		/// This event handler occurs when the user changes the selected item in the comboBoxRouting control.
		/// </summary>
		private void comboBoxRouting_SelectedIndexChanged(object sender, EventArgs e)
		{
			var routing = (MonitorRouting) (EnumWrapper<MonitorRouting>) comboBoxRouting.SelectedItem;

			mainOutput.MonitorRouting = routing;
		}

		/// ///////////////////////////////////////////////////////////////////////////////////////////
		// comboBoxAssistantRouting_SelectedIndexChanged
		/// <summary>
		/// This event handler occurs when the user changes the selected item in the comboBoxAssistantRouting control.
		/// </summary>
		private void comboBoxAssistantRouting_SelectedIndexChanged(object sender, EventArgs e)
		{
			var routing = (MonitorRouting) (EnumWrapper<MonitorRouting>) comboBoxAssistantRouting.SelectedItem;

			assistantOutput.MonitorRouting = routing;
		}

		/// ///////////////////////////////////////////////////////////////////////////////////////////
		// OnMasterVolumeChanged
		/// <summary>
		/// This event handler occurs when the user changes the value in the MasterVolume control.
		/// </summary>
		private void OnMasterVolumeChanged(object sender, EventArgs e)
		{
			mainOutput.MasterVolume = adjustMasterVolume.Value;
		}

		/// ///////////////////////////////////////////////////////////////////////////////////////////
		// OnAssistantMasterVolumeChanged
		/// <summary>
		/// This event handler occurs when the user changes the value in the AssistantMasterVolume control.
		/// </summary>
		private void OnAssistantMasterVolumeChanged(object sender, EventArgs e)
		{
			assistantOutput.MasterVolume = adjustAssistantMasterVolume.Value;
		}

		/// ///////////////////////////////////////////////////////////////////////////////////////////
		// OnExternalCheckedChanged
		/// <summary>
		/// This event handler occurs when the user changes the Checked state on any of the external checkboxes.
		/// </summary>
		private void OnExternalCheckedChanged(object sender, EventArgs e)
		{
			// Main and assistant boxes are wired to separate handlers, so each one only changes
			// the mask of its own output.
			SetExternalBits(sender, mainOutput);
		}

		/// ///////////////////////////////////////////////////////////////////////////////////////////
		// OnExternalAssistantCheckedChanged
		/// <summary>
		/// This event handler occurs when the user changes the Checked state on any of the external assistant checkboxes.
		/// </summary>
		private void OnExternalAssistantCheckedChanged(object sender, EventArgs e)
		{
			SetExternalBits(sender, assistantOutput);
		}
		#endregion
		// Event Handlers

		////////////////////////////////////////////////////////////////////////////////// 
		//
		#region Helper Methods
		/// ///////////////////////////////////////////////////////////////////////////////////////////
		// SetExternalBits
		/// <summary>
		/// Helper function to setup the ExternalInputMask in the given monitorOutput.
		/// </summary>
		private static void SetExternalBits(object sender, IMonitorOutput monitorOutput)
		{
			var cb = sender as CheckBox;
			if(cb == null)
			{
				// Only CheckBox senders are expected, because the designer wires this to the
				// external check boxes alone.
				throw new ArgumentException("CheckBox is null");
			}

			// our current external input mask
			var mask = monitorOutput.ExternalInputMask;

			// our current check box index
			var index = GetIndex(cb);

			// the bit mask for the given index
			var bits = BitHelper.GetBitmask(index);

			// Read, modify, write: only this box's bits change, and every other input keeps its
			// current bit in the device mask.
			if(cb.Checked)
			{
				// turn on the asserted bits
				mask |= bits;
			}
			else
			{
				// turn off the asserted bits
				mask &= ~bits;
			}

			// let the hardware know about it
			monitorOutput.ExternalInputMask = mask;
		}

		/// ///////////////////////////////////////////////////////////////////////////////////////////
		// GetIndex
		/// <summary>
		/// Helper function to get the index of the given checkBox by parsing the tag value.
		/// </summary>
		private static int GetIndex(CheckBox checkBox)
		{
			// our check boxes are indexed from 1...x
			var index = int.Parse(checkBox.Tag.ToString()) - 1;

			// A tag of "3" yields 2. A missing or non-numeric tag throws, so every external check
			// box needs a numeric tag.
			return index;
		}
		#endregion
		// Helper Methods
	}
}
