/*
 * Shows the protocol name, creation time and target settings of the first session as a vertical
 * two-column table. PopulateTable builds the header and the label/value rows when the element is
 * created with sessions, and again after the text format dialog. Print only draws the filled table
 * into the print rectangle, after sizing the control to that rectangle.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

using ZenveNo.DatabaseInterface;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZALNERO.REM.REMTestUIPrint.UI;
using ZALNERO.REM.SettingsData;
using ZALNERO.REM.TestData;

namespace ZALNERO.REM.REMTestUIPrint
{
    /// <summary>
    /// Prints the information of the (first) REM session: its protocol and date (the title) and
    /// the prescription settings the targets were given with (rule, head orientation, client,
    /// hearing aid, vent, reserve gain, transducer), as a two-column table.
    /// </summary>
    public class PrintUISessionInformation : PrintElementBase, IPrintable
    {
        private const string defaultType = "Session Information";
        private const string formatText = "FormatText";
        private const string printElementName = "SessionInformation";
        private const string rotateText = "Rotate";
        private const string toggleBorder = "Border";

        /// <summary>
        /// A child control that fills the element and holds the header and rows; Print draws its
        /// contents.
        /// </summary>
        private readonly TableContainerVertical tableContainer = new TableContainerVertical();

        public PrintUISessionInformation()
        {
            PrintName = printElementName;
            PrintDisplayName = Properties.Resources.REMSessionInformation;
            SetPrintTypes = new PageElementTypeCollection(
                new PageElementType(defaultType, Properties.Resources.REMSessionInformation, true),
                new PageElementType(formatText, Properties.Resources.FormatText, false),
                new PageElementType(toggleBorder, Properties.Resources.Border, false),
                new PageElementType(rotateText, Properties.Resources.Rotate, false));
            // Assigning base.PrintType skips the new setter's actions; the first entry is the
            // default type.
            base.PrintType = GetPrintTypes[0];
            tableContainer.Location = new Point(0, 0);
            tableContainer.Dock = DockStyle.Fill;
            Controls.Add(tableContainer);
        }

        public PrintUISessionInformation(IEnumerable<ISession> currentSessions)
            : this()
        {
            // The sessions must be loaded before PopulateTable reads them.
            PopulateSessions(currentSessions);
            PopulateTable();
        }

        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            // Only the action for the name runs, and value itself is never stored.
            set
            {
                if (value == null)
                {
                    return;
                }
                switch (value.Name)
                {
                    case toggleBorder:
                        ElementSettings.Border = !ElementSettings.Border;
                        SetData();
                        break;
                    case formatText:
                        DisplayFormatDialog();
                        // Rebuilds the table so it takes the font chosen in the dialog.
                        PopulateTable();
                        break;
                    case rotateText:
                        RotateElement();
                        break;
                }
            }
        }

        public new void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);
            // The control takes the print rectangle's size before the table is drawn.
            if (Size != rect.Size)
            {
                Size = rect.Size;
            }

            // The table's own location is offset by the print rectangle. With the location fixed
            // at 0,0, a rectangle at 50,80 draws the table at 50,80.
            Point origin = tableContainer.Location;
            origin.Offset(rect.Location);
            DrawTableLabels(content, tableContainer, origin, rect.Bottom);

            if (ElementSettings.Border)
            {
                DrawBorder(content, rect);
            }
        }

        /// <summary>
        /// The rows of the first session; without one the table says there is no data.
        /// </summary>
        private void PopulateTable()
        {
            // The header is set before the checks, so the no-data table still carries the title.
            tableContainer.Font = Font;
            tableContainer.Header = REMCommon.Properties.Resource.textSessionInfoTitle;
            // A session without a protocol counts as no data, because its target settings are read
            // through the protocol.
            if (SessionDataList == null || SessionDataList.Count == 0 || SessionDataList[0].Protocol == null)
            {
                tableContainer.Data = new[] { new[] { Properties.Resources.NoDataText } };
                return;
            }
            // Only the first session is shown, and any others are ignored.
            SessionData session = SessionDataList[0];
            TargetSettingsCommon target = session.Protocol.TargetSettings;
            // The header is replaced to add the protocol name after " - " and the creation time
            // after ", ".
            tableContainer.Header = REMCommon.Properties.Resource.textSessionInfoTitle + " - " + session.Protocol.ProtocolName + ", " + session.CreateDateTime;
            // Each row pairs a label with the ToString text of one target setting, in this fixed
            // order.
            List<string[]> rows = new List<string[]>
                {
                    new[] { REMCommon.Properties.Resource.textFittingPrescription, target.FittingPrescriptionType.ToString() },
                    new[] { REMCommon.Properties.Resource.textAzimuth, target.HeadOrientation.ToString() },
                    new[] { REMCommon.Properties.Resource.textAge, target.Age.ToString() },
                    new[] { REMCommon.Properties.Resource.textClientType, target.ClientType.ToString() },
                    new[] { REMCommon.Properties.Resource.textInstrument, target.HearingAidType.ToString() },
                    new[] { REMCommon.Properties.Resource.textVentSize, target.VentSize.ToString() },
                    new[] { REMCommon.Properties.Resource.textReserveGain, target.ReserveGain.ToString() },
                    new[] { REMCommon.Properties.Resource.textTransducer, target.TransducerType.ToString() }
                };
            tableContainer.Data = rows.ToArray();
        }
    }
}
