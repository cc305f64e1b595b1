/*
 * A TonePoint holds the thresholds measured at one frequency: an unmasked intensity with its
 * status, and a masked intensity with its masker level and status. int.MinValue in a double field
 * means no value. The Has... properties and the most-valuable getters read those sentinels to
 * choose which half applies. Points are ordered by frequency alone, and they write themselves to
 * XML and read back through the XmlNode constructor, formatting numbers in the culture the caller
 * passes. AutoPoint adds a list of sub-measurement values, written under its own AutoPoint
 * element.
 */
using System;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;
using ZALNERO.AUD.AUDCommon;

namespace ZALNERO.AUD.AUDData
{
	public class TonePoint : IComparable, ICloneable
	{
		#region fields

        /// <summary>
        /// Keeps the enum's zero value unless the XML constructor finds a CorrectlyMasked element
        /// or the property is set.
        /// </summary>
        protected MaskingStatusColor correctlyMasked;

		/// <summary>
		/// int.MinValue, stored as a double, marks an absent value here and in the intensity
		/// fields; tests against int.MinValue compare exactly because every int fits in a double.
		/// </summary>
		protected double frequency = int.MinValue;

		protected double maskedThersholdIntensity = int.MinValue;
		/// <summary>
		/// The masker level for the masked threshold; HasMaskedThreshold needs both this and
		/// maskedThersholdIntensity to be set.
		/// </summary>
		protected double maskedThresholdIntensityMask = int.MinValue;
        protected ThresholdStatus maskedThresholdStatus = ThresholdStatus.Undefined;
        protected ConductionTypes maskingConduction = ConductionTypes.AC;
		
		protected double unmaskedIntensity = int.MinValue;

        protected ThresholdStatus umaskedThresholdStatus = ThresholdStatus.Undefined;

        protected string strComment = "";
        /// <summary>
        /// Both public constructors overwrite this default; only the internal parameterless
        /// constructor keeps it.
        /// </summary>
        protected string strTransducer = "Unknown";

		#endregion fields

        #region Constructor

		/// <summary>
		/// Creates a tone point
		/// </summary>
		/// <param name="frequency"></param>
		/// <param name="intensity">intensity in dB above hearing level</param>
		/// <param name="intensityMask">Maskingintensity in dB above hearing level</param>
		/// <param name="status">UsualMT == MtUnmasked or MtMasked; unusual is for autometry: manual setting, turnpoint ..</param>
        public TonePoint(double frequency, double intensity, double intensityMask, ThresholdStatus status, string strTransducer, ConductionTypes MaskingConductionTyps)
        {
            maskingConduction = MaskingConductionTyps;
			
            this.frequency = frequency;
			this.strTransducer = strTransducer;
            correctlyMasked = CorrectlyMasked;

			// The masker level decides which half is filled: (500, 40, int.MinValue, s) sets
			// unmasked 40 with status s, while (500, 55, 70, s) sets masked 55 with masker 70 and
			// leaves the unmasked half at int.MinValue.
			if (intensityMask != int.MinValue)
			{
				maskedThersholdIntensity = intensity;
				maskedThresholdIntensityMask = intensityMask;
				maskedThresholdStatus = status;
			}
			else
			{
				unmaskedIntensity = intensity;
				umaskedThresholdStatus = status;
			}
		}

