using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenveNo.GeneralHardware.DeviceSync;
using ModuleId = ZenveNo.DatabaseInterface.ModuleId;
using ZALNERO.Titan.SuiteData;

namespace ZALNERO.Titan.Suite.UI.CombinedProtocols
{
	public sealed partial class ProtocolSelectControl : UserControl
	{
		public ProtocolSelectControl()
		{
			InitializeComponent();
			DoubleBuffered = true;
		}

		/// <summary>
		/// The event occurred when new protocol was added
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Category("Action")]
		[Localizable(false)]
		public event ProtocolAddedDelegate ProtocolAdded;

		/// <summary>
		/// The event occurred when some protocol was removed
		/// </summary>
		[Category("Action")]
		[Browsable(true)]
		[Localizable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public event ProtocolRemovedDelegate ProtocolRemoved;

		/// <summary>
		/// Gets or sets Text for the control.
		/// </summary>
		/// <returns>The text associated with this control. The default is the empty string ("").</returns> 
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Category("Appearance")]
		[Localizable(true)]
		[DefaultValue("Label")]
		[Description("Text for the control")]
		public override string Text
		{
			get { return label.Text; }
			set { label.Text = value; }
		}

		///<summary>
		/// Module with which control is working with
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Category("Data")]
		[Localizable(false)]
		[DefaultValue("Undefined")]
		public ModuleId ModuleId { get; set; }

		public ZenveNo.UI.ComboBox ComboBox
		{
			get { return comboBox; }
		}

		/// <summary>
		/// Method for changing the state of 
		/// buttons after finishing or canceling editing
		/// </summary>
		public void ChangeActiveButtons(bool addActive, bool deleteActive)
		{
			buttonAddProtocol.Enabled = addActive;
			buttonDeleteProtocol.Enabled = deleteActive;
		}
		
		private void buttonAddProtocol_Click(object sender, EventArgs e)
		{
			// Nothing happens when no item is selected or the selected item is not a Protocol; the
			// buttons keep their state.
			var protocol = comboBox.SelectedItem as Protocol;
			if (protocol == null)
			{
				return;
			}
			// Subscribers are optional; the buttons are switched below even when nobody listens.
			if (ProtocolAdded != null)
			{
				ProtocolAdded(ModuleId, protocol);
			}
			// After adding, only Delete is offered until the protocol is removed again, so the
			// panel holds one protocol per module.
			ChangeActiveButtons(false, true);
		}

		private void buttonDeleteProtocol_Click(object sender, EventArgs e)
		{
			if (ProtocolRemoved != null)
			{
				// Only the module id is passed, since the module holds a single protocol.
				ProtocolRemoved(ModuleId);
			}
			ChangeActiveButtons(true, false);
		}
	}
}
