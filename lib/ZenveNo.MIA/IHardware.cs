namespace ZenveNo.MIA
{
    /// <summary>
    /// An instrument in the older host's database; Load finds it by its name when no id is set.
    /// </summary>
    public interface IHardware
    {
        int Id { get; set; }
        string InstrumentName { get; set; }
        void Load();
    }
}
