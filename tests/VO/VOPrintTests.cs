/*
 * Prints a VO session from a new standalone database to PDF through the print wizard, using a
 * template whose XML is built here with two VO page elements. The same session is printed twice,
 * first without images and then with two images of the right ear. The ink of the two files is
 * compared. Finally the session is printed with the built-in template. Everything runs inside the
 * scope of the installed print templates.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;
using ZALNERO.Database.StandaloneDatabaseInterface;
using ZALNERO.VO.Data;
using ZALNERO.VO.VOTestUIPrint;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard;
using ZenveNo.UI.Logic;

namespace Tests.VO
{
    /// <summary>
    /// A VO session in a standalone database printed through the print wizard with VO's page
    /// elements on the template (ZALNERO.VO.VOTestUIPrint).
    /// </summary>
    public class VOPrintTests
    {
        /// <summary>
        /// Must match the Id written into VOTemplate, since the wizard selects the template by this
        /// value.
        /// </summary>
        private const string TemplateId = "3c9e5b17-82d4-4f6a-a0b3-6e1d7c2f9a48";
        /// <summary>
        /// This template is not added by the test, and it is used only inside the InstallTemplates
        /// scope.
        /// </summary>
        private const string BuiltInTemplateId = "3d0b8f7e-6b4b-4f43-9a55-3c1e0a000009";

        /// <summary>
        /// The element is 600 by 300 at x 20. The settings go inside CDATA so that their own XML is
        /// not read as template markup.
        /// </summary>
        private static string Element(string type, int y, VOPrintSettings settings)
        {
            return "<PageElement Name=\"PageElement\" X=\"20\" Y=\"" + y + "\" Width=\"600\" Height=\"300\" Locked=\"false\" PrintName=\"" + type
                + "\" PrintTypename=\"default\" PrintType=\"ZALNERO.VO.VOTestUIPrint." + type + "\"><Settings><![CDATA["
                + Serializer.XmlSerialize(settings) + "]]></Settings></PageElement>";
        }

        /// <summary>
        /// A user template with the image element and the image and comments element, both on the
        /// right ear without border. (The report element renders its report through WPF, which
        /// does not run under Mono.)
        /// </summary>
        private static string VOTemplate()
        {
            // Both elements share these settings: the right ear and two images, matching the
            // images added later.
            var settings = new VOPrintSettings { EarSide = EarSide.Right, ImageCount = 2, Border = false };
            // The elements sit at y 20 and y 460, so with a height of 300 they cover 20 to 320 and
            // 460 to 760 and never overlap.
            return "<Templates xmlns=\"uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab\" Version=\"1\">"
                + "<Template Id=\"" + TemplateId + "\" Name=\"VO\" Type=\"0\" Readonly=\"false\"><Image></Image><Pages>"
                + "<Page Name=\"Page\" Zoom=\"1\" Width=\"793.92\" Height=\"1122.24\"><Margin Left=\"40\" Top=\"40\" Right=\"40\" Bottom=\"40\" /><PageElements>"
                + Element("PrintUIImage", 20, settings) + Element("PrintUIImageComments", 460, settings)
                + "</PageElements></Page></Pages></Template></Templates>";
        }

        /// <summary>
        /// The black ellipse on white gives each image ink to print. The minutes give each image
        /// its own creation time, 10:01 or 10:02.
        /// </summary>
        private static ImageData Image(int minutes, string comment)
        {
            var bitmap = new Bitmap(160, 120);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                g.FillEllipse(Brushes.Black, 20, 10, 120, 100);
            }
            return new ImageData(EarSide.Right, bitmap) { Comment = comment, CreatedDateTime = new DateTime(2024, 3, 5, 10, minutes, 0) };
        }

        [Fact]
        public void AVOSessionsImagesAndCommentsGoToAPdfThroughThePrintWizard()
        {
            string folder = Path.Combine(Path.GetTempPath(), "vo-" + Guid.NewGuid());
            using (PrintFiles.InstallTemplates())
            {
                // The database is created under the temporary folder.
                var database = new SAInterface(Path.Combine(folder, "Database"));
                var client = (Client)database.CurrentClient;
                ISession stored = client.NewSession("VO", ModuleId.VO, DateTime.Now);
                var session = new SessionData { Report = "Canal clear" };
                session.Save(ZenveNo.XmlTools.XmlHelper.CreateDocument("Session"), stored);
                // Persists the session data just written into the stored session.
                stored.Save();

                IPrintWizard wizard = PrintWizardFactory.Instance.GetPrintWizard(database, false);
                wizard.SetDatabase((int)database.DatabaseType, database.DatabaseIdentifier);
                Assert.True(wizard.AddTemplate(VOTemplate()));
                // The list is read from the client, so it holds the sessions as stored.
                wizard.CurrentSessionsList = SessionConverter.ToStringArray(client.GetSessions(ModuleId.VO));
                wizard.TemplateId = TemplateId;
                string output = Path.Combine(folder, "Output");
                // PrintToFile returns the file path. Backslashes are turned into the platform
                // separator so the path also opens on Unix.
                string withoutImages = wizard.PrintToFile(output, "VO", FileType.PDF, false).Replace('\\', Path.DirectorySeparatorChar);

                // The same session with two images of the right ear.
                session.TestDataSet.ImageDataRight.Add(Image(1, "Ear drum intact"));
                session.TestDataSet.ImageDataRight.Add(Image(2, "Some wax in front of the ear drum"));
                // Rewrites the stored session with the images. The list is read again afterwards
                // so that the wizard prints the updated session.
                session.Update(ZenveNo.XmlTools.XmlHelper.CreateDocument("Session"), stored);
                stored.Save();
                wizard.CurrentSessionsList = SessionConverter.ToStringArray(client.GetSessions(ModuleId.VO));
                string withImages = wizard.PrintToFile(output, "VO", FileType.PDF, false).Replace('\\', Path.DirectorySeparatorChar);

                // Every PDF file begins with the bytes %PDF.
                Assert.StartsWith("%PDF", File.ReadAllText(withImages).Substring(0, 4));
                // The images and comments must add more than 10000 ink units over the print
                // without them.
                Assert.True(PrintFiles.Ink(withImages) > PrintFiles.Ink(withoutImages) + 10000, "the session's images and comments add ink to the page");

                // The built-in VO template prints the session too.
                wizard.TemplateId = BuiltInTemplateId;
                // The built-in template is only checked for a PDF header.
                string builtIn = wizard.PrintToFile(output, "VO", FileType.PDF, false).Replace('\\', Path.DirectorySeparatorChar);
                Assert.StartsWith("%PDF", File.ReadAllText(builtIn).Substring(0, 4));
            }
            // Runs after the template scope has closed and removes the database and the printed
            // files.
            Directory.Delete(folder, true);
        }
    }
}
