#region
using System;
#endregion

namespace ZenveNo.HitRemCommon.Annotations
{
    /// <summary>
    ///     Indicates that a <see langword="IEnumerable" /> parameter should be handled/released in place.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, Inherited = true)]
    public sealed class InstantHandleAttribute : Attribute
    {
    }
}
