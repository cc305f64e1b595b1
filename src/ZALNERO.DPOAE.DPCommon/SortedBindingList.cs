/*
 * Extends BindingList so data-bound controls can sort and search it. ApplySortCore sorts the
 * wrapped list in place by a property descriptor, or by the items themselves when no property is
 * given, then raises a Reset change so bound views redraw. Find locates the first item whose named
 * property equals a key. Because BindingList wraps rather than copies the list passed in, sorting
 * also reorders the caller's list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZALNERO.DPOAE.DPCommon
{
    /// <summary>
    /// Sortable BindingList which supports sorting internal reference type
    /// </summary>
    public class SortedBindingList<T> : BindingList<T> where T : class
    {
        protected override bool SupportsSearchingCore { get { return true; } }
        protected override bool SupportsSortingCore { get { return true; } }

        ListSortDirection sortDirection;
        protected override ListSortDirection SortDirectionCore { get { return sortDirection; } }

        PropertyDescriptor sortProperty;
        protected override PropertyDescriptor SortPropertyCore { get { return sortProperty; } }

        public SortedBindingList(IList<T> list): base(list)
        {
            // Init BindingList
            AllowEdit = true;
            AllowNew = true;
            AllowRemove = true;
            RaiseListChangedEvents = true;

            isSorted = false;
        }

        bool isSorted;
        protected override bool IsSortedCore { get { return isSorted; } }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            sortProperty = prop;
            sortDirection = direction;

            // The list given to the constructor must be a List<T>, since the sort runs on it
            // directly.
            List<T> list = (List<T>)Items;
            if (list == null) return;

            list.Sort((lhs, rhs) =>
            {
                int result = 0;
                object lhsValue = lhs;
                object rhsValue = rhs;
                if (sortProperty != null)
                {
                    lhsValue = lhs == null ? null : sortProperty.GetValue(lhs);
                    rhsValue = rhs == null ? null : sortProperty.GetValue(rhs);
                    // A null value ranks below any non-null one; values 3, null, 1 sort ascending
                    // as null, 1, 3 and descending as 3, 1, null.
                    if (lhsValue == null)
                    {
                        result = rhsValue == null ? 0 : -1; // nulls to end
                    }
                    else if (rhsValue == null)
                    {
                        result = 1; // nulls to end
                    }
                    else if (lhsValue is IComparable)
                    {
                        result = ((IComparable)lhsValue).CompareTo(rhsValue);
                    }
                    else if (false == lhsValue.Equals(rhsValue))
                    {
                        // Values that are neither comparable nor equal are ordered by their text,
                        // while equal ones compare as 0.
                        result = lhsValue.ToString().CompareTo(rhsValue.ToString());
                    }
                }
                else if (lhs is IComparable<T>)
                {
                    // Without a sort property the whole items are compared, through their own
                    // IComparable<T> when they implement it.
                    result = Comparer<T>.Default.Compare(lhs, rhs);
                }
                else if (false == lhsValue.Equals(rhsValue))
                {
                    result = lhsValue.ToString().CompareTo(rhsValue.ToString());
                }
                if (sortDirection == ListSortDirection.Descending)
                {
                    result = -result;
                }
                return result;
            });

            isSorted = true;

            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// Returns to the base defaults but leaves the items in their current sorted order.
        /// </summary>
        protected override void RemoveSortCore()
        {
            isSorted = false;
            sortProperty = base.SortPropertyCore;
            sortDirection = base.SortDirectionCore;

            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override int FindCore(PropertyDescriptor property, object key)
        {
            var tType = typeof(T);
            var propInfo = tType.GetProperty(property.Name);
            // A null key never matches, and the first item whose property value equals the key
            // wins; the test uses Equals, so a boxed int 5 does not match a long 5.
            if (key != null)
            {
                for (int index = 0; index < Count; ++index)
                {
                    T item = Items[index];
                    var value = propInfo.GetValue(item, null);
                    if (value.Equals(key))
                        return index;
                }
            }

            return -1;
        }

        public int Find(string property, object key)
        {
            var properties = TypeDescriptor.GetProperties(typeof(T));
            // The name lookup ignores case; an unknown property name yields -1.
            var prop = properties.Find(property, true);
            if (prop == null)
                return -1;

            return FindCore(prop, key);
        }

        public void Sort()
        {
            // Reapplies the last property and direction; before any sort has been applied this
            // compares whole items in ascending order.
            this.ApplySortCore(this.sortProperty, this.sortDirection);
        }
    }
}
