using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The serial numbers of the device's units.
    /// </summary>
    public interface ISerialNumber
    {
        string GetSerialNumber(UnitType unitType);

        void SetSerialNumber(UnitType unitType, string serialNumber);

        IEnumerable<UnitType> GetUnitList();
    }
}
