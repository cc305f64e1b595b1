/*
 * The client's gender as IClient reports it; the default value 0 is Unknown.
 */
namespace ZenveNo.DatabaseInterface
{
    public enum Gender
    {
        Unknown = 0,
        Male,
        Female
    }
}
