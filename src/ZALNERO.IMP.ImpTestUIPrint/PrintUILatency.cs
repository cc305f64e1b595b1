/*
 * Builds a printable reflex latency view. It loads every reflex latency record from the impedance
 * sessions into a list, and builds one sub-graph per matrix data set for the selected ear and
 * 1-based test index. When the index is past the loaded tests, it shows two empty placeholder
 * graphs instead. The sub-graphs are stacked in equal horizontal bands, and on each print they are
 * rebuilt if the ear or index has changed since they were built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZenveNo.XmlTools;
using ZALNERO.IMP.ImpTestUIPrint.Properties;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

namespace ZALNERO.IMP.ImpTestUIPrint {

	/// <summary>
	/// Print element showing the reflex latency graphs
	/// </summary>
	public class PrintUILatency: PrintElementBase, IPrintable {
		const string defaultType="default";
		const string printElementName="Latency";
		const string border="Border";
		const string rotateText="Rotate";
		const string selectEarSide="SelectEarSide";
		const string selectIndex="SelectIndex";

		List<ReflexTestData> testDataList=new List<ReflexTestData>();
		ReflexTestData testData=null;
		List<PrintUILatencySubGraph> subGraphList=new List<PrintUILatencySubGraph>();
		/// <summary>
		/// These record the ear and index that the current sub-graphs were built from, so Print can
		/// tell when the settings have moved on.
		/// </summary>
		EarSide earSide=EarSide.Left;
		int chartTestDataIndex=0;

		/// <summary>
		/// Default constructor
		/// </summary>
		public PrintUILatency()
			: base() {
			PrintName=printElementName;
			PrintDisplayName=Resources.Latency;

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
		public PrintUILatency(IEnumerable<ISession> sessions)
			: this() {
			PopulateSessions(sessions);
			InitializeComponent();
		}

		/// <summary>
		/// The index must be at least 1 when it is within range, because entry 1 maps to list
		/// position 0. Each sub-graph takes the last data line of column 0 in row i. A missing line
		/// is replaced by an empty one tagged with the built ear, and an empty result is re-tagged
		/// with the settings ear. Both the placeholder path and the data path end in ResizeGraph.
		/// </summary>
		void InitializeComponent() {
			subGraphList.Clear();
			earSide=ElementSettings.EarSide;
			chartTestDataIndex=ElementSettings.Index;
			if(chartTestDataIndex>testDataList.Count) {
				var reflexTestDataLine = new ReflexLatencyTestDataLine();
				reflexTestDataLine.earSide = EarSide.Left;
				subGraphList.Add(new PrintUILatencySubGraph(reflexTestDataLine,true,false));

				reflexTestDataLine = new ReflexLatencyTestDataLine();
				reflexTestDataLine.earSide = EarSide.Right;
				reflexTestDataLine.Output=Output.Contra;
				subGraphList.Add(new PrintUILatencySubGraph(reflexTestDataLine,true,false));
			}
			else {
				testData=testDataList[chartTestDataIndex-1];
				var reflexMatrixData=testData.GetReflexMatrixData(ElementSettings.EarSide);
			    var dataSetListList=reflexMatrixData.GetMatrixDataList(ElementSettings.EarSide,true);
				var settings=(ReflexLatencySettings)reflexMatrixData.GetTestSettings();
				
				if(dataSetListList!=null) {
					for(int i=0; i<dataSetListList.Count; i++) {
						ReflexLatencyTestDataLine reflexlatencytestdataline=(ReflexLatencyTestDataLine)reflexMatrixData.GetTestData(i,0).GetLastDataLine();
						if(reflexlatencytestdataline==null) {
							reflexlatencytestdataline=new ReflexLatencyTestDataLine();
							reflexlatencytestdataline.earSide=earSide;
						}
						else if(reflexlatencytestdataline.ResultData!=null&&reflexlatencytestdataline.ResultData.DataList.Count==0) {
							reflexlatencytestdataline.earSide=ElementSettings.EarSide;
						}
						subGraphList.Add(new PrintUILatencySubGraph(reflexlatencytestdataline,settings.DisplayPositive,settings.DisplayAs_0_15));
					}
				}
			}
			ResizeGraph();
		}

		#region IPrintable Members
		new public PageElementType PrintType {
			get {
				return base.PrintType;
			}
			// Border and rotation change state on each assignment, toggling the border or adding
			// 90 degrees with a wrap at 360, and SetData then applies the change. The selector
			// entries only open their dialogs.
			set {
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
							ElementSettings.Border=!ElementSettings.Border;
							SetData();
							break;
						case (rotateText) :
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
			// The call is re-invoked on the thread that owns the control when printing comes from
			// elsewhere.
			if(this.InvokeRequired) {
				Invoke(new PrintDelegate(Print),new object[] { content,controlRef,designMode });
				return;
			}
			content.TextRenderingHint=System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			content.SmoothingMode=SmoothingMode.AntiAlias;

			Rectangle bounds=Rectangle.Truncate(controlRef.PrintBounds);
			// Rotating first lets both the content and the border share the rotated bounds.
			Shapes.Rotate(content,ref bounds,ElementSettings.Rotation);

			if(designMode) {
				PrintForDesignMode(content,bounds);
			}
			else {
				Print(content,bounds);
			}

			// The border is drawn last so that it lies on top of the graphs.
			if(ElementSettings.Border) {
				DrawBorder(content,bounds);
			}
		}

		private void ResizeGraph() {
			Size size=this.Size;
			// Sub-graphs are stacked vertically in equal slices; for example a height of 300 with
			// 3 graphs gives 100 each at tops 0, 100 and 200. An empty list leaves nothing to lay
			// out.
			if(subGraphList.Count==0) {
				return;
			}
			// Integer division discards the remainder; for example a height of 301 with 3 graphs
			// gives 100 each, leaving the last pixel row unused.
			size.Height=this.Height/subGraphList.Count;
			int i=0;
			foreach(var subGraph in subGraphList) {
				subGraph.Size=size;
				subGraph.Top=size.Height*i;
				i++;
			}
		}

		private void Print(Graphics content,Rectangle rect) {
			// The sub-graphs are rebuilt when the selected ear or test has changed since they were
			// built.
			if(earSide!=ElementSettings.EarSide || chartTestDataIndex!=ElementSettings.Index) {
				InitializeComponent();
			}

			// Resizing only when the print rectangle differs avoids recomputing the stacked layout
			// on every print.
			if(rect.Size!=this.Size) {
				this.Size=rect.Size;
				ResizeGraph();
			}

			foreach(var latencySubGraph in subGraphList) {
				latencySubGraph.Draw(content,rect);
			}
		}

		/// <summary>
		/// Design mode draws exactly as a normal print does.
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
						// One document is reused per session; each LoadXml call replaces its
						// previous content.
						var xmlDocument = new XmlDocument();
						foreach(ITest test in session.Tests) {
							var reader = new StreamReader(test.Data);
							// Rewinding before any read lets a stream already read elsewhere be
							// read again from the start.
							test.Data.Position = 0;
							var data = reader.ReadToEnd();
							xmlDocument.LoadXml(data);
							var documentElement = xmlDocument.DocumentElement;
							// Latency records keep their settings under Data/RecordedData, unlike
							// ETF3; only records that have this node are loaded.
							if(XmlHelper.SelectSingleNode(documentElement,@"Data/RecordedData/Settings/TypeSettings/ReflexLatency") != null) {
								Populate(documentElement,TestType.ReflexLatency);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The test type is passed to ReflexTestData before it parses the record.
		/// </summary>
		private void Populate(XmlElement dataElement,TestType type) {
			if(dataElement!=null) {
				ReflexTestData testData=new ReflexTestData(type);
				testData.LoadFromXML(dataElement);
				testDataList.Add(testData);
			}
		}
		#endregion

		#region IDisposable Members

		protected override void Dispose(bool disposing) {
			// The sub-graphs are owned by this element and are disposed here before the base class
			// is disposed.
			for(int i=0;i<subGraphList.Count;i++)
			{
				// Each sub-graph is disposed and its slot cleared before the list is emptied.
				subGraphList[i].Dispose();
				subGraphList[i]=null;
			}
			subGraphList.Clear();

			base.Dispose(disposing);
		}

		#endregion

	}
}
