/*
 * Describes one level in dB with a Guid identity, in the same way as Frequency. CompareTo orders
 * by Value, IEquatable equality compares only the Guid, and Equals with an int argument compares
 * it with Value.
 */
using System;
using System.Xml.Serialization;

namespace ZALNERO.DPOAE.Data.DPSettings
{
    [Serializable]
    public class Level : IComparable<Level>, IEquatable<Level>
    {
        public string Guid { get; set; } 
        public Int32 Value { get; set; }
        /// <summary>
        /// Excluded from XML, so a loaded level reads false here.
        /// </summary>
        [XmlIgnore]
        public bool ManuallyAdded { get; set; }

        public override string ToString()
        {
            return Value.ToString() + " dB";
        }

        public Level()
        {
            Guid = System.Guid.NewGuid().ToString(); 
            Value = 0;
        }
        
        public int CompareTo(Level other)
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

        public bool Equals(Level other)
        {
            // Only the Guid counts, so separately made levels with equal Value are unequal.
            return Guid == other.Guid;
        }

        public new bool Equals(object other)
        {
            if(other is int)
            {
                return Value == (int)other;
            }
            return base.Equals(other);
        }
    }
}
