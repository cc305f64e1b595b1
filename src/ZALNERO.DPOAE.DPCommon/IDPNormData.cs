using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// Manage norm data selection
    /// </summary>
    public interface IDPNormData
    {
        /// <summary>
        /// Get or set GUID for the selected Norm data set
        /// </summary>
        Guid SelectedSet { get; set; }

        /// <summary>
        /// Default norm data set which cannot be edited, deleted or modified.
        /// If the norm data base file cannot be found then this dataset is selected.
        /// All files derived from this set cannot be overwritten.
        /// </summary>
        /// <returns>Returns default norm data set which contain the guid.</returns>
        IDPNormDataCollection GetDefaultSet();

        /// <summary>
        /// Get the loaded data collections
        /// </summary>
        IEnumerable<IDPNormDataCollection> NormDataCollections { get; }

        /// <summary>
        /// Get the norm data lines which the category is satisfied
        /// </summary>
        IEnumerable<IDPNormDataLine> GetLines(NormCategory category);

        /// <summary>
        /// Show the norm data dialog
        /// </summary>
        /// <param name="owner"></param>
        /// <returns></returns>
        DialogResult ShowDialog(IWin32Window owner);
    }
}
