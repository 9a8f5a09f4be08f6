/*
 * Exercises the SlimData item list and guid registry through small test types: Item stores its
 * Name as an XML attribute, OtherItem stores nothing, and ItemRefList saves its items as
 * references. The Save and Node helpers turn a list into an XML string and a string back into an
 * element, so each test round-trips through text. The tests cover loading, reference resolution,
 * skipping bad nodes, rejecting duplicates and registering items made on several threads.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using AlneNex.SlimData;
using Xunit;

namespace GrocerySort.Tests.Library
{
    public class SlimDataTests
    {
        public class Item : UniqueItem
        {
            public string Name;
            public Item() { }
            public Item(string name) { Name = name; }

            /// <summary>
            /// Load returns false when the Name attribute is missing and leaves Name null; the
            /// theory case that has only a Guid depends on this false result to have the node
            /// skipped.
            /// </summary>
            protected override bool Load(XmlNode node)
            {
                XmlAttribute name = node.Attributes["Name"];
                Name = name == null ? null : name.Value;
                return name != null;
            }

            protected override void Save(XmlWriter writer)
            {
                writer.WriteAttributeString("Name", Name);
            }
        }

        public class OtherItem : UniqueItem
        {
            protected override bool Load(XmlNode node) { return true; }
            protected override void Save(XmlWriter writer) { }
        }

        public class ItemRefList : UniqueItemList<Item>
        {
            public ItemRefList() : base("ItemRefs") { }
            /// <summary>
            /// Returning true is what the reference test relies on to see only guids in the output,
            /// with no "milk" text.
            /// </summary>
            public override bool SaveReferences { get { return true; } }
        }

        static string Save<T>(UniqueItemList<T> list) where T : UniqueItem, new()
        {
            var sw = new StringWriter();
            // Disposing the writer before calling ToString flushes its buffered output into sw.
            using (XmlWriter w = XmlWriter.Create(sw, new XmlWriterSettings { OmitXmlDeclaration = true }))
                list.Save(w);
            return sw.ToString();
        }

        static XmlNode Node(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            // Returns the root element, which is the list node that Load is given.
            return doc.DocumentElement;
        }

        [Fact]
        public void SavedList_LoadsBackItsItemsAndGuids()
        {
            var list = new UniqueItemList<Item> { new Item("milk"), new Item("bread") };
            string xml = Save(list);
            // The registry keeps the saved items: their guids are swapped for fresh ones to load again.
            Guid[] fresh = list.Select(i => Guid.NewGuid()).ToArray();
            for (int i = 0; i < list.Count; i++)
                xml = xml.Replace(XmlConvert.ToString(list[i].Guid), XmlConvert.ToString(fresh[i]));

            var loaded = new UniqueItemList<Item>();
            Assert.True(loaded.Load(Node(xml)));

            Assert.Equal(new[] { "milk", "bread" }, loaded.Select(i => i.Name));
            Assert.Equal(fresh, loaded.Select(i => i.Guid));
            // Checks that the loaded item can be found under its new guid.
            Assert.Same(loaded[1], UniqueItem.FindItem<Item>(fresh[1]));
        }

        [Fact]
        public void ReferenceList_SavesOnlyGuidsAndResolvesLoadedItems()
        {
            var refs = new ItemRefList { new Item("milk"), new Item("bread") };
            string xml = Save(refs);
            Assert.DoesNotContain("milk", xml);

            var loaded = new ItemRefList();
            loaded.Load(Node(xml));

            // The originals are still registered, so the loaded references are expected to be the
            // same instances, compared in order.
            Assert.Equal(refs, loaded);
        }

        [Fact]
        public void ReferenceList_DropsUnresolvedMalformedAndOtherTypeReferences()
        {
            var milk = new Item("milk");
            // There are four references: an unknown guid, the guid of an OtherItem, malformed
            // text, and milk's guid. Only milk is expected to survive the load.
            string xml = string.Format(
                "<ItemRefs><Item>{0}</Item><Item>{1}</Item><Item>not a guid</Item><Item>{2}</Item></ItemRefs>",
                Guid.NewGuid(), new OtherItem().Guid, milk.Guid);

            var loaded = new ItemRefList();
            loaded.Load(Node(xml));

            Assert.Equal(new[] { milk }, loaded);
        }

        [Theory]
        [InlineData("<Item Name='x'/>")]
        [InlineData("<Item Guid='bad' Name='x'/>")]
        [InlineData("<Item Guid='{taken}' Name='x'/>")]
        [InlineData("<Item Guid='{fresh}'/>")]
        public void LoadItem_SkipsNodeWithoutUsableGuidOrFailingLoad(string xml)
        {
            // {taken} becomes the guid of a live Item, and {fresh} becomes an unused guid.
            // Together the cases cover a missing guid, a malformed guid, a guid already in use,
            // and Load returning false.
            xml = xml.Replace("{taken}", new Item("milk").Guid.ToString())
                .Replace("{fresh}", Guid.NewGuid().ToString());
            var list = new UniqueItemList<Item>();
            list.Load(Node("<ItemList>" + xml + "</ItemList>"));
            Assert.Empty(list);
        }

        [Fact]
        public void Add_OfAnItemWhoseGuidIsListed_Throws()
        {
            var milk = new Item("milk");
            var list = new UniqueItemList<Item> { milk };
            // The second Add throws, and the list keeps its single entry.
            Assert.Throws<ArgumentException>(() => list.Add(milk));
            Assert.Single(list);
        }

        [Fact]
        public void ItemsMadeOnSeveralThreadsAreAllRegistered()
        {
            var made = new Item[4][];
            Thread[] threads = Enumerable.Range(0, made.Length).Select(t => new Thread(() =>
            {
                // Exceptions are swallowed, so a failed thread leaves its slot null, and the check
                // after the joins detects it; four threads of 20000 make 80000 items.
                try { made[t] = Enumerable.Range(0, 20000).Select(i => new Item()).ToArray(); }
                catch (Exception) { }
            }) { IsBackground = true }).ToArray();
            foreach (Thread thread in threads) thread.Start();
            // Each thread gets up to 20000 ms to finish.
            foreach (Thread thread in threads) Assert.True(thread.Join(20000));
            Assert.DoesNotContain(null, made);

            // Each item must resolve to the very instance that was constructed.
            Assert.All(made.SelectMany(m => m), item => Assert.Same(item, UniqueItem.FindItem(item.Guid)));
        }
    }
}
