/*
 * Supplies DPOAE calibration limits and frequency lists from an XML standards document. The
 * document is read from Standards.xml in the working directory when that file exists, and
 * otherwise from an embedded resource. The constructor indexes frequencies once, by transducer,
 * output transducer and signal type. The other queries reread the retained Oae standard element on
 * each call, finding the matching NonLinear transducer through GetTransducerElement before reading
 * its CalibrationData entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ZenveNo.GeneralHardware.OAE;
using ZenveNo.GeneralHardware.OAE.Calibration;
using ZALNERO.Titan.Common.TitanHardware.Properties;
using ZenveNo.XmlTools;

namespace ZALNERO.Titan.Common.TitanHardware.Oae
{
	internal class DpoaeStandard : IDpoaeStandard
	{
		#region Static Methods

		/// <summary>
		/// Builds a CalibrationInfo from child elements, with each missing value falling back to
		/// the one before it. With only MaxSPL 90, CalibrationMax becomes 90 and the default level
		/// 95; with nothing present, all three are NaN.
		/// </summary>
		private static CalibrationInfo ParseCalibrationInfo(XmlElement element, SignalType signalType, int frequency)
		{
			double maxSpl = element.ReadValue("MaxSPL", double.NaN);
			double calibrationMax = element.ReadValue("CalibrationMax", maxSpl);
			double defaultCalibrationLevel = element.ReadValue("DefaultCalibrationLevelSPL", calibrationMax + 5);
			var info = new CalibrationInfo(signalType, frequency, maxSpl, calibrationMax, defaultCalibrationLevel);
			return info;
		}

		#endregion Static Methods

		#region Constructors

		public DpoaeStandard()
		{
			this.frequencyList = new Dictionary<TransducerType, Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>>>();
			// A file on disk takes precedence over the embedded copy.
			if (File.Exists("Standards.xml"))
				this.standardDocument.Load("Standards.xml");
			else
				this.standardDocument.LoadXml(Resources.Standards);

			this.standardElement = XmlHelper.SelectSingleNode(this.standardDocument.DocumentElement, "Standards/Standard[@Type='Oae']");
			foreach (XmlElement transducerElement in XmlHelper.SelectNodes(this.standardElement, "Transducer"))
			{
				var list = new Dictionary<SignalType, List<int>>();
				// Every signal type starts with an empty list, so GetFrequencies returns an empty
				// list for a type with no data instead of failing.
				foreach (var value in Enum.GetValues(typeof(SignalType)))
					list.Add((SignalType)value, new List<int>());

				// Elements whose Name is not a known transducer type are skipped entirely.
				var transducerType = transducerElement.ReadValue("@Name", TransducerType.Unknown);
				if (transducerType == TransducerType.Unknown)
					continue;

				foreach (XmlElement calibrationDataElement in XmlHelper.SelectNodes(transducerElement, "CalibrationData"))
				{
					var frequency = calibrationDataElement.ReadValue("@Frequency", 0);
					var signalType = calibrationDataElement.ReadValue("@SignalType", SignalType.None);
					// Frequencies are appended in document order and duplicates are kept. Entries
					// without a SignalType collect under None, which is removed after the loop.
					list[signalType].Add(frequency);
				}
				list.Remove(SignalType.None);

				Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>> dictionary;
				// Transducer elements that share a name add to the same inner dictionary, so
				// listing one output transducer twice under that name makes Add throw.
				if (this.frequencyList.ContainsKey(transducerType))
					dictionary = this.frequencyList[transducerType];
				else
				{
					dictionary = new Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>>();
					this.frequencyList.Add(transducerType, dictionary);
				}
				var outputTransducers = XmlHelper.SelectNodes(transducerElement, "CompatibleOutputTransducer/OutputTransducer");
				// All output transducers of one element receive the same list instance.
				foreach (XmlElement outputTransducerElement in outputTransducers)
					dictionary.Add(outputTransducerElement.ReadValue("", OutputTransducer.None), list);
			}
		}

		#endregion Constructors

		#region Public Properties

		#region IDpoaeStandard Members

		/// <summary>
		/// Starts from the transducer's DefaultCalibrationLevelSPL attribute, or 85 when that
		/// attribute is absent or no transducer matches. It then lowers the level in steps of 5
		/// until it no longer exceeds the CalibrationMax of the matching entry.
		/// </summary>
		public double GetDefaultCalibrationLevel(TransducerType transducerType, OutputTransducer outputTransducer, SignalType signalType, int frequency)
		{
			var transducerElement = this.GetTransducerElement(transducerType, outputTransducer);
			if (transducerElement == null)
				return 85;

			var defaultCalibrationLevel = transducerElement.ReadValue("@DefaultCalibrationLevelSPL", 85.0);
			var query = string.Format("CalibrationData[@SignalType='{0}'][@Frequency='{1}']", signalType, frequency);
			var calibrationDataElement = XmlHelper.SelectSingleNode(transducerElement, query);
			if (calibrationDataElement == null)
				return defaultCalibrationLevel;

			var calibrationMax = calibrationDataElement.ReadValue("CalibrationMax", double.NaN);
			// Example: a default of 85 with CalibrationMax 77 gives 80, then 75. A missing
			// CalibrationMax reads as NaN, so every comparison is false and the default is
			// returned unchanged.
			while (calibrationMax < defaultCalibrationLevel)
				defaultCalibrationLevel -= 5;

			return defaultCalibrationLevel;
		}

		public IList<int> GetFrequencies(OutputTransducer outputTransducer, TransducerType transducerType, SignalType signalType)
		{
			// Throws KeyNotFoundException when the transducer type or output transducer was never
			// indexed. The returned list is the stored one, shared by every output transducer of
			// its Transducer element.
			return this.frequencyList[transducerType][outputTransducer][signalType];
		}

		/// <summary>
		/// Throws ArgumentException when no NonLinear transducer matches the pair.
		/// </summary>
		public CalibrationInfo GetCalibrationInfo(TransducerType transducerType, OutputTransducer outputTransducer, SignalType signalType, int frequency)
		{
			var transducerElement = this.GetTransducerElement(transducerType, outputTransducer);
			if (transducerElement == null)
				throw new ArgumentException();

			// XmlConvert.ToString formats the frequency independently of culture, so it matches
			// the attribute text.
			var xPath = string.Format("CalibrationData[@SignalType='{0}'][@Frequency='{1}']", signalType, XmlConvert.ToString(frequency));
			var element = XmlHelper.SelectSingleNode(transducerElement, xPath);
			var info = ParseCalibrationInfo(element, signalType, frequency);
			return info;
		}

		/// <summary>
		/// Runs lazily: lookup and parsing happen only as the caller enumerates, and a missing
		/// transducer yields an empty sequence.
		/// </summary>
		public IEnumerable<CalibrationInfo> GetCalibrationInfos(TransducerType transducerType, OutputTransducer outputTransducer)
		{
			var transducerElement = this.GetTransducerElement(transducerType, outputTransducer);
			if (transducerElement == null)
				yield break;

			foreach (XmlElement calibrationDataElement in XmlHelper.SelectNodes(transducerElement, "CalibrationData"))
			{
				var signalType = calibrationDataElement.ReadValue("@SignalType", SignalType.None);
				// Entries lacking a SignalType attribute are skipped.
				if (signalType == SignalType.None)
					continue;

				var frequency = calibrationDataElement.ReadValue("@Frequency", 0);
				yield return ParseCalibrationInfo(calibrationDataElement, signalType, frequency);
			}
		}

		#endregion

		#endregion Public Properties

		#region Methods

		/// <summary>
		/// Returns the first Transducer element with the given name and Filter NonLinear whose
		/// compatibility list contains the output transducer's name, or null when none does. Enum
		/// values are matched by their names as formatted into the queries.
		/// </summary>
		private XmlElement GetTransducerElement(TransducerType transducerType, OutputTransducer outputTransducer)
		{
			// Получим все узлы трансдьюсеров искомого типа
			var query = string.Format("Transducer[@Name = '{0}'][@Filter = 'NonLinear']", transducerType);
			XmlNodeList elements = XmlHelper.SelectNodes(this.standardElement, query);
			foreach (XmlElement element in elements)
			{
				// А нужный выделим с помощью определенной совместимости с выходными трансдьюсерами
				query = string.Format("CompatibleOutputTransducer/OutputTransducer[text()='{0}']", outputTransducer);
				if (XmlHelper.SelectSingleNode(element, query) != null)
					return element;
			}

			return null;
		}

		#endregion Methods

		#region Fields

		private readonly XmlDocument standardDocument = new XmlDocument();
		/// <summary>
		/// Maps transducer type, then output transducer, then signal type to frequencies in
		/// document order.
		/// </summary>
		private readonly Dictionary<TransducerType, Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>>> frequencyList;
		private readonly XmlElement standardElement;

		#endregion Fields
	}
}
