/*
 * Loads the ABR calibration standard from an XML file or from an embedded resource, then answers
 * lookups about it. The constructor parses the Standard element of type Abr once into a nested map
 * from transducer type, output transducer and signal type to frequency lists, and GetFrequencies
 * serves from that map. The calibration-level queries instead search the stored XML on each call
 * through GetTransducerElement. That method picks the first NonLinear transducer element that
 * lists the requested output transducer. The object is not changed after construction.
 */
using System;
using System.Xml;
using ZenveNo.GeneralHardware.ABRIS;
using System.Collections.Generic;
using ZenveNo.XmlTools;
using ZenveNo.GeneralHardware.ABRIS.Calibration;
using ZALNERO.Titan.Common.TitanHardware.Properties;
using System.IO;


namespace ZALNERO.Titan.Common.TitanHardware.ABRIS
{
    internal class AbrisStandard : IAbrisStandard
    {
        /// <summary>
        /// Maps transducer type to output transducer to signal type to the frequencies listed for
        /// that combination; it is filled only in the constructor.
        /// </summary>
        private readonly Dictionary<TransducerType, Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>>> frequencyList;
        private readonly XmlDocument standardDocument = new XmlDocument();
        private readonly XmlElement standardElement;
        public AbrisStandard()
        {
            frequencyList = new Dictionary<TransducerType,Dictionary<OutputTransducer,Dictionary<SignalType,List<int>>>>();

            
            // A Standards.xml in the current working directory takes priority over the copy
            // embedded in the resources.
            if (File.Exists("Standards.xml")) {
                standardDocument.Load("Standards.xml");
            } else {
                standardDocument.LoadXml(Resources.Standards);
            }


            // The constructor and all queries work relative to this element, so they see only the
            // standard whose Type is Abr.
            standardElement = XmlHelper.SelectSingleNode(standardDocument.DocumentElement, "Standards/Standard[@Type='Abr']");

            // Unlike GetTransducerElement, this loop reads every Transducer element whatever its
            // Filter attribute.
            foreach (XmlElement calibrationElement in XmlHelper.SelectNodes(standardElement, "Transducer")) {
                // An empty list is created for every SignalType member up front, so the Add below
                // needs no key check when the signal type read is a member.
                var signalTypeList = new Dictionary<SignalType, List<int>>();
                foreach (var value in Enum.GetValues(typeof (SignalType))) {
                    signalTypeList.Add((SignalType) value, new List<int>() );
                }

                // Elements whose name reads as the -1 fallback are skipped entirely.
                var transducerType = calibrationElement.ReadValue("@Name", (TransducerType) (-1));
                if (transducerType != (TransducerType) (-1)) {
                    var calibrationDataElementList = XmlHelper.SelectNodes(calibrationElement, "CalibrationData");
                    foreach (XmlElement calibrationDataElement in calibrationDataElementList) {
                        var frequency = calibrationDataElement.ReadValue("@Frequency", 0);
                        var signalType = calibrationDataElement.ReadValue("@SignalType", (SignalType) 0);
                        signalTypeList[signalType].Add(frequency);
                    }

                    // Frequencies read with signal type 0 collect in that bucket and are dropped
                    // here, so a lookup with signal type 0 finds no key.
                    signalTypeList.Remove((SignalType) 0);

                    Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>> transducerTypeList;

                    // Several Transducer elements with the same name merge into one entry here.
                    if (frequencyList.ContainsKey(transducerType)) {
                        transducerTypeList = frequencyList[transducerType];
                    } else {
                        transducerTypeList = new Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>>();
                        frequencyList.Add(transducerType, transducerTypeList);
                    }

                    var outputTransducerElementList = XmlHelper.SelectNodes(calibrationElement, "CompatibleOutputTransducer/OutputTransducer");
                    foreach (XmlElement outputTransducerElement in outputTransducerElementList) {
                        // The same signalTypeList instance is stored for every output transducer
                        // of this element, so they share one set of lists. An output transducer
                        // already added for this transducer type makes Add throw
                        // ArgumentException.
                        transducerTypeList.Add((OutputTransducer) outputTransducerElement.ReadValue("", (OutputTransducer) 0), signalTypeList);
                    }
                }
            }
        }

        #region IAbrisStandard Members

