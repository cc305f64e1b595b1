/*
 * A dialog that shows an AUDPrintSettings through its radio buttons and check boxes, then copies
 * the user's choices back. A caller first assigns Settings to fill the controls and, once the
 * dialog is done, calls ApplyTo on a settings object. The two members mirror each other field for
 * field. Ear side and test type come back as single values, so a value the controls cannot show
 * changes on the round trip.
 */
using System.Windows.Forms;
using ZALNERO.AUD.AUDCommon.Enums;
using ZALNERO.AUD.AUDTestUIPrint.Data;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDTestUIPrint.UI
{
    /// <summary>
    /// Chooses what an audiogram print element shows: the ear, the frequency range and the
    /// overlays and tables drawn with it.
    /// </summary>
    public partial class AudiogramTypeSelector : Form
    {
        public AudiogramTypeSelector(bool showExtendedHighFrequency)
        {
            InitializeComponent();
            // The extended high frequency range is offered only where the element draws it.
            radioButtonEHF.Visible = showExtendedHighFrequency;
        }

        /// <summary>
        /// Shows the given settings in the dialog.
        /// </summary>
        public AUDPrintSettings Settings
        {
            // The property is write-only; the choices are read back only through ApplyTo.
            set
            {
                radioButtonRight.Checked = value.EarSide == EarSide.Right;
                radioButtonLeft.Checked = value.EarSide == EarSide.Left;
                // Any ear side other than Right or Left shows as Both, and ApplyTo then writes
                // Both.
                radioButtonBoth.Checked = value.EarSide != EarSide.Right && value.EarSide != EarSide.Left;

                radioButtonHighFrequency.Checked = (value.TestTypes & AUDTestType.HighFrequency) != 0;
                // This button is checked from the flag even when the constructor hid it, so
                // ApplyTo can write EHF from an invisible button.
                radioButtonEHF.Checked = (value.TestTypes & AUDTestType.EHF) != 0;
                radioButtonSpeech.Checked = (value.TestTypes & AUDTestType.SpeechIntelligibility) != 0;
                // TestTypes is tested bit by bit. Standard is checked only when none of the three
                // flags is set, for example when only Pure is set.
                radioButtonStandard.Checked = !radioButtonHighFrequency.Checked && !radioButtonEHF.Checked && !radioButtonSpeech.Checked;

                checkBoxMaskingTable.Checked = value.ShowMaskingTable;
                checkBoxAC.Checked = value.ShowACMaskingTable;
                checkBoxBC.Checked = value.ShowBCMaskingTable;
                checkBoxFF.Checked = value.ShowFFMaskingTable;
                checkBoxIP.Checked = value.ShowIPMaskingTable;
                checkBoxSpeechBanana.Checked = value.ShowSpeechBanana;
                checkBoxClassification.Checked = value.ShowClassificationAreas;
                checkBoxMaskedOnly.Checked = value.ShowMaskedThresholdsOnly;
                checkBoxPhonemes.Checked = value.ShowPhonemes;
                checkBoxSounds.Checked = value.ShowSoundExamples;
                checkBoxOffsetBC.Checked = value.OffSetBC;
                textBoxHeader.Text = value.Header;
            }
        }

        /// <summary>
        /// Writes the choices into the settings.
        /// </summary>
        public void ApplyTo(AUDPrintSettings settings)
        {
            if (radioButtonRight.Checked)
                settings.EarSide = EarSide.Right;
            else if (radioButtonLeft.Checked)
                settings.EarSide = EarSide.Left;
            else
                settings.EarSide = EarSide.Both;

            // The first checked button wins, in the order high frequency, EHF, speech. The result
            // replaces TestTypes with one value, so other flag bits are not kept, and standard
            // becomes Pure.
            if (radioButtonHighFrequency.Checked)
                settings.TestTypes = AUDTestType.HighFrequency;
            else if (radioButtonEHF.Checked)
                settings.TestTypes = AUDTestType.EHF;
            else if (radioButtonSpeech.Checked)
                settings.TestTypes = AUDTestType.SpeechIntelligibility;
            else
                settings.TestTypes = AUDTestType.Pure;

            settings.ShowMaskingTable = checkBoxMaskingTable.Checked;
            settings.ShowACMaskingTable = checkBoxAC.Checked;
            settings.ShowBCMaskingTable = checkBoxBC.Checked;
            settings.ShowFFMaskingTable = checkBoxFF.Checked;
            settings.ShowIPMaskingTable = checkBoxIP.Checked;
            settings.ShowSpeechBanana = checkBoxSpeechBanana.Checked;
            settings.ShowClassificationAreas = checkBoxClassification.Checked;
            settings.ShowMaskedThresholdsOnly = checkBoxMaskedOnly.Checked;
            settings.ShowPhonemes = checkBoxPhonemes.Checked;
            settings.ShowSoundExamples = checkBoxSounds.Checked;
            settings.OffSetBC = checkBoxOffsetBC.Checked;
            // A null Header assigned through Settings comes back as an empty string, because a
            // TextBox stores null text as empty.
            settings.Header = textBoxHeader.Text;
        }
    }
}
