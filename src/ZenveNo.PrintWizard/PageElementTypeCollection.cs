using System;
using System.Collections;
using System.Collections.Generic;

namespace ZenveNo.PrintWizard
{
    /// <summary>
    /// The collection of pageElementTypes. 
    /// </summary>
    [Serializable()]
    public class PageElementTypeCollection : IList<PageElementType>
    {
        /// <summary>
        /// An untyped ArrayList, so any object can reach it through AddRange. Typed accessors cast
        /// and can throw on a foreign entry.
        /// </summary>
        readonly ArrayList types;

        /// <summary>
        /// Will return a page element with a specifc type name. returns null if no
        /// element is found
        /// </summary>
        /// <param name="typeName">The name of the type</param>
        /// <returns>The page element type, or null if not found</returns>
        public PageElementType this[string typeName]
        {
            get
            {
                foreach (PageElementType ptype in types)
                {
                    if (ptype.Name == typeName)
                        return ptype;
                }

                return null;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PageElementTypeCollection()
        {
            this.types = new ArrayList();
        }

        /// <summary>
        /// Constructor
        /// 
        /// Initializes the collection with an array of types
        /// </summary>
        /// <param name="initializingTypes">The array of types to use</param>
        public PageElementTypeCollection(params PageElementType[] initializingTypes)
            : this()
        {
            types.AddRange(initializingTypes);
        }

        /// <summary>
        /// Adds without type checks. Entries that are not PageElementType are skipped by
        /// GetDefaultType but break the typed enumerator and indexers.
        /// </summary>
        public virtual void AddRange(ICollection c)
        {
            types.AddRange(c);
        }

        /// <summary>
        /// Find the element that is stated to be the default one.
        /// 
        /// </summary>
        /// <returns>The default element</returns>
        public virtual PageElementType GetDefaultType()
        {
            foreach (object t in types)
            {
                if (t is PageElementType
                && ((PageElementType)t).IsDefault)
                {
                    return (PageElementType)t;
                }
            }

            if (types.Count > 0)
            {
                // This cast throws if the first entry is not a PageElementType.
                return (PageElementType)types[0];
            }

            return null;
        }

        /// <summary>
        /// Gets the standard Enumerator
        /// </summary>
        /// <returns>The enumerator</returns>
        public IEnumerator GetEnumerator()
        {
            return types.GetEnumerator();
        }

        /// <summary>
        /// Casts each entry as it yields, so a foreign object throws during enumeration.
        /// </summary>
        IEnumerator<PageElementType> IEnumerable<PageElementType>.GetEnumerator()
        {
            foreach (PageElementType pageElement in types)
            {
                yield return pageElement;
            }
        }

        /// <summary>
        /// Remove the page element at a position
        /// </summary>
        /// <param name="index">The index</param>
        public void RemoveAt(int index)
        {
            types.RemoveAt(index);
        }

        public bool IsFixedSize
        {
            get { return types.IsFixedSize; }
        }

        /// <summary>
        /// Indexed access to the page element types
        /// </summary>
        /// <param name="index">The index</param>
        public PageElementType this[int index]
        {
            get
            {
                return (PageElementType)types[index];
            }
            set
            {
                types[index] = value;
            }
        }

        public void CopyTo(Array array, int arrayIndex)
        {
            types.CopyTo(array, arrayIndex);
        }

        public object SyncRoot
        {
            get { return types.SyncRoot; }
        }

        public bool IsSynchronized
        {
            get { return types.IsSynchronized; }
        }

        public void Clear()
        {
            types.Clear();
        }

        public int Count
        {
            get { return types.Count; }
        }

        public bool IsReadOnly
        {
            get { return types.IsReadOnly; }
        }

        public int IndexOf(PageElementType item)
        {
            return types.IndexOf(item);
        }

        public void Insert(int index, PageElementType item)
        {
            types.Insert(index, item);
        }

        PageElementType IList<PageElementType>.this[int index]
        {
            get
            {
                return (PageElementType)types[index];
            }
            set
            {
                 types[index] = value;
            }
        }

        public void Add(PageElementType item)
        {
            types.Add(item);
        }

        public bool Contains(PageElementType item)
        {
            return types.Contains(item);
        }

        public void CopyTo(PageElementType[] array, int arrayIndex)
        {
            types.CopyTo(array, arrayIndex);
        }

        public bool Remove(PageElementType item)
        {
            // ArrayList.Remove does not report success, so Contains is checked first to get the
            // bool result.
            if (types.Contains(item))
            {
                types.Remove(item);
                return true;
            }

            return false;
        }

    };

}
