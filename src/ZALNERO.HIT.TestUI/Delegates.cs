namespace ZALNERO.HIT.TestUI
{
    /// <summary>
    /// Raised by HITChart when the input level scroll bar has a new value.
    /// </summary>
    internal delegate void InputLevelScrollBarValueChangedDelegate(object sender, int value);

    /// <summary>
    /// Raised by HITChart when the Y axes have been moved up (increase) or down one step.
    /// </summary>
    internal delegate void YAxisChangedDelegate(object sender, bool increase);
}
