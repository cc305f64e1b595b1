using ZenveNo.SymbolEditor.Editor;
namespace ZenveNo.SymbolEditor
{
    partial class SymbolEditorForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SymbolEditorForm));
            this.iaSymbolEditor1 = new IASymbolEditor();
            this.SuspendLayout();
            // 
            // iaSymbolEditor1
            // 
            this.iaSymbolEditor1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.iaSymbolEditor1, "iaSymbolEditor1");
            this.iaSymbolEditor1.MaximumSize = new System.Drawing.Size(1016, 600);
            this.iaSymbolEditor1.MinimumSize = new System.Drawing.Size(1016, 600);
            this.iaSymbolEditor1.Name = "iaSymbolEditor1";
            // 
            // SymbolEditorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.iaSymbolEditor1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SymbolEditorForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SymbolEditorFormFormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private IASymbolEditor iaSymbolEditor1;
    }
}
