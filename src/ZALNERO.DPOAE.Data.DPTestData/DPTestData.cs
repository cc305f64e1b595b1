using System;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.DPOAE.Data.DPTestData
{
	/// <summary>
	/// The dp test data.
	/// </summary>
	public class DPTestData : TestData, ICloneable
	{
        /// <summary>
        /// Gets or sets the TestStatus.
        /// </summary>
	    public TestStatus TestStatus { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="DPTestData"/> class.
		/// </summary>
		/// <param name="readOnly">
		/// The read only.
		/// </param>
		/// <param name="settings">
		/// The settings.
		/// </param>
		/// <param name="testType">The test type.</param>
		/// <param name="earSide">The ear side of the data</param>
		public DPTestData(bool readOnly, TestSettings settings, TestType testType, EarSide earSide)
			: base(readOnly, settings, testType, earSide)
        {
	        // InitializeData has no body.
	        InitializeData();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DPTestData"/> class.
		/// </summary>
		/// <param name="readOnly">
		/// The read only.
		/// </param>
		public DPTestData(bool readOnly)
			: base(readOnly)
        {
	        InitializeData();
		}

	    /// <summary>
		/// Initializes a new instance of the <see cref="DPTestData"/> class.
		/// Serialization and Clone
		/// </summary>
		public DPTestData()
		{
		    InitializeData();
			// Only the parameterless constructor sets TestStatus; the other constructors leave it
			// at its default.
			TestStatus = TestStatus.None;
		}

		private static void InitializeData()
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
			// MemberwiseClone is shallow: the clone shares the same DataSet list, Settings and
			// test lines as the original.
			return MemberwiseClone() as DPTestData;
		}

        /// <summary>
        /// Clone this class, but mark the test results as ReadOnly = false
        /// </summary>
        /// <returns>a writable copy of this class</returns>
        internal DPTestData CloneAsWritable()
        {
            var testData = (DPTestData)Clone();

            // Only the flag differs; the shared line list can still be changed through either
            // object.
            testData.ReadOnly = false;

            return testData;
        }
	}
}
