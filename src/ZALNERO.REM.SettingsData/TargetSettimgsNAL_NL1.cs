/*
 * Wraps the NAL_NL1 fitting prescription settings for a target, exposing its prescription-specific
 * values from a Settings_NAL_NL1 object held in the inherited fittingPrescriptionSettings field,
 * and saves and restores them as XML. GetSettingsAsXml writes one child element named after the
 * prescription type, with one text element per value. LoadSettings reads the same element names
 * back, parsing each text into its enum, int or bool type, so the names used in the two methods
 * must stay in step.
 */
using ZenveNo.FittingPrescription;
using ZenveNo.XmlTools;
using System;
using System.Xml;
namespace ZALNERO.REM.SettingsData
{
    public class TargetSettimgsNAL_NL1 : TargetSettingsCommon
    {
        public TargetSettimgsNAL_NL1()
            : base(FittingPrescriptionType.NAL_NL1)
        {
            // The accessors below cast this field to Settings_NAL_NL1, so it must hold that type;
            // any other settings object here would make each of them throw InvalidCastException.
            fittingPrescriptionSettings = new Settings_NAL_NL1();
            this.FittingPrescriptionType = FittingPrescriptionType.NAL_NL1;
        }
        /// <summary>
        /// This always returns NAL_NL1, so the element name written by GetSettingsAsXml is always
        /// "NAL_NL1".
        /// </summary>
        public override FittingPrescriptionType FittingPrescriptionType
        {
            get
            {
                return FittingPrescriptionType.NAL_NL1;
            }
        }
        public int WideBandCompressionThresshold
        {
            get { return ((Settings_NAL_NL1)fittingPrescriptionSettings).WideBandCompressionThresshold; }
            set { ((Settings_NAL_NL1)fittingPrescriptionSettings).WideBandCompressionThresshold = value; }
        }
        public TubingNAL_NL1 Tubing
        {
            get { return ((Settings_NAL_NL1)fittingPrescriptionSettings).Tubing; }
            set { ((Settings_NAL_NL1)fittingPrescriptionSettings).Tubing = value; }
        }
        public LimitNAL_NL1 Limit
        {
            get { return ((Settings_NAL_NL1)fittingPrescriptionSettings).Limit; }
            set { ((Settings_NAL_NL1)fittingPrescriptionSettings).Limit = value; }
        }
        public bool UseBCValues
        {
            get { return ((Settings_NAL_NL1)fittingPrescriptionSettings).UseBCValues; }
            set { ((Settings_NAL_NL1)fittingPrescriptionSettings).UseBCValues = value; }
        }
        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag, bool generalSettings)
        {
            // The prescription element is appended under parent, and parent, not this new element,
            // is what the caller gets back.
            XmlElement tagAlgo = XmlHelper.AddElement(parent, this.FittingPrescriptionType.ToString());

            // Values are written with ToString, so enums appear by member name, which is the form
            // Enum.Parse in LoadSettings reads back.
            XmlHelper.AddElement(tagAlgo, "ReserveGain", ReserveGain.ToString());
            XmlHelper.AddElement(tagAlgo, "HeadOrientation", HeadOrientation.ToString());
            XmlHelper.AddElement(tagAlgo, "HearingAidNumber", HearingAidNumber.ToString());
            XmlHelper.AddElement(tagAlgo, "HearingAidType", HearingAidType.ToString());
            XmlHelper.AddElement(tagAlgo, "Limit", Limit.ToString());
            XmlHelper.AddElement(tagAlgo, "Tubing", Tubing.ToString());
            XmlHelper.AddElement(tagAlgo, "VentSize", VentSize.ToString());
            XmlHelper.AddElement(tagAlgo, "Transducer", TransducerType.ToString());
            XmlHelper.AddElement(tagAlgo, "WideBandCompressionThresshold", this.WideBandCompressionThresshold.ToString());
            // The value is lower-cased to "true" or "false"; bool.Parse ignores case, so it reads
            // back on load.
            XmlHelper.AddElement(tagAlgo, "UseBCValues", this.UseBCValues.ToString().ToLower());

            // A general settings document leaves out Age and ClientType; LoadSettings treats both
            // as optional, so such a document still loads.
            if (!generalSettings)
            {
                XmlHelper.AddElement(tagAlgo, "Age", Age.ToString());
                XmlHelper.AddElement(tagAlgo, "ClientType", ClientType.ToString());
            }

            return parent;
        }

        public override void LoadSettings(XmlElement parent)
        {
            try
            {
                // The first child of parent is taken as the prescription element, matching the
                // single element GetSettingsAsXml appends when parent starts empty.
                XmlElement xmlAlgo = (XmlElement)parent.FirstChild;
                FittingPrescriptionType = FittingPrescriptionType.NAL_NL1;

                ReserveGain = (ReserveGain)Enum.Parse(typeof(ReserveGain), XmlHelper.SelectSingleNode(xmlAlgo, "ReserveGain").InnerText);
                HeadOrientation = (AzimuthAngle)Enum.Parse(typeof(AzimuthAngle), XmlHelper.SelectSingleNode(xmlAlgo, "HeadOrientation").InnerText);
                HearingAidNumber = (HearingAidNumbers)Enum.Parse(typeof(HearingAidNumbers), XmlHelper.SelectSingleNode(xmlAlgo, "HearingAidNumber").InnerText);
                HearingAidType = (HearingAidStyle)Enum.Parse(typeof(HearingAidStyle), XmlHelper.SelectSingleNode(xmlAlgo, "HearingAidType").InnerText);
                Limit = (LimitNAL_NL1)Enum.Parse(typeof(LimitNAL_NL1), XmlHelper.SelectSingleNode(xmlAlgo, "Limit").InnerText);
                Tubing = (TubingNAL_NL1)Enum.Parse(typeof(TubingNAL_NL1), XmlHelper.SelectSingleNode(xmlAlgo, "Tubing").InnerText);
                VentSize = (VentTypes)Enum.Parse(typeof(VentTypes), XmlHelper.SelectSingleNode(xmlAlgo, "VentSize").InnerText);
                // int.Parse accepts only whole numbers: "50" loads, while "50.0" throws
                // FormatException.
                WideBandCompressionThresshold = int.Parse(XmlHelper.SelectSingleNode(xmlAlgo, "WideBandCompressionThresshold").InnerText);

                TransducerType = (Transducers)Enum.Parse(typeof(Transducers), XmlHelper.SelectSingleNode(xmlAlgo, "Transducer").InnerText);
                UseBCValues = bool.Parse(XmlHelper.SelectSingleNode(xmlAlgo, "UseBCValues").InnerText);
                // When Age or ClientType is absent, the property keeps its current value instead
                // of being reset.
                if (XmlHelper.SelectSingleNode(xmlAlgo, "Age") != null)
                {
                    Age = (Age)Enum.Parse(typeof(Age), XmlHelper.SelectSingleNode(xmlAlgo, "Age").InnerText);
                }
                if (XmlHelper.SelectSingleNode(xmlAlgo, "ClientType") != null)
                {
                    ClientType = (ClientType)Enum.Parse(typeof(ClientType), XmlHelper.SelectSingleNode(xmlAlgo, "ClientType").InnerText);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
