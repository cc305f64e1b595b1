using System;
using System.Collections.Generic;
using System.Xml;
using ZALNERO.ABRIS.ABRISCommon;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;

namespace ZALNERO.ABRIS.ABRISTestData
{
    /// <summary>
    /// The data of one ABRIS session: per ear the detection curves (high or both, and low), the
    /// results, the electrode impedances before and after the test, the transducers and the
    /// residual noise; the protocol it ran with and the report.
    /// SaveToXML writes the session into the given element (the root of the test's data document)
    /// and LoadFromXML reads it back from that element; the protocol is not part of it, it comes
    /// from the session's settings document (LoadProtocol).
    /// </summary>
    public class Session : XMLInterface
    {
        private const string Version = "1.00";

        private ProtocolSettings protocolSettings;
        private EarSide testedEar = EarSide.Undefined;

        private ABRISTestResult leftResult = new ABRISTestResult();
        private ABRISTestResult rightResult = new ABRISTestResult();

        private List<XYPoint> dataLeftHi = new List<XYPoint>();
        private List<XYPoint> dataLeftLo = new List<XYPoint>();
        private List<XYPoint> dataRightHi = new List<XYPoint>();
        private List<XYPoint> dataRightLo = new List<XYPoint>();

        private int[] electrodesLeftBefore = new int[4];
        private int[] electrodesLeftAfter = new int[4];
        private int[] electrodesRightBefore = new int[4];
        private int[] electrodesRightAfter = new int[4];

        private TransducerType transducerLeft = TransducerType.Unknown;
        private TransducerType transducerRight = TransducerType.Unknown;

        private int residualNoiseLeft;
        private int residualNoiseRight;

        private string report = "";

        public Session()
        {
        }

        /// <summary>
        /// Reads a stored session: the data from its (first) test, the protocol from its settings.
        /// The session is loaded first, as the database may read its tests only then.
        /// </summary>
        public Session(ISession session)
        {
            session.Load();
            foreach (ITest test in session.Tests)
            {
                XmlDocument dataDocument = new XmlDocument();
                dataDocument.XmlResolver = null;
                test.Data.Position = 0;
                dataDocument.Load(test.Data);
                LoadFromXML(dataDocument.DocumentElement);
                break;
            }

            if (session.Settings != null && session.Settings.Length > 0)
            {
                XmlDocument settingsDocument = new XmlDocument();
                settingsDocument.XmlResolver = null;
                session.Settings.Position = 0;
                settingsDocument.Load(session.Settings);
                LoadProtocol(XmlHelper.SelectSingleNode(settingsDocument.DocumentElement, "Settings"));
            }
        }

        #region Protocol

        /// <summary>
        /// The protocol the session runs with, and the ear (or both ears) it is tested on.
        /// </summary>
        public void SetProtocolSettings(ProtocolSettings settings, EarSide side)
        {
            protocolSettings = settings;
            testedEar = side;
        }

        public ProtocolSettings GetProtocolSettings()
        {
            return protocolSettings;
        }

        /// <summary>
        /// The ear, or both ears, of the last test.
        /// </summary>
        public EarSide TestedEar
        {
            get { return testedEar; }
        }

        /// <summary>
        /// Takes the protocol from a settings element as SettingHolder.SaveSettings writes it for a
        /// session: its LastActiveProtocol names the protocol. A user protocol is read from the
        /// Protocol elements stored beside the element, a factory protocol from the factory
        /// settings. An unknown protocol leaves the current one.
        /// </summary>
        public void LoadProtocol(XmlElement settingsElement)
        {
            if (settingsElement == null)
            {
                return;
            }

            string guid = XmlHelper.ReadValue(settingsElement, "LastActiveProtocol", "");
            ProtocolSettings found = null;

            if (settingsElement.ParentNode != null)
            {
                foreach (XmlElement protocolNode in XmlHelper.SelectNodes(settingsElement.ParentNode, "Protocol"))
                {
                    ProtocolSettings ps = new ProtocolSettings();
                    ps.LoadFromXML(protocolNode);
                    if (ps.GUID == guid)
                    {
                        found = ps;
                        break;
                    }
                }
            }

            if (found == null)
            {
                ProtocolSettings stored = SettingHolder.Instance().GetProtocol(guid);
                if (stored != null)
                {
                    found = stored.Copy;
                }
            }

            if (found != null)
            {
                protocolSettings = found;
            }
        }

        #endregion

        #region Data

        public ABRISTestResult LeftResult
        {
            get { return leftResult; }
        }

        public ABRISTestResult RightResult
        {
            get { return rightResult; }
        }

