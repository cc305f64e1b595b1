/*
 * Renders a dated list of sessions as a print element, one line per session, filtered by a module
 * bit mask held in ElementSettings. Assigning PrintType works as a command: some type names open a
 * dialog or change a setting, then call SetData. Print asks GetText for the text, then draws it
 * line by line so that each line can have its own brush. The setup dialog also caches the chosen
 * font in textFont, which Print prefers over the default font.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Threading;
using System.Linq;
using ZenveNo.PrintWizard.GeneralPrintElements.Data;
using ZenveNo.PrintWizard.GeneralPrintElements.UI;
using ZenveNo.PrintWizard.GeneralPrintElements.Properties;
using ZenveNo.DatabaseInterface;

namespace ZenveNo.PrintWizard.GeneralPrintElements
{
    public class SessionDate : PrintElementBase, IPrintable, IDisposable
    {
		private Font textFont;
        private readonly List<ISession> sessionList = new List<ISession>();

		private const String defaultType = "default";
		private const String enterSetup = "Setup";
		private const String selectModules = "SelectModules";
		private const String printElementName = "SessionDate";

		private const String rotateText = "Rotate";
		private const String toggleBorder = "Border";

		#region Public Methods
        /// <summary>
        /// The setter only dispatches on value.Name and never stores value in base.PrintType, so
        /// the getter keeps returning the earlier type. The default name and unknown names do
        /// nothing. Because the property is declared with new, an assignment made through a
        /// base-class reference skips this dispatch.
        /// </summary>
        public new PageElementType PrintType
        {
            get => base.PrintType;
            set
            {
			    if (value != null)
                    switch (value.Name)
                    {
					    case enterSetup:
						    DisplaySetup();
						    break;
					    case selectModules:
						    DisplayModuleSelector();
						    break;
					    case toggleBorder:
						    ElementSettings.Border = !ElementSettings.Border;
						    SetData();
						    break;
					    case rotateText:
						    // The rotation steps through 0, 90, 180 and 270, then wraps back to 0.
						    ElementSettings.Rotation += 90;
						    if (ElementSettings.Rotation >= 360)
							    ElementSettings.Rotation = 0;
						    SetData();
						    break;
				    }
            }
        }

        public void Print(Graphics content, IControl control, Boolean designMode)
		{
			content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
			var format = new StringFormat(StringFormat.GenericTypographic) { Trimming = StringTrimming.None };
			format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            if (ElementSettings.Wrap == false)
				format.FormatFlags |= StringFormatFlags.NoWrap;
			format.FormatFlags |= StringFormatFlags.NoClip;
			// XOR toggles LineLimit, so the flag is cleared if GenericTypographic set it and set
			// if it did not.
			format.FormatFlags ^= StringFormatFlags.LineLimit;
			// A HorizontalAlignment of 2 centres the text, 1 right-aligns it, and any other value
			// left-aligns it.
			if (ElementSettings.HorizontalAlignment == 2)
				format.Alignment = StringAlignment.Center;
			else
				if (ElementSettings.HorizontalAlignment == 1)
					format.Alignment = StringAlignment.Far;
				else
					format.Alignment = StringAlignment.Near;
			format.LineAlignment = StringAlignment.Near;

			var rect = Rectangle.Truncate(control.PrintBounds);
			// The rectangle is passed by ref, so the rotation call may replace the bounds used for
			// drawing and for the border.
			ZenveNo.UI.Shapes.Rotate(content, ref rect, ElementSettings.Rotation);
			// textFont stays null until the setup dialog is accepted on this instance;
			// ElementSettings.Font is not read here.
			var font = textFont ?? ZenveNo.UI.Fonts.Normal;
            var @str = GetText();
			if (ElementSettings.FitToSize)
			{
				font = ZenveNo.UI.Shapes.ScaleFont(content, 4, 500, rect.Size, @str, font, format);
			}
			// GetText ends every line with "\r\n", so the last element after the split is an empty
			// string.
			var lines = @str.Split(new[] { "\r\n" }, StringSplitOptions.None);
			var lineBreaks = "";
			foreach (var line in lines)
			{
				// getting data from string extended to represent TAB ('\t') instead of real tabbing
				var color = line.StartsWith("\t") ? Brushes.Gray : Brushes.Black;
				// Each line is drawn into the whole rectangle, prefixed with one break per earlier
				// line so that it lands on its own row. For example, the third line is drawn as
				// "\r\n\r\n" plus its text. Grey lines drop their leading tab.
				var shownLine = lineBreaks + (color == Brushes.Gray ? line.Substring(1, line.Length - 1) : line);
				content.DrawString(shownLine, font, color, rect, format);
				lineBreaks += "\r\n";
			}
			if (ElementSettings.Border)
				DrawBorder(content, rect);
		}
		#endregion

		public SessionDate(IEnumerable<ISession> currentSessions)
            : this()
        {
            // The chained constructor has already applied the default settings before the sessions
            // are copied in.
            PopulateSessions(currentSessions);
        }

		public SessionDate()
		{
			PrintName = printElementName;
			ElementSettings.CultureInfo = "";
            ElementSettings.UseCurrentCulture = true;
            ElementSettings.DateTimeFormat = DateTimeFormat.GeneralDateLongTime;
			ElementSettings.FitToSize = true;
            // The mask has its eleven lowest bits set; GetText ANDs each session's module flag
            // against it.
            ElementSettings.Modules = 2047;
			SetData();
			PrintDisplayName = Resources.SessionDate;
			SetPrintTypes = new PageElementTypeCollection(new[] {
							new PageElementType(defaultType, Resources.DisplayText, true),
							new PageElementType(enterSetup, Resources.EnterSetup, false),
							new PageElementType(selectModules, Resources.Modules, false),
							new PageElementType(toggleBorder, Resources.Border, false),
							new PageElementType(rotateText, Resources.Rotate, false)
						});

			// Assigning base.PrintType directly bypasses the command dispatch in this class's
			// setter.
			base.PrintType = GetPrintTypes[0];
		}

        protected void PopulateSessions(IEnumerable<ISession> sessions)
        {
            // A null argument leaves the current list untouched; otherwise the list is replaced,
            // not appended to.
            if (sessions == null) return;
            sessionList.Clear();
            sessionList.AddRange(sessions);
        }

		private String GetText()
		{
			String dateFormat = DateSetup.GetFormat(ElementSettings.DateTimeFormat);

		    var culture = ElementSettings.UseCurrentCulture ? Thread.CurrentThread.CurrentCulture : DateSetup.GetCultureInfo(ElementSettings.CultureInfo);

			String list = "";
            if (sessionList == null) return list;
		    var oldModuleId = default(ModuleId);
            foreach (var session in sessionList)
            {
                try
                {
                    // The module id is mapped to the Modules flag by name. If no flag has that
                    // name, ArgumentException skips the session and oldModuleId keeps its previous
                    // value.
                    if (((Modules)Enum.Parse(typeof(Modules), session.Module.ToString()) & (Modules)ElementSettings.Modules) != 0)
                    {
                        var count = 0;
                        foreach (var test in session.Tests)
                            count++;
                        // A session with no tests is skipped by continue, so it also does not
                        // update oldModuleId. A session filtered out by the mask still updates it.
                        if (count == 0) continue;
                        // A session from the same module as the one before gets a tab prefix,
                        // which Print turns into grey text. For example, AUD, AUD, IMP gives a
                        // black line, a grey line and a black line.
                        if (session.Module == oldModuleId)
                            list += "\t";
                        list += " " + GetModuleName(session.Module) + " " + session.CreateDate.ToString(dateFormat, culture) + "\r\n";
                    }
                    oldModuleId = session.Module;
                }
                catch (ArgumentException)
                {
                }
            }
		    return list;
		}

		private static String GetModuleName(ModuleId id)
		{
		    // The ModuleList resource is read as one name per line, and ids map to fixed line
		    // indexes that do not follow the enum order. With fewer than ten lines, every id
		    // returns an empty name.
		    var modules = Resources.ModuleList.Split(new[] {"\r\n"}, StringSplitOptions.None);
            if (modules.Length < 10)
                return "";
			switch (id)
			{
				case ModuleId.ABRIS:
					return modules[9];
				case ModuleId.AUD:
					return modules[0];
				case ModuleId.DPOAE:
                    return modules[3];
				case ModuleId.HIT:
                    return modules[4];
				case ModuleId.IMP:
                    return modules[1];
				case ModuleId.REM:
                    return modules[5];
				case ModuleId.TEOAE:
                    return modules[2];
				case ModuleId.VF:
                    return modules[8];
				case ModuleId.VNG:
                    return modules[6];
				case ModuleId.VO:
                    return modules[10];
				default:
					return "";
			}
		}

		private void DisplayModuleSelector()
		{
			ModuleSelector selector = new ModuleSelector((Modules)ElementSettings.Modules);
			selector.GroupBoxText = Resources.String_ShowDatesFrom;
			// Cancelling the dialog leaves the mask unchanged.
			if (selector.ShowDialog() == DialogResult.OK)
			{
				ElementSettings.Modules = (Int32)selector.GetModules;
				SetData();
			}
		}

		#region Manage Form Setup

		private void DisplaySetup()
		{
			// The dialog is filled from the current settings; a null serialized font falls back to
			// the default font.
			DateSetup setup = new DateSetup();
			setup.EnableTextWrap = false;
			if (ElementSettings.Font != null)
                setup.TextFont = ZenveNo.UI.Logic.Serializer.ToFont(ElementSettings.Font);
            else
                setup.TextFont = ZenveNo.UI.Fonts.Normal;
			setup.FitToSize = ElementSettings.FitToSize;
			setup.TextWrap = ElementSettings.Wrap;
		    setup.CultureInfo = ElementSettings.CultureInfo;
		    setup.UseCurrentCulture = ElementSettings.UseCurrentCulture;
            setup.Format = ElementSettings.DateTimeFormat;

            // On OK the font is saved in two places: serialized into ElementSettings and cached in
            // textFont for Print. Then SetData is called.
            if (setup.ShowDialog() == DialogResult.OK)
			{
                ElementSettings.Font = ZenveNo.UI.Logic.Serializer.ToString(setup.TextFont);
				ElementSettings.FitToSize = setup.FitToSize;
				ElementSettings.Wrap = setup.TextWrap;
			    ElementSettings.UseCurrentCulture = setup.UseCurrentCulture;

				textFont = setup.TextFont;
                ElementSettings.DateTimeFormat = setup.Format;
                ElementSettings.CultureInfo = setup.CultureInfo;

                SetData();
			}
		}

		#endregion
	}
}
