/*
 * Turns a protocol's list of test settings into Test objects inside TestManager and matching test
 * data inside TestDataManager, then links each test to the data at the same position. The build
 * methods append tests, data items and auto-run flags in the same order, so index i in each list
 * refers to the same protocol step. GetProtocolSetup walks the same settings to register each step
 * and its hardware measurements with a device-sync protocol and to collect license warnings.
 * PrepareSyncData later fills a sync session's per-test entries from the built tests, matched by
 * position and test type.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ZALNERO.Titan.Suite.Impedance.ImpCommon;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.DeviceSync;
using DeviceSync = ZenveNo.GeneralHardware.DeviceSync;
using ZenveNo.XmlTools;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
	//************************************************************************************

	public class SystemCreator
    {
        //-------------------------------------------------------------------------------

        /// <summary>
        /// Builds the tests and their test data from the protocol settings.
        /// </summary>
        /// <param name="pSettings"></param>
        /// <param name="testManager"></param>
        /// <param name="testDataManager"></param>
        public void CreateSystem(ref ProtocolSettings pSettings, ref TestManager testManager, 
            ref TestDataManager testDataManager)
        {
			//initialization
			testDataManager.ClearAll();
			// ClearAll empties only the test list, so the parallel auto-run flag list has to be
			// cleared separately to keep both lists the same length.
			testManager.ClearAll();
			testManager.AutoRunList.Clear();

			int phaseCounter = 0;
            Test newTest;
            foreach (TestSettings aTestSetting in pSettings.TestsList)
            {
                // The test gets a clone of the settings entry rather than the protocol's own
                // settings object.
                newTest = TestManager.CreateTest(aTestSetting.Testtype);
                newTest.SetTestSettings(aTestSetting.Clone());
                // TestID is the zero-based position in the protocol; for example, the third
                // settings entry gets 2.
                newTest.TestID = phaseCounter;

                // Every test shares the one TestObserver instance, so its notifications reach all
                // observers subscribed there.
                newTest.TestObserver = TestObserver.Instance();

                testManager.TestList.Add(newTest);

                // Data is appended in step with the test, keeping data index i matched to TestList
                // index i for the linking loop below.
                testDataManager.AddTestData(TestDataManager.CreateTestData(aTestSetting.Testtype));

				testManager.AutoRunList.Add(aTestSetting.AutoRun);

                ++phaseCounter;
            }
            // Linking runs only after all tests exist, and test i receives data i; this pairing
            // holds because both lists were cleared and then filled together.
            for (int i = 0; i < testManager.TestList.Count; ++i)
            {
                testManager.TestList[i].SetTestData(testDataManager.GetTestData(i));
            }
        }

        //-------------------------------------------------------------------------------

        /// <summary>
        /// Builds the tests from the protocol settings, keeping the existing test data.
        /// </summary>
        /// <param name="pSettings"></param>
        /// <param name="testManager"></param>
        /// <param name="testDataManager"></param>
        public void CreateTemporarySystem(ref ProtocolSettings pSettings,
            ref TestManager testManager,
            ref TestDataManager testDataManager)
        {
            //initialization
            testManager.ClearAll();
            // Unlike CreateSystem, the test data manager is not cleared here, so existing data
            // items survive the rebuild.
            testManager.AutoRunList.Clear();

            int phaseCounter = 0;
            Test newTest;
            foreach (TestSettings aTestSetting in pSettings.TestsList)
            {
                newTest = TestManager.CreateTest(aTestSetting.Testtype);
                newTest.SetTestSettings(aTestSetting.Clone());
                newTest.TestID = phaseCounter;

                newTest.TestObserver = TestObserver.Instance();

                testManager.TestList.Add(newTest);

                // A data item is created only while the data list is shorter than the test list
                // built so far, and existing items are reused by position whatever their type. For
                // example, with 2 data items and 3 settings, items 0 and 1 are reused and one new
                // item is added for the third test. Data items beyond the test count are left in
                // place.
                if (testDataManager.GetTestDataList().Count < testManager.TestList.Count)
                {
                    testDataManager.AddTestData(TestDataManager.CreateTestData(aTestSetting.Testtype));
                }
                testManager.AutoRunList.Add(aTestSetting.AutoRun);

                ++phaseCounter;
            }
            for (int i = 0; i < testManager.TestList.Count; ++i)
            {
                // Test i is linked to data i, so each reused item attaches to whichever test now
                // sits at its index.
                testManager.TestList[i].SetTestData(testDataManager.GetTestData(i));
            }
        }

        //-------------------------------------------------------------------------------

        /// <summary>
        /// Rebuilds the tests and their test data from the protocol settings.
        /// </summary>
        /// <param name="pSettings"></param>
        /// <param name="testManager"></param>
        /// <param name="testDataManager"></param>
        public void ChangeToManualMode(ref ProtocolSettings pSettings,
            ref TestManager testManager,
            ref TestDataManager testDataManager)
        {
            //initialization
            testDataManager.ClearAll();
            // Takes the same steps as CreateSystem: both managers and the auto-run flags are
            // cleared, then tests and fresh data are rebuilt in parallel from the settings.
            testManager.ClearAll();
            testManager.AutoRunList.Clear();

            int phaseCounter = 0;
            Test newTest;
            foreach (TestSettings aTestSetting in pSettings.TestsList)
            {
                newTest = TestManager.CreateTest(aTestSetting.Testtype);
                newTest.SetTestSettings(aTestSetting.Clone());
                newTest.TestID = phaseCounter;

                newTest.TestObserver = TestObserver.Instance();

                testManager.TestList.Add(newTest);

                testDataManager.AddTestData(TestDataManager.CreateTestData(aTestSetting.Testtype));

                testManager.AutoRunList.Add(aTestSetting.AutoRun);

                ++phaseCounter;
            }
            for (int i = 0; i < testManager.TestList.Count; ++i)
            {
                testManager.TestList[i].SetTestData(testDataManager.GetTestData(i));
            }
        }
        //-------------------------------------------------------------------------------

        public void GetProtocolSetup(string protocolName,DeviceSync.IProtocol protocol, IGeneralHardware hardware)
        {
            // Starts from the no-license message text; the names of unlicensed test types are
            // appended to it in the loop.
            string warningLicenseAlert = Properties.Resources.str_NoLicense;
            // Becomes false once any test type lacks a license, and that is what triggers the
            // warning after the loop.
            bool IsScreenTest = true;
            bool firstTestInProtocol = true;

            // Nothing is set up or reported when either the hardware or the protocol is missing.
            if (hardware != null && protocol != null)
            {
                int i = 0;
                ProtocolSettings pSettings = ProtocolSettingsHolder.Instance().GetProtocolSettings(protocolName);
                // The settings are fetched by name and their name field is set to that same name
                // before they are written to XML below.
                pSettings.name = protocolName;

                Test test;
                List<IMeasurement> list = null;
                DeviceSync.ITestSetup testSetup;

                foreach (TestSettings aTestSetting in pSettings.TestsList)
                {
                    // Only the first step's AutoRun flag is overwritten: true when the settings
                    // state is Manual, false otherwise. Later steps keep their own flag.
                    if (firstTestInProtocol)
                    {
                        if (pSettings.TitanSettingState == TitanSettingState.Manual)
                            aTestSetting.AutoRun = true;
                        else
                            aTestSetting.AutoRun = false;
                        firstTestInProtocol = false;
                    }
                    // A TestType of NoTest makes CreateTest return null, and the calls that follow
                    // on test would then throw.
                    test = TestManager.CreateTest(aTestSetting.Testtype);
                    test.SetTestSettings(aTestSetting.Clone());
                    // These Test objects are built only to query hardware measurements and are
                    // never added to TestManager.
                    test.Hardware = hardware;
                    test.TestID = i;
                    test.TestObserver = TestObserver.Instance();

                    // The measurement list is requested with false here, whereas PrepareSyncData
                    // asks with true.
                    list = test.InitHardwareMeasurements(false);
                    // Each step is registered with the protocol under its test type's integer
                    // value, in settings order.
                    testSetup = protocol.AddTest((int)aTestSetting.Testtype);
                    // Pause steps and tests that return no list register an empty array, so every
                    // step is given a non-null array.
                    if (list == null || aTestSetting.Testtype == TestType.Pause)
                    {
                        testSetup.SetHardwareMeasurements(new IMeasurement[0]);
                    }
                    else if (aTestSetting.Testtype != TestType.Pause)
                    {
                        // The list is copied element by element into an array of the same length
                        // for the sync interface.
                        IMeasurement[] measurements = new IMeasurement[list.Count];
                        for (int y = 0; y < list.Count; y++)
                        {
                            measurements[y] = list[y];
                        }
                        testSetup.SetHardwareMeasurements(measurements);
                    }
                    else
                    {
                        testSetup.SetHardwareMeasurements(new IMeasurement[0]);
                    }
                    // Per-type licenses are checked only when the PC-control license is held;
                    // without it, no warning is built. For example, an unlicensed ReflexDecay step
                    // turns the text into the base message followed by " ReflexDecay ".
                    if (LicenseHolder.Instance().HasLicenseToPCControl)
                    {
                        if (!(LicenseHolder.Instance().HasLicense(aTestSetting.Testtype)))
                        {
                            IsScreenTest = false;
                            warningLicenseAlert = warningLicenseAlert +" "+ aTestSetting.Testtype+" ";
                        }
                    }
                    ++i;
                }//  foreach (TestSettings aTestSetting in pSettings.TestsList)

                XmlElement protocolXML;
                // The settings are serialised under a new Protocol element of the protocol's setup
                // XML after all steps have been added.
                protocolXML = XmlHelper.AddElement(protocol.Setup, "Protocol");
                pSettings.SaveToXML(protocolXML);
                // One warning lists every unlicensed type found, and it is reported only after the
                // XML is written, so setup still completes.
                if (!IsScreenTest)
                {
                    MessageHandler.Instance().Report(warningLicenseAlert, MessagePriority.Warning, null);
                }
            }
        }


        //-------------------------------------------------------------------------------

        /// <summary>
        /// Fills the session test data with the hardware measurements of the tests.
        /// </summary>
        /// <param name="session"></param>
        public void PrepareSyncData(DeviceSync.ISession session, ref TestManager testManager, IGeneralHardware hardware)
        {
            // Returns without changing the session when no hardware is attached.
            if (hardware == null)
            {
                return;
            }

            // Session entries are paired with tests by position, so a count mismatch ends the call
            // silently instead of pairing the wrong items.
            if (session.TestData.Count != testManager.TestList.Count)
            {
                return;
            }
            int i = 0;
            List<IMeasurement> list = null;
            foreach (Test aTest in testManager.TestList)
            {
                // Each session entry's TestId must equal the integer test type at the same
                // position. A mismatch throws and stops the loop, and entries filled before it
                // keep their new measurements.
                if (session.TestData[i].TestId != (int)aTest.GetTestSettings().Testtype)
                {
                    throw new Exception("SyncData Error ");
                }
                list = aTest.InitHardwareMeasurements(true);
                // An entry that holds no hardware measurements, or a test that returns null, gets
                // an empty array; otherwise the test's current list is copied in.
                if (session.TestData[i].HardwareMeasurementsCount == 0 || list == null)
                {
                    session.TestData[i].SetHardwareMeasurements(new IMeasurement[0]);
                }
                else
                {
                    IMeasurement[] measurements = new IMeasurement[list.Count];
                    for (int x = 0; x < list.Count; x++)
                    {
                        measurements[x] = list[x];
                    }
                    session.TestData[i].SetHardwareMeasurements(measurements);
                }
                ++i;
            }
        }
    }

    //-----------------------------------------------------------------------------------
}
