/*
 * Holds one speech-audiometry test record: ear, channel, conduction, measurement, signal and
 * material descriptors, plus a curve of SpeechPoint results. LoadData and SaveData map all of it
 * to and from a "Speech" XML element. AddThreshold and DeleteThreshold edit the curve, then
 * recompute the SRT through UpdateSrtValue and raise SpeechDataChanged. SrtChanged fires only when
 * that recomputation changes the stored value. Clone copies the curve point by point, and
 * CompareTo tests the descriptor fields for equality.
 */
using System;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.XmlTools;


namespace ZALNERO.AUD.AUDData
{
    /// <summary>
    /// Provides an object that stores all the speech data of a test record.
    /// </summary>
    public class SpeechData : TestData, IComparable, ICloneable
    {
        #region Default values.
        protected EarSide earSide;
        protected EarSide earSideInCh1;
        protected EarSide earSideInCh2;
        /// <summary>
        /// These enum fields start as the value -1, cast into the enum, not the enum's zero value,
        /// so they keep -1 until the constructor or LoadData assigns them.
        /// </summary>
        protected Ch2EarSide ch2EarSide = (Ch2EarSide)(-1);
        protected THCondidtion thCondidtion = (THCondidtion)(-1);
        protected ConductionTypes conduction = ConductionTypes.None;
        protected ConductionTypes conductionCh2 = ConductionTypes.None;
        protected SpeechMeasurementTypes measurementtype = (SpeechMeasurementTypes)(-1);
        protected SubMeasurementTypes measurementsubtype = (SubMeasurementTypes)(-1);
        protected InputTypes signalType = (InputTypes)(-1);
        protected InputTypes signalTypeMasking = (InputTypes)(-1);
        /// <summary>
        /// Stored as text rather than as the enum, so LoadData accepts any transducer string
        /// without parsing it.
        /// </summary>
        protected string transducerType = TransducerTypes.Undefined.ToString();
        protected SpeechMaterial material1 = (SpeechMaterial)(-1);
        protected Syllabic material2 = (Syllabic)(-1);
        private string wrxComment = string.Empty;
        /// <summary>
        /// Stays 0 until UpdateSrtValue first runs. The constructor does not call it, so a freshly
        /// constructed object reports SRT 0, not double.MinValue.
        /// </summary>
        private double srt;
        /// <summary>
        /// double.MinValue is the value kept when no PTA is assigned or loaded; SaveData writes it
        /// out like any other value.
        /// </summary>
        private double pta = double.MinValue;
        private bool dualChannelCh1;
        private bool dualChannelCh2;
        /// <summary>
        /// Kept in the order set by SpeechPoint's own comparison when points arrive through
        /// AddThreshold; UpdateSrtValue depends on this order.
        /// </summary>
        private List<SpeechPoint> curve = new List<SpeechPoint>();
        #endregion

        /// <summary>
        /// Initializes a new instance of the speech data class.
        /// </summary>
        /// <param name="earSide">The earside for channel 1.</param>
        /// <param name="earSideInCh1">The true earside for channel 1.</param>
        /// <param name="earSideInCh2">The earside for channel 2.</param>
        /// <param name="ch2EarSide">The earside for masking the opposite ear for dual channel audiometers</param>
        /// <param name="thCondidtion">THCondition.</param>
        /// <param name="conduction">The conduction type regarding channel 1.</param>
        /// <param name="conductionCh2">The conduction type regarding channel 2.</param>
        /// <param name="measurementtype">Type of speech measurement: UCL, LDL or Speech.</param>
        /// <param name="measurementSubType">Speech subtype</param>
        /// <param name="readOnly">True if the object must be readonly.</param>
        public SpeechData(EarSide earSide, EarSide earSideInCh1, EarSide earSideInCh2, Ch2EarSide ch2EarSide, THCondidtion thCondidtion, 
                          ConductionTypes conduction, ConductionTypes conductionCh2, SpeechMeasurementTypes measurementtype, SubMeasurementTypes measurementSubType, 
                          bool readOnly) : base(readOnly)
        {
            // The -1 defaults of the signal and material fields are not touched here; only
            // LoadData or the setters change them.
            this.ch2EarSide = ch2EarSide;
            this.earSide = earSide;
            this.earSideInCh1 = earSideInCh1;
            this.earSideInCh2 = earSideInCh2;
            this.thCondidtion = thCondidtion;
            this.conduction = conduction;
            this.conductionCh2 = conductionCh2;
            this.measurementtype = measurementtype;
            this.measurementsubtype = measurementSubType;
        }

