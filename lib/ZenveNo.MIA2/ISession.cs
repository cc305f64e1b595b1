namespace ZenveNo.MIA2
{
    /// <summary>
    /// A session record of the host's database; dates are kept as text in the invariant culture.
    /// Id 0 is a record not stored yet; SaveNew stores it under a client.
    /// </summary>
    public interface ISession
    {
        int Id { get; set; }
        string CreateDate { get; set; }
        string UpdateDate { get; set; }
        string SessionName { get; set; }
        string SessionSettings { get; set; }
        string SessionDescription { get; set; }
        int ExaminerId { get; set; }
        /// <summary>
        /// The name of the program that recorded the session.
        /// </summary>
        string RecordingSoftware { get; }
        void Load();
        void Save();
        void SaveNew(int clientId);
        void Delete();
        int[] List();
        int[] GetTestList();
    }
}
