/*
 * Lists the norm data sets the test manager holds and shows the lines of the selected set for the
 * current norm category. The constructor fills the list box and preselects the set that
 * GetNormData(string.Empty) returns. That selection raises SelectedIndexChanged, which rebuilds
 * the line view. OK writes the chosen set's Guid to TestManager.NormDataGuid. Cancel closes
 * through CancelButton and changes nothing.
 */
using System;
using System.Windows.Forms;
using ZenveNo.UI;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPTestLogic;

namespace ZALNERO.DPOAE.DPSettingsUI
{
    /// <summary>
    /// Chooses the norm data set the graphs show: the sets of the module's norm data folder are
    /// listed, with the lines of the chosen set for the selected norm category. OK makes the
    /// chosen set the one the test manager gives.
    /// </summary>
    public class NormDataSetupDialog : GradientForm
    {
        private System.ComponentModel.IContainer components;
        private ZenveNo.UI.Label labelNormDataSets;
        private ZenveNo.UI.ListBox listBoxNormDataSets;
        private System.Windows.Forms.ListView listViewLines;
        private System.Windows.Forms.ColumnHeader columnHeaderF2;
        private System.Windows.Forms.ColumnHeader columnHeaderDP;
        private System.Windows.Forms.ColumnHeader columnHeaderMean;
        private System.Windows.Forms.ColumnHeader columnHeaderStdv;
        private System.Windows.Forms.ColumnHeader columnHeaderP50;
        private System.Windows.Forms.ColumnHeader columnHeaderP1;
        private System.Windows.Forms.ColumnHeader columnHeaderP5;
        private System.Windows.Forms.ColumnHeader columnHeaderP10;
        private System.Windows.Forms.ColumnHeader columnHeaderP99;
        private System.Windows.Forms.ColumnHeader columnHeaderP95;
        private System.Windows.Forms.ColumnHeader columnHeaderP90;
        private ZenveNo.UI.Button buttonOk;
        private ZenveNo.UI.Button buttonCancel;

        public NormDataSetupDialog()
        {
            InitializeComponent();

            IDPNormDataCollection current = TestManager.Instance().GetNormData(string.Empty);
            foreach (IDPNormDataCollection collection in TestManager.Instance().NormDataCollections)
            {
                listBoxNormDataSets.Items.Add(collection);
            }
            if (current != null)
            {
                // The selection is made after the list is filled and the handler is wired, so the
                // preselected set's lines show as soon as the dialog opens. With no current set,
                // nothing is selected and the line view stays empty.
                listBoxNormDataSets.SelectedItem = current;
            }
        }

        private void listBoxNormDataSets_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The view is cleared first, so a cleared selection leaves no rows from the set shown
            // before.
            listViewLines.Items.Clear();
            var collection = listBoxNormDataSets.SelectedItem as IDPNormDataCollection;
            buttonOk.Enabled = collection != null;
            if (collection == null)
            {
                return;
            }
            // The rows follow the norm category selected at the moment the set is picked. Each
            // string array becomes one row: its first string is the item text, and the rest fill
            // the columns from DP to P90 in designer order.
            foreach (string[] line in collection.GetItemsAsStringArray(LogicManager.Instance().SelectedNormCategory))
            {
                listViewLines.Items.Add(new ListViewItem(line));
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            var collection = listBoxNormDataSets.SelectedItem as IDPNormDataCollection;
            // With no set selected, the click returns and the dialog stays open.
            if (collection == null)
            {
                return;
            }
            TestManager.Instance().NormDataGuid = collection.Guid;
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZALNERO.DPOAE.DPSettingsUI.NormDataSetupDialog));
            this.labelNormDataSets = new ZenveNo.UI.Label();
            this.listBoxNormDataSets = new ZenveNo.UI.ListBox();
            this.listViewLines = new System.Windows.Forms.ListView();
            this.columnHeaderF2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDP = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderMean = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStdv = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderP50 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderP1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderP5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderP10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderP99 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderP95 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderP90 = new System.Windows.Forms.ColumnHeader();
            this.buttonOk = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.SuspendLayout();
            // 
            // labelNormDataSets
            // 
            resources.ApplyResources(this.labelNormDataSets, "labelNormDataSets");
            this.labelNormDataSets.ForeColor = System.Drawing.Color.White;
            this.labelNormDataSets.Name = "labelNormDataSets";
            // 
            // listBoxNormDataSets
            // 
            resources.ApplyResources(this.listBoxNormDataSets, "listBoxNormDataSets");
            this.listBoxNormDataSets.Name = "listBoxNormDataSets";
            this.listBoxNormDataSets.SelectedIndexChanged += new System.EventHandler(this.listBoxNormDataSets_SelectedIndexChanged);
            // 
            // listViewLines
            // 
            resources.ApplyResources(this.listViewLines, "listViewLines");
            this.listViewLines.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderF2,
            this.columnHeaderDP,
            this.columnHeaderMean,
            this.columnHeaderStdv,
            this.columnHeaderP50,
            this.columnHeaderP1,
            this.columnHeaderP5,
            this.columnHeaderP10,
            this.columnHeaderP99,
            this.columnHeaderP95,
            this.columnHeaderP90});
            this.listViewLines.FullRowSelect = true;
            this.listViewLines.HideSelection = false;
            this.listViewLines.Name = "listViewLines";
            this.listViewLines.UseCompatibleStateImageBehavior = false;
            this.listViewLines.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderF2
            // 
            resources.ApplyResources(this.columnHeaderF2, "columnHeaderF2");
            // 
            // columnHeaderDP
            // 
            resources.ApplyResources(this.columnHeaderDP, "columnHeaderDP");
            // 
            // columnHeaderMean
            // 
            resources.ApplyResources(this.columnHeaderMean, "columnHeaderMean");
            // 
            // columnHeaderStdv
            // 
            resources.ApplyResources(this.columnHeaderStdv, "columnHeaderStdv");
            // 
            // columnHeaderP50
            // 
            resources.ApplyResources(this.columnHeaderP50, "columnHeaderP50");
            // 
            // columnHeaderP1
            // 
            resources.ApplyResources(this.columnHeaderP1, "columnHeaderP1");
            // 
            // columnHeaderP5
            // 
            resources.ApplyResources(this.columnHeaderP5, "columnHeaderP5");
            // 
            // columnHeaderP10
            // 
            resources.ApplyResources(this.columnHeaderP10, "columnHeaderP10");
            // 
            // columnHeaderP99
            // 
            resources.ApplyResources(this.columnHeaderP99, "columnHeaderP99");
            // 
            // columnHeaderP95
            // 
            resources.ApplyResources(this.columnHeaderP95, "columnHeaderP95");
            // 
            // columnHeaderP90
            // 
            resources.ApplyResources(this.columnHeaderP90, "columnHeaderP90");
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // NormDataSetupDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.listViewLines);
            this.Controls.Add(this.listBoxNormDataSets);
            this.Controls.Add(this.labelNormDataSets);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NormDataSetupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }
    }
}
