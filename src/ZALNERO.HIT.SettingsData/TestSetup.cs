using System;
using System.Xml;
using System.Drawing;
using System.Collections;
using ZenveNo.XmlTools;
using ZALNERO.HIT.HITCommon;

namespace ZALNERO.HIT.SettingsData
{
	/// <summary>
	/// Base for all test setups: shared display, coupler, battery and run options plus their XML
	/// form. Derived classes supply SingleFrequencyStartLevel.
	/// </summary>
	public abstract class TestSetup : ICloneable
	{
		private int colorLeft;
		private int colorRight;
		private int preconditioning;
		private int sweepDelay;
		private int combinedScreenIndex;
		private int smoothingIndex;

		private bool continuous = false;
		private bool isTemporary = false;	// If true, this is setupsettings is a temporary instance.
		private bool readonlyTest = false;
		private bool autoRun = true;
		private bool tempAutoRun = true;

		private SignalOutputTypes signalOutput;

		/// <summary>
		/// Coupler defaults to Earphone until loaded or set.
		/// </summary>
		private CouplerType coupler = CouplerType.Coupler_2ccIEC126;
		private HITTestTypes testType;
		private ProtocolType protocolType;
		private string testName = "";
		private ArrayList batterySimulator = new ArrayList();
		/// <summary>
		/// Guid starts empty and is never assigned in this class.
		/// </summary>
		private Guid guid = Guid.Empty;
		private StimulusType stimulusType = StimulusType.PureTone;

		/// <summary>
		/// Used when only one frequency is requested.
		/// </summary>
		public abstract int SingleFrequencyStartLevel { get; }
		/// <summary>
		/// These initial values are overwritten in the constructor by per-type defaults.
		/// </summary>
		protected int minChartIntensity = 20;
		protected int maxChartIntensity = 130;

		protected string printTemplateID = "";
		protected int measurementTime = 5;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type"></param>
        /// <param name="protocolType"></param>
		protected TestSetup(HITTestTypes type, ProtocolType protocolType)
		{
			// Starts the battery list with the general default battery; LoadSettings clears it
			// before adding the loaded entries.
			testType = type;
			this.protocolType = protocolType;
			GeneralSettings generalSettings = GeneralSettings.Instance;
			batterySimulator.Add(generalSettings.DefaultBattery);

			// Chart range defaults depend on the test type; stored files may override them.
			MinimumChartIntensity = (int) YaxisDefines.DefaultMinValue(type);
			MaximumChartIntensity = (int) YaxisDefines.DefaultMaxValue(type);
		}

		/// <summary>
		/// Print id.
		/// </summary>
		public string PrintTemplateID
		{
			get { return printTemplateID; }
		}

		/// <summary>
		/// Minimum intensity of chart.
		/// </summary>
		public int MinimumChartIntensity
		{
			get
			{
				return minChartIntensity;
			}
			set
			{
				minChartIntensity = value;
			}
		}

		/// <summary>
		/// Maximum intensity of chart.
		/// </summary>
		public int MaximumChartIntensity
		{
			get
			{
				return maxChartIntensity;
			}
			set
			{
				maxChartIntensity = value;
			}
		}

		/// <summary>
		/// Get/sets the name used by the setup name list.
		/// </summary>
		public string TestName
		{
			get { return testName; }
			set { testName = value; }
		}

		/// <summary>
		/// Get protocol type.
		/// </summary>
		public ProtocolType ProtocolType
		{
			get { return protocolType; }
		}

		/// <summary>
		/// Get test type.
		/// </summary>
		public HITTestTypes TestType
		{
			get { return testType; }
		}

		/// <summary>
		/// Get/sets the battary simulator list. This is a list of BatterySimulatorTypes.
		/// </summary>
		public ArrayList BatterySimulator
		{
			get { return batterySimulator; }
			set { batterySimulator = value; }
		}

		/// <summary>
		/// Get/sets signal output mode.
		/// </summary>
		public virtual SignalOutputTypes SignalOutput
		{
			get { return signalOutput; }
			set { signalOutput = value; }
		}

		/// <summary>
		/// Get/set smoothing index.
		/// </summary>
		public int SmoothingIndex
		{
			get { return smoothingIndex; }
			set { smoothingIndex = value; }
		}

		/// <summary>
		/// Measurement time in seconds.
		/// </summary>
		public int MeasurementTime
		{
			get { return measurementTime; }
			set { measurementTime = value; }
		}

