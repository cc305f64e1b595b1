/*
 * Declares the delegate types belonging to MainImpControl and a lazy enumerator over a protocol's
 * test names. ProtocolNamesEnumerator looks up a protocol by GUID in the control's settingsHolder
 * and yields the name of each test it contains. Because it is an iterator, nothing runs until the
 * caller starts enumerating.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ImpUIControls;
using ZenveNo.UI;
using ProtocolSettings = ZALNERO.Titan.Suite.Impedance.ImpSettingsData.ProtocolSettings;
using TestSettings = ZALNERO.Titan.Suite.Impedance.ImpSettingsData.TestSettings;
using ProtocolSettingsHolder = ZALNERO.Titan.Suite.Impedance.ImpSettingsData.ProtocolSettingsHolder;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using LogicManager = ZALNERO.Titan.Suite.Impedance.ImpTestLogic.LogicManager;
using ZenveNo.GeneralSuiteAndModuleInterface.IMP;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.ModuleControlInterface;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ImpConfig;

namespace ZALNERO.Titan.Suite.Impedance.Main
{
    public partial class MainImpControl : GradientUserControl, IModule, ISettingObserver, ISessionObserver, IModuleSync, ZenveNo.GeneralSuiteAndModuleInterface.IMP.IPressureData, IModuleCombined
    {
        #region Delegate Functions
        protected delegate void CheckForLicenseDelegate();
        protected delegate void UpdateUIAfterLoadedSettingsDelegate();
        #endregion

        #region Local Variables
        /// <summary>
        /// These private delegate types carry an index, a warning or pause payload, an error, a
        /// probe status or no arguments. They fix only the signatures, and this class's other
        /// handlers must match them.
        /// </summary>
        private delegate void StartDelegate(int index);
        private delegate void DoneDelegate(int index);

        private delegate void SubTestDoneDelegate(int index);
        private delegate void ShowWarningDelegate(int subIndex, string text, int level);
        private delegate void DoPauseDelegate(int testIndex, int subtest, int value);
        private delegate void TitanErrorhandler(ZALNERO.Titan.Suite.Impedance.ImpCommon.Error e);

        private delegate void ProbeStatusHandler(ProbeStatus pStatus);
        private delegate void ActivateDelegate();

        private delegate void UpdateProtocolCombo();
        private delegate void hwLostConnectionDelegate();
        #endregion


        #region ProtocolNamesEnumerator
        /// <summary>
        /// Being an iterator, the GUID lookup runs on the first MoveNext, not when this method is
        /// called, so it reads whatever settingsHolder holds at that moment.
        /// </summary>
        public IEnumerator<string> ProtocolNamesEnumerator(System.Guid guid)
        {
            ProtocolSettings proto = this.settingsHolder.FindProtocolByGuid(guid);

            // An unknown GUID yields an empty sequence instead of throwing.
            if (proto != null)
            {
                foreach (TestSettings ps in proto.TestsList)
                {
                    // Names come out in TestsList order, and duplicate test names are yielded once
                    // per entry.
                    yield return ps.TestName;
                }
            }//end if (proto != null)
        }
        #endregion

        public delegate void shoulderBoxButtonDelegate();

    } // end of class MainImpControl : GradientUserControl, IModule, ISettingObserver, ISessionObserver, IModuleSync
}
