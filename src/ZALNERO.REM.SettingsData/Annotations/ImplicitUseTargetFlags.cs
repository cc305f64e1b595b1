using System;

namespace ZALNERO.REM.SettingsData.Annotations
{
    /// <summary>
    /// Should be used on attributes and causes ReSharper
    /// not to mark symbols marked with such attributes
    /// as unused (as well as by other usage inspections)
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>Default value.</summary>
        Default = Itself,

        /// <summary>Specifies that entity itself is used as if it has [UsedImplicitly] attribute.</summary>
        Itself = 1,

        /// <summary>
        /// <para>Specifies that members with all access modifiers are used as if they
        /// have [UsedImplicitly] attribute.</para>
        /// <para>For type specifies that all its members are used.</para>
        /// </summary>
        Members = 2,

        /// <summary>
        /// <para>Specifies that entity itself and all its members are used as if
        /// 1) they have [UsedImplicitly] attribute
        /// 2) [UsedImplicitly] attribute is used on type.</para>
        /// <para>For type specifies that all its members are used.</para>
        /// </summary>
        WithMembers = Itself | Members
    }
}
