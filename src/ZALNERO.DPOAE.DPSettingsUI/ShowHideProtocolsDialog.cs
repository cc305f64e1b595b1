/*
 * Lets the user choose which protocols are shown: every protocol from the shared collection is
 * listed, grouped by region, with a checkbox that is ticked when the protocol is visible. The
 * constructor fills the region caption table first and the list second, and the change flag starts
 * counting only once the form has loaded. On OK with changes, the hidden list is rebuilt from the
 * unticked items, saved and reloaded. OK without changes closes the dialog with Cancel, and
 * nothing is written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.UI;
using ZALNERO.DPOAE.Data.DPSettings;

namespace ZALNERO.DPOAE.DPSettingsUI
{
    public class ShowHideProtocolsDialog : GradientForm
    {
        /// <summary>
        /// Gives the caption of each region's list group. Both Southamerica and ES map to the Spain
        /// caption, so those two regions show groups with the same heading.
        /// </summary>
        private readonly Dictionary<ZenveNo.GeneralSuiteAndModuleInterface.RegionCode, String> dictionary;
        /// <summary>
        /// Set by any checkbox toggle after Load, and read only by okButton_Click to decide whether
        /// anything is written.
        /// </summary>
        private bool hasChanged = false;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView protocolView;
        private ZenveNo.UI.Button cancelButton;
        private ZenveNo.UI.Button okButton;
        private System.Windows.Forms.ColumnHeader columnHeader1;

        public ShowHideProtocolsDialog()
        {
            dictionary = new Dictionary<ZenveNo.GeneralSuiteAndModuleInterface.RegionCode, string>(11);

            InitializeComponent();
            // Must run before LoadProtocols, which looks up group names here.
            InitDictionary();
            // Hooked only at Load so the Checked values set while loading in the constructor are
            // not counted as a user change. Toggling an item and back still counts as one.
            this.Load += (s, a) => protocolView.ItemChecked += (e, x) => hasChanged = true;
            LoadProtocols();
        }

        private void LoadProtocols()
        {
            // Read protocols, sort by region code.
            foreach (var proc in
                ProtocolSettingsCollection.Instance().GetGroupedProtocolList())
            {
                // One group per region; a region code missing from the dictionary throws
                // KeyNotFoundException here.
                var group = new ListViewGroup(dictionary[proc.Key]);
                protocolView.Groups.Add(group);

                foreach (var x in proc.Value)
                {
                    // Checked means shown; Tag keeps the settings object that okButton_Click casts
                    // back to read its Guid.
                    var item = new ListViewItem(x.Key.Name, group)
                    {
                        Checked = x.Value,
                        Tag = x.Key
                    };
                    protocolView.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Add throws on a duplicate key, so each region code can appear here only once.
        /// </summary>
        private void InitDictionary()
        {
            dictionary.Add(ZenveNo.GeneralSuiteAndModuleInterface.RegionCode.DK, ZenveNo.UI.Properties.Keywords.DK);
            dictionary.Add(ZenveNo.GeneralSuiteAndModuleInterface.RegionCode.FR, ZenveNo.UI.Properties.Keywords.France);
            dictionary.Add(ZenveNo.GeneralSuiteAndModuleInterface.RegionCode.DE, ZenveNo.UI.Properties.Keywords.Germany);
            dictionary.Add(ZenveNo.GeneralSuiteAndModuleInterface.RegionCode.Neutral, ZenveNo.UI.Properties.Keywords.All);
            dictionary.Add(ZenveNo.GeneralSuiteAndModuleInterface.RegionCode.Southamerica, ZenveNo.UI.Properties.Keywords.Spain);
            dictionary.Add(ZenveNo.GeneralSuiteAndModuleInterface.RegionCode.ES, ZenveNo.UI.Properties.Keywords.Spain);
            dictionary.Add(ZenveNo.GeneralSuiteAndModuleInterface.RegionCode.UK, ZenveNo.UI.Properties.Keywords.UK);
            dictionary.Add(ZenveNo.GeneralSuiteAndModuleInterface.RegionCode.UserDefined, ZenveNo.UI.Properties.Keywords.UserDefined);
            dictionary.Add(ZenveNo.GeneralSuiteAndModuleInterface.RegionCode.US, ZenveNo.UI.Properties.Keywords.US);
            dictionary.Add(ZenveNo.GeneralSuiteAndModuleInterface.RegionCode.Europe, ZenveNo.UI.Properties.Keywords.Europe);
            dictionary.Add(ZenveNo.GeneralSuiteAndModuleInterface.RegionCode.NorthAmerica, ZenveNo.UI.Properties.Keywords.NorthAmerica);
            dictionary.Add(ZenveNo.GeneralSuiteAndModuleInterface.RegionCode.AU, ZenveNo.UI.Properties.Keywords.AU);
        }

        /// <summary>
        /// The button's DialogResult is OK, so the form closes with OK unless it is set to Cancel
        /// below.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (!hasChanged)
            {
                // the user didn't change anything.
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }
            // Read from the view and set it in the collection
            ProtocolSettingsCollection.Instance().GlobalProtocolSettings.HiddenProtocols.Clear();
            // The hidden list was cleared just above, so it ends up holding exactly the Guid
            // strings of the unticked items. Any earlier hidden entry for a protocol missing from
            // the view is dropped.
            foreach (ListViewItem listViewItem in protocolView.Items)
                if (!listViewItem.Checked)
                    ProtocolSettingsCollection.Instance().GlobalProtocolSettings.HiddenProtocols.Add(((ProtocolSettings)listViewItem.Tag).Guid.ToString());

            // Save it to file
            ProtocolSettingsCollection.Instance().Save();
            // Save runs before Reload, so the new hidden list is written before the collection is
            // read again.
            ProtocolSettingsCollection.Instance().Reload();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up a checkbox list in Details view with no header. OK is the AcceptButton and
        /// Cancel is the CancelButton. Cancel has no Click handler, so it closes with Cancel and
        /// writes nothing.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager Resources = new System.ComponentModel.ComponentResourceManager(typeof(ZALNERO.DPOAE.DPSettingsUI.ShowHideProtocolsDialog));
            this.protocolView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.cancelButton = new ZenveNo.UI.Button();
            this.okButton = new ZenveNo.UI.Button();
            this.SuspendLayout();
            // 
            // protocolView
            // 
            this.protocolView.CheckBoxes = true;
            this.protocolView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.protocolView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            Resources.ApplyResources(this.protocolView, "protocolView");
            this.protocolView.Name = "protocolView";
            this.protocolView.UseCompatibleStateImageBehavior = false;
            this.protocolView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            Resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.ImageTransparentColor = System.Drawing.Color.Empty;
            Resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.ImageTransparentColor = System.Drawing.Color.Empty;
            Resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // ShowHideProtocolsDialog
            // 
            this.AcceptButton = this.okButton;
            Resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.protocolView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowHideProtocolsDialog";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
