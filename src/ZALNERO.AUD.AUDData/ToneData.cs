/*
 * Keeps one set of threshold points for an ear, conduction and sub-measurement type, keyed by
 * exact frequency, plus AutoData, a variant stored under an Auto element. AddThreshold merges into
 * or inserts a point, and the DeleteThreshold overloads clear one half of a point or remove it.
 * Each change is reported to ToneDataChanged handlers with its kind and the point. SaveData writes
 * a Tone or Auto element under the measured-data element, and the XmlElement constructors read it
 * back from that same parent, using the en-US culture for numbers.
 */
using System;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;
using ZALNERO.AUD.AUDCommon;
using System.Linq;

namespace ZALNERO.AUD.AUDData
{
	/// <summary>
	/// SubTypen wie SiBk und BBAbnorm liegen hier nicht als eigene Klasse vor, sondern als Ausprägung von ToneData
	/// dies ist notwendig, damit SiBk für jedes Ohr zum gleichen Zeitpunkt verschiedene Ausprägungen annehmen
	/// kann (audiometrie und Bekesy)
	/// </summary>
	public class ToneData : TestData, IComparable, ICloneable
	{
		#region fields

		protected EarSide earside;
		protected THCondidtion thCondition = THCondidtion.Undefined;
		protected ConductionTypes conduction = ConductionTypes.AC;
		protected SubMeasurementTypes subMeasurementtype = SubMeasurementTypes.Undefined;
		protected InputTypes signalType = InputTypes.Undefined;
		protected InputTypes signalTypeMasking = InputTypes.Undefined;
		protected PulseType presentationType = PulseType.Continuous;

        /// <summary>
        /// Holds every point; the find, add, delete, save and clone methods use this field directly
        /// rather than the virtual Curve property.
        /// </summary>
        protected ToneCurve curve = new ToneCurve();

		/// <summary>
		/// triggerd when new tonepoints are added or exisiting values are changed
		/// </summary>
		private ToneDataChangedDelegate thresholdChanged;

		#endregion fields

		#region constructor

		public ToneData(bool readOnly)
			: base(readOnly)
		{
		}

        /// <summary>
        /// The signal types stay Undefined, the presentation type stays Continuous and the curve
        /// starts empty.
        /// </summary>
        public ToneData(EarSide side, THCondidtion thCondition, 
                        ConductionTypes conduction, SubMeasurementTypes subMeasurementtype, bool readOnly)
			: base(readOnly)
		{
			earside = side;
			this.thCondition = thCondition;
			this.conduction = conduction;
			this.subMeasurementtype = subMeasurementtype;
		}

		/// <summary>
		/// root must be the element that SaveData was given, since every path starts at its Tone
		/// child. Enum.Parse throws on text that names no member, and points are appended in
		/// document order without sorting.
		/// </summary>
		public ToneData(XmlElement root, bool readOnly)
			: base(readOnly)
		{
			CultureInfo cu = new CultureInfo("en-us");

            earside = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(root, "Tone/Earside").InnerText);
            thCondition = (THCondidtion)Enum.Parse(typeof(THCondidtion), XmlHelper.SelectSingleNode(root, "Tone/THCondidtion").InnerText);
            conduction = (ConductionTypes)Enum.Parse(typeof(ConductionTypes), XmlHelper.SelectSingleNode(root, "Tone/ConductionTypes").InnerText);
			subMeasurementtype = (SubMeasurementTypes)Enum.Parse(typeof(SubMeasurementTypes), XmlHelper.SelectSingleNode(root, "Tone/Measurementtype").InnerText);
            signalType = (InputTypes)Enum.Parse(typeof(InputTypes), XmlHelper.SelectSingleNode(root, "Tone/SignalType").InnerText);
            signalTypeMasking = (InputTypes)Enum.Parse(typeof(InputTypes), XmlHelper.SelectSingleNode(root, "Tone/SignalTypeMasking").InnerText);
            presentationType = (PulseType)Enum.Parse(typeof(PulseType), XmlHelper.SelectSingleNode(root, "Tone/PresentationType").InnerText);

