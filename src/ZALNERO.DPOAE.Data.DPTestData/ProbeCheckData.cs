using System;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <SUMMARY>
    /// Data for a ProbeCheck test.
    /// </SUMMARY>
    public class ProbeCheckData : TestData, ICloneable
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProbeCheckData"/> class.
		/// </summary>
		/// <param name="readOnly">
		/// The read only.
		/// </param>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="earSide">The ear side.</param>
		public ProbeCheckData(bool readOnly, TestSettings settings, EarSide earSide)
			: base(readOnly, settings, TestType.ProbeCheck, earSide)
		{
			// InitializeData has no body.
			InitializeData();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ProbeCheckData"/> class.
		/// </summary>
		/// <param name="readOnly">
		/// The read only.
		/// </param>
		public ProbeCheckData(bool readOnly)
			: base(readOnly)
		{
			InitializeData();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ProbeCheckData"/> class. 
		/// Serialization and clone
		/// </summary>
		public ProbeCheckData()
		{
			InitializeData();
		}

		private void InitializeData()
		{
		}

		/// <summary>
		/// The clone.
		/// </summary>
		/// <returns>
		/// The <see cref="object"/>.
		/// </returns>
		public object Clone()
		{
			// The copy is shallow: DataSet, Settings and the lines are shared with the original.
			return MemberwiseClone() as ProbeCheckData;
		}

        /// <summary>
        /// Clone this class, but mark the test results as ReadOnly = false
        /// </summary>
        /// <returns>a writable copy of this class</returns>
        internal ProbeCheckData CloneAsWritable()
        {
            var testData = (ProbeCheckData)Clone();

            testData.ReadOnly = false;

            return testData;
        }
	}
}
