#region
using System;
#endregion

namespace ZenveNo.HitRemCommon.Annotations
{
    /// <summary>
    /// Should be used on attributes: a symbol marked with such an attribute is treated as used
    /// implicitly, as with <see cref="UsedImplicitlyAttribute"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class MeansImplicitUseAttribute : Attribute
    {
    }
}
