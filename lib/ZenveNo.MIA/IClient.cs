namespace ZenveNo.MIA
{
    /// <summary>
    /// A client record of the older host's database; the birth date is kept as text in the
    /// invariant culture.
    /// </summary>
    public interface IClient
    {
        int Id { get; set; }
        string FirstName { get; }
        string LastName { get; }
        string BirthDate { get; }
        void Load();
        /// <summary>
        /// Links a session group to the client.
        /// </summary>
        void AddSessionGroup(int sessionGroupId, int examinerId);
    }
}
