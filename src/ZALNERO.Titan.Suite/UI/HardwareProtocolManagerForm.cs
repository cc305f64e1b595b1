/*
 * Lets the user copy protocols from a catalogue of module and combined protocols into the device's
 * combined protocol list, then reorder or remove them and save the list to the hardware. Every
 * edit goes through combinedProtocols, and ReadHwProtocols then rebuilds the right-hand list from
 * it and enables Apply to mark unsaved work. Apply saves to the device, and closing the form with
 * OK or Cancel saves or asks about any pending changes.
 */
using System;
using System.Windows.Forms;

using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.DeviceSync;
using ModuleId = ZenveNo.DatabaseInterface.ModuleId;

using ZALNERO.Titan.SuiteData;
using ZALNERO.Titan.Suite.Logic;

using ZALNERO.Titan.SuiteControls;

namespace ZALNERO.Titan.Suite.UI
{
	public partial class HardwareProtocolManagerForm : ZenveNo.UI.GradientForm
	{
		#region Fields
		MainLogic mainLogic;
		/// <summary>
		/// Device-side list that every add, move and remove edits; listHwProtocols is only a view
		/// rebuilt from it.
		/// </summary>
		ICombinedProtocolList combinedProtocols;
		/// <summary>
		/// Marks entries not yet saved to the device; created in the constructor and disposed when
		/// the form closes.
		/// </summary>
		System.Drawing.Font boldFont;
		#endregion

		#region Constructor

		public HardwareProtocolManagerForm(MainLogic mainLogic)
		{
			InitializeComponent();
			this.DoubleBuffered = true;
			boldFont = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);
			// Initialize must run before SetHardware, which reads mainLogic.DeviceSync.
			Initialize(mainLogic);
			SetHardware(mainLogic.Hardware);
            buttonRemove.Enabled = buttonAdd.Enabled = buttonOK.Enabled
                = !(mainLogic.Hardware.ConnectionType == ConnectionType.None);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Rebuilds the catalogue list with one group per module, skipping ModuleId.None, and a
		/// final Combined group. Each item's Tag holds the CombinedProtocol that buttonAdd_Click
		/// reads.
		/// </summary>
		private void LoadModuleProtocols()
		{
			MainData mainData = MainData.Instance;
			mainData.LoadProtocols();
			listProtocols.SuspendLayout();
			listProtocols.Items.Clear();
			listProtocols.Groups.Clear();

            foreach (ZenveNo.ModuleControlInterface.IModule module in mainData.Modules)
			{
                if (module.ModuleId != ZenveNo.DatabaseInterface.ModuleId.None)
				{
					ListViewGroup group = new ListViewGroup(module.ModuleName);
					listProtocols.Groups.Add(group);
					foreach (CombinedProtocol p in mainData.GetModuleProtocols(module.ModuleId))
					{
						ListViewItem item = new ListViewItem(p.ToString(), group);
						item.Tag = p;
						listProtocols.Items.Add(item);
					}
				}
			}

			ListViewGroup combinedGroup = new ListViewGroup(Properties.Resources.Combined);
			listProtocols.Groups.Add(combinedGroup);
			foreach (CombinedProtocol p in mainData.CombinedProtocols)
			{
				ListViewItem item = new ListViewItem(p.ToString(), combinedGroup);
				item.Tag = p;
				listProtocols.Items.Add(item);
			}

			listProtocols.ResumeLayout();
		}

		internal void Initialize(MainLogic mainLogic)
		{
			this.mainLogic = mainLogic;
		}

		internal void SetHardware(IGeneralHardware hardware)
		{
			combinedProtocols = mainLogic.DeviceSync.CombinedProtocolList;
			listHwProtocols.Items.Clear();
			LoadModuleProtocols();
			// The catalogue is loaded even when disconnected, but the device list stays empty and
			// nothing can be applied.
			if (!hardware.Connected)
			{
				buttonApply.Enabled = false;
				return;
			}
			combinedProtocols.Load();
			ReadHwProtocols();
			// ReadHwProtocols enables Apply, so it is turned off again here because a freshly
			// loaded list has nothing to save.
			buttonApply.Enabled = false;
		}
		#endregion

