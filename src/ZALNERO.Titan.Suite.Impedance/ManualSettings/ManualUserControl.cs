/*
 * Base control for manual-test settings panels, keyed by a group index and a sub-test index. It
 * keeps a list of child TitanUserControls and fetches the current test's settings and data from
 * the LogicManager and TestDataManager singletons. Subclasses override the TestStart, TestStop and
 * ear-change hooks, which do nothing here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ImpUIControls;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.Common_controls;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.ModuleControlInterface;

namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    public class ManualUserControl : IAUserControl
    {

        #region Variables

        /// <summary>
        /// Callers fill and empty this list through AddControl and ClearControlList; this class
        /// itself never reads it.
        /// </summary>
        protected List<TitanUserControl> ControlList = new List<TitanUserControl>();

        /// <summary>
        /// The height of the control in its current state
        /// </summary>
        protected int controlHeight;

        /// <summary>
        /// Current group index; -1 if invalid
        /// </summary>
        protected int currentIndex = -1;

        /// <summary>
        /// Current sub index in the sub-test
        /// </summary>
        protected int currentSubIndex;

        #endregion

        #region Constructor
        public ManualUserControl()
        {
            // Every instance starts 250 pixels wide.
            Width = Convert.ToInt32(250);
        }

        #endregion

        #region Methods

        public void AddControl(TitanUserControl tuc)
        {
            ControlList.Add(tuc);
        }

        public void ClearControlList()
        {
            ControlList.Clear();
        }

        /// <summary>
        /// Returns the stored field as is; nothing in this class assigns it, so it reads 0 unless a
        /// subclass sets it.
        /// </summary>
        public int GetHeight()
        {
            return controlHeight;
        }

        /// <summary>
        /// The -1 sentinel returns null without calling LogicManager; any other value is passed on
        /// unchecked, so an index of 3 asks for GetTestSettings(3).
        /// </summary>
        protected TestSettings GetSettings()
        {
            if (currentIndex == -1)
                return null;
            else
                return LogicManager.Instance().GetTestSettings(currentIndex);
        }

        /// <summary>
        /// This uses the same -1 sentinel as GetSettings, but reads from TestDataManager instead.
        /// </summary>
        protected TestData GetTestData()
        {
            if (currentIndex == -1)
                return null;
            else
                return TestDataManager.Instance().GetTestData(currentIndex);
        }

        /// <summary>
        /// This hook and the two below are empty by default, so calling them on the base class has
        /// no effect.
        /// </summary>
        public virtual void TestStart()
        {
        }

        public virtual void TestStop()
        {
        }

        public virtual void ChanceSelectedEar(EarSide ear)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// The setter does no range check, and assigning -1 makes GetSettings and GetTestData
        /// return null.
        /// </summary>
        public virtual int CurrentIndex
        {
            get { return currentIndex; }
            set { currentIndex = value; }
        }

        public virtual int CurrentSubIndex
        {
            get
            {
                return currentSubIndex;
            }
            set
            {
                currentSubIndex = value;
            }
        }
        #endregion
    }
}
