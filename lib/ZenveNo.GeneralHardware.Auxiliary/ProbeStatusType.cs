namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// How the probe status monitor watches the probe: by its status, or by bulk probe data.
    /// </summary>
    public enum ProbeStatusType
    {
        Standard,
        Bulk,
    }
}
