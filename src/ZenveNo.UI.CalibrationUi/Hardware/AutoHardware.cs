/*
 * Presents several hardware back ends as one device: Connect tries each child in turn and routes
 * later calls to the first one that accepts the serial. Property reads throw
 * HardwareNotConnectedException while nothing is connected, while CreateMeasurement and
 * GetInterface return the type's default instead. Connection loss from any child is forwarded to
 * this object's subscribers.
 */
using System.Collections.Generic;
using System.Linq;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware.OAE;

namespace ZenveNo.UI.CalibrationUi.Hardware
{
  public class AutoHardware : IGeneralHardware
  {
    readonly IGeneralHardware[] childHardwares;
    IGeneralHardware currentHardware;

    public AutoHardware(params IGeneralHardware[] childHardwares)

    {
      this.childHardwares = childHardwares;

      foreach (var hardware in childHardwares)
      {
        hardware.ConnectionLost
          += () => connectionLostDelegate();
      }
    }

    #region ICommon Members

    public IList<long> DetectedHardware
    {
      get
      {
        // Detected serials from all children, concatenated in child order.
        return childHardwares.SelectMany(
          hardware => hardware.DetectedHardware).ToList();
      }
    }

    public long Serial
    {
      get
      {
        CheckHardwareConneted();
        return currentHardware.Serial;
      }
    }

    public bool Connected
    {
      get { return currentHardware != null && currentHardware.Connected; }
    }

    public bool Connect(long serialnumber)
    {
      // FirstOrDefault stops at the first child whose Connect returns true, so later children are
      // not tried. If none accepts, currentHardware becomes null and Connected is false.
      currentHardware = childHardwares.FirstOrDefault(
        hardware => hardware.Connect(serialnumber));
      return Connected;
    }

    public void Disconnect()
    {
      if (currentHardware != null)
        currentHardware.Disconnect();
    }

    public ConnectionType ConnectionType
    {
      get
      {
        CheckHardwareConneted();
        return currentHardware.ConnectionType;
      }
    }

    public string ProductName
    {
      get
      {
        CheckHardwareConneted();
        return currentHardware.ProductName;
      }
    }

    public T CreateMeasurement<T>()
    {
      if (!Connected)
        return default(T);
      return currentHardware.CreateMeasurement<T>();
    }

    public IMeasurement RunningMeasurement
    {
      get { return currentHardware == null ? null : currentHardware.RunningMeasurement; }
    }

    public T GetInterface<T>()
    {
      if (!Connected)
        return default(T);
      return currentHardware.GetInterface<T>();
    }

    public bool GetFeatureSupported(string name)
    {
      CheckHardwareConneted();
      return currentHardware.GetFeatureSupported(name);
    }

    /// <summary>
    /// Starts as an empty delegate that subscribers cannot remove, so invoking it never finds null.
    /// </summary>
    private ConnectionLostDelegate connectionLostDelegate = () => { };
    public event ConnectionLostDelegate ConnectionLost
    {
      add { connectionLostDelegate += value; }
      remove { connectionLostDelegate -= value; }
    }

    #endregion

    void CheckHardwareConneted()
    {
      if (currentHardware == null || !currentHardware.Connected)
        throw new HardwareNotConnectedException();
    }
  }
}
