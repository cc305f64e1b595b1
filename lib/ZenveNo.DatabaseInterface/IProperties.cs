namespace ZenveNo.DatabaseInterface
{
    /// <summary>
    /// Named extra values of a database object, beyond its fixed members.
    /// </summary>
    public interface IProperties
    {
        bool PropertyExists(string propertyName);
        object this[string propertyName] { get; set; }
    }
}
