using System;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.SymbolEditor.Data;
using ZenveNo.SymbolEditor.SVGobjects;

namespace ZenveNo.SymbolEditor.Editor
{
    /// <summary>
    /// Edits the symbols of one symbol list: the threshold properties on the right choose the
    /// symbol (by its key), the SVG editor on the left draws its shapes, and the curve line
    /// settings give the line between its points. Save writes the list; Save and Cancel both
    /// raise Notify, so the form around closes.
    /// </summary>
    public partial class IASymbolEditor : UserControl
    {
        public delegate void CloseRequested();

        /// <summary>
        /// Raised after Save or Cancel.
        /// </summary>
        public event CloseRequested Notify;

        private SymbolList mainList;
        private IASymbol currentSymbol;

        /// <summary>
        /// Set while the controls are filled from the symbol or shape, so their change events
        /// write nothing back.
        /// </summary>
        private bool updating = false;

        public IASymbolEditor()
        {
            InitializeComponent();
            buttonLine.Text = Properties.Resources.TextLine;
            buttonPolygon.Text = Properties.Resources.TextPolygon;
            buttonEllipse.Text = Properties.Resources.TextEllipse;

            updating = true;
            FillCombo(comboType, typeof(ParaType), ParaType.ToneSpeech);
            FillCombo(comboWeber, typeof(ParaWeber), ParaWeber.Right);
            FillCombo(comboTrans, typeof(ParaTrans), ParaTrans.AC);
            FillCombo(comboLevel, typeof(ParaLevel), ParaLevel.HL);
            FillCombo(comboSide, typeof(ParaSide), ParaSide.Right);
            FillCombo(comboMasked, typeof(ParaMasked), ParaMasked.Unmasked);
            FillCombo(comboAided, typeof(ParaAided), ParaAided.NotAided);
            FillCombo(comboHeard, typeof(ParaHeard), ParaHeard.Heard);
            FillCombo(comboLineType, typeof(LineTypes), LineTypes.Solid);
            updating = false;

            svgEditorControl1.Notify += SvgEditorControl1Notify;
            svgEditorControl1.SymbolHasChangedEvent += ShowPreview;
        }

        /// <summary>
        /// The symbol list being edited.
        /// </summary>
        public SymbolList MainList
        {
            get { return mainList; }
        }

        /// <summary>
        /// Opens the symbol list of that name for editing and shows the symbol the threshold
        /// properties choose.
        /// </summary>
        public void SetRegionSymbolClass(string symbolList)
        {
            mainList = SymbolManager.Instance.GetSymbolList(symbolList);
            ShowSymbol();
        }

        private static void FillCombo(System.Windows.Forms.ComboBox combo, Type enumType, object selected)
        {
            foreach (object value in Enum.GetValues(enumType))
                combo.Items.Add(value);
            combo.SelectedItem = selected;
        }

        /// <summary>
        /// Loads the symbol of the chosen threshold properties into the SVG editor. A key the
        /// list lacks gets a new, empty symbol.
        /// </summary>
        private void ShowSymbol()
        {
            if (updating || mainList == null)
                return;

            string key = SymbolManager.CreateKey((ParaType)comboType.SelectedItem, (ParaWeber)comboWeber.SelectedItem,
                                                 (ParaTrans)comboTrans.SelectedItem, (ParaLevel)comboLevel.SelectedItem,
                                                 (ParaSide)comboSide.SelectedItem, (ParaMasked)comboMasked.SelectedItem,
                                                 (ParaAided)comboAided.SelectedItem, (ParaHeard)comboHeard.SelectedItem);
            currentSymbol = mainList.GetSymbol(key);

            svgEditorControl1.IsDrawing = false;
            svgEditorControl1.LoadObjectListe(currentSymbol.SVGObjects);
            svgEditorControl1.SetSymbolKey = key;

            updating = true;
            buttonLineColor.BackColor = currentSymbol.LineColor;
            comboLineType.SelectedItem = currentSymbol.LineType;
            numericLineThickness.Value = (decimal)currentSymbol.LineThickness;
            updating = false;
            svgEditorControl1.Refresh();
        }

        private void ComboSymbolSelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSymbol();
        }

        /// <summary>
        /// The SVG editor chose a shape (null: none): it becomes the current one and its colours
        /// and width are shown.
        /// </summary>
        private void SvgEditorControl1Notify(ISVGObject svgObject)
        {
            svgEditorControl1.CurrentObject = svgObject;

            updating = true;
            buttonBorderColor.BackColor = svgObject != null ? svgObject.GetColor() : SystemColors.Control;
            Color fill = Color.Transparent;
            if (svgObject is SVGPolygon)
                fill = ((SVGPolygon)svgObject).Fill;
            if (svgObject is SVGEllipse)
                fill = ((SVGEllipse)svgObject).Fill;
            checkBoxFill.Checked = fill.A > 0;
            buttonFillColor.BackColor = fill.A > 0 ? fill : SystemColors.Control;
            if (svgObject is SVGObject)
                numericBorderWidth.Value = ((SVGObject)svgObject).BorderWidth;
            updating = false;

            svgEditorControl1.Refresh();
        }

