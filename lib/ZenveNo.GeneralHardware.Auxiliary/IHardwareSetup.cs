using System;
using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The device's setup values by name (Load reads them from the device, Save writes them).
    /// </summary>
    public interface IHardwareSetup
    {
        object this[string name] { get; set; }

        void Load();

        void Save();
    }
}
