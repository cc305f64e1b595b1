/*
 * Shows a fixed-size modal dialog with a drop-down of every RegionCode except Undefined,
 * preselected to Neutral. OK builds an XML document with a RegionalSettings root holding the
 * chosen code, saves it under the common application data folder and closes with DialogResult.OK.
 * Cancel closes without writing anything. Callers read SelectedRegionCode after the dialog
 * returns.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;
using ZenveNo.XmlTools;

namespace ZALNERO.Titan.Suite.UI.RegionalSettings
{
    /// <summary>
    /// Asks once in which region the suite is used; the modules take their regional defaults
    /// from it. OK stores the choice in RegionalSettings.xml in the suite's data folder, where the
    /// suite reads it at every start.
    /// </summary>
    public class RegionalSettingsDialog : GradientForm
    {
        /// <summary>
        /// The list holds boxed RegionCode values rather than strings, so SelectedRegionCode can
        /// cast SelectedItem directly.
        /// </summary>
        private readonly System.Windows.Forms.ComboBox comboBoxRegion;

        public RegionalSettingsDialog()
        {
            Text = "Regional settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 130);

            System.Windows.Forms.Label labelRegion = new System.Windows.Forms.Label
            {
                Text = "Select the region in which the suite is used:",
                BackColor = Color.Transparent,
                Location = new Point(12, 12),
                Size = new Size(336, 20)
            };
            // DropDownList stops typed input, so the selection is always one of the added
            // RegionCode items.
            comboBoxRegion = new System.Windows.Forms.ComboBox
            {
                DropDownStyle = ComboBoxStyle.DropDownList,
                Location = new Point(12, 40),
                Size = new Size(336, 24)
            };
            // Enum.GetValues lists the members in order of their underlying values; Undefined is
            // skipped so it cannot be chosen.
            foreach (RegionCode region in Enum.GetValues(typeof(RegionCode)))
            {
                if (region != RegionCode.Undefined)
                    comboBoxRegion.Items.Add(region);
            }
            // This works because ComboBox compares items with Equals, and boxed enum values are
            // equal when their values are equal.
            comboBoxRegion.SelectedItem = RegionCode.Neutral;

            ZenveNo.UI.Button buttonOK = new ZenveNo.UI.Button
            {
                Text = "OK",
                Size = new Size(90, 26),
                Location = new Point(162, 92),
                Anchor = AnchorStyles.Right | AnchorStyles.Bottom
            };
            // OK has no DialogResult of its own. The handler sets it only after the file is
            // written, so an exception from the save comes before the dialog would close with OK.
            buttonOK.Click += buttonOK_Click;
            ZenveNo.UI.Button buttonCancel = new ZenveNo.UI.Button
            {
                Text = "Cancel",
                DialogResult = DialogResult.Cancel,
                Size = new Size(90, 26),
                Location = new Point(258, 92),
                Anchor = AnchorStyles.Right | AnchorStyles.Bottom
            };
            Controls.Add(labelRegion);
            Controls.Add(comboBoxRegion);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            // Enter runs buttonOK_Click through AcceptButton, and Escape clicks Cancel.
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        public RegionCode SelectedRegionCode
        {
            // The cast holds because only RegionCode values are in the list and one is selected
            // from the start.
            get { return (RegionCode)comboBoxRegion.SelectedItem; }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // XmlDocument.Save does not create missing folders, so this folder has to exist before
            // OK is pressed.
            string settingPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Evrovex\Titan Suite\RegionalSettings.xml";
            XmlDocument doc = XmlHelper.CreateDocument("RegionalSettings");
            XmlHelper.WriteValue(doc.DocumentElement, "RegionCode", SelectedRegionCode);
            doc.Save(settingPath);
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }
    }
}
