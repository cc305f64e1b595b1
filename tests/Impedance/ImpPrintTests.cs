using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZALNERO.IMP.ImpTestUIPrint;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard.UI;

namespace Tests.Impedance
{
    /// <summary>
    /// The impedance print wizard's tympanogram element (ZALNERO.IMP.ImpTestUIPrint) printed as the wizard prints it.
    /// </summary>
    public class ImpPrintTests
    {
        [Fact]
        public void TheTympanogramOfAnEarWithoutDataPrintsNoLineAcrossAndItsLabelsApart()
        {
            var element = new PrintUITymp(new List<ISession>());
            using (var bitmap = new Bitmap(400, 300))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                // The print preview draws the page scaled.
                graphics.ScaleTransform(0.96f, 0.96f);
                element.Print(graphics, new PageElement { PrintBounds = new RectangleF(0, 0, 400, 300), Size = bitmap.Size }, false);

                // Nothing of the ear's colour crosses the chart left of the volume bar (at 350 daPa).
                int earColour = Color.Blue.ToArgb();
                for (int x = 0; x < bitmap.Width / 2; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                        Assert.NotEqual(earColour, bitmap.GetPixel(x, y).ToArgb());
            }

            // The label panel (the element's first control) keeps the four value labels apart.
            List<Control> labels = element.Controls[0].Controls.Cast<Control>().ToList();
            Assert.Equal(4, labels.Count);
            foreach (Control label in labels)
            {
                Assert.Single(labels, other => other.Bounds.IntersectsWith(label.Bounds));
                Assert.DoesNotContain("NaN", label.Text);
            }
        }

        /// <summary>
        /// The reflex element prints the reflex matrix of a Diagnostic session the module saved:
        /// the cells of the thresholds found are filled in the pass colour, as on the screen.
        /// </summary>
        [Fact]
        public void TheReflexMatrixOfASavedDiagnosticSessionShowsItsThresholds()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                host.ChooseProtocol("Diagnostic");
                host.RunProtocol(120000);
                host.Click("saveButton");

