using System;

namespace ImpUIControls
{
    /// <summary>
    /// A stored display names a control that the impedance module does not know.
    /// </summary>
    public class UnknownControlException : Exception
    {
        public UnknownControlException(string controlName)
            : base("Unknown display control: " + controlName)
        {
        }
    }
}
