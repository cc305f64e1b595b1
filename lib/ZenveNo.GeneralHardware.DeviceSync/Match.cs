using System;

namespace ZenveNo.GeneralHardware.DeviceSync
{
    /// <summary>
    /// How clients on the device are matched to clients in the database.
    /// </summary>
    [Flags]
    public enum Match
    {
        None = 0,
        UniqueId = 1,
        FirstName = 2,
        LastName = 4,
        Address = 8,
        Zip = 16,
        Birthdate = 32,
        Telephone = 64,
        Id = 128,
    }
}
