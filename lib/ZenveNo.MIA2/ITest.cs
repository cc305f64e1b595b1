namespace ZenveNo.MIA2
{
    /// <summary>
    /// A test record of the host's database: its data and settings, stored with the session it
    /// belongs to. Id 0 is a record not stored yet; List gives the ids of the records that match
    /// the fields set (id 0 with a session id: the tests of that session).
    /// </summary>
    public interface ITest
    {
        int Id { get; set; }
        int SessionId { get; set; }
        string TestName { get; set; }
        byte[] TestData { get; set; }
        string TestSettings { get; set; }
        void Load();
        void Save();
        void SaveNew();
        void Delete();
        int[] List();
    }
}
