/*
 * Holds three display preferences and stores them as a small XML document of boolean elements
 * under a Settings root. Load and Save swallow every error. A missing file therefore leaves the
 * current values, and a broken one may apply only the elements read before the failure.
 */
using System;
using System.IO;
using System.Xml;

namespace AlneNex.GrocerySort.Mobile
{
   class Settings
   {
      #region Constructors

      public Settings()
      {
         // The only preference that defaults to true; the two hide options start false.
         UpdateGroceryListOrder = true;
      }

      #endregion

      #region Properties

      /// <summary>
      /// A path under the user's application data folder, inside a GrocerySort subfolder.
      /// </summary>
      public static string DefaultFileName
      {
         get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GrocerySort\\Settings.xml"); }
      }

      public bool HideCompletedGroceries
      {
         get;
         set;
      }

      public bool HideVirtualGroceries
      {
         get;
         set;
      }

      public bool UpdateGroceryListOrder
      {
         get;
         set;
      }

      #endregion

      #region Methods

      public void Load(string fileName)
      {
         try
         {
            XmlDocument doc = new XmlDocument();
            // With no resolver, the parser fetches no external resources such as DTDs referenced
            // by the file.
            doc.XmlResolver = null;
            doc.Load(fileName);

            // Each element is optional, and a missing one keeps the current value. Invalid boolean
            // text throws, which skips the elements after it.
            XmlNode node = doc.SelectSingleNode("Settings/HideCompletedGroceries");
            if (node != null)
            {
               HideCompletedGroceries = XmlConvert.ToBoolean(node.InnerText);
            }

            node = doc.SelectSingleNode("Settings/HideVirtualGroceries");
            if (node != null)
            {
               HideVirtualGroceries = XmlConvert.ToBoolean(node.InnerText);
            }

            node = doc.SelectSingleNode("Settings/UpdateGroceryListOrder");
            if (node != null)
            {
               UpdateGroceryListOrder = XmlConvert.ToBoolean(node.InnerText);
            }
         }
         catch
         {
         }
      }

      public void Save(string fileName)
      {
         try
         {
            // The folder may not exist on the first save, so it is created before the writer opens
            // the file.
            string directory = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(directory))
            {
               Directory.CreateDirectory(directory);
            }

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "  ";
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
               writer.WriteStartElement("Settings");
               writer.WriteElementString("HideCompletedGroceries", XmlConvert.ToString(HideCompletedGroceries));
               writer.WriteElementString("HideVirtualGroceries", XmlConvert.ToString(HideVirtualGroceries));
               writer.WriteElementString("UpdateGroceryListOrder", XmlConvert.ToString(UpdateGroceryListOrder));
            }
         }
         catch
         {
         }
      }

      #endregion
   }
}
