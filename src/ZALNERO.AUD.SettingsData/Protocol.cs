/*
 * Holds one audiometry protocol as thirteen per-test setup objects plus name, Guid, flags and
 * print-template choice, and moves it to and from XML. The constructor allocates every setup, and
 * Load, GetSettingsAsXml and Clone dereference each of them without null checks, so they expect an
 * instance that ClearProtocol has not emptied. Load reads a parent whose "Settings" child holds
 * one named element per setup, plus ReadOnly and PrintTemplateID. GetSettingsAsXml writes those
 * same children directly under the element it is given, so the caller supplies the "Settings"
 * wrapper. Setting PrintTemplateID on a factory protocol sets the user-defined-template flag, and
 * that setter raises the save-request event.
 */
using System;
using System.Xml;

using ZenveNo.XmlTools;
using ZenveNo.DatabaseInterface;

namespace ZALNERO.AUD.SettingsData
{
    public class Protocol : ICloneable
    {
        /// <summary>
        /// Raised with no arguments every time FactoryProtocolUserDefinedPrintTemplate is assigned,
        /// including indirectly through PrintTemplateID on a factory protocol, so handlers must
        /// read whatever state they need from the protocol itself.
        /// </summary>
        public event FactoryProtocolUserDefinedPrintTemplateSaveRequestDelegate FactoryProtocolUserDefinedPrintTemplateSaveRequest;

        /// <summary>
        /// Allocates all thirteen setups so that loading, saving and cloning can call into each one
        /// directly.
        /// </summary>
        public Protocol()
        {
            common = new CommonSetup();
            tone = new ToneSetup();
            speech = new SpeechSetup();
            quicksin = new QuickSinSetup();
            mld = new MLDSetup();
            weber = new WeberSetup();
            sisi = new SISISetup();
            hls = new HLSSetup();
            mha = new MHASetup();
            knaster = new KnasterSetup();
            wsss = new WaveSpeechSettingsSetup();
            mfs = new MultifrequencySetup();
            hfs = new HighfrequencySetup();
        }

        /// <summary>
        /// Clears AudiometerKeyboardSettings on eight of the setups and then drops them; common,
        /// tone, wave speech, multifrequency and high-frequency setups stay allocated. After this
        /// call, Load, GetSettingsAsXml and Clone dereference the nulled fields, so the instance
        /// should not be used for them again.
        /// </summary>
        public void ClearProtocol()
        {
            if (quicksin != null)
            {
                quicksin.AudiometerKeyboardSettings = null;
                quicksin = null;
            }
            if (speech != null)
            {
                speech.AudiometerKeyboardSettings = null;
                speech = null;
            }
            if (mld != null)
            {
                mld.AudiometerKeyboardSettings = null;
                mld = null;
            }
            if (weber != null)
            {
                weber.AudiometerKeyboardSettings = null;
                weber = null;
            }
            if (sisi != null)
            {
                sisi.AudiometerKeyboardSettings = null;
                sisi = null;
            }
            if (hls != null)
            {
                hls.AudiometerKeyboardSettings = null;
                hls = null;
            }
            if (mha != null)
            {
                mha.AudiometerKeyboardSettings = null;
                mha = null;
            }
            if (knaster != null)
            {
                knaster.AudiometerKeyboardSettings = null;
                knaster = null;
            }
        }

        /// <summary>
        /// Gets/Sets whether or not the protocol is visible to users
        /// </summary>
        public bool Visible
        {
            get { return this.isVisible; }
            set { this.isVisible = value; }
        }
        /// <summary>
        /// New protocols start visible.
        /// </summary>
        private bool isVisible = true;

        /// <summary>
        /// Gets/Sets the market code for the Protocol
        /// </summary>
        public ZenveNo.GeneralSuiteAndModuleInterface.RegionCode Market
        {
            get { return this.market; }
            set { this.market = value; }
        }
        /// <summary>
        /// Starts as Undefined until a caller assigns a market.
        /// </summary>
        private ZenveNo.GeneralSuiteAndModuleInterface.RegionCode market = ZenveNo.GeneralSuiteAndModuleInterface.RegionCode.Undefined;

