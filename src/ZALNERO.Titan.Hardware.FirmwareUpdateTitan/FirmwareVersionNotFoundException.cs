/*
 * Defines an ApplicationException subclass whose only constructor passes the caller's message to
 * the base class.
 */
using System;

namespace ZALNERO.Titan.Hardware.FirmwareUpdateTitan
{
    public class FirmwareVersionNotFoundException: ApplicationException
    {
        public FirmwareVersionNotFoundException(String message)
            : base(message)
        {}
    }
}
