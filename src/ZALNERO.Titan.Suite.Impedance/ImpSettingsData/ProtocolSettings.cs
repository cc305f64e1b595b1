using System;
using System.Collections.Generic;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.TestsSettings;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// A protocol: its tests in running order, their screens and how it starts. In XML a protocol
    /// is a Protocol element with one Test element per test (the test's Settings and View).
    /// </summary>
    public class ProtocolSettings
    {
        public string name = "";

        /// <summary>
        /// The protocol's identity; it keeps a protocol recognisable when it is renamed.
        /// </summary>
        public string GUID = Guid.NewGuid().ToString();

        private List<TestSettings> testsList = new List<TestSettings>();

        /// <summary>
        /// The combined view of the protocol, or null.
        /// </summary>
        public TestView combinedView;
        public bool runTestInCombinedView;
        public bool endWithCombinedView;

        public ProtocolSettings()
        {
            TitanSettingState = TitanSettingState.Active;
            PrintTempletId = "";
            Marked = RegionCode.Undefined;
            IsVisable = true;
        }

        public List<TestSettings> TestsList
        {
            get { return testsList; }
            set { testsList = value; }
        }

        public TitanSettingState TitanSettingState { get; set; }

        /// <summary>
        /// The print template of the protocol.
        /// </summary>
        public string PrintTempletId { get; set; }

        /// <summary>
        /// A read-only protocol cannot be edited.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Set for the protocols of the factory settings file; they are not saved in the user file.
        /// </summary>
        public bool FactorySetting { get; set; }

        /// <summary>
        /// The region the protocol is made for; Neutral and Undefined protocols are shown in every
        /// region.
        /// </summary>
        public RegionCode Marked { get; set; }

        /// <summary>
        /// Set while a protocol made in the protocol designer has not been saved yet.
        /// </summary>
        public bool IsNew { get; set; }

        /// <summary>
        /// Whether the protocol is offered for selection (region and the user's show/hide choice).
        /// </summary>
        public bool IsVisable { get; set; }

        /// <summary>
        /// True when the protocol holds a wide band test.
        /// </summary>
        public bool ContainsWideBand
        {
            get
            {
                foreach (TestSettings test in testsList)
                {
                    if (test.Testtype == TestType.WideBandTympanometry || test.Testtype == TestType.WideBandAbsorbance ||
                        test.Testtype == TestType.WideBandReflex || test.Testtype == TestType.ClassificationPredictors)
                        return true;
                }
                return false;
            }
        }

        public TestSettings GetTest(int index)
        {
            if (0 <= index && index < testsList.Count)
                return testsList[index];
            return null;
        }

        /// <summary>
        /// Appends a test of the type with its default settings.
        /// </summary>
        public void AddTest(TestType testType)
        {
            TestSettings settings = TestSettings.CreateTestSettings(testType);
            if (settings != null)
                testsList.Add(settings);
        }

        public void RemoveTest(int index)
        {
            if (0 <= index && index < testsList.Count)
                testsList.RemoveAt(index);
        }

        public void Swap(int first, int second)
        {
            TestSettings settings = testsList[first];
            testsList[first] = testsList[second];
            testsList[second] = settings;
        }

        /// <summary>
        /// A deep copy; changes to the copy leave this protocol as it is.
        /// </summary>
        public ProtocolSettings Clone()
        {
            ProtocolSettings clone = (ProtocolSettings)MemberwiseClone();
            clone.testsList = testsList.ConvertAll(x =>
            {
                TestSettings test = x.Clone();
                test.testView = x.testView.Clone();
                return test;
            });
            if (combinedView != null)
                clone.combinedView = combinedView.Clone();
            return clone;
        }

        #region XML

        /// <summary>
        /// Writes the protocol into a Protocol element.
        /// </summary>
        public void SaveToXML(XmlElement protocolNode)
        {
            XmlHelper.AddElement(protocolNode, "Name", name);
            XmlHelper.AddElement(protocolNode, "Guid", GUID);
            XmlHelper.AddElement(protocolNode, "PrintTempletId", PrintTempletId);
            XmlHelper.AddElement(protocolNode, "ReadOnly", XmlConvert.ToString(ReadOnly));
            XmlHelper.AddElement(protocolNode, "Marked", Marked.ToString());
            XmlHelper.AddElement(protocolNode, "TitanSettingState", TitanSettingState.ToString());
            XmlHelper.AddElement(protocolNode, "RunTestInCombinedView", XmlConvert.ToString(runTestInCombinedView));
            XmlHelper.AddElement(protocolNode, "EndWithCombinedView", XmlConvert.ToString(endWithCombinedView));
            if (combinedView != null)
                combinedView.SaveToXML(XmlHelper.AddElement(protocolNode, "CombinedView"));

            foreach (TestSettings test in testsList)
            {
                XmlElement testNode = XmlHelper.AddElement(protocolNode, "Test");
                test.SaveToXML(testNode);
                if (test.testView.GetNumberOfControlls() > 0)
                    test.testView.SaveToXML(testNode);
            }
        }

        /// <summary>
        /// Reads the protocol from a Protocol element.
        /// </summary>
        public void LoadFromXML(XmlElement protocolNode)
        {
            name = XmlHelper.ReadValue(protocolNode, "Name", "");
            GUID = XmlHelper.ReadValue(protocolNode, "Guid", GUID);
            PrintTempletId = XmlHelper.ReadValue(protocolNode, "PrintTempletId", "");
            ReadOnly = XmlHelper.ReadValue(protocolNode, "ReadOnly", false);
            Marked = XmlHelper.ReadValue(protocolNode, "Marked", RegionCode.Undefined);
            TitanSettingState = XmlHelper.ReadValue(protocolNode, "TitanSettingState", TitanSettingState.Active);
            runTestInCombinedView = XmlHelper.ReadValue(protocolNode, "RunTestInCombinedView", false);
            endWithCombinedView = XmlHelper.ReadValue(protocolNode, "EndWithCombinedView", false);

            combinedView = null;
            XmlElement combined = XmlHelper.SelectSingleNode(protocolNode, "CombinedView/View");
            if (combined != null)
            {
                combinedView = new TestView();
                combinedView.LoadFromXML(combined);
            }

            testsList.Clear();
            foreach (XmlElement testNode in XmlHelper.SelectNodes(protocolNode, "Test"))
            {
                TestSettings test = TestSettings.CreateFromXML(testNode);
                if (test == null)
                    continue;
                XmlElement view = XmlHelper.SelectSingleNode(testNode, "View");
                if (view != null)
                    test.testView.LoadFromXML(view);
                testsList.Add(test);
            }
        }

        /// <summary>
        /// Writes the protocol of a session into the session's Settings element.
        /// </summary>
        public void SaveSettingsToXML(XmlElement settingsNode)
        {
            SaveToXML(XmlHelper.AddElement(settingsNode, "Protocol"));
        }

        /// <summary>
        /// Reads the protocol of a session from the document element of the session settings.
        /// </summary>
        public void LoadSettingsFromXML(XmlElement documentElement)
        {
            XmlElement protocolNode = XmlHelper.SelectSingleNode(documentElement, "Settings/Protocol");
            if (protocolNode == null)
                return;
            string sessionName = name;
            LoadFromXML(protocolNode);
            // The session keeps the name it was loaded under.
            if (sessionName != "")
                name = sessionName;
        }

        #endregion

        public override string ToString()
        {
            return name;
        }
    }
}
