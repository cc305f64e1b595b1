/*
 * Declares AgeCategoryChanged, a callback type that takes one AgeCategory value and returns
 * nothing.
 */
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    public delegate void AgeCategoryChanged(AgeCategory age);
}
