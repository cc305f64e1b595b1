/*
 * Declares NewVolumeData, a callback type that takes one Double value and returns nothing.
 */
using System;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    public delegate void NewVolumeData(Double value);
}
