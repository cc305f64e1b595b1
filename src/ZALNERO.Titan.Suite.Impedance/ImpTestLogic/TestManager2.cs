/*
 * Holds the state and events of the shared TestManager. This covers the test list and its parallel
 * auto-run flags; the ear side, test state and hardware that are pushed down to the tests; a
 * lazily created manual volume measurement test; and the suite link used to read middle-ear
 * pressure. It also maps each test type to the Test class that runs it. The two events keep their
 * handlers in private delegate fields that the run logic invokes directly, and their add and
 * remove accessors update those fields without a lock.
 */
using System;
using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.GeneralHardware;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;

using ModuleControlInterface = ZenveNo.ModuleControlInterface;
using IMP = ZenveNo.GeneralSuiteAndModuleInterface.IMP;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
	public sealed partial class TestManager
	{
        /// <summary>
        /// Invoked by SetManualTestInfo with the test that has just received new manual info.
        /// </summary>
        private NewManualPressureDelegate manualPressureHandlers;
		public event NewManualPressureDelegate newManualPressure
		{
            add
            {
                NewManualPressureDelegate newManulaEvent;
                NewManualPressureDelegate oldManualEvent;

                // Lock-free add: the combined delegate is stored only if the field still holds the
                // value that was read. If another thread changed it in the meantime,
                // CompareExchange returns that other value and the loop retries with it.
                do
                {
                    oldManualEvent = manualPressureHandlers;
                    newManulaEvent = (NewManualPressureDelegate)Delegate.Combine(oldManualEvent, value);
                } while ((object)System.Threading.Interlocked.CompareExchange<NewManualPressureDelegate>(ref manualPressureHandlers, newManulaEvent, oldManualEvent) != (object)oldManualEvent);
						
			}

            remove
            {
                NewManualPressureDelegate newManulaEvent;
                NewManualPressureDelegate oldManualEvent;

                // Uses the same retry loop as add, but with Delegate.Remove.
                do
                {
                    oldManualEvent = manualPressureHandlers;
                    newManulaEvent = (NewManualPressureDelegate)Delegate.Remove(oldManualEvent, value);
                } while ((object)System.Threading.Interlocked.CompareExchange<NewManualPressureDelegate>(ref manualPressureHandlers, newManulaEvent, oldManualEvent) != (object)oldManualEvent);

                
            }
		}

		/// <summary>
		/// A list of test to be processed (executed).
		/// </summary>
		private List<Test> testList = new List<Test>();
		/// <summary>
		/// Returns the live list rather than a copy, so callers such as SystemCreator add and clear
		/// tests through it directly.
		/// </summary>
		public List<Test> TestList
		{
			get { return testList; }
		}


		/// <summary>
		/// A list of boolean values specifying whether test (at the same index in the testList) should run or not.
		/// </summary>
		private List<bool> autoRunList = new List<bool>();
		/// <summary>
		/// Must stay index-aligned with testList; the setter replaces the whole list.
		/// </summary>
		public List<bool> AutoRunList
		{
			get { return autoRunList; }
            set { autoRunList = value; }
		}

		private EarSide earSide;
		public EarSide EarSide
		{
			get { return earSide; }
			// The side is copied only to the tests present now; tests added later don't get it
			// until the property is set again.
			set
			{
				earSide = value;
				foreach (Test aTest in TestList)
				{
					aTest.EarSide = value;
				}
			}
		}

		private TitanTestState testState;
		public TitanTestState TestState
		{
			get { return testState; }
			// Pushed to the tests present now, like EarSide. EndOfTest ignores test ends unless
			// this value is Playing.
			set
			{
				testState = value;
				foreach (Test aTest in TestList)
				{
					aTest.TestState = value;
				}
			}
		}

		private IGeneralHardware hardware;
		/// <summary>
		/// Attaches the hardware to the manager and all its tests.
		/// </summary>
		/// <param name="hw"></param>
		public void SetIGeneralHardware(IGeneralHardware hw)
		{
			// Only tests already in the list receive the hardware. Stop and StopManualTest check
			// this field and do nothing while it is null.
			hardware = hw;
			foreach (Test aTest in testList)
			{
				aTest.Hardware = hw;
			}
		}

		private ManualTympanometryTest manualVolumeMeasurementTest;
		public ManualTympanometryTest GetManualVolumeMeasurementTest()
		{
			// Created on the first call with the hardware attached at that moment and initialised
			// once. Later calls return the same object until ReleaseManualVolumeMeasurementTest
			// drops it, so a later hardware change does not reach an existing instance.
			if (manualVolumeMeasurementTest == null)
			{
				manualVolumeMeasurementTest = new ManualTympanometryTest();
				manualVolumeMeasurementTest.Hardware = hardware;
				manualVolumeMeasurementTest.InitTest();
			}
			return manualVolumeMeasurementTest;
		}

		public bool IsManualVolumeMeasurementTestRunning()
		{
			if (manualVolumeMeasurementTest == null)
				return false;

			return manualVolumeMeasurementTest.IsRunnig();
		}

		public void ReleaseManualVolumeMeasurementTest()
		{
			if (manualVolumeMeasurementTest != null)
			{
				manualVolumeMeasurementTest.Stop();
				manualVolumeMeasurementTest = null;
			}
		}

		public List<TestSettings> GetTestSettingsList()
		{
			// Collects each test's settings in list order, as the test returns them.
			List<TestSettings> testSettingsList = new List<TestSettings>();
			foreach (Test aTest in testList)
			{
				testSettingsList.Add(aTest.GetTestSettings());
			}
			return testSettingsList;
		}
        
		public List<TestType> GetTypeList()
		{
			List<TestType> typeList = new List<TestType>();
			foreach (Test aTest in testList)
			{
				typeList.Add(aTest.GetTestSettingsType());
			}
			return typeList;
		}

		private ZenveNo.ModuleControlInterface.ISuite suiteControl;

		public static Test CreateTest(TestType testType)
		{
			// ReflexGrowth and ReflexThreshold both map to ReflexGrowthTest; NoTest and any type
			// not listed return null.
			switch (testType)
			{
				case TestType.NoTest:
					return null;
                case TestType.Tympanometry:
					return new TympanometryTest();
                case TestType.ReflexGrowth:
                case TestType.ReflexThreshold:
					return new ReflexGrowthTest();
				case TestType.ReflexDecay:
					return new ReflexDecayTest();
				case TestType.ReflexLatency:
					return new ReflexLatencyTest();
				case TestType.Etf1:
					return new ETF1Test();
				case TestType.Etf2:
					return new ETF2Test();
				case TestType.Etf3:
					return new ETF3Test();
                case TestType.SweptProbeTone:
                    return new SweptProbeToneTest();
				case TestType.Pause:
					return new PauseTest();
				case TestType.WideBandTympanometry:
					return new WideBandTympanometryTest();
				case TestType.WideBandAbsorbance:
					return new WideBandAbsorbanceTest();
				case TestType.WideBandReflex:
					return new WideBandReflexTest();
				case TestType.ClassificationPredictors:
					return new ClassificationPredictorsTest();
			}
			return null;
		}


		public void SetSuiteControl(ModuleControlInterface.ISuite suiteCon)
		{
			suiteControl = suiteCon;
		}

		private int deferoReflexDirection;

		/// <summary>
		/// Tells the direction of the deferal reflex.
		/// 1  = booster
		/// -1 = suppressor
		/// </summary>
		public int DeferoReflexDirection
		{
			get { return deferoReflexDirection; }

			set
			{
				// Accepts only -1, 0 and 1; for example, 2 or -2 throws.
				if (value < -1 || value > 1)
				{
					throw new Exception("Invalid parameter");
				}
				deferoReflexDirection = value;
			}
		}


		/// <summary>
		/// Last neutral pressure read for each ear; NaN until NeutralPressure has been read for
		/// that side.
		/// </summary>
		private double leftNeutralPressure = double.NaN;
		private double rightNeutralPressure = double.NaN;

		/// <summary>
		/// Query the middle-ear pressure from the suite 
		/// for use in ETF tests
		/// </summary>
		public double NeutralPressure
		{
			// Query the middle-ear pressure from the suite 
			// for use in ETF tests
			get
			{
				// Reads the pressure for the current EarSide through the suite's pressure
				// interface. A missing interface or a NaN reading yields 0. When no suite control
				// is set, 0 is returned without touching the cached values. For example, a reading
				// of -50 on the left ear returns -50 and stores it in leftNeutralPressure.
				double npres = 0;
				if (suiteControl != null)
				{
					ZenveNo.GeneralSuiteAndModuleInterface.IMP.IPressureData pIface;
					pIface = suiteControl.GetInterface<ZenveNo.GeneralSuiteAndModuleInterface.IMP.IPressureData>();
					if (pIface != null)
					{
						double middleEarPressure = pIface.MiddleEarPressure(EarSide);

						if (!Double.IsNaN(middleEarPressure))
						{
							npres = middleEarPressure;
						}
					}

					// The value is cached only for Left or Right; any other side leaves both
					// fields unchanged.
					if (earSide == EarSide.Left)
						leftNeutralPressure = npres;
					if (earSide == EarSide.Right)
						rightNeutralPressure = npres;

					return npres;
				}

				return 0;
			}
		}

        /// <summary>
        /// When true, EndOfTest does not start the next flagged test.
        /// </summary>
        private bool isCombinedProtocol = false;
        public bool CombinedProtocol
        {
            get { return isCombinedProtocol; }
            set { isCombinedProtocol = value; }
        }

        /// <summary>
        /// Raised by RunTest when the automatic sequence has no valid or licensed test left to run.
        /// </summary>
        private AllTestsStoped allTestsStoppedHandlers;
        public event AllTestsStoped allTestStoped
        {
            add
            {
                AllTestsStoped newAllTestEvent;
                AllTestsStoped oldAllTestEvent;

                // Uses the same lock-free retry as the manual pressure event.
                do
                {
                    oldAllTestEvent = allTestsStoppedHandlers;
                    newAllTestEvent = (AllTestsStoped)Delegate.Combine(oldAllTestEvent, value);
                } while ((object)System.Threading.Interlocked.CompareExchange<AllTestsStoped>(ref allTestsStoppedHandlers, newAllTestEvent, oldAllTestEvent) != (object)oldAllTestEvent);

            }

            remove
            {
                AllTestsStoped newAllTestEvent;
                AllTestsStoped oldAllTestEvent;

                do
                {
                    oldAllTestEvent = allTestsStoppedHandlers;
                    newAllTestEvent = (AllTestsStoped)Delegate.Remove(oldAllTestEvent, value);
                } while ((object)System.Threading.Interlocked.CompareExchange<AllTestsStoped>(ref allTestsStoppedHandlers, newAllTestEvent, oldAllTestEvent) != (object)oldAllTestEvent);


            }
        }
	}

}
