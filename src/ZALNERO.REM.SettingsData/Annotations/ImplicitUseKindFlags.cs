using System;

namespace ZALNERO.REM.SettingsData.Annotations
{
    /// <summary>
    /// Can be applied to symbols of types, members and parameters marked as ImplicitUse or used implicitly
    /// (e.g. Controller under ASP.NET MVC with "Convention over configuration")
    /// The graph: [ImplicitUse] --> ?AccessedImplicitly=False
    ///                           ?EntryPoint=True            |
    ///                           ?used=True                 \|/
    /// For example for myTest in 
    /// <code>
    ///   [ImplicitUse]
    ///   IEnumerable&lt;...&gt; myTest() { ... }
    /// </code>
    /// if this member is unused, ReSharper highlights it as usual.
    /// However, with
    /// <code>
    ///   [ImplicitUse(AccessedImplicitly=true)]
    ///   IEnumerable&lt;...&gt; myTest() { ... }
    /// </code>
    /// there would be no any notification of unused member as marked with AccessedImplicitly=true
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>Only entity marked with attribute considered used.</summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>Indicates implicit access (read or write access).</summary>
        Access = 1,

        /// <summary>Indicates implicit assignment to a member.</summary>
        Assign = 2,

        /// <summary>
        /// Indicates implicit instantiation of a type with fixed constructor signature.
        /// That means any unused constructor parameters won't be reported as such.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>Indicates implicit instantiation of a type.</summary>
        InstantiatedNoFixedConstructorSignature = 8
    }
}
