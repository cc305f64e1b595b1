/*
 * Keeps one shared list of subscribed observers and passes each settings change or protocol load
 * to every one, in subscription order. Instance creates the single object on its first call and
 * returns that object afterwards.
 */
using System.Collections.Generic;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Tells the subscribed controls that the settings changed or another protocol was loaded.
    /// </summary>
    public class SettingObserver
    {
        private static SettingObserver instance;
        private static object syncRoot = new object();

        private List<ISettingObserver> observerList = new List<ISettingObserver>();

        private SettingObserver()
        {
        }

        public static SettingObserver Instance()
        {
            // The check outside the lock skips locking once the object exists; the check inside
            // stops two threads that both saw null from each creating one.
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                        instance = new SettingObserver();
                }
            }
            return instance;
        }

        public void Subscribe(ISettingObserver observer)
        {
            // An observer already in the list is not added again, so it gets one call per
            // notification and a single UnSubscribe removes it.
            if (!observerList.Contains(observer))
                observerList.Add(observer);
        }

        public void UnSubscribe(ISettingObserver observer)
        {
            observerList.Remove(observer);
        }

        public void SettingsChanged()
        {
            // A copy is walked, so observers can unsubscribe while they are told.
            foreach (ISettingObserver observer in new List<ISettingObserver>(observerList))
            {
                observer.SettingsChanged();
            }
        }

        public void LoadProtocol(string protocolName)
        {
            foreach (ISettingObserver observer in new List<ISettingObserver>(observerList))
            {
                observer.LoadProtocol(protocolName);
            }
        }
    }
}
