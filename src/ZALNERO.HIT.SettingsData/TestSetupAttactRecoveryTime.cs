using System;
using System.Xml;
using System.Drawing;
using System.Collections;
using ZenveNo.XmlTools;
using ZALNERO.HIT.HITCommon;

namespace ZALNERO.HIT.SettingsData
{
	/// <summary>
	/// Settings for the attack/recovery time test. The constructor applies protocol-specific
	/// defaults over the field initialisers, so a new instance differs by protocol.
	/// </summary>
	public class TestSetupAttactRecoveryTime : TestSetup
	{
		private int timeScale = 300;
		private int numberOfSweeps = 1;
		private int frequency = 2000;
		private int lowLevel = 55;
		private int highLevel = 90;
		private bool showGainCurve = false;
		private bool showOnOffTimes = false;
		private bool showReferenceCurve = false;
		private int preStimulus = 50;
		private bool iecIncreaseDecrease = false;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="protocolType"></param>
		public TestSetupAttactRecoveryTime(HITTestTypes type, ProtocolType protocolType)
			: base(type, protocolType)
		{
			// Only Iec1983 overrides the defaults; every other protocol keeps 55/90 at 2000.
			if (protocolType == ProtocolType.IEC1983)
			{
				SetupIec1983();
			}

			// setting default color.
			ColorLeft = Color.DarkGreen.ToArgb();
			ColorRight = Color.DarkGreen.ToArgb();
			// The print template is fixed per test type; base properties expose it read-only.
			printTemplateID = "1410f1e7-b4bb-49b8-8359-4ec5d31ab71b";
		}

		/// <summary>
		/// Replaces the field defaults with 55 and 80 at 1600. The low level stays 55, so only the
		/// high level and frequency change.
		/// </summary>
		private void SetupIec1983()
		{
			lowLevel = 55;
			highLevel = 80;
			frequency = 1600;
		}

		/// <summary>
		/// Prestimulus
		/// </summary>
		public int PreStimulus
		{
			get { return preStimulus; }
			set { preStimulus = value; }
		}

		/// <summary>
		/// Timescale
		/// </summary>
		public int TimeScale
		{
			get { return timeScale; }
			set { timeScale = value; }
		}

		/// <summary>
		/// Frequency
		/// </summary>
		public int Frequency
		{
			get { return frequency; }
			set { frequency = value; }
		}

		/// <summary>
		/// Number of sweeps.
		/// </summary>
		public int NumberOfSweeps
		{
			get { return numberOfSweeps; }
			set { numberOfSweeps = value; }
		}

		/// <summary>
		/// Attack revovery level low.
		/// </summary>
		public int AttackRecoveryLevelLow
		{
			get { return lowLevel; }
			set { lowLevel = value; }
		}

		/// <summary>
		/// Attrack recovery level high.
		/// </summary>
		public int AttackRecoveryLevelHigh
		{
			get { return highLevel; }
			set { highLevel = value; }
		}

		/// <summary>
		/// Show on/off times.
		/// </summary>
		public bool ShowOnOffTimes
		{
			get { return showOnOffTimes; }
			set { showOnOffTimes = value; }
		}

		/// <summary>
		/// Show gain curve.
		/// </summary>
		public bool ShowGainCurve
		{
			get { return showGainCurve; }
			set { showGainCurve = value; }
		}

		/// <summary>
		/// Show reference curve.
		/// </summary>
		public bool ShowReferenceCurve
		{
			get { return showReferenceCurve; }
			set { showReferenceCurve = value; }
		}

		/// <summary>
		/// Increasing and decreasing in steps of 1dB.
		/// IEC settings only
		/// </summary>
		public bool IecIncreaseDecrease
		{
			get { return iecIncreaseDecrease; }
			set { iecIncreaseDecrease = value; }
		}

