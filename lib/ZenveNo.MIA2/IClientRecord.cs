namespace ZenveNo.MIA2
{
    /// <summary>
    /// A client record of the host's database; the birth date is kept as text in the invariant
    /// culture.
    /// </summary>
    public interface IClientRecord
    {
        int Id { get; set; }
        string FirstName { get; }
        string LastName { get; }
        string BirthDate { get; }
        void Load();
        /// <summary>
        /// The ids of the client's sessions.
        /// </summary>
        int[] GetSessionList();
    }
}
