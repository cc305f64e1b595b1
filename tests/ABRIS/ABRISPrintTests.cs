using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;
using Xunit;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISTestUIPrint;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard;

namespace Tests.ABRIS
{
    /// <summary>
    /// Printing an ABRIS session from the module's tab through the print wizard.
    /// </summary>
    public class ABRISPrintTests
    {
        private const string TemplateId = "0b7c4e2a-6d1f-4a8e-b3c5-9e2f7a1d4c60";
        private const string ShippedTemplateId = "3d0b8f7e-6b4b-4f43-9a55-3c1e0a000005";

        private static string Element(string type, int y)
        {
            return "<PageElement Name=\"PageElement\" X=\"20\" Y=\"" + y + "\" Width=\"600\" Height=\"300\" Locked=\"false\" PrintName=\"" + type
                + "\" PrintTypename=\"" + type + "\" PrintType=\"ZALNERO.ABRIS.ABRISTestUIPrint." + type + "\"><Settings></Settings></PageElement>";
        }

        /// <summary>
        /// A user template with the ABRIS result and summary elements. (The report element renders
        /// its XAML report through WPF, which does not run under Mono.)
        /// </summary>
        private static string AbrisTemplate()
        {
            return "<Templates xmlns=\"uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab\" Version=\"1\">"
                + "<Template Id=\"" + TemplateId + "\" Name=\"ABRIS\" Type=\"0\" Readonly=\"false\"><Image></Image><Pages>"
                + "<Page Name=\"Page\" Zoom=\"1\" Width=\"793.92\" Height=\"1122.24\"><Margin Left=\"40\" Top=\"40\" Right=\"40\" Bottom=\"40\" /><PageElements>"
                + Element("PrintUIABRISResult", 20) + Element("PrintUIABRISSummary", 340)
                + "</PageElements></Page></Pages></Template></Templates>";
        }

        /// <summary>
        /// The dark samples of each image on the PDF's first page, in the order they are drawn.
        /// </summary>
        private static int[] InkOfEachImage(string pdfFile)
        {
            PdfDocument document = PdfReader.Open(pdfFile, PdfDocumentOpenMode.Import);
            PdfDictionary xObjects = document.Pages[0].Resources.Elements.GetDictionary("/XObject");
            return xObjects.Elements.Keys.OrderBy(name => int.Parse(name.Substring(2)))
                .Select(name => ((PdfDictionary)((PdfReference)xObjects.Elements[name]).Value).Stream.UnfilteredValue.Count(b => b < 128))
                .ToArray();
        }

        /// <summary>
        /// A session tested on both ears prints through the print button, with a user template
        /// and with the shipped ABRIS template, which holds the result and the summary of each ear.
        /// </summary>
        [Fact]
        public void PrintButtonWritesTheTestedSessionIntoAPdfWhenPrintingToFile()
        {
            using (PrintFiles.InstallTemplates())
            using (var host = new AbrisHost(prepare: tm => ABRISModuleTests.Ready(tm, TransducerChoiceEnum.EARMUFFIN)))
            {
                ComboBox protocols = host.Find<ComboBox>("comboBoxProtocols");
                protocols.SelectedIndex = protocols.Items.IndexOf("Click 35 dB nHL");
                host.Find<RadioButton>("radioButtonBoth").Checked = true;
                host.Find<Button>("startButton1").PerformClick();
                Assert.True(UiPump.WaitFor(() => !host.TestManager.IsRunning, 60000));

                IPrintWizard wizard = host.Suite.GetInterface<IPrintWizard>();
                Assert.True(wizard.AddTemplate(AbrisTemplate()));
                host.TestManager.CurrentSession.GetProtocolSettings().printTemplateID = TemplateId;
                host.Suite.PrintToFileEnable = true;
                if (Directory.Exists(host.Suite.PrintFilePath))
                    Directory.Delete(host.Suite.PrintFilePath, true);

                host.Find<Button>("iconButtonPrint").PerformClick();

                string pdf = Directory.GetFiles(host.Suite.PrintFilePath, "*.pdf").Single();
                Assert.StartsWith("%PDF", File.ReadAllText(pdf).Substring(0, 4));
                Assert.True(PrintFiles.Ink(pdf) > 0, "the ABRIS elements put ink on the page");

                host.TestManager.CurrentSession.GetProtocolSettings().printTemplateID = ShippedTemplateId;
                Directory.Delete(host.Suite.PrintFilePath, true);
                host.Find<Button>("iconButtonPrint").PerformClick();

                // The module's elements are drawn first: the result of each ear, then the summary of
                // each ear; an ear without data would leave its two elements nearly empty.
                int[] ink = InkOfEachImage(Directory.GetFiles(host.Suite.PrintFilePath, "*.pdf").Single());
                Assert.Equal(8, ink.Length);
                Assert.InRange(ink[1], ink[0] * 9 / 10, ink[0] * 11 / 10);
                Assert.InRange(ink[3], ink[2] * 9 / 10, ink[2] * 11 / 10);
            }
        }

        /// <summary>
        /// The result of an ear tested with a narrow-band chirp, printed in an element of the shipped
        /// ABRIS template's size (350 x 300) with room around it, lies inside the element: the chart
        /// with its X axis to 180s and both band status bars leave no ink past its right or bottom line.
        /// </summary>
        [Fact]
        public void NarrowBandResultLiesInsideItsElement()
        {
            using (var host = new AbrisHost(prepare: tm => ABRISModuleTests.Ready(tm, TransducerChoiceEnum.EARMUFFIN)))
            {
                ABRISModuleTests.SelectProtocol(host, "NB chirp 1 and 4 kHz");
                ABRISModuleTests.RunTest(host, "Both");

                var element = new PrintUIABRISResult(host.Suite.Modules.Single().Sessions);
                element.ElementSettings.EarSide = EarSide.Right;
                using (var page = new Bitmap(500, 450))
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    element.Print(g, new Rectangle(0, 0, 350, 300), false);
                    int inside = 0, outside = 0;
                    for (int x = 0; x < page.Width; x++)
                        for (int y = 0; y < page.Height; y++)
                            if (page.GetPixel(x, y).GetBrightness() < 0.5f)
                            {
                                if (x < 350 && y < 300)
                                    inside++;
                                else
                                    outside++;
                            }
                    Assert.True(inside > 0, "the result is printed");
                    Assert.Equal(0, outside);
                }
            }
        }

        /// <summary>
        /// In an outside database host, the tested session prints through the print button: the
        /// host's database makes the unstored session that the print wizard is handed.
        /// </summary>
        [Fact]
        public void PrintButtonWritesTheTestedSessionIntoAPdfInTheHostDatabase()
        {
            using (PrintFiles.InstallTemplates())
            using (var host = new AbrisHost(prepare: tm => ABRISModuleTests.Ready(tm, TransducerChoiceEnum.EARMUFFIN), database: AbrisHost.HostDatabase()))
            {
                host.Find<RadioButton>("radioButtonRight").Checked = true;
                host.Find<Button>("startButton1").PerformClick();
                Assert.True(UiPump.WaitFor(() => !host.TestManager.IsRunning, 60000));

                host.TestManager.CurrentSession.GetProtocolSettings().printTemplateID = ShippedTemplateId;
                host.Suite.PrintToFileEnable = true;
                if (Directory.Exists(host.Suite.PrintFilePath))
                    Directory.Delete(host.Suite.PrintFilePath, true);

                host.Find<Button>("iconButtonPrint").PerformClick();

                Assert.True(PrintFiles.Ink(Directory.GetFiles(host.Suite.PrintFilePath, "*.pdf").Single()) > 0);
            }
        }
    }
}
