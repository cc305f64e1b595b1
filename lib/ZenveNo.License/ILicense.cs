using ZenveNo.License.Enumerators;

namespace ZenveNo.License
{
    /// <summary>
    /// The device's licences: whether a module and one of its features are licensed, and the
    /// licence key of the module asked about last.
    /// </summary>
    public interface ILicense
    {
        bool IsLicensed(Types module, Types features);
        bool IsLicensedGeneral(GeneralTypes module, GeneralTypes features);
        bool SetLicenseKey(string licenseKey);
        string GetLicenseKey();
    }
}
