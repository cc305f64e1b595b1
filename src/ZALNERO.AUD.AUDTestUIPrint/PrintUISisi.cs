using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using ZALNERO.AUD.AUDData;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.PrintWizard;
using Label = ZenveNo.UI.Label;

namespace ZALNERO.AUD.AUDTestUIPrint
{
    using Point = System.Drawing.Point;
	/// <summary>
	/// A print element showing the SISI table for the first session's test data, which can be
	/// rotated, bordered or text-formatted.
	/// </summary>
	public class PrintUISISI : PrintElementBase, IPrintable
	{
		private const string defaultType = "default";
		private const string formatText = "FormatText";
		private const string printElementName = "SISI";
		private const string rotateText = "Rotate";
		private const string selectTypes = "SelectTypes";
		private const string toggleBorder = "Border";
		private readonly System.Collections.Generic.List<TestDataSet> testDataList;
		private System.ComponentModel.IContainer components;
		private ZALNERO.AUD.AUDTestUIPrint.UI.SISITable sisiTable1;


		/// <summary>
		/// For use with design UI where PrintName may need to be fixed.
		/// </summary>
		/// <param name="currentSessions"></param>
		public PrintUISISI(System.Collections.Generic.IEnumerable<ZenveNo.DatabaseInterface.ISession> currentSessions) :
			this()
		{
			// this() has already set names, types and settings; the child controls and data exist
			// only when this constructor is used.
			InitializeComponent();
			PopulateSessions(currentSessions);
			// The list must exist before PopulateTestData fills it and PopulateTable reads it.
			testDataList = new System.Collections.Generic.List<TestDataSet>();
			PopulateTestData();
			PopulateTable();
		}

		/// <summary>
		/// Default type
		/// </summary>
		public PrintUISISI()
		{
			PrintName = printElementName;
			PrintDisplayName = ZALNERO.AUD.AUDTestUIPrint.Properties.Resources.SISI;
			// The table type defaults to WR; SetData stores the settings.
			ElementSettings.SpeechTableType = TableType.WR;
			SetData();
			// Types controll how the object will print.
			SetPrintTypes = new PageElementTypeCollection(new PageElementType[] {
				new PageElementType(defaultType, Properties.Resources.AUDTable, true),
				new PageElementType(formatText, Properties.Resources.FormatText, false),
				new PageElementType(toggleBorder, Properties.Resources.Border, false),
				new PageElementType(rotateText, Properties.Resources.Rotate, false)
			});
			// The default type is the first in the array.
			base.PrintType = GetPrintTypes[0];
		}

		public new string PrintSettings
		{
			get {
				return base.PrintSettings;
			}
			set {
				// Settings are reloaded through GetData only when the string changes, but data and
				// table are refreshed on every set.
				if (value != base.PrintSettings)
				{
					base.PrintSettings = value;
					GetData();
				}
				PopulateTestData();
				PopulateTable();
			}
		}

