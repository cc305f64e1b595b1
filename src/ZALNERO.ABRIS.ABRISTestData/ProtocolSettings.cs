/*
 * Holds one test protocol's settings as public fields and converts them to and from XML.
 * LoadFromXML requires a "Protocol" element and reads its Region, ProtocolName, Settings and
 * Test/Settings/TypeSettings/ABRIS children into the fields. SaveToXML writes the same tree under
 * a given parent, creating a GUID first if none is set. Copy builds a new instance from most
 * fields, Restorepoint stores such a copy, and Restore writes part of it back, so Restorepoint has
 * to run before Restore. Load and save errors inside the XML handling are reported through
 * MessageHandler and not rethrown.
 */
using ZALNERO.ABRIS.ABRISCommon;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using System;
using System.Xml;

namespace ZALNERO.ABRIS.ABRISTestData
{
    /// <summary>
    /// Contains all protocol settings.
    /// These settings can be loaded from an xml file, and the user interface can be adjusted accordingly.
    /// </summary>
    public class ProtocolSettings : XMLInterface
    {
        /// <summary>
        /// The four choice arrays are only exposed through the read-only properties below; nothing
        /// in this class checks the fields against them, so a loaded value outside a list is kept
        /// as read.
        /// </summary>
        private int[] intensityChoices = { 30, 35, 40 };
        private double[] rejectionLevelChoices = { 2.5, 5, 10, 15, 20, 30, 40, 50, 60, 70, 80 };
        private int[] timeoutChoices = { 60, 120, 180, 240, 300, 360, 420, 480, 540, 600 };
        private int[] residualNoiseChoices = { 5, 10, 20, 30, 40, 50, 60, 70, 80 };
        private StimuliType stimulitype;
        /// <summary>
        /// Set only by LoadFromXML, and only when a DataCompatability node exists; otherwise it
        /// keeps its previous value, which on a new instance is the enum's default.
        /// </summary>
        private DataCompatability compatability;

        public string testname = "";
        public int NBFrequency1 = 1000;
        public int NBFrequency2 = 2000;
        public int intensity1 = ABRISConstants.defaultStimulusIntensity;
        public int intensity2 = ABRISConstants.defaultStimulusIntensity;
        public bool useAGC = true;
        public double rejectionLevel = 40;
        public bool allowRejectionLevelChange = true;
        public bool useWeighting = true;
        public bool enablePassRefer = false;
        public bool testSimultaniously;
        public bool autoStart = true;
        /// <summary>
        /// A new instance starts with autoStart true and 30 seconds here, while LoadDefault sets
        /// autoStart false and ABRISConstants.defaultTimeLimit, so the two starting states differ.
        /// </summary>
        public int timeOutSec = 30;
        public int residualNoiseLimit = 0;
        public bool showEEGAsCurve;
        public bool showDetectionAsCurve;
        public string printTemplateID = "";
        public bool isReadOnly = false;
        public bool isVisible = true;
        public bool isNew = false;
        public ProtocolType type = ProtocolType.Undefined;
        public bool printToPDF = false;
        /// <summary>
        /// Empty until LoadFromXML reads it or SaveToXML generates one; Copy carries it over, so a
        /// copy shares the same GUID.
        /// </summary>
        public string GUID = "";
        public RegionCode region = RegionCode.Neutral;
        /// <summary>
        /// Written by SaveToXML as a Version attribute on the parent node, but LoadFromXML never
        /// reads it back.
        /// </summary>
        public string abrisXMLVersion = "1.00";
        /// <summary>
        /// Every method here that touches this flag sets it to true, each only on success in the
        /// XML methods.
        /// </summary>
        public bool isSaved = true;
        /// <summary>
        /// Null until Restorepoint runs; Restore dereferences it, so calling Restore first throws a
        /// NullReferenceException.
        /// </summary>
        ProtocolSettings restoreSettings;
        public ProtocolSettings()
        {
        }

        public StimuliType Stimulitype { get { return stimulitype; } set { stimulitype = value; } }
        public DataCompatability DataCompatability { get { return compatability; } set { compatability = value; } }
        public string PrintTemplateID { get { return printTemplateID; } set { printTemplateID = value; } }
        public int[] IntensityChoices { get { return intensityChoices; } }
        public double[] RejectionLevelChoices { get { return rejectionLevelChoices; } }
        public int[] TimeoutChoices { get { return timeoutChoices; } }
        public int[] ResidualNoiseChoices { get { return residualNoiseChoices; } }

