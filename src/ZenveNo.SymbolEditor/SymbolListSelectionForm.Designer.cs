namespace ZenveNo.SymbolEditor
{
    partial class SymbolListSelectionForm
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
            this.labelSymbolLists = new System.Windows.Forms.Label();
            this.listBoxSymbolLists = new System.Windows.Forms.ListBox();
            this.labelSelected = new System.Windows.Forms.Label();
            this.labelSymbols = new System.Windows.Forms.Label();
            this.pictureBoxSymbols = new System.Windows.Forms.PictureBox();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.labelNewName = new System.Windows.Forms.Label();
            this.textBoxNewName = new System.Windows.Forms.TextBox();
            this.buttonCopy = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSymbols)).BeginInit();
            this.SuspendLayout();
            // 
            // labelSymbolLists
            // 
            this.labelSymbolLists.AutoSize = true;
            this.labelSymbolLists.BackColor = System.Drawing.Color.Transparent;
            this.labelSymbolLists.Location = new System.Drawing.Point(12, 12);
            this.labelSymbolLists.TabIndex = 0;
            this.labelSymbolLists.Text = "Symbol sets:";
            this.labelSymbolLists.Name = "labelSymbolLists";
            // 
            // listBoxSymbolLists
            // 
            this.listBoxSymbolLists.Location = new System.Drawing.Point(12, 32);
            this.listBoxSymbolLists.Size = new System.Drawing.Size(200, 316);
            this.listBoxSymbolLists.TabIndex = 1;
            this.listBoxSymbolLists.Name = "listBoxSymbolLists";
            this.listBoxSymbolLists.SelectedIndexChanged += new System.EventHandler(this.ListBoxSymbolListsSelectedIndexChanged);
            // 
            // labelSelected
            // 
            this.labelSelected.AutoSize = true;
            this.labelSelected.BackColor = System.Drawing.Color.Transparent;
            this.labelSelected.Location = new System.Drawing.Point(12, 360);
            this.labelSelected.TabIndex = 2;
            this.labelSelected.Text = "Selected:";
            this.labelSelected.Name = "labelSelected";
            // 
            // labelSymbols
            // 
            this.labelSymbols.AutoSize = true;
            this.labelSymbols.BackColor = System.Drawing.Color.Transparent;
            this.labelSymbols.Location = new System.Drawing.Point(224, 12);
            this.labelSymbols.TabIndex = 3;
            this.labelSymbols.Text = "Symbols:";
            this.labelSymbols.Name = "labelSymbols";
            // 
            // pictureBoxSymbols
            // 
            this.pictureBoxSymbols.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxSymbols.Location = new System.Drawing.Point(224, 32);
            this.pictureBoxSymbols.Size = new System.Drawing.Size(244, 398);
            this.pictureBoxSymbols.TabIndex = 4;
            this.pictureBoxSymbols.TabStop = false;
            this.pictureBoxSymbols.Name = "pictureBoxSymbols";
            // 
            // buttonSelect
            // 
            this.buttonSelect.Location = new System.Drawing.Point(480, 32);
            this.buttonSelect.Size = new System.Drawing.Size(130, 30);
            this.buttonSelect.TabIndex = 5;
            this.buttonSelect.Text = "Use for charts";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Click += new System.EventHandler(this.ButtonSelectClick);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Location = new System.Drawing.Point(480, 68);
            this.buttonEdit.Size = new System.Drawing.Size(130, 30);
            this.buttonEdit.TabIndex = 6;
            this.buttonEdit.Text = "Edit...";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Click += new System.EventHandler(this.ButtonEditClick);
            // 
            // labelNewName
            // 
            this.labelNewName.AutoSize = true;
            this.labelNewName.BackColor = System.Drawing.Color.Transparent;
            this.labelNewName.Location = new System.Drawing.Point(480, 120);
            this.labelNewName.TabIndex = 7;
            this.labelNewName.Text = "Copy to name:";
            this.labelNewName.Name = "labelNewName";
            // 
            // textBoxNewName
            // 
            this.textBoxNewName.Location = new System.Drawing.Point(480, 138);
            this.textBoxNewName.Size = new System.Drawing.Size(130, 20);
            this.textBoxNewName.TabIndex = 8;
            this.textBoxNewName.Name = "textBoxNewName";
            // 
            // buttonCopy
            // 
            this.buttonCopy.Location = new System.Drawing.Point(480, 164);
            this.buttonCopy.Size = new System.Drawing.Size(130, 30);
            this.buttonCopy.TabIndex = 9;
            this.buttonCopy.Text = "Copy";
            this.buttonCopy.UseVisualStyleBackColor = true;
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Click += new System.EventHandler(this.ButtonCopyClick);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(480, 214);
            this.buttonDelete.Size = new System.Drawing.Size(130, 30);
            this.buttonDelete.TabIndex = 10;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new System.EventHandler(this.ButtonDeleteClick);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(480, 400);
            this.buttonClose.Size = new System.Drawing.Size(130, 30);
            this.buttonClose.TabIndex = 11;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Click += new System.EventHandler(this.ButtonCloseClick);
            // 
            // SymbolListSelectionForm
            // 
            this.ClientSize = new System.Drawing.Size(624, 442);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Symbol sets";
            this.Controls.Add(this.labelSymbolLists);
            this.Controls.Add(this.listBoxSymbolLists);
            this.Controls.Add(this.labelSelected);
            this.Controls.Add(this.labelSymbols);
            this.Controls.Add(this.pictureBoxSymbols);
            this.Controls.Add(this.buttonSelect);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.labelNewName);
            this.Controls.Add(this.textBoxNewName);
            this.Controls.Add(this.buttonCopy);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonClose);
            this.Name = "SymbolListSelectionForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSymbols)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelSymbolLists;
        private System.Windows.Forms.ListBox listBoxSymbolLists;
        private System.Windows.Forms.Label labelSelected;
        private System.Windows.Forms.Label labelSymbols;
        private System.Windows.Forms.PictureBox pictureBoxSymbols;
        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Label labelNewName;
        private System.Windows.Forms.TextBox textBoxNewName;
        private System.Windows.Forms.Button buttonCopy;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonClose;
    }
}