        /// <summary>
        /// Indexes straight through the nested map, so an unknown combination throws
        /// KeyNotFoundException; the list returned is the stored one.
        /// </summary>
        public IList<int> GetFrequencies(OutputTransducer outputTransducer,  TransducerType transducerType, SignalType signalType)
        {
            return frequencyList[transducerType][outputTransducer][signalType];
        }

        /// <summary>
        /// Starts from the element's default SPL (85 if absent) and lowers it in 5 dB steps until
        /// it no longer exceeds MaxHL plus HLtoSPL of the matching CalibrationData.
        /// </summary>
        public double GetDefaultCalibrationLevel(TransducerType transducerType, OutputTransducer outputTransducer, SignalType signalType, int frequency)
        {

            var transducerElement = GetTransducerElement(transducerType, outputTransducer);
            if (transducerElement == null) {return 85;}

            var defaultCalibrationLevelSpl = transducerElement.ReadValue("@DefaultCalibrationLevelSPL", 85.0);

            var calibrationDataXPath = string.Format("CalibrationData[@SignalType='{0}'][@Frequency='{1}']", signalType, frequency);
            

            var calibrationDataElement = XmlHelper.SelectSingleNode(transducerElement, calibrationDataXPath);

            if (calibrationDataElement == null) { return defaultCalibrationLevelSpl; }
            

            var hlToSpl = calibrationDataElement.ReadValue("HLtoSPL", double.NaN);
            var maxHl = calibrationDataElement.ReadValue("MaxHL", double.NaN);

            var calibrationLevel = maxHl + hlToSpl;

            // Example: a default of 85 with MaxHL 70 and HLtoSPL 5 gives 75; the loop yields 80,
            // then 75, and stops. If either child is missing, the sum is NaN, the comparison is
            // false, and the default is returned unchanged.
            while ((calibrationLevel) < defaultCalibrationLevelSpl) {
                defaultCalibrationLevelSpl -= 5;
            }

            return defaultCalibrationLevelSpl;
        }

        /// <summary>
        /// Yields lazily, so the transducer lookup happens on first enumeration; when no element
        /// matches, the sequence is empty.
        /// </summary>
        public IEnumerable<CalibrationInfo> GetCalibrationInfos(TransducerType transducerType, OutputTransducer outputTransducer)
        {
            var transducerElement = GetTransducerElement(transducerType, outputTransducer);

            if (transducerElement != null) {

                foreach (XmlElement calibrationDataElement in XmlHelper.SelectNodes(transducerElement, "CalibrationData")) {

                    var signalType = calibrationDataElement.ReadValue("@SignalType", (SignalType) 0);
                    // Entries with signal type 0 or Shaped are left out of the results.
                    if (signalType == 0 || signalType == SignalType.Shaped) {

                        continue;
                    }

                    var frequency = calibrationDataElement.ReadValue("@Frequency", 0);
                    var hlToSpl = calibrationDataElement.ReadValue("HLtoSPL", double.NaN);
                    var maxHl = calibrationDataElement.ReadValue("MaxHL", double.NaN);
                    // Without a DefaultCalibrationLevelSPL child, the default is 5 dB above MaxHL
                    // plus HLtoSPL, e.g. 70 + 5 + 5 = 80.
                    var defaultCalibrationLevelSpl = calibrationDataElement.ReadValue("DefaultCalibrationLevelSPL", hlToSpl + maxHl + 5);

                    yield return new CalibrationInfo(signalType, frequency, hlToSpl, maxHl, defaultCalibrationLevelSpl);
                }
            }
        }

        #endregion

        private XmlElement GetTransducerElement(TransducerType transducerType, OutputTransducer outputTransducer)
        {
            // The enum value goes into the XPath by its name, and only elements with Filter
            // NonLinear qualify.
            var xpath = string.Format("Transducer[@Name = '{0}'][@Filter = 'NonLinear']", transducerType);
            var transducerElementList = XmlHelper.SelectNodes(standardElement, xpath);

            foreach (XmlElement transducerElement in transducerElementList) {
                // Returns the first element in document order whose compatible output list holds
                // this output's name as text; returns null when none does.
                xpath = string.Format("CompatibleOutputTransducer/OutputTransducer[text()='{0}']", outputTransducer);
                if (XmlHelper.SelectSingleNode(transducerElement, xpath) != null) {
                    return transducerElement;
                }
            }

            return null;
        }
    }
}
