using System;
using System.Collections.Generic;
using ZALNERO.DPOAE.DPCommon;
using ZenveNo.GeneralSuiteAndModuleInterface;
using System.Xml.Serialization;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// The dp test line.
    /// </summary>
    [Serializable]
    [XmlRoot("TestLine")]
    public class DPTestLine : TestLine, IEquatable<DPTestLine>, IComparable<DPTestLine>, ICloneable
    {
        /// <summary>
        /// Gets or sets a value indicating whether the DP is found.
        /// </summary>
        [XmlElement("DPFound")]
        public bool DPFound { get; set; }

        /// <summary>
        /// Gets or sets DpFrequency.
        /// </summary>
        [XmlElement("DpFrequency")]
        public double DpFrequency { get; set; }

        /// <summary>
        /// Gets or sets DpLevel.
        /// </summary>
        [XmlElement("DpLevel")]
        public double DpLevel { get; set; }

        /// <summary>
        /// Gets or sets F1position.
        /// </summary>
        [XmlElement("F1")]
        public double F1 { get; set; }

        /// <summary>
        /// Gets or sets F2Position.
        /// </summary>
        [XmlElement("F2")]
        public double F2 { get; set; }

        /// <summary>
        /// Gets or sets a string representing the frequency guid.
        /// </summary>
        [XmlElement("FrequencyGuid")]
        public string FrequencyGuid { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the test line is done
        /// </summary>
        [XmlElement("IsDone")]
        public bool IsDone { get; set; }

        /// <summary>
        /// Gets or sets L1.
        /// </summary>
        [XmlElement("L1")]
        public double L1 { get; set; }

        /// <summary>
        /// Gets or sets L2.
        /// </summary>
        [XmlElement("L2")]
        public double L2 { get; set; }

        /// <summary>
        /// Gets or sets the level guid.
        /// </summary>
        [XmlElement("LevelGuid")]
        public string LevelGuid { get; set; }

        /// <summary>
        /// Gets or sets the measured.
        /// </summary>
        [XmlElement("Measured")]
        public int Measured { get; set; }

        /// <summary>
        /// Gets or sets Noise.
        /// </summary>
        [XmlElement("Noise")]
        public double Noise { get; set; }

        /// <summary>
        /// Gets or sets the pressure.
        /// </summary>
        [XmlElement("Pressure")]
        public double Pressure { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the time is elapsed
        /// </summary>
        [XmlElement("TimeElapsed")]
        public bool TimeElapsed { get; set; }

        /// <summary>
        /// Gets or sets Rejected.
        /// </summary>
        [XmlElement("Rejected")]
        public int Rejected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the residual noise is reached
        /// </summary>
        [XmlElement("ResidualNoiseReached")]
        public bool ResidualNoiseReached { get; set; }

        /// <summary>
        /// Gets or sets the sn level.
        /// </summary>
        [XmlElement("SnLevel")]
        public double SnLevel { get; set; }

        /// <summary>
        /// Gets or sets the sn relation.
        /// </summary>
        [XmlElement("SnRelation")]
        public int SnRelation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether StableSignal.
        /// </summary>
        [XmlElement("StableSignal")]
        public bool StableSignal { get; set; }

        /// <summary>
        /// Gets or sets the record time.
        /// </summary>
        [XmlElement("RecordTime")]
        public double RecordTime { get; set; }

        /// <summary>
        /// Gets or sets the PresentNoise.
        /// </summary>
        [XmlElement("PresentNoise")]
        public double PresentNoise { get; set; }

        /// <summary>
        /// Gets or sets the simple view progress indicator.
        /// </summary>
        [XmlElement("SimpleViewProgressIndicator")]
        public double SimpleViewProgressIndicator { get; set; }

        /// <summary>
        /// Gets or sets the FailedCriteria.
        /// </summary>
        [XmlElement("FailedCriteria")]
        public DPCriteria FailedCriteria { get; set; }

        /// <summary>
        /// Gets or sets Reliability.
        /// </summary>
        [XmlElement("Reliability")]
        public double Reliability { get; set; }

        /// <summary>
        /// Gets or sets the TheoreticalLevel.
        /// </summary>
        [XmlIgnore]
        public double TheoreticalLevel { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DPTestLine"/> class.
        /// </summary>
        public DPTestLine()
            : base()
        {
            Measured = 0;
            Rejected = 0;

            IsDone = false;

            RecordTime = 0;
            DpFrequency = 0;
            DpLevel = 0;

            // Chained assignment sets both frequencies to 0, then both levels to 0.
            F1 = F2 = 0;
            L1 = L2 = 0;

            Noise = 0;
            SnLevel = 0;

            FrequencyGuid = string.Empty;
            LevelGuid = string.Empty;

            StableSignal = false;
            TimeElapsed = false;

            FailedCriteria = DPCriteria.None;
            Reliability = 0;
            TheoreticalLevel = 0;
        }

        /// <summary>
        /// Determine whether this FreqLevel class is equal to another.
        /// </summary>
        /// <param name="other">
        /// value to compare.
        /// </param>
        /// <returns>
        /// true if they are equal, false otherwise.
        /// </returns>
        public bool Equals(DPTestLine other)
        {
            // Two lines are equal when both guid strings match; no other field counts. Passing
            // null throws.
            return (this.FrequencyGuid == other.FrequencyGuid) &&
                   (this.LevelGuid == other.LevelGuid);
        }

        /// <summary>
        /// The clone.
        /// </summary>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        public object Clone()
        {
            // Every stored value is copied into the clone.
            var myClone = new DPTestLine
                {
                    DPFound = DPFound,
                    DpFrequency = DpFrequency,
                    DpLevel = DpLevel,
                    F1 = F1,
                    F2 = F2,
                    FrequencyGuid = FrequencyGuid,
                    IsDone = IsDone,
                    L1 = L1,
                    L2 = L2,
                    LevelGuid = LevelGuid,
                    Measured = Measured,
                    Noise = Noise,
                    Pressure = Pressure,
                    RecordTime = RecordTime,
                    Rejected = Rejected,
                    ResidualNoiseReached = ResidualNoiseReached,
                    SnLevel = SnLevel,
                    SnRelation = SnRelation,
                    Reliability = Reliability,
                    TheoreticalLevel = TheoreticalLevel,
                    PresentNoise = PresentNoise,
                    SimpleViewProgressIndicator = SimpleViewProgressIndicator,
                    StableSignal = StableSignal,
                    TimeElapsed = TimeElapsed,
                    FailedCriteria = FailedCriteria
                };

            // The point list is new, but the XYPoint items are the same objects as the original's.
            myClone.MeasurementData.AddRange(this.MeasurementData);

            return myClone;
        }

	    /// <summary>
        /// Compare this instance to another CompareTo object.
        /// </summary>
        /// <param name="other">
        /// The other.
        /// </param>
        /// <returns>
        /// Two objects compare as equal if they have the same frequency and level.
        /// Also -1 is returned if obj is NULL.
        /// </returns>
        public int CompareTo(DPTestLine other)
        {
			// A null argument sorts this line first, the opposite of the comparers, which place
			// null lines first.
			if (other == null)
			{
				return -1;
			}

			if (ReferenceEquals(this, other))
			{
				return 0;
			}

		    // A set FrequencyGuid orders by F2. Otherwise a set LevelGuid orders by
		    // TheoreticalLevel. With neither set on both lines the result is 0; with neither set
		    // on this line only it is -1, so the order is not symmetric.
		    if (this.FrequencyGuid != "")
		    {
		        if (other.F2 > F2)
		        {
		            return -1;
		        }

		        // Exact double equality is used; if a value is NaN, none of the three tests match
		        // and the result falls through to -1.
		        if (other.F2 == F2)
		        {
		            return 0;
		        }

		        if (other.F2 < F2)
		        {
		            return 1;
		        }
		    }
		    else if (this.LevelGuid != "")
		    {
		        if (other.TheoreticalLevel > TheoreticalLevel)
		        {
		            return -1;
		        }

		        if (other.TheoreticalLevel == TheoreticalLevel)
		        {
		            return 0;
		        }

		        if (other.TheoreticalLevel < TheoreticalLevel)
		        {
		            return 1;
		        }
		    }
		    else if (other.FrequencyGuid == "" && other.LevelGuid == "")
		    {
		        return 0;
		    }

            // This is also reached when a NaN makes every comparison above false.
            return -1;
        }
    }
}
