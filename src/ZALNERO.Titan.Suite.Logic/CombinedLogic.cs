/*
 * Runs a combined protocol, which is an ordered list of tests that may each belong to a different
 * module. StartCombinedProtocol starts the first test. Each module's TestEnded callback then
 * either moves on to the next test or ends the run, and state changes go out through the Action
 * events. Nothing happens on protocol changes until MainLogic reports ModulesFound. After that,
 * every CurrentProtocol change is written back to MainData.LastActiveProtocol through the
 * constructor's own handler.
 */
using System;
using System.Collections.Generic;
using ZALNERO.Titan.SuiteData;
using ZenveNo.ModuleControlInterface;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralHardware.DeviceSync;

namespace ZALNERO.Titan.Suite.Logic
{
    public class CombinedLogic
    {
        readonly MainLogic mainLogic;
        readonly MainData mainData;
        CombinedProtocol currentProtocol;
        bool isCombinedMode;
        bool hasUnsavedData;
        bool mainCombinedActive;
        IEnumerator<Test> currentTestPointer;
        bool initialized;
        Test currentTest;
        bool running;

        /// <summary>
        /// Subscribes to MainLogic and MainData events. Because it also subscribes
        /// OnCurrentProtocolChanged, raising CurrentProtocolChanged always stores the protocol in
        /// MainData.
        /// </summary>
        public CombinedLogic(MainLogic mainLogic, MainData mainData)
        {
            this.mainLogic = mainLogic;
            this.mainData = mainData;
            mainLogic.ModuleChanged += OnModuleChanged;
            mainLogic.ModulesFound += OnModulesFound;
            mainData.CombinedProtocolsChanged += LinkProtocolsInternal;
            CurrentProtocolChanged += OnCurrentProtocolChanged;
        }


        /// <summary>
        /// Before initialization the value is stored without raising any event. Afterwards
        /// RunningChanged and CurrentProtocolChanged are raised even if the value did not change.
        /// </summary>
        public CombinedProtocol CurrentProtocol
        {
            get { return currentProtocol; }
            set
            {
                currentProtocol = value;
                if (!initialized)
                    return;
                RunningChanged();
                CurrentProtocolChanged();
            }
        }


        public event Action CurrentProtocolChanged;


        /// <summary>
        /// Turning the mode off first asks the RequestDeactivateCombined handlers, and any one of
        /// them can veto by setting cancel. Turning it on cannot be vetoed. Both events are raised
        /// on every accepted set, even without a change.
        /// </summary>
        public bool IsCombinedMode
        {
            get { return isCombinedMode; }
            set
            {
                if (!value && RequestDeactivateCombined != null)
                {
                    var cancel = false;
                    RequestDeactivateCombined(ref cancel);
                    if (cancel)
                        return;
                }
                isCombinedMode = value;
                CombinedModeChanged();
                OverlayVisibleChanged();
            }
        }


        public event Action CombinedModeChanged = delegate { };


        /// <summary>
        /// Visible in combined mode, or when no module is selected (ModuleId.None) while the main
        /// combined flag is set.
        /// </summary>
        public bool IsOverlayVisible
        {
            get
            {
                return IsCombinedMode ||
                       (mainLogic.CurrentModule.ModuleId == ModuleId.None &&
                        mainCombinedActive);
            }
        }


        public event Action OverlayVisibleChanged = delegate { };


        public bool MainCombinedActive
        {
            set
            {
                mainCombinedActive = value;
                OverlayVisibleChanged();
            }
        }


        public event RequestDeactivateCombinedDelegate RequestDeactivateCombined;


        public bool HasUnsavedData
        {
            get { return hasUnsavedData; }
            private set
            {
                hasUnsavedData = value;
                DataChanged();
            }
        }


        public IEnumerable<CombinedProtocol> CombinedProtocols { get { return mainData.CombinedProtocols; } }


        public event Action DataChanged = delegate { };


        public void SaveSession()
        {
            HasUnsavedData = false;
        }

        
        /// <summary>
        /// Needs a non-null CurrentProtocol. For a protocol with no tests nothing happens, and
        /// HasUnsavedData stays as it was.
        /// </summary>
        public void StartCombinedProtocol()
        {
            currentTestPointer = currentProtocol.Tests.GetEnumerator();

            if (currentTestPointer.MoveNext())
            {
                HasUnsavedData = true;
                StartNextTest();
            }
        }


