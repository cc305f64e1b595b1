using System;
using System.Collections.Generic;
using System.Resources;

namespace ZenveNo.Logic.Tools
{
    /// <summary>
    /// Wraps a value (mostly an enum member) for lists and combo boxes: its text is the localized
    /// string of the resource manager set for the type, under the key "Type_Member" (or the key
    /// NameLookUp gives), else the value's own name. Two wrappers of the same value are equal, and a
    /// wrapper equals its value.
    /// </summary>
    public class EnumWrapper<T>
    {
        private static ResourceManager resourceManager;

        private readonly T value;

        /// <summary>
        /// Wraps the value.
        /// </summary>
        public EnumWrapper(T value)
        {
            this.value = value;
        }

        /// <summary>
        /// Gives the resource key of a value, in place of "Type_Member".
        /// </summary>
        public static Func<T, string> NameLookUp { get; set; }

        /// <summary>
        /// The wrapped value.
        /// </summary>
        public T Value
        {
            get { return value; }
        }

        /// <summary>
        /// Sets the resource manager that holds the texts of the type's values.
        /// </summary>
        public static void SetResourceManager(ResourceManager manager)
        {
            resourceManager = manager;
        }

        /// <summary>
        /// The text of a value: its resource string, else its name.
        /// </summary>
        public static string ToString(T value)
        {
            string key = NameLookUp != null ? NameLookUp(value) : typeof(T).Name + "_" + value;
            string text = resourceManager != null ? resourceManager.GetString(key) : null;
            return text ?? value.ToString();
        }

        public static implicit operator T(EnumWrapper<T> wrapper)
        {
            return wrapper.value;
        }

        public override string ToString()
        {
            return ToString(value);
        }

        public override bool Equals(object obj)
        {
            // A wrapper also equals the value it wraps, so a list of wrappers finds a plain value.
            if (obj is T)
                return EqualityComparer<T>.Default.Equals(value, (T)obj);
            EnumWrapper<T> other = obj as EnumWrapper<T>;
            return other != null && EqualityComparer<T>.Default.Equals(value, other.value);
        }

        public override int GetHashCode()
        {
            return EqualityComparer<T>.Default.GetHashCode(value);
        }
    }
}
