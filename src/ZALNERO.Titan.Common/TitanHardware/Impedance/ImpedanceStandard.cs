/*
 * Reads the impedance calibration standard from XML, preferring Standards.xml in the working
 * directory over the embedded resource. The constructor indexes the available frequencies by
 * transducer type, output transducer and signal type, and GetFrequencies serves them from that
 * index. The other lookups query the XML on each call through GetTransducerElement, which
 * considers only transducers with the NonLinear filter. Those lookups derive calibration levels
 * from each CalibrationData entry's MaxHL and HLtoSPL values.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Impedance {
   using ZenveNo.GeneralHardware.Impedance.Calibration;
   using ZenveNo.XmlTools;
   using System;
   using System.Collections.Generic;
   using System.Xml;

   /// <summary>Represents the impedance standard.</summary>
   internal class ImpedanceStandard : IImpedanceStandard {
      private XmlDocument standardDocument = new XmlDocument();
      /// <summary>
      /// Maps transducer type to output transducer to signal type to frequencies; filled once in
      /// the constructor.
      /// </summary>
      private Dictionary<TransducerType, Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>>> frequencyList;
      private readonly XmlElement standardElement;

      public ImpedanceStandard() {
         frequencyList = new Dictionary<TransducerType, Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>>>();

         // With no resolver set, the document does not load external DTDs or entities.
         standardDocument.XmlResolver = null;
         if (System.IO.File.Exists("Standards.xml"))
            standardDocument.Load("Standards.xml");
         else
            standardDocument.LoadXml(Properties.Resources.Standards);

         // Paths are relative to the root element, and every later lookup starts from this
         // element.
         standardElement = XmlHelper.SelectSingleNode(standardDocument.DocumentElement,
            "Standards/Standard[@Type='Impedance']");

         // Unlike GetTransducerElement, this loop takes every Transducer, whatever its Filter
         // attribute.
         foreach (XmlElement transducerElement in XmlHelper.SelectNodes(standardElement, "Transducer")) {
            Dictionary<SignalType, List<int>> signalTypeFrequencies = new Dictionary<SignalType, List<int>>();
            // Each signal type starts with an empty list, so a type without data yields an empty
            // list.
            foreach (SignalType signalType in Enum.GetValues(typeof(SignalType))) {
               signalTypeFrequencies.Add(signalType, new List<int>());
            }

            TransducerType transducerType = (TransducerType)Enum.Parse(typeof(TransducerType),
               transducerElement.GetAttribute("Name"));

            XmlNodeList calibDataElements = XmlHelper.SelectNodes(transducerElement, "CalibrationData");
            foreach (XmlElement calibDataElement in calibDataElements) {
               int frequency = XmlHelper.ReadValue(calibDataElement, "@Frequency", 0);
               // A missing SignalType attribute yields (SignalType)(-1), and that key is removed
               // after the loop if present.
               SignalType signalType = XmlHelper.ReadValue(calibDataElement, "@SignalType", (SignalType)(-1));
               signalTypeFrequencies[signalType].Add(frequency);
            }

            signalTypeFrequencies.Remove((SignalType)(-1));

            // Transducer elements that share a Name merge into one inner dictionary.
            Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>> outputTransducerDictionary;
            if (frequencyList.ContainsKey(transducerType)) {
               outputTransducerDictionary = frequencyList[transducerType];
            } else {
               outputTransducerDictionary = new Dictionary<OutputTransducer, Dictionary<SignalType, List<int>>>();
               frequencyList.Add(transducerType, outputTransducerDictionary);
            }

            XmlNodeList compatibleOutputTransducers = XmlHelper.SelectNodes(transducerElement,
               "CompatibleOutputTransducer/OutputTransducer");

            foreach (XmlElement outputTransducerElement in compatibleOutputTransducers) {
               // All compatible output transducers of one element share the same frequency
               // dictionary. A repeated output transducer for a type makes Add throw
               // ArgumentException.
               outputTransducerDictionary.Add(XmlHelper.ReadValue<OutputTransducer>(outputTransducerElement, "", 0), 
                  signalTypeFrequencies);
            }
         }
      }

      /// <summary>Gets list of available frequencies.</summary>
      /// <param name="outputTransducer">Output transducer for which to retrieve frequency data.</param>
      /// <param name="transducerType">Transducer type.</param>
      /// <param name="signalType">Signal type.</param>
      /// <returns>ReadOnlyList of available frequencies.</returns>
      public IList<int> GetFrequencies(OutputTransducer outputTransducer, TransducerType transducerType, SignalType signalType) {
         // An unknown combination throws KeyNotFoundException. The list returned is the cached
         // instance.
         return frequencyList[transducerType][outputTransducer][signalType];
      }

      /// <summary>Gets the default calibration level.</summary>
      /// <param name="transducerType">Transducer type.</param>
      /// <param name="outputTransducer">Output transducer.</param>
      /// <param name="signalType">Signal type.</param>
      /// <param name="frequency">Frquency.</param>
      /// <returns>Default calibration level or NaN</returns>
      public double GetDefaultCalibrationLevel(TransducerType transducerType, OutputTransducer outputTransducer,
         SignalType signalType, int frequency)
      {
         // Find node for transducer/outputTransducer
         XmlElement transducerElement = GetTransducerElement(transducerType, outputTransducer );
         // 85 dB is the fallback when no matching transducer exists or it lacks a
         // DefaultCalibrationLevelSPL attribute.
         if( transducerElement == null ) return 85.0;

         double defaultCalibrationLevelSPL = XmlHelper.ReadValue( transducerElement,
             "@DefaultCalibrationLevelSPL", 85.0 );

         // Find node for choosen calibrationdata
         string xpath = string.Format("CalibrationData[@SignalType='{0}'][@Frequency='{1}']",
            signalType, frequency);
         XmlElement calibrationDataElement = XmlHelper.SelectSingleNode(transducerElement, xpath );
         // Without data for this signal type and frequency, the transducer's default is returned
         // unchanged.
         if( calibrationDataElement == null ) return defaultCalibrationLevelSPL;

         // Read HL to SPL difference and maximum HL.
         double HLtoSPL = XmlHelper.ReadValue(calibrationDataElement, "HLtoSPL", double.NaN);
         double maxHL = XmlHelper.ReadValue(calibrationDataElement, "MaxHL", double.NaN);

         // Lower the default cal. level in 5 dB steps until it does not exceed the maximum level
         for (double cal = (maxHL + HLtoSPL); cal < defaultCalibrationLevelSPL; defaultCalibrationLevelSPL -= 5.0) { }

         // For example, MaxHL 70 plus HLtoSPL 10 gives a cap of 80, so 85 steps down to 80. If
         // either value is NaN, the comparison is false and the default is returned unchanged.
         return defaultCalibrationLevelSPL;
      } // GetDefaultCalibrationLevel

      /// <summary>Returns collection of CalibrationInfos.</summary>
      public IEnumerable<CalibrationInfo> GetCalibrationInfos(TransducerType transducerType, OutputTransducer outputTransducer){
         XmlElement transducerElement = GetTransducerElement(transducerType, outputTransducer);
         // Iterator: runs only when enumerated, and yields nothing when no transducer matches.
         if (transducerElement == null) yield break;

         double defaultCalibrationLevelSpl;

         foreach (XmlElement calibrationDataElement in 
            XmlHelper.SelectNodes(transducerElement, "CalibrationData")) {

            SignalType signalType = XmlHelper.ReadValue(calibrationDataElement, "@SignalType", (SignalType)(-1));
            // Entries without a SignalType attribute are skipped.
            if (signalType == (SignalType)(-1)) continue;

            int frequency = XmlHelper.ReadValue(calibrationDataElement, "@Frequency", 0);
            double maxHL = XmlHelper.ReadValue( calibrationDataElement, "MaxHL", double.NaN );
            double HLtoSPL = XmlHelper.ReadValue( calibrationDataElement, "HLtoSPL", double.NaN );

            // Without its own DefaultCalibrationLevelSPL element, the level is 5 dB above the
            // maximum; for example, MaxHL 70 and HLtoSPL 10 give 85.
            defaultCalibrationLevelSpl = XmlHelper.ReadValue( calibrationDataElement,
                "DefaultCalibrationLevelSPL", maxHL + HLtoSPL + 5.0 );

            yield return new CalibrationInfo( signalType, frequency, HLtoSPL, maxHL, defaultCalibrationLevelSpl );
         }
      }
      
      // Returns XmlElement for transducer/outputTransducer 
      private XmlElement GetTransducerElement(TransducerType transducerType, OutputTransducer outputTransducer){
         // Enum names are formatted into the XPath. The first NonLinear transducer that lists the
         // output transducer as text is returned.
         string xpath = string.Format("Transducer[@Name = '{0}'][@Filter = 'NonLinear']", transducerType );
         foreach (XmlElement transducerElement in XmlHelper.SelectNodes(standardElement, xpath)) {
            xpath = string.Format("CompatibleOutputTransducer/OutputTransducer[text()='{0}']", outputTransducer);
            if (XmlHelper.SelectSingleNode(transducerElement, xpath) != null) {
               return transducerElement;
            }
         }
         // Null means no NonLinear transducer is compatible with this output transducer.
         return null;
      }
   }
}