        /// <summary>
        /// Gets/Sets if the protocol is a factory-level protocol.
        /// </summary>
        public bool FactoryProtocol
        {
            get { return this.factoryProtocol; }
            set { this.factoryProtocol = value; }
        }

        /// <summary>
        /// Gets/Sets if the protocol is a factory protocol and it should use
        /// a user defined print template instead of its normal one.
        /// </summary>
        public bool FactoryProtocolUserDefinedPrintTemplate
        {
            get { return this.factoryProtocolUserDefinedPrintTemplate; }
            set
            {
                // The value is stored before the event fires, so a handler that reads the property
                // sees the new value; the event fires even when the value did not change.
                this.factoryProtocolUserDefinedPrintTemplate = value;
                if (this.FactoryProtocolUserDefinedPrintTemplateSaveRequest != null)
                    this.FactoryProtocolUserDefinedPrintTemplateSaveRequest();
            }
        }
        

        /// <summary>
        /// Gets/Sets the print template ID to use for this protocol, equals string.Empty if
        /// the user wants to use the default print template.
        /// </summary>
        public string PrintTemplateID
        {
            get { return this.printTemplateID; }
            set
            {
                this.printTemplateID = value;

                // On a factory protocol any assignment, even string.Empty, also sets
                // FactoryProtocolUserDefinedPrintTemplate to true and so raises the save request;
                // on other protocols only the ID is stored.
                if (FactoryProtocol == true)
                    FactoryProtocolUserDefinedPrintTemplate = true;
            }
        }
        /// <summary>
        /// Empty means the default template; Load and GetSettingsAsXml use this field directly, so
        /// loading an ID neither sets the factory flag nor raises the event.
        /// </summary>
        private string printTemplateID = string.Empty;
        private bool factoryProtocolUserDefinedPrintTemplate = false;

        private bool readonlyProtocol = false;

        /// <summary>
        /// Gets/Sets whether the protocol is read-only.
        /// </summary>
        public bool Readonly
        {
            get { return this.readonlyProtocol; }
            set { this.readonlyProtocol = value; }
        }

        /// <summary>
        /// Only read by the PrintTemplateID setter; nothing here sets it from XML.
        /// </summary>
        private bool factoryProtocol = false;

        /// <summary>
        /// Gets/Set CommonSetup settings
        /// </summary>
        public CommonSetup CommonSettings
        {
            get { return this.common; }
            set { this.common = value; }
        }

        /// <summary>
        /// Gets/Sets ToneSetup settings
        /// </summary>
        public ToneSetup ToneSettings
        {
            get { return this.tone; }
            set { this.tone = value; }
        }

        /// <summary>
        /// Gets/Sets the MLDSetup settings
        /// </summary>
        public MLDSetup MLDSettings
        {
            get { return this.mld; }
            set { this.mld = value; }
        }

        /// <summary>
        /// Gets/Sets the WeberSetup settings
        /// </summary>
        public WeberSetup WeberSettings
        {
            get { return this.weber; }
            set { this.weber = value; }
        }

        /// <summary>
        /// Gets/Sets the SISISetup settings
        /// </summary>
        public SISISetup SISISettings
        {
            get { return this.sisi; }
            set { this.sisi = value; }
        }

        /// <summary>
        /// Gets/Sets SpeechSetup settings
        /// </summary>
        public SpeechSetup SpeechSettings
        {
            get { return this.speech; }
            set { this.speech = value; }
        }

        /// <summary>
        /// Gets/Sets QuickSinSetup settings
        /// </summary>
        public QuickSinSetup QuickSinSettings
        {
            get { return this.quicksin; }
            set { this.quicksin = value; }
        }