        /// <summary>
        /// Load default test settings
        /// </summary>
        public void LoadDefault()
        {
            // NBFrequency1/2, GUID, region, printTemplateID, compatability, isVisible, isNew and
            // printToPDF are not reset here and keep their current values.
            testname = "";
            stimulitype = StimuliType.CLICK;
            intensity1 = ABRISConstants.defaultStimulusIntensity;
            intensity2 = ABRISConstants.defaultStimulusIntensity;
            useAGC = true;
            rejectionLevel = 40;
            allowRejectionLevelChange = true;
            useWeighting = true;
            enablePassRefer = false;

            testSimultaniously = true;
            autoStart = false;
            timeOutSec = ABRISConstants.defaultTimeLimit;
            residualNoiseLimit = 0;
            showEEGAsCurve = true;
            showDetectionAsCurve = true;

            isReadOnly = false;
            type = ProtocolType.Undefined;

            isSaved = true;

        }

        /// <summary>
        /// Each read builds a new instance. type is forced to Undefined and isSaved to true, while
        /// region, compatability, isVisible, isNew, printToPDF and abrisXMLVersion are not copied
        /// and take the new instance's initial values.
        /// </summary>
        public ProtocolSettings Copy { get { return new ProtocolSettings()
            {   testname = this.testname,
                stimulitype = this.stimulitype,
                NBFrequency1 = this.NBFrequency1,
                NBFrequency2 = this.NBFrequency2,
                intensity1 = this.intensity1,
                intensity2 = this.intensity2,
                useAGC = this.useAGC,
                rejectionLevel = this.rejectionLevel,
                allowRejectionLevelChange = this.allowRejectionLevelChange,
                useWeighting = this.useWeighting,
                enablePassRefer = this.enablePassRefer,
                testSimultaniously = this.testSimultaniously,
                autoStart = this.autoStart,
                timeOutSec = this.timeOutSec,
                residualNoiseLimit = this.residualNoiseLimit,
                showEEGAsCurve = this.showEEGAsCurve,
                showDetectionAsCurve = this.showDetectionAsCurve,
                isReadOnly = this.isReadOnly,
                type = ProtocolType.Undefined,
                isSaved = true,
                GUID = this.GUID,
                printTemplateID = this.printTemplateID
            };
        } }

        public void Restorepoint()
        {
            // The snapshot is a separate object, so later changes to this instance's fields do not
            // alter it.
            restoreSettings = Copy;
        }

        public void Restore()
        {
            // Only these thirteen fields are written back. For example, if stimulitype, autoStart,
            // showEEGAsCurve or NBFrequency1 changed after Restorepoint, they stay changed.
            allowRejectionLevelChange = restoreSettings.allowRejectionLevelChange;
            intensity1 = restoreSettings.intensity1;
            intensity2 = restoreSettings.intensity2;
            rejectionLevel = restoreSettings.rejectionLevel;
            residualNoiseLimit = restoreSettings.residualNoiseLimit;
            showDetectionAsCurve = restoreSettings.showDetectionAsCurve;
            testname = restoreSettings.testname;
            testSimultaniously = restoreSettings.testSimultaniously;
            enablePassRefer = restoreSettings.enablePassRefer;
            timeOutSec = restoreSettings.timeOutSec;
            useAGC = restoreSettings.useAGC;
            useWeighting = restoreSettings.useWeighting;
            printTemplateID = restoreSettings.printTemplateID;

        }

