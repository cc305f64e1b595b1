/*
 * Acts as a content element whose own surface is only a picture. It wires externally owned
 * protocol and history combo boxes to CombinedLogic. Active and Deactivate show or hide the
 * sidebar and set MainCombinedActive. Combined mode is recalculated from the history selection and
 * unsaved data whenever data changes.
 */
using System;
using System.Windows.Forms;

using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.DeviceSync;
using ZALNERO.Titan.SuiteData;

using ZenveNo.PrintWizard;
using ZALNERO.Titan.Suite.Logic;

namespace ZALNERO.Titan.Suite.UI.CombinedProtocols
{
    public sealed partial class CombinedProtocolsControl : UserControl, IContentElement
    {
	    private readonly ComboBox comboBoxProtocols;
	    private readonly ComboBox comboBoxHistorical;
	    private readonly Control sideBarControl;
	    private readonly CombinedLogic combinedLogic;

		public CombinedProtocolsControl()
		{
            InitializeComponent();
			Dock = DockStyle.Fill;
		}

        /// <summary>
        /// Only this constructor wires events. The parameterless one leaves the logic and combo
        /// fields unset.
        /// </summary>
        public CombinedProtocolsControl(CombinedLogic combinedLogic, Control sideBarControl, ComboBox comboBoxProtocols, ComboBox comboBoxHistorical)
            : this()
        {
			this.combinedLogic = combinedLogic;
	        this.sideBarControl = sideBarControl;
			this.comboBoxProtocols = comboBoxProtocols;
			// An item that is not a CombinedProtocol sets CurrentProtocol to null.
			comboBoxProtocols.SelectedIndexChanged += (sender, args) => combinedLogic.CurrentProtocol = comboBoxProtocols.SelectedItem as CombinedProtocol;
			this.comboBoxHistorical = comboBoxHistorical;
			// The history box is reset to a single entry at index 0. UpdateCombinedMode treats
			// that index as the non-historical view.
			comboBoxHistorical.Items.Clear();
			comboBoxHistorical.Items.Add(Properties.Resources.Actual);
			comboBoxHistorical.SelectedIndex = 0;
			comboBoxHistorical.SelectedIndexChanged += OnSelectedHistoricalChanged;
			this.combinedLogic.CombinedProtocolsChanged += OnCombinedProtocolsChanged;
	        this.combinedLogic.CurrentProtocolChanged += OnCurrentProtocolChanged;
	        this.combinedLogic.RequestDeactivateCombined += OnRequestDeactivateCombined;
	        this.combinedLogic.CombinedModeChanged += OnCombinedModeChanged;
	        this.combinedLogic.DataChanged += OnDataChanged;
        }

	    public Control ContentControl
	    {
		    get { return this; }
	    }

	    public void Active()
	    {
			sideBarControl.Visible = true;
			combinedLogic.MainCombinedActive = true;
	    }

	    /// <summary>
	    /// Always allows deactivation.
	    /// </summary>
	    public bool Deactivate()
	    {
			sideBarControl.Visible = false;
			combinedLogic.MainCombinedActive = false;
			return true;
	    }

	    public bool KeyPressed(Keys key)
	    {
		    return false;
	    }

	    private void OnSelectedHistoricalChanged(object sender, EventArgs eventArgs)
	    {
	    }

	    private void OnCurrentProtocolChanged()
	    {
			comboBoxProtocols.SelectedItem = combinedLogic.CurrentProtocol;
	    }

		private void OnCombinedModeChanged()
		{
			if (!combinedLogic.IsCombinedMode)
			{
				comboBoxHistorical.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Setting cancel vetoes leaving combined mode while data is unsaved.
		/// </summary>
		private void OnRequestDeactivateCombined(ref bool cancel)
		{
			if (combinedLogic.HasUnsavedData)
			{
				cancel = true;
			}
		}

		private void OnDataChanged()
		{
			// Protocol switching is locked while data is unsaved.
			comboBoxProtocols.Enabled = !combinedLogic.HasUnsavedData;
			UpdateCombinedMode();
		}
		private void OnCombinedProtocolsChanged()
		{
			comboBoxProtocols.Items.Clear();
			foreach (var protocol in combinedLogic.CombinedProtocols)
			{
				comboBoxProtocols.Items.Add(protocol);
			}
		}

	    private void UpdateCombinedMode()
	    {
			// With index 0 and no unsaved data the result is false. With index 0 and unsaved data,
			// or any other index, it is true.
			combinedLogic.IsCombinedMode = comboBoxHistorical.SelectedIndex != 0 || combinedLogic.HasUnsavedData;
	    }
    }
}
