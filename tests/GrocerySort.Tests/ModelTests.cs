/*
 * Checks the grocery model directly, with no screens involved. The tests cover sorting a list by
 * its place's learned order, what completing a list teaches that place, how priority weights rise
 * and fall, deleting a place with its lists, saving and reloading the database, reading settings,
 * and the live stock-name enumeration. Helpers build lists from stock items and mark items bought
 * one after another. Another helper prints a place's priorities as sorted text, so assertions do
 * not depend on the order the priorities are stored in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using AlneNex.GrocerySort.Mobile;
using Xunit;

namespace GrocerySort.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Each stock item is wrapped in a new GroceryItem, in the order given. A null place gives
        /// a list with no place.
        /// </summary>
        static Grocery NewList(Place place, params StockItem[] items)
        {
            Grocery grocery = new Grocery { Place = place };
            foreach (StockItem item in items)
                grocery.Items.Add(new GroceryItem(item));
            return grocery;
        }

        /// <summary>
        /// Stock items made here have no category.
        /// </summary>
        static StockItem[] Stock(params string[] names)
        {
            return names.Select(n => new StockItem(n, null)).ToArray();
        }

        /// <summary>
        /// Each name must match exactly one item in the list, or Single throws. The short pause
        /// between marks spaces the bought times apart, because Complete reads the buying order
        /// from those marks.
        /// </summary>
        static void Buy(Grocery grocery, params string[] names)
        {
            foreach (string name in names)
            {
                grocery.Items.Single(i => i.Name == name).Bought = true;
                Thread.Sleep(2);
            }
        }

        /// <summary>
        /// Each priority becomes "Greater&gt;LesserxWeight", for example "Zucchini&gt;Applesx2".
        /// The strings are sorted and joined with commas, and a place with no priorities gives an
        /// empty string.
        /// </summary>
        static string Pairs(Place place)
        {
            return string.Join(",", place.Priorities.Select(p => p.GreaterItem.Name + ">" + p.LesserItem.Name + "x" + p.Weight).OrderBy(s => s));
        }

        [Fact]
        public void SortPutsUnboughtFirstThenThePlacesOrderOrTheNameWithoutAPlace()
        {
            StockItem[] stock = Stock("Apples", "Bread", "Cheese", "Dates");
            Place market = new Place("Market");
            // Adds one vote for every later stock item over every earlier one: Dates over Cheese,
            // Bread and Apples, then Cheese over Bread and Apples, then Bread over Apples. The
            // market's order is therefore Dates, Cheese, Bread, Apples.
            for (int i = stock.Length - 1; i > 0; i--)
                for (int j = i - 1; j >= 0; j--)
                    market.AddPriority(stock[i], stock[j]);
            Grocery atMarket = NewList(market, stock);
            // With Apples and Cheese bought, Sort puts the unbought Dates and Bread first in the
            // market's order, then the bought Cheese and Apples in that same order.
            Buy(atMarket, "Apples", "Cheese");
            atMarket.Sort();
            Assert.Equal(new[] { "Dates", "Bread", "Cheese", "Apples" }, atMarket.Items.Select(i => i.Name));

            // Without a place, names are compared ignoring case, so "apples", "Bread", "cheese"
            // come first. The bought "Apricots" goes last even though it would sort first by name.
            Grocery nowhere = NewList(null, Stock("cheese", "Apricots", "Bread", "apples"));
            Buy(nowhere, "Apricots");
            nowhere.Sort();
            Assert.Equal(new[] { "apples", "Bread", "cheese", "Apricots" }, nowhere.Items.Select(i => i.Name));
        }

        [Fact]
        public void CompleteTeachesEachBoughtItemBeforeEachOneBoughtAfterIt()
        {
            Place market = new Place("Market");
            Grocery grocery = NewList(market, Stock("Apples", "Bread", "Cheese", "Dates"));
            // Buying order Cheese, Apples, Bread makes each item greater than every item bought
            // after it, each pair with weight 1. The unbought Dates appears in no pair.
            Buy(grocery, "Cheese", "Apples", "Bread");
            grocery.Complete();
            Assert.True(grocery.Completed);
            Assert.Equal("Apples>Breadx1,Cheese>Applesx1,Cheese>Breadx1", Pairs(market));

            // A list with no place still becomes completed, though there is no place to teach.
            Grocery nowhere = NewList(null, Stock("Eggs", "Flour"));
            Buy(nowhere, "Eggs", "Flour");
            nowhere.Complete();
            Assert.True(nowhere.Completed);
        }

        [Fact]
        public void CompareItemsTakesDirectThenIndirectOrderThenTheNameWithCaseIgnored()
        {
            StockItem[] s = Stock("Dill", "Carrot", "Beans", "Apple", "milk", "Milk");
            Place place = new Place("Market");
            // Builds the chain Dill > Carrot > Beans > Apple. A greater item compares below zero,
            // so it sorts first.
            place.AddPriority(s[0], s[1]);
            place.AddPriority(s[1], s[2]);
            place.AddPriority(s[2], s[3]);
            PriorityList order = place.Priorities;

            Assert.True(order.CompareItems(s[1], s[2]) < 0);
            Assert.True(order.CompareItems(s[2], s[1]) > 0);
            // Dill and Beans have no direct pair, so their order can only come through Carrot.
            Assert.True(order.CompareItems(s[0], s[2]) < 0);
            Assert.True(order.CompareItems(s[2], s[0]) > 0);
            // Milk has no pair with Apple, so the names decide and "Milk" comes after "Apple".
            Assert.True(order.CompareItems(s[5], s[3]) > 0);
            // "milk" and "Milk" differ only in case and compare equal.
            Assert.Equal(0, order.CompareItems(s[4], s[5]));
        }

        [Fact]
        public void AddPriorityAddsWeightAndAnOppositeVoteTakesItAwayUntilThePairGoes()
        {
            StockItem[] s = Stock("Zucchini", "Apples");
            Place place = new Place("Market");
            place.AddPriority(s[0], s[1]);
            // A second vote for the same pair raises its weight to 2 rather than adding a second
            // pair.
            place.AddPriority(s[0], s[1]);
            Assert.Equal("Zucchini>Applesx2", Pairs(place));
            // A vote the other way takes one off the weight. At zero the pair is removed, and the
            // items fall back to name order, which puts Zucchini after Apples.
            place.AddPriority(s[1], s[0]);
            Assert.Equal("Zucchini>Applesx1", Pairs(place));
            place.AddPriority(s[1], s[0]);
            Assert.Equal("", Pairs(place));
            Assert.True(place.Priorities.CompareItems(s[0], s[1]) > 0);
            // Once the pair is gone, the next opposite vote starts a reversed pair with weight 1.
            place.AddPriority(s[1], s[0]);
            Assert.Equal("Apples>Zucchinix1", Pairs(place));
        }

        [Fact]
        public void DeletePlaceAndGroceriesRemovesOnlyAKnownPlaceWithItsLists()
        {
            Database db = new Database();
            Place market = new Place("Market"), elsewhere = new Place("Elsewhere");
            db.Places.Add(market);
            Grocery atMarket = new Grocery { Place = market }, atElsewhere = new Grocery { Place = elsewhere }, nowhere = new Grocery();
            db.Groceries.Add(atMarket);
            db.Groceries.Add(atElsewhere);
            db.Groceries.Add(nowhere);

            // A place that is not in Places is refused, and no list is removed.
            Assert.False(db.DeletePlaceAndGroceries(elsewhere));
            Assert.Equal(3, db.Groceries.Count);
            Assert.True(db.DeletePlaceAndGroceries(market));
            Assert.Empty(db.Places);
            // Only the market's list goes. A list at an unknown place and a list with no place
            // both stay, in their original order.
            Assert.Equal(new[] { atElsewhere, nowhere }, db.Groceries);
        }

        [Fact]
        public void DatabaseLoadsAtTheNextStartWhatItSaved()
        {
            Database db = new Database();
            Category dairy = new Category("Dairy");
            db.Categories.Add(dairy);
            StockItem milk = new StockItem("Milk", dairy), bread = new StockItem("Bread", null);
            db.StockItems.Add(milk);
            db.StockItems.Add(bread);
            Place market = new Place("Market"), web = new Place("Web") { Virtual = true };
            market.AddPriority(milk, bread);
            market.AddPriority(milk, bread);
            db.Places.Add(market);
            db.Places.Add(web);
            Grocery week = NewList(web, milk, bread), done = NewList(market, bread);
            // The place is changed after the list is built, so the saved file must record the
            // later place, the market.
            week.Place = market;
            week.Title = "Week";
            week.Items[0].Notes = "2 l";
            week.Items[0].Quantity = "2";
            Buy(week, "Milk");
            done.Title = "Done";
            done.Complete();
            db.Groceries.Add(week);
            db.Groceries.Add(done);
            // The file name is unique, and the finally block deletes the file even if the test
            // fails.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                db.Save(file);
                // Describe prints the whole database as text. The reload runs through NextStart in
                // a fresh AppDomain, where no objects from this run exist, so the reloaded text
                // can only come from the file.
                Assert.Equal(App.Describe(db), App.NextStart(file, () =>
                {
                    Database loaded = new Database();
                    loaded.Load(App.Arg);
                    App.Return(App.Describe(loaded));
                }));
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Each expected value lists HideCompletedGroceries, HideVirtualGroceries and
        /// UpdateGroceryListOrder. The third row shows the defaults: a file that is not XML leaves
        /// False, False, True. In the second row, the value "maybe" is not read as true.
        /// </summary>
        [Theory]
        [InlineData("<Settings><HideVirtualGroceries>true</HideVirtualGroceries></Settings>", "False,True,True")]
        [InlineData("<Settings><HideCompletedGroceries>true</HideCompletedGroceries><HideVirtualGroceries>maybe</HideVirtualGroceries>" +
            "<UpdateGroceryListOrder>false</UpdateGroceryListOrder></Settings>", "True,False,True")]
        [InlineData("not xml", "False,False,True")]
        public void SettingsKeepTheirDefaultsForWhatTheFileLacks(string xml, string expected)
        {
            // GetTempFileName creates an empty file, which is then overwritten with the row's XML.
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, xml);
                Settings settings = new Settings();
                settings.Load(file);
                Assert.Equal(expected, App.DescribeSettings(settings));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void StockItemNamesAreReadFromTheStockOnEachEnumeration()
        {
            List<StockItem> stock = Stock("Milk", "Bread").ToList();
            IEnumerable<string> names = new StockItemNameEnumerable(stock);
            Assert.Equal(new[] { "Milk", "Bread" }, names);
            stock.Add(new StockItem("Eggs", null));
            // The enumerable reads the stock list every time it is enumerated, so Eggs, added
            // after the first check, shows up in the second.
            Assert.Equal(new[] { "Milk", "Bread", "Eggs" }, names);
        }
    }
}
