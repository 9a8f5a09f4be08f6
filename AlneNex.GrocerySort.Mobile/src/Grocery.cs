/*
 * Keeps one shopping list: a title, creation and completion dates, a completion flag, an optional
 * place and a list of grocery items. These are saved as XML attributes plus a nested items node.
 * Complete records the time and feeds the place ordered pairs of stock items, taken from when each
 * item was bought. Sort orders the items with the priorities the place has gathered. Load finds
 * the place by its Guid through FindItem.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using AlneNex.SlimData;

namespace AlneNex.GrocerySort.Mobile
{
   /// <summary>
   /// A shopping list for a place. Completing it teaches the place the order in which its items
   /// were bought, and lists of that place sort by what was learned.
   /// </summary>
   public class Grocery : UniqueItem
   {
      #region Constructors

      public Grocery()
      {
         // Creation time is taken at construction; Load overwrites it with the stored value.
         m_creationDate = DateTime.Now;
      }

      #endregion

      #region Properties

      public bool Completed
      {
         get { return m_completed; }
      }

      public DateTime CompletionDate
      {
         get { return m_completionDate; }
      }

      public DateTime CreationDate
      {
         get { return m_creationDate; }
      }

      public UniqueItemList<GroceryItem> Items
      {
         get { return m_items; }
      }

      public Place Place
      {
         get { return m_place; }
         set
         {
            // Places are compared by reference, so the event fires only when a different place
            // object is set.
            if (value != m_place)
            {
               m_place = value;
               OnPropertyChanged("Place");
            }
         }
      }

      public string Title
      {
         get { return m_title; }
         set
         {
            value = (value ?? string.Empty);
            if (value != m_title)
            {
               m_title = value;
               OnPropertyChanged("Title");
            }
         }
      }

      #endregion

      #region Methods

      /// <summary>
      /// Marks the list completed now and teaches its place the buying order: each bought item
      /// before each one bought after it.
      /// </summary>
      public void Complete()
      {
         m_completed = true;
         m_completionDate = DateTime.Now;

         // Without a place nothing is taught, but the list is still marked completed and the event
         // still fires.
         if (m_place != null)
         {
            List<GroceryItem> bought = new List<GroceryItem>();
            foreach (GroceryItem item in m_items)
            {
               // Items not bought, or not tied to a stock item, are skipped, since priorities are
               // recorded between stock items.
               if (item.Bought && item.StockItem != null)
               {
                  bought.Add(item);
               }
            }
            // Earliest BoughtTime first, so index order becomes buying order. List.Sort is not
            // stable, so items with equal times may end up in either order.
            bought.Sort(delegate(GroceryItem a, GroceryItem b) { return a.BoughtTime.CompareTo(b.BoughtTime); });

            // Every ordered pair is recorded. For bought items A, B, C, D that is 6 calls: A
            // before B, C and D; B before C and D; C before D. The count grows as n(n-1)/2.
            for (int i = 0; i < bought.Count; i++)
            {
               for (int j = i + 1; j < bought.Count; j++)
               {
                  m_place.AddPriority(bought[i].StockItem, bought[j].StockItem);
               }
            }
         }

         OnPropertyChanged("Completed");
      }

      /// <summary>
      /// Items not bought come first, then the bought ones; within each, the place's learned
      /// order, or the name when the list has no place.
      /// </summary>
      public void Sort()
      {
         m_items.Sort(CompareItems);
      }

      #endregion

      #region Implementations

      int CompareItems(GroceryItem first, GroceryItem second)
      {
         // Bought state decides first: if only the first item is bought it gets 1 and sorts after
         // the second.
         if (first.Bought != second.Bought)
         {
            return first.Bought ? 1 : -1;
         }

         // The place's priorities are used only when both items have stock items; otherwise names
         // are compared, ignoring case.
         if (m_place != null && first.StockItem != null && second.StockItem != null)
         {
            return m_place.Priorities.CompareItems(first.StockItem, second.StockItem);
         }

         return string.Compare(first.Name, second.Name, true);
      }

      /// <summary>
      /// The place must be loaded before the groceries for PlaceGuid to resolve.
      /// </summary>
      protected override bool Load(XmlNode node)
      {
         try
         {
            Title = node.Attributes["Title"].Value;
            // Dates are read with RoundtripKind, as Save writes them, so the DateTime kind
            // survives a round trip.
            m_creationDate = XmlConvert.ToDateTime(node.Attributes["CreationDate"].Value, XmlDateTimeSerializationMode.RoundtripKind);
            m_completed = XmlConvert.ToBoolean(node.Attributes["Completed"].Value);
            m_completionDate = XmlConvert.ToDateTime(node.Attributes["CompletionDate"].Value, XmlDateTimeSerializationMode.RoundtripKind);

            // PlaceGuid is optional, as Save writes it only when a place is set; when it is
            // absent, Place keeps its current value.
            XmlAttribute placeGuidAttribute = node.Attributes["PlaceGuid"];
            if (placeGuidAttribute != null)
            {
               Place = FindItem<Place>(XmlConvert.ToGuid(placeGuidAttribute.Value));
            }

            // A missing items node leaves m_items as it is.
            XmlNode itemsNode = node.SelectSingleNode(m_items.NodeName);
            if (itemsNode != null)
            {
               m_items.Load(itemsNode);
            }

            return true;
         }
         catch
         {
            // Fields assigned before the failing attribute keep their new values.
            return false;
         }
      }

      protected override void Save(XmlWriter writer)
      {
         writer.WriteAttributeString("Title", Title);
         writer.WriteAttributeString("CreationDate", XmlConvert.ToString(m_creationDate, XmlDateTimeSerializationMode.RoundtripKind));
         writer.WriteAttributeString("Completed", XmlConvert.ToString(m_completed));
         writer.WriteAttributeString("CompletionDate", XmlConvert.ToString(m_completionDate, XmlDateTimeSerializationMode.RoundtripKind));

         if (Place != null)
         {
            writer.WriteAttributeString("PlaceGuid", XmlConvert.ToString(Place.Guid));
         }

         // Items go after the attributes, because an XmlWriter accepts attributes only before any
         // child content.
         m_items.Save(writer);
      }

      #endregion

      #region Variables

      bool m_completed;
      DateTime m_completionDate;
      DateTime m_creationDate;
      UniqueItemList<GroceryItem> m_items = new UniqueItemList<GroceryItem>();
      Place m_place;
      string m_title = string.Empty;

      #endregion
   }
}
