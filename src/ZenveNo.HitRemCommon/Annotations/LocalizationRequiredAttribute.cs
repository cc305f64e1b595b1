#region
using System;

#endregion

namespace ZenveNo.HitRemCommon.Annotations
{

    /// <summary>
    ///     This annotation allows to mark methods and types as UI-related, thus suppressing CheckLocalizableString ReSharper
    ///     checks for all string literal values used within marked scope.
    /// </summary>
    /// <example><code>
    /// using JetBrains.Annotations;
    /// 
    /// class Foo
    /// {
    ///     [LocalizationRequired]
    ///     void Bar(string str)
    ///     {
    ///         if (str == "")
    ///             throw new Exception("oops");
    ///     }
    ///     
    ///     [LocalizationRequired(false)]
    ///     void Baz(string str)
    ///     {
    ///         if (str == "")
    ///             throw new Exception("oops");
    ///     }
    /// }
    /// </code>
    /// // ReSharper suppresses warnings for Bar()’s body, but Baz()’s body still contains CheckLocalizableString warnings.
    /// </example>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class LocalizationRequiredAttribute : Attribute
    {
        #region Constructors

        /// <summary>
        /// Passing true means the marked scope is treated as needing localization unless a caller
        /// states otherwise.
        /// </summary>
        public LocalizationRequiredAttribute()
            : this(true)
        {
        }

        /// <summary>
        /// The flag is fixed at construction; the property setter is private, so an instance never
        /// changes after this.
        /// </summary>
        public LocalizationRequiredAttribute(bool required)
        {
            Required = required;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read only through reflection by the inspection tool, hence the implicit-use mark.
        /// </summary>
        [UsedImplicitly]
        public bool Required { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Two instances are equal when both carry the same Required flag; any other type, or null,
        /// compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var attribute = obj as LocalizationRequiredAttribute;
            return attribute != null && attribute.Required == Required;
        }

        /// <summary>
        ///     Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        ///     A hash code for the current <see cref="T:System.Object" />.
        /// </returns>
        public override int GetHashCode()
        {
            // The base hash ignores Required, so two equal instances can hash differently.
            return base.GetHashCode();
        }

        #endregion
    }
}