		#region Event Handlers
		private void buttonAdd_Click(object sender, EventArgs e)
		{
			// Mouse clicks other than the left button are ignored; null args, as passed from the
			// closing handlers, pass through.
			if (e != null)
				if (e.GetType() == typeof(MouseEventArgs))
					if (((MouseEventArgs)e).Button != MouseButtons.Left)
						return;
			
			// Counts every selected item, including ones whose name already exists, so 240
			// existing plus 11 selected gives 251 and is refused.
			int count = listProtocols.SelectedIndices.Count + combinedProtocols.Count;
			if (count > 250)
			{
				TitanMessageBox.Show(this, Properties.Resources.ErrorTooManyProtocols,
					System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			foreach (ListViewItem item in listProtocols.SelectedItems)
			{
				CombinedProtocol p = (CombinedProtocol)item.Tag;
				if (combinedProtocols.Contains(p.Name))
				{
					string msg = string.Format(Properties.Resources.ProtocolAlreadyExistsReplace, p.Name);
					DialogResult result = TitanMessageBox.Show(this, msg,
						System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					// Answering Yes goes on to add a protocol under the same name; No skips only
					// this item.
					if (result == DialogResult.No)
						continue;
				}
				// Rebuilds the catalogue entry on the device: one protocol per module protocol,
				// its setup filled in by that module, then its tests placed at their positions.
				ICombinedProtocol cp = combinedProtocols.NewCombinedProtocol(p.Name, ModuleId.None);
                foreach (ZALNERO.Titan.SuiteData.Protocol dataProtocol in p.Protocols)
				{
					ZenveNo.ModuleControlInterface.IModule module = dataProtocol.Module;
					IProtocol protocol = cp.AddProtocol(module.ModuleId);
					module.ModuleSync.GetProtocolSetup(dataProtocol.Name, protocol);
					// setupIndex walks only this module's test setups, while dataTestIndex is the test's
					// position across all modules. For tests from modules A, B, A, module A's
					// setups 0 and 1 are added at positions 0 and 2.
					int setupIndex = 0;
					int dataTestIndex = 0;
					foreach (Test dataTest in p.Tests)
					{
						if (dataTest.ModuleId == protocol.ModuleId)
						{
							cp.AddTest(protocol.TestSetups[setupIndex], dataTestIndex);
							setupIndex++;
						}
						dataTestIndex++;
					}
				}
			}
			ReadHwProtocols();
		}

		private void buttonUp_Click(object sender, EventArgs e)
		{
			if (e != null)
				if (e.GetType() == typeof(MouseEventArgs))
					if (((MouseEventArgs)e).Button != MouseButtons.Left)
						return;

			if (listHwProtocols.SelectedIndices.Count == 0)
				return;
			// Only the first selected entry moves. It is selected again at its new index because
			// ReadHwProtocols clears the list.
			int itemIndex = listHwProtocols.SelectedIndices[0];
			if (itemIndex == 0)
				return;
			combinedProtocols.Swap(itemIndex, itemIndex - 1);
			ReadHwProtocols();
			listHwProtocols.SelectedIndices.Add(itemIndex - 1);
		}

		private void buttonDown_Click(object sender, EventArgs e)
		{
			if (e != null)
				if (e.GetType() == typeof(MouseEventArgs))
					if (((MouseEventArgs)e).Button != MouseButtons.Left)
						return;

			if (listHwProtocols.SelectedIndices.Count == 0)
				return;
			int itemIndex = listHwProtocols.SelectedIndices[0];
			// The last entry cannot move further down.
			if (itemIndex == listHwProtocols.Items.Count - 1)
				return;
			combinedProtocols.Swap(itemIndex, itemIndex + 1);
			ReadHwProtocols();
			listHwProtocols.SelectedIndices.Add(itemIndex + 1);
		}

		private void buttonRemove_Click(object sender, EventArgs e)
		{
			if (e != null)
				if (e.GetType() == typeof(MouseEventArgs))
					if (((MouseEventArgs)e).Button != MouseButtons.Left)
						return;

			if (listHwProtocols.SelectedIndices.Count == 0)
				return;
			int selectedCount = listHwProtocols.SelectedIndices.Count;
			int[] itemIndices = new int[selectedCount];
			for (int index = 0; index < selectedCount; index++)
				itemIndices[index] = listHwProtocols.SelectedIndices[index];
			// Removing from the highest index down keeps the lower indices valid; for selected 1
			// and 3, index 3 goes first so index 1 still names the same entry.
			Array.Sort(itemIndices);
			for (int index = selectedCount - 1; index >= 0; index--)
				combinedProtocols.RemoveCombinedProtocol(itemIndices[index]);
			ReadHwProtocols();
		}

		/// <summary>
		/// Rebuilding clears the selection, so Up and Down are enabled whenever entries exist until
		/// SelectedIndexChanged narrows them. Apply is left enabled, so callers with nothing to
		/// save must disable it afterwards.
		/// </summary>
		private void ReadHwProtocols()
		{
			listHwProtocols.SuspendLayout();
			listHwProtocols.Items.Clear();
			foreach (ICombinedProtocol p in combinedProtocols.Protocols)
			{
				var item = listHwProtocols.Items.Add(p.ToString());
				if (!p.ChangesSaved)
					item.Font = boldFont;
			}
			if (listHwProtocols.Items.Count > 0)
			{
				buttonUp.Enabled = true;
				buttonDown.Enabled = true;
			}
			else
			{
				buttonUp.Enabled = false;
				buttonDown.Enabled = false;
			}
			listHwProtocols.ResumeLayout();
			buttonApply.Enabled = true;
		}

		private void listProtocols_DoubleClick(object sender, EventArgs e)
		{
			// Double-clicking adds the selected catalogue items only when adding is allowed, that
			// is, when there is a connection.
			if (buttonAdd.Enabled)
				buttonAdd_Click(sender, e);
		}

		private void buttonApply_Click(object sender, EventArgs e)
		{
			try
			{
				if (e != null)
					if (e.GetType() == typeof(MouseEventArgs))
						if (((MouseEventArgs)e).Button != MouseButtons.Left)
							return;

				// If the firmware rejects the transfer, the catch below reports it and Apply stays
				// enabled. Any other exception is not caught here.
				combinedProtocols.Save();
                TitanMessageBox.Show(this, Properties.Resources.TransferCompletedSuccessfully,
					System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
				// Rereads so that the bold markers reflect the saved state.
				ReadHwProtocols();
				buttonApply.Enabled = false;
			}
			catch (NotSupportedByFirmwareException)
			{
                TitanMessageBox.Show(this, Properties.Resources.ProtocolTransferFailed,
					System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void listHwProtocols_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Moving needs exactly one selected entry, while removing works on any number.
			bool hasOne = listHwProtocols.SelectedItems.Count == 1;
			buttonUp.Enabled = hasOne;
			buttonDown.Enabled = hasOne;
			buttonRemove.Enabled = listHwProtocols.SelectedItems.Count >= 1;
		}

		private void HardwareProtocolManagerForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// DialogResult comes from the OK or Cancel button; any other result closes without
			// checks.
			switch (DialogResult)
			{
				case System.Windows.Forms.DialogResult.OK:
					CloseOk(e);
					break;
				case System.Windows.Forms.DialogResult.Cancel:
					CloseCancel(e);
					break;
			}
		}

		/// <summary>
		/// An enabled Apply means unsaved edits, which are saved before closing. The form still
		/// closes even if the save fails.
		/// </summary>
		private void CloseOk(FormClosingEventArgs e)
		{
			if (buttonApply.Enabled)
				buttonApply_Click(null, null);
			return;
		}

		/// <summary>
		/// Yes saves then closes, No discards the edits, and Cancel keeps the form open.
		/// </summary>
		private void CloseCancel(FormClosingEventArgs e)
		{
			if (buttonApply.Enabled)
			{
                DialogResult result = TitanMessageBox.Show(this, Properties.Resources.DoYouWantToSaveChanges,
					System.Windows.Forms.MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				switch (result)
				{
					case System.Windows.Forms.DialogResult.Yes:
						buttonApply_Click(null, null);
						break;
					case System.Windows.Forms.DialogResult.Cancel:
						e.Cancel = true;
						break;
				}
			}
		}

		private void HardwareProtocolManagerForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			boldFont.Dispose();
		}
		#endregion
	}
}
