/*
 * Holds the fitting-prescription settings for the DSLMIO prescription type and moves them to and
 * from XML. The constructor installs a Settings_DSL_MIO object as fittingPrescriptionSettings and
 * seeds its correction list from the shared GeneralSettings. The type-specific properties then
 * read and write through that object by casting. GetSettingsAsXml writes one element named after
 * the prescription type, and LoadSettings reads it back from the parent's first child, so both
 * depend on the same element names.
 */
using System.Collections.Generic;
using System.Xml;

using ZenveNo.FittingPrescription;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;

namespace ZALNERO.REM.SettingsData
{
	public class TargetSettingsDSLmio : TargetSettingsCommon
	{
		public TargetSettingsDSLmio()
            : base(FittingPrescriptionType.DSLMIO)
		{
            // This must be a Settings_DSL_MIO, because CircuitType, EnvironmentType and
            // Correction_nHLeHL cast to it; any other type here would make them throw
            // InvalidCastException.
            fittingPrescriptionSettings = new Settings_DSL_MIO();
			FittingPrescriptionType = FittingPrescriptionType.DSLMIO;
            
            GeneralSettings generalSettings = GeneralSettings.Instance;
            // Each shared correction point is copied into a new ThressholdPoint with the same X
            // and Y, so an XYPoint (500, 3) becomes ThressholdPoint(500, 3). The result is a
            // separate list, so adding or removing entries here leaves the GeneralSettings list as
            // it is.
            List<XYPoint> listXY = generalSettings.Correction_nHLeHL;
            List<ThressholdPoint> listTP = new List<ThressholdPoint>(); 
            foreach (XYPoint xyPoint in listXY)
            {
                ThressholdPoint thressholdPoint = new ThressholdPoint(xyPoint.X, xyPoint.Y);
                listTP.Add(thressholdPoint);
            }
            
            // This goes through the property setter, so the list is stored on the Settings_DSL_MIO
            // object. It must therefore come after that object is assigned above.
            this.Correction_nHLeHL = listTP;
		}

        /// <summary>
        /// Only the getter is overridden, so reads always give DSLMIO whatever the assignments in
        /// the constructor and LoadSettings store.
        /// </summary>
        public override FittingPrescriptionType FittingPrescriptionType { get { return FittingPrescriptionType.DSLMIO; } }
        

        public VerificationSignal VerificationSignal
        {
            get { return fittingPrescriptionSettings.VerificationSignal;  }
            set { fittingPrescriptionSettings.VerificationSignal = value; }
        }

        public CircuitTypeDSL_mi_o CircuitType
        {
            get { return ((Settings_DSL_MIO)fittingPrescriptionSettings).CircuitType; }
            set { ((Settings_DSL_MIO)fittingPrescriptionSettings).CircuitType = value; }
        }

        public EnvironmentTypeDSL_mi_o EnvironmentType
        {
            get { return ((Settings_DSL_MIO) fittingPrescriptionSettings).EnvironmentType; }
            set { ((Settings_DSL_MIO)fittingPrescriptionSettings).EnvironmentType = value; }
        }

        public IList<ThressholdPoint> Correction_nHLeHL
        {
            get { return ((Settings_DSL_MIO)fittingPrescriptionSettings).Correction_nHLeHL; }
            set { ((Settings_DSL_MIO)fittingPrescriptionSettings).Correction_nHLeHL = value;}
        }

        /// <summary>
        /// Appends one element named after the prescription type, holding each setting as text, and
        /// returns parent rather than the new element. When generalSettings is true, Age and
        /// ClientType are left out, which is why LoadSettings treats those two as optional.
        /// </summary>
        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag, bool generalSettings)
        {
            XmlElement xmlElementFittingPrescription = XmlHelper.AddElement(parent, FittingPrescriptionType.ToString());
            XmlHelper.AddElement(xmlElementFittingPrescription, "ReserveGain", ReserveGain.ToString());
            XmlHelper.AddElement(xmlElementFittingPrescription, "HeadOrientation", HeadOrientation.ToString());

            if (!generalSettings)
            {
                XmlHelper.AddElement(xmlElementFittingPrescription, "Age", Age.ToString());
                XmlHelper.AddElement(xmlElementFittingPrescription, "ClientType", ClientType.ToString());
            }

            XmlHelper.AddElement(xmlElementFittingPrescription, "EnvironmentType", EnvironmentType.ToString());

            XmlHelper.AddElement(xmlElementFittingPrescription, "HearingAidNumber", HearingAidNumber.ToString());
            XmlHelper.AddElement(xmlElementFittingPrescription, "HearingAidType", HearingAidType.ToString());
            XmlHelper.AddElement(xmlElementFittingPrescription, "CircuitType", CircuitType.ToString());
            XmlHelper.AddElement(xmlElementFittingPrescription, "Transducer", TransducerType.ToString());
            XmlHelper.AddElement(xmlElementFittingPrescription, "VentSize", VentSize.ToString());
         
            return parent;

        }

