using System.Data;

namespace ZenveNo.MIA
{
    /// <summary>
    /// A session record of the older host's database: it belongs to a session group (a day of a
    /// client) and names the hardware that recorded it. Dates are kept as text in the invariant
    /// culture; List gives the records that match the fields set, ids in the first column.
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
        int HardwareId { get; set; }
        int HardwareGroupId { get; set; }
        int SessionGroupId { get; set; }
        void Load();
        void Save();
        void SaveNew();
        void Delete();
        DataSet List();
        DataSet GetTestList();
    }
}
