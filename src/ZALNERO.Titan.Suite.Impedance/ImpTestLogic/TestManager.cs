/*
 * Runs the protocol's tests one after another in automatic mode and drives single tests by index
 * in manual mode. One shared instance, created lazily under a lock, holds the test list, a
 * parallel list of auto-run flags, and testCounter, the index of the current automatic test (-1
 * when none). Start picks the first flagged test and runs it. Each EndOfTest clears the finished
 * test's flag and moves on to the next flagged one, and when none is left, testCounter returns to
 * -1 and the all-tests-stopped event fires. Manual calls check the index range and licenses, then
 * route info, continue and sub-test events to the chosen test.
 */
using System;
using System.Collections.Generic;
using ZenveNo.GeneralHardware;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    public sealed partial class TestManager
    {

        /// <summary>
        /// volatile makes the write of the instance visible to threads that read it outside the
        /// lock in Instance.
        /// </summary>
        private static volatile TestManager instance = null;
        private static object syncRoot = new Object();

        /// <summary>
        /// Index into testList of the running automatic test; -1 means no automatic test is
        /// selected.
        /// </summary>
        private int testCounter = -1;

		private TestManager()
		{
		}

		public static TestManager Instance()
		{
			// Double-checked locking: the lock is taken only while no instance exists, and the
			// second null check stops two threads that both passed the first check from each
			// creating an instance.
			if (instance == null)
			{
				lock (syncRoot)
				{
					if (instance == null)
						instance = new TestManager();
				}
			}

			return instance;
		}

		public void DisposeAllTests()
		{
			// The separate manual volume test is stopped first, then each test's manual run is
			// stopped, and finally the current automatic test is stopped through Stop.
			ReleaseManualVolumeMeasurementTest();
            for (int i = 0; i < testList.Count; ++i)
            {
                testList[i].StopManualTest();
            }
            
            
			Stop();
		}

		/// <summary>
		/// Do not call directly, should be call from SessionManager
		/// </summary>
		public void Start()
		{
			FindNextTest();
			RunTest();
		}

		public void RunTest()
		{
			// Runs the test at testCounter. If the counter is out of range, or that test's type
			// has no license, the counter is reset to -1 and the all-tests-stopped event fires
			// instead, which ends the automatic sequence.
			if (0 <= testCounter && testCounter < testList.Count)
			{
                if (LicenseHolder.Instance().HasLicense(testList[testCounter].GetTestSettingsType()))
				{
					// The test is told its own position before it starts.
					testList[testCounter].TestIndex = testCounter;
					testList[testCounter].RunTest();
				}
				else
				{
					testCounter = -1;
					if (allTestsStoppedHandlers != null)
						allTestsStoppedHandlers();
				}
			}
			else
			{
				testCounter = -1;
				if (allTestsStoppedHandlers != null)
					allTestsStoppedHandlers();
			}
		}


		public void Stop()
		{
            // Nothing is stopped when no hardware has been attached or no automatic test is
            // current.
            if (hardware != null && 0 <= testCounter && testCounter < testList.Count)
			{
                testList[testCounter].Stop();
			}
		}

		/// <summary>
		/// Runs the test at the given index in manual mode.
		/// </summary>
		/// <param name="testIndex"></param>
		/// <returns></returns>
		public TitanTestState RunManualTest(int testIndex, bool startAutomatic)
        {
            // An out-of-range index returns Stoped without any report.
            if (testIndex < 0 || testList.Count <= testIndex)
            {
                return TitanTestState.Stoped;
            }

            if (LicenseHolder.Instance().HasLicense(testList[testIndex].GetTestSettingsType()))
            {
                bool isRunning = false;

                // With startAutomatic set, only a Tympanometry test is started, and it also needs
                // the manual tympanometry license. Any other type is not started and the call
                // returns Stoped.
                if (startAutomatic)
                {
                    if (0 <= testIndex && testIndex < testList.Count && testList[testIndex].TestType == TestType.Tympanometry)
                    {
                        if (LicenseHolder.Instance().HasLicenseToManualTympanometry)
                        {
                            testList[testIndex].RunManualTest();
                            isRunning = testList[testIndex].IsRunning();
                        }
                        else
                        {
                            Error actualErrorReport = new Error();
                            actualErrorReport.messagePriority = MessagePriority.Info;
                            actualErrorReport.errorCode = (int)ErrorCode.NoTympanometryLicense;
                            MessageHandler.Instance().Report(actualErrorReport);
                        }
                    }
                }
                else
                    if (0 <= testIndex && testIndex < testList.Count)
                    {
                        testList[testIndex].RunManualTest();
                        isRunning = testList[testIndex].IsRunning();
                    }

                // Playing is returned only if the test reports itself running right after
                // RunManualTest.
                if (isRunning)
                    return TitanTestState.Playing;
                else
                    return TitanTestState.Stoped;
            }
            else
            {
                Error actualErrorReport = new Error();
                actualErrorReport.messagePriority = MessagePriority.Info;
                actualErrorReport.errorCode = (int)ErrorCode.NoLicense;
                MessageHandler.Instance().Report(actualErrorReport);
                return TitanTestState.Stoped;
            }
        }

		public void StopManualTest(int testIndex)
		{
			// Without attached hardware the call does nothing at all, and the manual volume test
			// is not released either.
			if (hardware == null)
				return;

			if (0 <= testIndex && testIndex < testList.Count)
			{
				testList[testIndex].StopManualTest();
			}
			ReleaseManualVolumeMeasurementTest();
		}


		public void EndOfTest(int testID)
		{
			// it could be a just came event, trying to finish the test after he stopped it. 
			if (testState != TitanTestState.Playing)
				return;

			// Clearing the current test's flag is what lets FindNextTest move past it. For
			// example, flags [true,false,true] with testCounter 0 become [false,false,true], so
			// index 2 runs next. After that test ends, all flags are false, testCounter becomes -1
			// and RunTest fires the all-tests-stopped event.
			if (0 <= testCounter && testCounter < autoRunList.Count)
				autoRunList[testCounter] = false;

            // In a combined protocol the manager does not advance on its own, although the flag
            // has still been cleared.
            if (!isCombinedProtocol)
            {
                FindNextTest();
                RunTest();
            }
		}


		/// <summary>
		/// Update the private test list from the session data
		/// </summary>
		public void CreateTests()
		{
			// Tests are rebuilt from TestDataManager's type list, and settings are then applied by
			// index. Settings beyond the test count are ignored, and tests with no matching entry
			// keep the settings they were created with.
			List<TestType> typeList = TestDataManager.Instance().GetTypeList();
			List<TestSettings> settingsList = TestDataManager.Instance().GetTestSettings();

            TestList.Clear();

			for (int i = 0; i < typeList.Count; ++i)
			{
				TestList.Add(CreateTest(typeList[i]));
			}
			for (int i = 0; i < settingsList.Count; ++i)
			{
				if (i < TestList.Count)
					TestList[i].SetTestSettings(settingsList[i].Clone());
			}
		}

		public void ContinueTest(int testIndex, bool IsManualMode)
		{
			// In automatic mode the testIndex argument is ignored and the current automatic test
			// is used; in manual mode the given index is used. An out-of-range index does nothing.
			// NotContinueTest and EndOfSubTest route the same way.
			if (!IsManualMode)
			{
				if (0 <= testCounter && testCounter < testList.Count)
				{
                    testList[testCounter].ContinueTest();
				}
			}
			else
			{
				if (0 <= testIndex && testIndex < testList.Count)
				{
					testList[testIndex].ContinueTest();
				}
			}
		}

        public void NotContinueTest(int testIndex, int subtestIndex, bool IsManualMode)
        {
            if (!IsManualMode)
            {
                if (0 <= testCounter && testCounter < testList.Count)
                {
                    testList[testCounter].NotContinueTest(subtestIndex);
                }
            }
            else
            {
                if (0 <= testIndex && testIndex < testList.Count)
                {
                    testList[testIndex].NotContinueTest(subtestIndex);
                }
            }
        }

		public void EndOfSubTest(int testIndex, int subTestIndex, bool IsManualMode)
		{
			// A sub-test index of -2 is ignored entirely.
			if (subTestIndex == -2)
				return;

			if (!IsManualMode)
			{
				if (0 <= testCounter && testCounter < testList.Count)
				{
					testList[testCounter].EndOfSubTest(subTestIndex);
				}
			}
			else
			{
				if (0 <= testIndex && testIndex < testList.Count)
				{
					testList[testIndex].EndOfSubTest(subTestIndex);
				}
			}
		}
				
		public void PrepareSyncDataChangeSide(EarSide eSide)
		{
			// Only the field is set here, so the EarSide property setter does not run; instead,
			// each test receives PrepareSyncDataChangeSide.
			earSide = eSide;
			foreach (Test aTest in TestList)
			{
				aTest.PrepareSyncDataChangeSide(eSide);
			}

		}

		public void ClearAll()
		{
			// Only the test list is cleared; the auto-run flags, testCounter and the manual volume
			// test are left as they are.
			testList.Clear();
		}

		public bool IsRunning()
		{
			// Reports on the current automatic test only and returns false when none is selected,
			// even while a manual test runs; HasRunningTest checks every test.
			if (0 <= testCounter && testCounter < testList.Count)
                return testList[testCounter].IsRunning();

            return false;
		}

		public bool IsRunning(int testIndex)
		{
			if (0 <= testIndex && testIndex < testList.Count)
                return testList[testIndex].IsRunning();

            return false;
		}

		public bool HasRunningTest()
		{
			foreach (Test aTest in testList)
			{
				if (aTest.IsRunning())
					return true;
			}
			return false;
		}

		public void SetManualTestInfo(int index, object ob)
		{
			if (0 <= index && index < TestList.Count)
			{
				TestList[index].SetManualTestInfo(ob);
                // After the info has been handed over, the manual pressure event is raised with
                // that test.
                if (manualPressureHandlers != null)
                    manualPressureHandlers(TestList[index]);
			}
		}

		public void SetTestInfo(int index, object ob)
		{
			if (0 <= index && index < TestList.Count)
			{
				TestList[index].SetTestInfo(ob);
			}
		}

		public void SetSubIndex(int testIndex, int subIndex)
		{
			if (0 <= testIndex && testIndex < testList.Count)
			{
				testList[testIndex].SubIndex = subIndex;
			}
		}

        //-------------------------------------------------------------------------------------
        /// <summary>
        /// Set the manul mode of all tests based on the flag passed
        /// </summary>
        /// <param name="manual"></param>
        public void SetManual(bool manual)
        {
            for (int index = 0; index < testList.Count; ++index)
            {
                TestList[index].IsManualMode = manual;
            }
        }

        private void FindNextTest()
        {
            // Sets testCounter to the first index whose auto-run flag is true, or to -1 when no
            // flag is set. With an empty flag list the loop body never runs, so testCounter keeps
            // its previous value.
            for (int i = 0; i < autoRunList.Count; ++i)
            {
                if (autoRunList[i])
                {
                    testCounter = i;
                    return;
                }
                testCounter = -1;
            }
        }
    }
}
