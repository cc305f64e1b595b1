using System.Drawing;
using ZenveNo.SymbolEditor.Properties;

namespace ZenveNo.SymbolEditor.Data
{
    /// <summary>
    /// Draws the overview sheet of a symbol list: the tone symbols of the classic audiogram, one
    /// row for each transducer unmasked and masked, one column for each side.
    /// </summary>
    internal static class OldSymbolCreator
    {
        /// <summary>
        /// The list drawn; null draws the list selected in the SymbolManager.
        /// </summary>
        internal static SymbolList currentSymbolList;

        private const int SymbolSize = 32;
        private const int CellSize = 44;
        private const int LabelWidth = 110;

        private static readonly ParaSide[] Sides = { ParaSide.Right, ParaSide.Left, ParaSide.Both };
        private static readonly ParaTrans[] Transducers = { ParaTrans.AC, ParaTrans.BC, ParaTrans.FF, ParaTrans.IP };
        private static readonly ParaMasked[] Maskings = { ParaMasked.Unmasked, ParaMasked.Masked };

        /// <summary>
        /// The sheet; a symbol the list lacks is shown by the missing-symbol image.
        /// </summary>
        public static Bitmap CreateOldSymbolSet()
        {
            SymbolList list = currentSymbolList;
            if (list == null)
                list = SymbolManager.Instance.GetSymbolList(SymbolManager.Instance.SelectedSymbolList);

            int rows = Transducers.Length * Maskings.Length;
            Bitmap sheet = new Bitmap(LabelWidth + Sides.Length * CellSize, (rows + 1) * CellSize);
            using (Graphics g = Graphics.FromImage(sheet))
            using (Font font = new Font(FontFamily.GenericSansSerif, 9f))
            {
                g.Clear(Color.White);
                for (int column = 0; column < Sides.Length; column++)
                    g.DrawString(Sides[column].ToString(), font, Brushes.Black, LabelWidth + column * CellSize, CellSize / 2 - 6);

                int row = 1;
                foreach (ParaTrans trans in Transducers)
                {
                    foreach (ParaMasked masked in Maskings)
                    {
                        int y = row * CellSize;
                        g.DrawString(trans + " " + masked, font, Brushes.Black, 4, y + CellSize / 2 - 6);
                        for (int column = 0; column < Sides.Length; column++)
                        {
                            string key = SymbolManager.CreateKey(ParaType.ToneSpeech, ParaWeber.Right, trans, ParaLevel.HL,
                                                                 Sides[column], masked, ParaAided.NotAided, ParaHeard.Heard);
                            Rectangle cell = new Rectangle(LabelWidth + column * CellSize + (CellSize - SymbolSize) / 2,
                                                           y + (CellSize - SymbolSize) / 2, SymbolSize, SymbolSize);
                            IASymbol symbol;
                            // Looked up in the dictionary, as GetSymbol would add a blank symbol.
                            if (list.symbols.TryGetValue(key, out symbol) && symbol.SVGObjects.Count > 0)
                            {
                                using (Bitmap bitmap = symbol.GetBitmap(SymbolSize))
                                    g.DrawImage(bitmap, cell);
                            }
                            else
                            {
                                g.DrawImage(Resources.errorSymbolMissing, cell);
                            }
                        }
                        row++;
                    }
                }
            }
            return sheet;
        }
    }
}
