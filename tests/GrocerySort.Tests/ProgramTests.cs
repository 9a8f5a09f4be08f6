/*
 * Drives the program's screens as a user would, through the fixture and the Ui helpers. Each test
 * puts data into the active database, opens screens on the shared form, then checks both the model
 * objects and what the lists show. Message boxes a test expects are answered inside
 * MessageBoxAnswer blocks, and any other box fails the test when the fixture is disposed. Two
 * tests start the whole program with RunningProgram, and two use App.NextStart to write or read
 * the saved files as a separate start would.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlneNex.GrocerySort.Mobile;
using AlneNex.Windows.Forms.Mobile;
using Xunit;

namespace GrocerySort.Tests
{
    public class ProgramTests : ProgramFixture
    {
        /// <summary>
        /// Reuses a stock item of that name from the active database, or adds one. The same name
        /// therefore means the same stock item in every list a test builds.
        /// </summary>
        static StockItem Stock(string name)
        {
            StockItem item = Database.ActiveDatabase.StockItems.Find(s => s.Name == name);
            if (item == null)
                Database.ActiveDatabase.StockItems.Add(item = new StockItem(name, null));
            return item;
        }

        /// <summary>
        /// The place is registered in the active database, where the place screens find it.
        /// </summary>
        static Place NewPlace(string name)
        {
            Place place = new Place(name);
            Database.ActiveDatabase.Places.Add(place);
            return place;
        }

        static Grocery NewList(string title, Place place, params string[] items)
        {
            Grocery grocery = new Grocery { Title = title, Place = place };
            foreach (string item in items)
                grocery.Items.Add(new GroceryItem(Stock(item)));
            return grocery;
        }

        static string[] Names(TemplatedList list)
        {
            // Reads the GroceryItem behind each view of the list, in display order.
            return Ui.Views<GroceryItem>(list, "Item").Select(i => i.Name).ToArray();
        }

        [Fact]
        public void StartShowsTheSavedListsLessThoseTheSettingsHide()
        {
            // The database is built and saved in a separate domain, so the only way these lists
            // reach the started program is through the default file in DataDir.
            App.NextStart(null, () =>
            {
                Database db = new Database();
                Place online = new Place("Online") { Virtual = true };
                Grocery done = new Grocery { Title = "Done" };
                done.Complete();
                db.Places.Add(online);
                db.Groceries.Add(new Grocery { Title = "Week" });
                db.Groceries.Add(done);
                db.Groceries.Add(new Grocery { Title = "Books", Place = online });
                db.Save(Database.DefaultFileName);
            });
            // With completed and virtual lists hidden, only "Week" should be shown: "Done" is
            // completed and "Books" is at a virtual place.
            File.WriteAllText(Path.Combine(DataDir, "GrocerySort", "Settings.xml"),
                "<Settings><HideCompletedGroceries>true</HideCompletedGroceries><HideVirtualGroceries>true</HideVirtualGroceries></Settings>");

            using (RunningProgram program = new RunningProgram())
            {
                // The form belongs to the program's thread, so it is read through Invoke.
                string[] titles = program.Invoke(() => Ui.Views<Grocery>(Ui.Get<TemplatedList>(program.Form.Controls[0], "groceriesList"), "Grocery").Select(g => g.Title).ToArray());
                Assert.Equal(new[] { "Week" }, titles);
            }
        }

        [Fact]
        public void WithoutAnInputPanelTheScreensStillShowAndFillTheForm()
        {
            // Removes the input panel before the screens are shown.
            Form.m_mainInputPanel = null;
            Form.ShowScreen(new GroceriesScreen());
            Ui.Click(Top<GroceriesScreen>(), "newMenuItem");

            Assert.Equal(DockStyle.Fill, Top<GroceryScreen>().Dock);
            // Without an input panel, choosing an input method reports failure.
            Assert.False(Form.SetInputMethod("Keyboard"));
        }

        [Fact]
        public void NewListJoinsTheDatabaseOnDoneAndOpensAgainFromTheRoot()
        {
            Form.ShowScreen(new GroceriesScreen());
            GroceriesScreen root = Top<GroceriesScreen>();
            TemplatedList list = Ui.Get<TemplatedList>(root, "groceriesList");
            // An empty database shows one MessageView instead of any list views.
            Assert.IsType<MessageView>(Assert.Single(list.Items));

            Ui.Click(root, "newMenuItem");
            GroceryScreen screen = Top<GroceryScreen>();
            Assert.True(screen.IsNew);
            // A new list joins the database only when Done is clicked.
            Assert.Empty(Database.ActiveDatabase.Groceries);
            Ui.Click(screen, "doneMenuItem");

            Grocery grocery = Assert.Single(Database.ActiveDatabase.Groceries);
            Assert.Same(screen.Grocery, grocery);
            Ui.Tap(list, Ui.ViewOf(list, "Grocery", grocery));
            screen = Top<GroceryScreen>();
            Assert.Same(grocery, screen.Grocery);
            // Opened again from the root, the list is no longer new, and a second Done does not
            // add it twice.
            Assert.False(screen.IsNew);
            Ui.Click(screen, "doneMenuItem");
            Assert.Single(Database.ActiveDatabase.Groceries);
        }

        [Fact]
        public void ItemsAreAddedByNameAndDetailsWithCompletionFromKnownStock()
        {
            StockItem milk = Stock("Milk");
            Stock("Mint");
            Grocery grocery = new Grocery();
            GroceryScreen screen = Open(grocery);
            TextBox name = Ui.Get<TextBox>(screen, "nameTextBox"), details = Ui.Get<TextBox>(screen, "detailsTextBox");

            // Typing "M" completes the name to "Milk", while the label reports two matches, Milk
            // and Mint.
            Ui.Type(name, "M");
            Assert.Equal("Milk", name.Text);
            Assert.Equal("2", Ui.Get<Label>(screen, "matchCountLabel").Text);
            // Pressing the add button adds Milk with notes "2 l". Then Enter in the details box
            // adds Eggs as a new stock item.
            Ui.Type(details, "2 l");
            Ui.Press(screen, "addItemButton");
            Ui.Type(name, "Eggs");
            Ui.Type(details, "\r");
            // Setting Text directly avoids the completion that typing would trigger.
            name.Text = "MILK";
            details.Text = "3 l";
            // Enter with a name that differs only in case updates the existing Milk's notes to "3
            // l" instead of adding a second item. That item keeps the same stock item.
            Ui.Type(name, "\r");

            Assert.Equal(new[] { "Eggs/", "Milk/3 l" }, grocery.Items.Select(i => i.Name + "/" + i.Notes));
            Assert.Same(milk, grocery.Items[1].StockItem);
            Assert.Equal(new[] { "Milk", "Mint", "Eggs" }, Database.ActiveDatabase.StockItems.Select(s => s.Name));
            // With no place, the list shows the items by name.
            Assert.Equal(new[] { "Eggs", "Milk" }, Names(Ui.Get<TemplatedList>(screen, "groceryItemList")));
        }

        [Fact]
        public void TappingAnItemTogglesBoughtAndSortsBoughtItemsLast()
        {
            Grocery grocery = NewList("Week", null, "Apples", "Bread");
            GroceryItem apples = grocery.Items[0];
            TemplatedList list = Ui.Get<TemplatedList>(Open(grocery), "groceryItemList");

            Ui.Tap(list, Ui.ViewOf(list, "Item", apples));
            Assert.True(apples.Bought);
            // With list-order updates on, a tap marks the item bought and moves it after the
            // unbought items; a second tap moves it back.
            Assert.Equal(new[] { "Bread", "Apples" }, Names(list));
            Ui.Tap(list, Ui.ViewOf(list, "Item", apples));
            Assert.False(apples.Bought);
            Assert.Equal(new[] { "Apples", "Bread" }, Names(list));

            // With UpdateGroceryListOrder off, a tap still marks the item bought, but the order
            // stays.
            App.Set(hideCompleted: false, hideVirtual: false, updateOrder: false);
            Ui.Tap(list, Ui.ViewOf(list, "Item", apples));
            Assert.True(apples.Bought);
            Assert.Equal(new[] { "Apples", "Bread" }, Names(list));
        }

        [Fact]
        public void SlidingLeftDeletesAfterConfirmationAndSlidingRightCopiesIntoTheFields()
        {
            Grocery grocery = NewList("Week", null, "Apples", "Bread", "Cheese");
            grocery.Items[0].Notes = "green";
            GroceryScreen screen = Open(grocery);
            TemplatedList list = Ui.Get<TemplatedList>(screen, "groceryItemList");

            // Sliding right copies the item's name and notes into the fields, with no question
            // asked.
            Ui.Slide(list, list.Items[0], 1);
            Assert.Equal("Apples", Ui.Get<TextBox>(screen, "nameTextBox").Text);
            Assert.Equal("green", Ui.Get<TextBox>(screen, "detailsTextBox").Text);
            using (MessageBoxAnswer no = new MessageBoxAnswer(DialogResult.No))
            {
                // Sliding left asks first. Answering No keeps all three items.
                Ui.Slide(list, list.Items[1], -1);
                Assert.Equal(1, no.Asked);
            }
            Assert.Equal(3, grocery.Items.Count);
            using (MessageBoxAnswer yes = new MessageBoxAnswer(DialogResult.Yes))
            {
                // With Yes, the slide deletes Bread, leaving Apples and Cheese. The menu then
                // deletes the focused Cheese after a second question, so two boxes are counted.
                Ui.Slide(list, list.Items[1], -1);
                list.FocusedItem = list.Items[1];
                Ui.Click(screen, "deleteItemMenuItem");
                Assert.Equal(2, yes.Asked);
            }
            Assert.Equal(new[] { "Apples" }, grocery.Items.Select(i => i.Name));
            Assert.Equal(new[] { "Apples" }, Names(list));
        }

        [Fact]
        public void ShoppingViewCoversTheFieldsAndEditionViewBringsThemBack()
        {
            GroceryScreen screen = Open(new Grocery());
            TemplatedList list = Ui.Get<TemplatedList>(screen, "groceryItemList");
            TextBox name = Ui.Get<TextBox>(screen, "nameTextBox");
            int editionTop = list.Top;

            // The shopping view moves the list up to cover the fields and disables them. It also
            // renames the menu item, which switches back to the edit view.
            Ui.Press(screen, "toggleViewButton");
            Assert.Equal(3, list.Top);
            Assert.False(name.Enabled);
            Assert.Equal("Edition view", Ui.Get<MenuItem>(screen, "toggleViewMenuItem").Text);
            Ui.Click(screen, "toggleViewMenuItem");
            Assert.Equal(editionTop, list.Top);
            Assert.True(name.Enabled);
        }

        [Fact]
        public void ImportAsksWhetherToTakeTheBoughtItemsOfAMixedList()
        {
            // The other list is mixed: Milk with "2 l" and Eggs are bought, Bread is not.
            Grocery other = NewList("Last week", null, "Milk", "Bread", "Eggs");
            other.Items[0].Notes = "2 l";
            other.Items[0].Bought = other.Items[2].Bought = true;
            Database.ActiveDatabase.Groceries.Add(other);
            Grocery grocery = NewList("Week", null, "Milk");
            grocery.Items[0].Notes = "1 l";
            GroceryScreen screen = Open(grocery);

            // Answering No takes only the unbought Bread, so Milk keeps its own notes.
            Import(screen, other, DialogResult.No);
            Assert.Equal(new[] { "Bread/", "Milk/1 l" }, grocery.Items.Select(i => i.Name + "/" + i.Notes));
            // Answering Yes also takes the bought items: Eggs is added and Milk's notes become "2
            // l". Bread is not added twice.
            Import(screen, other, DialogResult.Yes);
            Assert.Equal(new[] { "Bread/", "Eggs/", "Milk/2 l" }, grocery.Items.Select(i => i.Name + "/" + i.Notes));
        }

        void Import(GroceryScreen screen, Grocery other, DialogResult answer)
        {
            // Import opens a list picker. Tapping a list asks one question and then returns to the
            // same list screen.
            Ui.Click(screen, "importMenuItem");
            TemplatedList list = Ui.Get<TemplatedList>(Top<SelectGroceryScreen>(), "groceriesList");
            using (MessageBoxAnswer box = new MessageBoxAnswer(answer))
            {
                Ui.Tap(list, Ui.ViewOf(list, "Grocery", other));
                Assert.Equal(1, box.Asked);
            }
            Assert.Same(screen, Top<GroceryScreen>());
        }

        [Fact]
        public void TheHeaderSetsTheListsTitleAndPlace()
        {
            Place market = NewPlace("Market"), corner = NewPlace("Corner");
            Grocery grocery = new Grocery { Title = "Week", Place = corner };
            GroceryScreen screen = Open(grocery);

            // The header opens the places screen with the list's title and current place focused.
            // Done applies the edited title and the tapped place.
            Ui.Press(screen, "groceryInfo");
            PlacesScreen places = Top<PlacesScreen>();
            TextBox title = Ui.Get<TextBox>(places, "titleTextBox");
            TemplatedList list = Ui.Get<TemplatedList>(places, "placeList");
            Assert.Equal("Week", title.Text);
            Assert.Same(corner, ((PlaceView)list.FocusedItem).Place);
            title.Text = "Weekend";
            Ui.Tap(list, Ui.ViewOf(list, "Place", market));
            Ui.Click(places, "doneMenuItem");

            Assert.Same(screen, Top<GroceryScreen>());
            Assert.Equal("Weekend", grocery.Title);
            Assert.Same(market, grocery.Place);
        }

        [Fact]
        public void PlacesAreAddedEditedAndDeletedWithTheirLists()
        {
            Place market = NewPlace("Market");
            Database.ActiveDatabase.Groceries.Add(new Grocery { Title = "Old", Place = market });
            Grocery grocery = new Grocery { Title = "Week" };
            Ui.Press(Open(grocery), "groceryInfo");
            PlacesScreen places = Top<PlacesScreen>();
            TemplatedList list = Ui.Get<TemplatedList>(places, "placeList");

            // Adding a place opens a new place screen. On Done the place joins the database and
            // becomes the focused place.
            Ui.Press(places, "addPlaceButton");
            Assert.True(Top<PlaceScreen>().IsNew);
            EditPlace("Bakery", true, "doneMenuItem");
            Place bakery = Database.ActiveDatabase.Places.Single(p => p.Name == "Bakery");
            Assert.True(bakery.Virtual);
            Assert.Same(bakery, ((PlaceView)list.FocusedItem).Place);

            // Sliding a place right edits it. Cancel leaves its name and virtual flag unchanged,
            // while Done applies both.
            Ui.Slide(list, Ui.ViewOf(list, "Place", bakery), 1);
            EditPlace("Baker", false, "cancelMenuItem");
            Assert.Equal("Bakery", bakery.Name);
            Assert.True(bakery.Virtual);
            Ui.Slide(list, Ui.ViewOf(list, "Place", bakery), 1);
            EditPlace("Baker", false, "doneMenuItem");
            Assert.Equal("Baker", bakery.Name);
            Assert.False(bakery.Virtual);

            using (MessageBoxAnswer yes = new MessageBoxAnswer(DialogResult.Yes))
            {
                // Deleting the market after Yes also removes the "Old" list at that place. "Week"
                // stays because it has no place.
                Ui.Slide(list, Ui.ViewOf(list, "Place", market), -1);
                Assert.Equal(1, yes.Asked);
            }
            Assert.Equal(new[] { bakery }, Database.ActiveDatabase.Places);
            Assert.Equal(new[] { grocery }, Database.ActiveDatabase.Groceries);
            Assert.Equal(new[] { bakery }, Ui.Views<Place>(list, "Place"));
        }

        void EditPlace(string name, bool isVirtual, string closeWith)
        {
            PlaceScreen screen = Top<PlaceScreen>();
            Ui.Get<TextBox>(screen, "nameTextBox").Text = name;
            Ui.Get<CheckBox>(screen, "virtualCheckBox").Checked = isVirtual;
            Ui.Click(screen, closeWith);
        }

        [Fact]
        public void CompletingAListTeachesItsPlaceTheBuyingOrderForLaterLists()
        {
            Place market = NewPlace("Market");
            Grocery first = NewList("First", market, "Apples", "Bread", "Cheese");
            GroceryScreen screen = Open(first);
            TemplatedList list = Ui.Get<TemplatedList>(screen, "groceryItemList");
            // Items[2] is Cheese before any tap. The tap may change the order, so Apples is then
            // looked up by name.
            Ui.Tap(list, Ui.ViewOf(list, "Item", first.Items[2]));
            Ui.Tap(list, Ui.ViewOf(list, "Item", first.Items.Single(i => i.Name == "Apples")));

            using (MessageBoxAnswer cancel = new MessageBoxAnswer(DialogResult.Cancel))
            {
                // Done on a list with bought items asks a question. Cancel keeps the screen open
                // and leaves the list not completed.
                Ui.Click(screen, "doneMenuItem");
                Assert.Equal(1, cancel.Asked);
            }
            Assert.Same(screen, Top<GroceryScreen>());
            Assert.False(first.Completed);
            using (new MessageBoxAnswer(DialogResult.Yes))
                Ui.Click(screen, "doneMenuItem");
            Assert.True(first.Completed);
            // Completing teaches only Cheese>Apples, because Bread was never bought.
            Assert.Equal(new[] { "Cheese>Apples" }, market.Priorities.Select(p => p.GreaterItem.Name + ">" + p.LesserItem.Name));
            // Reopened, a completed list has its name field disabled.
            Assert.False(Ui.Get<TextBox>(Open(first), "nameTextBox").Enabled);
            Ui.Click(Top<GroceryScreen>(), "doneMenuItem");

            screen = Open(new Grocery { Place = market });
            Ui.Type(Ui.Get<TextBox>(screen, "nameTextBox"), "Apples\r");
            Ui.Type(Ui.Get<TextBox>(screen, "nameTextBox"), "Cheese\r");
            // A new list at the market shows Cheese before Apples, even though Apples was typed
            // first.
            Assert.Equal(new[] { "Cheese", "Apples" }, Names(Ui.Get<TemplatedList>(screen, "groceryItemList")));
        }

        [Fact]
        public void OptionsHideCompletedAndVirtualListsOnDoneOnly()
        {
            Grocery done = new Grocery { Title = "Done" };
            done.Complete();
            Database.ActiveDatabase.Groceries.Add(done);
            Database.ActiveDatabase.Groceries.Add(new Grocery { Title = "Books", Place = NewPlace("Online") });
            // Online is the only place, so it sits at index 0.
            Database.ActiveDatabase.Places[0].Virtual = true;
            Form.ShowScreen(new GroceriesScreen());
            GroceriesScreen root = Top<GroceriesScreen>();
            TemplatedList list = Ui.Get<TemplatedList>(root, "groceriesList");

            // Every toggle is switched on, then Cancel discards the change and both lists stay
            // shown. Done applies the options and leaves only the MessageView.
            ToggleOptions(root, "cancelMenuItem");
            Assert.Equal("False,False,True", App.DescribeSettings(Program.Settings));
            Assert.Equal(2, list.Items.Count);
            ToggleOptions(root, "doneMenuItem");
            Assert.Equal("True,True,True", App.DescribeSettings(Program.Settings));
            Assert.IsType<MessageView>(Assert.Single(list.Items));
        }

        void ToggleOptions(GroceriesScreen root, string closeWith)
        {
            Ui.Click(root, "optionsMenuItem");
            OptionsScreen options = Top<OptionsScreen>();
            TemplatedList list = Ui.Get<TemplatedList>(options, "optionsList");
            foreach (ToggleView option in list.Items.OfType<ToggleView>().ToList())
            {
                Ui.Tap(list, option);
                Assert.True(option.Value);
            }
            Ui.Click(options, closeWith);
        }

        [Fact]
        public void WhatIsDoneIsSavedOnTheWayBackToTheRootAndLoadsAtTheNextStart()
        {
            Form.ShowScreen(new GroceriesScreen());
            Ui.Click(Top<GroceriesScreen>(), "newMenuItem");
            GroceryScreen screen = Top<GroceryScreen>();
            // Adds Milk and taps it bought, sets the title "Week" and adds the new place "Market".
            Ui.Type(Ui.Get<TextBox>(screen, "nameTextBox"), "Milk\r");
            TemplatedList list = Ui.Get<TemplatedList>(screen, "groceryItemList");
            Ui.Tap(list, list.Items[0]);
            Ui.Press(screen, "groceryInfo");
            PlacesScreen places = Top<PlacesScreen>();
            Ui.Get<TextBox>(places, "titleTextBox").Text = "Week";
            Ui.Press(places, "addPlaceButton");
            EditPlace("Market", false, "doneMenuItem");
            Ui.Click(places, "doneMenuItem");
            // Answering No to the question on Done returns to the root without completing the
            // list.
            using (new MessageBoxAnswer(DialogResult.No))
                Ui.Click(screen, "doneMenuItem");
            Ui.Click(Top<GroceriesScreen>(), "optionsMenuItem");
            TemplatedList options = Ui.Get<TemplatedList>(Top<OptionsScreen>(), "optionsList");
            // Switches on only the last option, which the saved settings show as
            // HideVirtualGroceries.
            Ui.Tap(options, options.Items.Last());
            Ui.Click(Top<OptionsScreen>(), "doneMenuItem");

            string saved = App.Describe(Database.ActiveDatabase) + "|" + App.DescribeSettings(Program.Settings);
            // The pattern expects no categories, Milk with no category, Market with no priorities,
            // and the list "Week" at place 0 with a creation time and one bought Milk with empty
            // notes and quantity. The settings must read "False,True,True".
            Assert.Matches(@"^\|Milk:-\|Market\[\]\|Week@0Market \d+:0Milk//@\d+\|False,True,True$", saved);
            // A fresh domain loads the default files and must print exactly the same text.
            Assert.Equal(saved, App.NextStart(null, () =>
            {
                Database db = new Database();
                db.Load(Database.DefaultFileName);
                Settings settings = new Settings();
                settings.Load(Settings.DefaultFileName);
                App.Return(App.Describe(db) + "|" + App.DescribeSettings(settings));
            }));
        }

        [Fact]
        public void EditMenuOnTheTextBoxesMovesTextThroughTheClipboard()
        {
            GroceryScreen screen = Open(new Grocery());
            TextBox name = Ui.Get<TextBox>(screen, "nameTextBox"), details = Ui.Get<TextBox>(screen, "detailsTextBox");
            ContextMenu menu = Form.editContextMenu;
            // The items at indexes 0, 1 and 3 are used as cut, copy and paste.
            MenuItem cut = menu.MenuItems[0], copy = menu.MenuItems[1], paste = menu.MenuItems[3];
            Assert.Same(menu, name.ContextMenu);
            Assert.Same(menu, details.ContextMenu);
            Func<string> state = () => "" + cut.Enabled + copy.Enabled + paste.Enabled;
            string withSelection = null, withPassword = null, withoutSelection = null;

            // An empty clipboard leaves paste disabled in the first check. The cut then puts
            // "Milk" on the clipboard for the later paste.
            Clipboard.Clear();
            name.Text = "Milk 2 l";
            name.Select(0, 4);
            Ui.Popup(menu, name, () => { withSelection = state(); cut.PerformClick(); });
            Assert.Equal(" 2 l", name.Text);
            details.PasswordChar = '*';
            details.Text = "x";
            details.SelectAll();
            // In a password box, cut and copy are disabled even with a selection. Paste replaces
            // the selected "x" with "Milk".
            Ui.Popup(menu, details, () => { withPassword = state(); paste.PerformClick(); });
            Assert.Equal("Milk", details.Text);
            name.Select(0, 0);
            // States are read while the menu is open. With no selection, only paste is enabled.
            Ui.Popup(menu, name, () => withoutSelection = state());

            Assert.Equal("TrueTrueFalse", withSelection);
            Assert.Equal("FalseFalseTrue", withPassword);
            Assert.Equal("FalseFalseTrue", withoutSelection);
        }

        [Fact]
        public void ExitHidesTheRootAndMainReturns()
        {
            using (RunningProgram program = new RunningProgram())
            {
                // A program started on an empty DataDir shows the single MessageView.
                Assert.IsType<MessageView>(program.Invoke(() => Ui.Get<TemplatedList>(program.Form.Controls[0], "groceriesList").Items.Single()));
                // The lambda returns 0 only because Invoke needs a result.
                program.Invoke(() => { Ui.Click(program.Form.Controls[0], "exitMenuItem"); return 0; });
                Assert.True(program.Ended(10000));
                Assert.Null(program.Error);
                Assert.True(program.Form.IsDisposed);
            }
        }
    }
}
