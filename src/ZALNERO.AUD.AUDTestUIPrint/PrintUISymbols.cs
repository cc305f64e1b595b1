/*
 * Draws a legend for audiogram symbols as a grid with three columns: a caption, the symbol for the
 * right ear and the symbol for the left ear. GetRows picks the tone or the speech row set from
 * ElementSettings.Symbols, which the PrintType setter switches. Row builds each threshold
 * description with the ear set to right. Print lays the grid over the print bounds, sets the ear
 * in each description for its column, and asks SymbolManager for the matching bitmap, which it
 * draws centred in its cell.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using ZALNERO.AUD.AUDTestUIPrint.Data;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard;
using ZenveNo.SymbolEditor.Data;

namespace ZALNERO.AUD.AUDTestUIPrint
{
    /// <summary>
    /// A print element explaining the audiogram symbols of the selected symbol set: one row a
    /// kind of threshold, with its symbol for the right and for the left ear.
    /// </summary>
    public class PrintUISymbols : PrintElementBase, IPrintable
    {
        /// <summary>
        /// Names of the print types built in the constructor. The PrintType setter compares
        /// value.Name with toneSymbols and speechSymbols and passes every other name to
        /// ApplyTextPrintType.
        /// </summary>
        private const string defaultType = "default";
        private const string printElementName = "Symbols";
        private const string rotateText = "Rotate";
        private const string toggleBorder = "Border";
        private const string toneSymbols = "ToneSymbols";
        private const string speechSymbols = "SpeechSymbols";

        /// <summary>
        /// Print uses it to choose between the symbol's own colours and a black bitmap.
        /// </summary>
        private readonly bool asColored;

        public PrintUISymbols()
            : this(true)
        {
        }

        /// <summary>
        /// With asColored false the symbols are printed black.
        /// </summary>
        public PrintUISymbols(bool asColored)
        {
            this.asColored = asColored;
            PrintName = printElementName;
            PrintDisplayName = Properties.Resources.Symbols;
            // The tone set is chosen before SetData runs, so a new element starts as the tone
            // legend.
            ElementSettings.Symbols = Symbols.Tone;
            SetData();
            SetPrintTypes = new PageElementTypeCollection(
                new PageElementType(defaultType, Properties.Resources.Symbols, true),
                new PageElementType(toneSymbols, Properties.Resources.ToneSymbols),
                new PageElementType(speechSymbols, Properties.Resources.SpeechSymbols),
                new PageElementType(toggleBorder, Properties.Resources.Border),
                new PageElementType(rotateText, Properties.Resources.Rotate));
            // This sets the base property, so the hiding PrintType setter below is not run for the
            // initial type, which is the first in the collection.
            base.PrintType = GetPrintTypes[0];
        }

        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            set
            {
                if (value == null)
                    return;
                // Tone and speech switch the row set and call SetData again. The other names, such
                // as the border and rotate types, go to ApplyTextPrintType.
                switch (value.Name)
                {
                    case toneSymbols:
                        ElementSettings.Symbols = Symbols.Tone;
                        SetData();
                        break;
                    case speechSymbols:
                        ElementSettings.Symbols = Symbols.Speech;
                        SetData();
                        break;
                    default:
                        ApplyTextPrintType(value);
                        break;
                }
            }
        }

        /// <summary>
        /// The rows of the legend: a caption and the threshold it stands for, taken for each ear.
        /// </summary>
        private List<KeyValuePair<string, ThresHoldInfo>> GetRows()
        {
            var rows = new List<KeyValuePair<string, ThresHoldInfo>>();
            // Speech gives five rows and any other setting gives the seven tone rows, so the grid
            // in Print has six or eight rows once the header is counted.
            if (ElementSettings.Symbols == Symbols.Speech)
            {
                rows.Add(Row("SRT", TestType.Speech, ConductionTypes.AC, SubMeasurementTypes.Undefined, SpeechMeasurementTypes.SRT, ThresholdStatus.Heard, false));
                rows.Add(Row(Properties.Resources.WR1, TestType.Speech, ConductionTypes.AC, SubMeasurementTypes.Undefined, SpeechMeasurementTypes.WR1, ThresholdStatus.Heard, false));
                rows.Add(Row(Properties.Resources.WR2, TestType.Speech, ConductionTypes.AC, SubMeasurementTypes.Undefined, SpeechMeasurementTypes.WR2, ThresholdStatus.Heard, false));
                rows.Add(Row(Properties.Resources.WR3, TestType.Speech, ConductionTypes.AC, SubMeasurementTypes.Undefined, SpeechMeasurementTypes.WR3, ThresholdStatus.Heard, false));
                // The free field speech row reuses the WR1 measurement type and differs from the
                // WR1 row only in its FF conduction.
                rows.Add(Row(Properties.Resources.FF, TestType.Speech, ConductionTypes.FF, SubMeasurementTypes.Undefined, SpeechMeasurementTypes.WR1, ThresholdStatus.Heard, false));
            }
            else
            {
                rows.Add(Row("AC", TestType.Tone, ConductionTypes.AC, SubMeasurementTypes.HL, SpeechMeasurementTypes.Undefined, ThresholdStatus.Heard, false));
                rows.Add(Row("AC " + Properties.Resources.textMasking, TestType.Tone, ConductionTypes.AC, SubMeasurementTypes.HL, SpeechMeasurementTypes.Undefined, ThresholdStatus.Heard, true));
                rows.Add(Row(Properties.Resources.Bone, TestType.Tone, ConductionTypes.BC, SubMeasurementTypes.HL, SpeechMeasurementTypes.Undefined, ThresholdStatus.Heard, false));
                rows.Add(Row(Properties.Resources.Bone + " " + Properties.Resources.textMasking, TestType.Tone, ConductionTypes.BC, SubMeasurementTypes.HL, SpeechMeasurementTypes.Undefined, ThresholdStatus.Heard, true));
                rows.Add(Row(Properties.Resources.FF, TestType.Tone, ConductionTypes.FF, SubMeasurementTypes.HL, SpeechMeasurementTypes.Undefined, ThresholdStatus.Heard, false));
                // The no response row differs from the plain AC row only in its NotHeard status,
                // and the UCL row differs only in its UCL measurement type.
                rows.Add(Row("AC " + Properties.Resources.textNoResponse, TestType.Tone, ConductionTypes.AC, SubMeasurementTypes.HL, SpeechMeasurementTypes.Undefined, ThresholdStatus.NotHeard, false));
                rows.Add(Row(Properties.Resources.UCL, TestType.Tone, ConductionTypes.AC, SubMeasurementTypes.UCL, SpeechMeasurementTypes.Undefined, ThresholdStatus.Heard, false));
            }
            return rows;
        }

        /// <summary>
        /// Each row is made unaided, for the right ear, with the last flag false. Print overwrites
        /// EarSide for each column, so the ear given here is only a starting value.
        /// </summary>
        private static KeyValuePair<string, ThresHoldInfo> Row(string caption, TestType type, ConductionTypes conduction, SubMeasurementTypes measurement, SpeechMeasurementTypes speech, ThresholdStatus status, bool masked)
        {
            return new KeyValuePair<string, ThresHoldInfo>(caption,
                new ThresHoldInfo(type, EarSide.Right, conduction, measurement, speech, THCondidtion.Unaided, status, masked, false));
        }

        public new void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
            // rect is passed by ref, so the layout below uses the bounds as Rotate leaves them.
            ZenveNo.UI.Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            // With bounds of 300 by 160 and the seven tone rows, each cell is 300/3 = 100 wide and
            // 160/8 = 20 high. Integer division leaves any remainder unused at the right and
            // bottom.
            List<KeyValuePair<string, ThresHoldInfo>> rows = GetRows();
            // Three columns: the caption, the right ear's symbol and the left ear's; the first row
            // names the ears.
            var sizer = new Sizer(new Size(rect.Width / 3, rect.Height / (rows.Count + 1)), rows.Count + 1, 3);
            var bold = new Font(Font, FontStyle.Bold);
            // The GetRect calls run in reading order. These three fill the header row, and then
            // each row uses one cell for its caption and one for each ear, matching the three
            // columns.
            DrawCell(content, rect, sizer.GetRect(), string.Empty, bold);
            DrawCell(content, rect, sizer.GetRect(), Properties.Resources.Right, bold);
            DrawCell(content, rect, sizer.GetRect(), Properties.Resources.Left, bold);

            int symbolSize = SymbolManager.StandardSymbolPrintSize;
            foreach (KeyValuePair<string, ThresHoldInfo> row in rows)
            {
                DrawCell(content, rect, sizer.GetRect(), row.Key, Font);
                foreach (EarSide side in new[] { EarSide.Right, EarSide.Left })
                {
                    // The same ThresHoldInfo object is set to the right ear and then to the left.
                    // This works because GetRows builds fresh rows on each call.
                    row.Value.EarSide = side;
                    IASymbol symbol = SymbolManager.Instance.GetSymbol(row.Value);
                    Bitmap bitmap = asColored ? symbol.GetBitmap(symbolSize) : symbol.GetBitmap(symbolSize, Color.Black);
                    Rectangle cell = sizer.GetRect();
                    cell.Offset(rect.Location);
                    // White pixels become transparent, so the symbol's background does not cover
                    // what lies under the cell.
                    bitmap.MakeTransparent(Color.White);
                    // This centres the symbol. For a 100 by 20 cell and a symbol size of 12, the
                    // symbol is drawn 44 to the right of and 4 below the cell's corner.
                    content.DrawImage(bitmap, cell.X + (cell.Width - symbolSize) / 2, cell.Y + (cell.Height - symbolSize) / 2, symbolSize, symbolSize);
                }
            }

            if (ElementSettings.Border)
                DrawBorder(content, rect);
        }

        /// <summary>
        /// Cells are moved by rect's location, then the text is drawn left aligned, vertically
        /// centred and in black.
        /// </summary>
        private static void DrawCell(Graphics content, Rectangle rect, Rectangle cell, string text, Font font)
        {
            cell.Offset(rect.Location);
            ZenveNo.UI.Shapes.DrawText(content, cell, text, font, ContentAlignment.MiddleLeft, Color.Black);
        }
    }
}