        /// <summary>
        /// Draws the symbol at the preview's size and at the print size of the charts.
        /// </summary>
        private void ShowPreview()
        {
            if (currentSymbol == null)
                return;
            Image old = pictureBoxPreview.Image;
            pictureBoxPreview.Image = currentSymbol.GetBitmap(pictureBoxPreview.Width);
            if (old != null)
                old.Dispose();
            old = pictureBoxPrintSize.Image;
            pictureBoxPrintSize.Image = currentSymbol.GetBitmap(SymbolManager.StandardSymbolPrintSize);
            if (old != null)
                old.Dispose();
        }

        private void AddShape(SVGEditorControl.SVGType type)
        {
            if (currentSymbol == null)
                return;
            ISVGObject svgObject = svgEditorControl1.AddNewObject(type);
            svgEditorControl1.IsDrawing = true;
            SvgEditorControl1Notify(svgObject);
        }

        private void ButtonLineClick(object sender, EventArgs e)
        {
            AddShape(SVGEditorControl.SVGType.Line);
        }

        private void ButtonPolygonClick(object sender, EventArgs e)
        {
            AddShape(SVGEditorControl.SVGType.Polygon);
        }

        private void ButtonEllipseClick(object sender, EventArgs e)
        {
            AddShape(SVGEditorControl.SVGType.Ellipse);
        }

        /// <summary>
        /// Ends drawing: a click now chooses the shape that has a point there.
        /// </summary>
        private void ButtonSelectClick(object sender, EventArgs e)
        {
            svgEditorControl1.IsDrawing = false;
            svgEditorControl1.Refresh();
        }

        /// <summary>
        /// Draws on with the chosen shape: clicks add points, its points can be dragged.
        /// </summary>
        private void ButtonEditClick(object sender, EventArgs e)
        {
            svgEditorControl1.IsDrawing = svgEditorControl1.CurrentObject != null;
            svgEditorControl1.Refresh();
        }

        private void ButtonDeleteClick(object sender, EventArgs e)
        {
            if (svgEditorControl1.CurrentObject == null)
                return;
            svgEditorControl1.CurrentObjectList.Remove(svgEditorControl1.CurrentObject);
            svgEditorControl1.IsDrawing = false;
            SvgEditorControl1Notify(null);
        }

        private void ButtonBorderColorClick(object sender, EventArgs e)
        {
            ISVGObject svgObject = svgEditorControl1.CurrentObject;
            if (svgObject == null)
                return;
            colorDialog1.Color = svgObject.GetColor();
            if (colorDialog1.ShowDialog(this) != DialogResult.OK)
                return;
            if (svgObject is SVGObject)
                ((SVGObject)svgObject).Border = colorDialog1.Color;
            SvgEditorControl1Notify(svgObject);
        }

        private void NumericBorderWidthValueChanged(object sender, EventArgs e)
        {
            ISVGObject svgObject = svgEditorControl1.CurrentObject;
            if (updating || svgObject == null)
                return;
            if (svgObject is SVGObject)
                ((SVGObject)svgObject).BorderWidth = (int)numericBorderWidth.Value;
            svgEditorControl1.Refresh();
        }

        /// <summary>
        /// Fills the chosen polygon or ellipse in a colour picked here (ticked, or the colour
        /// button), or takes its fill away (unticked).
        /// </summary>
        private void FillChanged(object sender, EventArgs e)
        {
            ISVGObject svgObject = svgEditorControl1.CurrentObject;
            if (updating || (svgObject is SVGPolygon == false && svgObject is SVGEllipse == false))
                return;
            Color fill = Color.Transparent;
            if (checkBoxFill.Checked || sender == buttonFillColor)
            {
                colorDialog1.Color = svgObject.GetColor();
                if (colorDialog1.ShowDialog(this) != DialogResult.OK)
                {
                    SvgEditorControl1Notify(svgObject);
                    return;
                }
                fill = colorDialog1.Color;
            }
            if (svgObject is SVGPolygon)
                ((SVGPolygon)svgObject).Fill = fill;
            if (svgObject is SVGEllipse)
                ((SVGEllipse)svgObject).Fill = fill;
            SvgEditorControl1Notify(svgObject);
        }

        private void ButtonLineColorClick(object sender, EventArgs e)
        {
            if (currentSymbol == null)
                return;
            colorDialog1.Color = currentSymbol.LineColor;
            if (colorDialog1.ShowDialog(this) != DialogResult.OK)
                return;
            currentSymbol.LineColor = colorDialog1.Color;
            buttonLineColor.BackColor = colorDialog1.Color;
        }

        private void LineSettingsChanged(object sender, EventArgs e)
        {
            if (updating || currentSymbol == null)
                return;
            currentSymbol.LineType = (LineTypes)comboLineType.SelectedItem;
            currentSymbol.LineThickness = (double)numericLineThickness.Value;
        }

        /// <summary>
        /// Writes the list to its file and tells the charts that the symbols changed.
        /// </summary>
        private void ButtonSaveClick(object sender, EventArgs e)
        {
            mainList.Save();
            SymbolManager.Instance.NotifySymbolsChanged();
            if (Notify != null)
                Notify();
        }

        /// <summary>
        /// Drops the edits by reading the list from its file again.
        /// </summary>
        private void ButtonCancelClick(object sender, EventArgs e)
        {
            mainList.ResetSymbols();
            if (Notify != null)
                Notify();
        }
    }
}
