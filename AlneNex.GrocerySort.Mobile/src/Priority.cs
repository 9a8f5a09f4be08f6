/*
 * Records a single ordering vote between two stock items: GreaterItem should come before
 * LesserItem, and Weight counts the net votes. Items are stored by Guid in XML and resolved back
 * through FindItem when loading.
 */
using System;
using System.Xml;
using AlneNex.SlimData;

namespace AlneNex.GrocerySort.Mobile
{
   public class Priority : UniqueItem
   {
      #region Constructors

      public Priority()
      {
      }

      public Priority(Guid guid) : base(guid)
      {
      }

      /// <summary>
      /// A new relation starts at weight 1, the value Place.AddPriority relies on when it first
      /// records a pair.
      /// </summary>
      public Priority(StockItem greater, StockItem lesser)
      {
         GreaterItem = greater;
         LesserItem = lesser;
         Weight = 1;
      }

      #endregion

      #region Properties

      public StockItem GreaterItem
      {
         get { return m_greaterItem; }
         set
         {
            if (value != m_greaterItem)
            {
               m_greaterItem = value;
               OnPropertyChanged("GreaterItem");
            }
         }
      }

      public StockItem LesserItem
      {
         get { return m_lesserItem; }
         set
         {
            if (value != m_lesserItem)
            {
               m_lesserItem = value;
               OnPropertyChanged("LesserItem");
            }
         }
      }

      public int Weight
      {
         get { return m_weight; }
         set
         {
            if (value != m_weight)
            {
               m_weight = value;
               OnPropertyChanged("Weight");
            }
         }
      }

      #endregion

      #region Implementations

      /// <summary>
      /// All three attributes are required. A missing or malformed Guid or Weight throws, and the
      /// load reports false, possibly after some properties were already set.
      /// </summary>
      protected override bool Load(System.Xml.XmlNode node)
      {
         try
         {
            GreaterItem = FindItem<StockItem>(XmlConvert.ToGuid(node.Attributes["GreaterItemGuid"].Value));
            LesserItem = FindItem<StockItem>(XmlConvert.ToGuid(node.Attributes["LesserItemGuid"].Value));
            Weight = XmlConvert.ToInt32(node.Attributes["Weight"].Value);

            return true;
         }
         catch
         {
            return false;
         }
      }

      /// <summary>
      /// Both items must be set, since their Guid properties are read directly.
      /// </summary>
      protected override void Save(XmlWriter writer)
      {
         writer.WriteAttributeString("GreaterItemGuid", XmlConvert.ToString(GreaterItem.Guid));
         writer.WriteAttributeString("LesserItemGuid", XmlConvert.ToString(LesserItem.Guid));
         writer.WriteAttributeString("Weight", XmlConvert.ToString(Weight));
      }

      #endregion

      #region Variables

      StockItem m_greaterItem;
      StockItem m_lesserItem;
      /// <summary>
      /// Stays 0 for items made with the parameterless constructors until Load or a setter assigns
      /// it.
      /// </summary>
      int m_weight;

      #endregion
   }
}
