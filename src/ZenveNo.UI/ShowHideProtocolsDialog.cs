/*
 * A dialog that lets the user move protocol names between a hidden list, grouped by region, and an
 * ordered shown list, and reorder the shown names. The constructor splits the region-keyed input
 * by each name's bool flag. Show, Hide, Up and Down edit shownProtocols and then call
 * UpdateListViews, which rebuilds the list views from it. The shown list view is assumed to mirror
 * shownProtocols index for index. OK copies the final view contents into the lists exposed by
 * HiddenProtocolList and ShownProtocolList.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI.Properties;

namespace ZenveNo.UI
{
    public class ShowHideProtocolsDialog : GradientForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView listViewHiddenProtocols;
        private Button cancelButton;
        private Button okButton;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ListView listViewShownProtocols;
        private Button buttonHide;
        private Button buttonShow;
        private GroupBox groupBoxHiddenProtocols;
        private GroupBox groupBoxShownProtocols;
        private Button buttonUp;
        private Button buttonDown;
        private System.Windows.Forms.ColumnHeader columnHeader2;

        /// <summary>
        /// Returns the live list rather than a copy. It is only filled from the views by OK or by a
        /// Show/Hide rebuild.
        /// </summary>
        public List<string> HiddenProtocolList => hiddenProtocols;

        /// <summary>
        /// Returns the live list, so it also reflects edits made before Cancel.
        /// </summary>
        public List<string> ShownProtocolList => shownProtocols;

        /// <summary>
        /// Maps each region to the caption of its group in the hidden list view; any region missing
        /// here makes the indexer throw KeyNotFoundException when groups are built.
        /// </summary>
        private Dictionary<RegionCode, string> Dictionary; 

        private List<string> hiddenProtocols;
        private List<string> shownProtocols;

        /// <summary>
        /// Holds the caller's own inner sorted lists, which UpdateListViews reads to rebuild the
        /// hidden view.
        /// </summary>
        private SortedList<RegionCode, SortedList<string, bool>> totalProtocolList; 

        /// <summary>
        /// Builds the lookup and empty lists; the other constructor chains here, so Dictionary
        /// exists before its body uses it.
        /// </summary>
        public ShowHideProtocolsDialog()
        {
            InitializeComponent();
            
            InitDictionary();

            hiddenProtocols = new List<string>();
            shownProtocols = new List<string>();

            totalProtocolList = new SortedList<RegionCode, SortedList<string, bool>>();
        }

        /// <summary>
        /// Changes the caller's protocolsToShow in place. Names flagged true are appended if
        /// absent, and names flagged false are removed from it and listed as hidden. Names in no
        /// region stay shown. For example, with A:false, B:true and protocolsToShow [C, A], the
        /// hidden view gets A and the shown list becomes [C, B].
        /// </summary>
        public ShowHideProtocolsDialog(SortedList<RegionCode, SortedList<string, bool>> allProtocols, List<string> protocolsToShow) : this()
        {
            foreach (KeyValuePair<RegionCode, SortedList<string, bool>> pair in allProtocols)
            {
                ListViewGroup group = new ListViewGroup(Dictionary[pair.Key]);

                totalProtocolList.Add(pair.Key, pair.Value);

                // Regions with no protocols get no group and so no empty caption in the hidden
                // view.
                if (pair.Value.Count > 0)
                {
                    listViewHiddenProtocols.Groups.Add(group);

                    foreach (KeyValuePair<string, bool> p in pair.Value)
                    {
                        ListViewItem item = new ListViewItem(p.Key, group);

                        if (!p.Value)
                        {
                            listViewHiddenProtocols.Items.Add(item);

                            if (protocolsToShow.Contains(p.Key))
                            {
                                protocolsToShow.Remove(p.Key);
                            }
                        }
                        else
                        {
                            if (!protocolsToShow.Contains(p.Key))
                            {
                                protocolsToShow.Add(p.Key);
                            }
                        }
                    }
                }
            }

            foreach (string s in protocolsToShow)
            {
                ListViewItem item = new ListViewItem(s);

                listViewShownProtocols.Items.Add(item);
                shownProtocols.Add(s);
            }
        }


        private void InitDictionary()
        {
            Dictionary = new Dictionary<RegionCode, string>(11);

            Dictionary.Add(RegionCode.DK, Keywords.DK);
            Dictionary.Add(RegionCode.FR, Keywords.France);
            Dictionary.Add(RegionCode.DE, Keywords.Germany);
            Dictionary.Add(RegionCode.Neutral, Keywords.All);
            Dictionary.Add(RegionCode.ES, Keywords.Spain);
            Dictionary.Add(RegionCode.SE, Keywords.Sweden);
            Dictionary.Add(RegionCode.UK, Keywords.UK);
            Dictionary.Add(RegionCode.Undefined, Keywords.UserDefined);
            Dictionary.Add(RegionCode.US, Keywords.US);
            Dictionary.Add(RegionCode.Europe, Keywords.Europe);
            Dictionary.Add(RegionCode.NorthAmerica, Keywords.NorthAmerica);
            Dictionary.Add(RegionCode.AU, Keywords.AU);
        }


        /// <summary>
        /// Runs before the dialog closes with OK. It rebuilds both public lists from what the views
        /// now display.
        /// </summary>
        private void okButton_Click(object sender, System.EventArgs e)
        {
            hiddenProtocols.Clear();
            shownProtocols.Clear();

            foreach (ListViewItem item in listViewHiddenProtocols.Items)
            {
                hiddenProtocols.Add(item.Text);
            }

            foreach (ListViewItem item in listViewShownProtocols.Items)
            {
                shownProtocols.Add(item.Text);
            }
        }

        private void buttonUp_Click(object sender, System.EventArgs e)
        {
            // Only an exact MouseEventArgs is filtered, so right or middle clicks do nothing.
            // Keyboard activation passes plain EventArgs and goes through.
            if (e != null && e.GetType() == typeof(MouseEventArgs))
            {
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            if (listViewShownProtocols.SelectedIndices.Count == 0)
            {
                return;
            }

            // SelectedIndices is in ascending order, so this tests the topmost selection; if it is
            // already first, nothing moves.
            if (listViewShownProtocols.SelectedIndices[0] == 0)
            {
                return;
            }

            List<int> selectedIndices = new List<int>();

            foreach (int index in listViewShownProtocols.SelectedIndices)
            {
                selectedIndices.Add(index);
            }

            // Swapping in ascending order moves adjacent selected items together. For [a,b,c,d]
            // with 2 and 3 selected, it gives [a,c,b,d] and then [a,c,d,b].
            foreach (int index in selectedIndices)
            {
                string tempProtocol = shownProtocols[index];

                shownProtocols[index] = shownProtocols[index - 1];
                shownProtocols[index - 1] = tempProtocol;
            }

            // Passing false rebuilds only the shown view, because reordering leaves the hidden set
            // unchanged.
            UpdateListViews(false);

            listViewShownProtocols.SelectedIndices.Clear();

            // Reselects the moved items at their new positions; in the example above these are 1
            // and 2.
            foreach (int index in selectedIndices)
            {
                listViewShownProtocols.SelectedIndices.Add(index - 1);
            }
        }

        private void buttonDown_Click(object sender, System.EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
            {
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            if (listViewShownProtocols.SelectedIndices.Count == 0)
            {
                return;
            }

            // Compares the last (largest) selected index with the final row, so a selection
            // already at the bottom is left alone.
            if (listViewShownProtocols.SelectedIndices[listViewShownProtocols.SelectedIndices.Count - 1] ==
                listViewShownProtocols.Items.Count - 1)
            {
                return;
            }

            List<int> selectedIndices = new List<int>();

            foreach (int index in listViewShownProtocols.SelectedIndices)
            {
                selectedIndices.Add(index);
            }

            // Swapping from the bottom up keeps adjacent selections from overwriting each other.
            // For [a,b,c,d] with 1 and 2 selected, it gives [a,b,d,c] and then [a,d,b,c].
            selectedIndices.Reverse();

            foreach (int index in selectedIndices)
            {
                string tempProtocol = shownProtocols[index];

                shownProtocols[index] = shownProtocols[index + 1];
                shownProtocols[index + 1] = tempProtocol;
            }

            UpdateListViews(false);

            listViewShownProtocols.SelectedIndices.Clear();

            foreach (int index in selectedIndices)
            {
                listViewShownProtocols.SelectedIndices.Add(index + 1);
            }
        }

        private void buttonShow_Click(object sender, System.EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
            {
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            if (listViewHiddenProtocols.SelectedIndices.Count == 0)
            {
                return;
            }

            foreach (ListViewItem item in listViewHiddenProtocols.SelectedItems)
            {
                // Names already shown are not added again, so selecting a duplicate changes
                // nothing.
                if (!shownProtocols.Contains(item.Text))
                {
                    shownProtocols.Add(item.Text);
                }
            }
            // Passing true also rebuilds the hidden view, which drops the names just shown.
            UpdateListViews(true);
        }

        private void buttonHide_Click(object sender, System.EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
            {
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            if (listViewShownProtocols.SelectedIndices.Count == 0)
            {
                return;
            }

            foreach (ListViewItem item in listViewShownProtocols.SelectedItems)
            {
                if (shownProtocols.Contains(item.Text))
                {
                    // Removes the name from the ordered list; the rebuild then returns it to its
                    // region group in the hidden view.
                    shownProtocols.Remove(item.Text);
                }
            }

            UpdateListViews(true);
        }

        /// <summary>
        /// With true, the hidden view and hiddenProtocols are rebuilt as every name in
        /// totalProtocolList that is not in shownProtocols, ignoring the original bool flags. The
        /// shown view is always rebuilt in shownProtocols order, which keeps the index match that
        /// Up and Down rely on.
        /// </summary>
        private void UpdateListViews(bool updateHiddenProtocols)
        {
            if (updateHiddenProtocols)
            {
                hiddenProtocols.Clear();

                listViewHiddenProtocols.Items.Clear();
                listViewHiddenProtocols.Groups.Clear();

                foreach (KeyValuePair<RegionCode, SortedList<string, bool>> pair in totalProtocolList)
                {
                    ListViewGroup group = new ListViewGroup(Dictionary[pair.Key]);

                    if (pair.Value.Count > 0)
                    {
                        listViewHiddenProtocols.Groups.Add(group);

                        foreach (KeyValuePair<string, bool> p in pair.Value)
                        {
                            ListViewItem item = new ListViewItem(p.Key, group);

                            // A name that was not added to the view is dropped. A region whose
                            // names are all shown keeps an empty group.
                            if (!shownProtocols.Contains(p.Key))
                            {
                                listViewHiddenProtocols.Items.Add(item);
                                hiddenProtocols.Add(p.Key);
                            }
                        }
                    }
                }
            }

            listViewShownProtocols.Items.Clear();
            listViewShownProtocols.Groups.Clear();

            foreach (string s in shownProtocols)
            {
                ListViewItem item = new ListViewItem(s);

                listViewShownProtocols.Items.Add(item);
            }
        }

        /// <summary>
        /// Double-click passes real MouseEventArgs, so only a left double-click shows the selected
        /// hidden names.
        /// </summary>
        private void listViewHiddenProtocols_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            buttonShow_Click(sender, e);
        }

        /// <summary>
        /// Releases the designer container's components before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the form's layout. The shown list has ShowGroups off and HideSelection off, so
        /// moved items stay visibly selected. OK and Cancel carry DialogResult values that close
        /// the modal form, and they are bound to Enter and Escape.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowHideProtocolsDialog));
            listViewHiddenProtocols = new System.Windows.Forms.ListView();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            cancelButton = new Button();
            okButton = new Button();
            listViewShownProtocols = new System.Windows.Forms.ListView();
            columnHeader2 = new System.Windows.Forms.ColumnHeader();
            buttonHide = new Button();
            buttonShow = new Button();
            groupBoxHiddenProtocols = new GroupBox();
            groupBoxShownProtocols = new GroupBox();
            buttonDown = new Button();
            buttonUp = new Button();
            groupBoxHiddenProtocols.SuspendLayout();
            groupBoxShownProtocols.SuspendLayout();
            SuspendLayout();
            // 
            // listViewHiddenProtocols
            // 
            listViewHiddenProtocols.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader1 });
            listViewHiddenProtocols.HeaderStyle = ColumnHeaderStyle.None;
            resources.ApplyResources(listViewHiddenProtocols, "listViewHiddenProtocols");
            listViewHiddenProtocols.Name = "listViewHiddenProtocols";
            listViewHiddenProtocols.UseCompatibleStateImageBehavior = false;
            listViewHiddenProtocols.View = View.Details;
            listViewHiddenProtocols.MouseDoubleClick += new MouseEventHandler(listViewHiddenProtocols_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(columnHeader1, "columnHeader1");
            // 
            // cancelButton
            // 
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(cancelButton, "cancelButton");
            cancelButton.Name = "cancelButton";
            // 
            // okButton
            // 
            okButton.DialogResult = DialogResult.OK;
            okButton.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(okButton, "okButton");
            okButton.Name = "okButton";
            okButton.Click += new System.EventHandler(okButton_Click);
            // 
            // listViewShownProtocols
            // 
            listViewShownProtocols.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader2 });
            listViewShownProtocols.HeaderStyle = ColumnHeaderStyle.None;
            listViewShownProtocols.HideSelection = false;
            resources.ApplyResources(listViewShownProtocols, "listViewShownProtocols");
            listViewShownProtocols.Name = "listViewShownProtocols";
            listViewShownProtocols.ShowGroups = false;
            listViewShownProtocols.UseCompatibleStateImageBehavior = false;
            listViewShownProtocols.View = View.Details;
            // 
            // columnHeader2
            // 
            resources.ApplyResources(columnHeader2, "columnHeader2");
            // 
            // buttonHide
            // 
            resources.ApplyResources(buttonHide, "buttonHide");
            buttonHide.ImageTransparentColor = System.Drawing.Color.Empty;
            buttonHide.Name = "buttonHide";
            buttonHide.Click += new System.EventHandler(buttonHide_Click);
            // 
            // buttonShow
            // 
            resources.ApplyResources(buttonShow, "buttonShow");
            buttonShow.ImageTransparentColor = System.Drawing.Color.Empty;
            buttonShow.Name = "buttonShow";
            buttonShow.Click += new System.EventHandler(buttonShow_Click);
            // 
            // groupBoxHiddenProtocols
            // 
            groupBoxHiddenProtocols.CaptionFormat = Wrap.None;
            groupBoxHiddenProtocols.CaptionTextAlign = HorizontalAlignment.Left;
            groupBoxHiddenProtocols.Controls.Add(listViewHiddenProtocols);
            resources.ApplyResources(groupBoxHiddenProtocols, "groupBoxHiddenProtocols");
            groupBoxHiddenProtocols.Name = "groupBoxHiddenProtocols";
            groupBoxHiddenProtocols.TabStop = false;
            // 
            // groupBoxShownProtocols
            // 
            groupBoxShownProtocols.CaptionFormat = Wrap.None;
            groupBoxShownProtocols.CaptionTextAlign = HorizontalAlignment.Left;
            groupBoxShownProtocols.Controls.Add(buttonDown);
            groupBoxShownProtocols.Controls.Add(buttonUp);
            groupBoxShownProtocols.Controls.Add(listViewShownProtocols);
            resources.ApplyResources(groupBoxShownProtocols, "groupBoxShownProtocols");
            groupBoxShownProtocols.Name = "groupBoxShownProtocols";
            groupBoxShownProtocols.TabStop = false;
            // 
            // buttonDown
            // 
            resources.ApplyResources(buttonDown, "buttonDown");
            buttonDown.ImageTransparentColor = System.Drawing.Color.Empty;
            buttonDown.Name = "buttonDown";
            buttonDown.Click += new System.EventHandler(buttonDown_Click);
            // 
            // buttonUp
            // 
            resources.ApplyResources(buttonUp, "buttonUp");
            buttonUp.ImageTransparentColor = System.Drawing.Color.Empty;
            buttonUp.Name = "buttonUp";
            buttonUp.Click += new System.EventHandler(buttonUp_Click);
            // 
            // ShowHideProtocolsDialog
            // 
            AcceptButton = okButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            Controls.Add(groupBoxShownProtocols);
            Controls.Add(groupBoxHiddenProtocols);
            Controls.Add(buttonShow);
            Controls.Add(buttonHide);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ShowHideProtocolsDialog";
            groupBoxHiddenProtocols.ResumeLayout(false);
            groupBoxShownProtocols.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