			XmlNodeList allNodes = XmlHelper.SelectNodes(root, "Tone/TonePoint");
			foreach (XmlNode tonePointNode in allNodes)
			{
				curve.Add(new TonePoint(tonePointNode, cu));
			}
		}



		#endregion constructor

        #region Properties

		public EarSide Earside
		{
			get { return earside; }
			// Setting the same side again is ignored; a real change raises an Earside event with a
			// null point, so handlers must accept null.
			set
			{
				if (earside == value)
					return;
				earside = value;
				if (thresholdChanged != null)
					thresholdChanged(this, ToneDataChangeType.Earside, null);
			}
		}

		public ConductionTypes Conduction
		{
			get { return conduction; }
		}

		public SubMeasurementTypes SubMeasurementtype
		{
			get { return subMeasurementtype; }
		}

		public THCondidtion THCondition
		{
			get { return this.thCondition; }
		}

		public virtual ToneCurve Curve
		{
			get { return curve; }
		}

        /// <summary>
        /// Gets/sets the signal type for the masking threshold (required by XSD)
        /// </summary>
        public InputTypes SignalTypeMasking
        {
            get { return signalTypeMasking; }
            set { signalTypeMasking = value; }
        }

        /// <summary>
        /// Gets/sets the signal type for the unmasked threshold (required by XSD)
        /// </summary>
        public InputTypes SignalType
        {
            get { return signalType; }
            set { signalType = value; }
        }

        /// <summary>
        /// Gets/sets the presentation type of the masking signal (required by XSD)
        /// </summary>
        public PulseType PresentationType
        {
            get { return presentationType; }
            set { presentationType = value; }
        }

		public override TestType TestType
		{
			get { return TestType.Tone; }
		}

		#endregion properties

        #region Methods

        /// <summary>
		/// used to get informed about any changes in the thresholds
		/// </summary>
		public event ToneDataChangedDelegate ToneDataChanged
		{
			// Handlers go into the private delegate that each change invokes and that ResetEvent
			// clears.
			add
			{
				thresholdChanged += value;
			}
			remove
			{
				thresholdChanged -= value;
			}
		}

		/// <summary>
		/// Linear scan on exact frequency: it returns the index and sets foundThreshold, or returns
		/// -1 and sets it to null. Example: searching 500 in a 250, 500, 1000 Hz curve returns 1.
		/// </summary>
		public int FindThreshold(TonePoint tofindThreshold, ref TonePoint foundThreshold)
		{
			for (int i = 0; i < curve.Count; i++)
			{
				foundThreshold = curve[i];
				if (foundThreshold.Frequency == tofindThreshold.Frequency)
				{
					return i;
				}
			}
			foundThreshold = null;
			return -1;
		}

		/// <summary>
		/// A frequency that is already stored is merged into the stored point, and the passed
		/// object is not kept; only a new frequency stores the object itself.
		/// </summary>
		public void AddThreshold(TonePoint threshold)
		{
			TonePoint foundThreshold = null;
			FindThreshold(threshold, ref foundThreshold);
			if (foundThreshold != null)//Threshold existiert sind neuen Datenpunkt ersetzen
			{
				// A masker level other than int.MinValue marks the incoming point as masked, so
				// only the masked half is copied; otherwise only the unmasked half is copied.
				// Example: a stored 1000 Hz point with unmasked 30, given an incoming masked 45
				// with masker 60, keeps 30 and gains 45/60.
				if (threshold.MaskedThresholdIntensityMasked != int.MinValue)
				{
					foundThreshold.MaskedThersholdIntensity = threshold.MaskedThersholdIntensity;
					foundThreshold.MaskedThresholdIntensityMasked = threshold.MaskedThresholdIntensityMasked;
                    foundThreshold.MaskedThresholdStatus = threshold.MaskedThresholdStatus;
				}
				else
				{
					foundThreshold.UnmaskedIntensity = threshold.UnmaskedIntensity;
                    foundThreshold.UmaskedThresholdStatus = threshold.UmaskedThresholdStatus;
				}
				if (thresholdChanged != null)
					thresholdChanged(this, ToneDataChangeType.Changed, foundThreshold);
			}
			else//neuen Thresholdpunkt hinzte fügen und anschließend sortieren 
			{
				// The point is appended and then the curve is sorted; TonePoint compares by
				// frequency alone.
				curve.Add(threshold);
				curve.Sort();
                if (thresholdChanged != null)
                    thresholdChanged(this, ToneDataChangeType.Added, threshold);
			}
		}

