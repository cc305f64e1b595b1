/*
 * Prints the fitting target of the first loaded session as a two-column table of frequency and
 * level strings. PopulateTable takes the title and strings from that session's
 * GetTargetInformationForPrint and loads them into a vertical table container. Print redraws the
 * container's labels inside the print rectangle and records an ElementInstance item, which later
 * instances use to decide whether to continue. The PrintType setter applies format, border,
 * rotation and sequence choices to ElementSettings.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Xml.Serialization;

using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.DatabaseInterface;
using ZALNERO.REM.REMTestUIPrint.UI;

using Label = ZenveNo.UI.Label;

namespace ZALNERO.REM.REMTestUIPrint
{
    public class PrintUITargetInformation : PrintElementBase, IPrintable
    {
        #region Constant

        /// <summary>
        /// Option names matched in the PrintType setter; each must equal the name passed to its
        /// PageElementType.
        /// </summary>
        private const string defaultType = "Target Infomation";
        private const string formatText = "FormatText";
        private const string printElementName = "TargetInformation";
        private const string rotateText = "Rotate";
        private const string toggleBorder = "Border";
        private const string sequence = "Sequence";
        #endregion
        #region Fields (2) 

        /// <summary>
        /// Created fresh for every instance and stored as the Guid of each ElementInstance item
        /// this element records.
        /// </summary>
        private readonly System.Guid id;

        private readonly IContainer components;

        private ZALNERO.REM.REMTestUIPrint.UI.TableContainerVertical tableContainer1;

        #endregion Fields 

        #region Constructors (3) 

        /// <summary>
        /// The call to this() sets name, id and options first. InitializeComponent must run before
        /// PopulateTable, which writes to tableContainer1. No per-test filtering step runs here,
        /// because only session-level target data is shown.
        /// </summary>
        public PrintUITargetInformation(IEnumerable<ISession> currentSessions)
            : this()
        {
            InitializeComponent();
            PopulateSessions(currentSessions);
            
            PopulateTable();
        }

        public PrintUITargetInformation()
        {
            PrintName = printElementName;
            id = Guid.NewGuid();
            PrintDisplayName = Properties.Resources.REMTargetInformation;

            #region Set print types
            SetPrintTypes = new PageElementTypeCollection( 
                                    new[]
                                    {
                                        new PageElementType(defaultType,Properties.Resources.REMTargetInformation,true),
                                        new PageElementType(formatText, Properties.Resources.FormatText,false),
                                        new PageElementType(toggleBorder,Properties.Resources.Border,false), 
                                        new PageElementType(rotateText, Properties.Resources.Rotate,false),
                                        new PageElementType(sequence, Properties.Resources.SelectSequence,false) 
                                   }
            );
            #endregion

            base.PrintType = GetPrintTypes[0];
        }

        #endregion Constructors 

        #region Properties (3) 

        public string PrintSettings
        {
            get
            {
                //Gets the selected selected sessions from the back end in
                //string format
                return base.PrintSettings;
            }
            set
            {
                //Sets the sessions from string format
                if (value != base.PrintSettings)
                {
                    base.PrintSettings = value;
                    GetData();
                }

                // Runs on every set, even when the string is unchanged and GetData was skipped.
                PopulateTable();
            }
        }

        public PageElementType PrintType
        {
            get
            {
                //Gets the object print type
                return base.PrintType;
            }
            set
            {
                //Sets the print type and figures out how to render the object
                //onto the preview window
                if (value != null)
                {
                    // The default type name matches no case, and base.PrintType is never changed
                    // here.
                    switch (value.Name)
                    {
                        case toggleBorder:
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;
                        case formatText:
                            DisplayFormatDialog();
                            PopulateTable();
                            break;
                        case rotateText:
                            // Cycles through 0, 90, 180 and 270, then back to 0.
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                            {
                                ElementSettings.Rotation = 0;
                            }
                            SetData();
                            break;
                        case sequence:
                            DisplaySequenceDialog();
                            // The table is rebuilt even when the sequence dialog was cancelled.
                            PopulateTable();
                            break;
                    }
                }
            }
        }

        #endregion Properties 

        #region Methods (7) 

        // Public Methods (2) 

        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);

            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            if (Size != rect.Size)
            {
                Size = rect.Size;
            }

            Print(content, rect);

            if (ElementSettings.Border)
            {
                DrawBorder(content, rect);
            }
        }

        // Private Methods (3) 

        private void DisplaySequenceDialog()
        {
            // The dialog opens at the current InstanceId. Only OK stores and saves the new value,
            // and a value above 1 makes Print treat this element as a continuation.
            ZALNERO.HIT.HITTestUIPrint.UI.SequenceSelector selector = new ZALNERO.HIT.HITTestUIPrint.UI.SequenceSelector() { Sequence = ElementSettings.InstanceId };

            if (selector.ShowDialog(this) == DialogResult.OK)
            {
                ElementSettings.InstanceId = selector.Sequence;
                SetData();
            }
        }

        /// <summary>
        /// Reads only SessionDataList[0] and ignores any other sessions. An empty list, or a
        /// protocol with fitting prescriptions disabled, leaves Data and Header unchanged.
        /// </summary>
        private void PopulateTable()
        {
            if (SessionDataList == null)
            {
                return;
            }

            if (SessionDataList.Count > 0)
            {
                ZALNERO.REM.TestData.SessionData s = SessionDataList[0];

                if (s.Protocol.DisableFittingPrescriptions)
                {
                    return;
                }

                //Get title text and target information.
                string titleString;
                List<string> frequencyStrings = new List<string>();
                List<string> levelStrings = new List<string>();

                // frequencyStrings sets the row count; levelStrings needs at least as many
                // entries, or colValues[i] throws.
                s.GetTargetInformationForPrint(out titleString, out frequencyStrings, out levelStrings);

                List<string> colValues = new List<string>();
                colValues.AddRange(levelStrings);

                // Row i pairs frequency i with level i: frequencies 250 and 500 with levels 10 and
                // 15 give rows {250, 10} and {500, 15}.
                string[][] data = new string[frequencyStrings.Count][];
                for (int i = 0; i < frequencyStrings.Count; i++)
                {
                    data[i] = new string[2];
                    data[i][0] = frequencyStrings[i];
                    data[i][1] = colValues[i];
                }

                tableContainer1.Data = data;
                tableContainer1.Header = titleString;
            }
        }

        /// <summary>
        /// Draws labels in GetControls order from their laid-out positions until one would cross
        /// rect.Bottom, with no row skipping. A continuation instance draws only when a predecessor
        /// item exists and is marked Overflow.
        /// </summary>
        protected void Print(Graphics content, Rectangle rect)
        {
            Point titleOffset = new Point(0, 0);

            // Only the id, type, instance number and test-type settings describe this item; ear
            // side and columns are not set.
            ElementInstance.Item currentItemDescriptor = new ElementInstance.Item()
            {
                Guid = this.id,
                ItemType = this.GetType(),
                InstanceNumber = ElementSettings.InstanceId,
                Settings = (int)ElementSettings.TestTypes,
                Overflow = true
            };

            ElementInstance.Item previousItemDescriptor = ElementInstance.FindPredecessor(currentItemDescriptor);

            // if this isn't the first for this instance, and we've split rows and not overflowed
            if (ElementSettings.InstanceId > 1 && (previousItemDescriptor == null || !previousItemDescriptor.Overflow))
            {
                ElementInstance.AddItem(currentItemDescriptor);
                return; // no point drawing this item
            }

            foreach (Control c in GetControls(tableContainer1))
            {
                if (c is Label)
                {
                    currentItemDescriptor.ControlIndex += 1;

                    Label l = (Label)c;
                    Point pt = l.Location;
                    pt.Offset(tableContainer1.Location);
                    pt.Offset(rect.Location);
                    // titleOffset stays zero here, so labels keep their laid-out positions.
                    pt.Offset(titleOffset);

                    // The first label that would cross the bottom ends drawing; that label and all
                    // later ones are left undrawn.
                    if ((pt.Y + l.Size.Height) > rect.Bottom)
                    {
                        currentItemDescriptor.Overflow = true;
                        break;
                    }

                    // Any label background other than white prints as light gray.
                    if (l.BackColor != Color.White)
                    {
                        content.FillRectangle(Brushes.LightGray, new Rectangle(pt, l.Size));
                    }
                    
                    Rectangle r = new Rectangle(pt, l.Size);
                    // The outline grows on all four sides by the label's left margin.
                    r.Inflate(l.Margin.Left, l.Margin.Left);
                    content.DrawRectangle(Pens.LightGray, r);

                    // The element's Font is used, made bold when either it or the label's font is
                    // bold.
                    Font f = new Font(Font, ((l.Font.Bold || Font.Bold) ? Font.Style | FontStyle.Bold : Font.Style));
                    Shapes.DrawText(content, new Rectangle(pt, l.Size), l.Text, f, l.TextAlign, l.ForeColor);
                }
            }

            // Recorded whether or not the loop ended early, so a later instance can find it as its
            // predecessor.
            ElementInstance.AddItem(currentItemDescriptor);
        }
        #endregion Methods 
        #region Overrides - free dispose

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components only on an explicit Dispose, then always lets the
            // base class clean up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        //<summary> 
        //Required method for Designer support - do not modify 
        //the contents of this method with the code editor.
        //</summary> 
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUITable));
            this.tableContainer1 = new ZALNERO.REM.REMTestUIPrint.UI.TableContainerVertical();
            this.SuspendLayout();
            // 
            // tableContainer1
            // 
            resources.ApplyResources(this.tableContainer1, "tableContainer1");
            this.tableContainer1.Data = null;
            this.tableContainer1.Name = "tableContainer1";
            this.Controls.Add(this.tableContainer1);
            // 
            // PrintUITable
            // 
            this.Name = "PrintUITable";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion
    }
}
