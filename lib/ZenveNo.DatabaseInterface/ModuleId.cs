namespace ZenveNo.DatabaseInterface
{
    /// <summary>
    /// Identifies the module a session belongs to. The module ids step by 0x10000 in the order of
    /// the print wizard's module flags (AUD 1, IMP 2, TEOAE 4, ... VO 1024), and the number is what
    /// the print elements compare (IMP 131072, TEOAE 0x30000, ABRIS 655360, VO 720896). Stored
    /// sessions keep the member name.
    /// </summary>
    public enum ModuleId
    {
        /// <summary>
        /// No valid module. Given to GetSessions it selects the sessions of every module.
        /// </summary>
        Invalid = -1,
        /// <summary>
        /// No module, e.g. the main (service) screen as startup module.
        /// </summary>
        None = 0,
        AUD = 0x10000,
        IMP = 0x20000,
        TEOAE = 0x30000,
        DPOAE = 0x40000,
        HIT = 0x50000,
        REM = 0x60000,
        VNG = 0x70000,
        VF = 0x90000,
        ABRIS = 0xA0000,
        VO = 0xB0000,
        /// <summary>
        /// The combined protocols (overlay) module.
        /// </summary>
        Combined = 0xC0000,
        /// <summary>
        /// The suite itself (its service screen); its protocols are all combined protocols.
        /// </summary>
        Titan = 0xD0000,
        /// <summary>
        /// Sessions of a handheld screener, recorded with its own software.
        /// </summary>
        Screener = 0xE0000,
        /// <summary>
        /// Every module; not a module of its own.
        /// </summary>
        All = 0x7FFF0000
    }
}
