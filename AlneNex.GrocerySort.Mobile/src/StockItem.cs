/*
 * Represents a product that can be bought, with a name and an optional Category. The Name and
 * Category setters raise their change events on every assignment. Load and Save keep the name as
 * an attribute and the category as a Guid resolved through FindItem.
 */
using System;
using System.Xml;
using AlneNex.SlimData;

namespace AlneNex.GrocerySort.Mobile
{
   public class StockItem : UniqueItem
   {
      #region Constructors

      public StockItem()
      {
      }

      public StockItem(Guid guid) : base(guid)
      {
      }

      /// <summary>
      /// This constructor rejects a null name, while the Name setter itself would accept null and
      /// store empty.
      /// </summary>
      public StockItem(string name, Category category)
      {
         if (name == null)
         {
            throw new ArgumentNullException("name");
         }

         Name = name;
         Category = category;
      }

      #endregion

      #region Events

      public event EventHandler CategoryChanged;
      public event EventHandler NameChanged;

      #endregion

      #region Properties

      public Category Category
      {
         get { return m_category; }
         set
         {
            m_category = value;
            OnCategoryChanged();
         }
      }

      public string Name
      {
         get { return m_name; }
         set
         {
            // Null becomes empty so Name never returns null. The event fires even if the text is
            // the same.
            m_name = (value == null ? string.Empty : value);
            OnNameChanged();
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
            Name = node.Attributes["Name"].Value;

            // A missing CategoryGuid leaves Category as it was, matching Save, which omits the
            // attribute when Category is null.
            XmlNode categoryGuidAttribute = node.Attributes["CategoryGuid"];
            if (categoryGuidAttribute != null)
            {
               Category = FindItem<Category>(XmlConvert.ToGuid(categoryGuidAttribute.Value));
            }

            return true;
         }
         catch
         {
            return false;
         }
      }

      /// <summary>
      /// Copies the delegate to a local first, so a handler unsubscribing on another thread cannot
      /// null it between the check and the call.
      /// </summary>
      protected virtual void OnCategoryChanged()
      {
         EventHandler handler = CategoryChanged;
         if (handler != null)
         {
            handler(this, EventArgs.Empty);
         }
      }

      protected virtual void OnNameChanged()
      {
         EventHandler handler = NameChanged;
         if (handler != null)
         {
            handler(this, EventArgs.Empty);
         }
      }

      protected override void Save(XmlWriter writer)
      {
         writer.WriteAttributeString("Name", Name);

         if (Category != null)
         {
            writer.WriteAttributeString("CategoryGuid", XmlConvert.ToString(Category.Guid));
         }
      }

      #endregion

      #region Variables

      Category m_category;
      string m_name = string.Empty;

      #endregion
   }
}
