using System;

namespace ZenveNo.PrintWizard.GeneralPrintElements.Data
{
    /// <summary>
    /// A named, typed property value with a display name.
    /// </summary>
    public interface IProperty
    {
        string Name { get; set;}
        /// <summary>
        /// Value is an untyped object, and Type records which PropertyType it holds.
        /// </summary>
        object Value { get; set;}
        string DisplayName { get; set;}
        PropertyType Type { get; set;}
    }
}