        public List<XYPoint> DataLeftHi
        {
            get { return dataLeftHi; }
        }

        public List<XYPoint> DataLeftLo
        {
            get { return dataLeftLo; }
        }

        public List<XYPoint> DataRightHi
        {
            get { return dataRightHi; }
        }

        public List<XYPoint> DataRightLo
        {
            get { return dataRightLo; }
        }

        public string Report
        {
            get { return report; }
            set { report = value ?? ""; }
        }

        /// <summary>
        /// An ear has data once its high (or only) curve has a point; Both asks for either ear.
        /// </summary>
        public bool HasData(EarSide side)
        {
            if (side == EarSide.Left)
            {
                return dataLeftHi.Count > 0;
            }
            if (side == EarSide.Right)
            {
                return dataRightHi.Count > 0;
            }
            return dataLeftHi.Count > 0 || dataRightHi.Count > 0;
        }

        /// <summary>
        /// Adds a detection value (%) at a test time (s) to the low or the high (or only) curve.
        /// </summary>
        public void AddData(EarSide side, bool isLow, double time, double value)
        {
            List<XYPoint> list;
            if (side == EarSide.Left)
            {
                list = isLow ? dataLeftLo : dataLeftHi;
            }
            else
            {
                list = isLow ? dataRightLo : dataRightHi;
            }
            list.Add(new XYPoint(time, value));
        }

        public void SetResult(EarSide side, ABRISTestResult result)
        {
            if (side == EarSide.Left || side == EarSide.Both)
            {
                leftResult = new ABRISTestResult(result);
            }
            if (side == EarSide.Right || side == EarSide.Both)
            {
                rightResult = new ABRISTestResult(result);
            }
        }

        public int GetResidualNoise(EarSide side)
        {
            return side == EarSide.Left ? residualNoiseLeft : residualNoiseRight;
        }

        public void SetResidualNoise(EarSide side, int value)
        {
            if (side == EarSide.Left || side == EarSide.Both)
            {
                residualNoiseLeft = value;
            }
            if (side == EarSide.Right || side == EarSide.Both)
            {
                residualNoiseRight = value;
            }
        }

        /// <summary>
        /// The four electrode impedances (Ohm) of an ear measured before the test (before) or after
        /// it; 0 is not measured.
        /// </summary>
        public int[] GetElectrodes(EarSide side, bool before)
        {
            if (side == EarSide.Left)
            {
                return before ? electrodesLeftBefore : electrodesLeftAfter;
            }
            return before ? electrodesRightBefore : electrodesRightAfter;
        }

        public void SetElectrodes(EarSide side, bool before, int[] impedances)
        {
            int[] values = new int[4];
            Array.Copy(impedances, values, Math.Min(4, impedances.Length));
            if (side == EarSide.Left || side == EarSide.Both)
            {
                if (before) electrodesLeftBefore = values; else electrodesLeftAfter = values;
            }
            if (side == EarSide.Right || side == EarSide.Both)
            {
                values = (int[])values.Clone();
                if (before) electrodesRightBefore = values; else electrodesRightAfter = values;
            }
        }

        /// <summary>
        /// The transducer on the ear (testEar) or on the other ear (the contra side).
        /// </summary>
        public TransducerType GetTransducer(EarSide side, bool testEar)
        {
            bool left = (side == EarSide.Left) == testEar;
            return left ? transducerLeft : transducerRight;
        }

        public void SetTransducers(TransducerType left, TransducerType right)
        {
            transducerLeft = left;
            transducerRight = right;
        }

        /// <summary>
        /// Removes the data of an ear (Both: of both ears) before it is tested again.
        /// </summary>
        public void Clear(EarSide side)
        {
            if (side == EarSide.Left || side == EarSide.Both)
            {
                dataLeftHi.Clear();
                dataLeftLo.Clear();
                leftResult = new ABRISTestResult();
                electrodesLeftBefore = new int[4];
                electrodesLeftAfter = new int[4];
                residualNoiseLeft = 0;
            }
            if (side == EarSide.Right || side == EarSide.Both)
            {
                dataRightHi.Clear();
                dataRightLo.Clear();
                rightResult = new ABRISTestResult();
                electrodesRightBefore = new int[4];
                electrodesRightAfter = new int[4];
                residualNoiseRight = 0;
            }
        }

        #endregion

        #region XMLInterface implementation