		/// <summary>
		/// This hopefully transnlates the <see cref="PrintUISISI" /> object's type to line up with this objects PrintType delegate.
		/// </summary>
		public new PageElementType PrintType
		{
			get {
				return base.PrintType;
			}

			set {
				if (value != null)
				{
					switch (value.Name)
					{
						case selectTypes:
							DisplayTypeSelector();
							break;

						case toggleBorder:
							ElementSettings.Border = !ElementSettings.Border;
							SetData();
							break;

						case formatText:
							DisplayFormatDialog();
							break;

						case rotateText:
							ElementSettings.Rotation = ElementSettings.Rotation + 90;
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

		/// <summary>
		/// Imposed by the <see cref="IPrintable" /> interface.
		/// </summary>
		/// <param name="content"></param>
		/// <param name="controlRef"></param>
		/// <param name="designMode"></param>
		public void Print(Graphics content, IControl controlRef, bool designMode)
		{
			content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
			content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			var rect = Rectangle.Truncate(controlRef.PrintBounds);

            // Here rotation comes first, so the control takes the size of rect as Rotate leaves
            // it.
            ZenveNo.UI.Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

			// Resize windows control to the size of the print bounds
			if (Size != rect.Size)
			{
				Size = rect.Size;
			}

			Print(content, rect);

			if (ElementSettings.Border)
			{
				PrintElementBase.DrawBorder(content, rect);
			}
		}

		private void DisplayTypeSelector()
		{
            // The dialog opens on the current type; the new type is applied only on OK.
            var typeSelector = new AUD.AUDTestUIPrint.UI.SpeechTableType();
			typeSelector.TestType = ElementSettings.SpeechTableType;
			if (typeSelector.ShowDialog() == DialogResult.OK)
			{
				ElementSettings.SpeechTableType = typeSelector.TestType;
				SetData();
			
				PopulateTestData();
				PopulateTable();
			}
			
		}

        private void PopulateTestData()
		{
            // With no sessions the previous data and table stay as they are.
            if (SessionDataList == null)
            {
                return;
            }
			testDataList.Clear();
			// Every entry is cast to Session; any other type throws InvalidCastException.
			foreach (ZALNERO.AUD.AUDData.Session s in SessionDataList)
			{
				testDataList.Add(s.TestDataSet);
			}
		}

        
		private void PopulateTable()
		{
			if (testDataList == null)
			{
				return;
			}

			// Only the first session's data is shown.
			if (testDataList.Count > 0)
			{
				TestDataSet currenttdb = testDataList[0];

				IList<string> strlist = currenttdb.GetSISIDataForPrint();
				var strArray = new string[strlist.Count];
				// An empty list leaves the table's previous values in place.
				if (strArray.Length > 0)
				{
                    strlist.CopyTo(strArray, 0);
				    sisiTable1.Values = strArray;
				}
			}
		}

		/// <summary>
		/// Prints after Rotations and white space are determined.
		/// Is shared by the control and working libs.
		/// </summary>
		/// <param name="content">Where the print job is going</param>
		/// <param name="rect">The display bounds of the object gemetiried in <see cref="Print()" /></param>
		/// <remarks>Private virtual functions are not allowed</remarks>
		protected void Print(Graphics content, Rectangle rect)
		{
			// Only Label controls are drawn; the output comes from their text and colours, not
			// from the screen image.
			foreach (Control c in GetControls(this))
			{
				if (c is Label)
				{
                    var lab = (Label)c;
                    var point = lab.Location;
					// The label position is shifted by this control's Location and then by the
					// print origin.
					point.Offset(Location);
					point.Offset(rect.Location);

                    // Non-white labels get a light grey fill; white labels get an outline grown on
                    // each side by the label's left margin.
                    if (lab.BackColor != Color.White)
					{
                        content.FillRectangle(Brushes.LightGray, new Rectangle(point, lab.Size));
					}
					else
					{
						var border = new Rectangle(point, lab.Size);
						border.Inflate(lab.Margin.Left, lab.Margin.Left);
						content.DrawRectangle(Pens.LightGray, border);
					}

                    // Family and size come from this control's font; the text is bold if either
                    // the label or the control is bold.
                    var f = new Font(Font, lab.Font.Bold || Font.Bold ? Font.Style | FontStyle.Bold : Font.Style);

					ZenveNo.UI.Shapes.DrawText(content,
                                new Rectangle(point, lab.Size),
					            lab.Text,
					            f,
					            lab.TextAlign,
					            lab.ForeColor,
					            HotkeyPrefix.None,
					            true);
				}
			}
		}

		#region IDisposable Members

		/// <summary>
		/// Releases the unmanaged resources used and optionally the managed resources.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUISISI));
			this.sisiTable1 = new ZALNERO.AUD.AUDTestUIPrint.UI.SISITable();
			this.SuspendLayout();
			// 
			// sisiTable1
			// 
			resources.ApplyResources(this.sisiTable1, "sisiTable1");
			this.sisiTable1.Name = "sisiTable1";
			// 
			// PrintUISISI
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.sisiTable1);
			this.Name = "PrintUISISI";
			this.ResumeLayout(false);

		}

		#endregion
	}
}
