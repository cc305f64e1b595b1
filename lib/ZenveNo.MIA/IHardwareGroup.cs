namespace ZenveNo.MIA
{
    /// <summary>
    /// A kind of recording software in the older host's database; Load finds it by its name when
    /// no id is set.
    /// </summary>
    public interface IHardwareGroup
    {
        int Id { get; set; }
        string GroupName { get; set; }
        void Load();
    }
}
