/*
 * Reads, writes and lists serial numbers for the main unit and its probe, shoulder box and cable,
 * and makes a new serial number from the current time. Each read or write sends one command
 * through the hardware's Communication channel. A read takes one 32-bit value from the reply,
 * chosen by its byte offset.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Auxiliary
{
    using System;
    using System.Collections.Generic;
    using ZenveNo.GeneralHardware.Auxiliary;
    using ZenveNo.StandardCommunication;

    internal class SerialNumber : ISerialNumber
    {
        #region Fields

        private IHardware hardware;

        #endregion

        #region Constructors

        public SerialNumber(IHardware hardware)
        {
            this.hardware = hardware;
        }

        #endregion

        #region ISerialNumber Members

        public string GetSerialNumber(UnitType unitType)
        {
            Parameters parameters = new Parameters();
            // The reply carries the serial numbers of all the units. The switch below only moves
            // the read position to the value for the requested unit.
            hardware.Communication.SendCommand((UInt16)Command.GetSerialNumber, ref parameters);

            // The values sit four bytes apart: Probe at 4, ShoulderBox at 8 and Cable at 12.
            // TitanMainUnit, and any other UnitType value, reads from wherever the position
            // already is.
            switch (unitType)
            {
                case UnitType.Probe:
                    parameters.Position = 0x4;
                    break;

                case UnitType.ShoulderBox:
                    parameters.Position = 0x8;
                    break;

                case UnitType.Cable:
                    parameters.Position = 0xc;
                    break;

                case UnitType.TitanMainUnit:
                    break;
            }

            return parameters.ReadInt32().ToString();
        }

        public void SetSerialNumber(UnitType unitType, string serialNumber)
        {
            Parameters parameters = new Parameters();
            // Convert.ToInt32 throws on text that is not a number or that lies outside the Int32
            // range. The 32-bit serial goes before the unit type, which is written as 16 bits.
            parameters.Write(Convert.ToInt32(serialNumber));
            parameters.Write((Int16)unitType);


            hardware.Communication.SendCommand((UInt16)Command.SetSerialNumber, ref parameters);
        }

        public IEnumerable<UnitType> GetUnitList()
        {
            yield return UnitType.TitanMainUnit;
            yield return UnitType.Probe;
            yield return UnitType.ShoulderBox;
            yield return UnitType.Cable;
        }

        public string GenerateSerialNumber()
        {
            // The result depends only on the current time as TitanHardware.WriteRawDate encodes
            // it. Two calls inside the same encoded time unit give the same string.
            UInt32 rawDate = TitanHardware.WriteRawDate(DateTime.Now);

            return ((UInt32)rawDate.GetHashCode()).ToString();
        }

        #endregion
    }
}
