#region
using System;
#endregion

namespace ZenveNo.HitRemCommon.Annotations
{
    /// <summary>
    /// Indicates that a method does not make any observable state changes.
    /// The same as <see cref="System.Diagnostics.Contracts.PureAttribute"/>
    /// 
    /// <example><code> 
    /// [Pure] int Multiply(int x, int y) { return x * y; } 
    /// 
    /// void M(int x, int y) 
    /// { 
    ///   // ... 
    ///   Multiply(x, y); // Waring: Result of pure method call ignored 
    /// }
    /// </code> </example> 
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = true)]
    public sealed class PureAttribute : Attribute
    {
    }
}