		/// <summary>
		/// Get/sets sweep delay.
		/// </summary>
		public int SweepDelay
		{
			get { return sweepDelay; }
			set { sweepDelay = value; }
		}

		/// <summary>
		/// Get/sets preconditioning.
		/// </summary>
		public int Preconditioning
		{
			get { return preconditioning; }
			set { preconditioning = value; }
		}

		/// <summary>
		/// Get/sets stimulus type.
		/// </summary>
		public virtual StimulusType StimulusType
		{
			get { return stimulusType; }
			set { stimulusType = value; }
		}

		/// <summary>
		/// Sound file name.
		/// </summary>
		public virtual string SoundFileName
		{
			get { return null; }
			set {}
		}

		/// <summary>
		/// Media path.
		/// </summary>
		public virtual string MediaPath
		{
			get { return null; }
			set {}
		}
		
		/// <summary>
		/// Get/sets the temporary mode.
		/// </summary>
		public bool TemporaryMode
		{
			get { return isTemporary; }
			set { isTemporary = value; }
		}

		/// <summary>
		/// Get/sets continuous.
		/// </summary>
		public virtual bool Continuous
		{
			get { return continuous; }
			set { continuous = value; }
		}

		/// <summary>
		/// Get/sets combined screen mode index.
		/// </summary>
		public int CombinedScreenIndex
		{
			get 
			{
				return combinedScreenIndex;
			}
			set 
			{
				// Checks CombinedScreenModeEnabled, not AllowCombinedScreenMode; a subclass
				// returning false makes any assignment, including one from LoadSettings, throw.
				if (!CombinedScreenModeEnabled)
				{
					throw new InvalidOperationException("Cannot be used in combined mode");
				}
				combinedScreenIndex = value;
			}
		}

		public virtual bool CombinedScreenModeEnabled	{ get { return true;} }

		/// <summary>
		/// Get/set recording method for BalanceRecordVibrogram and
		/// BalanceRecordBedside.
		/// </summary>
		public RecordingMethod RecordingMethod
		{
			get { return recordingMethod; }
			set { recordingMethod = value; }
		}
		protected RecordingMethod recordingMethod;

		/// <summary>
		/// Get/sets readonly mode.
		/// </summary>
		public bool Readonly
		{
			get { return readonlyTest; }
			set { readonlyTest = value; }
		}

		/// <summary>
		/// Get/set the select coupler.
		/// </summary>
		public CouplerType Coupler
		{
			get { return coupler; }
			set { coupler = value; }
		}

		/// <summary>
		/// Get/sets autorun.
		/// </summary>
		public bool AutoRun
		{
			get { return autoRun; }
			// Setting AutoRun also resets the temporary flag, so a temporary override lasts only
			// until AutoRun is next assigned.
			set 
			{
				autoRun = value;
				tempAutoRun = value;
			}
		}

		/// <summary>
		/// Get/sets autorun temporaryly.
		/// </summary>
		public bool AutoRunTemporary
		{
			get	{ return tempAutoRun; }
			set	{ tempAutoRun = value; }
		}

		/// <summary>
		/// Color left channel.
		/// </summary>
		public int ColorLeft
		{
			get { return colorLeft; }
			set	{ colorLeft = value; }
		}

		/// <summary>
		/// Color right channel.
		/// </summary>
		public int ColorRight
		{
			get { return colorRight; }
			set { colorRight = value; }
		}
	