        /// <summary>
        /// Gets/Sets HLSSetup settings
        /// </summary>
        public HLSSetup HLSSettings
        {
            get { return this.hls; }
            set { this.hls = value; }
        }

        /// <summary>
        /// Gets/Sets MHASetup Settings
        /// </summary>
        public MHASetup MHASettings
        {
            get { return this.mha; }
            set { this.mha = value; }
        }

        /// <summary>
        /// Gets/Sets the KnasterSetup settings
        /// </summary>
        public KnasterSetup KnasterSettings
        {
            get { return this.knaster; }
            set { this.knaster = value; }
        }

        /// <summary>
        /// Gets/Sets the WaveSpeechSettingsSetup settings
        /// </summary>
        public WaveSpeechSettingsSetup WaveSpeechSettings
        {
            get { return this.wsss; }
            set { this.wsss = value; }
        }
        
        /// <summary>
        /// Gets/Sets the MultifrequencySetup settings
        /// </summary>
        public MultifrequencySetup MultifrequencySettings
        {
            get { return this.mfs; }
            set { this.mfs = value; }
        }
        
        /// <summary>
        /// Gets/Sets the HighFrequencySetup settings
        /// </summary>
        public HighfrequencySetup HighfrequencySettings
        {
            get { return this.hfs; }
            set { this.hfs = value; }
        }

        private CommonSetup common;
        private ToneSetup tone;
        private SpeechSetup speech;
        private QuickSinSetup quicksin;
        private MLDSetup mld;
        private WeberSetup weber;
        private SISISetup sisi;
        private HLSSetup hls;
        private MHASetup mha;
        private KnasterSetup knaster;
        private WaveSpeechSettingsSetup wsss;
        private MultifrequencySetup mfs;
        private HighfrequencySetup hfs;

        public string ProtocolName
        {
            get { return this.protocolName; }
            set { this.protocolName = value; }
        }
        /// <summary>
        /// Stays null until one of the LoadSettings overloads or a caller sets it, so ToString on a
        /// fresh instance returns null.
        /// </summary>
        private string protocolName = null;

        public bool Temporary
        {
            get { return this.isTemporary; }
            set { this.isTemporary = value; }
        }
        private bool isTemporary = false;

        public Guid Guid
        {
            get { return this.guid; }
            set { this.guid = value; }
        }

        /// <summary>
        /// Clone does not set this; MemberwiseClone copies the source's value, so a clone carries
        /// whatever the source held here.
        /// </summary>
        public Protocol ClonedFrom
        {
            get;
            set;
        }

        /// <summary>
        /// A new or cloned protocol keeps Guid.Empty until LoadSettings(XmlElement) or a caller
        /// assigns one.
        /// </summary>
        private Guid guid = Guid.Empty;

        /// <summary>
        /// Loads test settings from passed XmlElement
        /// </summary>
        /// <param name="parent">Xml element containing the settings</param>
        /// <returns>this</returns>
        public Protocol LoadSettings(XmlElement parent)
        {
            // Name and Guid both come from the ProtocolName child: its text is the name and its
            // "guid" attribute the identifier.
            this.ProtocolName = XmlHelper.SelectSingleNode(parent, "ProtocolName").InnerText;

            // GetAttribute returns an empty string when the attribute is absent, and the Guid
            // constructor throws FormatException for that or any malformed value, so the settings
            // are not loaded in that case.
            this.Guid = new Guid(XmlHelper.SelectSingleNode(
                parent, "ProtocolName").GetAttribute("guid"));

            this.Load(parent);
            return this;
        }

        /// <summary>
        /// Takes the name from the session and leaves Guid unchanged; the settings XML is parsed
        /// from the session's Settings stream.
        /// </summary>
        public Protocol LoadSettings(ISession theSession)
        {
            this.protocolName = theSession.Name;

            XmlDocument tempDoc = new XmlDocument();

            // Rewinds the stream so XmlDocument.Load parses it from the start even if it was read
            // or written before.
            theSession.Settings.Position = 0;
            tempDoc.Load(theSession.Settings);
            // The document's root element plays the role of parent, so the stored XML needs a
            // Settings child under its root.
            this.Load(tempDoc.DocumentElement);

            return this;
        }

