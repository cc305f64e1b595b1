/*
 * Reads and changes Windows printer settings through WMI's Win32_Printer class. Lookups by name
 * keep only the part after the last backslash, escape it for WQL and match any printer whose name
 * ends with it, so server\office is matched by its trailing office. SetDefaultPrinter,
 * GetDefaultPrinter, HasPrinter and GetProperties catch failures while reading results and fall
 * back to no change, an empty string, false or no output. PrinterList and GetProperties are
 * iterators, so their queries run only when the caller enumerates them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Diagnostics;

namespace ZALNERO.DPOAE.DPCommon
{
    public class PrinterHelper
    {
        /// <summary>
        /// Sets the default printer in the current computer system
        /// </summary>
        /// <param name="printerName">Name of a currently network detected printer , accepts a full spooler style printer name ie. hostname\printername</param>
        public static void SetDefaultPrinter(string printerName)
        {
            // Default = 0 restricts the match to printers that are not already default, so naming
            // the current default changes nothing; only the first match is used.
            string query = string.Format("SELECT * FROM Win32_Printer WHERE Default = 0 AND Name LIKE '%{0}'", EscapeWql(printerName.Split('\\').Last()));
            var searcher = new ManagementObjectSearcher(query);
            ManagementObjectCollection coll = searcher.Get();

            try
            {
                var printer = coll.Cast<ManagementObject>().FirstOrDefault();
                if (printer != null)
                    printer.InvokeMethod("SetDefaultPrinter", new object[] { printerName });
            }
            catch (ManagementException) {}
        }
        

        /// <summary>
        /// Returns "" when WMI fails or when no default printer is set.
        /// </summary>
        public static string GetDefaultPrinter()
        {
            string query = "SELECT * FROM Win32_Printer WHERE Default = 1";
            var searcher = new ManagementObjectSearcher(query);
            ManagementObjectCollection coll = searcher.Get();

            try
            {
                var printer = coll.Cast<ManagementObject>().FirstOrDefault();
                // The first printer flagged as default is taken; if none is flagged, the empty
                // string below is returned.
                if (printer != null)
                    return (String)printer.GetPropertyValue("Name");
            }
            catch (ManagementException) { }
            return "";
        }

        public static IEnumerable<string> PrinterList()
        {
            var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Printer");
            ManagementObjectCollection collection = searcher.Get();

            foreach (var @object in collection)
            {
                var profile = (ManagementObject)@object;
                // Yields one name per installed printer, with no exception handling around the
                // enumeration.
                yield return Convert.ToString(profile["name"]);
            }
        }

        public static bool HasPrinter(string printerName)
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(
                string.Format("SELECT * FROM Win32_Printer WHERE Name LIKE '%{0}'", 
                EscapeWql(printerName.Split('\\').Last())));
            ManagementObjectCollection coll = searcher.Get();

            try
            {
                // Any exception while counting, not only a ManagementException, turns into false.
                return coll.Count > 0;
            }
            catch
            {
                return false;
            }
        }

        public static IEnumerable<string> GetProperties(string printerName)
        {
            string query = string.Format("SELECT * from Win32_Printer WHERE Name LIKE '%{0}'", EscapeWql(printerName.Split('\\').Last()));
            var searcher = new ManagementObjectSearcher(query);
            var printers = searcher.Get();
            bool found = false;

            try
            {
                if (printers.Count > 0)
                    found = true;
            }
            catch (ManagementException m)
            {
                // A failed count is only written to the trace, and the iterator then yields
                // nothing.
                Trace.WriteLine(m.Message, "Error getting printer properties");
            }


            // If the printer exists, return its properties.
            if (found)
            {
                foreach (ManagementObject printer in printers)
                {
                    foreach (var property in printer.Properties)
                    {
                        // Each property of each matching printer comes out as one Name: Value
                        // line; a null value leaves nothing after the colon.
                        yield return string.Format( "{0}: {1}", property.Name, property.Value);
                    }
                }
            }
        }

        private static string EscapeWql(string value)
        {
            // Backslashes are doubled first so that the backslash added before a quote is not
            // doubled again; for example a'b becomes a\'b.
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }
    }
}
