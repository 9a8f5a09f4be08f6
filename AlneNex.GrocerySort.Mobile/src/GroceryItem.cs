/*
 * Models one entry on a grocery list: a link to a StockItem, free-text notes and quantity, and a
 * bought flag stored as a UTC timestamp. Setters raise OnPropertyChanged only when the value
 * really changes. Load and Save map the same fields to XML attributes, and Load resolves the stock
 * item by its Guid through FindItem.
 */
using System;
using System.Xml;
using AlneNex.SlimData;

namespace AlneNex.GrocerySort.Mobile
{
   public class GroceryItem : UniqueItem
   {
      #region Constructors

      public GroceryItem()
      {
      }

      public GroceryItem(Guid guid) : base(guid)
      {
      }

      public GroceryItem(StockItem stockItem)
      {
         // Assigned through the property, so this constructor also raises the StockItem change
         // notification.
         StockItem = stockItem;
      }

      #endregion

      #region Properties

      /// <summary>
      /// Derived from m_boughtDate, where DateTime.MaxValue means not bought. Setting true stamps
      /// the current UTC time and setting false restores the marker. Assigning the current value
      /// again neither moves the time nor raises the event.
      /// </summary>
      public bool Bought
      {
         get { return (m_boughtDate != DateTime.MaxValue); }
         set
         {
            if (value != Bought)
            {
               if (value)
               {
                  m_boughtDate = DateTime.UtcNow;
               }
               else
               {
                  m_boughtDate = DateTime.MaxValue;
               }

               OnPropertyChanged("Bought");
            }
         }
      }

      public DateTime BoughtTime
      {
         get { return m_boughtDate; }
      }

      /// <summary>
      /// Empty when no stock item is attached, so callers and ToString never get null.
      /// </summary>
      public string Name
      {
         get
         {
            if (m_stockItem != null)
            {
               return m_stockItem.Name;
            }
            else
            {
               return string.Empty;
            }
         }
      }

      public string Notes
      {
         get { return m_notes; }
         set
         {
            // Null is stored as empty, so the property never returns null and a switch between
            // null and empty never counts as a change.
            value = (value ?? string.Empty);
            if (m_notes != value)
            {
               m_notes = value;
               OnPropertyChanged("Notes");
            }
         }
      }

      public string Quantity
      {
         get { return m_quantity; }
         set
         {
            value = (value ?? string.Empty);

            if (value != m_quantity)
            {
               m_quantity = value;
               OnPropertyChanged("Quantity");
            }
         }
      }

      public StockItem StockItem
      {
         get { return m_stockItem; }
         set
         {
            if (value != m_stockItem)
            {
               m_stockItem = value;
               OnPropertyChanged("StockItem");
            }
         }
      }

      #endregion

      #region Methods

      public override string ToString()
      {
         return Name;
      }

      #endregion

      #region Implementations

      protected override bool Load(System.Xml.XmlNode node)
      {
         try
         {
            // BoughtDate, Notes and Quantity are required: a missing one throws on .Value and Load
            // returns false. Only StockItemGuid may be absent, which leaves StockItem unchanged.
            m_boughtDate = XmlConvert.ToDateTime(node.Attributes["BoughtDate"].Value, XmlDateTimeSerializationMode.Utc);
            Notes = node.Attributes["Notes"].Value;
            Quantity = node.Attributes["Quantity"].Value;

            XmlNode stockItemGuidAttribute = node.Attributes["StockItemGuid"];
            if (stockItemGuidAttribute != null)
            {
               StockItem = FindItem<StockItem>(XmlConvert.ToGuid(stockItemGuidAttribute.Value));
            }

            return true;
         }
         catch
         {
            return false;
         }
      }

      protected override void Save(XmlWriter writer)
      {
         // The field holds UTC times; the not-bought marker is written as UTC too, so no local
         // offset shifts it away from DateTime.MaxValue.
         writer.WriteAttributeString("BoughtDate", XmlConvert.ToString(DateTime.SpecifyKind(m_boughtDate, DateTimeKind.Utc), XmlDateTimeSerializationMode.Utc));
         writer.WriteAttributeString("Notes", Notes);
         writer.WriteAttributeString("Quantity", Quantity);

         if (StockItem != null)
         {
            writer.WriteAttributeString("StockItemGuid", XmlConvert.ToString(StockItem.Guid));
         }
      }

      #endregion

      #region Variables

      StockItem m_stockItem;
      /// <summary>
      /// Starts at the not-bought marker, so a new item reads Bought as false.
      /// </summary>
      DateTime m_boughtDate = DateTime.MaxValue;
      string m_notes = string.Empty;
      string m_quantity = string.Empty;

      #endregion
   }
}
