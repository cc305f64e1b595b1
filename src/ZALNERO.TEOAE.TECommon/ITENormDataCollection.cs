using System.Collections.Generic;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// A TEOAE norm data set with its meta information.
    /// </summary>
    public interface ITENormDataCollection
    {
        /// <summary>Name of the norm data set.</summary>
        string Name { get; set; }

        /// <summary>Version number of the norm data set.</summary>
        string Version { get; set; }

        /// <summary>GUID that identifies the set.</summary>
        string Guid { get; set; }

        /// <summary>Absolute path of the file the set was loaded from.</summary>
        string FilePath { get; set; }

        /// <summary>The rows of one category.</summary>
        IEnumerable<ITENormDataLine> GetItems(NormCategory category);

        /// <summary>Saves the set to the given file.</summary>
        void Save(string filename);
    }
}
