/*
 * Builds the QuickSIN results table for a print page and draws it onto a Graphics surface. Each
 * constructor call flows like this: the session list is read, a flat list of result strings is
 * built, and that list is loaded into a QuickSinResults control. Print resizes the element to the
 * rotated print bounds and then draws every label under the element as a rectangle and text. The
 * element settings hold the border flag and rotation, and the print-type and print-settings
 * setters change them. When settings change, the table is rebuilt from the stored sessions.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.AUD.AUDData;
using ZALNERO.AUD.AUDTestUIPrint.UI;
using ZALNERO.AUD.SettingsData;
using ZALNERO.AUD.TestUI;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard;
using ZenveNo.UI;

#endregion

namespace ZALNERO.AUD.AUDTestUIPrint
{
    /// <summary>
    /// QuickSin print UUT
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public class PrintUIQuickSin : PrintElementBase, IPrintable
    {
        #region Local variables

        //Elements Setting 
        private const string defaultType = "AUD QuickSIN";
        private const string formatText = "FormatText";
        private const string printElementName = "QuickSIN";
        private const string rotateText = "Rotate";
        private const string toggleBorder = "Border";

        /// <summary>
        /// Flat table text with four entries per measurement, in this order: date and time, ear,
        /// unaided result, aided result. PopulateTestData fills it and PopulateTable copies it into
        /// quickSinResults.
        /// </summary>
        private readonly List<string> ResultStrings = new List<string>();

        /// <summary>
        /// Each QuickSIN measurement paired with the creation time of its session, in the order the
        /// table rows are written.
        /// </summary>
        private readonly List<TimeDataPair> timeDataPairs = new List<TimeDataPair>();

        private IContainer components;

        /// <summary>
        /// The only child control after PopulateTable runs; Print draws its labels.
        /// </summary>
        private QuickSinResults quickSinResults;

        #endregion Local variables

        #region Constructors

        public PrintUIQuickSin()
        {
            InitializeComponent();
            PrintName = printElementName;
            PrintDisplayName = Properties.Resources.AUDQuickSin;
            ElementSettings.SpeechTableType = TableType.SRT;
            // InitializeComponent adds the results control, but it is taken out here so the
            // element starts empty until PopulateTable clears the controls and adds it back with
            // values.
            Controls.Remove(quickSinResults);
            SetData();

            SetPrintTypes = new PageElementTypeCollection(
                new PageElementType(defaultType, Properties.Resources.AUDTable, true),
                new PageElementType(formatText, Properties.Resources.FormatText),
                new PageElementType(toggleBorder, Properties.Resources.Border),
                new PageElementType(rotateText, Properties.Resources.Rotate)
                );
            // The default type is selected first; the PrintType setter has no case for it, so
            // choosing it later changes nothing.
            base.PrintType = GetPrintTypes[0];
        }

        /// <summary>
        /// Sessions must be stored before PopulateTestData reads SessionDataList, and the strings
        /// must exist before PopulateTable copies them.
        /// </summary>
        public PrintUIQuickSin(IEnumerable<ISession> currentSessions)
            : this()
        {
            // Populate the sessions to the class so it can be used by up functions
            PopulateSessions(currentSessions);

            // Populate the test data for this test
            PopulateTestData(SessionDataList);

            // Print the result
            PopulateTable();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Override to update graph settings when changed
        /// </summary>
        public new string PrintSettings
        {
            get { return base.PrintSettings; }
            set
            {
                // GetData and the font update run only when the settings text actually changes,
                // but the table is rebuilt on every set.
                if (value != PrintSettings)
                {
                    base.PrintSettings = value;
                    GetData();
                    quickSinResults.Font = Font;
                }
                PopulateTestData(SessionDataList);
                PopulateTable();
            }
        }

        /// <summary>
        /// Get/Set the print type for the current print element
        /// </summary>
        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            set
            {
                if (value == null)
                {
                    return;
                }
                // These names act as menu actions rather than stored types: each one changes a
                // setting or opens a dialog, and base.PrintType stays as it is.
                switch (value.Name)
                {
                    case toggleBorder:
                        ElementSettings.Border = !ElementSettings.Border;
                        SetData();
                        break;
                    case formatText:
                        DisplayFormatDialog();
                        break;
                    case rotateText:
                        // Rotation moves in 90-degree steps and wraps, so 270 + 90 = 360 becomes
                        // 0.
                        ElementSettings.Rotation += 90;
                        if (ElementSettings.Rotation >= 360)
                        {
                            ElementSettings.Rotation = 0;
                        }
                        SetData();
                        break;
                }
            }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Print the QuickSin test table
        /// </summary>
        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
            // The rectangle is adjusted to match the rotation applied to content, so later drawing
            // uses the rotated frame.
            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            // Resize if needed
            if (Size != rect.Size)
            {
                // Resizing the element lets its child labels lay out to the printed area before
                // their positions are read in Print.
                Size = rect.Size;
            }
            Print(content, rect);

            // If border is selected then draw a border around the element
            if (ElementSettings.Border)
            {
                // The border is drawn after the table so that it sits on top of the label
                // rectangles.
                DrawBorder(content, rect);
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void DisplayTypeSelector()
        {
            SpeechTableType selector = new SpeechTableType();
            selector.TestType = ElementSettings.SpeechTableType;
            if (selector.ShowDialog() == DialogResult.OK)
            {
                ElementSettings.SpeechTableType = selector.TestType;
                SetData();
                PopulateTable();
            }
        }

        /// <summary>
        /// A null session list returns at once and leaves the previous lists and strings unchanged.
        /// </summary>
        protected void PopulateTestData(IEnumerable<Session> session)
        {
            if (session == null)
            {
                return;
            }
            TestDataList.Clear();
            ResultStrings.Clear();
            // Sessions are taken newest first, and within each session the rows are grouped by ear
            // in the order right, left, both. For example, a session holding left and right data
            // gives the right row first, then the left.
            timeDataPairs.Clear();
            // the order in which the result is presented
            List<EarSide> order = new List<EarSide> {EarSide.Right, EarSide.Left, EarSide.Both};

            // get each session
            foreach (Session s in session.OrderByDescending(n => n.CreateDateTime))
            {
                // go through each earside
                foreach (EarSide earSide in order)
                {
                    // get each quicksin data
                    foreach (QuickSinData tempData in s.TestDataSet.QuickSinDataList)
                    {
                        TestDataList.Add(tempData);
                        // if data is for current earside, add timestamp
                        if (tempData.EarSide == earSide)
                        {
                            TimeDataPair timeDataPair = new TimeDataPair(s.CreateDateTime, tempData);
                            timeDataPairs.Add(timeDataPair);
                        }
                    }
                }
            }

            foreach (TimeDataPair pair in timeDataPairs)
            {
                QuickSinData data = pair.QuickSinData;

                // Every pair adds exactly four strings: the date and time, then the ear label,
                // then the unaided result, then the aided result.
                ResultStrings.Add(pair.DateTime.ToShortDateString() + " " + pair.DateTime.ToShortTimeString());
                switch (data.EarSide)
                {
                    case EarSide.Right:
                        ResultStrings.Add(Properties.Resources.Right);
                        break;
                    case EarSide.Left:
                        ResultStrings.Add(Properties.Resources.Left);
                        break;
                    case EarSide.Both:
                        ResultStrings.Add(Properties.Resources.Binaural);
                        break;
                }
                // int.MinValue marks a missing result and prints only "-". A value of -1 prints "-
                // " followed by the dB text and the track count. Any other value prints with one
                // decimal, so 2.5 with two tracks gives "2.5 " plus the dB text and " (2 " plus
                // the plural track text.
                if (data.SNR != int.MinValue)
                {
                    ResultStrings.Add(
                        (data.SNR != -1
                             ? data.SNR.ToString("0.0 ", CultureInfo.CurrentCulture)
                             : "- ")
                        + Properties.Resources.dB
                        + " (" + data.CountNormalTracks + " "
                        + (data.CountNormalTracks > 1 ? Properties.Resources.Tracks : Properties.Resources.Track) + ")");
                }
                else
                {
                    ResultStrings.Add("-");
                }
                if (data.SNRAided != int.MinValue)
                {
                    ResultStrings.Add(
                        (data.SNRAided != -1
                             ? data.SNRAided.ToString("0.0 ", CultureInfo.CurrentCulture)
                             : "- ")
                        + Properties.Resources.dB
                        + " (" + data.CountAidedTracks + " "
                        + (data.CountAidedTracks > 1 ? Properties.Resources.Tracks : Properties.Resources.Track) + ")");
                }
                else
                {
                    ResultStrings.Add("-");
                }
            }
        }


        /// <summary>
        /// The controls are cleared first so that repeated rebuilds leave exactly one results
        /// control under the element.
        /// </summary>
        private void PopulateTable()
        {
            Controls.Clear();
            quickSinResults.Values = GenerateQuickSinStringList();

            Controls.Add(quickSinResults);
        }

        private string[] GenerateQuickSinStringList()
        {
            return ResultStrings.ToArray();
        }

        /// <summary>
        /// Keeps the session creation time with each measurement, because the measurement is
        /// printed with that time.
        /// </summary>
        private struct TimeDataPair
        {
            public DateTime DateTime;
            public QuickSinData QuickSinData;

            public TimeDataPair(DateTime dateTime, QuickSinData quickSinData)
            {
                DateTime = dateTime;
                QuickSinData = quickSinData;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies the layout and text resources for the results control and for the element
        /// itself.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof (PrintUIQuickSin));
            quickSinResults = new QuickSinResults();
            SuspendLayout();
            // 
            // quickSinResults
            // 
            resources.ApplyResources(quickSinResults, "quickSinResults");
            quickSinResults.Name = "quickSinResults";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(quickSinResults);
            Name = "PrintUIQuickSin";
            ResumeLayout(false);
        }

        /// <summary>
        /// display the result
        /// </summary>
        /// <param name="content"> </param>
        /// <param name="rect"> Area to display </param>
        protected void Print(Graphics content, Rectangle rect)
        {
            // Only labels are drawn; the controls that hold them add nothing of their own to the
            // printout.
            foreach (Control control in GetControls(this))
            {
                if (control is ZenveNo.UI.Label)
                {
                    ZenveNo.UI.Label label = (ZenveNo.UI.Label) control;
                    Point tempPoint = label.Location;
                    // A label's position is shifted by the element's location and then by the
                    // print rectangle's origin to get page coordinates.
                    tempPoint.Offset(Location);
                    tempPoint.Offset(rect.Location);

                    // Any background other than white is printed as a light gray fill, so the
                    // label's own colour only decides fill versus outline.
                    if (label.BackColor != Color.White)
                    {
                        content.FillRectangle(Brushes.LightGray, new Rectangle(tempPoint, label.Size));
                    }
                    else
                    {
                        Rectangle tempRect = new Rectangle(tempPoint, label.Size);
                        // The outline is widened on both axes by the label's left margin, for
                        // example by 3 pixels on every side when that margin is 3.
                        tempRect.Inflate(label.Margin.Left, label.Margin.Left);
                        content.DrawRectangle(Pens.LightGray, tempRect);
                    }
                    // The text uses the element's font family and size, and is bold when either
                    // the label or the element font is bold.
                    Font font = new Font(Font,
                                         (label.Font.Bold || Font.Bold)
                                             ? Font.Style | FontStyle.Bold
                                             : Font.Style);
                    Shapes.DrawText(content, new Rectangle(tempPoint, label.Size), label.Text,
                                    font, label.TextAlign, label.ForeColor,
                                    HotkeyPrefix.None, true);
                }
            }
        }

        #endregion Private Methods
    }
}
