/*
 * Contract for loading, saving and removing combined protocols on a device, plus a firmware
 * version check; SaveCombinedProtocol passes a ref flag, listChanged, that the implementation can
 * set.
 */
using System.Collections.Generic;
using ZenveNo.GeneralHardware.DeviceSync;

namespace ZALNERO.Titan.Common.TitanHardware.Sync {
  /// <summary>
  /// Allows for generic handeling of different protocol devices
  /// </summary>
  internal interface IHardwareProtocolLoadSave {
    IEnumerable<CombinedProtocol> LoadList();
    void SaveList(IEnumerable<CombinedProtocol> cProtocols);
    void SaveCombinedProtocol(CombinedProtocol cProtocol, ref bool listChanged);
    void RemoveCombinedProtocols(IEnumerable<ICombinedProtocol> cProtocols);
    void CheckFirmwareVersion();
  }
}