        /// <summary>
        /// Load an xml protocol
        /// </summary>
        /// <param name="element">The protocol node to load</param>
        public override void LoadFromXML(XmlElement element)
        {
            // This check sits outside the try block, so a wrong element name reaches the caller as
            // an exception instead of being reported.
            if (element.Name != "Protocol")
            {
                throw new Exception("Invalid input");
            }

            // If a lookup returns nothing or a value fails to parse, the exception is caught
            // below. Fields assigned before that point keep their new values and later ones keep
            // their old ones, and isSaved is left as it was.
            try
            {
                region = (RegionCode)Enum.Parse(typeof(RegionCode), XmlHelper.SelectSingleNode(element, "Region").InnerText);
                XmlElement protocolNode = XmlHelper.SelectSingleNode(element, "ProtocolName");
                testname = protocolNode.InnerText;
                // The GUID is taken from the first attribute by position, not by name; SaveToXML
                // writes "guid" as the only attribute on ProtocolName.
                GUID = protocolNode.Attributes[0].InnerText;

                XmlElement settingNode = XmlHelper.SelectSingleNode(element, "Settings");
                isReadOnly = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(settingNode, "ReadOnly").InnerText);
                printTemplateID = XmlHelper.SelectSingleNode(settingNode, "PrintTemplateID").InnerText;

                XmlElement testNode = XmlHelper.SelectSingleNode(element, "Test");
                XmlElement testsettingNode = XmlHelper.SelectSingleNode(testNode, "Settings");
                XmlElement typesettingNode = XmlHelper.SelectSingleNode(testsettingNode, "TypeSettings");
                XmlElement abrisNode = XmlHelper.SelectSingleNode(typesettingNode, "ABRIS");

                stimulitype = (StimuliType)Enum.Parse(typeof(StimuliType), XmlHelper.SelectSingleNode(abrisNode, "Stimulitype").InnerText);
                // NBFrequency1/2, Intensity2 and EnablePassRefer are read through ReadValue with a
                // fallback value, unlike the other elements, which must be present.
                NBFrequency1 = XmlHelper.ReadValue(abrisNode, "NBFrequency1", 1000);
                NBFrequency2 = XmlHelper.ReadValue(abrisNode, "NBFrequency2", 2000);
                intensity1 = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(abrisNode, "Intensity").InnerText);
                // The fallback is the intensity just read: an Intensity of 35 with no Intensity2
                // element gives both intensities 35.
                intensity2 = XmlHelper.ReadValue(abrisNode, "Intensity2", intensity1);
                useAGC = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(abrisNode, "UseAGC").InnerText);
                // The InputLevel element feeds rejectionLevel. XmlConvert parses it
                // culture-independently, matching the XmlConvert.ToString used when saving.
                rejectionLevel = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(abrisNode, "InputLevel").InnerText);
                allowRejectionLevelChange = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(abrisNode, "AllowInputLevelChange").InnerText);
                useWeighting = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(abrisNode, "UseWeighting").InnerText);
                enablePassRefer = XmlHelper.ReadValue(abrisNode, "EnablePassRefer", false);
                testSimultaniously = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(abrisNode, "TestSimultaniously").InnerText);
                autoStart = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(abrisNode, "AutoStart").InnerText);
                timeOutSec = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(abrisNode, "TimeOutSec").InnerText);
                residualNoiseLimit = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(abrisNode, "ResidualNoise").InnerText);
                showEEGAsCurve = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(abrisNode, "ShowEEGAsCurve").InnerText);
                showDetectionAsCurve = XmlConvert.ToBoolean(XmlHelper.SelectSingleNode(abrisNode, "ShowDetectionAsCurve").InnerText);
                XmlElement dataCompNode = XmlHelper.SelectSingleNode(abrisNode, "DataCompatability");
                if (dataCompNode != null)
                {
                    // An unknown name makes Enum.Parse throw, which ends the load through the
                    // catch below.
                    compatability = (DataCompatability)Enum.Parse(typeof(DataCompatability), dataCompNode.InnerText);
                }
                isSaved = true;
            }
            catch (Exception ex)
            {
                // Load failures are reported at MAJOR priority and swallowed, so callers cannot
                // tell from the return that loading stopped part way.
                MessageHandler.Instance().Report("Error loading protocol", ErrorPriority.MAJOR, ex);
            }
        }

        /// <summary>
        /// Save the current protocol to the xml element
        /// </summary>
        /// <param name="parent">Node where to place the protocol</param>
        public override void SaveToXML(XmlElement parent)
        {
            // The GUID is created before the try block, so it stays on the object even if saving
            // then fails, and later saves reuse it.
            if (GUID == "")
            {
                GUID = Guid.NewGuid().ToString();
            }
            try
            {
                // The Version attribute goes on the parent node, not on the Protocol element
                // created next.
                XmlHelper.AddAttribute(parent, "Version", abrisXMLVersion);
                XmlElement protocolNode = XmlHelper.AddElement(parent, "Protocol");
                XmlElement names = XmlHelper.AddElement(protocolNode, "ProtocolName", testname);
                XmlHelper.AddAttribute(names, "guid", GUID);
                XmlHelper.AddElement(protocolNode, "Region", region.ToString());
                XmlElement settingNode = XmlHelper.AddElement(protocolNode, "Settings");
                // Booleans are lowercased because XmlConvert.ToBoolean in LoadFromXML accepts
                // "true" and "false" but not the "True" and "False" that bool.ToString produces.
                XmlHelper.AddElement(settingNode, "ReadOnly", isReadOnly.ToString().ToLower());
                XmlHelper.AddElement(settingNode, "PrintTemplateID", printTemplateID);

                XmlElement testNode = XmlHelper.AddElement(protocolNode, "Test");
                // TestName is written here, but LoadFromXML takes testname from ProtocolName and
                // never reads this element.
                XmlHelper.AddElement(testNode, "TestName", testname);
                XmlElement testsettingNode = XmlHelper.AddElement(testNode, "Settings");
                XmlElement typesettingNode = XmlHelper.AddElement(testsettingNode, "TypeSettings");
                XmlElement abrisNode = XmlHelper.AddElement(typesettingNode, "ABRIS");
              
                XmlHelper.AddElement(abrisNode, "Stimulitype", stimulitype.ToString());
                XmlHelper.AddElement(abrisNode, "NBFrequency1", NBFrequency1.ToString());
                XmlHelper.AddElement(abrisNode, "NBFrequency2", NBFrequency2.ToString());
                XmlHelper.AddElement(abrisNode, "Intensity", intensity1.ToString(System.Globalization.CultureInfo.InvariantCulture));
                XmlHelper.AddElement(abrisNode, "Intensity2", intensity2.ToString(System.Globalization.CultureInfo.InvariantCulture));
                XmlHelper.AddElement(abrisNode, "UseAGC", useAGC.ToString(System.Globalization.CultureInfo.InvariantCulture).ToLower());
                XmlHelper.AddElement(abrisNode, "InputLevel", XmlConvert.ToString(rejectionLevel));
                XmlHelper.AddElement(abrisNode, "AllowInputLevelChange", allowRejectionLevelChange.ToString(System.Globalization.CultureInfo.InvariantCulture).ToLower());
                XmlHelper.AddElement(abrisNode, "UseWeighting", useWeighting.ToString(System.Globalization.CultureInfo.InvariantCulture).ToLower());
                XmlHelper.AddElement(abrisNode, "EnablePassRefer", enablePassRefer.ToString(System.Globalization.CultureInfo.InvariantCulture).ToLower());
                XmlHelper.AddElement(abrisNode, "TestSimultaniously", testSimultaniously.ToString(System.Globalization.CultureInfo.InvariantCulture).ToLower());
                XmlHelper.AddElement(abrisNode, "AutoStart", autoStart.ToString(System.Globalization.CultureInfo.InvariantCulture).ToLower());
                XmlHelper.AddElement(abrisNode, "TimeOutSec", timeOutSec.ToString(System.Globalization.CultureInfo.InvariantCulture));
                XmlHelper.AddElement(abrisNode, "ResidualNoise", residualNoiseLimit.ToString());
                XmlHelper.AddElement(abrisNode, "ShowEEGAsCurve", showEEGAsCurve.ToString(System.Globalization.CultureInfo.InvariantCulture).ToLower());
                XmlHelper.AddElement(abrisNode, "ShowDetectionAsCurve", showDetectionAsCurve.ToString(System.Globalization.CultureInfo.InvariantCulture).ToLower());
                // Always written, although LoadFromXML treats this element as optional.
                XmlHelper.AddElement(abrisNode, "DataCompatability", compatability.ToString());
                
                isSaved = true;
            }
            catch (Exception ex)
            {
                // Save failures are reported at MIDDLE priority and not rethrown, leaving isSaved
                // unchanged.
                MessageHandler.Instance().Report("Error saving protocol", ErrorPriority.MIDDLE, ex);
            }
        }
    }
}
