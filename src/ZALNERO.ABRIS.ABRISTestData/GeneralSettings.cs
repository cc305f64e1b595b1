/*
 * Keeps one shared set of test settings (left and right transducer, last active protocol, hidden
 * protocol GUIDs, introduction-dialog flag and the nested guidance settings) and moves them to and
 * from a Settings XML element. Transducer choices made here come from two eight-slot tables, one
 * per ear, which LoadTransducers fills and GetTransducerObj searches. The constructor leaves every
 * slot null, so LoadFromXML or LoadDefault must run before GetTransducerObj or the HardwareType
 * setter. The hardware type decides what SaveToXML writes for the transducers, and on Titan
 * hardware the right ear follows the left.
 */
using System;
using System.Collections.Generic;
using ZALNERO.ABRIS.ABRISCommon;
using System.Drawing;
using System.Xml;
using System.IO;
using ZALNERO.ABRIS.ABRISTestData.Properties;
using ZenveNo.XmlTools;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.ABRIS.ABRISTestData
{
    public class GeneralSettings : XMLInterface
    {
        /// <summary>
        /// Size of both lookup tables; the last slot, index 7, is the entry GetTransducerObj
        /// returns when a type is not found.
        /// </summary>
        private const int NoOfTransducers = 8;
        private ABRISHardware hardwaretype;
        /// <summary>
        /// Created on the first Instance call and then returned to every caller; the constructor is
        /// private, so only Instance and Copy create objects.
        /// </summary>
        private static GeneralSettings instance;
        private TransducerObject leftTransducer = new TransducerObject();
        private TransducerObject rightTransducer = new TransducerObject();
        public bool showIntroductionDialog = true;
        public string lastLoadedProtocolGUID = "";
        private List<string> hiddenprotocolguids = new List<string>();
        /// <summary>
        /// Constructing this also runs the GuidanceSettings constructor, which creates the guidance
        /// image folder if it is missing.
        /// </summary>
        public GuidanceSettings guidanceSettings = new GuidanceSettings();
        /// <summary>
        /// Set true after a successful load or save; Copy returns an object with it set false.
        /// </summary>
        public bool isSaved = true;

        public bool isLoaded;

        /// <summary>
        /// Parallel tables indexed alike: slot i in both holds the same transducer type, with the
        /// left-ear or right-ear image. Entries stay null until LoadTransducers runs.
        /// </summary>
        TransducerObject[] leftTransducers = new TransducerObject[NoOfTransducers];
        TransducerObject[] rightTransducers = new TransducerObject[NoOfTransducers];

        private GeneralSettings() { }

        /// <summary>
        /// Returns the single shared object, creating it on first use; creation does not fill the
        /// transducer tables.
        /// </summary>
        public static GeneralSettings Instance()
        {
            if (instance == null)
            {
                instance = new GeneralSettings();
            }
            return instance;
        }

        /// <summary>
        /// Builds a separate object with the current transducer selections and introduction flag.
        /// Every other field keeps its initial value, so the copy has an empty hidden list, a fresh
        /// GuidanceSettings, the enum's default hardware type and unfilled tables, and it starts
        /// marked unsaved.
        /// </summary>
        public GeneralSettings Copy()
        {
            return new GeneralSettings() 
            { 
                isSaved = false, 
                leftTransducer = this.leftTransducer, 
                rightTransducer = this.rightTransducer,
                showIntroductionDialog = this.showIntroductionDialog
            };
        }

        #region XMLInterface implementation
        public override void LoadFromXML(XmlElement element)
        {
            // Tables are filled before the name check so GetTransducerObj below, and LoadDefault
            // in the catch, have entries to return.
            LoadTransducers();

            // A wrong root name throws outside the try, so it reaches the caller instead of
            // falling back to defaults.
            if (element.Name != "Settings")
            {
                throw new Exception("Invalid input");
            }
            try
            {
                
                lastLoadedProtocolGUID = XmlHelper.SelectSingleNode(element, "LastActiveProtocol").InnerText;
                // Enum.Parse throws on text that names no TransducerType, and Convert.ToBoolean
                // below throws on text other than true or false in any letter case; either sends
                // control to the catch.
                leftTransducer = GetTransducerObj(
                    (TransducerType)Enum.Parse(typeof(TransducerType), XmlHelper.SelectSingleNode(element, "LeftTransducer").InnerText), EarSide.Left);
                rightTransducer = GetTransducerObj(
                    (TransducerType)Enum.Parse(typeof(TransducerType), XmlHelper.SelectSingleNode(element, "RightTransducer").InnerText), EarSide.Right);
                showIntroductionDialog = System.Convert.ToBoolean(XmlHelper.SelectSingleNode(element, "ShowGuidance").InnerText);

                // The guidance block is optional; when it is absent the current guidanceSettings
                // values are kept.
                XmlElement guidancenode = XmlHelper.SelectSingleNode(element, "GuidanceSettings");
                if (guidancenode != null)
                {
                    guidanceSettings.LoadFromXML(guidancenode);
                }

                XmlElement PrintToFileNode = XmlHelper.SelectSingleNode(element, "PrintToFileSettings");


                isSaved = true;
                isLoaded = true;
            }
            catch (Exception e)
            {
                // Values read before the failure, such as the protocol GUID, stay set. LoadDefault
                // then puts both ears on the Unknown table entry and marks the settings loaded,
                // while isSaved keeps its previous value.
                MessageHandler.Instance().Report("Error loading settings", ErrorPriority.MAJOR, e);
                LoadDefault();
            }
        }

        public override void SaveToXML(XmlElement parent)
        {
            try
            {
                XmlElement settingsRoot = XmlHelper.AddElement(parent, "Settings");
                XmlHelper.AddElement(settingsRoot, "LastActiveProtocol", lastLoadedProtocolGUID);

                // Written as an empty container even when no GUIDs are hidden, with one Guid child
                // per entry in list order.
                XmlElement hiddenProtElements = XmlHelper.AddElement(settingsRoot, "HiddenProtocols", "");
                foreach (string guid in hiddenprotocolguids)
                {
                    XmlHelper.AddElement(hiddenProtElements, "Guid", guid);
                }

                // For Titan both elements carry the left ear's type, matching the HardwareType
                // setter that keeps the right ear in step with the left.
                if (hardwaretype == ABRISHardware.Titan)
                {
                    XmlHelper.AddElement(settingsRoot, "LeftTransducer", leftTransducer.transducer.ToString());
                    XmlHelper.AddElement(settingsRoot, "RightTransducer", leftTransducer.transducer.ToString());
                }
                else if (hardwaretype == ABRISHardware.Eris)
                {
                    // Unknown parses back to TransducerType.Unknown in LoadFromXML, so Eris
                    // settings reload with both ears on the Unknown entry.
                    XmlHelper.AddElement(settingsRoot, "LeftTransducer", "Unknown");
                    XmlHelper.AddElement(settingsRoot, "RightTransducer", "Unknown");
                }
                else
                {
                    XmlHelper.AddElement(settingsRoot, "LeftTransducer", "TDH39");
                    XmlHelper.AddElement(settingsRoot, "RightTransducer", "TDH39");                    
                }

                // Written lowercase in invariant culture, e.g. true, which Convert.ToBoolean reads
                // back.
                XmlHelper.AddElement(settingsRoot, "ShowGuidance", showIntroductionDialog.ToString(System.Globalization.CultureInfo.InvariantCulture).ToLower());

                guidanceSettings.SaveToXML(settingsRoot);

                // Only reached when every element was added; on an exception the error is
                // reported, isSaved keeps its old value and the elements added so far stay under
                // parent.
                isSaved = true;
            }
            catch (Exception e)
            {
                MessageHandler.Instance().Report("Error saving settings", ErrorPriority.MAJOR, e);
            }
        }

        public void LoadDefault()
        {
            LoadTransducers();
            leftTransducer = GetTransducerObj(TransducerType.Unknown, EarSide.Left);
            rightTransducer = GetTransducerObj(TransducerType.Unknown, EarSide.Right);
            isLoaded = true;
        }
        #endregion

        /// <summary>
        /// Reverses GetImageString: each character of the decoded text becomes one byte, so every
        /// character must be at most 255 or Convert.ToByte throws, and the bytes are then read as
        /// an image stream.
        /// </summary>
        System.Drawing.Image GetImage(string base64Text)
        {
            string decodedText = XmlHelper.Base64Decode(base64Text);
            byte[] im = new byte[decodedText.Length];
            for (int i = 0; i < decodedText.Length; i++)
            {
                im[i] = Convert.ToByte(decodedText[i]);
            }
            MemoryStream ms = new MemoryStream(im);
            return System.Drawing.Image.FromStream(ms);
        }
        /// <summary>
        /// Saves the image as PNG, maps each byte 0 to 255 to the character with that code, then
        /// base64-encodes the resulting string through XmlHelper.
        /// </summary>
        string GetImageString(System.Drawing.Image im)
        {
            MemoryStream ms = new MemoryStream();
            im.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            ms.Position = 0;
            byte[] result = ms.ToArray();
            string binaryText = "";
            for (int i = 0; i < result.Length; i++)
            {
                binaryText += Convert.ToChar(result[i]);
            }
            return XmlHelper.base64Encode( binaryText);
        }

        /// <summary>
        /// Rebuilds both tables with new objects on each call, so entries handed out earlier are no
        /// longer in the tables. NoTransducer must stay in the last slot because GetTransducerObj
        /// falls back to that index.
        /// </summary>
        private void LoadTransducers()
        {
            for (int i = 0; i < NoOfTransducers; i++)
            {
                leftTransducers[i] = new TransducerObject();
                rightTransducers[i] = new TransducerObject();
            }

            // Supported transducers
            //BERAPHONE
            leftTransducers[0].transducer = TransducerType.BERAPhone;
            leftTransducers[0].transducerImage = Resources.BERAphone_left;
            rightTransducers[0].transducer = TransducerType.BERAPhone;
            rightTransducers[0].transducerImage = Resources.BERAphone_right;

            //INSERT
            leftTransducers[1].transducer = TransducerType.EARABR;
            // Slots 1 and 5 both hold EARABR; because GetTransducerObj returns the first match,
            // EARABR always resolves to slot 1 with the insert images.
            leftTransducers[1].transducerImage = Resources.LeftInsert;
            rightTransducers[1].transducer = TransducerType.EARABR;
            rightTransducers[1].transducerImage = Resources.RightInsert;

            //NOT SUPPPORTED
            leftTransducers[2].transducer = TransducerType.Unknown;
            // Slot 2 is the first Unknown entry, so a lookup for Unknown returns slot 2; slot 7 is
            // reached only through the no-match return in GetTransducerObj.
            leftTransducers[2].transducerImage = Resources.Unknown;
            rightTransducers[2].transducer = TransducerType.Unknown;
            rightTransducers[2].transducerImage = Resources.Unknown;

            //MUFFIN_1002181
            leftTransducers[3].transducer = TransducerType.EarMuffin;
            leftTransducers[3].transducerImage = Resources.MuffinLeft2;
            rightTransducers[3].transducer = TransducerType.EarMuffin;
            rightTransducers[3].transducerImage = Resources.MuffinRight2;

            //MUFFIN_0999991
            leftTransducers[4].transducer = TransducerType.IOW;
            leftTransducers[4].transducerImage = Resources.IOWLeft;
            rightTransducers[4].transducer = TransducerType.IOW;
            rightTransducers[4].transducerImage = Resources.IOWRight;

            //ER3A
            leftTransducers[5].transducer = TransducerType.EARABR;
            leftTransducers[5].transducerImage = Resources.Unknown;
            rightTransducers[5].transducer = TransducerType.EARABR;
            rightTransducers[5].transducerImage = Resources.Unknown;

            //TDH39
            leftTransducers[6].transducer = TransducerType.TDH39;
            leftTransducers[6].transducerImage = Resources.TDH39_left;
            rightTransducers[6].transducer = TransducerType.TDH39;
            rightTransducers[6].transducerImage = Resources.TDH39_right;

            //NoTransducers (must be las in array)
            leftTransducers[7].transducer = TransducerType.Unknown;
            leftTransducers[7].transducerImage = Resources.Unknown;
            rightTransducers[7].transducer = TransducerType.Unknown;
            rightTransducers[7].transducerImage = Resources.Unknown;
        }

        /// <summary>
        /// Matches on the left table's types, which equal the right table's at each index, and
        /// returns that slot from the requested ear's table. Example: TDH39 with Right matches slot
        /// 6 and returns rightTransducers[6] with the right TDH39 image. A type with no match
        /// returns rightTransducers[7]. LoadTransducers must have run first, because reading the
        /// transducer field of a null slot throws.
        /// </summary>
        public TransducerObject GetTransducerObj(TransducerType tr , EarSide side)
        {
            for (int i = 0; i < NoOfTransducers; i++)
            {
                if (tr == leftTransducers[i].transducer)
                {
                    if (side == EarSide.Left)
                    {
                        return leftTransducers[i];
                    }
                    else
                    {
                        return rightTransducers[i];
                    }
                    
                }
            }
            return rightTransducers[NoOfTransducers-1]; //NoTransducers last in list
        }

        public TransducerObject LeftTransducer
        {
            get { return leftTransducer; }
            set { leftTransducer = value; }
        }

        public TransducerObject RightTransducer
        {
            get { return rightTransducer; }
            set { rightTransducer = value; }
        }

        public List<string> HiddenProtocolGUIDs
        {
            // The setter replaces the list that SaveToXML iterates.
            get { return hiddenprotocolguids; }
            set { hiddenprotocolguids = value; }
        }

        public ABRISHardware HardwareType { 
            get {return hardwaretype;}
            set {
                hardwaretype = value;
                // On Titan the right ear is re-resolved to the right-table entry for the left
                // ear's type; for example, a left EarMuffin on slot 3 gives rightTransducers[3].
                // This needs filled tables. Other hardware leaves both ears unchanged.
                if (value == ABRISHardware.Titan) {
                    //Update transducer settings
                    rightTransducer = GetTransducerObj(leftTransducer.transducer, EarSide.Right);
                }
            }
        }

        

    }
}
