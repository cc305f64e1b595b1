namespace DisplayWizard
{
    partial class DisplayWizardForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tabControlDisplays = new ZenveNo.UI.TabControl();
            this.panelLeft = new ZenveNo.UI.Panel();
            this.groupBoxSelection = new ZenveNo.UI.GroupBox();
            this.listBoxControls = new ZenveNo.UI.ListBox();
            this.buttonAddControl = new ZenveNo.UI.Button();
            this.groupBoxSection = new ZenveNo.UI.GroupBox();
            this.panelTests = new ZenveNo.UI.ScrollPanel();
            this.panelTop = new ZenveNo.UI.Panel();
            this.buttonAddDisplay = new ZenveNo.UI.Button();
            this.buttonAddCombined = new ZenveNo.UI.Button();
            this.buttonRemoveDisplay = new ZenveNo.UI.Button();
            this.panelBottom = new ZenveNo.UI.Panel();
            this.checkBoxShowInCombinedView = new ZenveNo.UI.CheckBox();
            this.checkBoxEndWithCombinedView = new ZenveNo.UI.CheckBox();
            this.buttonOK = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.panelLeft.SuspendLayout();
            this.groupBoxSelection.SuspendLayout();
            this.groupBoxSection.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlDisplays
            // 
            this.tabControlDisplays.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlDisplays.Location = new System.Drawing.Point(220, 40);
            this.tabControlDisplays.Name = "tabControlDisplays";
            this.tabControlDisplays.Size = new System.Drawing.Size(764, 481);
            this.tabControlDisplays.TabIndex = 1;
            this.tabControlDisplays.SelectedIndexChanged += new System.EventHandler(this.tabControlDisplays_SelectedIndexChanged);
            // 
            // panelLeft
            // 
            this.panelLeft.Controls.Add(this.groupBoxSection);
            this.panelLeft.Controls.Add(this.groupBoxSelection);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 40);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(220, 481);
            this.panelLeft.TabIndex = 0;
            // 
            // groupBoxSelection
            // 
            this.groupBoxSelection.Controls.Add(this.listBoxControls);
            this.groupBoxSelection.Controls.Add(this.buttonAddControl);
            this.groupBoxSelection.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxSelection.Location = new System.Drawing.Point(0, 0);
            this.groupBoxSelection.Name = "groupBoxSelection";
            this.groupBoxSelection.Size = new System.Drawing.Size(220, 220);
            this.groupBoxSelection.TabIndex = 0;
            this.groupBoxSelection.Text = global::DisplayWizard.Properties.Resources.Selection;
            // 
            // listBoxControls
            // 
            this.listBoxControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxControls.Location = new System.Drawing.Point(3, 16);
            this.listBoxControls.Name = "listBoxControls";
            this.listBoxControls.Size = new System.Drawing.Size(214, 171);
            this.listBoxControls.TabIndex = 0;
            this.listBoxControls.DoubleClick += new System.EventHandler(this.buttonAddControl_Click);
            // 
            // buttonAddControl
            // 
            this.buttonAddControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonAddControl.Location = new System.Drawing.Point(3, 187);
            this.buttonAddControl.Name = "buttonAddControl";
            this.buttonAddControl.Size = new System.Drawing.Size(214, 30);
            this.buttonAddControl.TabIndex = 1;
            this.buttonAddControl.Text = global::DisplayWizard.Properties.Resources.str_Add;
            this.buttonAddControl.Click += new System.EventHandler(this.buttonAddControl_Click);
            // 
            // groupBoxSection
            // 
            this.groupBoxSection.Controls.Add(this.panelTests);
            this.groupBoxSection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxSection.Location = new System.Drawing.Point(0, 220);
            this.groupBoxSection.Name = "groupBoxSection";
            this.groupBoxSection.Size = new System.Drawing.Size(220, 261);
            this.groupBoxSection.TabIndex = 1;
            this.groupBoxSection.Text = global::DisplayWizard.Properties.Resources.Section;
            // 
            // panelTests
            // 
            this.panelTests.AutoScroll = true;
            this.panelTests.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTests.Location = new System.Drawing.Point(3, 16);
            this.panelTests.Name = "panelTests";
            this.panelTests.Size = new System.Drawing.Size(214, 242);
            this.panelTests.TabIndex = 0;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.buttonRemoveDisplay);
            this.panelTop.Controls.Add(this.buttonAddCombined);
            this.panelTop.Controls.Add(this.buttonAddDisplay);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(984, 40);
            this.panelTop.TabIndex = 2;
            // 
            // buttonAddDisplay
            // 
            this.buttonAddDisplay.Location = new System.Drawing.Point(8, 5);
            this.buttonAddDisplay.Name = "buttonAddDisplay";
            this.buttonAddDisplay.Size = new System.Drawing.Size(130, 30);
            this.buttonAddDisplay.TabIndex = 0;
            this.buttonAddDisplay.Text = global::DisplayWizard.Properties.Resources.AddDisplay;
            this.buttonAddDisplay.Click += new System.EventHandler(this.buttonAddDisplay_Click);
            // 
            // buttonAddCombined
            // 
            this.buttonAddCombined.Location = new System.Drawing.Point(144, 5);
            this.buttonAddCombined.Name = "buttonAddCombined";
            this.buttonAddCombined.Size = new System.Drawing.Size(130, 30);
            this.buttonAddCombined.TabIndex = 1;
            this.buttonAddCombined.Text = global::DisplayWizard.Properties.Resources.AddCombined;
            this.buttonAddCombined.Click += new System.EventHandler(this.buttonAddCombined_Click);
            // 
            // buttonRemoveDisplay
            // 
            this.buttonRemoveDisplay.Image = global::DisplayWizard.Properties.Resources.RemoveItem1;
            this.buttonRemoveDisplay.Location = new System.Drawing.Point(280, 5);
            this.buttonRemoveDisplay.Name = "buttonRemoveDisplay";
            this.buttonRemoveDisplay.Size = new System.Drawing.Size(30, 30);
            this.buttonRemoveDisplay.TabIndex = 2;
            this.buttonRemoveDisplay.Click += new System.EventHandler(this.buttonRemoveDisplay_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.checkBoxShowInCombinedView);
            this.panelBottom.Controls.Add(this.checkBoxEndWithCombinedView);
            this.panelBottom.Controls.Add(this.buttonOK);
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 521);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(984, 40);
            this.panelBottom.TabIndex = 3;
            // 
            // checkBoxShowInCombinedView
            // 
            this.checkBoxShowInCombinedView.Location = new System.Drawing.Point(8, 10);
            this.checkBoxShowInCombinedView.Name = "checkBoxShowInCombinedView";
            this.checkBoxShowInCombinedView.Size = new System.Drawing.Size(220, 22);
            this.checkBoxShowInCombinedView.TabIndex = 0;
            this.checkBoxShowInCombinedView.Text = "Run the tests in the combined view";
            // 
            // checkBoxEndWithCombinedView
            // 
            this.checkBoxEndWithCombinedView.Location = new System.Drawing.Point(240, 10);
            this.checkBoxEndWithCombinedView.Name = "checkBoxEndWithCombinedView";
            this.checkBoxEndWithCombinedView.Size = new System.Drawing.Size(220, 22);
            this.checkBoxEndWithCombinedView.TabIndex = 1;
            this.checkBoxEndWithCombinedView.Text = "End with the combined view";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(796, 5);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(88, 30);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(890, 5);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(88, 30);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // DisplayWizardForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(984, 561);
            this.Controls.Add(this.tabControlDisplays);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelBottom);
            this.Icon = global::DisplayWizard.Properties.Resources.DisplayWizardIcon;
            this.Name = "DisplayWizardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = global::DisplayWizard.Properties.Resources.str_DisplayWizard;
            this.panelLeft.ResumeLayout(false);
            this.groupBoxSelection.ResumeLayout(false);
            this.groupBoxSection.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ZenveNo.UI.TabControl tabControlDisplays;
        private ZenveNo.UI.Panel panelLeft;
        private ZenveNo.UI.GroupBox groupBoxSelection;
        private ZenveNo.UI.ListBox listBoxControls;
        private ZenveNo.UI.Button buttonAddControl;
        private ZenveNo.UI.GroupBox groupBoxSection;
        private ZenveNo.UI.ScrollPanel panelTests;
        private ZenveNo.UI.Panel panelTop;
        private ZenveNo.UI.Button buttonAddDisplay;
        private ZenveNo.UI.Button buttonAddCombined;
        private ZenveNo.UI.Button buttonRemoveDisplay;
        private ZenveNo.UI.Panel panelBottom;
        private ZenveNo.UI.CheckBox checkBoxShowInCombinedView;
        private ZenveNo.UI.CheckBox checkBoxEndWithCombinedView;
        private ZenveNo.UI.Button buttonOK;
        private ZenveNo.UI.Button buttonCancel;
    }
}
