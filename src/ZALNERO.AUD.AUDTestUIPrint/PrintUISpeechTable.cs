using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Linq;

using ZenveNo.PrintWizard;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;

using ZALNERO.AUD.AUDData;
using ZALNERO.AUD.AUDTestUIPrint.Properties;

namespace ZALNERO.AUD.AUDTestUIPrint
{
    /// <summary>
    /// This print element shows either the WR or the SRT speech table control, filled from the
    /// newest session's speech data. Only one of the two controls is in Controls at a time.
    /// </summary>
    public class PrintUISpeechTable : PrintElementBase, IPrintable
    {
        /// <summary>
        /// The member order matches the seven cell offsets written per row by GenerateWRStringList.
        /// </summary>
        private enum WRColumns
        {
            Transducer,
            WR,
            Intensity,
            Masking,
            Score,
            Aided,
            ISF440List
        }

        /// <summary>
        /// The member order matches the six cell offsets written per row by GenerateSRTStringList.
        /// </summary>
        private enum SRTColumns
        {
            Transduser,
            Testtype,
            Intensity,
            Masking,
            Aided,
            ISF440List
        }

        #region Constants
        // Print type selection names.
        private const string defaultType    = "AUD Speech Table";
        private const string printElementName = "Speech Table";
        private const string formatText     = "FormatText";
        private const string rotateText     = "Rotate";
        private const string selectTypes    = "SelectTypes";
        private const string toggleBorder   = "Border";
        #endregion

        #region Protected members variables
        private System.ComponentModel.IContainer components = null;
        #endregion

        private ZALNERO.AUD.AUDTestUIPrint.UI.SpeechTableWR speechTableWR1;
        private ZALNERO.AUD.AUDTestUIPrint.UI.SpeechTableSRT speechTableSRT1;

        #region Constructors, Destructor

        /// <summary>
        /// The order matters: PopulateTestData reads the sessions loaded by PopulateSessions, and
        /// PopulateTable reads TestDataList.
        /// </summary>
        public PrintUISpeechTable(IEnumerable<ZenveNo.DatabaseInterface.ISession> currentSessions)
            : this() // This calls the parameterless constructor.
        {
            PopulateSessions(currentSessions);
            PopulateTestData(SessionDataList);
            PopulateTable();
        }

        // Default constructor. Sets up the object.
        public PrintUISpeechTable()
        {
            InitializeComponent();

            // Set the constant name.
            this.PrintName = printElementName;
            this.PrintDisplayName = ZALNERO.AUD.AUDTestUIPrint.Properties.Resources.AUDSpeechTable;
            //Remove the speech table SRT
            ElementSettings.SpeechTableType = TableType.WR;
            // InitializeComponent adds both tables. Removing the SRT table makes the default WR
            // type the only one shown until PopulateTable runs.
            this.Controls.Remove(this.speechTableSRT1);
            
            // Set the data as defined by the defaults.
            SetData();

            // Only the first entry is a stored type, and it is set as the default below. The other
            // names act as commands that the PrintType setter dispatches on.
            this.SetPrintTypes = new PageElementTypeCollection(
                new PageElementType(defaultType, Properties.Resources.AUDTable, true),
                new PageElementType(selectTypes, Properties.Resources.SelectType, false),
                new PageElementType(formatText, Properties.Resources.FormatText, false),
                new PageElementType(toggleBorder, Properties.Resources.Border, false),
                new PageElementType(rotateText, Properties.Resources.Rotate, false)
                );

            // Default.
            base.PrintType = GetPrintTypes[0];
        }
        #endregion

        #region Function Overides
        public string PrintSettings
        {
            get
            {
                return base.PrintSettings;
            }
            set
            {
                // GetData runs only when the settings text changes. The data and table are rebuilt
                // on every assignment, even when the text is unchanged.
                if (value != base.PrintSettings)
                {
                    base.PrintSettings = value;
                    GetData();
                }
                PopulateTestData(SessionDataList);
                PopulateTable();
            }
        }
        #endregion

