/*
 * A modal dialog whose caller presets ShowGraphView, shows the form and reads the property back
 * afterwards. Only the OK handler writes the chosen button into the field, so Cancel or Escape
 * closes through the cancel button's DialogResult and leaves the preset value.
 */
using System;
using System.Windows.Forms;
using ZenveNo.UI;

namespace ZALNERO.ABRIS.ABRISTestUIPrint.SelectionDialogs
{
    /// <summary>
    /// Chooses how the result element shows the test: the graph, or the progress bars only.
    /// ShowGraphView changes only when the dialog closes with OK.
    /// </summary>
    public class DisplaySelectionForm : GradientForm
    {
        private bool showGraphView = true;
        private ZenveNo.UI.RadioButton radioButtonGraph;
        private ZenveNo.UI.RadioButton radioButtonProgress;
        private ZenveNo.UI.Button buttonOK;
        private ZenveNo.UI.Button buttonCancel;

        public DisplaySelectionForm()
        {
            InitializeComponent();
        }

        public bool ShowGraphView
        {
            get { return showGraphView; }
            set
            {
                showGraphView = value;
                radioButtonGraph.Checked = value;
                radioButtonProgress.Checked = !value;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Progress is the graph button's opposite, so the graph button alone decides the
            // value.
            showGraphView = radioButtonGraph.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.radioButtonGraph = new ZenveNo.UI.RadioButton();
            this.radioButtonProgress = new ZenveNo.UI.RadioButton();
            this.buttonOK = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.SuspendLayout();
            // 
            // radioButtonGraph
            // 
            this.radioButtonGraph.Checked = true;
            this.radioButtonGraph.Location = new System.Drawing.Point(20, 16);
            this.radioButtonGraph.Name = "radioButtonGraph";
            this.radioButtonGraph.Size = new System.Drawing.Size(160, 22);
            this.radioButtonGraph.TabIndex = 0;
            this.radioButtonGraph.Text = "Graph";
            // 
            // radioButtonProgress
            // 
            this.radioButtonProgress.Location = new System.Drawing.Point(20, 42);
            this.radioButtonProgress.Name = "radioButtonProgress";
            this.radioButtonProgress.Size = new System.Drawing.Size(160, 22);
            this.radioButtonProgress.TabIndex = 1;
            this.radioButtonProgress.Text = "Progress";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(20, 80);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 25);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(105, 80);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // DisplaySelectionForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(200, 120);
            this.Controls.Add(this.radioButtonGraph);
            this.Controls.Add(this.radioButtonProgress);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DisplaySelectionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select view";
            this.ResumeLayout(false);
        }
    }
}
