using System.Data;

namespace ZenveNo.MIA
{
    /// <summary>
    /// The sessions of one client on one day in the older host's database. List gives the groups
    /// that match the fields set, ids in the first column.
    /// </summary>
    public interface ISessionGroup
    {
        int Id { get; set; }
        string Description { get; set; }
        string CreateDate { get; set; }
        string UpdateDate { get; set; }
        void Load();
        void SaveNew();
        DataSet List();
        int GetClientId();
    }
}
