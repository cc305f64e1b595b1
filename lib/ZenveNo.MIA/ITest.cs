using System.Data;

namespace ZenveNo.MIA
{
    /// <summary>
    /// A test record of the older host's database. List gives the records that match the fields
    /// set, as a table whose first column holds their ids.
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
        DataSet List();
    }
}
