/*
 * Loads a template by id and writes its pages to a file through FilePagePrint, returning the saved
 * path, or an empty string for an empty id.
 */
using System;
using ZenveNo.PrintWizard.Logic;

namespace ZenveNo.PrintWizard
{
    public class PrintToFile: MarshalByRefObject
    {
        private PrintManager pm;
        public PrintToFile(PrintManager p)
        {
            pm = p;

        }
        public string DoPrintToFile(string path, string filename, FileType type, string templateID, bool isbeta)
        {
            if (templateID == "")
                return "";

            Template template = new Template();
            template.Load(new PageElementFactory(pm), templateID);
            // The template name is appended after a space: Invoice and Monthly give Invoice
            // Monthly.
            filename = filename + " " + template.Name;
            FilePagePrint fp = new FilePagePrint(path, filename, type, isbeta);
            return fp.Print(template.Pages);
        }
    }
}
