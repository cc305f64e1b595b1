using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;
using ZALNERO.Database.StandaloneDatabaseInterface;
using ZenveNo.DatabaseInterface;
using ZenveNo.PrintWizard;

namespace Tests.PrintWizard
{
    /// <summary>
    /// The print wizard as a module reaches it: PrintWizardFactory loads the PrintWizard assembly
    /// and creates its PrintManager on a standalone database holding a client and a session; the
    /// shipped template schema and template files are installed into an emptied Print Wizard folder.
    /// </summary>
    public class PrintWizardTests
    {
        private const string TemplateId = "5f0c2a8e-3b6d-4c1a-9e7f-2d4b8a6c1e01";

        /// <summary>
        /// A templates document with user templates of one client info element each, which prints
        /// the client's first and last name.
        /// </summary>
        private static string UserTemplates(params string[] idsAndNames)
        {
            const string settings = "<SettingsData><Border>true</Border><RoundedCorners>true</RoundedCorners><ShowLabels>true</ShowLabels>"
                + "<LocalSettings><SelectedClientFields><SelectedClientField>FirstName</SelectedClientField><SelectedClientField>LastName</SelectedClientField></SelectedClientFields>"
                + "<SortedClientFields><SortedClientField>FirstName</SortedClientField><SortedClientField>LastName</SortedClientField></SortedClientFields></LocalSettings>"
                + "<UseGlobalSettings>false</UseGlobalSettings></SettingsData>";
            string templates = "";
            for (int i = 0; i < idsAndNames.Length; i += 2)
            {
                templates += "<Template Id=\"" + idsAndNames[i] + "\" Name=\"" + idsAndNames[i + 1] + "\" Type=\"0\" Readonly=\"false\"><Image></Image><Pages>"
                    + "<Page Name=\"Page\" Zoom=\"1\" Width=\"793.92\" Height=\"1122.24\"><Margin Left=\"40\" Top=\"40\" Right=\"40\" Bottom=\"40\" /><PageElements>"
                    + "<PageElement Name=\"PageElement\" X=\"20\" Y=\"20\" Width=\"400\" Height=\"60\" Locked=\"false\" PrintName=\"ClientInfo\" PrintTypename=\"ClientInfo\" "
                    + "PrintType=\"ZenveNo.PrintWizard.GeneralPrintElements.ClientInfo\"><Settings><![CDATA[" + settings + "]]></Settings></PageElement>"
                    + "</PageElements></Page></Pages></Template>";
            }
            return "<Templates xmlns=\"uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab\" Version=\"1\">" + templates + "</Templates>";
        }

        private static IPrintWizard OpenWizard(string folder)
        {
            var database = new SAInterface(Path.Combine(folder, "Database"));
            IPrintWizard wizard = PrintWizardFactory.Instance.GetPrintWizard(database, false);
            wizard.SetDatabase((int)database.DatabaseType, database.DatabaseIdentifier);
            return wizard;
        }

        private static void Write(Stream stream, string xml)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(xml);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// The width and height in points at which the PDF's first page draws its images.
        /// </summary>
        private static double[][] ImageSizes(string pdfFile)
        {
            PdfDocument document = PdfReader.Open(pdfFile, PdfDocumentOpenMode.Import);
            string content = string.Concat(document.Pages[0].Contents.Elements.Select(e => ((PdfDictionary)((PdfSharp.Pdf.Advanced.PdfReference)e).Value).Stream.ToString()));
            return System.Text.RegularExpressions.Regex.Matches(content, @"([\d.]+) 0 0 ([\d.]+) [\d.]+ [\d.]+ cm /I\d+ Do").Cast<System.Text.RegularExpressions.Match>()
                .Select(m => new[] { double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), double.Parse(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture) }).ToArray();
        }

