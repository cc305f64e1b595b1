using System;

namespace ZenveNo.HitRemCommon.Annotations
{
    /// <summary>
    /// Lists kinds of symbols which are used implicitly (eg. Serialization, Component Designer, MVC)
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        // ReSharper disable once InconsistentNaming
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        /// <summary>Only entity marked attribute usage must be access used</summary>
        Access = 1,
        /// <summary>Only entity marked attribute usage must be assigned or referenced in assignment</summary>
        Assign = 2,
        /// <summary>Indicates implicit instantiation of a type with fixed constructor signature (i.e. attributes constructor), e.g. when it's renderer via a designer of any kind</summary>
        InstantiatedWithFixedConstructorSignature = 4,
        /// <summary>Indicates implicit instantiation of a type (i.e. class/struct)</summary>
        InstantiatedNoFixedConstructorSignature = 8
    }

    /// <summary>
    /// Specify what is considered used implicitly when marked
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        // ReSharper disable once InconsistentNaming
        Default = Itself,
        /// <summary>
        /// Flag values are powers of two so they can be combined. WithMembers is 3, meaning Itself
        /// and Members together.
        /// </summary>
        Itself = 1,
        /// <summary>Members of entity marked with attribute are considered used</summary>
        Members = 2,
        /// <summary> Entity marked with attribute and all its members considered used </summary>
        WithMembers = Itself | Members
    }
}