		/// <summary>
		/// removes a threshold
		/// </summary>
		/// <param name="frequency"></param>
		/// <param name="intensity"></param>
		/// <returns><code>True</code> if the point was succesfully found and removed<code>false</code> otherwise</returns>
		public bool DeleteThreshold(double frequency, double intensity)
		{
			// At the first exact frequency match, each intensity equal to intensity is reset to
			// int.MinValue, and the point is removed once both are reset. True is returned
			// whenever the frequency matched, even if no intensity did.
			bool found = false;
			for (int i = 0; i < curve.Count; i++)
			{
				TonePoint toneP = curve[i];
				if (toneP.Frequency == frequency)
				{
					if (toneP.MaskedThersholdIntensity == intensity)
					{
						toneP.MaskedThersholdIntensity = int.MinValue;
					}
					if (toneP.UnmaskedIntensity == intensity)
					{
						toneP.UnmaskedIntensity = int.MinValue;
					}
					// Example: with masked 50 and unmasked 50 at 1000 Hz, DeleteThreshold(1000,
					// 50) clears both and raises Removed; with unmasked 40 instead, the point
					// stays and Changed is raised.
					if (toneP.MaskedThersholdIntensity == int.MinValue && toneP.UnmaskedIntensity == int.MinValue)
					{
						curve.RemoveAt(i);
						if (thresholdChanged != null)
							thresholdChanged(this, ToneDataChangeType.Removed, toneP);
					}
					else
					{
						if (thresholdChanged != null)
							thresholdChanged(this, ToneDataChangeType.Changed, toneP);
					}
					found = true;
					break;
				}
			}
			return found;
		}

		/// <summary>
		/// masked picks the half to clear at the first point with that frequency; when the other
		/// half is missing, the whole point is removed instead. Returns true if that frequency
		/// existed.
		/// </summary>
		public bool DeleteThreshold(double frequency, double intensity, bool masked)
		{
			bool found = false;
			for (int i = 0; i < curve.Count; i++)
			{
				TonePoint toneP = curve[i];
				if (toneP.Frequency == frequency)
				{
					if (masked)
					{
						if (toneP.HasUnmaskedThreshold)
						{
							// The masker level stays set, but HasMaskedThreshold still turns false
							// because it needs both values.
							toneP.MaskedThersholdIntensity = int.MinValue;
							if (thresholdChanged != null)
								thresholdChanged(this, ToneDataChangeType.Changed, toneP);
						}
						else
						{
							curve.RemoveAt(i);
							if (thresholdChanged != null)
								thresholdChanged(this, ToneDataChangeType.Removed, toneP);
						}
					}
					else
					{
						if (toneP.HasMaskedThreshold)
						{
							toneP.UnmaskedIntensity = int.MinValue;
							if (thresholdChanged != null)
								thresholdChanged(this, ToneDataChangeType.Changed, toneP);
						}
						else
						{
							curve.RemoveAt(i);
							if (thresholdChanged != null)
								thresholdChanged(this, ToneDataChangeType.Removed, toneP);
						}
					}
					found = true;
					break;
				}
			}
			return found;
		}

		/// <summary>
		/// Lets callers that edited a point in place, such as one returned by FindThreshold, notify
		/// the handlers.
		/// </summary>
		public void TriggerEvent(TonePoint tp)
		{
			if (thresholdChanged != null)
				thresholdChanged(this, ToneDataChangeType.Changed, tp);
		}

