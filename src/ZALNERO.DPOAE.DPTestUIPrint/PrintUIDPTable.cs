/*
 * Prints the point table by filling an off-screen DPTable control from the session's recorded data
 * and painting that control, with its children, onto the print graphics. The constructor builds
 * the menu of print types and fills the table once with no session. The session constructor then
 * loads the DPOAE session and fills it again. Menu entries act as commands on ElementSettings, and
 * the SetData and GetData overrides refill the table through Populate. Print rotates the target
 * rectangle, paints the table at its corner and then adds a border if one is set.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPTestUIPrint.Properties;
using ZALNERO.DPOAE.DPTestUIPrint.UI;

namespace ZALNERO.DPOAE.DPTestUIPrint
{
    /// <summary>
    /// The point table of one ear: each measured point of the first test with data of that ear
    /// in the DPOAE session to print, with its levels, noise, reliability, time and result.
    /// </summary>
    public class PrintUIDPTable : PrintElementBase, IPrintable
    {
        /// <summary>
        /// PrintType's setter compares value.Name with these names; defaultType has no case there,
        /// so choosing it changes nothing.
        /// </summary>
        private const string defaultType = "default";
        private const string printBorder = "Border";
        private const string rotateText = "Rotate";
        private const string selectEarSide = "SelectEarSide";

        /// <summary>
        /// Owned by this element: it is created in the constructor and disposed in Dispose.
        /// </summary>
        private readonly DPTable table;
        /// <summary>
        /// Stays null after the parameterless constructor, so Populate then leaves the table
        /// without rows.
        /// </summary>
        private Session dpSession;

        public PrintUIDPTable()
        {
            table = new DPTable();

            PrintName = Resources.DPOAE + " " + Resources.PointSummary;
            PrintDisplayName = Resources.PointSummary;
            SetPrintTypes = new PageElementTypeCollection(new[]
            {
                new PageElementType(defaultType, Resources.DPOAE + " " + Resources.PointSummary, true),
                new PageElementType(selectEarSide, Resources.SelectEarSide, false),
                new PageElementType(printBorder, Resources.ToggleBorder, false),
                new PageElementType(rotateText, Resources.Rotate, false)
            });
            // Starts on the first entry, the default type, which is also the one flagged true.
            base.PrintType = GetPrintTypes[0];
            // dpSession is still null here, so this only sets the ear and clears the rows before
            // layout.
            Populate();
        }

        public PrintUIDPTable(IEnumerable<ISession> sessions)
            : this()
        {
            dpSession = LoadDPSession(sessions);
            // Populate runs again because the call made in this() ran before any session was
            // loaded.
            Populate();
        }

        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            set
            {
                // The setter never assigns base.PrintType: the entries act as commands on
                // ElementSettings, so the current type is left as it was.
                if (value == null) return;
                switch (value.Name)
                {
                    case selectEarSide:
                        DisplayEarSideSelector();
                        break;
                    case rotateText:
                        // Rotation moves in quarter turns: 270 + 90 = 360 wraps to 0, giving 0,
                        // 90, 180, 270, 0.
                        ElementSettings.Rotation += 90;
                        if (ElementSettings.Rotation >= 360) ElementSettings.Rotation = 0;
                        // The SetData override runs the base SetData and then Populate, so the
                        // table is refilled.
                        SetData();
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
            content.SmoothingMode = SmoothingMode.AntiAlias;
            // Shapes.Rotate takes rect by ref, so the table and the border are drawn in whatever
            // rectangle it leaves.
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);
            Print(content, rect);
            if (ElementSettings.Border)
            {
                DrawBorder(content, rect);
            }
        }

        protected void Print(Graphics content, Rectangle rect)
        {
            // With a zero or negative size there is no area to lay out in, so nothing is drawn.
            if (rect.Width <= 0 || rect.Height <= 0)
                return;
            // The table is sized to the target and laid out on every print, so its layout follows
            // the element's current size.
            table.Size = rect.Size;
            table.PerformLayout();
            // Saving and restoring the state keeps the translation from affecting the border the
            // caller draws next.
            GraphicsState state = content.Save();
            // DrawControl paints from (0, 0), so the origin moves to the rectangle's corner; a
            // rect at (100, 50) puts the table's top-left there.
            content.TranslateTransform(rect.X, rect.Y);
            DrawControl(table, content);
            content.Restore(state);
        }

        /// <summary>
        /// Paints the control and then its children, back to front, each at its place. The table
        /// is never shown, and DrawToBitmap of a control that was never shown paints only the
        /// control itself on some runtimes.
        /// </summary>
        private void DrawControl(Control control, Graphics g)
        {
            GraphicsState state = g.Save();
            // Local coordinates, because the caller has already translated the origin to this
            // control's corner.
            Rectangle bounds = new Rectangle(Point.Empty, control.Size);
            // The clip keeps the control's painting inside its own size; restoring the state lifts
            // the clip before the children draw.
            g.IntersectClip(bounds);
            var paintArgs = new PaintEventArgs(g, bounds);
            InvokePaintBackground(control, paintArgs);
            InvokePaint(control, paintArgs);
            g.Restore(state);

            // In Windows Forms, index 0 is the topmost control, so walking from the last index
            // down paints the topmost child last.
            for (int i = control.Controls.Count - 1; i >= 0; i--)
            {
                Control child = control.Controls[i];
                state = g.Save();
                // Each child is drawn at its Left and Top inside its parent, and the translations
                // add up at deeper levels.
                g.TranslateTransform(child.Left, child.Top);
                DrawControl(child, g);
                g.Restore(state);
            }
        }

        protected override void SetData()
        {
            base.SetData();
            Populate();
        }

        protected override void GetData()
        {
            base.GetData();
            Populate();
        }

        private void Populate()
        {
            // SetData already runs in the base constructor, before the table is made.
            if (table == null)
                return;

            // The ear comes from ElementSettings, so after a change of ear, SetData or GetData
            // refills the table for the new side.
            EarSide earSide = ElementSettings.EarSide;
            table.EarSide = earSide;
            // Rows are cleared first so repeated calls do not stack up; when no data is found the
            // table stays empty.
            table.Rows.Clear();

            // Takes the first record with data for this ear, whatever its test type; any later
            // records are ignored.
            TestRecord record = dpSession == null ? null : dpSession.Test.Find(r => r.HasData(earSide));
            // Within that record, takes the first data set that was measured on this ear.
            RecordedData data = record == null ? null : record.Data.Find(d => d.Measured.Earside == earSide);
            if (data != null)
            {
                // DP-I/O rows show L1 in the first column, and every other test type shows F2.
                bool dpio = data.Settings.TestType == TestType.DPIO;
                table.TypeDPIO = dpio;
                table.TestName = record.TestName;
                // Duration is cut to whole seconds, so 12.8 s shows as "12 s". The invariant
                // culture keeps "." as the decimal mark in every locale.
                table.TotalTestTime = ((int)data.Measured.Duration.TotalSeconds).ToString(CultureInfo.InvariantCulture) + " s";
                table.MEP = data.Measured.PeakPressure.ToString(CultureInfo.InvariantCulture) + " daPa";
                table.Ratio = DPStatic.ToString(data.Settings.FrequencyRatio, 2);
                table.Reliability = DPStatic.ToString(data.Settings.Reliability, 1);
                foreach (DPTestLine line in data.Measured.TestLines)
                {
                    // Each measured line gives a row of seven columns. The last column holds two
                    // flag characters, IsDone then DPFound, so a line that is done with no DP
                    // found shows "10".
                    table.Rows.Add(new[]
                    {
                        DPStatic.ToString(dpio ? line.L1 : line.F2, 0),
                        DPStatic.ToString(line.DpLevel, 1),
                        DPStatic.ToString(line.Noise, 1),
                        DPStatic.ToString(line.SnLevel, 1),
                        DPStatic.ToString(line.Reliability, 1),
                        DPStatic.ToString(line.RecordTime, 1),
                        (line.IsDone ? "1" : "0") + (line.DPFound ? "1" : "0")
                    });
                }
            }
            // Runs even without data, so the layout matches the cleared rows.
            table.UpdateLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposed only on an explicit dispose, because the table is a managed control
                // owned by this element.
                table.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