        [Fact]
        public void PrintToFileWritesAPdfCarryingTheClientsName()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pw-" + Guid.NewGuid());
            using (PrintFiles.InstallTemplates())
            {
                var database = new SAInterface(Path.Combine(folder, "Database"));
                var client = (Client)database.CurrentClient;
                ISession session = client.NewSession("Tympanometry", ModuleId.IMP, DateTime.Now);
                Write(session.Settings, "<Settings><Protocol>Tympanometry</Protocol></Settings>");
                Write(session.NewTest("Tymp").Data, "<Test><Peak>0</Peak></Test>");
                session.Save();

                IPrintWizard wizard = PrintWizardFactory.Instance.GetPrintWizard(database, false);
                wizard.SetDatabase((int)database.DatabaseType, database.DatabaseIdentifier);
                Assert.True(wizard.AddTemplate(UserTemplates(TemplateId, "Client")));
                wizard.CurrentSessionsList = SessionConverter.ToStringArray(client.GetSessions(ModuleId.IMP));
                wizard.TemplateId = TemplateId;

                string output = Path.Combine(folder, "Output");
                string unnamed = wizard.PrintToFile(output, "Report", FileType.PDF, false).Replace('\\', Path.DirectorySeparatorChar);
                client.FirstName = "Annabelle";
                client.LastName = "Whitmore-Example";
                client.Save();
                string named = wizard.PrintToFile(output, "Report", FileType.PDF, false).Replace('\\', Path.DirectorySeparatorChar);

                // The file is named after the template, a second one gets a number.
                Assert.Equal(Path.Combine(output, "Report Client.pdf"), unnamed);
                Assert.Equal(Path.Combine(output, "Report Client(1).pdf"), named);
                Assert.StartsWith("%PDF", File.ReadAllText(named).Substring(0, 4));
                // The page carries the element as an image; with the name written in it, it holds
                // more ink than with the labels alone.
                Assert.True(PrintFiles.Ink(unnamed) > 0);
                Assert.True(PrintFiles.Ink(named) > PrintFiles.Ink(unnamed), "the client's name adds ink to the page");
                // The element (400 x 60 pixels at 96 dpi in the template) is drawn at the page's
                // scale of 0.93, as its position is: 279 x 42 points.
                double[] size = ImageSizes(named).Single();
                Assert.Equal(400 * 0.93 * 72 / 96, size[0], 0);
                Assert.Equal(60 * 0.93 * 72 / 96, size[1], 0);
            }
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A built-in template (GlobalTemplates) prints to a PDF: each module element reads the
        /// settings the template stores for it and is drawn on the page as an image (DPOAE: the
        /// DP-gram and the DP-I/O of each ear); the client has no session of the module.
        /// (Impedance and TEOAE wait for faults in their modules' elements.)
        /// </summary>
        [Theory]
        [InlineData("3d0b8f7e-6b4b-4f43-9a55-3c1e0a000001", ModuleId.IMP, "General", 7)]
        [InlineData("3d0b8f7e-6b4b-4f43-9a55-3c1e0a000004", ModuleId.DPOAE, "DPOAE", 8)]
        [InlineData("3d0b8f7e-6b4b-4f43-9a55-3c1e0a000005", ModuleId.ABRIS, "ABRIS", 8)]
        [InlineData("3d0b8f7e-6b4b-4f43-9a55-3c1e0a000006", ModuleId.AUD, "Audiometry", 5)]
        [InlineData("3d0b8f7e-6b4b-4f43-9a55-3c1e0a000007", ModuleId.HIT, "HIT", 5)]
        [InlineData("3d0b8f7e-6b4b-4f43-9a55-3c1e0a000008", ModuleId.REM, "REM", 5)]
        public void ABuiltInTemplatePrintsToAPdf(string templateId, ModuleId module, string name, int elements)
        {
            string folder = Path.Combine(Path.GetTempPath(), "pw-" + Guid.NewGuid());
            using (PrintFiles.InstallTemplates())
            {
                var database = new SAInterface(Path.Combine(folder, "Database"));
                IPrintWizard wizard = PrintWizardFactory.Instance.GetPrintWizard(database, false);
                wizard.SetDatabase((int)database.DatabaseType, database.DatabaseIdentifier);
                wizard.CurrentSessionsList = SessionConverter.ToStringArray(database.CurrentClient.GetSessions(module));
                wizard.TemplateId = templateId;
                string pdf = wizard.PrintToFile(Path.Combine(folder, "Output"), "Report", FileType.PDF, false).Replace('\\', Path.DirectorySeparatorChar);
                Assert.Equal(Path.Combine(folder, "Output", "Report " + name + ".pdf"), pdf);
                Assert.True(PrintFiles.Ink(pdf) > 0);
                Assert.Equal(elements, ImageSizes(pdf).Length);
            }
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The Nearest rule takes the module's session closest to the reference date, also when a
        /// later session exists.
        /// </summary>
        [Fact]
        public void NearestSessionIsTheClosestOne()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pw-" + Guid.NewGuid());
            var client = (Client)new SAInterface(Path.Combine(folder, "Database")).CurrentClient;
            DateTime date = new DateTime(2024, 5, 10);
            ISession before = client.NewSession("Tympanometry", ModuleId.IMP, date.AddDays(-1));
            ISession after = client.NewSession("Tympanometry", ModuleId.IMP, date.AddDays(10));
            Assert.Same(before, new ZenveNo.PrintWizard.Logic.NearestSessions().GetSession(new[] { after, before }, ModuleId.IMP, date));
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A zoom scales the page's elements once; a later change of the paper size leaves them.
        /// </summary>
        [Fact]
        public void APageScalesItsElementsOncePerZoom()
        {
            var page = new ZenveNo.PrintWizard.UI.Page();
            var element = new Label { Bounds = new System.Drawing.Rectangle(20, 20, 100, 50) };
            page.DesignContainer.Controls.Add(element);
            page.Zoom = 2;
            page.SizeInDip = new System.Drawing.SizeF(600, 800);
            Assert.Equal(new System.Drawing.Rectangle(40, 40, 200, 100), element.Bounds);
        }

        /// <summary>
        /// A printable area set on a page at zoom 1 is the page's paper afterwards.
        /// </summary>
        [Fact]
        public void APageTakesThePrintableAreaItIsGiven()
        {
            var page = new ZenveNo.PrintWizard.UI.Page();
            page.PrintableAreaInDips = new System.Drawing.RectangleF(0, 0, 600, 800);
            Assert.Equal(new System.Drawing.RectangleF(0, 0, 600, 800), page.PrintableAreaInDips);
        }

        /// <summary>
        /// With no template chosen, PrintToFile opens the template selector; there one user template
        /// is hidden, one made a favourite and one deleted, and the selector is left with Cancel.
        /// </summary>
        [Fact]
        public void TemplateSelectorKeepsHiddenFavouriteAndDeletedTemplates()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pw-" + Guid.NewGuid());
            string hidden = Guid.NewGuid().ToString(), favourite = Guid.NewGuid().ToString(), deleted = Guid.NewGuid().ToString();
            using (var data = PrintFiles.InstallTemplates())
            {
                IPrintWizard wizard = OpenWizard(folder);
                Assert.True(wizard.AddTemplate(UserTemplates(hidden, "Hidden one", favourite, "Favourite one", deleted, "Deleted one")));
                wizard.TemplateId = "";

                int step = 0;
                string[] listed = null;
                var timer = new Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    Form[] forms = Application.OpenForms.Cast<Form>().ToArray();
                    Form question = forms.FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (question != null)
                    {
                        // "Delete template?": Yes.
                        question.DialogResult = DialogResult.Yes;
                        return;
                    }
                    Form selector = forms.FirstOrDefault(f => f.GetType().Name == "TemplateSelector");
                    if (selector == null)
                        return;
                    var list = (ListView)selector.Controls.Find("listViewTemplates", true).Single();
                    // Clicked after the tick, so the timer goes on ticking while a click's question is open.
                    Action<string, string> click = (template, button) => selector.BeginInvoke((Action)(() =>
                    {
                        list.Items.Cast<ListViewItem>().Single(i => i.Text == template).Selected = true;
                        ((Button)selector.Controls.Find(button, true).Single()).PerformClick();
                    }));
                    switch (step++)
                    {
                        case 0: click("Hidden one", "iconButtonHide"); break;
                        case 1: click("Favourite one", "iconButtonAddToFavorites"); break;
                        case 2: click("Deleted one", "iconButton3"); break;
                        default:
                            timer.Stop();
                            listed = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                            ((Button)selector.Controls.Find("buttonCancel", true).Single()).PerformClick();
                            break;
                    }
                };
                timer.Start();
                Assert.Equal("", wizard.PrintToFile(Path.Combine(folder, "Output"), "Report", FileType.PDF, false));
                Assert.Equal(4, step);
                // The hidden and the deleted template are no longer listed.
                Assert.Equal(new[] { "Favourite one" }, listed);

                // Hidden and favourite templates are kept in the user settings, as saved.
                Type settingsType = Type.GetType("ZenveNo.PrintWizard.Properties.Settings, PrintWizard");
                object settings = settingsType.GetProperty("Default").GetValue(null);
                settingsType.GetMethod("Reload").Invoke(settings, null);
                Assert.True(((System.Collections.Specialized.StringCollection)settingsType.GetProperty("HiddenTemplates").GetValue(settings)).Contains(hidden));
                Assert.True(((System.Collections.Specialized.StringCollection)settingsType.GetProperty("FavoriteTemplates").GetValue(settings)).Contains(favourite));
                // The deleted template is gone from the user templates file, the others stay.
                string user = File.ReadAllText(Path.Combine(data.Folder, "Templates", "User.xml"));
                Assert.DoesNotContain(deleted, user);
                Assert.Contains(hidden, user);
                Assert.Contains(favourite, user);
            }
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A template renamed in the selector is saved to its own templates file and the other
        /// file stays as it was. The renamed template is the one in the file listed first.
        /// </summary>
        [Fact]
        public void ARenamedTemplateIsSavedToItsOwnFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pw-" + Guid.NewGuid());
            using (var data = PrintFiles.InstallTemplates())
            {
                IPrintWizard wizard = OpenWizard(folder);
                Assert.True(wizard.AddTemplate(UserTemplates(Guid.NewGuid().ToString(), "User one")));
                Assert.True(wizard.AddTemplate(UserTemplates(Guid.NewGuid().ToString(), "Special one").Replace("Type=\"0\"", "Type=\"2\"")));
                wizard.TemplateId = "";
                FileInfo[] files = new DirectoryInfo(Path.Combine(data.Folder, "Templates")).GetFiles("*.xml");
                string renamed = files[0].Name == "User.xml" ? "User one" : "Special one";
                byte[] other = File.ReadAllBytes(files[1].FullName);

                UiPump.WhenShown("TemplateSelector", selector =>
                {
                    var tree = (TreeView)selector.Controls.Find("treeViewTemplateCategories", true).Single();
                    tree.SelectedNode = tree.Nodes[0]; // every template
                    var list = (ListView)selector.Controls.Find("listViewTemplates", true).Single();
                    ListViewItem item = list.Items.Cast<ListViewItem>().Single(i => i.Text == renamed);
                    item.Selected = true;
                    typeof(ListView).GetMethod("OnAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(list, new object[] { new LabelEditEventArgs(item.Index, "Renamed one") });
                    ((Button)selector.Controls.Find("buttonCancel", true).Single()).PerformClick();
                });
                Assert.Equal("", wizard.PrintToFile(Path.Combine(folder, "Output"), "Report", FileType.PDF, false));
                Assert.Contains("Name=\"Renamed one\"", File.ReadAllText(files[0].FullName));
                Assert.Equal(other, File.ReadAllBytes(files[1].FullName));
            }
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A new template with an element placed from the editor's toolbox, saved with Save: the
        /// editor asks for the name and closes without asking whether to save the changes.
        /// </summary>
        [Fact]
        public void SaveInTheTemplateEditorAsksOnce()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pw-" + Guid.NewGuid());
            using (var data = PrintFiles.InstallTemplates())
            {
                IPrintWizard wizard = OpenWizard(folder);
                wizard.TemplateId = "";
                int step = 0, questions = 0;
                var timer = new Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    Form[] forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray();
                    Form dialog = forms.FirstOrDefault(f => new[] { "Hint", "TemplateName", "MessageBoxForm" }.Contains(f.GetType().Name));
                    if (dialog != null)
                    {
                        // The hint and the name are answered with OK, "Save the changes?" with No.
                        bool question = dialog.GetType().Name == "MessageBoxForm";
                        questions += question ? 1 : 0;
                        dialog.DialogResult = question ? DialogResult.No : DialogResult.OK;
                        return;
                    }
                    Form editor = forms.FirstOrDefault(f => f.GetType().Name == "TemplateEditor");
                    Form selector = forms.FirstOrDefault(f => f.GetType().Name == "TemplateSelector");
                    if (editor != null && step == 1)
                    {
                        step++;
                        var toolBox = (Spire.Designer.Components.ToolBoxControl)editor.Controls.Find("toolBox1", true).Single();
                        // A double click on the toolbox's first element places it on the page.
                        var elements = (TreeView)toolBox.Controls[0];
                        typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(elements, new object[] { new TreeNodeMouseClickEventArgs(elements.Nodes[0].Nodes[0], MouseButtons.Left, 2, 0, 0) });
                        ToolStripItem save = ((MenuStrip)editor.Controls.Find("menuStrip1", true).Single()).Items.Find("saveToolStripMenuItem", true).Single();
                        editor.BeginInvoke((Action)save.PerformClick);
                    }
                    else if (editor == null && selector != null && step == 0)
                    {
                        step++;
                        selector.BeginInvoke((Action)((Button)selector.Controls.Find("iconButton1", true).Single()).PerformClick);
                    }
                    else if (editor == null && selector != null && step == 2)
                    {
                        timer.Stop();
                        ((Button)selector.Controls.Find("buttonCancel", true).Single()).PerformClick();
                    }
                };
                timer.Start();
                Assert.Equal("", wizard.PrintToFile(Path.Combine(folder, "Output"), "Report", FileType.PDF, false));
                Assert.Equal(2, step);
                Assert.Equal(0, questions);
                Assert.Contains("PrintType=", File.ReadAllText(Path.Combine(data.Folder, "Templates", "User.xml")));
            }
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// An element placed on a page that is already zoomed draws at the page's zoom.
        /// </summary>
        [Fact]
        public void AnElementAddedToAZoomedPageTakesThePagesZoom()
        {
            var page = new ZenveNo.PrintWizard.UI.Page();
            page.Zoom = 1.5;
            var element = new ZenveNo.PrintWizard.UI.PageElement();
            page.DesignContainer.Controls.Add(element);
            Assert.Equal(1.5, element.ScaleX);
            Assert.Equal(1.5, element.ScaleY);
        }

