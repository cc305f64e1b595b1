using System.Collections.Generic;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.ModuleControlInterface
{
    /// <summary>
    /// A module of the suite (one tab). Its control keeps itself in Tag as IModule.
    /// </summary>
    public interface IModule : IGeneral
    {
        ModuleId ModuleId { get; }
        string ModuleName { get; }
        void Initialize(ISuite suiteControl);
        void SetHardware(ZenveNo.GeneralHardware.IGeneralHardware hardware);
        void SetRegionCode(RegionCode regionCode);
        bool ApplyRegionCode { set; }
        void Activate();
        bool RequestDeactivate();
        void SaveToDatabase();
        bool HasUnsavedData { get; }
        IList<ISession> Sessions { get; }
        IModuleSync ModuleSync { get; }
        void Close();
    }
}
