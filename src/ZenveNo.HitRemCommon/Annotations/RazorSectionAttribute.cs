/*
 * Declares an empty, inheritable attribute that can be placed on methods and parameters.
 */
#region

using System;

#endregion

namespace ZenveNo.HitRemCommon.Annotations
{
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Parameter, 
        Inherited = true)]
    public sealed class RazorSectionAttribute : Attribute
    {
    }
}