                using (var bitmap = new Bitmap(705, 300))
                {
                    PrintUIReflex right = Printed(host, EarSide.Right, bitmap);
                    int pass = Color.FromArgb(192, 235, 192).ToArgb();
                    Assert.True(Enumerable.Range(0, bitmap.Width * bitmap.Height).Any(i => bitmap.GetPixel(i % bitmap.Width, i / bitmap.Width).ToArgb() == pass), "no threshold cell is drawn");
                    Assert.Contains(":226 ", Title(right));

                    // The untested left ear's title shows no probe tone and no pressure, as the screen.
                    Assert.DoesNotMatch(":[0-9]", Title(Printed(host, EarSide.Left, bitmap)));
                }
            }
        }

        /// <summary>
        /// The wizard hands the element every session chosen: the reflex test of each of two saved
        /// Diagnostic sessions can be printed, the second one as Index 2.
        /// </summary>
        [Fact]
        public void TheReflexMatrixOfEachOfTwoSavedSessionsPrints()
        {
            using (new ProgramData(Device.Simulation.DataFolder))
            using (var host = new ImpModuleHost())
            {
                for (int run = 0; run < 2; run++)
                {
                    host.ChooseProtocol("Diagnostic");
                    host.RunProtocol(120000);
                    host.Click("saveButton");
                }
                Assert.Equal(2, host.Client.GetSessions(ModuleId.IMP).Count());

                using (var bitmap = new Bitmap(705, 300))
                {
                    Printed(host, EarSide.Right, bitmap, 2);
                    int pass = Color.FromArgb(192, 235, 192).ToArgb();
                    Assert.True(Enumerable.Range(0, bitmap.Width * bitmap.Height).Any(i => bitmap.GetPixel(i % bitmap.Width, i / bitmap.Width).ToArgb() == pass), "the second session's reflex is not printed");
                }
            }
        }

        /// <summary>
        /// The reflex matrix printed again after its threshold was taken back shows the cell
        /// without the pass colour.
        /// </summary>
        [Fact]
        public void AReflexCellNoLongerMarkedPrintsWithoutThePassColour()
        {
            var data = new ReflexTestData(TestType.ReflexThreshold);
            ReflexMatrixData matrixData = data.GetReflexMatrixData(EarSide.Right);
            matrixData.InitNewMatrix(1, 1, new List<int> { 90 }, new List<Stimulus> { Stimulus.Hz1000 }, new List<Output> { Output.Ipsi }, ProbeToneFrequency.F226, 0);
            matrixData.GetTestData(0, 0).AddTestDataLine(new ReflexTestDataLine { earSide = EarSide.Right, IsReflexThreshold = true });

            using (var control = new ZALNERO.IMP.ImpTestUIPrint.ReflexMatrix.PrintReflexMatrixControl { EarSide = EarSide.Right })
            using (var bitmap = new Bitmap(400, 300))
            {
                control.SetLevelList(matrixData.GetColumnsLevelList());
                control.SetOutputList(matrixData.GetRowsOutputList());
                control.SetStimulusEnumList(matrixData.GetRowsStimulusList());
                control.InitMatrix(1, 1);
                int pass = Color.FromArgb(192, 235, 192).ToArgb();
                Func<bool> printsPass = () =>
                {
                    control.UpdateReflexCurves(data);
                    control.UpdateCurves();
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.Clear(Color.White);
                        control.DrawMatrix(graphics, new Rectangle(0, 0, bitmap.Width, bitmap.Height), Point.Empty);
                    }
                    return Enumerable.Range(0, bitmap.Width * bitmap.Height).Any(i => bitmap.GetPixel(i % bitmap.Width, i / bitmap.Width).ToArgb() == pass);
                };
                Assert.True(printsPass(), "the threshold cell is not drawn in the pass colour");

                matrixData.RemoveReflexDetected(EarSide.Right, 0, 0);
                Assert.False(printsPass(), "the cell keeps the pass colour");
            }
        }

        /// <summary>
        /// The latency caption stays on the latency sub graph's value label once the value is set.
        /// </summary>
        [Fact]
        public void TheLatencyValueLabelIsCaptionedLatency()
        {
            var labels = new PrintUILatencySubGraphLabels();
            labels.DecayValue = "12";
            labels.DecayUnit = "ms";
            Assert.Equal("Latency: 12 ms", labels.Controls["decayLabel"].Text);
        }

        /// <summary>
        /// Each row of the ETF perforated header is numbered in turn.
        /// </summary>
        [Fact]
        public void TheRowsOfThePerforatedHeaderAreNumberedInTurn()
        {
            var labels = new PrintUIETFPerforatedLabels { Width = 320 };
            labels.AddLabel(100, -50);
            labels.AddLabel(double.NaN, -20);
            labels.AddLabel(80, double.NaN);
            Assert.Equal(new[] { "#1", "#2", "#3" }, Enumerable.Range(0, 3).Select(row => labels.Controls[row * 3].Text));
        }

        /// <summary>
        /// The reflex element of the ear, built from the client's sessions and printed on the bitmap.
        /// </summary>
        private static PrintUIReflex Printed(ImpModuleHost host, EarSide ear, Bitmap bitmap, int index = 1)
        {
            var element = new PrintUIReflex(host.Client.GetSessions(ModuleId.IMP));
            element.PrintSettings = ZenveNo.UI.Logic.Serializer.XmlSerialize(new ZALNERO.IMP.ImpTestUIPrint.Data.PrintSettings { EarSide = ear, Index = index, Border = true });
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                element.Print(graphics, new PageElement { PrintBounds = new RectangleF(0, 0, bitmap.Width, bitmap.Height), Size = bitmap.Size }, false);
            }
            return element;
        }

        private static string Title(PrintUIReflex element)
        {
            const System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            object matrix = typeof(PrintUIReflex).GetField("printMatrixControl", hidden).GetValue(element);
            return (string)matrix.GetType().GetMethod("GetReflexControlTitle", hidden).Invoke(matrix, null);
        }
    }
}
