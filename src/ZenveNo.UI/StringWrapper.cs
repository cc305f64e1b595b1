/*
 * Holds any value together with the text shown for it: ToString returns that text, and the
 * implicit conversion lets the wrapper stand wherever a T is expected.
 */
using System;

namespace ZenveNo.UI
{
    public struct StringWrapper<T>
    {
        private T obj;
        private string displayString;

        public T Object
        {
            get { return obj; }
            set { obj = value; }
        }

        public string DisplayString
        {
            get { return displayString; }
            set { displayString = value; }
        }
        public StringWrapper(T obj, string displayString)
        {
            this.obj = obj;
            this.displayString = displayString;
        }

        public static implicit operator T(StringWrapper<T> wrapper)
        {
            return wrapper.obj;
        }

        /// <summary>
        /// On a default-constructed wrapper this returns null, since displayString was never set.
        /// </summary>
        public override string ToString()
        {
            return displayString;
        }
    }
}
