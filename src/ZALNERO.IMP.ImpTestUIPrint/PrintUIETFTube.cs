/*
 * Loads ETF3 test results from IMP-module sessions and prints one ear's result curve as a line
 * chart. The session constructor parses each test's XML and keeps only tests that carry Etf3 type
 * settings. It then builds the chart from the ear side and 1-based index held in ElementSettings.
 * Print rotates the target bounds and rebuilds the chart when the ear side or index has changed
 * since the last build. It then renders the chart and optionally draws a border, while setting
 * PrintType performs the chosen action.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZenveNo.XmlTools;
using ZALNERO.IMP.ImpTestUIPrint.Properties;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

namespace ZALNERO.IMP.ImpTestUIPrint {
	/// <summary>
	/// Print element showing the
	/// ETF tube graph
	/// </summary>
	public class PrintUIETFTube: PrintElementBase, IPrintable {
		const string border="Border";
		const string defaultType="default";
		const string printElementName="ETFTube";
		const string rotateText="Rotate";
		const string selectEarSide="SelectEarSide";
		const string selectIndex="SelectIndex";


		Chart chart=null;
		CoordinateSystem coordinateSystem=null;
		LineCurve lineCurve=null;
		List<TestData> testDataList=new List<TestData>();
		TestData testData=null;
		TestDataLine testDataLine=null;
		int timeDuration=0;
		int chartTestDataIndex=0;
		EarSide chartEarSide=EarSide.Left;



		/// <summary>
		/// Default Constructor required by the DataFileLoader 
		/// </summary>
		public PrintUIETFTube()
			: base() {
			PrintName=printElementName;
			PrintDisplayName=Resources.ETFTube;

			// The first entry is the default type, which becomes the initial PrintType.
			SetPrintTypes=new PageElementTypeCollection(new PageElementType[] {
				new PageElementType(defaultType,Resources.Reflex,true),
				new PageElementType(selectEarSide,Resources.SelectEarSide,false),
				new PageElementType(selectIndex,Resources.SelectIndex,false),
				new PageElementType(border,Resources.ToggleBorder,false),
				new PageElementType(rotateText,Resources.Rotate,false),
			});
			base.PrintType=GetPrintTypes[0];
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sessions">List of Sessions to populate test data from.</param>
		public PrintUIETFTube(IEnumerable<ISession> sessions)
			: this() {
			// Sessions must be loaded before InitializeComponent, because InitializeChart indexes
			// into testDataList.
			PopulateSessions(sessions);
			InitializeComponent();
		}

		void InitializeComponent() {
			this.chart=new Chart();
			this.chart.Dock=DockStyle.Fill;
			this.Controls.Add(this.chart);

			InitializeChart();

			this.ResumeLayout(false);
		}

		void InitializeChart() {
			chartEarSide=ElementSettings.EarSide;
			chartTestDataIndex=ElementSettings.Index;
			// The index is treated as 1-based: with 3 stored tests, index 4 lands here and
			// produces an empty curve on a 15-second axis.
			if(chartTestDataIndex>testDataList.Count) {
				testDataLine=new TestDataLine();
				timeDuration = 15;
			}
			else {
				// Index 1 selects the first stored test.
				testData=testDataList[chartTestDataIndex-1];
				testDataLine=testData.GetTestDataLineEarSide(ElementSettings.EarSide);
				// The cast relies on Populate having stored only tests with Etf3 settings.
				var settings = (ETF3Settings)testData.GetTestSettings();
				timeDuration = settings.TestDuration;
			}
			
			
			// Paired with the ResumeLayout call at the end of this method.
			SuspendLayout();
			chart.ClearAll();
			chart.BackColor=Color.Transparent;
			chart.ShowCoordinateSystems=true;
			chart.TabIndex=0;

			// TITLE
			if(ElementSettings.EarSide==EarSide.Right) {
				chart.TitleText=Resources.ETFTube+" "+Resources.Right;
			}
			else {
				chart.TitleText=Resources.ETFTube+" "+Resources.Left;
			}

			// COORDINATE SYSTEM
			coordinateSystem=chart.NewCoordinateSystem();

			Axis xAxis=coordinateSystem.XAxis;
			xAxis.Min=0;
			xAxis.Max=timeDuration;
			xAxis.SetUnits(Resources.Sec,1);
			xAxis.Logarithmic=false;
			xAxis.LabelFormat="0";
			xAxis.OrderIndex=-1;
			xAxis.AxisPlacement=Placement.Floating;
			xAxis.FloatingAxisLocation=0d;
			// The x axis gets about five labelled steps. A duration of 15 gives step 3 and 5
			// labels from 3 to 15, while a duration of 4 gives step 0, which is raised to 1 to
			// avoid dividing by zero and yields 4 labels.
			int step = timeDuration/5;
			if(step == 0) {
				step = 1;
			}
			xAxis.AddLabels(step, timeDuration, timeDuration/step);
			xAxis.SetAutoGrid(step, timeDuration, timeDuration/step);

			Axis yAxis=coordinateSystem.YAxis;
			// The axis spans ±0.25 ml, while labels and grid cover ±0.2 in 4 steps of 0.1.
			yAxis.Min=-0.25D;
			yAxis.Max=0.25D;
			yAxis.SetUnits(Resources.Ml,1);
			yAxis.Logarithmic=false;
			yAxis.LabelFormat="0.0";
			yAxis.AxisPlacement=Placement.Floating;
			yAxis.FloatingAxisLocation=0d;
			yAxis.AddLabels(-0.2D,0.2D,4);
			yAxis.SetAutoGrid(-0.2D,0.2D,4);

			// LINE CURVE
			lineCurve=chart.NewCurve<LineCurve>();
			lineCurve.CoordinateSystem=coordinateSystem;
			lineCurve.DataList=testDataLine.ResultData.DataList;

			// The right ear is drawn red and the left ear blue.
			if(ElementSettings.EarSide==EarSide.Right) {
				lineCurve.Color=Color.Red;
			}
			else {
				lineCurve.Color=Color.Blue;
			}

			chart.AddCurve(lineCurve);

			this.ResumeLayout(false);
		}

		#region IPrintable Members
		new public PageElementType PrintType {
			get {
				return base.PrintType;
			}
			set {
				// A null value is ignored, and the default type does nothing.
				if(value!=null) {
					switch(value.Name) {
						case defaultType :
							break;
						case (selectEarSide) :
							DisplayEarSideSelector();
							break;
						case (selectIndex) :
							DisplayIndexSelector();
							break;
						case (border) :
							// Toggles are stored in ElementSettings, and SetData follows each
							// change.
							ElementSettings.Border=!ElementSettings.Border;
							SetData();
							break;
						case (rotateText) :
							// Rotation cycles 0, 90, 180, 270 and then wraps from 360 back to 0.
							ElementSettings.Rotation+=90;
							if(ElementSettings.Rotation>=360) {
								ElementSettings.Rotation=0;
							}
							SetData();
							break;
					}
				}
			}
		}

		new public void Print(Graphics content,IControl controlRef,bool designMode) {
			// Drawing is marshalled to the control's UI thread before touching the chart.
			if(this.InvokeRequired) {
				Invoke(new PrintDelegate(Print),new object[] { content,controlRef,designMode });
				return;
			}
			content.TextRenderingHint=System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			content.SmoothingMode=SmoothingMode.AntiAlias;

			Rectangle bounds=Rectangle.Truncate(controlRef.PrintBounds);
			// Bounds are passed by ref so they can be adjusted for the rotated Graphics.
			Shapes.Rotate(content,ref bounds,ElementSettings.Rotation);

			if(designMode) {
				PrintForDesignMode(content,bounds);
			}
			else {
				Print(content,bounds);
			}

			if(ElementSettings.Border) {
				DrawBorder(content,bounds);
			}
		}

		private void Print(Graphics content,Rectangle rect) {
			this.Size=new Size(rect.Width,rect.Height);

			// The chart keeps its current size and is placed at the bounds' origin.
			Rectangle chartRect=new Rectangle(rect.Location,chart.Size);

			// Rebuilding happens only when the settings differ from the values captured at the
			// last InitializeChart.
			if(chartEarSide!=ElementSettings.EarSide || chartTestDataIndex!=ElementSettings.Index) {
				this.InitializeChart();
			}
			chart.RenderForPrint(content,chartRect);
		}

		/// <summary>
		/// Design mode renders the same chart as a real print.
		/// </summary>
		private void PrintForDesignMode(Graphics content,Rectangle rect) {
			this.Print(content,rect);
		}
		#endregion

		#region Data Members
		private void PopulateSessions(IEnumerable<ISession> Isessions) {
			if(Isessions!=null) {
				foreach(ISession session in Isessions) {
					if(session.Module == ModuleId.IMP) {
						var xmlDocument = new XmlDocument();
						foreach(ITest test in session.Tests) {
							// The stream is rewound before reading, so each test's XML is read
							// from its start.
							var reader = new StreamReader(test.Data);
							test.Data.Position = 0;
							var data = reader.ReadToEnd();
							// One XmlDocument is reused, and LoadXml replaces its content for each
							// test.
							xmlDocument.LoadXml(data);
							var documentElement = xmlDocument.DocumentElement;
							// Only tests containing an Etf3 settings node are added to the list.
							if(XmlHelper.SelectSingleNode(documentElement,"Settings/TypeSettings/Etf3") != null) {
								Populate(documentElement);
							}
						}
					}
				}
			}
		}

		private void Populate(XmlElement dataElement) {
			if(dataElement!=null) {
				// ETF3
				TestData etf3TestData=new TestData();
				etf3TestData.LoadFromXML(dataElement);
				testDataList.Add(etf3TestData);
			}
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// The chart is disposed and cleared before base disposal, so a repeated call skips it.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(this.chart!=null) {
				this.chart.Dispose(); this.chart=null;
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
