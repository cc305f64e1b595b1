namespace ZenveNo.GeneralHardware.ABRIS
{
    /// <summary>
    /// A choice offered when the transducers are changed: a transducer type (cast from TransducerType), or testing both ears at once.
    /// </summary>
    public enum TransducerChoiceEnum
    {
        TestSimultaneously = 100,
    }
}
