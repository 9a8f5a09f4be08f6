/*
 * A generic list that wraps a private List<T> and raises ItemAdded and ItemRemoved whenever its
 * own members change the contents. Add, Insert, the indexer setter, Remove, RemoveAt and Clear
 * change the inner list first and then call the private raisers with the item and its index.
 * AddRange goes through Add, and the constructors, Find, Sort and the read members touch the inner
 * list without raising events.
 */
using System;
using System.Collections.Generic;

namespace AlneNex.Windows.Forms.Mobile
{
    public class NotifyList<T> : IList<T>
    {
        private List<T> m_items;
        public NotifyList()
        { m_items = new List<T>(); }
        public NotifyList(int capacity)
        { m_items = new List<T>(capacity); }
        public NotifyList(IEnumerable<T> collection)
        { m_items = new List<T>(collection); }

        public event NotifyListEventHandler<T> ItemAdded;
        public event NotifyListEventHandler<T> ItemRemoved;
        private void OnItemAdded(T item, int index)
        {
            // The handler is copied to a local so it cannot become null between the check and the
            // call.
            NotifyListEventHandler<T> handler = ItemAdded;
            if (handler != null)
                handler(this, new NotifyListEventArgs<T>(item, index));
        }
        private void OnItemRemoved(T item, int index)
        {
            NotifyListEventHandler<T> handler = ItemRemoved;
            if (handler != null)
                handler(this, new NotifyListEventArgs<T>(item, index));
        }

        public void AddRange(IEnumerable<T> collection)
        {
            // Each item raises its own ItemAdded with its own index.
            foreach (T item in collection)
                this.Add(item);
        }

        public T Find(Predicate<T> predicate)
        { return m_items.Find(predicate); }
        /// <summary>
        /// Reorders items without any event, so indexes that listeners saw earlier may no longer
        /// match.
        /// </summary>
        public void Sort()
        { m_items.Sort(); }
        #region IList<T> Members

        public int IndexOf(T item)
        {
            return m_items.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            m_items.Insert(index, item);
            this.OnItemAdded(item, index);
        }

        public void RemoveAt(int index)
        {
            T item = default(T);
            lock (m_items)
            {
                try
                {
                    // A failed lookup is swallowed, but the RemoveAt below still throws for the
                    // same index, so no event is raised then.
                    item = m_items[index];
                }
                catch
                {
                }

                m_items.RemoveAt(index);
            }
            this.OnItemRemoved(item, index);
        }

        public T this[int index]
        {
            get
            {
                return m_items[index];
            }
            set
            {
                // Replacing a value reports the old value as removed and the new one as added,
                // both at the same index.
                try
                { OnItemRemoved(m_items[index], index); }
                catch
                { }
                m_items[index] = value;
                this.OnItemAdded(value, index);
            }
        }

        #endregion

        #region ICollection<T> Members

        public void Add(T item)
        {
            m_items.Add(item);
            // Count - 1 is the slot just appended; adding to a list of 3 items reports index 3.
            this.OnItemAdded(item, m_items.Count - 1);
        }

        public void Clear()
        {
            var items = m_items;
            // The old list is swapped out before any event fires, so handlers already see an empty
            // list and get index -1.
            m_items = new List<T>(m_items.Capacity);
            foreach (T item in items)
                this.OnItemRemoved(item, -1);
        }

        public bool Contains(T item)
        {
            return m_items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            m_items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return m_items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(T item)
        {
            // The index is read first because Remove drops the first match, the same one IndexOf
            // finds.
            int index = m_items.IndexOf(item);
            bool ret = m_items.Remove(item);
            if (ret)
                OnItemRemoved(item, index);
            return ret;
        }

        #endregion

        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        #endregion
    }
}
