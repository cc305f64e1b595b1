/*
 * Declares a delegate type for callbacks that take no arguments and return nothing.
 */
namespace ZenveNo.UI.CalibrationUi
{
    public delegate void ValuesChangedDelegate();
}