		/// <summary>
		/// Reads the child elements that SaveAsXML writes. The eight elements from Frequency to
		/// Transducer are read unconditionally, and numbers are parsed with cu, so saving must use
		/// the same culture.
		/// </summary>
		public TonePoint(XmlNode tonePointNode, System.Globalization.CultureInfo cu)
		{
			Frequency = double.Parse(XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "Frequency").InnerText, cu);
			MaskedThersholdIntensity = double.Parse(XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "IntensityMT").InnerText, cu);
			MaskedThresholdIntensityMasked = double.Parse(XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "IntensityMTMasked").InnerText, cu);
			MaskedThresholdStatus = (ThresholdStatus)Enum.Parse(typeof(ThresholdStatus), XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "StatusMT").InnerText);
			UnmaskedIntensity = double.Parse(XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "IntensityUT").InnerText, cu);
			UmaskedThresholdStatus = (ThresholdStatus)Enum.Parse(typeof(ThresholdStatus), XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "StatusUT").InnerText);

			Comment = XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "Comment").InnerText;
			Transducer = XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "Transducer").InnerText;



            // MaskingConductionTypes and CorrectlyMasked are optional; when they are absent,
            // masking conduction stays AC and the masking status keeps the enum's zero value.
            if (XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "MaskingConductionTypes") != null)
            {
                maskingConduction = (ConductionTypes)Enum.Parse(typeof(ConductionTypes), XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "MaskingConductionTypes").InnerText);		
            }

            if (XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "CorrectlyMasked") != null)
            {
                correctlyMasked = (MaskingStatusColor)Enum.Parse(typeof(MaskingStatusColor), XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "CorrectlyMasked").InnerText);		
            }
		}

        #endregion Constructor

        #region Properties
		public string Comment
		{
			get { return strComment; }
			set { strComment = value; }
		}

		public string Transducer
		{
			get { return strTransducer; }
			set { strTransducer = value; }
		}

		public double MaskedThersholdIntensity
		{
			get { return maskedThersholdIntensity; }
			set { maskedThersholdIntensity = value; }
		}

		public double MaskedThresholdIntensityMasked
		{
			get { return maskedThresholdIntensityMask; }
			set { maskedThresholdIntensityMask = value; }
		}

        public ThresholdStatus MaskedThresholdStatus
		{
			get { return maskedThresholdStatus; }
			set { maskedThresholdStatus = value; }
		}

        public ConductionTypes MaskingConduction
        {
            get { return maskingConduction; }
            set { maskingConduction = value; }
        }

		public double UnmaskedIntensity
		{
			get { return unmaskedIntensity; }
			set { unmaskedIntensity = value; }
		}

        public ThresholdStatus UmaskedThresholdStatus
		{
			get { return umaskedThresholdStatus; }
			set { umaskedThresholdStatus = value; }
		}

        public MaskingStatusColor CorrectlyMasked
        {
            get { return correctlyMasked; }
            set { correctlyMasked = value; }
        }

		/// <summary>
		/// used to provide geometry calculations for g and s objects; returns the most valauble intensity
		/// </summary>
		public double Intensity
		{
			// Makes the same choice as GetMostValuableIntensity: the masked intensity when a
			// masked threshold exists, otherwise the unmasked one, which may itself be
			// int.MinValue.
			get 
			{
				if (!HasMaskedThreshold)
					return UnmaskedIntensity;
				return MaskedThersholdIntensity;
			}
		}

		public double Frequency
		{
			get { return frequency; }
			set { frequency = value; }
		}
		#endregion properties

		#region methods

		/// <summary>
		/// has this tonepoint an masked threshold value?
		/// </summary>
		public bool HasMaskedThreshold
		{
			get
			{
                // Example: masked intensity 55 with masker level int.MinValue gives false, so a
                // point with only half of its masked data counts as unmasked.
                return MaskedThersholdIntensity != int.MinValue && maskedThresholdIntensityMask != int.MinValue;
			}
		}

		/// <summary>
		/// has this tonepoint an unmasked threshold value?
		/// </summary>
		public bool HasUnmaskedThreshold
		{
			get
			{
                return UnmaskedIntensity != int.MinValue;
			}
		}

		/// <summary>
		/// has this tonepoint both an unmasked threshold and an masked threshold which are BS-A conform?
		/// </summary>
		public bool HasMaskedBSAConditions
		{
			get
			{
				// True only when both halves exist and their intensities are exactly equal, for
				// example masked 50 with masker 70 and unmasked 50.
				return HasMaskedThreshold && HasUnmaskedThreshold && MaskedThersholdIntensity == UnmaskedIntensity;
			}
		}

		internal TonePoint()
		{
		}

		/// <summary>
		/// gets the most valuable intensity
		/// </summary>
		/// <returns></returns>
		public double GetMostValuableIntensity()
		{
			if (!HasMaskedThreshold)
				return UnmaskedIntensity;
			return MaskedThersholdIntensity;
		}

		/// <summary>
		/// gets the most valuable MASKED intensity
		/// </summary>
		/// <returns></returns>
		public double GetMostValuableMaskedIntensity()
		{
			// Returns the masker level, not the masked threshold, when a masked threshold exists;
			// without one it falls back to the unmasked intensity. Example: masked 55 with masker
			// 70 and unmasked 40 gives 70, while a masker level of int.MinValue gives 40.
			if (!HasMaskedThreshold)
				return UnmaskedIntensity;
			return maskedThresholdIntensityMask;
		}

		#endregion methods

		#region Save

		/// <summary>
		/// saves tone point data to a xml element
		/// </summary>
		/// <param name="toneElement">xml element (of tone) to write to</param>
		/// <param name="cu"></param>
		public virtual void SaveAsXML(XmlElement toneElement, CultureInfo cu)
		{
			XmlElement tonePointElement = XmlHelper.AddElement(toneElement, "TonePoint");
			XmlHelper.AddElement(tonePointElement, "Frequency", Frequency.ToString(cu));
			// Absent values are written as the int.MinValue number itself, so the XML constructor
			// restores them as absent.
			XmlHelper.AddElement(tonePointElement, "IntensityMT", MaskedThersholdIntensity.ToString(cu));
			XmlHelper.AddElement(tonePointElement, "IntensityMTMasked", MaskedThresholdIntensityMasked.ToString(cu));
			XmlHelper.AddElement(tonePointElement, "StatusMT", MaskedThresholdStatus.ToString());
			XmlHelper.AddElement(tonePointElement, "IntensityUT", UnmaskedIntensity.ToString(cu));
			XmlHelper.AddElement(tonePointElement, "StatusUT", UmaskedThresholdStatus.ToString());
			XmlHelper.AddElement(tonePointElement, "Comment", Comment);
			// A null transducer is written as an empty string, so it reads back as "" rather than
			// null.
			XmlHelper.AddElement(tonePointElement, "Transducer", Transducer == null ? "" : Transducer);
            XmlHelper.AddElement(tonePointElement, "MaskingConductionTypes", MaskingConduction.ToString());
            XmlHelper.AddElement(tonePointElement, "CorrectlyMasked", this.correctlyMasked.ToString());		
		}

		#endregion Save

		#region IComparable Members

		/// <summary>
		/// Orders by frequency only, so two points at the same frequency compare equal; for
		/// example, 250 against 1000 gives -1. obj must be a TonePoint or the cast throws.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (frequency > ((TonePoint)obj).frequency)
				return 1;
			else if (frequency < ((TonePoint)obj).frequency)
				return -1;
			return 0;				
		}

		#endregion IComparable Members

		#region ICloneable Members

		/// <summary>
		/// MemberwiseClone copies each field; all of them are numbers, enums or strings, so the
		/// copy can be edited without touching this point.
		/// </summary>
		public virtual object Clone()
		{
			return this.MemberwiseClone() as TonePoint;
		}

		#endregion ICloneable Members
	}

	/// <summary>
	/// a (manual) AUTO Threshold point
	/// </summary>
	public class AutoPoint : TonePoint
	{
        /// <summary>
        /// Created empty for each point; the XML constructor appends to it, and the SubMeasurement
        /// property hands out this same list.
        /// </summary>
        private List<double> subMeasurement = new List<double>();

        /// <summary>
        /// Copies the point and gives the copy its own sub-measurement list.
        /// </summary>
        public override object Clone()
        {
            // Without the new list, the copy would share sub-measurement values with the original,
            // because base.Clone copies only the list reference.
            var newAutoPoint = (AutoPoint)base.Clone();
            newAutoPoint.subMeasurement = new List<double>(subMeasurement);
            return newAutoPoint;
        }

            /// <summary>
		/// geneerates an auto tone point from a xml node
		/// </summary>
		/// <param name="tonePointNode"></param>
            public AutoPoint(XmlNode tonePointNode, System.Globalization.CultureInfo cu)
                : base(tonePointNode, cu)
		{
            // Scans every direct child, and each SubMeasurement element found adds its children's
            // values in order, whatever their names. The foreach casts each child to XmlElement,
            // so a child that is not an element throws InvalidCastException.
            foreach (XmlElement tonePointSubMeasurementNode in tonePointNode)
            {
                if (tonePointSubMeasurementNode.Name == "SubMeasurement")
                {
                    foreach (XmlElement valueNode in tonePointSubMeasurementNode)
                    {
                        subMeasurement.Add(double.Parse(valueNode.InnerText, cu));
                    }
                }
            }
		}

        /// <summary>
        /// Writes the auto point data, including MaskingConductionTypes, CorrectlyMasked and the
        /// sub-measurements.
        /// </summary>
        public override void SaveAsXML(XmlElement autoElement, System.Globalization.CultureInfo cu)
        {
            var tonePointElement = XmlHelper.AddElement(autoElement, "AutoPoint");

            XmlHelper.AddElement(tonePointElement, "Frequency", Frequency.ToString(cu));
            XmlHelper.AddElement(tonePointElement, "IntensityMT", MaskedThersholdIntensity.ToString(cu));
            XmlHelper.AddElement(tonePointElement, "IntensityMTMasked", MaskedThresholdIntensityMasked.ToString(cu));
            XmlHelper.AddElement(tonePointElement, "StatusMT", MaskedThresholdStatus.ToString());
            XmlHelper.AddElement(tonePointElement, "IntensityUT", UnmaskedIntensity.ToString(cu));
            XmlHelper.AddElement(tonePointElement, "StatusUT", UmaskedThresholdStatus.ToString());
            XmlHelper.AddElement(tonePointElement, "Comment", Comment);
            XmlHelper.AddElement(tonePointElement, "Transducer", Transducer == null ? "" : Transducer);
            XmlHelper.AddElement(tonePointElement, "MaskingConductionTypes", MaskingConduction.ToString());
            XmlHelper.AddElement(tonePointElement, "CorrectlyMasked", this.correctlyMasked.ToString());
            // The SubMeasurement element is written even when the list is empty; the values {35,
            // 40} become two Sub children, 35 and 40.
            var submeasurementelement = XmlHelper.AddElement(tonePointElement, "SubMeasurement");
            foreach (double t in subMeasurement)
            {
                XmlHelper.AddElement(submeasurementelement, "Sub", t.ToString(cu));
            }
        }

        /// <summary>
        /// Returns the stored list itself, so changes made by callers alter the point and what
        /// SaveAsXML writes.
        /// </summary>
        public System.Collections.Generic.List<double> SubMeasurement
        {
            get { return subMeasurement; }
        }
	}
}
