using System.Xml;
using ZenveNo.FittingPrescription;

namespace ZALNERO.REM.SettingsData
{
    /// <summary>
    /// The target settings of one prescription rule: the client and hearing aid values every rule
    /// takes, and the rule's own settings object (fittingPrescriptionSettings) that the derived
    /// classes fill. Stored as one element named after the rule.
    /// </summary>
    public abstract class TargetSettingsCommon
    {
        /// <summary>
        /// The prescription library's settings object of the rule.
        /// </summary>
        protected FittingPrescriptionSettings fittingPrescriptionSettings;

        private FittingPrescriptionType fittingPrescriptionType;

        protected TargetSettingsCommon(FittingPrescriptionType fittingPrescriptionType)
        {
            this.fittingPrescriptionType = fittingPrescriptionType;
            HeadOrientation = AzimuthAngle.Zero;
            Age = Age.Adult;
            ClientType = ClientType.Adult;
        }

        public virtual FittingPrescriptionType FittingPrescriptionType
        {
            get { return fittingPrescriptionType; }
            set { fittingPrescriptionType = value; }
        }

        public ReserveGain ReserveGain { get; set; }

        public AzimuthAngle HeadOrientation { get; set; }

        public Age Age { get; set; }

        public ClientType ClientType { get; set; }

        public HearingAidNumbers HearingAidNumber { get; set; }

        public HearingAidStyle HearingAidType { get; set; }

        public VentTypes VentSize { get; set; }

        public Transducers TransducerType { get; set; }

        /// <summary>
        /// Writes the rule's element under parent and returns parent; with generalSettings true the
        /// client's Age and ClientType are left out.
        /// </summary>
        public abstract XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag, bool generalSettings);

        /// <summary>
        /// Reads the rule's element, the first child of parent.
        /// </summary>
        public abstract void LoadSettings(XmlElement parent);
    }
}
