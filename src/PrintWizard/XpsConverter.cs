using System;
using System.IO;
using System.Windows.Xps.Packaging;
using System.Windows.Documents;
using System.Windows.Xps;
using System.Windows.Controls;
using System.Windows;
using Microsoft.Win32;
using System.Diagnostics;
using ZenveNo.UI;
using MessageBox = ZenveNo.UI.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
namespace ZenveNo.PrintWizard
{
    /// <summary>
    /// Every method writes the same tmp.xps under tempXpsPath, so two overlapping calls on one
    /// folder would share one file.
    /// </summary>
    public class XpsConverter
    {
        /// <summary>
        /// The XPS gets created and then deleted after the PDF is created.
        /// </summary>
        private readonly string tempXpsPath;
        private string tmpFilename = "tmp.xps";
        private string exefile = "gxps.exe";

        private bool isBeta = true;

        /// <summary>
        /// Creates a new XPSConverter class, which can be used to save a FlowDocument as an XPS or a PDF.
        /// </summary>
        /// <param name="tempXpsPath">Path to save the intermediate XPS. This should be Temp folder on the local machine.</param>
        /// <param name="isbeta">Is the application running in Beta mode.</param>
        public XpsConverter(string tempXpsPath,bool isbeta)
        {
            this.tempXpsPath = tempXpsPath;
            this.isBeta = isbeta;
        }

        /// <summary>
        /// Converts the <see cref="FlowDocument"/> to a fixed document and returns it.
        /// </summary>
        /// <param name="flowDoc">The dynamic document to convert.</param>
        /// <returns>The converted <see cref="FixedDocumentSequence"/>.</returns>
        public FixedDocumentSequence ConvertToFixedDoc(FlowDocument flowDoc)
        {
            UpdateXps(flowDoc);
            // Reads back the file just written, so pages carry the fixed page layout.
            using (XpsDocument newXpsDoc = new XpsDocument(tempXpsPath + "\\" + tmpFilename, FileAccess.Read))
            {
                return newXpsDoc.GetFixedDocumentSequence();
            }
        }

        /// <summary>
        /// Saves the <see cref="FlowDocument"/> as a PDF at the location specified.
        /// </summary>
        /// <param name="flowDoc">The <see cref="FlowDocument"/> that needs to be persisted as a PDF</param>
        /// <param name="filepath">The path where the PDF should be saved.</param>
        /// <param name="filename">The filename without the extension</param>
        public void SaveAsPdf(FlowDocument flowDoc, string filepath, string filename)
        {

            string xpsPath = tempXpsPath + "\\" + tmpFilename;
            // Quotes keep paths containing spaces as single command-line arguments.
            string xps = "\"" + xpsPath + "\"";
            string pdf = "\"" +  filepath + "\\" +  filename + ".pdf\"";
            try
            {
                UpdateXps(flowDoc);
                
                string framworkFolder = null;
                // The beta flag chooses which registry key names the folder holding gxps.exe.
                if (isBeta)
                {
                    RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ZALNERO\\Titan Suite\\");
                    framworkFolder = rk.GetValue("InstallPath").ToString();
                }
                else
                {
                    RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ZALNERO\\Print Wizard\\");
                    framworkFolder = rk.GetValue("InstallPath").ToString();
                }
                string exePath = Path.Combine(framworkFolder, exefile);

                // On a missing tool this returns early; the finally block still removes the
                // temporary XPS.
                if (!File.Exists(exePath))
                {
                    string message = Properties.Resources.PDFNotFound;
                    if (isBeta)
                    {
                        message += " : Path " + framworkFolder;
                    }
                    MessageBox.Show(message,Properties.Resources.Print_Wizard
                                                            , MessageBoxButtons.OK
                                                            , MessageBoxIcon.Asterisk);
                    return;
                }

    
                // Ghostscript's pdfwrite device writes the PDF to OutputFile; -dNOPAUSE stops it
                // pausing between pages.
                ProcessStartInfo info = new ProcessStartInfo(exePath, String.Format("-sDEVICE=pdfwrite -sOutputFile={0} -dNOPAUSE {1}",pdf,xps));
                info.WindowStyle = ProcessWindowStyle.Hidden;
                info.UseShellExecute = false;
                info.CreateNoWindow = true;
                using (Process PDFwrt = Process.Start(info))
                {
                    // This blocks until conversion ends, so the temporary XPS is not deleted while
                    // still being read.
                    PDFwrt.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the registry lookup, is shown to the user instead of
                // being thrown.
                MessageBox.Show(Properties.Resources.ErrorCreatingPDF + ex.Message, Properties.Resources.Print_Wizard, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                
            }
            finally 
            {
                if (File.Exists(xpsPath))
                {
                    File.Delete(xpsPath);
                }
            }
        }

        /// <summary>
        /// Saves the <see cref="FlowDocument"/> as a XPS at the location specified.
        /// </summary>
        /// <param name="flowDoc">The <see cref="FlowDocument"/> that needs to be persisted as a XPS</param>
        /// <param name="filepath">The path to save</param>
        /// <param name="filename">The file name without the extennsion XPS</param>
        public void SaveAsXPS(FlowDocument flowDoc, string filepath, string filename)
        {
            UpdateXps(flowDoc);
            // File.Move throws if the target file already exists.
            try
            {
                File.Move(tempXpsPath + "\\" + tmpFilename, filepath + "\\" + filename + ".xps");
            }
            finally
            {
                if (File.Exists(tempXpsPath + "\\" + tmpFilename))
                {
                    File.Delete(tempXpsPath + "\\" + tmpFilename);
                }
            }
        }

        private void UpdateXps(FlowDocument flowDoc)
        {
            double colWidth = flowDoc.ColumnWidth;
            // A huge column width keeps the content in a single column spanning the page; the
            // finally block restores the caller's value even if writing throws.
            flowDoc.ColumnWidth = double.MaxValue;

            IDocumentPaginatorSource idpSource = flowDoc;
            DocumentPaginator paginator = idpSource.DocumentPaginator;

            // WPF units are 1/96 inch, so 768 x 1056 is an 8 x 11 inch page.
            paginator.PageSize = new Size(768, 1056);

            try
            {
                using (XpsDocument xpsDoc = new XpsDocument(tempXpsPath + "\\" + tmpFilename, FileAccess.Write))
                {
                    XpsDocumentWriter xpsWriter = XpsDocument.CreateXpsDocumentWriter(xpsDoc);
                    xpsWriter.Write(paginator);
                }
            }
            finally
            {
                flowDoc.ColumnWidth = colWidth;
            }
        }
    }

}