        public override void LoadSettings(XmlElement parent)
        {
            string s;

            try
            {
                // The prescription element must be parent's first child, as it is when
                // GetSettingsAsXml writes into an empty parent. A first child that is not an
                // element, such as a comment node, makes this cast throw.
                XmlElement xmlElementFittingPrescription = (XmlElement)parent.FirstChild;

                FittingPrescriptionType = FittingPrescriptionType.DSLMIO;
                // Enum.Parse throws ArgumentException for text that names no member, so each
                // required element must hold a valid name. Only Age and ClientType are checked for
                // presence before they are read.
                ReserveGain = (ReserveGain)System.Enum.Parse(typeof(ReserveGain), XmlHelper.SelectSingleNode(xmlElementFittingPrescription, "ReserveGain").InnerText);
                if (XmlHelper.SelectSingleNode(xmlElementFittingPrescription, "Age") != null)
                {
                    Age = (Age)System.Enum.Parse(typeof(Age), XmlHelper.SelectSingleNode(xmlElementFittingPrescription, "Age").InnerText);
                }
                HeadOrientation = (AzimuthAngle)System.Enum.Parse(typeof(AzimuthAngle), XmlHelper.SelectSingleNode(xmlElementFittingPrescription, "HeadOrientation").InnerText);

                if (XmlHelper.SelectSingleNode(xmlElementFittingPrescription, "ClientType") != null)
                {
                    s = XmlHelper.SelectSingleNode(xmlElementFittingPrescription, "ClientType").InnerText;
                    // "Adult" maps to Adult, and both "Pediatric" and "Patriatic" map to
                    // ClientType.Patriatic. Any other text leaves ClientType as it was and raises
                    // no error.
                    if (s.Equals("Adult"))
                    {
                        ClientType = ClientType.Adult;
                    }
                    if (s.Equals("Pediatric") || s.Equals("Patriatic"))
                    {
                        ClientType = ClientType.Patriatic;
                    }
                }

                EnvironmentType = (EnvironmentTypeDSL_mi_o)System.Enum.Parse(typeof(EnvironmentTypeDSL_mi_o), XmlHelper.SelectSingleNode(xmlElementFittingPrescription, "EnvironmentType").InnerText);
                HearingAidNumber = (HearingAidNumbers)System.Enum.Parse(typeof(HearingAidNumbers), XmlHelper.SelectSingleNode(xmlElementFittingPrescription, "HearingAidNumber").InnerText);

                HearingAidType = (HearingAidStyle)System.Enum.Parse(typeof(HearingAidStyle), XmlHelper.SelectSingleNode(xmlElementFittingPrescription, "HearingAidType").InnerText);
                CircuitType = (CircuitTypeDSL_mi_o)System.Enum.Parse(typeof(CircuitTypeDSL_mi_o), XmlHelper.SelectSingleNode(xmlElementFittingPrescription, "CircuitType").InnerText);
                TransducerType = (Transducers)System.Enum.Parse(typeof(Transducers), XmlHelper.SelectSingleNode(xmlElementFittingPrescription, "Transducer").InnerText);
                VentSize = (VentTypes)System.Enum.Parse(typeof(VentTypes), XmlHelper.SelectSingleNode(xmlElementFittingPrescription, "VentSize").InnerText);
            }

            catch (System.Exception)
            {
                // Rethrows with the original stack trace, so callers see exactly the exception
                // that the failing parse step raised.
                throw;
            }

        }
	}
}
