using System;
using System.Collections.Generic;

namespace ZenveNo.PrintWizard
{
    /// <summary>
    /// A class holdning instance information about pages
    /// 
    /// </summary>
    public class ElementInstance
    {
        /// <summary>
        /// Items are equal only when their Guid matches; no other field takes part, and Equals is
        /// not null-safe. GetHashCode is not overridden, so hashed collections do not use this
        /// equality.
        /// </summary>
        public class Item : IEquatable<Item>
        {
            public Guid Guid { get; set; }

            public Type ItemType { get; set; }

            public int Settings { get; set; }

            public int Columns { get; set; }

            public int EarSide { get; set; }

            public int InstanceNumber { get; set; }
            public int ControlIndex { get; set; }
            public bool Overflow { get; set; }
            
            /// <summary>
            /// Default constructor
            /// </summary>
            public Item()
            {
                // Instance numbering starts at 1, so FindPredecessor of a first instance looks for
                // 0 and finds nothing.
                InstanceNumber = 1;
                // A fresh Guid gives every new Item its own identity for Contains and Remove.
                Guid = System.Guid.NewGuid();
                ControlIndex = 0;
                Overflow = false;
                Settings = 0;
                Columns = 0;
                EarSide = 0;
            }

            public bool Equals(Item other)
            {
                return Guid == other.Guid;
            }
        }

        /// <summary>
        /// One list shared by the whole process. It has no locking, so callers on several threads
        /// must synchronise themselves.
        /// </summary>
        static readonly List<Item> itemCollection = new List<Item>();

        /// <summary>
        /// Occures when the list of elements are changed
        /// </summary>
        public static event EventHandler ListUpdated;

        /// <summary>
        /// Gets the list of elements
        /// </summary>
        /// <value>The items.</value>
        public static List<Item> Items
        {
            get { return itemCollection; }
        }

        /// <summary>
        /// Clear the list of elements
        /// </summary>
        public static void Clear()
        {
            itemCollection.Clear();
            OnListUpdated(new EventArgs());
        }

        /// <summary>
        /// Add an element to the list
        /// </summary>
        /// <param name="item">The item to add</param>
        /// <returns>The added item</returns>
        public static Item AddItem(Item item)
        {
            // Contains and Remove use Item.Equals, so a different object with the same Guid counts
            // as present.
            if (!itemCollection.Contains(item))
            {
                itemCollection.Add(item);
                OnListUpdated(new EventArgs());
            }
            else
            {
                // Remove the same instance and add it to the top
                itemCollection.Remove(item);
                itemCollection.Add(item);
            }
            return item;
        }

        /// <summary>
        /// Remove an element from the list
        /// </summary>
        /// <param name="item">The item to remove</param>
        public static void RemoveItem(Item item)
        {
            if (itemCollection.Contains(item))
            {
                itemCollection.Remove(item);
                OnListUpdated(new EventArgs());
            }
        }

        /// <summary>
        /// Call when the items change
        /// </summary>
        /// <param name="e">The event args</param>
        public static void OnListUpdated(EventArgs e)
        {
            if (ListUpdated != null)
            {
                // The passed args are ignored and the sender is always null.
                ListUpdated(null, new EventArgs());
            }
        }

        /// <summary>
        /// Method for finding previous item in list
        /// </summary>
        /// <param name="successor">The item to find a predecessor to</param>
        /// <returns>The predecessor item</returns>
        public static Item FindPredecessor(Item successor)
        {
            // Returns the first item of the same type, settings, ear side and columns whose
            // InstanceNumber is one lower. For example, instance 3 matches instance 2.
            foreach (Item item in itemCollection)
            {
                if (successor.ItemType == item.ItemType && successor.Settings == item.Settings && successor.EarSide == item.EarSide && successor.Columns == item.Columns && successor.InstanceNumber == (item.InstanceNumber + 1))
                {
                    return item;
                }
            }
            // no predecessor found
            return null;
        }
    }
}
