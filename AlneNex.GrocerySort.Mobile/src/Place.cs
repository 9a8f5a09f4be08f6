/*
 * Represents a shopping location with a name, a virtual flag and its own PriorityList of learned
 * item orderings. AddPriority records that one stock item came before another, which strengthens,
 * weakens or creates a Priority. Load and Save persist all three parts to XML, with the priorities
 * in a child node.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using AlneNex.SlimData;

namespace AlneNex.GrocerySort.Mobile
{
   public class Place : UniqueItem
   {
      #region Constructors

      public Place()
      {
      }

      public Place(Guid guid) : base(guid)
      {
      }

      public Place(string name)
      {
         Name = name;
      }

      #endregion

      #region Events

      public event EventHandler NameChanged;
      public event EventHandler VirtualChanged;

      #endregion

      #region Properties

      /// <summary>
      /// Null and empty both become empty. NameChanged is raised on every set, even when the value
      /// is unchanged, unlike Virtual.
      /// </summary>
      public string Name
      {
         get { return m_name; }
         set
         {
            if (string.IsNullOrEmpty(value))
            {
               m_name = string.Empty;
            }
            else
            {
               m_name = value;
            }

            OnNameChanged();
         }
      }

      public PriorityList Priorities
      {
         get { return m_priorities; }
      }

      public bool Virtual
      {
         get { return m_virtual; }
         set
         {
            if (value != m_virtual)
            {
               m_virtual = value;
               OnVirtualChanged();
            }
         }
      }

      #endregion

      #region Methods

      /// <summary>
      /// Votes for greater coming before lesser. Example: if A before B has weight 2,
      /// AddPriority(A, B) makes it 3. If instead B before A has weight 1, it drops to 0 and that
      /// priority is removed, and this call creates no A before B entry. A new priority with weight
      /// 1 is added only when neither direction is present.
      /// </summary>
      public void AddPriority(StockItem greater, StockItem lesser)
      {
         // Locks the list so the find-then-update steps run as one unit against other callers that
         // lock the same list.
         lock (m_priorities)
         {
            Priority priority = m_priorities.Find(greater, lesser);
            if (priority != null)
            {
               priority.Weight++;
               return;
            }

            priority = m_priorities.Find(lesser, greater);
            if (priority != null)
            {
               if (--priority.Weight == 0)
               {
                  m_priorities.Remove(priority);
               }

               return;
            }

            m_priorities.Add(new Priority(greater, lesser));
         }
      }

      #endregion

      #region Implementations

      protected override bool Load(System.Xml.XmlNode node)
      {
         try
         {
            Name = node.Attributes["Name"].Value;

            // Virtual is optional: a missing or unparsable attribute is ignored and the current
            // value is kept. A missing Name still fails the whole load.
            try
            {
               Virtual = XmlConvert.ToBoolean(node.Attributes["Virtual"].Value);
            }
            catch
            {
            }

            XmlNode prioritiesNode = node.SelectSingleNode(m_priorities.NodeName);
            if (prioritiesNode != null)
            {
               m_priorities.Load(prioritiesNode);
            }

            return true;
         }
         catch
         {
            return false;
         }
      }

      void OnNameChanged()
      {
         EventHandler handler = NameChanged;
         if (handler != null)
         {
            handler(this, EventArgs.Empty);
         }
      }

      protected virtual void OnVirtualChanged()
      {
         EventHandler handler = VirtualChanged;
         if (handler != null)
         {
            handler(this, EventArgs.Empty);
         }
      }

      protected override void Save(XmlWriter writer)
      {
         writer.WriteAttributeString("Name", Name);
         writer.WriteAttributeString("Virtual", XmlConvert.ToString(Virtual));
         m_priorities.Save(writer);
      }

      #endregion

      #region Variables

      string m_name;
      bool m_virtual;
      PriorityList m_priorities = new PriorityList();

      #endregion
   }
}
