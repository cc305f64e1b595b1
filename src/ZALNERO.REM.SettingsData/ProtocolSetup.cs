using System;
using System.Collections.Generic;
using System.Xml;
using ZenveNo.DatabaseInterface;
using ZenveNo.FittingPrescription;
using ZenveNo.XmlTools;
using REMCommon;

namespace ZALNERO.REM.SettingsData
{
    /// <summary>
    /// A REM protocol: its tests in order and the default target settings (the prescription rule
    /// and its parameters). Read from a Protocol element of the settings files (ProtocolName,
    /// Settings, Test...) or from a stored session (its settings document and one document per
    /// test).
    /// </summary>
    public class ProtocolSetup
    {
        private Guid guid = Guid.Empty;
        private string protocolName = "";
        private string printTemplateID = "";
        private bool displayCombinedScreen;
        private bool readonlyProtocol;
        private bool disableFittingPrescriptions;
        private readonly List<TestSetup> listTests = new List<TestSetup>();
        private TargetSettingsCommon targetSettings = new TargetSettimgsNAL_NL1();

        public Guid Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        public string ProtocolName
        {
            get { return protocolName; }
            set { protocolName = value; }
        }

        public bool DisplayCombinedScreen
        {
            get { return displayCombinedScreen; }
            set { displayCombinedScreen = value; }
        }

        public bool Readonly
        {
            get { return readonlyProtocol; }
            set { readonlyProtocol = value; }
        }

        /// <summary>
        /// True when the protocol computes and shows no targets.
        /// </summary>
        public bool DisableFittingPrescriptions
        {
            get { return disableFittingPrescriptions; }
            set { disableFittingPrescriptions = value; }
        }

        /// <summary>
        /// The prescription rule and its parameters (NAL-NL1 until the protocol names another).
        /// </summary>
        public TargetSettingsCommon TargetSettings
        {
            get { return targetSettings; }
            set { targetSettings = value; }
        }

        public List<TestSetup> Tests
        {
            get { return listTests; }
        }

        /// <summary>
        /// Reads a Protocol element of the settings files: the name and guid (when
        /// includeNameElement), the Settings and one setup per Test element.
        /// </summary>
        public ProtocolSetup LoadSettings(XmlElement parent, bool includeNameElement)
        {
            if (includeNameElement)
            {
                XmlElement nameElement = XmlHelper.SelectSingleNode(parent, "ProtocolName");
                ProtocolName = nameElement.InnerText;
                Guid = new Guid(nameElement.GetAttribute("guid"));
            }
            else
            {
                ProtocolName = "";
            }

            LoadProtocolSettings(XmlHelper.SelectSingleNode(parent, "Settings"));

            listTests.Clear();
            foreach (XmlElement typeElement in XmlHelper.SelectNodes(parent, "Test/Settings/TypeSettings/*"))
            {
                AddNewTestFromXML(typeElement);
            }
            return this;
        }

        /// <summary>
        /// Reads the protocol of a stored session: its settings document and the setup in each
        /// test document, in the order of the tests.
        /// </summary>
        public ProtocolSetup LoadSettings(ISession theSession)
        {
            protocolName = theSession.Name;

            XmlDocument protocolDoc = new XmlDocument();
            theSession.Settings.Position = 0;
            protocolDoc.Load(theSession.Settings);
            LoadProtocolSettings(XmlHelper.SelectSingleNode(protocolDoc.DocumentElement, "Settings"));

            listTests.Clear();
            foreach (ITest test in theSession.Tests)
            {
                XmlDocument doc = new XmlDocument();
                test.Data.Position = 0;
                doc.Load(test.Data);
                AddNewTestFromXML(XmlHelper.SelectSingleNode(doc.DocumentElement, "Settings/TypeSettings/*"));
            }
            return this;
        }

        /// <summary>
        /// Writes the protocol's settings (with the client's target settings) under parent and
        /// returns parent.
        /// </summary>
        public XmlElement GetSettingsAsXml(XmlElement parent)
        {
            XmlHelper.AddElement(parent, "DisplayCombinedScreen", DisplayCombinedScreen.ToString().ToLower());
            XmlHelper.AddElement(parent, "ReadOnly", Readonly.ToString().ToLower());
            XmlHelper.AddElement(parent, "PrintTemplateID", printTemplateID);
            XmlHelper.AddElement(parent, "DisableFittingPrescriptions", DisableFittingPrescriptions.ToString().ToLower());
            XmlElement prescription = XmlHelper.AddElement(parent, "DefaultFittingPrescription");
            targetSettings.GetSettingsAsXml(prescription, false, false);
            return parent;
        }

        /// <summary>
        /// Reads the Settings element of a protocol; DisableFittingPrescriptions and
        /// DefaultFittingPrescription are optional.
        /// </summary>
        private void LoadProtocolSettings(XmlElement settings)
        {
            DisplayCombinedScreen = bool.Parse(XmlHelper.SelectSingleNode(settings, "DisplayCombinedScreen").InnerText);
            Readonly = bool.Parse(XmlHelper.SelectSingleNode(settings, "ReadOnly").InnerText);
            printTemplateID = XmlHelper.ReadValue(settings, "PrintTemplateID", "");
            DisableFittingPrescriptions = bool.Parse(XmlHelper.ReadValue(settings, "DisableFittingPrescriptions", "false"));

            XmlElement prescription = XmlHelper.SelectSingleNode(settings, "DefaultFittingPrescription");
            if (prescription != null && prescription.FirstChild is XmlElement)
            {
                FittingPrescriptionType type = (FittingPrescriptionType)Enum.Parse(typeof(FittingPrescriptionType), prescription.FirstChild.LocalName);
                targetSettings = type == FittingPrescriptionType.DSLMIO
                                     ? (TargetSettingsCommon)new TargetSettingsDSLmio()
                                     : new TargetSettimgsNAL_NL1();
                targetSettings.LoadSettings(prescription);
            }
        }

        /// <summary>
        /// Makes the setup of the test type named by the element and reads it.
        /// </summary>
        private void AddNewTestFromXML(XmlElement typeElement)
        {
            REMTestType type = (REMTestType)Enum.Parse(typeof(REMTestType), typeElement.LocalName, false);
            TestSetup setup;
            switch (type)
            {
                case REMTestType.RECD:
                    setup = new TestSetupRECD(type);
                    break;
                case REMTestType.InputOutput:
                    setup = new TestSetupInputOutput(type);
                    break;
                case REMTestType.Pause:
                    setup = new TestSetupPause(type);
                    break;
                case REMTestType.VisibleSpeech:
                    setup = new TestSetupVisibleSpeech(type);
                    break;
                case REMTestType.SpeechMap:
                    setup = new TestSetupSpeechMap(type);
                    break;
                case REMTestType.ResponseGainInputOutput:
                    setup = new TestSetupResponseGainInputOutput();
                    break;
                default:
                    setup = new TestSetupCommon(type);
                    break;
            }
            setup.LoadSettings(typeElement, false);
            if (Readonly)
            {
                setup.Readonly = true;
            }
            listTests.Add(setup);
        }
    }
}
