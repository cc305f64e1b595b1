namespace ZenveNo.DatabaseInterface
{
    /// <summary>
    /// A user (examiner) of the database.
    /// </summary>
    public interface IUser
    {
    }
}
