/*
 * Holds options for writing a print to a PDF file: target folder, file name, quality, whether
 * output is enabled, and whether the file opens afterwards.
 */
using System;
using System.Xml.Serialization;

namespace ZenveNo.PrintWizard.GeneralPrintElements.Data
{
    public class PrintToFileSettings
    {
        private string path;
        private string filename;
        private bool enabled;
        private bool openAfterCreation;
        /// <summary>
        /// Quality defaults to _200 until it is set.
        /// </summary>
        private PDFQuality quality = PDFQuality._200;

        public PrintToFileSettings()
        {
            // The folder defaults to the current user's Personal (documents) folder; Filename
            // stays null until assigned.
            path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        public PDFQuality Quality
        {
            get { return quality; }
            set { quality = value; }
        }

        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public bool OpenAfterCreation
        {
            get { return openAfterCreation; }
            set { openAfterCreation = value; }
        }

        public System.Drawing.Image PrintIcon
        {
            // Returns the PDF icon resource on each read.
            get { return Properties.Resources.pdf_24x24; }
        }

    }
}
