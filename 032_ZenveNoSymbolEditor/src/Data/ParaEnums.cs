namespace ZenveNo.SymbolEditor.Data
{
    public enum ParaSide
    {
        /// <summary>
        /// Explicit values fix the stored numbers; reordering or renumbering would change how saved
        /// symbols read back.
        /// </summary>
        Right = 0,
        Left = 1,
        Both = 2,
    }

    public enum ParaTrans
    {
        AC = 0,
        BC = 1,
        FF = 2,
        IP = 3,
    }

    public enum ParaType
    {
        ToneSpeech = 0,
        Weber = 1,
        MLD = 2,
    }

    /// <summary>
    /// Lateralization result of a Weber test, valid when ParaType is Weber.
    /// </summary>
    public enum ParaWeber
    {
        NotAvalible = 0,
        Right = 1,
        Left = 2,
        Center = 3,
        NotHeard = 4,
        NoReaction = 5,
    }
}
