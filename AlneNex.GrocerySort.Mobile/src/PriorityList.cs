/*
 * Keeps a Place's Priority records and a two-level index that maps a greater item's Guid to a
 * lesser item's Guid, kept in step through the add and remove hooks. CompareItems uses that index
 * to order two stock items by direct relations, then one-step indirect ones, and finally by name.
 * Find looks up a single directed pair.
 */
using System;
using System.Collections.Generic;
using AlneNex.GrocerySort.Mobile;
using AlneNex.SlimData;

namespace AlneNex.GrocerySort.Mobile
{
   public class PriorityList : UniqueItemList<Priority>
   {
      #region Constructors

      public PriorityList()
      {
      }

      #endregion

      #region Methods

      /// <summary>
      /// Returns -1 when first should come before second. Only the presence of relations counts,
      /// never their Weight. Indirect relations are tried only when both items are the greater side
      /// of some relation.
      /// </summary>
      public int CompareItems(StockItem first, StockItem second)
      {
         if (first == second)
         {
            return 0;
         }

         Dictionary<Guid, Priority> firstPriorities = null;
         bool firstContained = false;
         if (m_index.TryGetValue(first.Guid, out firstPriorities))
         {
            firstContained = true;
            if (firstPriorities.ContainsKey(second.Guid))
            {
               return -1;
            }
         }

         Dictionary<Guid, Priority> secondPriorities = null;
         bool secondContained = false;
         if (m_index.TryGetValue(second.Guid, out secondPriorities))
         {
            secondContained = true;
            if (secondPriorities.ContainsKey(first.Guid))
            {
               return 1;
            }
         }

         if (firstContained && secondContained)
         {
            // Non-direct relationship
            Dictionary<Guid, Priority> relationships = null;

            // Example: with A before B and B before C, comparing A with C (where C also comes
            // before some D) finds B among A's lesser items, with B before C. Weight becomes -1
            // and A sorts first.
            int weight = 0;

            // First items should be greater than the second, so the more first items that are greater than the second, the greater we should be
            foreach (Guid itemGuid in firstPriorities.Keys)
            {
               // Items that both sides outrank give no evidence either way, so they are skipped.
               if (secondPriorities.ContainsKey(itemGuid))
               {
                  continue;
               }

               if (m_index.TryGetValue(itemGuid, out relationships) && relationships.ContainsKey(second.Guid))
               {
                  weight--;
               }
            }

            // Second items should be greater than the first, so the more second items that are greater than the first, the lesser we should be
            foreach (Guid itemGuid in secondPriorities.Keys)
            {
               if (firstPriorities.ContainsKey(itemGuid))
               {
                  continue;
               }

               if (m_index.TryGetValue(itemGuid, out relationships) && relationships.ContainsKey(first.Guid))
               {
                  weight++;
               }
            }

            if (weight != 0)
            {
               return Math.Sign(weight);
            }
         }

         // Case-insensitive name order settles unrelated pairs and tied indirect counts.
         return string.Compare(first.Name, second.Name, true);
      }

      /// <summary>
      /// Direction matters: Find(B, A) does not return a priority stored as A before B.
      /// </summary>
      public Priority Find(StockItem greater, StockItem lesser)
      {
         Dictionary<Guid, Priority> relationships = null;

         Priority priority = null;
         if (m_index.TryGetValue(greater.Guid, out relationships) && relationships.TryGetValue(lesser.Guid, out priority))
         {
            return priority;
         }

         return null;
      }

      #endregion

      #region Implementations

      /// <summary>
      /// A second Priority for an existing pair is merged: its weight is added to the indexed one
      /// and the new item is removed from the list again, so each pair stays a single entry.
      /// </summary>
      protected override void OnItemAdded(Priority item)
      {
         Dictionary<Guid, Priority> relationship = null;
         if (!m_index.TryGetValue(item.GreaterItem.Guid, out relationship))
         {
            relationship = new Dictionary<Guid, Priority>();
            relationship.Add(item.LesserItem.Guid, item);
            m_index.Add(item.GreaterItem.Guid, relationship);

            return;
         }

         if (!relationship.ContainsKey(item.LesserItem.Guid))
         {
            relationship.Add(item.LesserItem.Guid, item);
            return;
         }

         Priority existing = relationship[item.LesserItem.Guid];
         existing.Weight += item.Weight;

         // The flag stops OnItemRemoved from deleting the index entry for this pair, which belongs
         // to the existing item.
         m_ignoreRemove = true;

         try
         {
            Remove(item);
         }
         finally
         {
            m_ignoreRemove = false;
         }
      }

      protected override void OnItemRemoved(Priority item)
      {
         if (m_ignoreRemove)
         {
            return;
         }

         Dictionary<Guid, Priority> relationship = null;
         if (m_index.TryGetValue(item.GreaterItem.Guid, out relationship))
         {
            // An emptied inner dictionary is dropped, so the index holds only items that outrank
            // something. CompareItems relies on this when deciding whether to try indirect
            // relations.
            if (relationship.Remove(item.LesserItem.Guid) && relationship.Count == 0)
            {
               m_index.Remove(item.GreaterItem.Guid);
            }
         }
      }

      #endregion

      #region Variables

      bool m_ignoreRemove;
      Dictionary<Guid, Dictionary<Guid, Priority>> m_index = new Dictionary<Guid, Dictionary<Guid, Priority>>();

      #endregion
   }
}
