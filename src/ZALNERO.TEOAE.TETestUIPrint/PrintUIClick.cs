/*
 * Shows one TEOAE test's click waveform as a chart for one ear, as a print element that can be
 * placed, rotated and bordered on a page. The constructors build the command menu and a docked
 * chart, then take the first TEOAE session found. PopulateSessions rebuilds the chart from
 * ElementSettings and that session, and it runs after construction and on every SetData or
 * GetData. The PrintType setter runs menu commands rather than storing a choice. Print moves onto
 * the UI thread, sizes the control, rotates the bounds, and draws the chart and an optional
 * border.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ZenveNo;
using ZenveNo.DatabaseInterface;
using ZenveNo.IaGraph;
using ZenveNo.PrintWizard;
using ZenveNo.UI;

using TeCommonTestUI = ZALNERO.TEOAE.TECommonTestUI;
using ZALNERO.TEOAE.TETestData;

using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.TEOAE.TETestUIPrint
{
	public class PrintUIClick : PrintElementBase, IPrintable
	{
		const string defaultType = "default";
		const string border = "Border";
        const string rotateText = "Rotate";
        const string selectEarSide = "SelectEarSide";
        const string selectIndex = "SelectIndex";
        const int chartPadding = 3;

		/// <summary>
		/// Created once in the constructor, hosted in Controls, disposed in Dispose and redrawn by
		/// PopulateSessions.
		/// </summary>
		readonly TeCommonTestUI.TEChart teChart;
        /// <summary>
        /// Stays null when no TEOAE session is given; PopulateSessions then leaves the chart as
        /// built.
        /// </summary>
        TESession teSession;
		bool disposed;

		public PrintUIClick()
		{
            PrintName = Properties.Resources.String_TEOAE + " " + Properties.Resources.String_TEOAEclick;
            PrintDisplayName = Properties.Resources.String_ClickName;

            SetPrintTypes = new PageElementTypeCollection(
				new PageElementType[]
                {
				    new PageElementType(defaultType, Properties.Resources.String_TEOAE +  " " + Properties.Resources.String_TEOAEclick, true),
				    new PageElementType(selectEarSide, Properties.Resources.String_SelectEarSide, false),
				    new PageElementType(selectIndex, Properties.Resources.String_SelectIndex, false),
				    new PageElementType(border, Properties.Resources.String_ToggleBorder, false),
				    new PageElementType(rotateText, Properties.Resources.String_Rotate, false)
			    });

			// Sets the base property directly, so the default entry is chosen without going
			// through the command-running setter below.
			base.PrintType = GetPrintTypes[0];
			Padding = new Padding(chartPadding);

			TeCommonTestUI.TEChart chart = new TeCommonTestUI.TEChart
				                               {
					                               IsPrint =  true, 
                                                   Dock = DockStyle.Fill,
					                               RenderForPrint = true, 
                                                   EarSide = EarSide.Right,
                                                   Text = Properties.Resources.String_TEOAE + " " + Properties.Resources.String_Right,
					                               Padding =  new Padding(40)
				                               };
			teChart = chart;

			Controls.Add(teChart);
		}
        public PrintUIClick(IEnumerable<ISession> sessions) : this()
        {
            // Only the first session with the TEOAE module is used; later ones are ignored.
            foreach (ISession session in sessions)
            {
                if (session.Module == ModuleId.TEOAE)
                {
                    teSession = new TESession(session);
                    break;
                }
            }

            PopulateSessions();
        }

		protected override void Dispose(bool disposing)
		{
			// The flag is set even when disposing is false, so the chart is disposed at most once.
			if (!disposed)
			{
				if (disposing)
				{
					teChart.Dispose();
				}
			}
			disposed = true;
			// Call base class implementation.
			base.Dispose(disposing);
		}

		/// <summary>
		/// The setter never stores the value: each name runs a command, and the default or unknown
		/// names do nothing.
		/// </summary>
		public new PageElementType PrintType
		{
			get { return base.PrintType; }
			set
			{
				if (value != null)
				{
					switch (value.Name)
					{
						case selectEarSide:
                            DisplayEarSideSelector();
                            break;
						case selectIndex:
							DisplayIndexSelector();
							break;
						case border:
							ElementSettings.Border = !ElementSettings.Border;
							SetData();
							break;
                        case rotateText:
							// Rotation steps through 0, 90, 180 and 270; from 270 it becomes 360
							// and resets to 0.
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

		public void Print(Graphics content, IControl controlRef, bool designMode)
		{
            // When called off the UI thread, the call is replayed on the UI thread and this call
            // returns, so the chart is drawn only once.
            if (InvokeRequired)
            {
                Invoke(new PrintDelegate(Print), new object[] { content, controlRef, designMode });
                return;
            }
            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			content.SmoothingMode = SmoothingMode.AntiAlias;

			Rectangle bounds = Rectangle.Truncate(controlRef.PrintBounds);

			// Matching the control to the print size lets the docked chart lay out at the size it
			// is drawn.
			if (Size != bounds.Size) Size = bounds.Size;

			// bounds is passed by ref, so the rectangle it holds afterwards is the one the chart
			// and border are drawn into.
			Shapes.Rotate(content, ref bounds, ElementSettings.Rotation);

			if (designMode) PrintForDesignMode(content, bounds);
			else Print(content, bounds);

			if (ElementSettings.Border) DrawBorder(content, bounds);
		}

		void Print(Graphics content, Rectangle rect)
		{
            // The chart's own offset is added to the target: a chart at (7, 7) printed into a
            // rectangle at (100, 200) draws at (107, 207).
            Point location = teChart.Location;
            location.Offset(rect.Location);
            teChart.RenderForPrint(content, new Rectangle(location, rect.Size));
		}

		void PrintForDesignMode(Graphics content, Rectangle rect)
		{
			Print(content, rect);
		}

		protected override void SetData()
		{
			base.SetData();
            PopulateSessions();
		}

		protected override void GetData()
		{
			base.GetData();
            PopulateSessions();
		}

		private void PopulateSessions()
		{
            if (teSession == null) return;
            // Index counts from 1, so with 3 tests any index above 3 leaves the chart unchanged.
            if (ElementSettings.Index > teSession.Tests.Count) return;

            if (teChart != null)
            {
                // Clearing first keeps repeated SetData or GetData calls from stacking curves and
                // labels.
                teChart.ClearAll();
                teChart.CoordinateSystem.XAxis.ClearLabels();
                teChart.ChartType = TeCommonTestUI.TEChartType.ProbeClick;

                teChart.Text = Properties.Resources.String_TEOAE + " " + ElementSettings.EarSide;
                teChart.Name = Properties.Resources.String_TEOAEChartClick + " " + ElementSettings.EarSide;
                teChart.TitleText = Properties.Resources.String_ClickName + " " + GetEarsideString(ElementSettings.EarSide);
                teChart.CustomMargin = new Padding(40, 30, 30, 30);
                teChart.EarSide = ElementSettings.EarSide;
                teChart.Location = new Point(7, 7);
                teChart.TitleTextFont = new Font("Tahoma", 14.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

                teChart.ZoomAble = false;

                teChart.CoordinateSystem.YAxis.Max = 1;
                teChart.CoordinateSystem.YAxis.Min = -1;
                teChart.CoordinateSystem.YAxis.ClearLabels();
                teChart.CoordinateSystem.YAxis.ClearGridLines();
                teChart.CoordinateSystem.YAxis.SetAutoGrid(teChart.CoordinateSystem.YAxis.Min, teChart.CoordinateSystem.YAxis.Max, 4, LineStyle.None);
                teChart.CoordinateSystem.YAxis.AddLabels(2);

                teChart.ShowCoordinateSystems = true;

                LineCurve curve = teChart.NewCurve<LineCurve>();
                curve.CoordinateSystem = teChart.CoordinateSystem;
                curve.Color = Color.Gray;
                teChart.AddCurve(curve);

                // Turns the 1-based Index into a list position: Index 1 reads Tests[0].
                TETest test = teSession.Tests[ElementSettings.Index - 1];

                // Right ear shows the right spike data; any other side shows the left.
                curve.DataList = (teChart.EarSide == EarSide.Right) ? test.RightSpikeData : test.LeftSpikeData;

                teChart.UpdateUi();
            }
		}
        private string GetEarsideString(EarSide side)
        {
            if (side == EarSide.Right) return Properties.Resources.String_Right;
            if (side == EarSide.Left) return Properties.Resources.String_Left;
            // Sides other than Right and Left add nothing after the title's name text.
            return "";
        }

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.Name = "PrintUIClick";
			this.ResumeLayout(false);
		}
	}
}
