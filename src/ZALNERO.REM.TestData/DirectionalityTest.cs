/*
 * Stores a directionality measurement as two curves, one for a front speaker and one for a back
 * speaker, each with its own label position and list of points, and converts them to and from XML.
 * SaveData writes a MeasurementDataFront and a MeasurementDataBack element that carry the same
 * inherited curve settings. Through SaveCalculatedData it also hangs the inherited difference
 * curve under the back element. The public LoadData hands each of those elements, front first, to
 * the private LoadData. That method reads the settings, picks the target list by the XYDataOrigin
 * text and appends the points; for the back element it also passes each Calculated child to
 * LoadCalculatedData.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

using ZenveNo.XmlTools;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.REM.SettingsData;
using REMCommon;

namespace ZALNERO.REM.TestData
{
	/// <seealso cref="TestData"/>
	public class DirectionalityTest : TestData
	{
		#region FIELDS
		/// <summary>
		/// Label positions for the two curves; LoadData sets their X and Y only when the matching
		/// LabelCoordinates child exists, so otherwise they keep their current values.
		/// </summary>
		protected XYPoint labelCoordinatesFront;
		protected XYPoint labelCoordinatesBack;

		/// <summary>
		/// Both lists start empty and this class only appends to them in LoadData, never clearing
		/// them, so loading into an object that already holds points adds to those points.
		/// </summary>
		protected IList<XYPoint> listMeasurementDataFront = new List<XYPoint>();
		protected IList<XYPoint> listMeasurementDataBack = new List<XYPoint>();

		#endregion

		/// <summary>
		/// Constructor for Directionality test.
		/// </summary>
		/// <param name="setup">The test setup.</param>
		/// <param name="side">The ear side.</param>
		/// <param name="kInputLevel">The input level.</param>
		/// <param name="readOnly">Whether the test data is read only.</param>
		public DirectionalityTest( TestSetup setup, EarSide side, int kInputLevel, bool readOnly ) : base( setup, side, kInputLevel, readOnly ) {}

		#region PROPERTIES

		/// <value>A Get/Set property for the label coordinates of the front speaker curve.</value>
		public XYPoint LabelCoordinatesFrontSpeaker
		{
			get { return labelCoordinatesFront; }
			set { labelCoordinatesFront = value; }
		}
		

		/// <value>A Get/Set property for the label coordinates of the back speaker curve.</value>
		public XYPoint LabelCoordinatesBackSpeaker
		{
			get { return labelCoordinatesBack; }
			set { labelCoordinatesBack = value; }
		}
		
		/// <value>A Get/Set property for Measurement data (x and y axis) for the front speaker.</value>
		public IList<XYPoint> MeasurementDataFront
		{
			get { return listMeasurementDataFront; }
			// Setting this property swaps the list object itself, so a later LoadData appends
			// front points to whatever list was assigned here.
			set { listMeasurementDataFront = value; }
		}
		/// <value>A Get/Set property for Measurement data (x and y axis) for the back speaker.</value>
		public IList<XYPoint> MeasurementDataBack
		{
			get { return listMeasurementDataBack; }
			set { listMeasurementDataBack = value; }
		}
		#endregion

		#region CONVERTERS

		///<inheritdoc/>
		public override MeasurementGroup TestGroup()
		{
			return MeasurementGroup.Directionality;
		}

		#region SAVE
		/// <inheritdoc/>
		public override XmlElement SaveData(XmlElement root)
		{
			XmlElement EleMeasuredData;
			XmlElement LabelCoord;
			XmlElement EleXYData;

			// The front and back elements repeat the same inherited settings because this class
			// keeps one InputLevel, CurveColor, EarSide and so on for both curves; only
			// XYDataOrigin, the label coordinates and the points differ between them.
			EleMeasuredData = XmlHelper.AddElement(root, "MeasurementDataFront");
			XmlHelper.AddElement(EleMeasuredData, "XYDataOrigin", "MeasurementDataFront");
			XmlHelper.AddElement(EleMeasuredData, "InputLevel", InputLevel.ToString());
			XmlHelper.AddElement(EleMeasuredData, "CurveColor", CurveColor.ToString());
			XmlHelper.AddElement(EleMeasuredData, "StimulusType", StimulusType.ToString());
			XmlHelper.AddElement(EleMeasuredData, "EarSide", EarSide.ToString());
			// Booleans are written lower-case, such as "true"; Boolean.Parse in LoadData accepts
			// that form because it ignores case.
			XmlHelper.AddElement(EleMeasuredData, "UsingCoupler", UsingCoupler.ToString().ToLower());
			XmlHelper.AddElement(EleMeasuredData, "CouplerType", CouplerType.ToString());
			XmlHelper.AddElement(EleMeasuredData, "CurveComment", CurveComment);
			XmlHelper.AddElement(EleMeasuredData, "RecordedMethod", CurveRecordedMethod.ToString());
			XmlHelper.AddElement(EleMeasuredData, "FFTStep", System.Xml.XmlConvert.ToString(FFTStep));
			XmlHelper.AddElement(EleMeasuredData, "FFTCorrectionLevel", System.Xml.XmlConvert.ToString(FFTCorrectionLevel));
			XmlHelper.AddElement(EleMeasuredData, "HideCurve", HideCurve.ToString().ToLower());

			LabelCoord = XmlHelper.AddElement(EleMeasuredData, "LabelCoordinates");
			XmlHelper.AddElement(LabelCoord, "X", System.Xml.XmlConvert.ToString(LabelCoordinatesFrontSpeaker.X));
			XmlHelper.AddElement(LabelCoord, "Y", System.Xml.XmlConvert.ToString(LabelCoordinatesFrontSpeaker.Y));

			// One XYData element per point, in list order; for example, points (100, 3) and (200,
			// 5) give two XYData children, and an empty list writes none.
			foreach (XYPoint item in MeasurementDataFront)
			{
				EleXYData = XmlHelper.AddElement(EleMeasuredData, "XYData");
				XmlHelper.AddElement(EleXYData, "X", System.Xml.XmlConvert.ToString(item.X));
				XmlHelper.AddElement(EleXYData, "Y", System.Xml.XmlConvert.ToString(item.Y));
			}

			XmlElement EleMeasuredDataBack = XmlHelper.AddElement(root, "MeasurementDataBack");
			XmlHelper.AddElement(EleMeasuredDataBack, "XYDataOrigin", "MeasurementDataBack");
			XmlHelper.AddElement(EleMeasuredDataBack, "InputLevel", InputLevel.ToString());
			XmlHelper.AddElement(EleMeasuredDataBack, "CurveColor", CurveColor.ToString());
			XmlHelper.AddElement(EleMeasuredDataBack, "StimulusType", StimulusType.ToString());
			XmlHelper.AddElement(EleMeasuredDataBack, "EarSide", EarSide.ToString());
			XmlHelper.AddElement(EleMeasuredDataBack, "UsingCoupler", UsingCoupler.ToString().ToLower());
			XmlHelper.AddElement(EleMeasuredDataBack, "CouplerType", CouplerType.ToString());
			XmlHelper.AddElement(EleMeasuredDataBack, "CurveComment", CurveComment);
			XmlHelper.AddElement(EleMeasuredDataBack, "RecordedMethod", CurveRecordedMethod.ToString());
			XmlHelper.AddElement(EleMeasuredDataBack, "FFTStep", System.Xml.XmlConvert.ToString(FFTStep));
			XmlHelper.AddElement(EleMeasuredDataBack, "FFTCorrectionLevel", System.Xml.XmlConvert.ToString(FFTCorrectionLevel));
			XmlHelper.AddElement(EleMeasuredDataBack, "HideCurve", HideCurve.ToString().ToLower());

			LabelCoord = XmlHelper.AddElement(EleMeasuredDataBack, "LabelCoordinates");
			XmlHelper.AddElement(LabelCoord, "X", System.Xml.XmlConvert.ToString(LabelCoordinatesBackSpeaker.X));
			XmlHelper.AddElement(LabelCoord, "Y", System.Xml.XmlConvert.ToString(LabelCoordinatesBackSpeaker.Y));

			foreach (XYPoint item in MeasurementDataBack)
			{
				EleXYData = XmlHelper.AddElement(EleMeasuredDataBack, "XYData");
				XmlHelper.AddElement(EleXYData, "X", System.Xml.XmlConvert.ToString(item.X));
				XmlHelper.AddElement(EleXYData, "Y", System.Xml.XmlConvert.ToString(item.Y));
			}
			// Only the back element carries the Calculated child, and LoadData reads Calculated
			// data only while handling the back origin, so calling this for the front element
			// instead would leave the data unread.
			SaveCalculatedData(EleMeasuredDataBack);

			return root;
		}

		public XmlElement SaveCalculatedData(XmlElement measuredDataElement)
		{
			// Calculated values are formatted with the en-us culture rather than XmlConvert, and
			// LoadCalculatedData parses with the same culture, so both sides must change together.
			CultureInfo enUs = new CultureInfo("en-us");

			XmlElement CalcElement = XmlHelper.AddElement(measuredDataElement, "Calculated");
			// "Difference" is the only non-empty origin LoadCalculatedData accepts; any other text
			// makes it throw NotSupportedException.
			XmlHelper.AddElement(CalcElement, "DataOrigin", "Difference");

			XmlElement LabelCoordElem = XmlHelper.AddElement(CalcElement, "LabelCoordinates");
			XmlHelper.AddElement(LabelCoordElem, "X", LabelCoordinates.X.ToString(enUs));
			XmlHelper.AddElement(LabelCoordElem, "Y", LabelCoordinates.Y.ToString(enUs));

			// MeasurementData and LabelCoordinates here are the inherited single curve, not the
			// front or back lists of this class.
			foreach (XYPoint item in MeasurementData)
			{
				XmlElement xyDataElem = XmlHelper.AddElement(CalcElement, "XYData");
				XmlHelper.AddElement(xyDataElem, "X", item.X.ToString(enUs));
				XmlHelper.AddElement(xyDataElem, "Y", item.Y.ToString(enUs));
			}
			// Returns the element it was given, not the new Calculated child.
			return measuredDataElement;

		}
		#endregion

		private void LoadData(XmlElement measuredDataElement)
		{
			// The origin text decides which list receives the points below; it must be
			// MeasurementDataFront or MeasurementDataBack, as written by SaveData.
			string origin = XmlHelper.SelectSingleNode(measuredDataElement, "XYDataOrigin").InnerText;
			// CurveColor and HideCurve are read only if present, and StimulusType falls back to
			// its current value. The other settings are read unconditionally, so a missing one
			// ends the load with a NullReferenceException on InnerText.
			if (XmlHelper.SelectSingleNode(measuredDataElement,"CurveColor") != null)
				CurveColor = Int32.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "CurveColor").InnerText);
			EarSide side = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(measuredDataElement, "EarSide").InnerText);
			int level = Int32.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "InputLevel").InnerText);
			// These settings are shared by both curves, so when the back element is loaded after
			// the front one, its values replace those just read from the front.
			InputLevel = level;
			EarSide = side;
			UsingCoupler = Boolean.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "UsingCoupler").InnerText);
			string sCoupler = XmlHelper.SelectSingleNode(measuredDataElement, "CouplerType").InnerText;
			couplerType = (CouplerType)Enum.Parse(typeof(CouplerType), sCoupler);
			CurveComment = XmlHelper.SelectSingleNode(measuredDataElement, "CurveComment").InnerText;
			CurveRecordedMethod = (RecordedMethod)Enum.Parse(typeof(RecordedMethod), XmlHelper.SelectSingleNode(measuredDataElement, "RecordedMethod").InnerText);
			string stimStr = XmlHelper.ReadValue(measuredDataElement, "StimulusType", stimulusType.ToString());
			stimulusType = (StimulusType)Enum.Parse(typeof(StimulusType), stimStr);
			FFTStep = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "FFTStep").InnerText);
			fftCorrectionLevel = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "FFTCorrectionLevel").InnerText);
			if (XmlHelper.SelectSingleNode(measuredDataElement, "HideCurve") != null)
				HideCurve = Boolean.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "HideCurve").InnerText);
			XmlNodeList nodesXYData = XmlHelper.SelectNodes(measuredDataElement, "XYData");

			IList<XYPoint> listMeasurementData = null;
			switch (origin)
			{
				case "MeasurementDataFront":
					if (XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/X") != null)
						labelCoordinatesFront.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/X").InnerText);
					if (XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/Y") != null)
						labelCoordinatesFront.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/Y").InnerText);
					listMeasurementData = listMeasurementDataFront;
					break;
				case "MeasurementDataBack":
					if (XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/X") != null)
						labelCoordinatesBack.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/X").InnerText);
					if (XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/Y") != null)
						labelCoordinatesBack.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/Y").InnerText);
					listMeasurementData = listMeasurementDataBack;

					// Calculated children are loaded before this element's own XYData points, and
					// their points go to the inherited list rather than to
					// listMeasurementDataBack.
					XmlNodeList CalcNodes = XmlHelper.SelectNodes(measuredDataElement, "Calculated");
					foreach (XmlNode item in CalcNodes)
					{
						LoadCalculatedData((XmlElement)item);
					}

					break;
				default:
					break;
			}

			// Points are appended to the chosen list; for example, two points already held plus
			// three XYData children read here leave five.
			foreach (XmlElement item in nodesXYData)
			{
				XYPoint point = new XYPoint();
				point.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(item, "X").InnerText);
				point.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(item, "Y").InnerText);
				listMeasurementData.Add(point);
			}
		}

		/// <inheritdoc/>
		public override void LoadData(XmlElement measuredDataElement, RecordingMethod recordingMethod)
		{
			XmlElement measuredDataElementFront = XmlHelper.SelectSingleNode(measuredDataElement, "MeasurementDataFront") as XmlElement;
			// Front is loaded before back; that order decides which element's shared settings
			// remain afterwards.
			LoadData(measuredDataElementFront);

			XmlElement measuredDataElementBack = XmlHelper.SelectSingleNode(measuredDataElement, "MeasurementDataBack") as XmlElement;
			LoadData(measuredDataElementBack);	
		}

		private void LoadCalculatedData(XmlElement calculatedDataElement)
		{
			CultureInfo enUs = new CultureInfo("en-us");
			// An empty DataOrigin means no calculated points and returns before any XYData is
			// read; this method reads only DataOrigin and the points, not the LabelCoordinates
			// that SaveCalculatedData writes.
			string DataOrigin = XmlHelper.SelectSingleNode(calculatedDataElement, "DataOrigin").InnerText;

			XmlNodeList xyPonitNodes = XmlHelper.SelectNodes(calculatedDataElement, "XYData");
			IList<XYPoint> listPoints = this.listMeasurementData;
			switch (DataOrigin)
			{
				case "Difference":
					listPoints = this.listMeasurementData;
					break;
				case "":
					return;
				default:
					throw new NotSupportedException("The data is not suported. Calculated data origin: " + DataOrigin);
			}

			foreach (XmlElement xyPonit in xyPonitNodes)
			{
				XYPoint pointtoAdd = new XYPoint();
				// Parsed with en-us to match SaveCalculatedData; each point is appended after any
				// points already in the inherited list.
				pointtoAdd.X = Double.Parse(XmlHelper.SelectSingleNode(xyPonit, "X").InnerText, enUs);
				pointtoAdd.Y = Double.Parse(XmlHelper.SelectSingleNode(xyPonit, "Y").InnerText, enUs);
				listPoints.Add(pointtoAdd);
			}
		}

		#endregion
	}
}
