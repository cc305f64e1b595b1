/*
 * Declares the callbacks a display control implements to follow a running session: test and sub
 * test start and completion, new data, pauses, settings and ear changes, activation and clearing.
 * Most calls carry a test index, a sub index or both. SendMessageToControls takes any object, so
 * the receiving control must check the message type itself, for example StimulusLevelMessage or
 * ShowWBAExampelsMessage.
 */
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.Titan.Suite.Impedance
{
    /// <summary>
    /// Notices of the running session that TestObserver passes to every subscribed control.
    /// </summary>
    public interface ISessionObserver
    {
        void OnStartTest(int testIndex, int subIndex);
        void OnDataReady(int subIndex);
        void OnTestDone(int testIndex, int subIndex);
        void OnSubTestDone(int subIndex);
        void OnSubTestStart(int subIndex);
        void OnTestChange(int testIndex);
        void InitializeUsercontrol();
        void DoPause(int testIndex, int subIndex, int value);
        void OnClose();
        void OnSettingsChanged(int testIndex, int subIndex);
        void OnChangeSelectedEar(EarSide side);
        void Activate(int testIndex);
        void Deactivate();
        void SetManualMode(bool isManual);
        void SetTestIndex(int testIndex);
        void SendMessageToControls(object obj);
        void ShowWarning(int subIndex, string text, int level);
        void ClearControl(int testIndex, int subIndex);
        void OnPressureMeasurementReady(int testIndex, int subIndex);
    }
}
