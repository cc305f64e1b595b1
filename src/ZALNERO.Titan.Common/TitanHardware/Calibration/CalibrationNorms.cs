/*
 * Reads limit tables from XML once and answers lookups from memory. The private constructor parses
 * each section into min and max dictionaries keyed by frequency or by TEOAE signal type, plus one
 * auxiliary min/max pair. Several interfaces declare methods with the same names, so the OAE,
 * auxiliary and TEOAE versions are explicit implementations over their own tables. Callers reach
 * the single object through Instance, and every lookup after that reads only the dictionaries.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.IO;
    using ZenveNo.GeneralHardware.Impedance.Calibration;
    using ZenveNo.XmlTools;
    using ZenveNo.GeneralHardware.OAE.Calibration;
    using ZenveNo.GeneralHardware.Auxiliary.Calibration;
    using ZenveNo.GeneralHardware.TEOAE.Calibration;
    using SignalType = ZenveNo.GeneralHardware.TEOAE.Calibration.SignalType;

    /// <summary>
    /// Min and max calibration limits for impedance, OAE, auxiliary and TEOAE, loaded once from XML
    /// when Instance is first used.
    /// </summary>
    internal class CalibrationNorms : ZenveNo.GeneralHardware.Impedance.Calibration.ICalibrationNorms, ZenveNo.GeneralHardware.OAE.Calibration.ICalibrationNorms, ZenveNo.GeneralHardware.Auxiliary.Calibration.ICalibrationNorms, ZenveNo.GeneralHardware.TEOAE.Calibration.ICalibrationNorms
    {
        #region Fields

        /// <summary>
        /// Impedance microphone gain limits. The min and max dictionaries are filled in the same
        /// loop pass, so a frequency present in one is present in the other.
        /// </summary>
        private Dictionary<int, double> probeMicrophoneGainMinList = new Dictionary<int, double>();
        private Dictionary<int, double> probeMicrophoneGainMaxList = new Dictionary<int, double>();
        /// <summary>
        /// Limits for the Impedance ProbeToneOutputAdjustment section. These are kept apart from
        /// the microphone gain tables, so the same frequency may have different limits in each.
        /// </summary>
        private Dictionary<int, double> probeSpeakerCalibrationMinList = new Dictionary<int, double>();
        private Dictionary<int, double> probeSpeakerCalibrationMaxList = new Dictionary<int, double>();

        private Dictionary<int, double> oaeProbeMicrophoneGainMinList = new Dictionary<int, double>();
        private Dictionary<int, double> oaeProbeMicrophoneGainMaxList = new Dictionary<int, double>();

        /// <summary>
        /// The field initialisers are replaced by the dictionaries built at the end of the
        /// constructor.
        /// </summary>
        private Dictionary<SignalType, double> teoaeProbeMicrophoneGainMinList = new Dictionary<SignalType, double>();
        private Dictionary<SignalType, double> teoaeProbeMicrophoneGainMaxList = new Dictionary<SignalType, double>();

        private XmlDocument normDocument;

        /// <summary>
        /// Stays null until a constructor call completes.
        /// </summary>
        private static CalibrationNorms instance;

        /// <summary>
        /// No initialiser, so both stay 0 until an Auxiliary DataSet is read.
        /// </summary>
        double auxProbeMicrophoneGainMin;
        double auxProbeMicrophoneGainMax;
        #endregion

        #region Constructors

        private CalibrationNorms()
        {
            normDocument = new XmlDocument();
            // The relative path resolves against the current directory. A file found there
            // replaces the embedded resource entirely.
            if (File.Exists("CalibrationNorms.xml"))
            {
                normDocument.Load("CalibrationNorms.xml");
            }
            else
            {
                normDocument.LoadXml(Properties.Resources.CalibrationNorms);
            }

            foreach (XmlElement element in XmlHelper.SelectNodes(normDocument.DocumentElement, "Impedance/MicGain/DataSet"))
            {
                // XmlConvert parses with invariant culture, so the XML uses a dot decimal
                // separator whatever the machine locale.
                int frequency = XmlConvert.ToInt32(element.GetAttribute("Frequency"));
                double min = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(element, "Min").InnerText);
                // Dictionary.Add throws on a repeated Frequency, so each DataSet in a section
                // needs its own frequency.
                probeMicrophoneGainMinList.Add(frequency, min);
                // Min is added before Max is parsed. A bad Max therefore throws after the Min
                // entry exists, but the exception leaves the constructor and the object is
                // discarded.
                double max = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(element, "Max").InnerText);
                probeMicrophoneGainMaxList.Add(frequency, max);
            }

            foreach (XmlElement element in XmlHelper.SelectNodes(normDocument.DocumentElement, "Impedance/ProbeToneOutputAdjustment/DataSet"))
            {
                int frequency = XmlConvert.ToInt32(element.GetAttribute("Frequency"));
                double min = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(element, "Min").InnerText);
                probeSpeakerCalibrationMinList.Add(frequency, min);
                double max = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(element, "Max").InnerText);
                probeSpeakerCalibrationMaxList.Add(frequency, max);
            }

            // These OAE tables are reached only through the OAE interface, not through the
            // impedance methods of the same name.
            foreach (XmlElement element in XmlHelper.SelectNodes(normDocument.DocumentElement, "Oae/MicGain/DataSet"))
            {
                int frequency = XmlConvert.ToInt32(element.GetAttribute("Frequency"));
                double min = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(element, "Min").InnerText);
                oaeProbeMicrophoneGainMinList.Add(frequency, min);
                double max = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(element, "Max").InnerText);
                oaeProbeMicrophoneGainMaxList.Add(frequency, max);
            }


            // Each DataSet overwrites the previous one, so the last one wins. If there are none,
            // both limits stay 0.
            foreach (XmlElement element in XmlHelper.SelectNodes(normDocument.DocumentElement, "Auxiliary/MicGain/DataSet"))
            {
                auxProbeMicrophoneGainMin = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(element, "Min").InnerText);
                auxProbeMicrophoneGainMax = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(element, "Max").InnerText);
            }

            // OfType skips nodes that are not elements. The query is deferred, so each
            // ToDictionary below enumerates it again.
            var elements = XmlHelper.SelectNodes(normDocument.DocumentElement, "Teoae/MicGain/DataSet").OfType<XmlElement>();

            // ToDictionary throws on a repeated Signal. The fallback values passed to ReadValue
            // are 0 for Min and 100 for Max.
            teoaeProbeMicrophoneGainMinList = elements
                .ToDictionary(element => element.ReadValue("Signal", default(SignalType)), element => element.ReadValue("Min", (double)0));

            // Built from the same elements as the Min table, so both dictionaries have the same
            // signal keys.
            teoaeProbeMicrophoneGainMaxList = elements
                .ToDictionary(element => element.ReadValue("Signal", default(SignalType)), element => element.ReadValue("Max", (double)100));
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Created on first access with no locking, so the file is read only once per instance.
        /// </summary>
        public static CalibrationNorms Instance
        {
            get
            {
                if (instance == null)
                {
                    // If the constructor throws, instance stays null, and the next access reads
                    // the XML again.
                    instance = new CalibrationNorms();
                }

                return instance;
            }
        }

        #endregion

        #region ICalibrationNorms Members

        /// <summary>
        /// For example, if the XML lists only frequencies 226 and 1000, a call with 500 fails
        /// rather than returning a nearby limit.
        /// </summary>
        public double GetProbeMicrophoneGainNormMax(int frequency)
        {
            // Only frequencies listed in the XML are found. Any other frequency throws
            // KeyNotFoundException, and nothing is interpolated.
            return probeMicrophoneGainMaxList[frequency];
        }

        public double GetProbeMicrophoneGainNormMin(int frequency)
        {
            return probeMicrophoneGainMinList[frequency];
        }

        public double GetProbeSpeakerCalibrationNormMax(int frequency)
        {
            return probeSpeakerCalibrationMaxList[frequency];
        }

        public double GetProbeSpeakerCalibrationNormMin(int frequency)
        {
            return probeSpeakerCalibrationMinList[frequency];
        }

        #endregion

        #region OAE ICalibrationNorms Members

        /// <summary>
        /// An explicit implementation. A call on a CalibrationNorms reference resolves to the
        /// impedance method, so OAE limits are reached only through an OAE ICalibrationNorms
        /// reference.
        /// </summary>
        double ZenveNo.GeneralHardware.OAE.Calibration.ICalibrationNorms.GetProbeMicrophoneGainNormMin(int frequency)
        {
            return oaeProbeMicrophoneGainMinList[frequency];
        }

        double ZenveNo.GeneralHardware.OAE.Calibration.ICalibrationNorms.GetProbeMicrophoneGainNormMax(int frequency)
        {
            return oaeProbeMicrophoneGainMaxList[frequency];
        }
        #endregion

        #region Auxiliary ICalibrationNorms Members

        /// <summary>
        /// Takes no frequency. One limit pair covers the whole auxiliary range.
        /// </summary>
        double ZenveNo.GeneralHardware.Auxiliary.Calibration.ICalibrationNorms.GetProbeMicrophoneGainNormMin()
        {
            return auxProbeMicrophoneGainMin;
        }

        double ZenveNo.GeneralHardware.Auxiliary.Calibration.ICalibrationNorms.GetProbeMicrophoneGainNormMax()
        {
            return auxProbeMicrophoneGainMax;
        }
        #endregion

        #region TEOAE ICalibrationNorms Members

        /// <summary>
        /// The fallback values given to ReadValue apply only when a DataSet lacks Min or Max. A
        /// signal with no DataSet at all has no key here and throws KeyNotFoundException.
        /// </summary>
        double ZenveNo.GeneralHardware.TEOAE.Calibration.ICalibrationNorms.GetProbeMicrophoneGainNormMin(ZenveNo.GeneralHardware.TEOAE.Calibration.SignalType signal)
        {
            return teoaeProbeMicrophoneGainMinList[signal];
        }

        /// <summary>
        /// A DataSet without a Max element gives 100 here, and one without Min gives 0 in the Min
        /// table.
        /// </summary>
        double ZenveNo.GeneralHardware.TEOAE.Calibration.ICalibrationNorms.GetProbeMicrophoneGainNormMax(ZenveNo.GeneralHardware.TEOAE.Calibration.SignalType signal)
        {
            return teoaeProbeMicrophoneGainMaxList[signal];
        }

        #endregion
    }
}
