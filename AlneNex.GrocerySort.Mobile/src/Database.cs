/*
 * Keeps four in-memory lists (categories, stock items, places and groceries) and moves them to and
 * from a single XML file. The file has a "GrocerySort" root element with a Version attribute, and
 * each list reads and writes its own child element, found by the list's NodeName. Load and Save go
 * through the lists in the same order: categories, stock items, places, then groceries. The static
 * ActiveDatabase property holds one shared instance for the rest of the program.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

using AlneNex.SlimData;

namespace AlneNex.GrocerySort.Mobile
{
	public class Database
	{
		public static Database ActiveDatabase { get; set; }

		UniqueItemList<Category> m_categories = new UniqueItemList<Category>();
		UniqueItemList<Grocery> m_groceries = new UniqueItemList<Grocery>();
		UniqueItemList<Place> m_places = new UniqueItemList<Place>();
		UniqueItemList<StockItem> m_stockItems = new UniqueItemList<StockItem>();

		public Database()
		{
		}

		public UniqueItemList<Category> Categories
		{
			get { return m_categories; }
		}

		public UniqueItemList<Grocery> Groceries
		{
			get { return m_groceries; }
		}

		public static string DefaultFileName
		{
			get
			{
				string strPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
				// Builds a path under the user's application data folder, for example
				// <AppData>\GrocerySort\Database.xml.
				return Path.Combine(strPath, "GrocerySort\\Database.xml");
			}
		}

		public UniqueItemList<Place> Places
		{
			get { return m_places; }
		}

		public UniqueItemList<StockItem> StockItems
		{
			get { return m_stockItems; }
		}

		public static string Version
		{
			get
			{
				// Save writes this value into the root element's Version attribute.
				return "1.1";
			}
		}

		/// <summary>
		/// Returns false and removes nothing when the place is not in Places. Otherwise it also
		/// removes every grocery whose Place compares equal to it with ==.
		/// </summary>
		public bool DeletePlaceAndGroceries(Place place)
		{
			if (Places.Remove(place))
			{
				// Matches are collected first and removed in a second pass, so Groceries is not
				// changed while it is being enumerated.
				List<Grocery> delList = new List<Grocery>();

				foreach (Grocery grocery in Groceries)
				{
					if (grocery.Place == place)
						delList.Add(grocery);
				}

				foreach (Grocery grocery in delList)
					Groceries.Remove(grocery);

				return true;
			}

			return false;
		}

		public Place FindPlace(string name)
		{
			foreach (Place place in m_places)
			{
				// The match ignores case, and the first match wins; for example "Fridge" finds a
				// place named "FRIDGE".
				if (String.Compare(name, place.Name, true) == 0)
					return place;
			}

			return null;
		}

		public void Load(string filename)
		{
			// When the file is missing, the root element is absent, or a list's element is absent,
			// that part is skipped and the lists are left as they were.
			if (File.Exists(filename))
			{
				XmlDocument doc = new XmlDocument();
				// With a null resolver, the document loads without fetching external DTDs or
				// entities.
				doc.XmlResolver = null;
				doc.Load(filename);

				XmlNode root = doc.SelectSingleNode("GrocerySort");
				if (root != null)
				{
					XmlAttribute attrVersion = root.Attributes["Version"];

					XmlNode list = root.SelectSingleNode(m_categories.NodeName);
					if (list != null)
						m_categories.Load(list);

					list = root.SelectSingleNode(m_stockItems.NodeName);
					if (list != null)
						m_stockItems.Load(list);

					list = root.SelectSingleNode(m_places.NodeName);
					if (list != null)
						m_places.Load(list);

					list = root.SelectSingleNode(m_groceries.NodeName);
					if (list != null)
						m_groceries.Load(list);
				}
			}
		}

		public void Save(string filename)
		{
			string path = Path.GetDirectoryName(filename);
			// Creates the target folder on first save, for example the GrocerySort folder under
			// DefaultFileName.
			if (!Directory.Exists(path))
				Directory.CreateDirectory(path);

			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.IndentChars = "  ";

			// Disposing the writer at the end of the using block flushes and closes the file.
			using (XmlWriter writer = XmlWriter.Create(filename, settings))
			{
				writer.WriteStartElement("GrocerySort");
				writer.WriteAttributeString("Version", Database.Version);

				m_categories.Save(writer);
				m_stockItems.Save(writer);
				m_places.Save(writer);
				m_groceries.Save(writer);

				writer.WriteEndElement();
			}
		}
	}
}