        public void Load(XmlElement parent)
        {
            // A null or childless parent leaves every setting at its current value.
            if (parent == null || parent.ChildNodes.Count == 0)
                return;
            
            // Read before the emptiness check below, so a PrintTemplateID inside Settings is
            // applied even when the rest of Settings is skipped.
            if ( XmlHelper.SelectSingleNode( parent, "Settings/PrintTemplateID" ) != null )
                this.printTemplateID = XmlHelper.SelectSingleNode( parent, "Settings/PrintTemplateID" ).InnerText;

            // XmlElement.IsEmpty is true only for the self-closing form; a written-out empty
            // Settings element passes this check and each setup is asked to load from its missing
            // child.
            if (XmlHelper.SelectSingleNode(parent, "Settings") == null ||
                XmlHelper.SelectSingleNode(parent, "Settings").IsEmpty)
            {
                return;
            }

            // Each setup reads its own named child, so the order of these calls does not have to
            // match the order GetSettingsAsXml writes them in.
            WaveSpeechSettings.LoadSettings(XmlHelper.SelectSingleNode(parent, "Settings/WaveSpeechSettings"));
            MultifrequencySettings.LoadSettings(XmlHelper.SelectSingleNode(parent, "Settings/MultiFrequencySettings"));
            HighfrequencySettings.LoadSettings(XmlHelper.SelectSingleNode(parent, "Settings/HighFrequencySettings"));
            CommonSettings.LoadSettings(XmlHelper.SelectSingleNode(parent, "Settings/CommonSettings"));
            ToneSettings.LoadSettings(XmlHelper.SelectSingleNode(parent, "Settings/ToneSettings"));
            SpeechSettings.LoadSettings(XmlHelper.SelectSingleNode(parent, "Settings/SpeechSettings"));
            QuickSinSettings.LoadSettings(XmlHelper.SelectSingleNode(parent, "Settings/QuickSinSettings"));
            MLDSettings.LoadSettings(XmlHelper.SelectSingleNode(parent, "Settings/MLDSettings"));
            MHASettings.LoadSettings(XmlHelper.SelectSingleNode(parent, "Settings/MHASettings"));
            KnasterSettings.LoadSettings(XmlHelper.SelectSingleNode(parent, "Settings/KnasterSettings"));
            HLSSettings.LoadSettings(XmlHelper.SelectSingleNode(parent, "Settings/HLSSettings"));
            SISISettings.LoadSettings(XmlHelper.SelectSingleNode(parent, "Settings/SISISettings"));
            WeberSettings.LoadSettings(XmlHelper.SelectSingleNode(parent, "Settings/WeberSettings"));

            // bool.Parse accepts "true" or "false" in any case and throws FormatException
            // otherwise; a false value leaves an existing Readonly flag set rather than clearing
            // it.
            if (bool.Parse(XmlHelper.SelectSingleNode(parent, "Settings/ReadOnly").InnerText))
                Readonly = true;
        }

