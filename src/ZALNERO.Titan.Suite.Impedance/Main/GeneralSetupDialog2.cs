/*
 * Builds a fixed-size dialog in code that edits the default ear with two radio buttons and the
 * print-to-PDF choices with a checkbox, a folder path with a browse button, and an open-after
 * checkbox. The caller gives it EarSettings and PrintToFileSettings, shows it, and after OK reads
 * EarSide and PrintToFileSettings. The chosen ear is never written into the IEarSettings object;
 * it is read only from the radio buttons. The path field, the browse button and the open-after box
 * are enabled only while print-to-file is checked. EnableFileFields keeps them in step at
 * construction, on each toggle and after settings are loaded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard.GeneralPrintElements.Data;

namespace ZALNERO.Titan.Suite.Impedance.Main
{
    /// <summary>
    /// The general setup of the impedance module: the ear tested first after a start, and
    /// printing to a PDF file instead of the printer (folder, and whether the file is opened
    /// after it is made).
    /// </summary>
    public class GeneralSetupDialog2 : ZenveNo.UI.GradientForm
    {
        private readonly ZenveNo.UI.RadioButton radioButtonLeft = new ZenveNo.UI.RadioButton();
        private readonly ZenveNo.UI.RadioButton radioButtonRight = new ZenveNo.UI.RadioButton();
        private readonly ZenveNo.UI.CheckBox checkBoxPrintToFile = new ZenveNo.UI.CheckBox();
        private readonly ZenveNo.UI.TextBox textBoxPath = new ZenveNo.UI.TextBox();
        private readonly ZenveNo.UI.Button buttonBrowse = new ZenveNo.UI.Button();
        private readonly ZenveNo.UI.CheckBox checkBoxOpenAfterCreation = new ZenveNo.UI.CheckBox();
        /// <summary>
        /// Only stored and handed back by the EarSettings getter; nothing in the dialog changes
        /// this object.
        /// </summary>
        private IEarSettings earSettings;
        /// <summary>
        /// Starts as a new object, so the getter works even if the setter is never called. The
        /// setter replaces it with the caller's object, which the getter then fills in place.
        /// </summary>
        private PrintToFileSettings printToFileSettings = new PrintToFileSettings();

        public GeneralSetupDialog2()
        {
            Text = Properties.Resources.str_GeneralSetUp;

            ZenveNo.UI.GroupBox groupBoxEar = new ZenveNo.UI.GroupBox();
            groupBoxEar.Text = "Default ear";
            groupBoxEar.ForeColor = Color.White;
            groupBoxEar.Location = new Point(12, 12);
            groupBoxEar.Size = new Size(376, 55);
            radioButtonLeft.Text = Properties.Resources.str_Left;
            radioButtonLeft.Location = new Point(15, 22);
            radioButtonLeft.Size = new Size(150, 24);
            radioButtonRight.Text = Properties.Resources.str_Right;
            radioButtonRight.Location = new Point(180, 22);
            radioButtonRight.Size = new Size(150, 24);
            groupBoxEar.Controls.Add(radioButtonLeft);
            groupBoxEar.Controls.Add(radioButtonRight);
            Controls.Add(groupBoxEar);

            ZenveNo.UI.GroupBox groupBoxPdf = new ZenveNo.UI.GroupBox();
            groupBoxPdf.Text = "PDF";
            groupBoxPdf.ForeColor = Color.White;
            groupBoxPdf.Location = new Point(12, 75);
            groupBoxPdf.Size = new Size(376, 115);
            checkBoxPrintToFile.Text = "Print to a PDF file";
            checkBoxPrintToFile.Location = new Point(15, 22);
            checkBoxPrintToFile.Size = new Size(340, 24);
            // Updates the path, browse and open-after fields each time the user toggles the box.
            checkBoxPrintToFile.CheckedChanged += (s, e) => EnableFileFields();
            textBoxPath.Location = new Point(15, 52);
            textBoxPath.Size = new Size(260, 22);
            buttonBrowse.Text = "...";
            buttonBrowse.Location = new Point(285, 50);
            buttonBrowse.Size = new Size(70, 26);
            buttonBrowse.Click += buttonBrowse_Click;
            checkBoxOpenAfterCreation.Text = "Open the file after it is made";
            checkBoxOpenAfterCreation.Location = new Point(15, 82);
            checkBoxOpenAfterCreation.Size = new Size(340, 24);
            groupBoxPdf.Controls.Add(checkBoxPrintToFile);
            groupBoxPdf.Controls.Add(textBoxPath);
            groupBoxPdf.Controls.Add(buttonBrowse);
            groupBoxPdf.Controls.Add(checkBoxOpenAfterCreation);
            Controls.Add(groupBoxPdf);

            // DialogResult on each button closes the modal dialog with that result without a click
            // handler. AcceptButton and CancelButton below tie Enter and Esc to them.
            ZenveNo.UI.Button ok = new ZenveNo.UI.Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(198, 205), Size = new Size(90, 28) };
            ZenveNo.UI.Button cancel = new ZenveNo.UI.Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(298, 205), Size = new Size(90, 28) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 245);
            // Run once here so the file fields match the box's starting state before any settings
            // are given.
            EnableFileFields();
        }

        /// <summary>
        /// The ear settings of the suite; the default ear is shown checked.
        /// </summary>
        public IEarSettings EarSettings
        {
            get { return earSettings; }
            set
            {
                earSettings = value;
                // A null object, or any side that is not Left (Right or Undefined), checks Right.
                // Right is therefore the fallback.
                if (earSettings != null && earSettings.DefaultEarSide == EarSide.Left)
                    radioButtonLeft.Checked = true;
                else
                    radioButtonRight.Checked = true;
            }
        }

        /// <summary>
        /// The ear chosen as default.
        /// </summary>
        public EarSide EarSide
        {
            // Anything but a checked Left button reads as Right, so this never returns Undefined.
            get { return radioButtonLeft.Checked ? EarSide.Left : EarSide.Right; }
        }

        /// <summary>
        /// Read back with the choices of the dialog; the given object is the one filled.
        /// </summary>
        public PrintToFileSettings PrintToFileSettings
        {
            get
            {
                // Copies the current control values into the stored object on every read. The
                // object passed to the setter is therefore changed in place, even if the dialog is
                // cancelled.
                printToFileSettings.Enabled = checkBoxPrintToFile.Checked;
                printToFileSettings.Path = textBoxPath.Text;
                printToFileSettings.OpenAfterCreation = checkBoxOpenAfterCreation.Checked;
                return printToFileSettings;
            }
            set
            {
                // value must not be null, because its members are read just below. Keeping the
                // caller's object lets the getter fill that same instance.
                printToFileSettings = value;
                checkBoxPrintToFile.Checked = value.Enabled;
                textBoxPath.Text = value.Path;
                checkBoxOpenAfterCreation.Checked = value.OpenAfterCreation;
                // Re-run because setting Checked to the value it already has may raise no
                // CheckedChanged event.
                EnableFileFields();
            }
        }

        private void EnableFileFields()
        {
            // A chained assignment, so the three file fields all take the box's checked state.
            textBoxPath.Enabled = buttonBrowse.Enabled = checkBoxOpenAfterCreation.Enabled = checkBoxPrintToFile.Checked;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // Opens the folder browser at the typed path; on Cancel the text box is left as it
                // was.
                dialog.SelectedPath = textBoxPath.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    textBoxPath.Text = dialog.SelectedPath;
            }
        }
    }
}