        public override TestType TestType { get { return TestType.Speech; } }

        public override void LoadData(XmlElement root)
        {
            // Required element: if it is missing, SelectSingleNode gives no node and reading
            // InnerText fails. The same holds for every element read without a null check below.
            this.earSide = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(root, "Speech/Earside").InnerText);
            // Optional elements are checked first. When one is absent, the field keeps its current
            // value, which covers records saved without the channel 2 and dual-channel data.
            if (XmlHelper.SelectSingleNode(root, "Speech/EarsideInCh1") != null)
            {
                this.earSideInCh1 = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(root, "Speech/EarsideInCh1").InnerText);
            }
            if (XmlHelper.SelectSingleNode(root, "Speech/EarsideInCh2") != null)
            {
                this.earSideInCh2 = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(root, "Speech/EarsideInCh2").InnerText);
            }
            if (XmlHelper.SelectSingleNode(root, "Speech/Ch2Earside") != null)
            {
                this.ch2EarSide = (Ch2EarSide)Enum.Parse(typeof(Ch2EarSide), XmlHelper.SelectSingleNode(root, "Speech/Ch2Earside").InnerText);
            }
            this.thCondidtion = (THCondidtion)Enum.Parse(typeof(THCondidtion), XmlHelper.SelectSingleNode(root, "Speech/THCondidtion").InnerText);
            this.conduction = (ConductionTypes)Enum.Parse(typeof(ConductionTypes), XmlHelper.SelectSingleNode(root, "Speech/ConductionTypes").InnerText);
            if (XmlHelper.SelectSingleNode(root, "Speech/ConductionTypesCh2") != null)
            {
                this.conductionCh2 = (ConductionTypes)Enum.Parse(typeof(ConductionTypes), XmlHelper.SelectSingleNode(root, "Speech/ConductionTypesCh2").InnerText);
            }
            if (XmlHelper.SelectSingleNode(root, "Speech/DualChannelCh1") != null )
            {
                this.dualChannelCh1 = Boolean.Parse(XmlHelper.SelectSingleNode(root, "Speech/DualChannelCh1").InnerText);
            }
            if (XmlHelper.SelectSingleNode(root, "Speech/DualChannelCh2") != null)
            {
                this.dualChannelCh2 = Boolean.Parse(XmlHelper.SelectSingleNode(root, "Speech/DualChannelCh2").InnerText);
            }
            this.measurementtype = (SpeechMeasurementTypes)Enum.Parse(typeof(SpeechMeasurementTypes), XmlHelper.SelectSingleNode(root, "Speech/Measurementtype").InnerText);
            this.measurementsubtype = (SubMeasurementTypes)Enum.Parse(typeof(SubMeasurementTypes), XmlHelper.SelectSingleNode(root, "Speech/MeasurementSubtype").InnerText);
            this.signalType = (InputTypes)Enum.Parse(typeof(InputTypes), XmlHelper.SelectSingleNode(root, "Speech/SignalType").InnerText);
            this.signalTypeMasking = (InputTypes)Enum.Parse(typeof(InputTypes), XmlHelper.SelectSingleNode(root, "Speech/SignalTypeMasking").InnerText);
            this.transducerType = XmlHelper.SelectSingleNode(root, "Speech/TransducerType").InnerText;
            this.material1 = (SpeechMaterial)Enum.Parse(typeof(SpeechMaterial), XmlHelper.SelectSingleNode(root, "Speech/MaterialType1").InnerText);
            this.material2 = (Syllabic)Enum.Parse(typeof(Syllabic), XmlHelper.SelectSingleNode(root, "Speech/MaterialType2").InnerText);
	        // Set through the property, which only stores the value; WrxComment is required even
	        // though it may be empty.
	        this.WrxComment = XmlHelper.SelectSingleNode(root,"Speech/WrxComment").InnerText;
            // When PTA is absent, pta keeps its prior value, double.MinValue for a new instance.
            if (XmlHelper.SelectSingleNode(root, "Speech/PTA") != null)
            {
                this.pta = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(root, "Speech/PTA").InnerText);
            }
            // labelCoordinates belongs to the base class; each axis is read only if its element
            // exists, so one axis can load without the other.
            if (XmlHelper.SelectSingleNode(root, "Speech/LabelCoordinates/X") != null)
            {
                this.labelCoordinates.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(root, "Speech/LabelCoordinates/X").InnerText);
            }
            if (XmlHelper.SelectSingleNode(root, "Speech/LabelCoordinates/Y") != null)
            {
                this.labelCoordinates.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(root, "Speech/LabelCoordinates/Y").InnerText);
            }
            // Points are appended to whatever the curve already holds, in document order, without
            // sorting and without raising SpeechDataChanged.
            XmlNodeList node = XmlHelper.SelectNodes(root, "Speech/SpeechPoint");
            foreach (XmlElement speechPoints in node)
            {
                curve.Add(new SpeechPoint(speechPoints));
            }
            // Recomputed last, after all points are in, because the SRT depends on the whole
            // curve; this may raise SrtChanged during loading.
            this.UpdateSrtValue();
        }

        public override XmlElement SaveData(XmlElement parent)
        {
            // Every element is written, including the ones LoadData treats as optional, so a saved
            // record always carries the full set.
            XmlElement speech = XmlHelper.AddElement(parent, "Speech");
            // An enum field still holding -1 with no named member is written by ToString as "-1",
            // and Enum.Parse in LoadData accepts that numeric text.
            XmlHelper.AddElement(speech, "Earside", this.EarSide.ToString());
            XmlHelper.AddElement(speech, "EarsideInCh1", this.earSideInCh1.ToString());
            XmlHelper.AddElement(speech, "EarsideInCh2", this.earSideInCh2.ToString());
            XmlHelper.AddElement(speech, "Ch2Earside", this.ch2EarSide.ToString());
            XmlHelper.AddElement(speech, "THCondidtion", this.THCondition.ToString());
            XmlHelper.AddElement(speech, "ConductionTypes", this.Conduction.ToString());
            XmlHelper.AddElement(speech, "ConductionTypesCh2", this.conductionCh2.ToString());
            XmlHelper.AddElement(speech, "DualChannelCh1", this.dualChannelCh1.ToString());
            XmlHelper.AddElement(speech, "DualChannelCh2", this.dualChannelCh2.ToString());
            XmlHelper.AddElement(speech, "Measurementtype", this.Measurementtype.ToString());
            XmlHelper.AddElement(speech, "MeasurementSubtype", this.SubMeasurementType.ToString());
            XmlHelper.AddElement(speech, "SignalType", this.SignalType.ToString());
            XmlHelper.AddElement(speech, "SignalTypeMasking", this.SignalTypeMasking.ToString());
            XmlHelper.AddElement(speech, "TransducerType", this.transducerType);
            XmlHelper.AddElement(speech, "MaterialType1", this.material1.ToString());
            XmlHelper.AddElement(speech, "MaterialType2", this.material2.ToString());
            XmlHelper.AddElement(speech, "WrxComment", this.wrxComment);
            XmlHelper.AddElement(speech, "PTA", XmlConvert.ToString(this.pta));
            XmlElement labelCoordinates = XmlHelper.AddElement(speech, "LabelCoordinates");
            XmlHelper.AddElement(labelCoordinates, "X", XmlConvert.ToString(this.labelCoordinates.X));
            XmlHelper.AddElement(labelCoordinates, "Y", XmlConvert.ToString(this.labelCoordinates.Y));
            // Each point writes its own child elements under Speech; LoadData reads them back as
            // Speech/SpeechPoint nodes.
            foreach(SpeechPoint speechPoint in curve)
            {
                speechPoint.SaveToXml(speech);
            }
            // Returns the parent passed in, not the new Speech element.
            return parent;
        }


		public SpeechMaterial SpeechType
		{
			get 
			{ 
				return this.material1; 
			}
			set
			{
				material1 = value; 
			}
		}

		public Syllabic SyllabicType
		{
			get 
			{ 
				return this.material2; 
			}
			set
			{
				material2 = value; 
			}
		}

        public InputTypes SignalTypeMasking
        {
            get
            {
                return this.signalTypeMasking;
            }
            set
            {
                this.signalTypeMasking = value;
            }
        }

        public InputTypes SignalType
        {
            get
            {
                return this.signalType;
            }
            set
            {
                this.signalType = value;
            }
        }

        public EarSide EarSide
        {
            get
            {
                return this.earSide;
            }

	        // Unlike the other setters, this one raises SpeechDataChanged, so views can redraw the
	        // curve for the new ear.
	        set
	        {
		        earSide = value;
		
                // The event carries curve[0] as its point, so it is raised only when there is a
                // subscriber and at least one point.
                if (SpeechDataChanged != null && this.curve.Count != 0)
		        {
			        SpeechDataChanged(this, SpeechDataChangeType.Changed, this.curve[0]);
		        }
	        }
        }

        public EarSide EarSideInCh1
        {
            get
            {
                return this.earSideInCh1;
            }
            set
            {
                this.earSideInCh1 = value;
            }
        }

        public EarSide EarSideInCh2
        {
            get
            {
                return this.earSideInCh2;
            }
            set
            {
                this.earSideInCh2 = value;
            }
        }

        public Ch2EarSide Ch2EarSide
        {
            get
            {
                return this.ch2EarSide;
            }
            set
            {
                this.ch2EarSide = value;
            }
        }

        /// <summary>
        /// Read-only, like Measurementtype and SubMeasurementType: these values change only through
        /// the constructor or LoadData.
        /// </summary>
        public ConductionTypes Conduction
        {
            get
            {
                return this.conduction;
            }
        }

        public ConductionTypes ConductionCh2
        {
            get
            {
                return this.conductionCh2;
            }
            set
            {
                this.conductionCh2 = value;
            }
        }

        public bool DualChannelCh1
        {
            get
            {
                return this.dualChannelCh1;
            }
            set
            {
                this.dualChannelCh1 = value;
            }
        }

        public bool DualChannelCh2
        {
            get
            {
                return this.dualChannelCh2;
            }
            set
            {
                this.dualChannelCh2 = value;
            }
        }

        public SpeechMeasurementTypes Measurementtype
        {
            get
            {
                return this.measurementtype;
            }
        }

        public SubMeasurementTypes SubMeasurementType
        {
            get
            {
                return this.measurementsubtype;
            }
        }

        public THCondidtion THCondition
        {
            get
            {
                return this.thCondidtion;
            }
	        set
	        {
		        thCondidtion = value;
	        }
        }

        /// <summary>
        /// Returns the internal list itself, not a copy, so callers see later edits made by
        /// AddThreshold and DeleteThreshold.
        /// </summary>
        public IEnumerable<SpeechPoint> Curve
        {
            get
            {
                return this.curve;
            }
        }

        public string WrxComment
        {
            get
            {
                return this.wrxComment;
            }
            set
            {
                this.wrxComment = value;
            }
        }

        public double PTA
        {
            get
            {
                return this.pta;
            }
            set
            {
                this.pta = value;
            }
        }

        public string Transducer
        {
            get
            {
                return this.transducerType;
            }
            set
            {
                this.transducerType = value;
            }
        }

        /// <summary>
        /// No setter: the value is only written by UpdateSrtValue.
        /// </summary>
        public double SRT
        {
            get
            {
                return this.srt;
            }
        }

        /// <summary>
        /// Computes the level for a 50% score from the Heard points in list order. A point scoring
        /// exactly 50 wins outright; otherwise the first pair of a Heard point under 50 followed
        /// directly by a Heard point over 50 is interpolated. With no such point or pair the result
        /// is double.MinValue.
        /// </summary>
        private void UpdateSrtValue()
        {
            // left holds the latest Heard point scoring under 50 since the last reset; right is
            // set only when a Heard point over 50 comes directly after it.
            SpeechPoint left = null;
            SpeechPoint right = null;
            SpeechPoint fifty = null;
            foreach (SpeechPoint speechPoint in this.curve)
            {
                // A point whose status is not Heard breaks any pending pair, so interpolation only
                // spans neighbouring Heard points.
                if (speechPoint.Status != ThresholdStatus.Heard)
                {
                    left = null;
                    continue;
                }

                // Only the first point scoring exactly 50 is kept. The loop carries on after it,
                // but this point decides the result anyway.
                if ((fifty == null) && (speechPoint.Score == 50))
                {
                    fifty = speechPoint;
                }

                // Checked before left is updated, so the over-50 point pairs with the under-50
                // point just before it, and the loop stops at the first such pair.
                if (left != null && speechPoint.Score > 50)
                {
                    right = speechPoint;
                    break;
                }

                // A score of 50 or more that did not complete a pair clears left. For example,
                // scores 30, 60, 70 pair 30 with 60, but scores 30, 50, 70 give no pair, and the
                // 50 point wins instead.
                if (speechPoint.Score < 50)
                {
                    left = speechPoint;
                }
                else
                {
                    left = null;
                }
            }

            double value;
            // An exact 50 score takes precedence over any interpolated pair found in the same
            // pass.
            if (fifty != null)
            {
                value = fifty.Intensity;
            }
            else if (left == null || right == null)
            {
                value = double.MinValue;
            }
            else
            {
                // Linear interpolation between the pair. For left (40, score 40) and right (60,
                // score 60): 40 + (50 - 40) * ((60 - 40) / (60 - 40)) = 50.
                value = left.Intensity + (50 - left.Score) * ((right.Intensity - left.Intensity) / (right.Score - left.Score));
            }

            // Skips the event when the value is unchanged, so repeated recomputation on the same
            // curve stays silent.
            if (value != this.SRT)
            {
                this.srt = value;
                if (this.SrtChanged != null)
                {
                    this.SrtChanged(this, this.srt);
                }
            }
        }

        /// <summary>
        /// Points with the same intensity as an existing point replace it; a new intensity is
        /// inserted, and the list is then sorted.
        /// </summary>
        public void AddThreshold(SpeechPoint threshold)
        {
            // A null point is ignored with no event and no SRT change.
            if (threshold == null)
            {
                return;
            }

            // force UCL and LDL to be single threshold

            if (this.measurementsubtype == SubMeasurementTypes.UCL && this.curve.Count > 0)
            {
                // For a UCL subtype with points present, the first point is reported as Removed
                // before it is overwritten, so handlers still see the old point.
                if (this.SpeechDataChanged != null)
                {
                    this.SpeechDataChanged(this, SpeechDataChangeType.Removed, this.curve[0]);
                }

                this.curve[0] = threshold;
                this.UpdateSrtValue();

                if (this.SpeechDataChanged != null)
                {
                    this.SpeechDataChanged(this, SpeechDataChangeType.Added, threshold);
                }
            }

            // Intensity alone decides a match. Score and status are not compared, so a new score
            // at an existing level replaces the old point.
            if (this.curve.Any(n => n.Intensity == threshold.Intensity))
            {
                // Only the first point at that intensity is replaced, and the list is not
                // re-sorted afterwards.
                int index = this.curve.IndexOf(this.curve.First(t => t.Intensity == threshold.Intensity));
                this.curve[index] = threshold;
                this.UpdateSrtValue();


                if (this.SpeechDataChanged != null)
                {
                    this.SpeechDataChanged(this, SpeechDataChangeType.Changed, threshold);
                }
            }
            else
            {
                // A new intensity is appended and the list sorted before the SRT is recomputed,
                // because UpdateSrtValue reads the points in list order.
                this.curve.Add(threshold);
                this.curve.Sort();
                this.UpdateSrtValue();
                // SpeechDataChanged is raised after UpdateSrtValue, so any SrtChanged fires first
                // and handlers here already see the new SRT.
                if (this.SpeechDataChanged != null)
                {
                    this.SpeechDataChanged(this, SpeechDataChangeType.Added, threshold);
                }
            }
        }

        /// <summary>
        /// Requires an exact match on both intensity and score, and returns the index of the first
        /// match in the current list order.
        /// </summary>
        public int FindPoint(int intensity, int score)
        {
            for (int i = 0; i < this.curve.Count; i++)
            {
                if ((intensity == this.curve[i].Intensity) && (score == this.curve[i].Score))
                {
                    return i;
                }
            }
            // int.MinValue, not -1, signals that nothing matched; callers must test for it before
            // indexing Curve.
            return int.MinValue;
        }

        /// <summary>
        /// Both windows are inclusive. For example, intensity 52 with intensityMargin 5 matches a
        /// point at 50, because 45 &lt;= 52 &lt;= 55; the score needs the same kind of match at the
        /// same point.
        /// </summary>
        public int FindPoint(int intensity, int score, int intensityMargin, int scoreMargin)
        {
            for (int i = 0; i < this.curve.Count; i++)
            {
                if ((intensity >= (this.curve[i].Intensity - intensityMargin)) && (intensity <= (this.curve[i].Intensity + intensityMargin))
                    && (score >= (this.curve[i].Score - scoreMargin)) && (score <= (this.curve[i].Score + scoreMargin)))
                {
                    return i;
                }
            }
            return int.MinValue;
        }
        /// <summary>
        /// Finds a point with said decibel and returns it, null if there's none found
        /// </summary>
        public SpeechPoint FindPoint(double intensity)
        {
            // Exact equality on intensity; the first point in list order wins.
            return this.curve.FirstOrDefault(t => intensity == t.Intensity);
        }

        /// <summary>
        /// Delete the threshold with said decibel.
        /// </summary>
        public bool DeleteThreshold(double intensity, int score)
        {
            // Only the first point whose intensity matches is examined; the search stops there.
            Boolean found = false;
            for (int i = 0; i < this.curve.Count; i++)
            {
                SpeechPoint sp = this.curve[i];
                // Once the intensity matches, the method returns true even if the score differs,
                // and in that case nothing is removed or raised.
                if (sp.Intensity == intensity)
                {
                    if (sp.Score == score)
                    {
                        // The SRT is recomputed after removal and before the event, so Removed
                        // handlers see the updated value.
                        this.curve.RemoveAt(i);
                        this.UpdateSrtValue();
                        if (this.SpeechDataChanged != null)
                        {
                            this.SpeechDataChanged(this, SpeechDataChangeType.Removed, sp);
                        }
                    }
                    found = true;
                    break;
                }
            }
            return found;
        }

        public event SpeechDataChangedDelegate SpeechDataChanged;

        public event SrtChangedDelegate SrtChanged;

        #region IComparable Members
        /// <summary>
        /// Works as an equality test: it returns 0 when all listed descriptor fields match and 1
        /// otherwise, never a negative value. obj must be a SpeechData, or the cast fails.
        /// </summary>
        public int CompareTo(object obj)
        {
            // The curve, PTA, comment, materials, channel ear sides, conductionCh2 and
            // dual-channel flags are not compared, so records with different points can compare as
            // 0.
            if (this.EarSide != ((SpeechData)obj).EarSide
                || this.ch2EarSide != ((SpeechData)obj).ch2EarSide
                || this.thCondidtion != ((SpeechData)obj).thCondidtion
                || this.conduction != ((SpeechData)obj).conduction
                || this.measurementtype != ((SpeechData)obj).measurementtype
                || this.measurementsubtype != ((SpeechData)obj).measurementsubtype
                || this.transducerType != ((SpeechData)obj).transducerType
                || this.signalType != ((SpeechData)obj).signalType
                || this.signalTypeMasking != ((SpeechData)obj).signalTypeMasking)
            {
                return 1;
            }
            return 0;
        }

        #endregion
        #region ICloneable Members

        public object Clone()
        {
            // MemberwiseClone copies every field shallowly, including the event fields, so the
            // clone starts with the same subscribers as the original.
            SpeechData cloned = this.MemberwiseClone() as SpeechData;
            // The curve gets a new list of cloned points, so editing the clone's curve leaves the
            // original untouched.
            cloned.curve = new List<SpeechPoint>();
            foreach (SpeechPoint speechPoint in this.curve)
            {
                cloned.curve.Add((SpeechPoint)speechPoint.Clone());
            }
            return cloned;
        }

        #endregion

        /// <summary>
        /// Goes through Clone, so the copy also shares event subscribers; only the base readOnly
        /// flag differs.
        /// </summary>
        internal SpeechData CloneAsWritable()
        {
            SpeechData clonedObject = (SpeechData)this.Clone();
            // Cleared on the copy alone; the source object keeps its own readOnly state.
            clonedObject.readOnly = false;
            return clonedObject;
        }

        /// <summary>
        /// Drops every subscriber of both events, for example subscribers a clone inherited through
        /// MemberwiseClone.
        /// </summary>
        internal void ResetEvent()
        {
            this.SpeechDataChanged = null;
            this.SrtChanged = null;
        }

        /// <summary>
        /// Raises Changed for the first point without any null or empty check, so it expects at
        /// least one subscriber and one point.
        /// </summary>
        public void FireSpeechDataChanged()
        {
            this.SpeechDataChanged(this, SpeechDataChangeType.Changed, this.curve[0]);
        }

        public void Clear()
        {
            // Each point is reported as Removed while it is still in the list, before the list is
            // emptied. Handlers must not change the curve during this loop, since it enumerates
            // the same list.
            if (this.SpeechDataChanged != null)
            {
                foreach (SpeechPoint speechPoint in this.Curve)
                {
                    this.SpeechDataChanged(this, SpeechDataChangeType.Removed, speechPoint);
                }   
            }
            // Only the list is emptied; srt keeps its last computed value and SrtChanged is not
            // raised here.
            this.curve.Clear();
        }
    }
}
