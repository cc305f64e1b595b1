/*
 * Draws a block of session names filtered by a module bitmask, with rotation, border and
 * fit-to-size options. Sessions are copied into a list when the element is built. GetText turns
 * them into CRLF-separated lines and tab-prefixes a session that follows another of the same
 * module. Print then draws tabbed lines grey and the others black. The menu entries created in the
 * constructor work as commands through the PrintType setter, which changes ElementSettings and
 * calls SetData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using ZenveNo.DatabaseInterface;
using ZenveNo.PrintWizard.GeneralPrintElements;
using ZenveNo.PrintWizard.GeneralPrintElements.Data;
using ZenveNo.PrintWizard.GeneralPrintElements.UI;
using ZenveNo.UI;

namespace ZenveNo.PrintWizard.GeneralPrintElements {
    public class ProtocolName : PrintElementBase, IPrintable, IDisposable {
        /// <summary>
        /// Normally one design area and one print area
        /// should be defined.
        /// This is the name of the one design area
        /// </summary>
        private const string defaultType = "default";
        /// <summary>
        /// These names must match the PageElementType names built in the constructor, because the
        /// PrintType setter switches on value.Name.
        /// </summary>
        private const string selectModules = "SelectModules";

        private const string printElementName = "ProtocolName";

        private const string rotateText = "Rotate";
        private const string toggleBorder = "Border";

        #region Private Fields
        private Font textFont;
        /// <summary>
        /// Holds its own list of session references, so later changes to the source sequence are
        /// not seen.
        /// </summary>
        private readonly List<ISession> sessionList = new List<ISession>();
        #endregion

        #region IPrintableUI Members
        /// <summary>
        /// This hides the base property: the getter returns base.PrintType, but the setter never
        /// stores anything and only runs the chosen entry's action. Null values and other names,
        /// the design entry included, do nothing.
        /// </summary>
        public new PageElementType PrintType {
            get {
                return base.PrintType;
            }
            set {
                if (value != null) {
                    switch (value.Name) {
                        case selectModules:
                            DisplayModuleSelector();
                            break;
                        case toggleBorder:
                            if (this.ElementSettings.Border) {
                                this.ElementSettings.Border = false;
                            }
                            else {
                                this.ElementSettings.Border = true;
                            }
                            this.SetData();
                            break;
                        case rotateText:
                            // Cycles through 0, 90, 180 and 270; for example, 270 + 90 = 360 wraps
                            // back to 0.
                            this.ElementSettings.Rotation += 90;
                            if (this.ElementSettings.Rotation >= 360) {
                                this.ElementSettings.Rotation = 0;
                            }
                            this.SetData();
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Prints either design or print mode
        /// </summary>
        /// <param name="content">Drawing area</param>
        /// <param name="control"> Area on the paper that should be printed</param>
        public void Print(Graphics content, IControl control, bool designMode) {
            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.Trimming = StringTrimming.None;
            //
            // below options affects trailing spaces, but only when on end of lines
            // no sort of space e.g " " or "\t" are detected
            //
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            if (!ElementSettings.Wrap) {
                format.FormatFlags |= StringFormatFlags.NoWrap;
            }
            format.FormatFlags |= StringFormatFlags.NoClip;
            // XOR toggles the flag rather than clearing it; GenericTypographic includes LineLimit,
            // so this removes it and a partly visible last line is still drawn.
            format.FormatFlags ^= StringFormatFlags.LineLimit;

            // The stored int is compared with the Windows Forms values, and anything other than
            // Center or Right falls back to Near.
            if (ElementSettings.HorizontalAlignment == (int)System.Windows.Forms.HorizontalAlignment.Center) {
                format.Alignment = StringAlignment.Center;
            }
            else if (ElementSettings.HorizontalAlignment == (int)System.Windows.Forms.HorizontalAlignment.Right) {
                format.Alignment = StringAlignment.Far;
            }
            else {
                format.Alignment = StringAlignment.Near;
            }
            format.LineAlignment = StringAlignment.Near;

            //
            // The bounds are modified by the given rotation
            //
            Rectangle elementBounds = Rectangle.Truncate(control.PrintBounds);

            // Shapes.Rotate replaces elementBounds by reference, so the scaling and drawing below
            // must run after this call.
            Shapes.Rotate(content, ref elementBounds, this.ElementSettings.Rotation);

            Font tempFont = textFont == null ? Fonts.Normal : textFont;

            string aText = GetText();

            if (ElementSettings.FitToSize) {
                // The font is scaled against the rotated size, the whole text and this same
                // format, so it is sized for the text exactly as it will be drawn.
                tempFont = Shapes.ScaleFont(content, 4.0f, 500f, elementBounds.Size, aText, tempFont, format);
            }
            // GetText ends every line with CRLF, so the last entry is empty and draws nothing
            // visible.
            string[] lines = aText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string line;
            Brush brush;
            string lineBreaks = "";
            foreach (var l in lines) {
                // Every line is drawn into the same rectangle after one CRLF per earlier line, so
                // it lands on its own row with its own brush. For example, with lines A and tab-B,
                // the second draw is CRLF plus B in grey, with the tab removed.
                brush = l.StartsWith("\t") ? Brushes.Gray : Brushes.Black;
                line = lineBreaks + (brush == Brushes.Gray ? l.Substring(1, l.Length - 1) : l);
                //
                // Draw on the graphic area given (could be both design and print)
                //
                content.DrawString(line, tempFont, brush, new RectangleF(elementBounds.X + 5, elementBounds.Y, elementBounds.Width, elementBounds.Height), format);
                lineBreaks += "\r\n";
            }

            if (ElementSettings.Border) {
                DrawBorder(content, elementBounds);
            }
        }

        public ProtocolName(IEnumerable<ISession> currentSessions)
            : this() {
            PopulateSessions(currentSessions);
        }

        public ProtocolName() {

            this.PrintName = printElementName;

            this.ElementSettings.CultureInfo = "";
            this.ElementSettings.UseCurrentCulture = true;
            this.ElementSettings.DateTimeFormat = DateTimeFormat.GeneralDateLongTime;
            this.ElementSettings.FitToSize = true;
            // 2047 is 2^11 - 1, so every flag in the low eleven bits of the mask starts selected.
            this.ElementSettings.Modules = 2047;
            this.SetData();
            this.PrintDisplayName = ZenveNo.PrintWizard.GeneralPrintElements.Properties.Resources.ProtocolName;

            //
            // This sets the design display properties.
            //

            PageElementType design = new PageElementType(defaultType, ZenveNo.PrintWizard.GeneralPrintElements.Properties.Resources.DisplayText, true);
            PageElementType selectMods = new PageElementType(selectModules, ZenveNo.PrintWizard.GeneralPrintElements.Properties.Resources.Modules, false);
            PageElementType border = new PageElementType(toggleBorder, ZenveNo.PrintWizard.GeneralPrintElements.Properties.Resources.Border, false);
            PageElementType rotate = new PageElementType(rotateText, ZenveNo.PrintWizard.GeneralPrintElements.Properties.Resources.Rotate, false);

            this.SetPrintTypes = new PageElementTypeCollection(
                    new PageElementType[] { design, selectMods, border, rotate }
                  );
            // Stored through base.PrintType because this class's setter only runs commands; entry
            // 0 is the design area.
            base.PrintType = this.GetPrintTypes[0];
        }

        /// <summary>
        /// A null argument leaves the list unchanged; otherwise the list's contents are replaced by
        /// the enumerated sessions.
        /// </summary>
        protected void PopulateSessions(IEnumerable<ISession> sessions) {
            if (sessions == null) {
                return;
            }

            sessionList.Clear();
            sessionList.AddRange(sessions);
        }

        private string GetText() {
            string dateFormat = DateSetup.GetFormat(this.ElementSettings.DateTimeFormat);
            CultureInfo cultureInfo;

            if (!this.ElementSettings.UseCurrentCulture) {
                cultureInfo = DateSetup.GetCultureInfo(this.ElementSettings.CultureInfo);
            }
            else {
                cultureInfo = Thread.CurrentThread.CurrentCulture;
            }

            string headerText = "";

            if (sessionList != null) {
                // Updated by sessions that pass the VO and test checks, including those the mask
                // filters out; sessions skipped by continue or by an exception leave it unchanged.
                ModuleId lastModule = 0;
                foreach (ISession s in sessionList) {
                    try {
                        if (s.Module == ModuleId.VO) {           // Quickfix til release. Filtrerer altsÃ¥ alle NIM-tests og protokoller til. Sletter den bare i metoden her.
                            continue;
                        }
                        // Maps the ModuleId to the Modules flag of the same name and tests it
                        // against the mask; a name missing from Modules throws ArgumentException,
                        // which is caught below, so that session is dropped.
                        if (((Modules)Enum.Parse(typeof(Modules), s.Module.ToString()) & (Modules)this.ElementSettings.Modules) != 0) {
                            int tNumber = 0;
                            // The tests are counted only to learn whether any exist; a session
                            // with no tests is skipped.
                            foreach (ITest t in s.Tests)
                                tNumber++;
                            if (tNumber == 0) continue;

                            
                            // For example, sessions AUD A1, AUD A2 and IMP I1 give A1, tab-A2 and
                            // I1, each followed by CRLF.
                            if (s.Module == lastModule) {
                                headerText += "\t";
                            }
                            
                            headerText += s.Name + "\r\n";
                        }
                        lastModule = s.Module;
                    }
                    catch (ArgumentException) {
                    }
                }
            }
            return headerText;
        }

        /// <summary>
        /// Splits the ModuleList resource on CRLF and returns the entry picked for the module, or
        /// empty text when there are fewer than ten entries or the module has no case.
        /// </summary>
        private static string GetModuleName(ModuleId id) {
            string[] strs = ZenveNo.PrintWizard.GeneralPrintElements.Properties.Resources.ModuleList.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            if (strs.Length < 10)
                return "";
            switch (id) {
                case ModuleId.AUD:
                    return strs[0];
                case ModuleId.IMP:
                    return strs[1];
                case ModuleId.TEOAE:
                    return strs[2];
                case ModuleId.DPOAE:
                    return strs[3];
                case ModuleId.HIT:
                    return strs[4];
                case ModuleId.REM:
                    return strs[5];
                case ModuleId.VNG:
                    return strs[6];
                case ModuleId.VF:
                    return strs[8];
                case ModuleId.ABRIS:
                    return strs[9];
                case ModuleId.VO:
                    return strs[10];
                default:
                    return "";
            }
        }

        /// <summary>
        /// VO is hidden, matching GetText's skipping of VO sessions; only OK stores the new mask
        /// and calls SetData, so cancelling changes nothing.
        /// </summary>
        private void DisplayModuleSelector() {
            ModuleSelector selector = new ModuleSelector((Modules)this.ElementSettings.Modules);
            selector.HideModules(new List<Modules> { Modules.VO });

            if (selector.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                this.ElementSettings.Modules = (int)selector.GetModules;
                this.SetData();
            }
        }
    }
}
