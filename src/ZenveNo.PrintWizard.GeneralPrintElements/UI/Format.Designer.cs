namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
    partial class Format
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Format));
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.fontEditor = new ZenveNo.PrintWizard.GeneralPrintElements.UI.FontEditor();
            this.buttonOK = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.panel1 = new ZenveNo.UI.Panel();
            this.tableLayoutPanel2 = new ZenveNo.UI.TableLayoutPanel();
            this.checkBoxBorder = new ZenveNo.UI.CheckBox();
            this.checkBoxRoundedCorners = new ZenveNo.UI.CheckBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.fontEditor, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonOK, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // fontEditor
            // 
            resources.ApplyResources(this.fontEditor, "fontEditor");
            this.tableLayoutPanel1.SetColumnSpan(this.fontEditor, 2);
            this.fontEditor.EnableFitToSize = true;
            this.fontEditor.EnableWrap = true;
            this.fontEditor.FitToSize = false;
            this.fontEditor.MinimumSize = new System.Drawing.Size(270, 76);
            this.fontEditor.Name = "fontEditor";
            this.fontEditor.Wrap = false;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonOK.Name = "buttonOK";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 2);
            this.panel1.Controls.Add(this.tableLayoutPanel2);
            this.panel1.MinimumSize = new System.Drawing.Size(250, 32);
            this.panel1.Name = "panel1";
            this.panel1.RoundCorners = ZenveNo.UI.Corners.All;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.checkBoxBorder, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.checkBoxRoundedCorners, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // checkBoxBorder
            // 
            resources.ApplyResources(this.checkBoxBorder, "checkBoxBorder");
            this.checkBoxBorder.ForeColor = System.Drawing.Color.White;
            this.checkBoxBorder.Image = null;
            this.checkBoxBorder.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxBorder.Name = "checkBoxBorder";
            this.checkBoxBorder.UseVisualStyleBackColor = true;
            this.checkBoxBorder.CheckStateChanged += new System.EventHandler(this.checkBoxBorder_CheckStateChanged);
            // 
            // checkBoxRoundedCorners
            // 
            resources.ApplyResources(this.checkBoxRoundedCorners, "checkBoxRoundedCorners");
            this.tableLayoutPanel2.SetColumnSpan(this.checkBoxRoundedCorners, 2);
            this.checkBoxRoundedCorners.ForeColor = System.Drawing.Color.White;
            this.checkBoxRoundedCorners.Image = null;
            this.checkBoxRoundedCorners.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxRoundedCorners.Name = "checkBoxRoundedCorners";
            this.checkBoxRoundedCorners.UseVisualStyleBackColor = true;
            // 
            // Format
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "Format";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private FontEditor fontEditor;
        private ZenveNo.UI.Button buttonOK;
        private ZenveNo.UI.Button buttonCancel;
        private ZenveNo.UI.Panel panel1;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel2;
        private ZenveNo.UI.CheckBox checkBoxBorder;
        private ZenveNo.UI.CheckBox checkBoxRoundedCorners;
    }
}
