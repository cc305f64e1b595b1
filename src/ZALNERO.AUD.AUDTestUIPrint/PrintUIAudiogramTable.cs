/*
 * Builds and draws a five-row table of tone thresholds from the most recent session in
 * SessionDataList. GetRows makes a header row of the eleven frequencies, then right AC, right
 * bone, left AC and left bone rows, with each cell filled by GetThreshold from unaided
 * hearing-level tone data. Print calls GetRows on every draw and splits the rotated print bounds
 * into a grid whose caption column is two frequency columns wide. With no recent session the
 * threshold cells are empty strings, so the grid still prints with its captions.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using ZALNERO.AUD.AUDData;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard;

namespace ZALNERO.AUD.AUDTestUIPrint
{
    /// <summary>
    /// A print element listing the tone thresholds of the most recent AUD session: a row of
    /// frequencies, then air and bone conduction for each ear, masked thresholds where measured.
    /// </summary>
    public class PrintUIAudiogramTable : PrintElementBase, IPrintable
    {
        private const string printElementName = "AudiogramTable";

        /// <summary>
        /// Sets the column order; GetRows and Print both size from its length, so adding a
        /// frequency widens the header, every threshold row and the width divisor together.
        /// </summary>
        private static readonly int[] frequencies = { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };

        public PrintUIAudiogramTable()
        {
            PrintName = printElementName;
            PrintDisplayName = Properties.Resources.AUDAudiogramTable;
            SetPrintTypes = TextPrintTypes(Properties.Resources.AUDAudiogramTable);
            // The first registered text print type becomes the default.
            base.PrintType = GetPrintTypes[0];
        }

        public PrintUIAudiogramTable(IEnumerable<ISession> currentSessions)
            : this()
        {
            // The chained parameterless constructor runs first, so name and print types are set
            // before the sessions are loaded.
            PopulateSessions(currentSessions);
        }

        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            // Setting goes through ApplyTextPrintType rather than the base setter, while reading
            // returns the base value.
            set { ApplyTextPrintType(value); }
        }

        /// <summary>
        /// The rows of the table: the header and the threshold rows, each a caption and one cell
        /// a frequency.
        /// </summary>
        internal List<string[]> GetRows()
        {
            var rows = new List<string[]>();
            var header = new string[frequencies.Length + 1];
            header[0] = Properties.Resources.textFrequencyHz;
            for (int i = 0; i < frequencies.Length; i++)
                header[i + 1] = frequencies[i].ToString();
            rows.Add(header);

            // GetMostRecent may return null; each cell below checks for it and becomes empty, so
            // all four rows are still added.
            Session mostRecent = GetMostRecent(SessionDataList);
            // The order of these two arrays fixes the row order: right AC, right bone, left AC,
            // left bone.
            var sides = new[] { EarSide.Right, EarSide.Left };
            var conductions = new[] { ConductionTypes.AC, ConductionTypes.BC };
            foreach (EarSide side in sides)
            {
                foreach (ConductionTypes conduction in conductions)
                {
                    var row = new string[frequencies.Length + 1];
                    row[0] = (side == EarSide.Right ? Properties.Resources.Right : Properties.Resources.Left) + " " +
                             (conduction == ConductionTypes.AC ? "AC" : Properties.Resources.Bone);
                    for (int i = 0; i < frequencies.Length; i++)
                        row[i + 1] = mostRecent == null ? string.Empty : GetThreshold(mostRecent.TestDataSet, side, conduction, frequencies[i]);
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>
        /// The unaided hearing level threshold at the frequency, masked if measured masked; a
        /// threshold not heard is marked with a "+".
        /// </summary>
        private static string GetThreshold(TestDataSet testDataSet, EarSide side, ConductionTypes conduction, int frequency)
        {
            ToneData toneData = testDataSet.GetToneData(side, THCondidtion.Unaided, conduction, SubMeasurementTypes.HL);
            if (toneData == null)
                return string.Empty;
            TonePoint point = toneData.FindThreshold(frequency);
            if (point == null)
                return string.Empty;
            // The status comes from the masked measurement when there is one, otherwise from the
            // unmasked one.
            ThresholdStatus status = point.HasMaskedThreshold ? point.MaskedThresholdStatus : point.UmaskedThresholdStatus;
            string text = point.GetMostValuableIntensity().ToString();
            // Example: intensity 60, not heard, with MaskedThresholdIntensityMasked 40 prints as
            // "60+ (40)"; an unmasked, heard point at 25 prints as "25".
            if (status == ThresholdStatus.NotHeard || status == ThresholdStatus.NoReaction)
                text += "+";
            if (point.HasMaskedThreshold)
                text += " (" + point.MaskedThresholdIntensityMasked + ")";
            return text;
        }

        public new void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
            // Rotate takes rect by ref, so the layout below uses the rectangle it leaves behind.
            ZenveNo.UI.Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            List<string[]> rows = GetRows();
            // GetRows always returns five rows, so this never divides by zero; pixels lost to
            // integer division stay blank at the bottom and right.
            int rowHeight = rect.Height / rows.Count;
            // The caption column is twice as wide as a frequency column.
            int cellWidth = rect.Width / (frequencies.Length + 2);
            var bold = new Font(Font, FontStyle.Bold);
            for (int r = 0; r < rows.Count; r++)
            {
                for (int c = 0; c < rows[r].Length; c++)
                {
                    // Column 0 starts at the left edge and spans two widths, so column c starts at
                    // c + 1 widths: with a 650-pixel rect, cellWidth is 50 and column 1 starts at
                    // 100.
                    int x = c == 0 ? rect.X : rect.X + (c + 1) * cellWidth;
                    var cell = new Rectangle(x, rect.Y + r * rowHeight, c == 0 ? 2 * cellWidth : cellWidth, rowHeight);
                    // The header row and the caption column both get the grey fill and the bold
                    // font.
                    bool header = r == 0 || c == 0;
                    if (header)
                        content.FillRectangle(Brushes.LightGray, cell);
                    content.DrawRectangle(Pens.Gray, cell);
                    ZenveNo.UI.Shapes.DrawText(content, cell, rows[r][c], header ? bold : Font, ContentAlignment.MiddleCenter, Color.Black);
                }
            }

            // The border is drawn after the grid, so it lies on top of the cell outlines.
            if (ElementSettings.Border)
                DrawBorder(content, rect);
        }
    }
}
