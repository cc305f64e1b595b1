/*
 * Describes one test frequency with its limits, stability and a Guid that gives it an identity.
 * Instances sort by Value through CompareTo but are equal through IEquatable only when their Guids
 * match. A list can therefore hold two points with the same Value, and List.Contains tells them
 * apart. InterpolateValues fills MinimumLevel, SignalNoiseRelation and ResidualNoise for a new
 * point from its neighbours on a logarithmic frequency scale.
 */
using System;
using System.Xml.Serialization;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.Data.DPSettings
{
    [Serializable]
    public class Frequency : IComparable<Frequency>, IEquatable<Frequency>
    {
        public DPStability Stability { get; set; }
        /// <summary>
        /// A fresh Guid string from the constructor, replaced by the stored one when the XML holds
        /// a Guid element.
        /// </summary>
        public string Guid { get; set; } 
        public Int32 Value { get; set; }
        public Int32 ResidualNoise { get; set; }
        public bool Mandatory { get; set; }
        public Int32 MinimumLevel { get; set; }
        public Int32 SignalNoiseRelation { get; set; }
        /// <summary>
        /// Excluded from XML, so a loaded point reads false here.
        /// </summary>
        [XmlIgnore]
        public bool ManuallyAdded { get; set; }

        public Frequency()
        {
            Guid = System.Guid.NewGuid().ToString(); 
            this.MinimumLevel = -10;             
            this.Stability = DPStability.TwoDb;
            this.SignalNoiseRelation = 6;
            this.Mandatory = false;
            this.ResidualNoise = -20;
            this.Value = 0;
        }

        /// <summary>
        /// Value must be set before the call, since it is the position interpolated at; Stability
        /// and Mandatory stay unchanged. Example: ResidualNoise -20 at 1000 Hz and -10 at 10000 Hz
        /// with Value 2000 gives slope 10, intercept -50, so -16.99, stored as -17.
        /// </summary>
        public void InterpolateValues(Frequency low, Frequency high)
        {
            if(low != null && high != null)
            {                
                  MinimumLevel = LogarithmicInterpolation(low.MinimumLevel, high.MinimumLevel, low.Value, high.Value, Value);
                  SignalNoiseRelation = LogarithmicInterpolation(low.SignalNoiseRelation, high.SignalNoiseRelation, low.Value, high.Value, Value);
                  ResidualNoise = LogarithmicInterpolation(low.ResidualNoise, high.ResidualNoise, low.Value, high.Value, Value);
            }
            else
            {
                // Reached only when at least one neighbour is null; with both null nothing changes.
                if (low == null && high != null)
                {
                    // With only the upper neighbour, its three values are copied as they are.
                    MinimumLevel = high.MinimumLevel;
                    SignalNoiseRelation = high.SignalNoiseRelation;
                    ResidualNoise = high.ResidualNoise;
                }
                // high is missing
                else if (low != null)
                {
                    MinimumLevel = low.MinimumLevel;
                    SignalNoiseRelation = low.SignalNoiseRelation;
                    ResidualNoise = low.ResidualNoise;
                }
            }
        }

        /// <summary>
        /// Straight line over log10 of frequency. Example: v1 -10 at 1000 Hz, v2 -20 at 10000 Hz,
        /// fnew 3162 gives slope -10, intercept 20, so -15. f1 equal to f2 divides by zero, and frequencies of
        /// 0 or less give a NaN or infinite logarithm.
        /// </summary>
        private int LogarithmicInterpolation(Int32 v1, Int32 v2, Int32 f1, Int32 f2, Int32 fnew)
        {
            //http://de.wikipedia.org/wiki/Logarithmische_Interpolation
            double slope = (v2 - v1) / (Math.Log10(f2) - Math.Log10(f1));
            double intercept = (v1 - slope * Math.Log10(f1));
            // Convert.ToInt32 rounds to the nearest integer with midpoints to even, so -12.5
            // becomes -12.
            return Convert.ToInt32(slope * Math.Log10(fnew) + intercept);
        }
       
        /// <summary>
        /// Null counts as smaller, so null entries sort first.
        /// </summary>
        public int CompareTo(Frequency other)
        {
            if (other == null)
                return 1;
            if (Value < other.Value)
                return -1;
            if (Value == other.Value)
                return 0;
            if (Value > other.Value)
                return 1;
            return -1;
        } 
        
        public override string ToString()
        {
            return Value.ToString() + " " + Properties.Resources.Hz;
        }

        /// <summary>
        /// Only the Guid is compared, so two separately created points with the same Value are
        /// unequal, and a copy with the same Guid is equal whatever its values.
        /// </summary>
        public bool Equals(Frequency other)
        {
            return Guid == other.Guid;
        }

        /// <summary>
        /// Declared with new, so it runs only through a Frequency-typed reference. An int argument
        /// is compared with Value, so Equals(500) is true for a 500 Hz point. Any other object
        /// falls back to reference equality.
        /// </summary>
        public new bool Equals(object other)
        {
            if (other is int)
            {
                return Value == (int)other;
            }
            return base.Equals(other);
        }
    }
}
