/*
 * Keeps a complete list of items alongside a second list holding only those that pass a predicate,
 * and updates both under a lock on the instance. Adds and removals touch both lists, and setting
 * the predicate rebuilds the second list from the first. Count, Contains, CopyTo and enumeration
 * all read the complete list, while GetFiltered hands back the filtered list object itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Welbelio
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class VFFilteredList<T> : ICollection<T>
    {
        private readonly List<T> _filtered = new();
        private ListTS<T> items = [];
        /// <summary>
        /// Null means no filtering, so IsValid then accepts every item.
        /// </summary>
        private Func<T, bool> _Filter;

        public VFFilteredList()
        {

        }

        /// <summary>
        /// Returns the live internal list rather than a copy, so later adds, removals and filter
        /// changes show up in it, and reads through it happen outside the lock.
        /// </summary>
        public List<T> GetFiltered() => _filtered;

        public IReadOnlyList<T> Items => items;
        public Func<T, bool> Filter
        {
            get => _Filter;
            set
            {
                lock (this)
                {
                    _Filter = value;
                    // The rebuild runs inside the same lock, so no add or removal can slip in
                    // between the predicate change and the rebuild.
                    ReApplyFilter();
                }
            }
        }

        public int Count => items.Count;

        public bool IsReadOnly => false;

        public bool IsValid(T item)
        {
            try
            {
                // A null filter yields true. A filter that throws counts as a rejection, so one
                // bad item is left out of the view instead of failing the add or the rebuild.
                return _Filter?.Invoke(item) ?? true;
            }
            catch
            {
                return false;
            }
        }

        public void Add(T item)
        {
            lock (this)
            {
                items.Add(item);
                if (IsValid(item))
                {
                    _filtered.Add(item);
                }
            }
        }

        public void AddFromSource(IEnumerable<T> items)
        {
            if (items != null)
            {
                lock (this)
                {
                    // Matching items are appended to the view in source order after the whole
                    // batch has gone into the complete list.
                    this.items.AddFromSource(items);
                    foreach (var item in items)
                    {
                        if (IsValid(item))
                        {
                            _filtered.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes each of the given items (one match each) from the list and from the view.
        /// </summary>
        public void RemoveFromSource(IEnumerable<T> items)
        {
            if (items != null)
            {
                lock (this)
                {
                    foreach (var item in items)
                    {
                        // Each removal drops only the first equal element from each list; an item
                        // that never passed the filter is simply not found in the view.
                        this.items.Remove(item);
                        _filtered.Remove(item);
                    }
                }
            }
        }

        public bool Remove(T item)
        {
            lock (this)
            {
                // The result reflects only the complete list. Removal from the view is attempted
                // anyway, and its outcome is ignored.
                bool removed = items.Remove(item);
                _filtered.Remove(item);
                return removed;
            }
        }

        public void Clear()
        {
            lock (this)
            {
                items.Clear();
                _filtered.Clear();
            }
        }

        public void ReApplyFilter()
        {
            lock (this)
            {
                // The view is rebuilt from scratch in the complete list's order; for example,
                // items 1, 2, 3 with filter x => x != 2 give 1, 3.
                _filtered.Clear();
                foreach (var item in items)
                {
                    if (IsValid(item))
                    {
                        _filtered.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Like Count, these members see every item, whether or not it passes the filter.
        /// </summary>
        public bool Contains(T item) => items.Contains(item);    
        public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);
        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
