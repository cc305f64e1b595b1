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

    /// <summary>
    /// Kind of level a threshold is stored under. Each value is one digit of the symbol key.
    /// </summary>
    public enum ParaLevel
    {
        HL = 0,
        MLC = 1,
        ULC = 2,
        TT = 3,
        WR1 = 4,
        WR2 = 5,
        WR3 = 6,
        Undefined = 7,
    }

    public enum ParaMasked
    {
        Unmasked = 0,
        Masked = 1,
        BSA = 2,
    }

    /// <summary>
    /// The fixed MLD and Weber keys of SymbolManager.CreateKey carry 1 here: not aided.
    /// </summary>
    public enum ParaAided
    {
        Aided = 0,
        NotAided = 1,
    }

    /// <summary>
    /// The fixed MLD and Weber keys of SymbolManager.CreateKey carry 1 here: heard.
    /// </summary>
    public enum ParaHeard
    {
        NotHeard = 0,
        Heard = 1,
    }
}
