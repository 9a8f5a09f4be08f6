#define TRACE
using System;
using System.Diagnostics;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace AlneNex.SlimData
{
    /// <summary>
    /// Maintains a list of UniqueItems.
    /// </summary>
    /// <typeparam name="T">The base class for the list.</typeparam>
    public class UniqueItemList<T> : INotifyPropertyChanged , IList<T> where T : UniqueItem, new()
    {
        // list of children objects
        private List<T> m_items = new List<T>();
        // for fast lookup by guid
        private Dictionary<Guid, T> m_index = new Dictionary<Guid,T>();

        /// <summary>
        /// For a T named Person the default is "PersonList".
        /// </summary>
        private string m_nodeName;

        /// <summary>
        /// Get the XML node name of the list.
        /// </summary>
        public string NodeName
        {
            get
            {   return m_nodeName;
            }
        }

        /// <summary>
        /// Create a UniqueItemList using a pre-generated name (typeName + 'List')
        /// </summary>
        public UniqueItemList()
        {   m_nodeName = typeof(T).Name + "List";
        }

        /// <summary>
        /// Create a UniqueItemList using a specific XML node name.
        /// </summary>
        /// <param name="nodeName">The Xml node name for this list.</param>
        public UniqueItemList(string nodeName)
        {
            // An empty or null name could not be written as an XML element, so both are rejected
            // here.
            if( nodeName == null )
            {   throw new ArgumentNullException("nodeName");
            }
            if( nodeName.Length == 0 )
            {   throw new ArgumentException("The nodeName cannot be empty.","nodeName");
            }
            m_nodeName = nodeName;
        }

        /// <summary>
        /// This boolean is always true for UniqueItemLists.  It is overriden only in child classes.
        /// </summary>
        public virtual bool IndexByGuid
        {   get
            {   return true; // always true
            }
        }

        /// <summary>
        /// Set this boolean to true if you want this list to ONLY SAVE references to objects, rather than serializing the objects themselves. 
        /// </summary>
        public virtual bool SaveReferences
        {   get
            {   return false; // not a reference list by default
            }
        }

        /// <summary>
        /// Find an item in the list
        /// </summary>
        /// <param name="match">A function to test if a particular item in the list is the match.</param>
        /// <returns>The item if found, or null if not.</returns>
        public T Find(Predicate<T> match)
        {
            // This is a linear search in list order and returns null when nothing matches.
            return m_items.Find(match);
        }

        /// <summary>
        /// The Load function for the list, typically called from a UniqueItem.  Intended 'Load' logic.
        /// </summary>
        /// <code>
        /// protected override bool Load( XmlNode node )
        /// {
        ///     XmlNode inner = node.SelectSingleNode( m_childList.NodeName );
        ///     if( inner == null )
        ///         return false;
        ///     return m_childList.Load( inner );
        /// }
        /// </code>
        /// <param name="node">The Xml node to load from</param>
        /// <returns>True if the list loaded proper, false if it did not.</returns>
        public bool Load( XmlNode node )
        {
            // A mismatch is only reported to trace listeners; loading continues.
            Trace.Assert( node.Name == NodeName , "Loading UniqueItemList from non-matching node name." );

            // Only direct children named after T are read. Other children are ignored.
            XmlNodeList list = node.SelectNodes(typeof(T).Name);
            foreach( XmlNode cNode in list )
            {
                T t = null;
                // A reference resolves only if the item was already loaded or created. Lists
                // holding the objects themselves must be loaded before reference lists that point
                // at them. Unresolved references are dropped without error.
                if( SaveReferences )
                {
                    try
                    {
                        // Malformed guid text throws FormatException, and that entry is skipped.
                        t = UniqueItem.FindItem<T>( XmlConvert.ToGuid( cNode.InnerText ) );
                    }
                    catch {}
                    // reference loading - this is a reference list, so there is simply a name of a GUID
                    if( t != null )
                        Add( t );
                }
                else
                {
                    // Items that fail to load are skipped, not reported.
                    t = UniqueItem.LoadItem<T>( cNode );
                    // Loaded items are appended to what the list already holds. A guid already in
                    // the list makes Add throw, and this loop does not catch it.
                    if( t != null )
                        Add( t );
                }
            }
            // This returns true even when entries were skipped.
            return true;
        }

        /// <summary>
        /// The Save function for the list, typically called from a UniqueItem.  Intended 'Save' logic.  Resulting Xml is compatible with the Load function.
        /// </summary>
        /// <code>
        /// protected override void Save( XmlWriter writer )
        /// {   m_childList.Save( writer );
        /// }
        /// </code>
        /// <param name="writer">The Xml node to save to.</param>
        public void Save( XmlWriter writer )
        {
            // write out the holding node
            writer.WriteStartElement( NodeName );
            // Handlers that change the list during saving make the enumerator throw.
            foreach( T t in this )
            {
                if( SaveReferences )
                {   // store only the guid
                    // The guid is written as element text, matching the InnerText parse in Load.
                    writer.WriteElementString( typeof(T).Name , XmlConvert.ToString( t.Guid ) );
                }
                else
                    UniqueItem.SaveItem( writer, t );
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Sort the UniqueItemList.
        /// </summary>
        /// <param name="comparison">The comparison function to use to sort the UniqueItemList.</param>
        public void Sort( Comparison<T> comparison )
        {   
            // Only the order changes. The guid index needs no update.
            m_items.Sort( comparison );
        }

        /// <summary>
        /// Helper virtual function to capture the addition of an item.
        /// </summary>
        /// <param name="item">The item that is added.</param>
        protected virtual void OnItemAdded( T item )
        {}

        /// <summary>
        /// Helper virtual function to capture the removal of an item.
        /// </summary>
        /// <param name="item">The item that is removed.</param>
        protected virtual void OnItemRemoved( T item )
        {}

        #region IList<T> Members

        /// <summary>
        /// Search the list for a specific item.
        /// </summary>
        /// <param name="item">The item to search for.</param>
        /// <returns>The index of the item, or -1 if it is not found.</returns>
        public int IndexOf(T item)
        {
            // This compares with Equals and scans linearly.
            return m_items.IndexOf(item);
        }

        /// <summary>
        /// Insert an item at a particular position.
        /// </summary>
        /// <param name="index">The position in the list to insert the item.</param>
        /// <param name="item">The item to insert.</param>
        public void Insert(int index, T item)
        {
            // An item whose guid is already indexed is refused before anything changes.
            if( IndexByGuid && item != null && m_index.ContainsKey( item.Guid ) )
            {   throw new ArgumentException( "An item with the same guid is already in the list." , "item" );
            }
            m_items.Insert(index,item);
            // Null items may be stored but are never indexed.
            if( IndexByGuid && item != null )
            {   m_index.Add( item.Guid , item );
            }
            // The hook runs after both stores are updated, and Count is raised last.
            OnItemAdded( item );
            OnPropertyChanged( "Count" );
        }

        /// <summary>
        /// Remove an item at a specific position.
        /// </summary>
        /// <param name="index">The position in the list to remove.</param>
        public void RemoveAt(int index)
        {   
            // The item is read first so the hook receives it. A bad index throws here before
            // anything changes.
            T item = m_items[index];
            m_items.RemoveAt(index);
            if( IndexByGuid && item != null )
            {   m_index.Remove( item.Guid );
            }
            OnItemRemoved( item );
            OnPropertyChanged( "Count" );
        }

        /// <summary>
        /// Get or set the item at a particular index.
        /// </summary>
        /// <param name="index">The index to get or set.</param>
        /// <returns>The item at the index.</returns>
        public T this[int index]
        {
            get
            {   return m_items[index];
            }
            set
            {   T item = m_items[index];
                // A guid indexed at another position is refused before anything changes.
                if( IndexByGuid && value != null && m_index.ContainsKey( value.Guid ) && ( item == null || item.Guid != value.Guid ) )
                {   throw new ArgumentException( "An item with the same guid is already in the list." , "value" );
                }
                // The old guid leaves the index before the new one is added. Assigning an item
                // back into its own slot therefore does not throw on the duplicate key.
                if( IndexByGuid && item != null )
                {   m_index.Remove( item.Guid );
                }
                OnItemRemoved( item );
                m_items[index] = value;
                if( IndexByGuid && value != null )
                {   m_index.Add( value.Guid , value );
                }
                OnItemAdded( value );
                // The count does not change, so listeners see "this" instead of "Count".
                OnPropertyChanged( "this" );
            }
        }

        #endregion

        #region ICollection<T> Members

        /// <summary>
        /// The number of items in the list.
        /// </summary>
        public int Count
        {   get 
            {   return m_items.Count;
            }
        }

        /// <summary>
        /// Indicates if this list is read only.  List is always read/write.
        /// </summary>
        public bool IsReadOnly
        {   get 
            {   return false; // list is always read/write
            }
        }

        /// <summary>
        /// Add an item to the end of the list.
        /// </summary>
        /// <param name="item">The item to add.</param>
        public void Add(T item)
        {   // The index comes first: a guid already in the list throws before the list changes.
            if( IndexByGuid && item != null )
            {   m_index.Add( item.Guid , item );
            }
            m_items.Add(item);
            OnItemAdded( item );
            OnPropertyChanged( "Count" );
        }

        /// <summary>
        /// Clear the entire list.
        /// </summary>
        public void Clear()
        {
            // Clearing an empty list raises nothing.
            if( m_items.Count > 0 )
            {
                // The snapshot lets OnItemRemoved see each item after both stores are already
                // empty.
                T[] array = new T[m_items.Count];
                m_items.CopyTo( array );
                m_items.Clear();
                m_index.Clear();
                foreach( T item in array )
                {
                    OnItemRemoved( item );
                }
                OnPropertyChanged( "Count" );
            }
        }

        /// <summary>
        /// Determine if the list contains a particular item.
        /// </summary>
        /// <param name="item">The item to search for.</param>
        /// <returns>True if the item is in the list, false if it is not.</returns>
        public bool Contains(T item)
        {   if( IndexByGuid && item != null )
            {   return m_index.ContainsKey( item.Guid );
            }
            // Indexed lists answer by guid without a scan. Null items, or lists with IndexByGuid
            // overridden to false, fall back to a linear Equals search.
            return m_items.Contains(item);
        }

        /// <summary>
        /// Remove a particular item from the list.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        /// <returns>True if the item was removed from the list, or false if it was not.  The only reason for this to return false is if the item is not in the list.</returns>
        public bool Remove(T item)
        {
            // Only the first Equals match is removed. The index and hooks change only when
            // something was removed.
            if( m_items.Remove(item) )
            {   if( IndexByGuid && item != null )
                {   m_index.Remove( item.Guid );
                }
                OnItemRemoved( item );
                OnPropertyChanged( "Count" );
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the list into an array.
        /// </summary>
        /// <param name="array">The array to copy the list into.</param>
        /// <param name="arrayIndex">The spot to start writing the items.</param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            m_items.CopyTo(array, arrayIndex);
        }

        #endregion

        #region IEnumerable<T> Members

        /// <summary>
        /// Returns an enumerator that can be used to iterate items in the list.  Example: foreach( T item in UniqueItemList ) {}
        /// </summary>
        /// <returns>An enumerator that can be used to iterate items in the list.</returns>
        public IEnumerator<T> GetEnumerator()
        {
            // Changing the list while enumerating throws on the next MoveNext.
            return m_items.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Returns an enumerator that can be used to iterate the list.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate the list.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Fired when a property has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Helper to fire a PropertyChanged event.
        /// </summary>
        protected virtual void OnPropertyChanged( string propertyName )
        {   PropertyChangedEventHandler eh = PropertyChanged;
            // Copying the delegate first means a handler removed between the check and the call
            // cannot cause a null invocation.
            if( eh != null )
            {   eh( this , new PropertyChangedEventArgs( propertyName ) );
            }
        }
    }
}