        #region Function Interfaces
        public PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }
            set
            {
                // A null value and any name not listed, including defaultType, do nothing.
                if(value != null)
                {
                    switch (value.Name)
                    {
                        case selectTypes:
                            DisplayTypeSelector();
                            break;
                        case formatText:
                            DisplayFormatDialog();
                            break;
                        case toggleBorder:
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;
                        case rotateText:
                            // The rotation cycles through 0, 90, 180, 270 and back to 0.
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
        }

        public void Print(Graphics content, IControl controlRef, Boolean designMode)
        {
            content.SmoothingMode = SmoothingMode.AntiAlias;
            // Truncate drops fractional bounds. rect is passed by ref, so everything below uses
            // whatever Rotate leaves in it.
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
            ZenveNo.UI.Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            // The size is set only when it differs, so a print with unchanged bounds does not
            // resize the control.
            if (this.Size != rect.Size) this.Size = rect.Size;

            Print(content, rect);

            // Print the border.
            if (ElementSettings.Border) DrawBorder(content, rect);
        }

        #endregion

        private void DisplayTypeSelector()
        {
            UI.SpeechTableType dialog = new ZALNERO.AUD.AUDTestUIPrint.UI.SpeechTableType();
            dialog.TestType = ElementSettings.SpeechTableType;
            // If the dialog is cancelled, the table type and contents stay as they were.
            if(dialog.ShowDialog() == DialogResult.OK)
            {
                ElementSettings.SpeechTableType = dialog.TestType;
                SetData();
                PopulateTable();
            }
        }

        protected void PopulateTestData(IEnumerable<Session> session)
        {
            //Checks list for null
            if (session == null) return;

            //Clears list so we don't get old points
            TestDataList.Clear();

            // When there is no recent session, the list stays empty after the clear.
            Session mostRecent = GetMostRecent(session);
            
            if(mostRecent != null)
                foreach (SpeechData data in mostRecent.TestDataSet.SpeechDataSet.GetSortedList())
                    TestDataList.Add(data);
        }

        private void PopulateTable()
        {
            // Both tables are removed first, so only the one added below is printed.
            this.Controls.Clear();

            // WR and WR_US share one control and differ only in display mode. Every other type
            // goes to the SRT control, and any type other than SRT uses the US mode there.
            if (ElementSettings.SpeechTableType == TableType.WR || ElementSettings.SpeechTableType == TableType.WR_US)
            {
                this.Controls.Add(this.speechTableWR1);
                if (ElementSettings.SpeechTableType == TableType.WR)
                    this.speechTableWR1.SetMode(UI.SpeechTableWR.DisplayMode.Normal);
                else
                    this.speechTableWR1.SetMode(UI.SpeechTableWR.DisplayMode.US);

                // With no rows, Values and the PTA header are not assigned, so the control keeps
                // what it showed before.
                if (this.TestDataList != null && this.TestDataList.Count > 0)
                {
                    this.speechTableWR1.Values = GenerateWRStringList(this.speechTableWR1.CurrentDisplayMode);
                }
            }
            else
            {
                if (ElementSettings.SpeechTableType == TableType.SRT)
                    this.speechTableSRT1.SetMode(UI.SpeechTableSRT.DisplayMode.Normal);
                else
                    this.speechTableSRT1.SetMode(UI.SpeechTableSRT.DisplayMode.US);

                //For SRT Tests we need a complete new list of test data
                if (this.TestDataList != null && this.TestDataList.Count > 0)
                {
                    this.speechTableSRT1.Values = GenerateSRTStringList(this.speechTableSRT1.CurrentDisplayMode);
                }

                this.Controls.Add(this.speechTableSRT1);
            }
        }

        private string[] GenerateWRStringList(UI.SpeechTableWR.DisplayMode type)
        {
            //Get number of rows to be created int this table
            int count = 0;
            foreach (SpeechData data in TestDataList)
            {
                // This filter is repeated in the second loop and both copies must stay identical.
                // The first sizes the array and the second fills it, so any difference leaves null
                // cells or writes past the end.
                if (((data.Measurementtype == SpeechMeasurementTypes.WR1) || (data.Measurementtype == SpeechMeasurementTypes.WR2) || (data.Measurementtype == SpeechMeasurementTypes.WR3)) && ((data.SubMeasurementType != SubMeasurementTypes.TT) && (data.SubMeasurementType != SubMeasurementTypes.TT)))
                {
                    count++;
                }
            }

            //table to store info with the amount of points
            string[] table = new string[count * 7];

            int index = 0;
            //Will hold pta from the right and left ports 
            double rightPTA = double.MinValue;
            double leftPTA = double.MinValue;

            //Loop thru the test data and parse data
            foreach (SpeechData data in TestDataList)
            {
                //Test data has data
                if (((data.Measurementtype == SpeechMeasurementTypes.WR1) || (data.Measurementtype == SpeechMeasurementTypes.WR2) || (data.Measurementtype == SpeechMeasurementTypes.WR3)) && ((data.SubMeasurementType != SubMeasurementTypes.TT) && (data.SubMeasurementType != SubMeasurementTypes.TT)))
                {
                    //set the pta to the right and left ports
                    if (rightPTA == double.MinValue && data.EarSide == EarSide.Right)
                        rightPTA = data.PTA;
                    if (leftPTA == double.MinValue && data.EarSide == EarSide.Left)
                        leftPTA = data.PTA;

                    //Transducer string to specify at which port
                    table[7 * index] = getTransducerString(data, data.EarSide, data.Conduction, type);

                    //Decides which text it uses by checking wrxcomment if it has text if not uses measurement type
                    table[1 + 7 * index] = (data.WrxComment != "") ? data.WrxComment : data.Measurementtype.ToString();

                    //The WrxMeasurements have only 1 point in every test data
                    if (data.Curve.Count() == 1)
                    {
                        SpeechPoint curve = data.Curve.First();

                        //The intensity normally cant have a decimal but to make sure that it loses the decimal when displaying lets convert
                        string intensity = curve.Intensity.ToString();

                        //If the test was Bin are we need to display more then 1 value so we just modify the string
                        if (data.EarSide == EarSide.Both)
                        {
                            intensity = curve.IntensityCh1 + " | " + curve.IntensityCh2;
                        }
                        
                        //Same cant have decimals but we need to remove them if there is any
                        string masking = (curve.IntensityMasked != int.MinValue && curve.Status != ThresholdStatus.CouldNotTest) ? curve.IntensityMasked.ToString() : "";

                        //Test was Binaural since there was two ports the one in the sheep isnt blank
                        if (data.EarSide == EarSide.Both && data.Ch2EarSide == (Ch2EarSide)(-1))
                        {
                            //If channel one is in the right port then we switch the numbers or else is the right way around
                            if (data.EarSideInCh1 == EarSide.Right)
                            {
                                // This replaces the raw pair from the step above for this case and
                                // prints a missing channel as "--". The raw pair is kept only when
                                // Ch2EarSide is not -1. The value from channel 1 comes first only
                                // when channel 1 is on the right ear.
                                intensity = GetIntensityAsString(curve.IntensityCh1) + " | " + GetIntensityAsString(curve.IntensityCh2);
                            }
                            else
                            {
                                intensity = GetIntensityAsString(curve.IntensityCh2) + " | " + GetIntensityAsString(curve.IntensityCh1);
                            }
                        }

                        //Test was Bin Are we display two values in one cell
                        if (data.DualChannelCh1 || data.DualChannelCh2)
                        {
                            string plus1 = "";
                            string plus2 = "";

                            string part1 = GetIntensityAsString(curve.IntensityCh1);
                            string part2 = GetIntensityAsString(curve.IntensityCh2);

                            //Channel from aid test is dual since part1 and part2 are the same numbers it wont make a different
                            if (data.DualChannelCh1)
                            {
                                plus1 = part1;
                                plus2 = part1;
                            }
                            //else we check in which aid should it be put and it gets assigned
                            else
                            {
                                if (data.EarSideInCh1 == EarSide.Right)
                                {
                                    plus1 = part1;
                                }
                                else
                                {
                                    plus2 = part1;
                                }
                            }

                            //We check if there is data on the second channel
                            if (data.Curve.First().IntensityCh2 != int.MinValue)
                            {
                                if (data.DualChannelCh2)
                                {
                                    //we check if a "<-|->" is needed
                                    if (plus1.Length > 0)
                                    {
                                        plus1 += " | ";
                                    }
                                    if (plus2.Length > 0)
                                    {
                                        plus2 += " | ";
                                    }

                                    plus1 += part2;
                                    plus2 += part2;
                                }
                                else
                                {
                                    if (data.EarSideInCh2 == EarSide.Right)
                                    {
                                        if (plus1.Length > 0)
                                        {
                                            plus1 += " | ";
                                        }

                                        plus1 += part2;
                                    }
                                    else
                                    {
                                        if (plus2.Length > 0)
                                        {
                                            plus2 += " | ";
                                        }
                                        plus2 += part2;
                                    }
                                }
                            }

                            intensity = plus1 + "\n" + plus2;
                        }

                        if (curve.Status == ThresholdStatus.CouldNotTest)
                        {
                            intensity = ZALNERO.AUD.AUDTestUIPrint.Properties.Resources.textCouldNotTest;
                        }

                        else if (curve.Status == ThresholdStatus.NoReaction)
                        {
                            intensity = ZALNERO.AUD.AUDTestUIPrint.Properties.Resources.textNoResponse;
                        }
                        else if(curve.Status == ThresholdStatus.DidNotTest)
                        {
                            intensity = ZALNERO.AUD.AUDTestUIPrint.Properties.Resources.textCouldNotTest;
                        }

                        // This one masking value always shows the legacy-instrument text. It also
                        // overrides the blank masking cell given to CouldNotTest.
                        if (curve.IntensityMasked == -2147483647)
                        {
                            masking = ZALNERO.AUD.AUDCommon.Resource.textMaskingIndicationLegacyInstruments;
                        }

                        //display score of masking
                        string aaided = (curve.Status != ThresholdStatus.CouldNotTest && curve.Status != ThresholdStatus.NoReaction) ? curve.Score.ToString() : "";

                        //assign all the strings to the table
                        table[2 + 7 * index] = intensity;
                        table[3 + 7 * index] = masking;
                        table[4 + 7 * index] = aaided;
                    }

                    //Whats displayed on the aid column
                    string tableS = "";

                    //there was only one aid on right port
                    if (data.THCondition == THCondidtion.Aided && data.EarSide != EarSide.Both && data.Ch2EarSide == (Ch2EarSide)(-1))
                        tableS = "X";
                    
                    //there was only one aid on right and left ports
                    if (data.THCondition == THCondidtion.Aided && data.EarSide == EarSide.Both && data.Ch2EarSide == (Ch2EarSide)(-1))
                        tableS = "XY";

                    //there was an aid on left port
                    if (data.THCondition != THCondidtion.Aided && data.EarSide == EarSide.Both && data.Ch2EarSide == (Ch2EarSide)(-1))
                        tableS = "Y";

                    //this is used when the test was bin and had 2 aids
                    if (data.Ch2EarSide != (Ch2EarSide)(-1))
                        tableS = "Z";

                    //Assing the string to the table
                    table[5 + 7 * index] = tableS;
                    //Assign the WRlist to the table
                    table[6 + 7 * index] = data.Curve.FirstOrDefault()?.WordList;

                    index++;
                }
            }

            //Update the header with the ptas

            UpdateWRxHeaderWithPTA(rightPTA, leftPTA);

            return table;
        }

        /// <summary>
        /// Generates an array of string to display in the speechtable SRT
        /// </summary>
        /// <param name="type">Type of speech table SRT</param>
        /// <returns>list of string to be displayed</returns>
        private string[] GenerateSRTStringList(UI.SpeechTableSRT.DisplayMode type)
        {
            int count = 0;
            foreach (SpeechData data in TestDataList)
            {
                if (data.Measurementtype == SpeechMeasurementTypes.SRT)
                {
                    count++;
                }
            }
            
            // There are six cells per row, in the order of SRTColumns, with no score cell. Row n
            // starts at 6 * n.
            string[] table = new string[count * 6];

            int index = 0;
            string commentText = "";
            //Will hold pta from the right and left ports 
            double rightPTA = double.MinValue;
            double leftPTA = double.MinValue;

            foreach (SpeechData data in TestDataList)
            {
                if (data.Measurementtype == SpeechMeasurementTypes.SRT)
                {
                    // The last SRT row with a non-empty comment sets the header text. If no row
                    // has a comment, the header is set to an empty string.
                    if (GetComment(data) != String.Empty)
                    {
                        commentText = GetComment(data);
                    }

                    if (rightPTA == double.MinValue && data.EarSide == EarSide.Right)
                        rightPTA = data.PTA;
                    if (leftPTA == double.MinValue && data.EarSide == EarSide.Left)
                        leftPTA = data.PTA;
                    
                    table[6 * index] = getTransducerString(data, data.EarSide, data.Conduction, type);
                    table[1 + 6 * index] = data.SubMeasurementType.ToString();

                    if (data.Curve.Count() == 1)
                    {
                        SpeechPoint curve = data.Curve.First();
                        string intensity = curve.Intensity.ToString();

                        //Test was Binaural since there was two ports the one in the sheet isnt blank
                        if (data.EarSide == EarSide.Both && data.Ch2EarSide == (Ch2EarSide)(-1))
                        {
                            //If channel one is in the right port then we switch the numbers or else is the right way around
                            if (data.EarSideInCh1 == EarSide.Right)
                            {
                                intensity = GetIntensityAsString(curve.IntensityCh1) + " | " + GetIntensityAsString(curve.IntensityCh2);
                            }
                            else
                            {
                                intensity = GetIntensityAsString(curve.IntensityCh2) + " | " + GetIntensityAsString(curve.IntensityCh1);
                            }
                        }

                        //Test was Bin Are we display two values in one cell
                        if (data.DualChannelCh1 || data.DualChannelCh2)
                        {
                            string plus1 = "";
                            string plus2 = "";

                            string part1 = GetIntensityAsString(curve.IntensityCh1);
                            string part2 = GetIntensityAsString(curve.IntensityCh2);

                            //Channel from aid test is dual since part1 and part2 are the same numbers it wont make a different
                            if (data.DualChannelCh1)
                            {
                                plus1 = part1;
                                plus2 = part1;
                            }
                            //else we check in which aid should it be put and it gets assigned
                            else
                            {
                                if (data.EarSideInCh1 == EarSide.Right)
                                {
                                    plus1 = part1;
                                }
                                else
                                {
                                    plus2 = part1;
                                }
                            }

                            //We check if there is data on the second channel
                            if (data.Curve.First().IntensityCh2 != int.MinValue)
                            {
                                if (data.DualChannelCh2)
                                {
                                    //we check if a "<-|->" is needed
                                    if (plus1.Length > 0)
                                    {
                                        plus1 += " | ";
                                    }
                                    if (plus2.Length > 0)
                                    {
                                        plus2 += " | ";
                                    }

                                    plus1 += part2;
                                    plus2 += part2;
                                }
                                else
                                {
                                    if (data.EarSideInCh2 == EarSide.Right)
                                    {
                                        if (plus1.Length > 0)
                                        {
                                            plus1 += " | ";
                                        }

                                        plus1 += part2;
                                    }
                                    else
                                    {
                                        if (plus2.Length > 0)
                                        {
                                            plus2 += " | ";
                                        }
                                        plus2 += part2;
                                    }
                                }
                            }
                            intensity = plus1 + "\n" + plus2;
                        }

                        if (curve.Status == ThresholdStatus.CouldNotTest)
                        {
                            intensity = ZALNERO.AUD.AUDTestUIPrint.Properties.Resources.textCouldNotTest;
                        }
                        else if (curve.Status == ThresholdStatus.NoReaction)
                        {
                            intensity = ZALNERO.AUD.AUDTestUIPrint.Properties.Resources.textNoResponse;
                        }

                        //The SRT dont have decimals so we need to remove the decimals
                        string masking = (curve.IntensityMasked != int.MinValue && curve.Status != ThresholdStatus.CouldNotTest) ? curve.IntensityMasked.ToString() : "--";

                        if (curve.IntensityMasked == -2147483647)
                        {
                            masking = ZALNERO.AUD.AUDCommon.Resource.textMaskingIndicationLegacyInstruments;
                        }

                        //Assign to cells
                        table[2 + 6 * index] = intensity;
                        table[3 + 6 * index] = masking;
                    }

                    //Whats displayed on the aid column
                    string tableS = "";

                    //there was only one aid on right port
                    if (data.THCondition == THCondidtion.Aided && data.EarSide != EarSide.Both && data.Ch2EarSide == (Ch2EarSide)(-1))
                        tableS = "X";

                    //there was only one aid on right and left ports
                    if (data.THCondition == THCondidtion.Aided && data.EarSide == EarSide.Both && data.Ch2EarSide == (Ch2EarSide)(-1))
                        tableS = "XY";

                    //there was an aid on left port
                    if (data.THCondition != THCondidtion.Aided && data.EarSide == EarSide.Both && data.Ch2EarSide == (Ch2EarSide)(-1))
                        tableS = "Y";

                    //this is used when the test was bin and had 2 aids
                    if (data.Ch2EarSide != (Ch2EarSide)(-1))
                        tableS = "Z";

                    //Assing the string to the table
                    table[4 + 6 * index] = tableS;

                    table[5 + 6 * index] = data.Curve.FirstOrDefault()?.WordList;

                    index++;
                }
            }

            //Update the header with the ptas
            UpdateSRTHeaderWithPTA(rightPTA, leftPTA, commentText);

            //Returns the string[] with all the strings rather it is the US or Metric version
            return table;
        }

        /// <summary>
        /// int.MinValue, the speech point's mark of a level not set, marks a missing channel and
        /// prints as "--".
        /// </summary>
        private static string GetIntensityAsString(double value)
        {
            if (value == int.MinValue)
                return "--";
            return value.ToString();
        }

        /// <summary>
        /// This returns an empty string when there is no data, no curve, or no first point.
        /// </summary>
        private static string GetComment(SpeechData sd)
        {
            if (sd != null && sd.Curve != null && sd.Curve.Count() != 0 && sd.Curve.FirstOrDefault() != null)
                return sd.Curve.First().Comment;
            return String.Empty;
        }

        private void UpdateSRTHeaderWithPTA(double rightPTA, double leftPTA, string textOveride)
        {
            string rightPTAString = ZALNERO.AUD.AUDCommon.Resource.textPTARight;
            string leftPTATSring = ZALNERO.AUD.AUDCommon.Resource.textPTALeft;

            // The format gives at least two integer digits and one decimal digit, so 5 gives
            // "05.0" and 23.46 gives "23.5". The decimal separator follows the current culture. A
            // missing PTA prints " - ".
            if (rightPTA != double.MinValue)
                rightPTAString += string.Format(" {0:00.0}", rightPTA);
            else
                rightPTAString += " - ";

            if (leftPTA != double.MinValue)
                leftPTATSring += string.Format(" {0:00.0}", leftPTA);
            else
                leftPTATSring += " - ";

            speechTableSRT1.HeaderLabel = textOveride;
            this.speechTableSRT1.PTA = rightPTAString + "  " + leftPTATSring;
        }

        private void UpdateWRxHeaderWithPTA(double rightPTA, double leftPTA)
        {
            string rightPTAString = ZALNERO.AUD.AUDCommon.Resource.textPTARight;
            string leftPTATSring = ZALNERO.AUD.AUDCommon.Resource.textPTALeft;

            if (rightPTA != double.MinValue)
                rightPTAString += string.Format(" {0:00.0}",rightPTA);
            else
                rightPTAString += " - ";

            if (leftPTA != double.MinValue)
                leftPTATSring += string.Format(" {0:00.0}", leftPTA);
            else
                leftPTATSring += " - ";

            this.speechTableWR1.PTA = rightPTAString + "  " + leftPTATSring;
        }

        /// <summary>
        /// Create a transducer string based based on the System.
        /// </summary>
        /// <param name="earSide">Ear side used in the test</param>
        /// <param name="conductionType">Conduction type used in the test</param>
        /// <param name="type">Display mode of the table</param>
        /// <returns>string with the strings combined</returns>
        private static string getTransducerString(EarSide earSide, ConductionTypes conductionType, UI.SpeechTableWR.DisplayMode type)
        {
            //string that will return.
            string answer = "";


            //Specifies at which port the test was conducted.
            switch (conductionType)
            {
                case ConductionTypes.BC:
                    answer = ZALNERO.AUD.AUDTestUIPrint.Properties.Resources.Bone;
                    break;

                case ConductionTypes.FF:
                    answer = ZALNERO.AUD.AUDTestUIPrint.Properties.Resources.FF;
                    break;
                
                case ConductionTypes.IP:
                    answer = ZALNERO.AUD.AUDTestUIPrint.Properties.Resources.Insert;
                    break;
            }


            //Is added to the later after the string
            string prefixL = ZALNERO.AUD.AUDTestUIPrint.Properties.Resources.Left;
            string prefixR = ZALNERO.AUD.AUDTestUIPrint.Properties.Resources.Right;
            string prefixLR = ZALNERO.AUD.AUDTestUIPrint.Properties.Resources.Left_Right;

            if (earSide == EarSide.Left)
                answer += (conductionType == ConductionTypes.FF) ? (int)EarSide.Right + "" : prefixL;
            else if (earSide == EarSide.Right)
                answer += (conductionType == ConductionTypes.FF) ? (int)EarSide.Left + "" : prefixR;
            else if (earSide == EarSide.Both)
                answer += (conductionType == ConductionTypes.FF) ? (int)EarSide.Left + "+" + (int)EarSide.Right : prefixLR;

            if (type == UI.SpeechTableWR.DisplayMode.US)
                answer = PrintUISpeechTable.ReplaceTransducerText(answer);

            return answer;
        }

        /// <summary>
        /// Create a transducer string based on everything avaible in the data.
        /// However if the information is not avaible it uses the general method.
        /// </summary>
        /// <param name="data">data containing the Ch2 information</param>
        /// <param name="earSide">Ear side used in the test</param>
        /// <param name="conductionType">Conduction type used in the test</param>
        /// <param name="type">Display mode of the table</param>
        /// <returns>The transducer string</returns>
        private static string getTransducerString(SpeechData data, EarSide earSide, ConductionTypes conductionType, UI.SpeechTableWR.DisplayMode type)
        {
            string answer = "";
            string text1 = "";
            string text2 = "";

            switch (conductionType)
            {
                case ConductionTypes.AC:
                    text1 = Properties.Resources.AC;
                    break;
                case ConductionTypes.BC:
                    text1 = answer = Properties.Resources.Bone;
                    break;
                case ConductionTypes.FF:
                    text1 = answer = Properties.Resources.FF;
                    break;
                case ConductionTypes.IP:
                    text1 = answer = Properties.Resources.Insert; 
                    break;
            }

            switch (data.ConductionCh2)
            {
                case ConductionTypes.AC:
                    text2 = Properties.Resources.AC;
                    break;
                case ConductionTypes.BC:
                    text2 = Properties.Resources.Bone;
                    break;
                case ConductionTypes.FF:
                    text2 = Properties.Resources.FF;
                    break;
                case ConductionTypes.IP:
                    text2 = Properties.Resources.Insert;
                    break;
            }

           string prefixL =  Properties.Resources.Left;
           string prefixR = Properties.Resources.Right;
           string prefixLR = Properties.Resources.Left_Right;

           // For sound field the ear is written as the integer value of EarSide instead of a word.
           // Left takes the value of Right, and Right takes the value of Left.
           if (earSide == EarSide.Left)
               answer += (conductionType == ConductionTypes.FF) ? (int)EarSide.Right + "" : prefixL;
           else if (earSide == EarSide.Right)
               answer += (conductionType == ConductionTypes.FF) ? (int)EarSide.Left + "" : prefixR;
           else if (earSide == EarSide.Both)
               answer += (conductionType == ConductionTypes.FF) ? (int)EarSide.Left + "+" + (int)EarSide.Right : prefixLR;

            //We need to check if we should print it like this number+/number... OR the normal Invariano
           if (data.Ch2EarSide != (Ch2EarSide)(-1))
           {
               if (data.EarSideInCh1 == EarSide.Right)
               {
                   answer = text1 + " + " + text2 + "\n" + text2 + " + " + text1;
               }
               else
               {
                   answer = text2 + " + " + text1 + "\n" + text1 + " + " + text2;
               }
           }

            if (type == UI.SpeechTableWR.DisplayMode.US)
                answer = ReplaceTransducerText(answer);

           return answer;
        }

        /// <summary>
        /// Create a transducer string based on everything avaible in the data.
        /// However if the information is not avaible it uses the general method.
        /// </summary>
        /// <param name="data">data containing the Ch2 information</param>
        /// <param name="earSide">Ear side used in the test</param>
        /// <param name="conductionType">Conduction type used in the test</param>
        /// <param name="type">Display mode of the table</param>
        /// <returns>The transducer string</returns>
        private static string getTransducerString(SpeechData data, EarSide earSide, ConductionTypes conductionType, UI.SpeechTableSRT.DisplayMode type)
        {
            string answer = "";
            string text1 = "";
            string text2 = "";

            switch (conductionType)
            {
                case ConductionTypes.AC:
                    text1 = Properties.Resources.AC;
                    break;
                case ConductionTypes.BC:
                    text1 = answer = Properties.Resources.Bone;
                    break;
                case ConductionTypes.FF:
                    text1 = answer = Properties.Resources.FF;
                    break;
                case ConductionTypes.IP:
                    text1 = answer = Properties.Resources.Insert;
                    break;
            }

            switch (data.ConductionCh2)
            {
                case ConductionTypes.AC:
                    text2 = Properties.Resources.AC;
                    break;
                case ConductionTypes.BC:
                    text2 = Properties.Resources.Bone;
                    break;
                case ConductionTypes.FF:
                    text2 = Properties.Resources.FF;
                    break;
                case ConductionTypes.IP:
                    text2 = Properties.Resources.Insert;
                    break;
            }

            string prefixL = Properties.Resources.Left;
            string prefixR = Properties.Resources.Right;
            string prefixLR = Properties.Resources.Left_Right;

            if (earSide == EarSide.Left)
                answer += (conductionType == ConductionTypes.FF) ? (int)EarSide.Right + "" : prefixL;
            else if (earSide == EarSide.Right)
                answer += (conductionType == ConductionTypes.FF) ? (int)EarSide.Left + "" : prefixR;
            else if (earSide == EarSide.Both)
                answer += (conductionType == ConductionTypes.FF) ? (int)EarSide.Left + "+" + (int)EarSide.Right : prefixLR;

            string plus1;
            string plus2;

            // For two-channel rows each line is built the same way as the intensity cell, but it
            // is joined with "|" without spaces. It also ends with " - " and the Left resource on
            // the first line and the Right resource on the second.
            if (data.Ch2EarSide != (Ch2EarSide)(-1))
            {
                plus1 = "";
                plus2 = "";

                if (data.DualChannelCh1)
                {
                    plus1 = text1;
                    plus2 = text1;
                }
                else
                {
                    if (data.EarSideInCh1 == EarSide.Right)
                    {
                        plus1 = text1;
                    }
                    else
                    {
                        plus2 = text1;
                    }
                }

                if (data.Curve.Count() != 0 && data.Curve.First().IntensityCh2 != int.MinValue)
                {
                    if (data.DualChannelCh2)
                    {
                        if (plus1.Length > 0)
                        {
                            plus1 += "|";
                        }
                        if (plus2.Length > 0)
                        {
                            plus2 += "|";
                        }

                        plus1 += text2;
                        plus2 += text2;
                    }
                    else
                    {
                        if (data.EarSideInCh2 == EarSide.Right)
                        {
                            if (plus1.Length > 0)
                            {
                                plus1 += "|";
                            }

                            plus1 += text2;
                        }
                        else
                        {
                            if (plus2.Length > 0)
                            {
                                plus2 += "|";
                            }
                            plus2 += text2;
                        }
                    }
                }

                plus1 = plus1 + " - " + prefixL;
                plus2 = plus2 + " - " + prefixR;
                answer = plus1 + "\n" + plus2;
            }

            if (type == UI.SpeechTableSRT.DisplayMode.US)
                answer = ReplaceTransducerText(answer);

            return answer;
        }

        /// <summary>
        /// Only exact matches of these English strings are shortened. Localized resource texts and
        /// two-line texts pass through unchanged.
        /// </summary>
        public static string ReplaceTransducerText(string Trans)
        {
            if (Trans == "Left")
                Trans = "L";
            if (Trans == "Right")
                Trans = "R";
            if (Trans == "Left + Right")
                Trans = "L+R";
            if (Trans == "Insert Right")
                Trans = "IP-R";
            if (Trans == "Insert Left + Right")
                Trans = "IP-L+R";
            if (Trans == "Insert Left")
                Trans = "IP-L";
            if (Trans == "Bone Left")
                Trans = "BL";
            if (Trans == "Bone Right")
                Trans = "BR";
            return Trans;
        }

        #region Paint
        /// <summary>
        /// Only labels are drawn. Each one is offset by this control's location and by the target
        /// rectangle.
        /// </summary>
        protected void Print(Graphics content, Rectangle rect)
        {
            foreach (Control control in GetControls(this))
            {
                // Check control type and print it accordingly.
                if (control is ZenveNo.UI.Label)
                {
                    // We need to convert each label to a shape.
                    
                    var l = (ZenveNo.UI.Label)control;
                    Point p = l.Location;

                    // We need to use ration positioning for this.
                    p.Offset(this.Location);
                    p.Offset(rect.Location);

                    // A label with a non-white background is filled light gray. A white one gets a
                    // light gray outline grown by its left margin on both axes.
                    if (l.BackColor != System.Drawing.Color.White)
                        content.FillRectangle(Brushes.LightGray, new Rectangle(p, l.Size));
                    else
                    {
                        Rectangle margin = new Rectangle(p, l.Size);
                        Padding controlMargin = l.Margin;
                        margin.Inflate(controlMargin.Left, l.Margin.Left);
                        content.DrawRectangle(Pens.LightGray, margin);
                    }

                    // Every label uses this control's font family and size, so the format dialog's
                    // font applies to all cells. A label is bold if either its own font or this
                    // control's font is bold.
                    Font f = new Font(this.Font, (l.Font.Bold || this.Font.Bold) ? this.Font.Style | FontStyle.Bold : this.Font.Style);
                    ZenveNo.UI.Shapes.DrawText(content, new Rectangle(p, l.Size), l.Text, f, l.TextAlign, l.ForeColor, System.Drawing.Text.HotkeyPrefix.None, true);

                    if (l.Image != null)
                        ZenveNo.UI.Shapes.DrawImage(content, new Rectangle(p, l.Size), l.Image, System.Drawing.ContentAlignment.MiddleCenter);
                }
            }
        }
        #endregion
        #region Member Disposal
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        /// <summary>
        /// Designer setup that creates both tables and adds them to Controls. The constructor then
        /// removes the SRT table.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUISpeechTable));
            this.speechTableWR1 = new ZALNERO.AUD.AUDTestUIPrint.UI.SpeechTableWR();
            this.speechTableSRT1 = new ZALNERO.AUD.AUDTestUIPrint.UI.SpeechTableSRT();
            this.SuspendLayout();
            // 
            // speechTableWR1
            // 
            this.speechTableWR1.CurrentDisplayMode = ZALNERO.AUD.AUDTestUIPrint.UI.SpeechTableWR.DisplayMode.Normal;
            resources.ApplyResources(this.speechTableWR1, "speechTableWR1");
            this.speechTableWR1.Name = "speechTableWR1";
            // 
            // speechTableSRT1
            // 
            this.speechTableSRT1.CurrentDisplayMode = ZALNERO.AUD.AUDTestUIPrint.UI.SpeechTableSRT.DisplayMode.Normal;
            resources.ApplyResources(this.speechTableSRT1, "speechTableSRT1");
            this.speechTableSRT1.Name = "speechTableSRT1";
            // 
            // PrintUISpeechTable
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.speechTableSRT1);
            this.Controls.Add(this.speechTableWR1);
            this.Name = "PrintUISpeechTable";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
    }
}
