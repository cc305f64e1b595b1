namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The middle ear conditions the wideband absorbance predictors rate (one panel each).
    /// </summary>
    public enum WBCondition
    {
        ConductiveHearingLoss,
        MiddleEarWithEffusion,
        OscicularDysfunction
    }
}
