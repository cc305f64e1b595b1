/*
 * How ILedControl sets a single diode: off, on or flashing. Off is first, so it is the default
 * value, 0.
 */
namespace ZenveNo.GeneralHardware.Auxiliary
{
    public enum LedState
    {
        Off,
        On,
        Flashing,
    }
}
