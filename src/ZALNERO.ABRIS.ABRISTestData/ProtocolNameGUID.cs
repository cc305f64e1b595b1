using System;

namespace ZALNERO.ABRIS.ABRISTestData
{
    /// <summary>
    /// Inherited from IComparable to be sortable.
    /// </summary>
    public class ProtocolNameGUID : IComparable
    {
        public string name;
        public string guid;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="n">Name</param>
        /// <param name="g">GUID</param>
        public ProtocolNameGUID(string n, string g)
        {
            name = n;
            guid = g;
        }

        /// <summary>
        /// Orders by name alone, using culture-sensitive string comparison; guid is ignored, so
        /// equal names compare as 0. Throws if obj is not a ProtocolNameGUID.
        /// </summary>
        public int CompareTo(object obj)
        {
            ProtocolNameGUID p = (ProtocolNameGUID)obj;
            return this.name.CompareTo(p.name);
        }
    }
}
