using System;
using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance
{
    public sealed class TestObserver
    {
        private static volatile TestObserver testObserver;
        private static object syncRoot = new Object();

        /// <summary>
        /// Index 0 is treated as the main control by TestDone and DisposeAllControlls, so
        /// subscription order matters.
        /// </summary>
        List<ISessionObserver> observerList;

        #region Constructor

        private TestObserver()
        {
            observerList = new List<ISessionObserver>();
        }

        #endregion

        

        /// <summary>
        /// One should be able to subscribe to TestManager notifications
        /// </summary>
        /// <param name="observer">class that implements ISessionObserver</param>
        public void Subscribe(ISessionObserver observer)
        {
            // Duplicates are ignored, so an observer is notified only once per event.
            if (!observerList.Contains(observer))
            {
                observerList.Add(observer);
            }
        }

        /// <summary>
        /// one should be able to Unsubscribe from TestManager notifications
        /// </summary>
        /// <param name="observer">class that implements ISessionObserver</param>
        public void Unsubscribe(ISessionObserver observer)
        {
            if (observerList.Contains(observer))
            {
                observerList.Remove(observer);
            }
        }

        /// <summary>
        /// Cleans all observer from the list;
        /// </summary>
        public void Clean()
        {
            observerList.Clear(); 
        }

        /// <summary>
        /// Dispose all registered control whick are not the main control       
        /// </summary>
        public void DisposeAllControlls()
        {
            // Starts at 1 to skip the main control. Every entry must be a UserControl, or the cast
            // throws.
            for (int i = 1; i < observerList.Count; i++)
            {
                System.Windows.Forms.UserControl control = (System.Windows.Forms.UserControl)observerList[i];
                if (control.ToString() != "ZALNERO.Titan.Suite.Impedance.Main.MainImpControl")
                {
                    control.Dispose();
                }
            }
        }

        public static TestObserver Instance()
        {
            if (testObserver == null)
            {
                lock (syncRoot)
                {
                    if (testObserver == null)
                        testObserver = new TestObserver();
                }
            }

            return testObserver;
        }

        /// <summary>
        /// what ever should happen in case of start test
        /// </summary>
        public void StartTest(int testIndex, int subIndex)
        {

            // A copy is walked, so observers can subscribe or unsubscribe during the notice
            // without breaking the loop.
            List<ISessionObserver> iListTemp = new List<ISessionObserver>(observerList);
            foreach (ISessionObserver observer in iListTemp)
            {
                observer.OnStartTest(testIndex, subIndex);
            }
        }

        /// <summary>
        /// what ever should happen in case of data ready
        /// </summary>
        public void DataReady(int p)
        {
            List<ISessionObserver> iListTemp = new List<ISessionObserver>(observerList);
            foreach (ISessionObserver observer in iListTemp)
            {
                observer.OnDataReady(p);
            }
        }

        /// <summary>
        ///  what ever should happen in case of test done
        /// </summary>
        public void TestDone(int testIndex, int subIndex)
        {

            List<ISessionObserver> iListTemp = new List<ISessionObserver>(observerList);
            // Observers at index 1 and up are told first, and the one at index 0 is told last.
            // With no observers, the read of index 0 throws.
            for (int i = 1; i < iListTemp.Count; i++)
            {
                iListTemp[i].OnTestDone(testIndex, subIndex);
            }
            iListTemp[0].OnTestDone(testIndex, subIndex);
        }

        /// <summary>
        /// what ever should happen in case of sub test done
        /// </summary>
        public void SubTestDone(int testIndex)
        {

            List<ISessionObserver> iListTemp = new List<ISessionObserver>(observerList);
            foreach (ISessionObserver observer in iListTemp)
            {
                observer.OnSubTestDone(testIndex);
            }
        }

        /// <summary>
        /// what ever should happen in case of sub test start
        /// </summary>
        public void SubTestStart(int testIndex)
        {

            List<ISessionObserver> iListTemp = new List<ISessionObserver>(observerList);
            foreach (ISessionObserver observer in iListTemp)
            {
                observer.OnSubTestStart(testIndex);
            }
        }

        /// <summary>
        ///  what ever should happen in case of test change
        /// </summary>
        public void TestChange(int testIndex)
        {
            // The live list is walked here, so changing the subscriptions inside a handler throws.
            foreach (ISessionObserver observer in observerList)
            {
                observer.OnTestChange(testIndex);
            }
        }

        //let's give the controlls the chance to do some initial work after they are activated with all the parameters needed
        public void InitializeUsercontrol()
        {
            foreach (ISessionObserver observer in observerList)
            {
                observer.InitializeUsercontrol();
            }
        }

        public void DoPause(int testIndex, int subindex, int value)
        {
            // Exceptions from any observer are swallowed, and the observers after it are not
            // called.
            try
            {
                foreach (ISessionObserver observer in observerList)
                {
                    observer.DoPause(testIndex, subindex, value);
                }
            }
            catch { }
        }


        /// <summary>
        ///  what ever should happen in case of session closed
        /// </summary>
        public void Close()
        {

            foreach (ISessionObserver observer in observerList)
            {
                observer.OnClose();
            }
        }

        /// <summary>
        /// what ever should happen in case of settings change
        /// </summary>
        public void SettingsChanged(int testIndex, int subIndex)
        {
            foreach (ISessionObserver observer in observerList)
            {
                observer.OnSettingsChanged(testIndex, subIndex);
            }
        }

        /// <summary>
        /// what ever should happen in case of change selected ear
        /// </summary>
        /// <param name="side"></param>
        public void ChangeSelectedEar(EarSide side)
        {
            foreach (ISessionObserver observer in observerList)
            {
                observer.OnChangeSelectedEar(side);
            }
        }

        public void Activate(int testIndex)
        {
            foreach (ISessionObserver observer in observerList)
            {
                observer.Activate(testIndex);
            }
        }

        public void Deactivate()
        {
            foreach (ISessionObserver observer in observerList)
            {
                observer.Deactivate();
            }
        }

        public void SetManualMode(bool isManual)
        {
            foreach (ISessionObserver observer in observerList)
            {
                observer.SetManualMode(isManual);
            }
        }

        public void SetTestIndex(int testIndex)
        {
            foreach (ISessionObserver observer in observerList)
            {
                observer.SetTestIndex(testIndex);
            }
        }

        public void SendMessageToControl(object obj)
        {
            // The lock guards only against other locked users; Subscribe and Unsubscribe do not
            // lock.
            lock (observerList)
            {
                foreach (ISessionObserver observer in observerList)
                {
                    observer.SendMessageToControls(obj);
                }
            }
        }

        public void ShowWarning(int subIndex, String text, int level)
        {
            lock (observerList)
            {
                foreach (ISessionObserver observer in observerList)
                {
                    observer.ShowWarning(subIndex, text, level);
                }
            }
        }

        public void ClearControl(int testIndex, int subIndex)
        {
            lock (observerList)
            {
                foreach (ISessionObserver observer in observerList)
                {
                    observer.ClearControl(testIndex, subIndex);
                }
            }

        }

        public void OnPressureMeasurementReady(int testIndex, int subIndex)
        {
            lock (observerList)
            {
                foreach (ISessionObserver observer in observerList)
                {
                    observer.OnPressureMeasurementReady(testIndex, subIndex);
                }
            }

        }
    }
}
