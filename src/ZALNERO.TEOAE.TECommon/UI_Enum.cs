namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>The polarity of clicking stimulus.</summary>
    public enum StimulusPolarity
    {
        /// <summary>undefined polarity</summary>
        Undefined = 0,

        /// <summary>linear clicking</summary>
        Linear = 2,

        /// <summary>non-linear clicking</summary>
        Nonlinear = 1
    }

    /// <summary>The type of the clicks.</summary>
    public enum StimulusType
    {
        /// <summary>unknown stimulus type</summary>
        Unknown = -1,

        /// <summary>New click in non-linear mode </summary>
        NewClickNonLinear = 1,

        /// <summary>New click in linear mode</summary>
        NewClickLinear = 2,

        /// <summary>Alt click in non-linear mode</summary>
        OldClickNonLinear = 3,

        /// <summary>Alt click in linear mode</summary>
        OldClickLinear = 4,
    }
}
