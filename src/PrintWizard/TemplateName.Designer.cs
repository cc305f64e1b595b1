using ZenveNo.UI;

namespace ZenveNo.PrintWizard
{
    partial class TemplateName
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateName));
            this.textBoxTemplateName = new TextBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxTemplateName
            // 
            resources.ApplyResources(this.textBoxTemplateName, "textBoxTemplateName");
            this.textBoxTemplateName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxTemplateName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.tableLayoutPanel1.SetColumnSpan(this.textBoxTemplateName, 2);
            this.textBoxTemplateName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxTemplateName.Name = "textBoxTemplateName";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.textBoxTemplateName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonOk, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonOk.Name = "buttonOk";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // TemplateName
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MinimizeBox = false;
            this.Name = "TemplateName";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private TextBox textBoxTemplateName;
        private TableLayoutPanel tableLayoutPanel1;
        private Button buttonOk;
        private Button buttonCancel;


    }
}
