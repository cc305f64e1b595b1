/*
 * Lists the test manager's norm data collections in a list box and preselects the current one from
 * GetNormData. Selecting a collection fills a details list view with that collection's rows for
 * the norm category in the general settings. OK stores the selected collection's Guid as the test
 * manager's NormDataGuid and closes. Cancel closes through its own DialogResult.
 */
using System;
using System.Windows.Forms;
using ZenveNo.UI;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TELogic;

namespace ZALNERO.TEOAE.TESettingsUI
{
    /// <summary>
    /// Chooses the norm data set the response views show: the sets of the module's norm data
    /// folder are listed, with the rows of the chosen set for the norm category of the general
    /// settings. OK makes the chosen set the one the test manager gives.
    /// </summary>
    public class NormDataSetupDialog : GradientForm
    {
        private System.ComponentModel.IContainer components = null;
        private ZenveNo.UI.Label labelNormDataSets;
        private ZenveNo.UI.ListBox listBoxNormDataSets;
        private System.Windows.Forms.ListView listViewLines;
        private ZenveNo.UI.Button buttonOk;
        private ZenveNo.UI.Button buttonCancel;

        public NormDataSetupDialog()
        {
            InitializeComponent();

            ITENormDataCollection current = TestManager.Instance().GetNormData("");
            foreach (ITENormDataCollection collection in TestManager.Instance().NormDataCollections)
            {
                listBoxNormDataSets.Items.Add(collection);
            }
            // Setting SelectedItem raises SelectedIndexChanged, which fills the rows and enables
            // OK, so no separate refresh is needed.
            if (current != null)
            {
                listBoxNormDataSets.SelectedItem = current;
            }
        }

        private void listBoxNormDataSets_SelectedIndexChanged(object sender, EventArgs e)
        {
            listViewLines.Items.Clear();
            ITENormDataCollection collection = listBoxNormDataSets.SelectedItem as ITENormDataCollection;
            // OK starts disabled in InitializeComponent and follows the selection from here.
            buttonOk.Enabled = collection != null;
            if (collection == null)
            {
                return;
            }
            NormCategory category = TestManager.Instance().SettingHolderObj.GeneralSettings.NormCategory;
            // Each ToStringArray becomes one row, and its values fill the ten column headers in
            // order.
            foreach (ITENormDataLine line in collection.GetItems(category))
            {
                listViewLines.Items.Add(new ListViewItem(line.ToStringArray()));
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            ITENormDataCollection collection = listBoxNormDataSets.SelectedItem as ITENormDataCollection;
            if (collection == null)
            {
                return;
            }
            // Only the Guid is written. Cancel or closing without a selection leaves NormDataGuid
            // unchanged.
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

        /// <summary>
        /// Ten columns are created, each 54 pixels wide, inside a 560-pixel view.
        /// </summary>
        private void InitializeComponent()
        {
            string[] columns = { "CF (Hz)", "Mean", "Stdv", "P50", "P1", "P5", "P10", "P99", "P95", "P90" };
            this.labelNormDataSets = new ZenveNo.UI.Label();
            this.listBoxNormDataSets = new ZenveNo.UI.ListBox();
            this.listViewLines = new System.Windows.Forms.ListView();
            this.buttonOk = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.SuspendLayout();
            // 
            // labelNormDataSets
            // 
            this.labelNormDataSets.Location = new System.Drawing.Point(12, 12);
            this.labelNormDataSets.Name = "labelNormDataSets";
            this.labelNormDataSets.Size = new System.Drawing.Size(200, 16);
            this.labelNormDataSets.Text = "Norm data sets";
            // 
            // listBoxNormDataSets
            // 
            this.listBoxNormDataSets.Location = new System.Drawing.Point(12, 32);
            this.listBoxNormDataSets.Name = "listBoxNormDataSets";
            this.listBoxNormDataSets.Size = new System.Drawing.Size(560, 80);
            this.listBoxNormDataSets.TabIndex = 0;
            this.listBoxNormDataSets.SelectedIndexChanged += new System.EventHandler(this.listBoxNormDataSets_SelectedIndexChanged);
            // 
            // listViewLines
            // 
            foreach (string column in columns)
                this.listViewLines.Columns.Add(column, 54);
            this.listViewLines.FullRowSelect = true;
            this.listViewLines.HideSelection = false;
            this.listViewLines.Location = new System.Drawing.Point(12, 120);
            this.listViewLines.Name = "listViewLines";
            this.listViewLines.Size = new System.Drawing.Size(560, 200);
            this.listViewLines.TabIndex = 1;
            this.listViewLines.UseCompatibleStateImageBehavior = false;
            this.listViewLines.View = System.Windows.Forms.View.Details;
            // 
            // buttonOk
            // 
            this.buttonOk.Enabled = false;
            this.buttonOk.Location = new System.Drawing.Point(406, 330);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(80, 26);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(492, 330);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 26);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // NormDataSetupDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(584, 366);
            this.Controls.Add(this.labelNormDataSets);
            this.Controls.Add(this.listBoxNormDataSets);
            this.Controls.Add(this.listViewLines);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NormDataSetupDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Norm data";
            this.ResumeLayout(false);
        }
    }
}
