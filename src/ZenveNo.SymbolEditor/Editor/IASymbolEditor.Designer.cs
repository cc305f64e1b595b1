namespace ZenveNo.SymbolEditor.Editor
{
    partial class IASymbolEditor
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.svgEditorControl1 = new SVGEditorControl();
            this.groupBoxSymbol = new System.Windows.Forms.GroupBox();
            this.labelType = new System.Windows.Forms.Label();
            this.comboType = new System.Windows.Forms.ComboBox();
            this.labelTrans = new System.Windows.Forms.Label();
            this.comboTrans = new System.Windows.Forms.ComboBox();
            this.labelLevel = new System.Windows.Forms.Label();
            this.comboLevel = new System.Windows.Forms.ComboBox();
            this.labelSide = new System.Windows.Forms.Label();
            this.comboSide = new System.Windows.Forms.ComboBox();
            this.labelMasked = new System.Windows.Forms.Label();
            this.comboMasked = new System.Windows.Forms.ComboBox();
            this.labelAided = new System.Windows.Forms.Label();
            this.comboAided = new System.Windows.Forms.ComboBox();
            this.labelHeard = new System.Windows.Forms.Label();
            this.comboHeard = new System.Windows.Forms.ComboBox();
            this.labelWeber = new System.Windows.Forms.Label();
            this.comboWeber = new System.Windows.Forms.ComboBox();
            this.groupBoxShapes = new System.Windows.Forms.GroupBox();
            this.buttonLine = new System.Windows.Forms.Button();
            this.buttonPolygon = new System.Windows.Forms.Button();
            this.buttonEllipse = new System.Windows.Forms.Button();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.labelBorder = new System.Windows.Forms.Label();
            this.buttonBorderColor = new System.Windows.Forms.Button();
            this.labelWidth = new System.Windows.Forms.Label();
            this.numericBorderWidth = new System.Windows.Forms.NumericUpDown();
            this.checkBoxFill = new System.Windows.Forms.CheckBox();
            this.buttonFillColor = new System.Windows.Forms.Button();
            this.groupBoxLine = new System.Windows.Forms.GroupBox();
            this.labelLineColor = new System.Windows.Forms.Label();
            this.buttonLineColor = new System.Windows.Forms.Button();
            this.labelLineType = new System.Windows.Forms.Label();
            this.comboLineType = new System.Windows.Forms.ComboBox();
            this.labelThickness = new System.Windows.Forms.Label();
            this.numericLineThickness = new System.Windows.Forms.NumericUpDown();
            this.groupBoxPreview = new System.Windows.Forms.GroupBox();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            this.pictureBoxPrintSize = new System.Windows.Forms.PictureBox();
            this.labelPrintSize = new System.Windows.Forms.Label();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            ((System.ComponentModel.ISupportInitialize)(this.numericBorderWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLineThickness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrintSize)).BeginInit();
            this.groupBoxSymbol.SuspendLayout();
            this.groupBoxShapes.SuspendLayout();
            this.groupBoxLine.SuspendLayout();
            this.groupBoxPreview.SuspendLayout();
            this.SuspendLayout();
            // 
            // svgEditorControl1
            // 
            this.svgEditorControl1.Location = new System.Drawing.Point(0, 0);
            this.svgEditorControl1.Size = new System.Drawing.Size(600, 600);
            this.svgEditorControl1.TabIndex = 0;
            this.svgEditorControl1.Name = "svgEditorControl1";
            // 
            // groupBoxSymbol
            // 
            this.groupBoxSymbol.Controls.Add(this.labelType);
            this.groupBoxSymbol.Controls.Add(this.comboType);
            this.groupBoxSymbol.Controls.Add(this.labelTrans);
            this.groupBoxSymbol.Controls.Add(this.comboTrans);
            this.groupBoxSymbol.Controls.Add(this.labelLevel);
            this.groupBoxSymbol.Controls.Add(this.comboLevel);
            this.groupBoxSymbol.Controls.Add(this.labelSide);
            this.groupBoxSymbol.Controls.Add(this.comboSide);
            this.groupBoxSymbol.Controls.Add(this.labelMasked);
            this.groupBoxSymbol.Controls.Add(this.comboMasked);
            this.groupBoxSymbol.Controls.Add(this.labelAided);
            this.groupBoxSymbol.Controls.Add(this.comboAided);
            this.groupBoxSymbol.Controls.Add(this.labelHeard);
            this.groupBoxSymbol.Controls.Add(this.comboHeard);
            this.groupBoxSymbol.Controls.Add(this.labelWeber);
            this.groupBoxSymbol.Controls.Add(this.comboWeber);
            this.groupBoxSymbol.Location = new System.Drawing.Point(610, 0);
            this.groupBoxSymbol.Size = new System.Drawing.Size(400, 165);
            this.groupBoxSymbol.TabIndex = 1;
            this.groupBoxSymbol.TabStop = false;
            this.groupBoxSymbol.Text = "Symbol";
            this.groupBoxSymbol.Name = "groupBoxSymbol";
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.labelType.Location = new System.Drawing.Point(10, 28);
            this.labelType.TabIndex = 0;
            this.labelType.Text = "Test:";
            this.labelType.Name = "labelType";
            // 
            // comboType
            // 
            this.comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboType.Location = new System.Drawing.Point(85, 24);
            this.comboType.Size = new System.Drawing.Size(110, 21);
            this.comboType.TabIndex = 1;
            this.comboType.Name = "comboType";
            this.comboType.SelectedIndexChanged += new System.EventHandler(this.ComboSymbolSelectedIndexChanged);
            // 
            // labelTrans
            // 
            this.labelTrans.AutoSize = true;
            this.labelTrans.Location = new System.Drawing.Point(10, 62);
            this.labelTrans.TabIndex = 2;
            this.labelTrans.Text = "Transducer:";
            this.labelTrans.Name = "labelTrans";
            // 
            // comboTrans
            // 
            this.comboTrans.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboTrans.Location = new System.Drawing.Point(85, 58);
            this.comboTrans.Size = new System.Drawing.Size(110, 21);
            this.comboTrans.TabIndex = 3;
            this.comboTrans.Name = "comboTrans";
            this.comboTrans.SelectedIndexChanged += new System.EventHandler(this.ComboSymbolSelectedIndexChanged);
            // 
            // labelLevel
            // 
            this.labelLevel.AutoSize = true;
            this.labelLevel.Location = new System.Drawing.Point(10, 96);
            this.labelLevel.TabIndex = 4;
            this.labelLevel.Text = "Level:";
            this.labelLevel.Name = "labelLevel";
            // 
            // comboLevel
            // 
            this.comboLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLevel.Location = new System.Drawing.Point(85, 92);
            this.comboLevel.Size = new System.Drawing.Size(110, 21);
            this.comboLevel.TabIndex = 5;
            this.comboLevel.Name = "comboLevel";
            this.comboLevel.SelectedIndexChanged += new System.EventHandler(this.ComboSymbolSelectedIndexChanged);
            // 
            // labelSide
            // 
            this.labelSide.AutoSize = true;
            this.labelSide.Location = new System.Drawing.Point(10, 130);
            this.labelSide.TabIndex = 6;
            this.labelSide.Text = "Side:";
            this.labelSide.Name = "labelSide";
            // 
            // comboSide
            // 
            this.comboSide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSide.Location = new System.Drawing.Point(85, 126);
            this.comboSide.Size = new System.Drawing.Size(110, 21);
            this.comboSide.TabIndex = 7;
            this.comboSide.Name = "comboSide";
            this.comboSide.SelectedIndexChanged += new System.EventHandler(this.ComboSymbolSelectedIndexChanged);
            // 
            // labelMasked
            // 
            this.labelMasked.AutoSize = true;
            this.labelMasked.Location = new System.Drawing.Point(205, 28);
            this.labelMasked.TabIndex = 8;
            this.labelMasked.Text = "Masking:";
            this.labelMasked.Name = "labelMasked";
            // 
            // comboMasked
            // 
            this.comboMasked.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMasked.Location = new System.Drawing.Point(280, 24);
            this.comboMasked.Size = new System.Drawing.Size(110, 21);
            this.comboMasked.TabIndex = 9;
            this.comboMasked.Name = "comboMasked";
            this.comboMasked.SelectedIndexChanged += new System.EventHandler(this.ComboSymbolSelectedIndexChanged);
            // 
            // labelAided
            // 
            this.labelAided.AutoSize = true;
            this.labelAided.Location = new System.Drawing.Point(205, 62);
            this.labelAided.TabIndex = 10;
            this.labelAided.Text = "Aided:";
            this.labelAided.Name = "labelAided";
            // 
            // comboAided
            // 
            this.comboAided.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboAided.Location = new System.Drawing.Point(280, 58);
            this.comboAided.Size = new System.Drawing.Size(110, 21);
            this.comboAided.TabIndex = 11;
            this.comboAided.Name = "comboAided";
            this.comboAided.SelectedIndexChanged += new System.EventHandler(this.ComboSymbolSelectedIndexChanged);
            // 
            // labelHeard
            // 
            this.labelHeard.AutoSize = true;
            this.labelHeard.Location = new System.Drawing.Point(205, 96);
            this.labelHeard.TabIndex = 12;
            this.labelHeard.Text = "Heard:";
            this.labelHeard.Name = "labelHeard";
            // 
            // comboHeard
            // 
            this.comboHeard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboHeard.Location = new System.Drawing.Point(280, 92);
            this.comboHeard.Size = new System.Drawing.Size(110, 21);
            this.comboHeard.TabIndex = 13;
            this.comboHeard.Name = "comboHeard";
            this.comboHeard.SelectedIndexChanged += new System.EventHandler(this.ComboSymbolSelectedIndexChanged);
            // 
            // labelWeber
            // 
            this.labelWeber.AutoSize = true;
            this.labelWeber.Location = new System.Drawing.Point(205, 130);
            this.labelWeber.TabIndex = 14;
            this.labelWeber.Text = "Weber:";
            this.labelWeber.Name = "labelWeber";
            // 
            // comboWeber
            // 
            this.comboWeber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboWeber.Location = new System.Drawing.Point(280, 126);
            this.comboWeber.Size = new System.Drawing.Size(110, 21);
            this.comboWeber.TabIndex = 15;
            this.comboWeber.Name = "comboWeber";
            this.comboWeber.SelectedIndexChanged += new System.EventHandler(this.ComboSymbolSelectedIndexChanged);
            // 
            // groupBoxShapes
            // 
            this.groupBoxShapes.Controls.Add(this.buttonLine);
            this.groupBoxShapes.Controls.Add(this.buttonPolygon);
            this.groupBoxShapes.Controls.Add(this.buttonEllipse);
            this.groupBoxShapes.Controls.Add(this.buttonSelect);
            this.groupBoxShapes.Controls.Add(this.buttonEdit);
            this.groupBoxShapes.Controls.Add(this.buttonDelete);
            this.groupBoxShapes.Controls.Add(this.labelBorder);
            this.groupBoxShapes.Controls.Add(this.buttonBorderColor);
            this.groupBoxShapes.Controls.Add(this.labelWidth);
            this.groupBoxShapes.Controls.Add(this.numericBorderWidth);
            this.groupBoxShapes.Controls.Add(this.checkBoxFill);
            this.groupBoxShapes.Controls.Add(this.buttonFillColor);
            this.groupBoxShapes.Location = new System.Drawing.Point(610, 170);
            this.groupBoxShapes.Size = new System.Drawing.Size(400, 150);
            this.groupBoxShapes.TabIndex = 2;
            this.groupBoxShapes.TabStop = false;
            this.groupBoxShapes.Text = "Shapes";
            this.groupBoxShapes.Name = "groupBoxShapes";
            // 
            // buttonLine
            // 
            this.buttonLine.Location = new System.Drawing.Point(10, 22);
            this.buttonLine.Size = new System.Drawing.Size(124, 28);
            this.buttonLine.TabIndex = 0;
            this.buttonLine.Text = "Draw Line";
            this.buttonLine.UseVisualStyleBackColor = true;
            this.buttonLine.Name = "buttonLine";
            this.buttonLine.Click += new System.EventHandler(this.ButtonLineClick);
            // 
            // buttonPolygon
            // 
            this.buttonPolygon.Location = new System.Drawing.Point(138, 22);
            this.buttonPolygon.Size = new System.Drawing.Size(124, 28);
            this.buttonPolygon.TabIndex = 1;
            this.buttonPolygon.Text = "Draw Polygon";
            this.buttonPolygon.UseVisualStyleBackColor = true;
            this.buttonPolygon.Name = "buttonPolygon";
            this.buttonPolygon.Click += new System.EventHandler(this.ButtonPolygonClick);
            // 
            // buttonEllipse
            // 
            this.buttonEllipse.Location = new System.Drawing.Point(266, 22);
            this.buttonEllipse.Size = new System.Drawing.Size(124, 28);
            this.buttonEllipse.TabIndex = 2;
            this.buttonEllipse.Text = "Draw Ellipse";
            this.buttonEllipse.UseVisualStyleBackColor = true;
            this.buttonEllipse.Name = "buttonEllipse";
            this.buttonEllipse.Click += new System.EventHandler(this.ButtonEllipseClick);
            // 
            // buttonSelect
            // 
            this.buttonSelect.Location = new System.Drawing.Point(10, 56);
            this.buttonSelect.Size = new System.Drawing.Size(124, 28);
            this.buttonSelect.TabIndex = 3;
            this.buttonSelect.Text = "Select";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Click += new System.EventHandler(this.ButtonSelectClick);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Location = new System.Drawing.Point(138, 56);
            this.buttonEdit.Size = new System.Drawing.Size(124, 28);
            this.buttonEdit.TabIndex = 4;
            this.buttonEdit.Text = "Edit shape";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Click += new System.EventHandler(this.ButtonEditClick);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(266, 56);
            this.buttonDelete.Size = new System.Drawing.Size(124, 28);
            this.buttonDelete.TabIndex = 5;
            this.buttonDelete.Text = "Delete shape";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new System.EventHandler(this.ButtonDeleteClick);
            // 
            // labelBorder
            // 
            this.labelBorder.AutoSize = true;
            this.labelBorder.Location = new System.Drawing.Point(10, 106);
            this.labelBorder.TabIndex = 6;
            this.labelBorder.Text = "Border:";
            this.labelBorder.Name = "labelBorder";
            // 
            // buttonBorderColor
            // 
            this.buttonBorderColor.Location = new System.Drawing.Point(60, 100);
            this.buttonBorderColor.Size = new System.Drawing.Size(40, 26);
            this.buttonBorderColor.TabIndex = 7;
            this.buttonBorderColor.Name = "buttonBorderColor";
            this.buttonBorderColor.Click += new System.EventHandler(this.ButtonBorderColorClick);
            // 
            // labelWidth
            // 
            this.labelWidth.AutoSize = true;
            this.labelWidth.Location = new System.Drawing.Point(110, 106);
            this.labelWidth.TabIndex = 8;
            this.labelWidth.Text = "Width:";
            this.labelWidth.Name = "labelWidth";
            // 
            // numericBorderWidth
            // 
            this.numericBorderWidth.Location = new System.Drawing.Point(155, 103);
            this.numericBorderWidth.Maximum = new decimal(new int[] {200, 0, 0, 0});
            this.numericBorderWidth.Minimum = new decimal(new int[] {1, 0, 0, 0});
            this.numericBorderWidth.Size = new System.Drawing.Size(55, 20);
            this.numericBorderWidth.TabIndex = 9;
            this.numericBorderWidth.Value = new decimal(new int[] {30, 0, 0, 0});
            this.numericBorderWidth.Name = "numericBorderWidth";
            this.numericBorderWidth.ValueChanged += new System.EventHandler(this.NumericBorderWidthValueChanged);
            // 
            // checkBoxFill
            // 
            this.checkBoxFill.AutoSize = true;
            this.checkBoxFill.Location = new System.Drawing.Point(225, 105);
            this.checkBoxFill.TabIndex = 10;
            this.checkBoxFill.Text = "Fill:";
            this.checkBoxFill.UseVisualStyleBackColor = true;
            this.checkBoxFill.Name = "checkBoxFill";
            this.checkBoxFill.CheckedChanged += new System.EventHandler(this.FillChanged);
            // 
            // buttonFillColor
            // 
            this.buttonFillColor.Location = new System.Drawing.Point(280, 100);
            this.buttonFillColor.Size = new System.Drawing.Size(40, 26);
            this.buttonFillColor.TabIndex = 11;
            this.buttonFillColor.Name = "buttonFillColor";
            this.buttonFillColor.Click += new System.EventHandler(this.FillChanged);
            // 
            // groupBoxLine
            // 
            this.groupBoxLine.Controls.Add(this.labelLineColor);
            this.groupBoxLine.Controls.Add(this.buttonLineColor);
            this.groupBoxLine.Controls.Add(this.labelLineType);
            this.groupBoxLine.Controls.Add(this.comboLineType);
            this.groupBoxLine.Controls.Add(this.labelThickness);
            this.groupBoxLine.Controls.Add(this.numericLineThickness);
            this.groupBoxLine.Location = new System.Drawing.Point(610, 325);
            this.groupBoxLine.Size = new System.Drawing.Size(400, 95);
            this.groupBoxLine.TabIndex = 3;
            this.groupBoxLine.TabStop = false;
            this.groupBoxLine.Text = "Curve line";
            this.groupBoxLine.Name = "groupBoxLine";
            // 
            // labelLineColor
            // 
            this.labelLineColor.AutoSize = true;
            this.labelLineColor.Location = new System.Drawing.Point(10, 30);
            this.labelLineColor.TabIndex = 0;
            this.labelLineColor.Text = "Colour:";
            this.labelLineColor.Name = "labelLineColor";
            // 
            // buttonLineColor
            // 
            this.buttonLineColor.Location = new System.Drawing.Point(60, 24);
            this.buttonLineColor.Size = new System.Drawing.Size(40, 26);
            this.buttonLineColor.TabIndex = 1;
            this.buttonLineColor.Name = "buttonLineColor";
            this.buttonLineColor.Click += new System.EventHandler(this.ButtonLineColorClick);
            // 
            // labelLineType
            // 
            this.labelLineType.AutoSize = true;
            this.labelLineType.Location = new System.Drawing.Point(115, 30);
            this.labelLineType.TabIndex = 2;
            this.labelLineType.Text = "Style:";
            this.labelLineType.Name = "labelLineType";
            // 
            // comboLineType
            // 
            this.comboLineType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLineType.Location = new System.Drawing.Point(155, 26);
            this.comboLineType.Size = new System.Drawing.Size(90, 21);
            this.comboLineType.TabIndex = 3;
            this.comboLineType.Name = "comboLineType";
            this.comboLineType.SelectedIndexChanged += new System.EventHandler(this.LineSettingsChanged);
            // 
            // labelThickness
            // 
            this.labelThickness.AutoSize = true;
            this.labelThickness.Location = new System.Drawing.Point(260, 30);
            this.labelThickness.TabIndex = 4;
            this.labelThickness.Text = "Width:";
            this.labelThickness.Name = "labelThickness";
            // 
            // numericLineThickness
            // 
            this.numericLineThickness.DecimalPlaces = 1;
            this.numericLineThickness.Increment = new decimal(new int[] {5, 0, 0, 65536});
            this.numericLineThickness.Location = new System.Drawing.Point(305, 27);
            this.numericLineThickness.Maximum = new decimal(new int[] {10, 0, 0, 0});
            this.numericLineThickness.Size = new System.Drawing.Size(60, 20);
            this.numericLineThickness.TabIndex = 5;
            this.numericLineThickness.Value = new decimal(new int[] {1, 0, 0, 0});
            this.numericLineThickness.Name = "numericLineThickness";
            this.numericLineThickness.ValueChanged += new System.EventHandler(this.LineSettingsChanged);
            // 
            // groupBoxPreview
            // 
            this.groupBoxPreview.Controls.Add(this.pictureBoxPreview);
            this.groupBoxPreview.Controls.Add(this.pictureBoxPrintSize);
            this.groupBoxPreview.Controls.Add(this.labelPrintSize);
            this.groupBoxPreview.Location = new System.Drawing.Point(610, 425);
            this.groupBoxPreview.Size = new System.Drawing.Size(400, 125);
            this.groupBoxPreview.TabIndex = 4;
            this.groupBoxPreview.TabStop = false;
            this.groupBoxPreview.Text = "Preview";
            this.groupBoxPreview.Name = "groupBoxPreview";
            // 
            // pictureBoxPreview
            // 
            this.pictureBoxPreview.BackColor = System.Drawing.Color.White;
            this.pictureBoxPreview.Location = new System.Drawing.Point(10, 22);
            this.pictureBoxPreview.Size = new System.Drawing.Size(90, 90);
            this.pictureBoxPreview.TabIndex = 0;
            this.pictureBoxPreview.TabStop = false;
            this.pictureBoxPreview.Name = "pictureBoxPreview";
            // 
            // pictureBoxPrintSize
            // 
            this.pictureBoxPrintSize.BackColor = System.Drawing.Color.White;
            this.pictureBoxPrintSize.Location = new System.Drawing.Point(120, 59);
            this.pictureBoxPrintSize.Size = new System.Drawing.Size(15, 15);
            this.pictureBoxPrintSize.TabIndex = 1;
            this.pictureBoxPrintSize.TabStop = false;
            this.pictureBoxPrintSize.Name = "pictureBoxPrintSize";
            // 
            // labelPrintSize
            // 
            this.labelPrintSize.AutoSize = true;
            this.labelPrintSize.Location = new System.Drawing.Point(145, 60);
            this.labelPrintSize.TabIndex = 2;
            this.labelPrintSize.Text = "Print size";
            this.labelPrintSize.Name = "labelPrintSize";
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(810, 560);
            this.buttonSave.Size = new System.Drawing.Size(95, 32);
            this.buttonSave.TabIndex = 5;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Click += new System.EventHandler(this.ButtonSaveClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(915, 560);
            this.buttonCancel.Size = new System.Drawing.Size(95, 32);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelClick);
            // 
            // colorDialog1
            // 
            // 
            // IASymbolEditor
            // 
            this.Size = new System.Drawing.Size(1016, 600);
            this.Controls.Add(this.svgEditorControl1);
            this.Controls.Add(this.groupBoxSymbol);
            this.Controls.Add(this.groupBoxShapes);
            this.Controls.Add(this.groupBoxLine);
            this.Controls.Add(this.groupBoxPreview);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCancel);
            this.Name = "IASymbolEditor";
            ((System.ComponentModel.ISupportInitialize)(this.numericBorderWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLineThickness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPrintSize)).EndInit();
            this.groupBoxSymbol.ResumeLayout(false);
            this.groupBoxSymbol.PerformLayout();
            this.groupBoxShapes.ResumeLayout(false);
            this.groupBoxShapes.PerformLayout();
            this.groupBoxLine.ResumeLayout(false);
            this.groupBoxLine.PerformLayout();
            this.groupBoxPreview.ResumeLayout(false);
            this.groupBoxPreview.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private SVGEditorControl svgEditorControl1;
        private System.Windows.Forms.GroupBox groupBoxSymbol;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.ComboBox comboType;
        private System.Windows.Forms.Label labelTrans;
        private System.Windows.Forms.ComboBox comboTrans;
        private System.Windows.Forms.Label labelLevel;
        private System.Windows.Forms.ComboBox comboLevel;
        private System.Windows.Forms.Label labelSide;
        private System.Windows.Forms.ComboBox comboSide;
        private System.Windows.Forms.Label labelMasked;
        private System.Windows.Forms.ComboBox comboMasked;
        private System.Windows.Forms.Label labelAided;
        private System.Windows.Forms.ComboBox comboAided;
        private System.Windows.Forms.Label labelHeard;
        private System.Windows.Forms.ComboBox comboHeard;
        private System.Windows.Forms.Label labelWeber;
        private System.Windows.Forms.ComboBox comboWeber;
        private System.Windows.Forms.GroupBox groupBoxShapes;
        private System.Windows.Forms.Button buttonLine;
        private System.Windows.Forms.Button buttonPolygon;
        private System.Windows.Forms.Button buttonEllipse;
        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Label labelBorder;
        private System.Windows.Forms.Button buttonBorderColor;
        private System.Windows.Forms.Label labelWidth;
        private System.Windows.Forms.NumericUpDown numericBorderWidth;
        private System.Windows.Forms.CheckBox checkBoxFill;
        private System.Windows.Forms.Button buttonFillColor;
        private System.Windows.Forms.GroupBox groupBoxLine;
        private System.Windows.Forms.Label labelLineColor;
        private System.Windows.Forms.Button buttonLineColor;
        private System.Windows.Forms.Label labelLineType;
        private System.Windows.Forms.ComboBox comboLineType;
        private System.Windows.Forms.Label labelThickness;
        private System.Windows.Forms.NumericUpDown numericLineThickness;
        private System.Windows.Forms.GroupBox groupBoxPreview;
        private System.Windows.Forms.PictureBox pictureBoxPreview;
        private System.Windows.Forms.PictureBox pictureBoxPrintSize;
        private System.Windows.Forms.Label labelPrintSize;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ColorDialog colorDialog1;
    }
}
