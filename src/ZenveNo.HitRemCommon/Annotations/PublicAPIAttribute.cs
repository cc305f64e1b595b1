#region
using System;
#endregion

namespace ZenveNo.HitRemCommon.Annotations
{
    /// <summary>
    ///     This attribute is intended to mark publicly available API which shoul not be removed and so is treated as used.
    /// </summary>
    [MeansImplicitUse]
    public sealed class PublicAPIAttribute : Attribute
    {
        #region Constructors
        /// <summary>
        ///     Initializes new instance of PublicAPIAttribute class
        /// </summary>
        public PublicAPIAttribute()
        {
        }

        /// <summary>
        ///     Initializes new instance of PublicAPIAttribute class
        /// </summary>
        /// <param name="comment"> Description of which users this public API is available to </param>
        public PublicAPIAttribute(string comment)
        {
        }
        #endregion
    }
}
