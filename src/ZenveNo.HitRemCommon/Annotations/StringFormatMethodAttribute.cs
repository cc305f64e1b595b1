#region
using System;
#endregion

namespace ZenveNo.HitRemCommon.Annotations
{
    /// <summary>
    ///     Indicates that marked method builds string by format pattern and (optional) arguments.
    ///     Parameter, which contains format string, should be given in constructor. The format string
    ///     should be in <see langword="-compatible" /> format, see
    ///     <see cref="M:System.String.Format(System.String,System.Object[])" />.
    /// </summary>
    /// <example><code>
    /// [StringFormatMethod("message")]
    /// void ShowError(string message, params object[] args) { /* do something */ }
    /// 
    /// void Foo()
    /// {
    ///     ShowError("Failed: {0}"); // warning
    /// }
    /// </code>
    /// </example>
    [AttributeUsage(
        AttributeTargets.Constructor | AttributeTargets.Method,
        AllowMultiple = false, Inherited = true)]
    public sealed class StringFormatMethodAttribute : Attribute
    {
        #region Constructors

        /// <param name="formatParameterName">
        ///     Specifies which parameter of an annotated method should be treated as format-string
        /// </param>
        public StringFormatMethodAttribute(string formatParameterName)
        {
            // The name is stored as given, with no check that such a parameter exists on the
            // marked member.
            FormatParameterName = formatParameterName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Read only through reflection by the inspection tool, hence the implicit-use mark.
        /// </summary>
        [UsedImplicitly]
        public string FormatParameterName { get; private set; }

        #endregion
    }
}