		/// <summary>
		/// searches for a specified tone point in the curve (frequency only)
		/// </summary>
		/// <param name="frequency"></param>
		/// <returns></returns>
		public TonePoint FindThreshold(int frequency)
		{
			// The int is compared with the stored double frequencies, so only whole-number
			// frequencies can match.
			for (int i = 0; i < curve.Count; i++)
			{
				if (frequency == curve[i].Frequency)
				{
					return curve[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first point whose frequency equals X and whose masked or unmasked intensity
		/// equals Y, or null; all comparisons are exact. Example: (500, 40) finds a 500 Hz point
		/// with unmasked 40 and masked 55.
		/// </summary>
		public TonePoint FindThreshold(XYPoint frequencyIntensity)
		{
			return curve.FirstOrDefault(t => frequencyIntensity.X == t.Frequency &&
				(frequencyIntensity.Y == t.MaskedThersholdIntensity || frequencyIntensity.Y == t.UnmaskedIntensity));
		}

		/// <summary>
		/// searches for a specified tone point in the curve (frequency and intensity)
		/// </summary>
		/// <param name="intensity"></param>
		/// <param name="frequency"></param>
		/// <returns></returns>
		public TonePoint FindThreshold(double frequency, double intensity)
		{
			return FindThreshold(new XYPoint(frequency, intensity));
		}

        #endregion Methods

		#region loadAndSave

        /// <summary>
        /// Reading is done by the XmlElement constructor; this override leaves the object
        /// unchanged.
        /// </summary>
        public override void LoadData(XmlElement root)
        {}

        
        /// <summary>
        /// saves the tone data below the given element
        /// </summary>
        /// <param name="measuredElement">measured data element to write to</param>
        /// <returns>the measured data element</returns>
		public override XmlElement SaveData(XmlElement measuredElement)
		{
			CultureInfo cu = new CultureInfo("en-us");

            // The element names must stay as the XmlElement constructor reads them, including
            // THCondidtion and Measurementtype as spelled.
            XmlElement toneElement = XmlHelper.AddElement(measuredElement, "Tone");
            XmlHelper.AddElement(toneElement, "Earside", this.Earside.ToString());
            XmlHelper.AddElement(toneElement, "THCondidtion", this.THCondition.ToString());
            XmlHelper.AddElement(toneElement, "ConductionTypes", this.Conduction.ToString());
			XmlHelper.AddElement(toneElement, "Measurementtype", this.SubMeasurementtype.ToString());
            XmlHelper.AddElement(toneElement, "SignalType", signalType.ToString());
            XmlHelper.AddElement(toneElement, "SignalTypeMasking", signalTypeMasking.ToString());
            XmlHelper.AddElement(toneElement, "PresentationType", presentationType.ToString());

			// SaveAsXML is virtual, so an AutoPoint here is written as an AutoPoint element, which
			// the Tone constructor does not read back.
			foreach (TonePoint t in curve)
			{
				t.SaveAsXML(toneElement, cu);
			}

			return measuredElement;
		}

		/// <summary>
		/// Clears this object's handlers only; a clone made earlier keeps its own copy of the
		/// delegate.
		/// </summary>
		public void ResetEvent()
		{
			thresholdChanged = null;
		}

		#endregion loadAndSave

		#region IComparable Member

		/// <summary>
		/// Returns 0 when ear side, threshold condition, conduction, sub-measurement type, both
		/// signal types and presentation type all match, otherwise 1; the points are not compared.
		/// obj must be a ToneData or the cast throws.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (this.Earside == ((ToneData)obj).Earside && thCondition == ((ToneData)obj).thCondition && 
                conduction == ((ToneData)obj).conduction && subMeasurementtype == ((ToneData)obj).subMeasurementtype && 
                signalType == ((ToneData)obj).signalType && signalTypeMasking == ((ToneData)obj).signalTypeMasking && 
                presentationType == ((ToneData)obj).presentationType)
				return 0;
			return 1;
		}

		#endregion

		#region ICloneable

		public object Clone()
		{
			// MemberwiseClone also copies readOnly and the handler delegate, so the original's
			// handlers receive the clone's events too.
			var newToneData = this.MemberwiseClone() as ToneData;
            // The curve is rebuilt from cloned points, so editing the copy's points leaves the
            // original's points untouched.
            newToneData.curve = new ToneCurve();
			foreach (TonePoint toneP in curve)
				newToneData.curve.Add((TonePoint)toneP.Clone());

			return newToneData;
		}

		/// <summary>
		/// Makes the same deep copy as Clone, but the copy is always writable.
		/// </summary>
		internal ToneData CloneAsWritable()
		{
			var newToneData = (ToneData)this.Clone();
			newToneData.readOnly = false;
			return newToneData;
		}

		#endregion
	}

    /// <summary>
    /// Auto and Bekesy
    /// </summary>
    public class AutoData : ToneData
    {
        public AutoData(EarSide side, THCondidtion thCondition,
                        ConductionTypes conduction, SubMeasurementTypes subMeasurementtype,
                        bool readOnly)
            : base(side, thCondition, conduction, subMeasurementtype, readOnly)
		{
		}

        /// <summary>
        /// Reads only what AutoData.SaveData writes: threshold condition and masking signal type
        /// keep their defaults, and points are read as AutoPoint objects from Auto/AutoPoint.
        /// </summary>
        public AutoData(XmlElement root, bool readOnly)
			:
			base(readOnly)
		{
			CultureInfo cu = new CultureInfo("en-us");

            earside = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(root, "Auto/Earside").InnerText);
            conduction = (ConductionTypes)Enum.Parse(typeof(ConductionTypes), XmlHelper.SelectSingleNode(root, "Auto/ConductionTypes").InnerText);
            signalType = (InputTypes)Enum.Parse(typeof(InputTypes), XmlHelper.SelectSingleNode(root, "Auto/SignalType").InnerText);
            presentationType = (PulseType)Enum.Parse(typeof(PulseType), XmlHelper.SelectSingleNode(root, "Auto/PresentationType").InnerText);

            IsBekesy = Boolean.Parse(XmlHelper.SelectSingleNode(root, "Auto/Bekesy").InnerText);

			XmlNodeList allNodes = XmlHelper.SelectNodes(root, "Auto/AutoPoint");
            // A new enum instance holds its zero value; the Auto element stores no sub-measurement
            // type.
            subMeasurementtype = new SubMeasurementTypes();

			AutoPoint tp;
			foreach (XmlNode tonePointNode in allNodes)
			{
                tp =new AutoPoint(tonePointNode, cu);

				curve.Add(tp);
			}
		}


		public override XmlElement SaveData(XmlElement measuredElement)
		{
			CultureInfo cu = new CultureInfo("en-us");

			XmlElement autoElement = XmlHelper.AddElement(measuredElement, "Auto");
			XmlHelper.AddElement(autoElement, "Earside", Earside.ToString());
			XmlHelper.AddElement(autoElement, "ConductionTypes", Conduction.ToString());
			XmlHelper.AddElement(autoElement, "SignalType", signalType.ToString());
			XmlHelper.AddElement(autoElement, "PresentationType", presentationType.ToString());
            XmlHelper.AddElement(autoElement, "Bekesy", this.IsBekesy.ToString());

			// Every stored point must be an AutoPoint or this cast throws InvalidCastException.
			// The field itself is iterated, so points with an Undefined unmasked status are saved
			// too.
			foreach (AutoPoint t in curve)
			{
				t.SaveAsXML(autoElement, cu);
			}

			return measuredElement;
		}

        public override TestType TestType
        {
            get
            {
                // Throws whenever IsBekesy is true, including for data loaded with Bekesy set;
                // otherwise the result is HughsonWestlake.
                if (IsBekesy)
                    throw new Exception("Bekesy not implemented");
                return TestType.HughsonWestlake;
            }
        }

        public bool IsBekesy { get; set; }

        /// <summary>
        /// Only this getter filters; the other methods use the full field, so hidden points are
        /// still found, changed and saved.
        /// </summary>
        public override ToneCurve Curve
        {
            get
            {
                // Returns a new list without points whose unmasked status is Undefined. Adding to the
                // returned list does not change the stored curve, but its points are the same
                // objects.
                var definedCurve = new ToneCurve();
                definedCurve.AddRange(curve.Where(Q => Q.UmaskedThresholdStatus != ThresholdStatus.Undefined).ToList());
                return definedCurve;                
            }
        }        
    }
}
