#region
using System;
#endregion

namespace ZenveNo.HitRemCommon.Annotations
{
    /// <summary>
    ///     When applied to a target attribute, specifies a requirement for any type marked with
    ///     the target attribute to implement or inherit specific type or types.
    /// </summary>
    /// <example><code>
    /// [BaseTypeRequired(typeof(IComponent)] // Specify requirement
    /// public class ComponentAttribute : Attribute
    /// {}
    /// 
    /// [Component] // ComponentAttribute requires implementing IComponent interface
    /// public class MyComponent : IComponent
    /// {}
    /// </code></example>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    [BaseTypeRequired(typeof(Attribute))]
    public sealed class BaseTypeRequiredAttribute : Attribute
    {
        #region Constructors
        /// <summary>
        ///     Initializes new instance of BaseTypeRequiredAttribute class
        /// </summary>
        /// <param name="baseType">Specifies which types are required</param>
        public BaseTypeRequiredAttribute(Type baseType)
        {
            // This constructor always yields exactly one type, even though the property is an
            // array. The class is also marked to be applied only to attribute types, so it
            // constrains itself in the same way it constrains others.
            BaseTypes = new[] {baseType};
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets or sets restricted or excluded type(s).
        /// </summary>
        /// <value>
        ///     A <see cref="Type" />.
        /// </value>
        public Type[] BaseTypes { get; private set; }

        #endregion
    }
}