		/// <summary>
		/// Loads device specific settings from an xml element.
		/// </summary>
		/// <param name="parent">Xml element.</param>
		public virtual void LoadSettings(XmlElement parent)
		{
			// AutoRun, colours, coupler, preconditioning and BatterySimulator are required;
			// Min/Max chart intensity are optional and keep their type defaults when absent.
			AutoRun = bool.Parse(XmlHelper.SelectSingleNode(parent, "AutoRun").InnerText);
			ColorLeft = int.Parse(XmlHelper.SelectSingleNode(parent, "ColorLeft").InnerText);
			ColorRight = int.Parse(XmlHelper.SelectSingleNode(parent, "ColorRight").InnerText);
			string couplerAsText = XmlHelper.SelectSingleNode(parent, "Coupler").InnerText;
			// Enum.Parse is case-sensitive here and throws for unknown coupler names.
			Coupler = (CouplerType) Enum.Parse(typeof(CouplerType), couplerAsText);
			Preconditioning = int.Parse(XmlHelper.SelectSingleNode(parent, "Preconditioning").InnerText);

			if (XmlHelper.SelectSingleNode(parent, "MinimumChartIntensity") != null)
			{
				MinimumChartIntensity	= int.Parse(XmlHelper.SelectSingleNode(parent, "MinimumChartIntensity").InnerText);
			}
			if (XmlHelper.SelectSingleNode(parent, "MaximumChartIntensity") != null)
			{
				MaximumChartIntensity	= int.Parse(XmlHelper.SelectSingleNode(parent, "MaximumChartIntensity").InnerText);
			}
			XmlElement battery = XmlHelper.SelectSingleNode(parent, "BatterySimulator");
			XmlNodeList batteryNodes = XmlHelper.SelectNodes(battery, "Battery");
			// Clearing drops the constructor's default battery; an empty BatterySimulator element
			// leaves the list empty.
			BatterySimulator.Clear();
			XmlElement el;
			BatterySimulatorType bat;
			BatterySimulatorList simulatorList;

			foreach (XmlNode node in batteryNodes)
			{
				el = (XmlElement) node;
				bat = new BatterySimulatorType();
				bat.Type = (BatterySimulatorTypes) Enum.Parse(typeof(BatterySimulatorTypes), XmlHelper.SelectSingleNode(el, "BatteryType").InnerText);

				// Only custom batteries carry text, impedance and voltage; other types are rebuilt
				// from BatterySimulatorList, so stored values for them are ignored.
				if (bat.Type == BatterySimulatorTypes.Custom)
				{
					bat.Text = XmlHelper.SelectSingleNode(el, "BatteryText").InnerText;
					// XmlConvert parses culture-invariant, matching XmlConvert.ToString on save,
					// so files move between locales.
					bat.Impedance = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(el, "BatteryImpedance").InnerText);
					bat.Voltage = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(el, "BatteryVoltage").InnerText);
				}
				else
				{
					simulatorList = new BatterySimulatorList();
					bat = simulatorList.GetBattery(bat.Type);
				}
				BatterySimulator.Add(bat);
			}
		}

		/// <summary>
		/// Get the settings of this test setup as an xml element.
		/// </summary>
		/// <param name="parent"></param>
		/// <returns></returns>
		public virtual XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag)
		{
			XmlHelper.AddElement(parent, "AutoRun", AutoRun.ToString().ToLower());
			XmlHelper.AddElement(parent, "Coupler", Coupler.ToString());
			XmlHelper.AddElement(parent, "ColorLeft", ColorLeft.ToString());
			XmlHelper.AddElement(parent, "ColorRight", ColorRight.ToString());
			XmlHelper.AddElement(parent, "Preconditioning", Preconditioning.ToString());
			// The battery container is created before the chart limits but filled afterwards, so
			// it precedes them in document order.
			XmlElement battery = XmlHelper.AddElement(parent, "BatterySimulator");
			XmlHelper.AddElement(parent, "MinimumChartIntensity", MinimumChartIntensity.ToString());
			XmlHelper.AddElement(parent, "MaximumChartIntensity",	MaximumChartIntensity.ToString());
			XmlElement node;

			foreach (BatterySimulatorType type in BatterySimulator)
			{
				node = XmlHelper.AddElement(battery, "Battery");
				if (type.Type == BatterySimulatorTypes.Custom)
				{
					XmlHelper.AddElement(node, "BatteryText", type.Text);
					XmlHelper.AddElement(node, "BatteryImpedance", XmlConvert.ToString(type.Impedance));
					XmlHelper.AddElement(node, "BatteryVoltage", XmlConvert.ToString(type.Voltage));
				}
				// BatteryType is written after the custom fields; loading looks elements up by
				// name, so order is not significant.
				XmlHelper.AddElement(node, "BatteryType", type.Type.ToString());
			}

			return parent;
		}

		/// <summary>
		/// Convert to string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// The name is what setup name lists display.
			return testName;
		}

		/// <summary>
		/// Creates a copy of this object.
		/// </summary>
		/// <returns></returns>
		public virtual Object Clone()
		{
			// Shallow copy plus a new battery list; BatterySimulatorType entries are shared, so
			// changing an entry's fields affects both copies.
			TestSetup testSetup = this.MemberwiseClone() as TestSetup;

			// Create deep copy of battery simulator
			testSetup.BatterySimulator = new ArrayList();
			foreach (BatterySimulatorType battery in BatterySimulator)
			{
				testSetup.BatterySimulator.Add(battery);
			}

			return testSetup;
		}

		/// <summary>
		/// Allow combined screen mode.
		/// </summary>
		public virtual bool AllowCombinedScreenMode { get { return true; } }
	}

}
