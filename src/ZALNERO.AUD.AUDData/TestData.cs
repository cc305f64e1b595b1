/*
 * Abstract base for test data that keeps a read-only flag, set by the constructor, and label
 * coordinates. LoadData and SaveData are virtual hooks for XML storage that subclasses override;
 * the base SaveData returns the element it receives.
 */
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using System.Xml;
using System.Globalization;

namespace ZALNERO.AUD.AUDData
{
	public abstract class TestData
	{
		protected bool readOnly = false;

		/// <summary>
		/// The test type
		/// </summary>
		public abstract TestType TestType { get; }

		public TestData(bool ReadOnly)
		{
			readOnly = ReadOnly;
		}

        /// <summary>
        /// Both coordinates start at double.MinValue until a value is set.
        /// </summary>
        protected XYPoint labelCoordinates = new XYPoint(double.MinValue, double.MinValue);
        public XYPoint LabelCoordinates
        {
            get { return labelCoordinates; }
            set { labelCoordinates = value; }
        }

		/// <summary>
		/// gets whether the data is read only
		/// </summary>
		public virtual bool ReadOnly
		{
			get { return readOnly; }
		}

		public virtual void LoadData(XmlElement measuredDataElement)
		{
			CultureInfo cu = new CultureInfo("en-us");
		}

		public virtual XmlElement SaveData(XmlElement root)
		{
			CultureInfo cu = new CultureInfo("en-us");

			return root;
		}
	}
}