        /// <summary>
        /// Appends one child per setup plus ReadOnly and PrintTemplateID under parent and returns
        /// that same parent; includeImages and overrideProtocol are passed only to the tone
        /// settings.
        /// </summary>
        public XmlElement GetSettingsAsXml( XmlElement parent, bool includeImages, Protocol overrideProtocol )
        {
            XmlElement common = XmlHelper.AddElement( parent, "CommonSettings" );
            common = CommonSettings.GetSettingsAsXml(common);

            XmlElement tone = XmlHelper.AddElement( parent, "ToneSettings" );
            tone = ToneSettings.GetSettingsAsXml(tone, includeImages, overrideProtocol);

            XmlElement speech = XmlHelper.AddElement( parent, "SpeechSettings" );
            speech = SpeechSettings.GetSettingsAsXml(speech);

            XmlElement quicksin = XmlHelper.AddElement( parent, "QuickSinSettings" );
            quicksin = QuickSinSettings.GetSettingsAsXml(quicksin);

            XmlElement mld = XmlHelper.AddElement( parent, "MLDSettings" );
            mld = MLDSettings.GetSettingsAsXml(mld);

            XmlElement mha = XmlHelper.AddElement( parent, "MHASettings" );
            mha = MHASettings.GetSettingsAsXml(mha);

            XmlElement knaster = XmlHelper.AddElement( parent, "KnasterSettings" );
            knaster = KnasterSettings.GetSettingsAsXml(knaster);

            XmlElement hls = XmlHelper.AddElement( parent, "HLSSettings" );
            hls = HLSSettings.GetSettingsAsXml(hls);

            XmlElement sisi = XmlHelper.AddElement( parent, "SISISettings" );
            sisi = SISISettings.GetSettingsAsXml(sisi);

            XmlElement weber = XmlHelper.AddElement( parent, "WeberSettings" );
            weber = WeberSettings.GetSettingsAsXml(weber);

            XmlElement wsss = XmlHelper.AddElement( parent, "WaveSpeechSettings" );
            wsss = WaveSpeechSettings.GetSettingsAsXml(wsss);

            XmlElement mfs = XmlHelper.AddElement( parent, "MultiFrequencySettings" );
            mfs = MultifrequencySettings.GetSettingsAsXml(mfs);

            XmlElement hfs = XmlHelper.AddElement( parent, "HighFrequencySettings" );
            hfs = HighfrequencySettings.GetSettingsAsXml(hfs);

            // bool.ToString yields "True" or "False"; lowering it gives "true" or "false", which
            // bool.Parse in Load reads back.
            XmlHelper.AddElement( parent, "ReadOnly", this.Readonly.ToString().ToLower() );
            // An empty ID is written as an element with empty text, which Load reads back as
            // string.Empty, the default-template value.
            XmlHelper.AddElement( parent, "PrintTemplateID", this.printTemplateID );

            return parent;
        }

        /// <summary>
        /// Returns the protocol name, which is null until one is set.
        /// </summary>
        public override string ToString()
        {
            return protocolName;
        }

        public object Clone()
        {
            // MemberwiseClone copies every field, including the event's handler list, the flags,
            // the name, the print template ID and ClonedFrom, so the clone raises its save request
            // to the same handlers as the source.
            Protocol p = base.MemberwiseClone() as Protocol;

            // Clone guids are empty
            p.guid = Guid.Empty;

            // Deep copy everything else
            p.tone = (ToneSetup)this.tone.Clone();
            // Each replacement is the setup's own Clone, so edits on the copy do not reach the
            // source's setups; a setup nulled by ClearProtocol makes this throw
            // NullReferenceException.
            p.common = (CommonSetup)this.common.Clone();
            p.speech = (SpeechSetup)this.speech.Clone();
            p.quicksin = (QuickSinSetup)this.quicksin.Clone();
            p.mld = (MLDSetup)this.mld.Clone();
            p.weber = (WeberSetup)this.weber.Clone();
            p.sisi = (SISISetup)this.sisi.Clone();
            p.hls = (HLSSetup)this.hls.Clone();
            p.mha = (MHASetup)this.mha.Clone();
            p.knaster = (KnasterSetup)this.knaster.Clone();
            p.wsss = (WaveSpeechSettingsSetup)this.wsss.Clone();
            p.mfs = (MultifrequencySetup)this.mfs.Clone();
            p.hfs = (HighfrequencySetup)this.hfs.Clone();

            // The copy keeps the source's Readonly, FactoryProtocol, Temporary and Visible values;
            // a caller that wants the link back to the source sets ClonedFrom itself.
            return p;
        }
    }
}