		/// <summary>
		/// Loads device specific settings from an xml element.
		/// </summary>
		/// <param name="parent">Xml element.</param>
		public override void LoadSettings(XmlElement parent)
		{
			try
			{
				// Base settings load first; any missing required base element throws before the
				// test-specific values are read.
				base.LoadSettings(parent);

				// TestName is read three levels above the type element, matching the
				// TestName/Settings/TypeSettings nesting written by GetSettingsAsXml.
				XmlNode testItem = parent.SelectSingleNode("../../../ns:TestName", XmlHelper.NsManager);
				TestName = testItem.InnerText;

				// These elements are required: a missing one throws on InnerText and a non-numeric
				// value throws on parse.
				Frequency = int.Parse(XmlHelper.SelectSingleNode(parent, "Frequency").InnerText);
				AttackRecoveryLevelHigh = int.Parse(XmlHelper.SelectSingleNode(parent, "AttackRecoveryLevelHigh").InnerText);
				AttackRecoveryLevelLow = int.Parse(XmlHelper.SelectSingleNode(parent, "AttackRecoveryLevelLow").InnerText);
				NumberOfSweeps = int.Parse(XmlHelper.SelectSingleNode(parent, "NumberOfSweeps").InnerText);
				PreStimulus = int.Parse(XmlHelper.SelectSingleNode(parent, "PreStimulus").InnerText);
				TimeScale = int.Parse(XmlHelper.SelectSingleNode(parent, "TimeScale").InnerText);
				ShowOnOffTimes = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowOnOffTimes").InnerText);
				ShowGainCurve = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowGainCurve").InnerText);
				// ShowReferenceCurve is optional, so files without it keep the current value
				// instead of failing.
				if (XmlHelper.SelectSingleNode(parent, "ShowReferenceCurve") != null)
				{
					ShowReferenceCurve = bool.Parse(XmlHelper.SelectSingleNode(parent, "ShowReferenceCurve").InnerText);
				}
				// Goes through the CombinedScreenIndex setter, which throws if
				// CombinedScreenModeEnabled is false.
				CombinedScreenIndex  = int.Parse(XmlHelper.SelectSingleNode(parent, "CombinedScreenIndex").InnerText);
				// Optional like ShowReferenceCurve; the field is set directly, bypassing the
				// property.
				if (XmlHelper.SelectSingleNode(parent, "IecIncreaseDecrease") != null)
				{
					iecIncreaseDecrease = bool.Parse(XmlHelper.SelectSingleNode(parent, "IecIncreaseDecrease").InnerText);
				}
			}
			catch (Exception)
			{
				// Rethrows unchanged, so callers see the original parse or lookup exception.
				throw;
			}
		}

		/// <summary>
		/// Get the settings of this test setup as an xml element.
		/// Used for printing.
		/// </summary>
		/// <param name="parent"></param>
		/// <returns></returns>
		public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag)
		{
			// The name tag goes on the caller's parent, beside Settings, where LoadSettings finds
			// it three levels up.
			if (includeNameTag)
			{
				XmlHelper.AddElement(parent, "TestName", TestName);
			}
			XmlElement settings = XmlHelper.AddElement(parent, "Settings");
			XmlElement typeSettings = XmlHelper.AddElement(settings, "TypeSettings");
			// The element is named after TestType, so renaming an enum member changes the XML and
			// breaks older files.
			XmlElement newParent = XmlHelper.AddElement(typeSettings, TestType.ToString());

			// Base elemements first
			newParent = base.GetSettingsAsXml(newParent, includeNameTag);
			
			// Then test specific settings
			XmlHelper.AddElement(newParent, "Frequency", Frequency.ToString());
			// Booleans are lowercased; bool.Parse on load accepts either case.
			XmlHelper.AddElement(newParent, "AttackRecoveryLevelHigh", AttackRecoveryLevelHigh.ToString());
			XmlHelper.AddElement(newParent, "AttackRecoveryLevelLow", AttackRecoveryLevelLow.ToString());
			XmlHelper.AddElement(newParent, "NumberOfSweeps", NumberOfSweeps.ToString());
			XmlHelper.AddElement(newParent, "PreStimulus", PreStimulus.ToString());
			XmlHelper.AddElement(newParent, "TimeScale", TimeScale.ToString());
			XmlHelper.AddElement(newParent, "ShowOnOffTimes", ShowOnOffTimes.ToString().ToLower());
			XmlHelper.AddElement(newParent, "ShowGainCurve", ShowGainCurve.ToString().ToLower());
			XmlHelper.AddElement(newParent, "ShowReferenceCurve", ShowReferenceCurve.ToString().ToLower());
			XmlHelper.AddElement(newParent, "CombinedScreenIndex", CombinedScreenIndex.ToString());
			XmlHelper.AddElement(newParent, "IecIncreaseDecrease", IecIncreaseDecrease.ToString().ToLower());

			// Returns the outer parent, not the type element, so callers can keep adding siblings.
			return parent;
		}

		/// <summary>
		/// Creates a copy of this object.
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			// MemberwiseClone copies all value fields, including the test-specific ones added
			// here.
			TestSetupAttactRecoveryTime testSetup = this.MemberwiseClone() as TestSetupAttactRecoveryTime;

			// Create deep copy of battery simulator
			testSetup.BatterySimulator = new ArrayList();
			foreach (BatterySimulatorType battery in BatterySimulator)
			{
				testSetup.BatterySimulator.Add(battery);
			}

			return testSetup;
		}

		#region Overrides
		
		/// <summary>
		/// Start level when using single frequency mode.
		/// </summary>
		public override int SingleFrequencyStartLevel
		{
			get { return 70; }
		}

		#endregion
	}
}
