using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.DPOAE.Data.DPTestData
{
	/// <SUMMARY>
	/// Baseclass for holding measured data. Contains a List with test results.
	/// </SUMMARY>
    public abstract class TestData
    {
        private bool readOnly;
		/// <summary>
		/// The list is created once in the parameterless constructor and is never replaced, so
		/// DataSet always returns this same instance.
		/// </summary>
		private readonly IList<TestLine> dataSet;
		
		private int selectedTestLineIndex;

        /// <summary>
        /// Gets or sets the SelectedTestLine.
        /// </summary>
        public TestLine SelectedTestLine
		{
			get
			{
				// The index can be stale or -1; any out-of-range value makes the getter return
				// null rather than throw.
				if ((dataSet.Count > selectedTestLineIndex) && (selectedTestLineIndex != -1))
				{
					return dataSet[selectedTestLineIndex];
				}
				
				// No valid index return null.
				return null;
			}

		    set 
			{
				// IndexOf returns -1 when the line is not in the set, which clears the selection.
				selectedTestLineIndex = dataSet.IndexOf(value);
			}
		}

        /// <summary>
        /// Gets or sets the SelectedTestLineIndex.
        /// </summary>
        public int SelectedTestLineIndex
        {
            get { return selectedTestLineIndex; }

            // The value is not range-checked; the SelectedTestLine getter handles bad indexes.
            set { selectedTestLineIndex = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Calibrating.
        /// Does this testline conain a reference measurement a.k.a. a calibration measurement
        /// </summary>
		public bool Calibrating { get; set; }

        /// <summary>
        /// Gets or sets the Pressure.
        /// </summary>
        public int Pressure { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether Rejected.
        /// Was the test line rejected during measuring.
        /// </summary>
        public bool Rejected { get; set; }

        /// <summary>
        /// Gets the DataSet.
        /// </summary>
        [XmlArray("Measurement")]
		public IList<TestLine> DataSet
		{
			get
			{
				return dataSet;
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether ReadOnly.
        /// </summary>
        public virtual bool ReadOnly
        {
            get
            {
                return readOnly;
            }
            
            set
            {
                readOnly = value;
            }
        }

        /// <summary>
        /// Gets or sets the Settings.
        /// </summary>
        public TestSettings Settings { get; set; }

        /// <summary>
        /// Gets or sets the CurveComment.
        /// </summary>
        public string CurveComment { get; set; }

        /// <summary>
        /// Gets or sets the TestType.
        /// </summary>
        public TestType TestType { get; set; }

        /// <summary>
        /// Gets or sets the EarSide.
        /// </summary>
        public EarSide EarSide { get; set; }

		/// <summary>
		/// The constructor.
		/// </summary>
		/// <param name="readOnly">
		/// The ReadOnly status.
		/// </param>
		/// <param name="testSetup">
		/// The TestProtocol.
		/// </param>
		/// <param name="testType">The type of the test (DP gram / PC test)</param>
        /// <param name="earSide">The ear side</param>
        protected TestData(bool readOnly, TestSettings testSetup, TestType testType, EarSide earSide)
            : this(readOnly)
        {
		    Settings = testSetup;
            TestType = testType;
            EarSide = earSide;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TestData"/> class.
        /// </summary>
        /// <param name="readOnly">
        /// The read only.
        /// </param>
        protected TestData(bool readOnly)
			: this()
		{
		    // This chain calls the parameterless constructor first, which sets readOnly to false;
		    // the assignment here then overrides that.
		    this.readOnly = readOnly;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="TestData"/> class.
        /// </summary>
        protected TestData()
	    {
	        dataSet = new List<TestLine>();
	        readOnly = false;
            CurveComment = string.Empty;
            EarSide = EarSide.Undefined;
	    }

		/// <summary>
		/// Clears the measurement data
		/// </summary>
		public virtual void ClearMeasurementData()
		{
			dataSet.Clear();
		}

	    /// <summary>
	    /// The add.
	    /// </summary>
	    /// <param name="measuredData">
	    /// The measured data.
	    /// </param>
	    /// <returns>
	    /// The <see cref="XmlElement"/>.
	    /// </returns>
	    /// <exception cref="NotImplementedException">
	    /// </exception>
        public virtual XmlElement Add(XmlElement measuredData)
        {
            // Derived classes must override this overload; the base version always throws.
            throw new NotImplementedException();
        }

        /// <summary>
        /// The add.
        /// </summary>
        /// <param name="test">
        /// The test.
        /// </param>
        public virtual void Add(TestLine test)
        {
            dataSet.Add(test);
        }

        /// <summary>
        /// The has data.
        /// </summary>
        /// <param name="side">
        /// The side.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool HasData(EarSide side)
        {
            if (dataSet.Count > 0)
            {
				foreach (var item in dataSet)
				{
					// EarSide is a property of this whole test, not of the line, so the result is
					// true only when side equals EarSide and at least one line has points.
					if ((item.MeasurementData.Count > 0) && (EarSide == side))
					{
						return true;
					}
				}
            }

            return false;
        }

        /// <summary>
        /// Determines if the test data contains the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>true if data is contained and false otherwise</returns>
        public bool HasData(TestLine data)
        {
            if (dataSet.Count > 0)
            {
                // Lookup uses the list's IndexOf, so it depends on how the line type defines
                // equality.
                if (this.dataSet.IndexOf(data) != -1)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Method to fill up data after deserialization.
        /// </summary>
        /// <param name="element">
        /// Element containing flat representation of the data.
        /// </param>
        public virtual void LoadFromXml(XmlElement element)
        {
        }

        /// <summary>
        /// Method to save data to xml after serialization.
        /// </summary>
        /// <param name="element">
        /// Element contain flat representation of the data.
        /// </param>
        public virtual void SaveToXml(XmlElement element)
        {
        }
    }
}
