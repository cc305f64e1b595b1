using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Text;
using System.Management;

namespace ZenveNo.PrintWizard
{
    /// <summary>
    /// Helper methods for finding, listing and switching the default printer,
    /// including printing through the PDF printer.
    /// </summary>
    public class PrinterHelper
    {
        /// <summary>
        /// A public static field, so changing it changes which printer every PDF method uses.
        /// </summary>
        static public string PDFPrinterName = "PDFCreator";

        /// <summary>
        /// Check if the 'PDFCreator' is the default printer
        /// </summary>
        /// <returns></returns>
        static private bool IsPDFPrinterDefault()
        {
            // GetDefaultPrinter returns an empty string when a ManagementException is caught,
            // which never equals a non-empty name.
            return (PDFPrinterName == GetDefaultPrinter());
        }

        /// <summary>
        /// Check if the 'PDFcreator' are available among installed printers
        /// </summary>
        /// <returns></returns>
        static public bool HasPrinter()
        {
            bool hasPDFPrinter = false;
            try
            {
                // Enumerating installed printers can throw; any failure is swallowed and reported
                // as no printer.
                foreach (string printerName in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                {
                    if (printerName.ToString() == PDFPrinterName)
                    {
                        hasPDFPrinter = true;
                    }
                }
            }
            catch
            {
            }
            return hasPDFPrinter;
        }

        /// <summary>
        /// Escapes a value for use inside a quoted WQL string
        /// </summary>
        static private string EscapeWql(string value)
        {
            if (value == null)
            {
                return null;
            }
            // Backslashes are doubled before quotes are escaped. For example, a\'b becomes a\\\'b.
            // Reversing the order would double the backslash that was added for the quote.
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Set the PDF printer as default if it exists
        /// </summary>
        static private void SetDefaultPDFPrinter() 
        {
            
            // The leading % makes LIKE match on a suffix, so a network printer's full name still
            // matches a short name.
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(String.Format("SELECT * FROM Win32_Printer WHERE Name LIKE '%{0}'", EscapeWql(PDFPrinterName)));
            ManagementObjectCollection col = searcher.Get();
            try
            {
                // With no match this stays null, so InvokeMethod is skipped. Only a
                // ManagementException from that call is caught.
                ManagementObject usrPrinter = null;
                // When several printers match, the last one returned is used.
                foreach (ManagementObject printer in col)
                {
                    usrPrinter = printer;
                }
                if (usrPrinter != null)
                {
                    usrPrinter.InvokeMethod("SetDefaultPrinter", new Object[] { PDFPrinterName });
                }
            }
            catch (ManagementException)
            {
            }
        }

        public static void SetDefaultPrinter(string printerName)
        {
            // Keeps the text after the last backslash. For example, \\srv\Laser gives Laser. A
            // name with no backslash is kept whole.
            string name = printerName.Split(new char[] { '\\' })[printerName.Split(new char[] { '\\' }).Length - 1];
            // Set the name as on the form SELECT * FROM Win32_Printer WHERE Name LIKE '%printerName'
            string queryName = String.Format("SELECT * FROM Win32_Printer WHERE Name LIKE '%{0}'", EscapeWql(name));
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(queryName);
            ManagementObjectCollection col = searcher.Get();
            try
            {
                ManagementObject usrPrinter = null;
                foreach (ManagementObject printer in col)
                {
                    usrPrinter = printer;
                }
                if (usrPrinter != null)
                {
                    // The full unsplit name is passed as the argument, while the query only used
                    // the short name.
                    usrPrinter.InvokeMethod("SetDefaultPrinter", new Object[] { printerName });
                }
            }
            catch (ManagementException)
            {
            }
        }

        public static string GetDefaultPrinter() 
        {
            string query = "SELECT * FROM Win32_Printer WHERE Default = 1";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
            ManagementObjectCollection col = searcher.Get();
            try
            {
                ManagementObject printer = null;
                foreach (ManagementObject p in col)
                {
                    printer = p;
                }
                // With no default printer there is no object to read, so an empty string is
                // returned, as when a ManagementException is caught.
                if (printer == null)
                    return "";
                return ((string)printer.GetPropertyValue("Name"));
            }
            catch (ManagementException)
            {
                return "";
            };
        }
        /// <summary>
        /// Find available installed printers and return them as a list
        /// </summary>
        public static List<string> PrinterList()
        {
            List<string> sList = new List<string>();
            foreach (string printerName in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                sList.Add(printerName);
            }
            return sList;
        }

        /// <summary>
        /// Check of the specific printer is available among installed printers
        /// </summary>
        /// <param name="printerName">Printer name as a string</param>
        public static bool HasPrinter(string printerName)
        {
            bool hasNamedPrinter = false;
            try
            {
                foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                {
                    if (printer.ToString() == printerName)
                    {
                        hasNamedPrinter = true;
                    }
                }
            }
            catch
            {
            }
            return hasNamedPrinter;
        }

        /// <summary>
        /// Get all properties of a specific printer as a List<string>
        /// </summary>
        public static IEnumerable<string> GetProperties(string printerName)
        {
            string name = printerName.Split(new char[] { '\\' })[printerName.Split(new char[] { '\\' }).Length - 1];

            string query = String.Format("SELECT * FROM Win32_Printer WHERE Name LIKE '%{0}'", EscapeWql(name));
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
            ManagementObjectCollection col = searcher.Get();
            bool success = false;
            try
            {
                // Reading Count runs the WMI query, which is where a ManagementException surfaces.
                if (col.Count > 0)
                {
                    success = true;
                }
            }
            catch (ManagementException e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message, "Error getting printer properties");
            }
            if (success)
            {
                foreach (ManagementObject printer in col)
                {
                    
                    foreach (System.Management.PropertyData propertyData in printer.Properties)
                    {
                        yield return String.Format("{0}: {1}", propertyData.Name, propertyData.Value);

                    }
                }
            }
        }

        /// <summary>
        /// Wrapper delegate to wrap the custom printing methods to go through PDF printer. 
        /// Pointing to delegate must be a static method
        /// </summary>
        public delegate void Del<T>(T item1);
        public delegate void Del<T, U>(T item1, U item2);
        /// <summary>
        /// Makes the PDF printer the default for the call, then restores the earlier default, also
        /// when del throws.
        /// </summary>
        public static void PDFPrint<T>(T value, Del<T> del)
        {
            String currDefaultPrinter = GetDefaultPrinter();
            if (currDefaultPrinter != PDFPrinterName)
            {
                SetDefaultPDFPrinter();
                try
                {
                    del(value);
                }
                finally
                {
                    // If the earlier default was empty because lookup failed, restoring it still
                    // queries WMI with an empty name, and LIKE '%' matches every printer.
                    SetDefaultPrinter(currDefaultPrinter);
                }
            }
            else
            {
                del(value);
            }
        }
        public static void PDFPrint<T, U>(T value1, U value2, Del<T, U> del)
        {
            String currDefaultPrinter = GetDefaultPrinter();
            if (currDefaultPrinter != PDFPrinterName)
            {
                SetDefaultPDFPrinter();
                try
                {
                    del(value1, value2);
                }
                finally
                {
                    SetDefaultPrinter(currDefaultPrinter);
                }
            }
            else
            {
                del(value1, value2);
            }
        }
    }
}
