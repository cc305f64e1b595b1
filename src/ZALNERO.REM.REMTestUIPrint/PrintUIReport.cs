using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Chilkat;
using ZenveNo.DatabaseInterface;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZALNERO.REM.REMTestUIPrint.Properties;
using ZALNERO.REM.TestData;

namespace ZALNERO.REM.REMTestUIPrint
{
    /// <summary>
    /// Prints the report stored with a REM session (one session selected). The report is kept as
    /// an MHT document; its HTML is unpacked by the MHT component, and while the component is
    /// locked the element prints that it could not be unlocked. Without a report (or with more
    /// than one session) it prints "No data".
    /// </summary>
    public class PrintUIReport : PrintElementBase, IPrintable
    {
        private const string defaultType = "default";
        private const string printBorder = "Border";
        private const string printElementName = "Report";
        private const string rotateText = "Rotate";

        private readonly string reportText;

        public PrintUIReport()
        {
            PrintName = printElementName;
            PrintDisplayName = Resources.REMReport;
            SetPrintTypes = new PageElementTypeCollection(
                new PageElementType(defaultType, Resources.REMReport, true),
                new PageElementType(rotateText, Resources.Rotate),
                new PageElementType(printBorder, Resources.Border));
            base.PrintType = GetPrintTypes[0];
            reportText = Resources.NoData;
        }

        public PrintUIReport(IEnumerable<ISession> currentSessions)
            : this()
        {
            PopulateSessions(currentSessions);
            if (SessionDataList.Count == 1 && !string.IsNullOrEmpty(SessionDataList[0].Report))
            {
                reportText = MhtToHtml(SessionDataList[0].Report) ?? Resources.UnlockFailed;
            }
        }

        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            set
            {
                if (value == null)
                {
                    return;
                }
                switch (value.Name)
                {
                    case rotateText:
                        RotateElement();
                        break;
                    case printBorder:
                        ElementSettings.Border = !ElementSettings.Border;
                        SetData();
                        break;
                }
            }
        }

        public new void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            content.DrawString(designMode ? PrintDisplayName : reportText, Font, Brushes.Black, rect, format);

            if (ElementSettings.Border)
            {
                DrawBorder(content, rect);
            }
        }

        /// <summary>
        /// The HTML of the MHT report, unpacked into a temporary folder; null when the MHT
        /// component cannot be unlocked, empty when it cannot unpack the report.
        /// </summary>
        private static string MhtToHtml(string mht)
        {
            Mht m = new Mht();
            if (!m.UnlockComponent(string.Empty))
            {
                return null;
            }
            string folder = Path.Combine(Path.Combine(Path.GetTempPath(), "ZALNERO"), Path.Combine("PW", "REM"));
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            Directory.CreateDirectory(folder);
            if (!m.UnpackMHTString(mht, folder, "report.htm", folder))
            {
                return string.Empty;
            }
            return File.ReadAllText(Path.Combine(folder, "report.htm"));
        }
    }
}