        /// <summary>
        /// PrintShell, the print wizard's own program, opens the wizard (its template selection,
        /// or the message that no printer is installed) and ends when it is closed.
        /// </summary>
        [Fact]
        public void PrintShellOpensTheWizardAndEndsWhenItCloses()
        {
            using (PrintFiles.InstallTemplates())
            using (new ProgramData(Path.Combine("Evrovex", "Titan Suite")))
            {
                string shown = null;
                Timer timer = UiPump.WhenShown(f => f.GetType().Name == "TemplateSelector" || f.GetType().Name == "MessageBoxForm", form =>
                {
                    shown = form.GetType().Name;
                    form.DialogResult = DialogResult.Cancel;
                });
                Type.GetType("ZenveNo.PrintShell.Program, PrintShell").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
                timer.Dispose();
                Assert.NotNull(shown);
            }
        }

        /// <summary>
        /// A template of the built-in type that the print wizard does not hold yet, added as a
        /// module adds the print template of an imported protocol, is stored in the user templates
        /// file.
        /// </summary>
        [Fact]
        public void ANewTemplateOfTheBuiltInTypeIsAddedToTheUserTemplates()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pw-" + Guid.NewGuid());
            string id = Guid.NewGuid().ToString();
            using (var data = PrintFiles.InstallTemplates())
            {
                IPrintWizard wizard = OpenWizard(folder);
                Assert.True(wizard.AddTemplate(UserTemplates(id, "Imported built-in one").Replace("Type=\"0\"", "Type=\"1\"")));
                Assert.Contains(id, File.ReadAllText(Path.Combine(data.Folder, "Templates", "User.xml")));
            }
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A built-in template added again, as a module adds the print template of a protocol it
        /// exported, leaves the built-in template as it is, whatever "Overwrite?" is answered.
        /// </summary>
        [Fact]
        public void ABuiltInTemplateAddedAgainIsKept()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pw-" + Guid.NewGuid());
            using (PrintFiles.InstallTemplates())
            {
                IPrintWizard wizard = OpenWizard(folder);
                string builtIn = wizard.GetTemplate("3d0b8f7e-6b4b-4f43-9a55-3c1e0a000001");
                using (UiPump.AnswerMessageBox("Yes"))
                {
                    Assert.True(wizard.AddTemplate(builtIn));
                }
                Assert.Equal(builtIn, wizard.GetTemplate("3d0b8f7e-6b4b-4f43-9a55-3c1e0a000001"));
            }
            Directory.Delete(folder, true);
        }
    }
}
