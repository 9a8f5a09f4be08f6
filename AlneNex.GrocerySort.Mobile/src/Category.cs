/*
 * Holds one category name, keeps it non-null, reports real changes through OnPropertyChanged, and
 * reads and writes the name as the XML attribute Name in the Load and Save overrides.
 */
using System;
using System.Xml;
using AlneNex.SlimData;

namespace AlneNex.GrocerySort.Mobile
{
   /// <summary>
   /// A named group of stock items.
   /// </summary>
   public class Category : UniqueItem
   {
      #region Constructors

      public Category()
      {
      }

      public Category(string name)
      {
         Name = name;
      }

      #endregion

      #region Properties

      public string Name
      {
         get { return m_name; }
         set
         {
            // Null is stored as the empty string, so Name and ToString never return null, and
            // setting an equal value raises no change event.
            value = (value ?? string.Empty);
            if (value != m_name)
            {
               m_name = value;
               OnPropertyChanged("Name");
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

      protected override bool Load(XmlNode node)
      {
         // A missing Name attribute makes the indexer return null and the Value access throw; the
         // catch turns that into a false result.
         try
         {
            Name = node.Attributes["Name"].Value;
            return true;
         }
         catch
         {
            return false;
         }
      }

      protected override void Save(XmlWriter writer)
      {
         writer.WriteAttributeString("Name", Name);
      }

      #endregion

      #region Variables

      string m_name = string.Empty;

      #endregion
   }
}
