#define TRACE
using System;
using System.Diagnostics;
using System.Xml;
using System.Collections.Generic;
using System.ComponentModel;

namespace AlneNex.SlimData
{
    /// <summary>
    /// An item that has a unique Guid associated with it.
    /// </summary>
    public abstract class UniqueItem : INotifyPropertyChanged
    {
        // static item list
        private static Dictionary<Guid,UniqueItem> mg_globalList = new Dictionary<Guid,UniqueItem>();
        /// <summary>
        /// Staged guid for the next item made by the parameterless constructor. LoadItem overwrites
        /// it just before construction so that a loaded item keeps its saved guid.
        /// </summary>
        private static Guid mg_nextGuid = Guid.NewGuid();

        // load and save abstract methods

        // like a serialization routine
        // these two functions must obey a 'contract' the Load function must
        // be able to read in the variables written by the Save function
        protected abstract bool Load( XmlNode node );
        protected abstract void Save( XmlWriter writer );

        // handle the item list
        private static void AddItem(UniqueItem item)
        {
            // Dictionary.Add throws ArgumentException on a guid that is already registered, so a
            // second item with the same guid fails inside its constructor. Only an item whose
            // Load fails is removed again. The lock keeps items made on other threads from
            // corrupting the registry.
            lock( mg_globalList )
            {   mg_globalList.Add(item.Guid,item);
            }
        }

        /// <summary>
        /// Lookup an item in the list by guid.
        /// </summary>
        public static UniqueItem FindItem( Guid guid )
        {
            UniqueItem item = null;
            // On a miss TryGetValue leaves item null, so unknown guids return null.
            lock( mg_globalList )
            {   mg_globalList.TryGetValue( guid, out item );
            }
            return item;
        }

        /// <summary>
        /// Lookup an item in the list by guid.
        /// </summary>
        public static T FindItem<T>( Guid guid ) where T : UniqueItem
        {
            UniqueItem item = FindItem(guid);
            if( item == null )
            {   return null;
            }
            // Also null when the guid belongs to an item that is not a T.
            return item as T;
        }

        // handle loading and storing to disk
        /// <summary>
        /// Load an item from an XmlNode.  
        /// </summary>
        /// <param name="node">The XML node to load from</param>
        /// <returns>An instance of T</returns>
        public static T LoadItem<T>( XmlNode node ) where T : UniqueItem, new()
        {
            // With TRACE defined a failed assert reports to the trace listeners, but loading still
            // goes on.
            Trace.Assert( node.Name == typeof(T).Name , "Loading UniqueItem from non-matching node name." );

            // Any failure returns null: a missing Guid attribute, bad guid text, a guid already
            // registered, or an exception from Load.
            try
            {
                T newItem = null;
                // set the next guid and create the item under the same lock, so the new item receives the loaded guid
                lock( mg_globalList )
                {   mg_nextGuid = XmlConvert.ToGuid( node.Attributes["Guid"].Value );
                    // The base constructor calls NextGuid, which takes this same lock again
                    // (Monitor is re-entrant). It takes the staged guid and stages a fresh one, so
                    // no other thread can claim it in between.
                    newItem = new T();
                }
                // When Load returns false the item, already registered under its guid, is removed
                // again, so a later load of that guid can succeed.
                if( newItem.Load( node ) )
                {   return newItem;
                }
                lock( mg_globalList )
                {   mg_globalList.Remove( newItem.Guid );
                }
            }
            catch
            {   // don't create an item for sure
            }
            return null;
        }

        /// <summary>
        /// Save an item to an XmlTextWriter
        /// </summary>
        /// <param name="writer">The XmlTextWriter to write to.</param>
        /// <param name="item">The item to save.</param>
        public static void SaveItem<T>( XmlWriter writer , T item ) where T : UniqueItem 
        {
    		// The element name is the runtime type name. LoadItem and UniqueItemList.Load look for
    		// typeof(T).Name, so a subclass saved here is not matched by a list of its base type.
    		writer.WriteStartElement( item.GetType().Name );
    		writer.WriteAttributeString( "Guid" , XmlConvert.ToString(item.Guid) );
            item.Save( writer );
    		writer.WriteEndElement();
        }

        // guid functions
        private static Guid NextGuid()
        {
            // Each staged guid is handed out once. The lock pairs with the one in LoadItem.
            Guid ret;
            lock (mg_globalList)
            {   try
                {   ret = mg_nextGuid;
                }
                finally
                {   mg_nextGuid = Guid.NewGuid();
                }
            }
            return ret;
        }

        private Guid m_guid = Guid.Empty;

        /// <summary>
        /// Default constructor creates a new guid
        /// </summary>
        public UniqueItem()
        {   m_guid = NextGuid();
            // This runs before the derived constructor body, so the item is findable before it is
            // fully initialised.
            AddItem( this );
        }

        /// <summary>
        /// Create an item with an explicit guid.
        /// </summary>
        /// <param name="guid">The guid to use for this item.</param>
        public UniqueItem(Guid guid)
        {
            m_guid = guid;
            AddItem( this );
        }

        /// <summary>
        /// Get the guid associated with this item.
        /// </summary>
        public Guid Guid
        {
            get
            {   return m_guid;        
            }
        }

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
