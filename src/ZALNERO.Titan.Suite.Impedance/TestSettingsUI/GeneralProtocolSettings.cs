/*
 * Dialog for choosing automatic or manual start on a ProtocolSettings object, writing its
 * TitanSettingState only when Save is clicked. The constructor picks a radio button from the
 * current state, and any later radio change enables Save; Cancel closes without writing.
 */
using System;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    public partial class GeneralProtocolSettings : ZenveNo.UI.GradientForm
    {
        #region ATTRIBUTES

        ProtocolSettings settings;

        #endregion

        /// <summary>
        /// Leaves settings unset; only the other constructor supplies the object Save writes to.
        /// </summary>
        public GeneralProtocolSettings()
        {
            InitializeComponent();
        }

        public GeneralProtocolSettings(ProtocolSettings protocolSettings)
        {
            InitializeComponent();
            settings = protocolSettings;
            if (settings.TitanSettingState == TitanSettingState.Active)
                this.radioButtonAutomaticStart.Checked = true;
            else
                this.radioButtonManualStart.Checked = true;
            // Checking a radio button above raises CheckedChanged, which enables Save, so it is
            // disabled again afterwards.
            buttonSave.Enabled = false;
        }

        private void radioButtonAutomaticStart_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void radioButtonManualStart_CheckedChanged(object sender, EventArgs e)
        {
            PropertyChanged();
        }

        private void PropertyChanged()
        {
            buttonSave.Enabled = true;
        }

        public void SetReadOnly()
        {
            radioButtonAutomaticStart.Enabled = false;
            radioButtonManualStart.Enabled = false;
        }

        #region METHODS

        private void Save()
        {
            // A state other than Active loads as manual and saves as Non_Active.
            if (this.radioButtonAutomaticStart.Checked == true)
                settings.TitanSettingState = TitanSettingState.Active;
            else
                settings.TitanSettingState = TitanSettingState.Non_Active;
        }

        #endregion

        #region EVENTS

        private void buttonSave_Click(object sender, EventArgs e)
        {
            this.Save();
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

    }
}