        public event Action CombinedProtocolsChanged = delegate { };

        
        /// <summary>
        /// A non-null test is shown on the left side in the current module, which must implement
        /// IModuleCombined or the cast throws.
        /// </summary>
        public Test CurrentTest
        {
            get { return currentTest; }
            set
            {
                currentTest = value;
                CurrentTestChanged();
                if (currentTest != null)
                {
                    ((IModuleCombined)mainLogic.CurrentModule).ShowTest(
                        Side.Left, currentTest.Protocol.Guid, currentTest.Index);
                }
            }
        }


        public event Action CurrentTestChanged = delegate { };


        /// <summary>
        /// RunningChanged is raised only on an actual change, unlike the setters above.
        /// </summary>
        public bool Running
        {
            get { return running; }
            set
            {
                if (running == value)
                    return;
                running = value;
                RunningChanged();
            }
        }

        
        /// <summary>
        /// Clears Running before asking the current test's module to stop. With no active test,
        /// only Running is cleared.
        /// </summary>
        public void Stop()
        {
            if (currentTestPointer == null || currentTestPointer.Current == null)
            {
                Running = false;
                return;
            }

            Running = false;
            currentTestPointer.Current.Module.GetInterface<IModuleCombined>().StopTest();
        }


        public event Action RunningChanged = delegate { };


        public bool IsStartButtonActive
        {
            get
            {
                if (currentProtocol == null)
                    return false;

                return true;
            }
        }


        public event Action StartButtonActiveChanged = delegate { };


        void OnModuleChanged(IModule module)
        {
            CombinedModeChanged();
            OverlayVisibleChanged();
        }

        void StartNextTest()
        {
            var test = currentTestPointer.Current;

            // A missing test or an unlicensed module ends the run. With the pointer cleared,
            // OnModuleTestEnded only resets Running.
            if ((test == null) || !mainLogic.IsLicensed(test.Module.ModuleId))
            {
                currentTestPointer = null;
                OnModuleTestEnded(StopReason.NormalTermination);
                CurrentTest = null;
                Running = false;
                return;
            }

            // Stopping the previous module may fail while it is still busy, so any exception is
            // ignored and the next module is started anyway.
            try
            {
                ((IModuleCombined)mainLogic.CurrentModule).StopModule();
            }
            catch
            {
                // module might have not had enough time to yield its deal.
                // simply continue... we launching the next module soon enough
            }

            mainLogic.CurrentModule = test.Module;

            var module = test.Module.GetInterface<IModuleCombined>();
            // Paired with the unsubscribe in OnModuleTestEnded, so each module has this handler
            // attached only while its test runs.
            module.TestEnded += OnModuleTestEnded;
            mainLogic.CurrentModule = test.Module;
            module.StartTest(mainLogic.EarSide, test.Protocol.Guid, test.Index);
            CurrentTest = test;
            Running = true;
        }

        /// <summary>
        /// Normal termination advances to the next test and starts it. Hard or soft termination, or
        /// running out of tests, stops the current module and clears CurrentTest and Running. Any
        /// other reason throws.
        /// </summary>
        void OnModuleTestEnded(StopReason stopReason)
        {
            if (currentTestPointer == null || currentTestPointer.Current == null)
            {
                Running = false;
                return;
            }

            currentTestPointer.Current.Module.GetInterface<IModuleCombined>().TestEnded -= OnModuleTestEnded;
            switch (stopReason)
            {
                case StopReason.NormalTermination:
                    if (currentTestPointer.MoveNext())
                    {
                        StartNextTest();
                        return;
                    }
                    break;
                case StopReason.HardTermination:
                    currentTestPointer = null;
                    break;
                case StopReason.SoftTermination:
                    currentTestPointer = null;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("stopReason");
            }

            ((IModuleCombined)mainLogic.CurrentModule).StopModule();
            CurrentTest = null;
            Running = false;
        }
        void OnModulesFound()
        {
            initialized = true;
        }

        /// <summary>
        /// Runs when MainData's protocol list changes, but only after initialization. Assigning
        /// CurrentProtocol raises its events, and CurrentProtocolChanged is then raised once more.
        /// </summary>
        void LinkProtocolsInternal()
        {
            if (!initialized)
                return;
            CombinedProtocolsChanged();
            RunningChanged();
            CurrentProtocol = mainData.LastActiveProtocol;
            CurrentProtocolChanged();
        }

        /// <summary>
        /// Keeps MainData.LastActiveProtocol in step with the selected protocol;
        /// LinkProtocolsInternal reads it back from there.
        /// </summary>
        void OnCurrentProtocolChanged()
        {
            mainData.LastActiveProtocol = currentProtocol;
        }
    }
}
