/*
 * Tests the symbol editor on the shipped symbol set. Each test first copies the shipped files into
 * the symbol folder and has the singleton manager rescan it, since the manager keeps its lists
 * between tests. The tests then check the set's listing and contents, draw a line and save it so
 * it can be read back from the binary file, and render a threshold's symbol to bitmaps. Disposing
 * the returned ProgramData at the end of each using block ends that test's folder.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.SymbolEditor;
using ZenveNo.SymbolEditor.Data;
using ZenveNo.SymbolEditor.SVGobjects;

namespace Tests.SymbolEditor
{
    /// <summary>
    /// The symbol editor's jobs, on the shipped symbol set copied into an emptied symbol folder.
    /// </summary>
    public class SymbolEditorTests
    {
        /// <summary>
        /// The key the manager gives for the right-ear air-conduction threshold below, as checked
        /// in the rendering test; the first two tests look it up directly.
        /// </summary>
        private const string AcRightKey = "01000011";

        private static ProgramData InstallShippedSymbols()
        {
            // The caller owns the returned object and disposes it once the test is done with the
            // folder.
            var data = new ProgramData(Path.Combine("Evrovex", "Common", "Symbols"));
            string shipped = Repo.Path("data", "ZenveNo.SymbolEditor", "Symbols");
            // File.Copy without overwrite throws if a file of that name is already in the folder.
            foreach (string file in Directory.GetFiles(shipped))
                File.Copy(file, Path.Combine(data.Folder, Path.GetFileName(file)));
            // The manager is a singleton: it rescans the folder now holding the shipped set.
            SymbolManager.Instance.ReLoadeSymbolLists();
            return data;
        }

        [Fact]
        public void ListsTheShippedSetAndItsSymbols()
        {
            using (var data = InstallShippedSymbols())
            {
                Assert.Contains("International", SymbolManager.Instance.AvailebelSymbolLists);
                // The XML set is converted to the binary file the manager loads.
                Assert.True(File.Exists(Path.Combine(data.Folder, "International.iasymbin")));

                SymbolManager.Instance.SelectedSymbolList = "International";
                Assert.Equal("International", SymbolManager.Instance.SelectedSymbolList);
                SymbolList list = SymbolManager.Instance.GetSymbolList("International");
                // The shipped set holds nine symbols; the keys below pick out an ellipse, a symbol
                // with two lines and a polygon.
                Assert.Equal(9, list.symbols.Count);
                Assert.IsType<SVGEllipse>(list.symbols[AcRightKey].SVGObjects.Single());
                Assert.Equal(2, list.symbols["01001011"].SVGObjects.OfType<SVGLine>().Count());
                Assert.IsType<SVGPolygon>(list.symbols["01000111"].SVGObjects.Single());
            }
        }

        [Fact]
        public void SavedLineIsFoundWhenTheSetIsLoadedAgain()
        {
            using (var data = InstallShippedSymbols())
            using (var form = new SymbolEditorForm("International"))
            {
                form.Show();
                // The editor opens on the AC right unmasked symbol; draw a line into it and save.
                ((Button)form.Controls.Find("buttonLine", true).Single()).PerformClick();
                // CurrentObjectList.Last() is the object the line button has just added.
                var editor = (ZenveNo.SymbolEditor.Editor.SVGEditorControl)form.Controls.Find("svgEditorControl1", true).Single();
                ISVGObject line = editor.CurrentObjectList.Last();
                Assert.IsType<SVGLine>(line);
                // The two left clicks set the line's first and second points, a horizontal line at
                // y 540 from x 100 to 500.
                var click = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
                line.Click(editor, click, new Point(100, 540));
                line.Click(editor, click, new Point(500, 540));
                ((Button)form.Controls.Find("buttonSave", true).Single()).PerformClick();

                // A new SymbolList reads the saved file itself rather than the manager's loaded
                // copy, so the assertions show that the save reached the disk.
                var reloaded = new SymbolList(Path.Combine(data.Folder, "International.iasymbin"));
                reloaded.Load();
                SVGLine saved = reloaded.symbols[AcRightKey].SVGObjects.OfType<SVGLine>().Single();
                Assert.Equal(new[] { new Point(100, 540), new Point(500, 540) }, saved.PointList);
                // The shipped ellipse stays first and the drawn line follows it.
                Assert.IsType<SVGEllipse>(reloaded.symbols[AcRightKey].SVGObjects.First());
            }
        }

        [Fact]
        public void ThresholdSymbolRendersToABitmapOfTheSize()
        {
            using (InstallShippedSymbols())
            {
                SymbolManager.Instance.SelectedSymbolList = "International";
                IASymbol symbol = SymbolManager.Instance.GetSymbol(new AcRightThreshold());
                Assert.Equal(AcRightKey, symbol.SymbolKey);

                // StandardSymbolPrintSize gives a 15 by 15 bitmap, so pixel (7, 7) is its centre.
                using (Bitmap bitmap = symbol.GetBitmap(SymbolManager.StandardSymbolPrintSize))
                {
                    Assert.Equal(new Size(15, 15), bitmap.Size);
                    // A red ring round a transparent centre.
                    Assert.Equal(0, bitmap.GetPixel(7, 7).A);
                    // Red here means mostly opaque, with red above 128 and green and blue below
                    // 100.
                    Assert.True(Pixels(bitmap).Any(c => c.A > 128 && c.R > 128 && c.G < 100 && c.B < 100));
                }
                // With a colour given, the symbol is drawn in that colour, so no strongly red
                // pixel may remain.
                using (Bitmap bitmap = symbol.GetBitmap(40, Color.Black))
                {
                    Assert.Equal(new Size(40, 40), bitmap.Size);
                    Assert.True(Pixels(bitmap).Any(c => c.A > 128 && c.R < 50 && c.G < 50 && c.B < 50));
                    Assert.False(Pixels(bitmap).Any(c => c.A > 128 && c.R > 128));
                }
            }
        }

        /// <summary>
        /// Yields pixels column by column and lazily, so Any stops at the first match.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Color> Pixels(Bitmap bitmap)
        {
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    yield return bitmap.GetPixel(x, y);
        }

        /// <summary>
        /// A heard, unmasked, unaided air-conduction tone threshold of the right ear.
        /// </summary>
        private class AcRightThreshold : IThresholdInfo
        {
            /// <summary>
            /// Each property is a fixed value; together they are the threshold that GetSymbol maps
            /// to AcRightKey.
            /// </summary>
            public TestType TestType => TestType.Tone;
            public SpeechMeasurementTypes SpeechMeasurementType => SpeechMeasurementTypes.Undefined;
            public EarSide EarSide => EarSide.Right;
            public ConductionTypes Conduction => ConductionTypes.AC;
            public SubMeasurementTypes SubMeasurementType => SubMeasurementTypes.HL;
            public THCondidtion IsAided => THCondidtion.Unaided;
            public ThresholdStatus HeardStatus => ThresholdStatus.Heard;
            public bool IsMasked => false;
            public bool IsBSAMasked => false;
        }
    }
}
