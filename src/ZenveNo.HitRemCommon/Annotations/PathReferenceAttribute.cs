#region
using System;
#endregion

namespace ZenveNo.HitRemCommon.Annotations
{
    /// <summary>
    /// Indicates that the marked parameter, field or property is a path to a file or folder.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
    public class PathReferenceAttribute : Attribute
    {
    }
}