        public override void LoadFromXML(XmlElement element)
        {
            testedEar = XmlHelper.ReadValue(element, "TestedEar", EarSide.Undefined);
            report = XmlHelper.ReadValue(element, "Report", "");

            LoadEar(XmlHelper.SelectSingleNode(element, "Left"), EarSide.Left);
            LoadEar(XmlHelper.SelectSingleNode(element, "Right"), EarSide.Right);
        }

        public override void SaveToXML(XmlElement parent)
        {
            XmlHelper.AddAttribute(parent, "Version", Version);
            XmlHelper.AddElement(parent, "TestedEar", testedEar);
            SaveEar(XmlHelper.AddElement(parent, "Left"), EarSide.Left);
            SaveEar(XmlHelper.AddElement(parent, "Right"), EarSide.Right);
            XmlHelper.AddElement(parent, "Report", report);
        }

        private void LoadEar(XmlElement ear, EarSide side)
        {
            Clear(side);
            if (ear == null)
            {
                return;
            }

            ABRISTestResult result = new ABRISTestResult();
            result.Hi_or_both = XmlHelper.ReadValue(ear, "Result/HiOrBoth", TestResult.NOT_USED);
            result.Lo = XmlHelper.ReadValue(ear, "Result/Lo", TestResult.NOT_USED);
            SetResult(side, result);

            TransducerType transducer = XmlHelper.ReadValue(ear, "Transducer", TransducerType.Unknown);
            if (side == EarSide.Left) transducerLeft = transducer; else transducerRight = transducer;

            SetResidualNoise(side, XmlHelper.ReadValue(ear, "ResidualNoise", 0));
            SetElectrodes(side, true, ReadElectrodes(XmlHelper.SelectSingleNode(ear, "ElectrodesBefore")));
            SetElectrodes(side, false, ReadElectrodes(XmlHelper.SelectSingleNode(ear, "ElectrodesAfter")));

            ReadPoints(XmlHelper.SelectSingleNode(ear, "DataHi"), side == EarSide.Left ? dataLeftHi : dataRightHi);
            ReadPoints(XmlHelper.SelectSingleNode(ear, "DataLo"), side == EarSide.Left ? dataLeftLo : dataRightLo);
        }

        private void SaveEar(XmlElement ear, EarSide side)
        {
            ABRISTestResult result = side == EarSide.Left ? leftResult : rightResult;
            XmlElement resultNode = XmlHelper.AddElement(ear, "Result");
            XmlHelper.AddElement(resultNode, "HiOrBoth", result.Hi_or_both);
            XmlHelper.AddElement(resultNode, "Lo", result.Lo);

            XmlHelper.AddElement(ear, "Transducer", side == EarSide.Left ? transducerLeft : transducerRight);
            XmlHelper.AddElement(ear, "ResidualNoise", GetResidualNoise(side));
            WriteElectrodes(XmlHelper.AddElement(ear, "ElectrodesBefore"), GetElectrodes(side, true));
            WriteElectrodes(XmlHelper.AddElement(ear, "ElectrodesAfter"), GetElectrodes(side, false));

            WritePoints(XmlHelper.AddElement(ear, "DataHi"), side == EarSide.Left ? dataLeftHi : dataRightHi);
            WritePoints(XmlHelper.AddElement(ear, "DataLo"), side == EarSide.Left ? dataLeftLo : dataRightLo);
        }

        private static int[] ReadElectrodes(XmlElement node)
        {
            int[] values = new int[4];
            if (node == null)
            {
                return values;
            }
            int i = 0;
            foreach (XmlElement electrode in XmlHelper.SelectNodes(node, "Electrode"))
            {
                if (i >= values.Length)
                {
                    break;
                }
                values[i++] = electrode.ReadValue<int>();
            }
            return values;
        }

        private static void WriteElectrodes(XmlElement node, int[] values)
        {
            foreach (int value in values)
            {
                XmlHelper.AddElement(node, "Electrode", value);
            }
        }

        private static void ReadPoints(XmlElement node, List<XYPoint> list)
        {
            if (node == null)
            {
                return;
            }
            foreach (XmlElement point in XmlHelper.SelectNodes(node, "Point"))
            {
                list.Add(new XYPoint(XmlHelper.GetAttribute(point, "X", 0.0), XmlHelper.GetAttribute(point, "Y", 0.0)));
            }
        }

        private static void WritePoints(XmlElement node, List<XYPoint> list)
        {
            foreach (XYPoint p in list)
            {
                XmlElement point = XmlHelper.AddElement(node, "Point");
                XmlHelper.WriteAttribute(point, "X", p.X);
                XmlHelper.WriteAttribute(point, "Y", p.Y);
            }
        }

        #endregion
    }
}
