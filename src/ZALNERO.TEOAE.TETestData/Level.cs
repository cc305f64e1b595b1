/*
 * A sound level in dB with its own GUID. Levels sort by Value, while equality against another
 * Level compares GUIDs and equality against a boxed int compares Value.
 */
using System;
using System.Xml.Serialization;

namespace ZALNERO.TEOAE.TETestData
{
    [Serializable]
    public class Level: IComparable<Level>, IEquatable<Level>
    {
        public string Guid { get; set; }
        public int Value { get; set; }

        [XmlIgnore]
        public bool ManuallyAdded { get; set; }

        public override string ToString()
        {
            return Value + " dB";
        }

        public Level()
        {
            // Each new level gets a fresh GUID, so two levels with the same Value still differ
            // under Equals(Level).
            Guid = System.Guid.NewGuid().ToString();
            Value = 0;
        }

        #region IComparable<Level> Members
        /// <summary>
        /// Orders by Value ascending, e.g. 40 dB against 60 dB gives -1 and 60 against 60 gives 0;
        /// a level sorts after null.
        /// </summary>
        public int CompareTo(Level other)
        {
            if (other == null)
            {
                return 1;
            }
            else
            {
                if (Value < other.Value)
                {
                    return -1;
                }
                else if (Value == other.Value)
                {
                    return 0;
                }
                else if (Value > other.Value)
                {
                    return 1;
                }
            }

            return -1;
        }

        #endregion

        #region IEquatable<Level> Members

        public bool Equals(Level other)
        {
            return Guid == other.Guid;
        }

        public bool Equals(object other)
        {
            // Lets a level be matched against a plain int, e.g. a Level with Value 70 equals the
            // boxed int 70.
            if (other is int)
            {
                return this.Value == (int)other;
            }

            return base.Equals(other);
        }
        #endregion


    }
}
