using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Tests
{
    /// <summary>
    /// The print wizard's shipped templates for a test, and what the PDF files it prints hold.
    /// </summary>
    internal static class PrintFiles
    {
        /// <summary>
        /// The shipped template schema and template files in an emptied Print Wizard folder.
        /// </summary>
        public static ProgramData InstallTemplates()
        {
            var data = new ProgramData(Path.Combine("Evrovex", "Print Wizard"));
            string templates = Path.Combine(data.Folder, "Templates");
            Directory.CreateDirectory(templates);
            foreach (string file in Directory.GetFiles(Repo.Path("data", "PrintWizard", "Templates")))
                File.Copy(file, Path.Combine(templates, Path.GetFileName(file)));
            return data;
        }

        /// <summary>
        /// The dark samples of the images on the PDF's first page.
        /// </summary>
        public static int Ink(string pdfFile)
        {
            int ink = 0;
            PdfDocument document = PdfReader.Open(pdfFile, PdfDocumentOpenMode.Import);
            PdfDictionary xObjects = document.Pages[0].Resources.Elements.GetDictionary("/XObject");
            foreach (string name in xObjects.Elements.Keys)
            {
                var image = (PdfDictionary)((PdfSharp.Pdf.Advanced.PdfReference)xObjects.Elements[name]).Value;
                ink += image.Stream.UnfilteredValue.Count(b => b < 128);
            }
            return ink;
        }
    }
}
