/*
 * Exercise the mobile control library on desktop Windows Forms with xUnit. Helpers call protected
 * handlers such as OnMouseDown, OnKeyPress and WndProc through reflection, and they paint controls
 * into bitmaps. Most tests build a TemplatedList of Row items and paint it once so the item
 * rectangles are laid out. They then tap, drag or press keys and check offsets, events, focus,
 * selection or pixels. Drag distances are multiples of Unit, which depends on the screen size.
 * Later groups cover item views and fields, TemplatedButton and its templates, the Tools helpers
 * and AutoSelectTextBox completion.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlneNex.Windows.Forms.Mobile;
using Xunit;
using AutoComplete = AlneNex.Windows.Forms.Mobile.AutoCompleteMode;

namespace GrocerySort.Tests.Library
{
    public class ControlLibraryTests
    {
        /// <summary>
        /// Gives the tests a concrete item that exposes only the ItemView base constructors.
        /// </summary>
        public class Row : ItemView
        {
            public Row() { }
            public Row(float lineCount) : base(lineCount) { }
            public Row(string text, ContentAlignmentEx alignment) : base(text, alignment, 2f) { }
        }

        /// <summary>
        /// One 48th of the smaller screen side, for example 1080 / 48 = 22 on a 1920x1080 screen.
        /// </summary>
        static int Unit
        {
            get { Rectangle b = Screen.PrimaryScreen.Bounds; return Math.Min(b.Width, b.Height) / 48; }
        }

        /// <summary>
        /// Finds the non-public instance method whose single parameter has the exact runtime type
        /// of e, so a MouseEventArgs picks the mouse overload; if nothing matches, GetMethod yields
        /// null and Invoke throws.
        /// </summary>
        static void Call(Control c, string method, EventArgs e)
        {
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(c, new object[] { e });
        }

        /// <summary>
        /// Sends a single left-button click with no wheel delta.
        /// </summary>
        static void Mouse(Control c, string method, int x, int y)
        {
            Call(c, "OnMouse" + method, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        /// <summary>
        /// Down and up at the same point with no move in between, so no drag can start.
        /// </summary>
        static void Tap(Control c, Point p)
        {
            Mouse(c, "Down", p.X, p.Y);
            Mouse(c, "Up", p.X, p.Y);
        }

        /// <summary>
        /// Runs the message straight through Control.WndProc without the queue; reading c.Handle
        /// creates the window if it does not exist yet.
        /// </summary>
        static void Message(Control c, int msg, IntPtr wParam, IntPtr lParam)
        {
            var args = new object[] { System.Windows.Forms.Message.Create(c.Handle, msg, wParam, lParam) };
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, args);
        }

        // As the message loop delivers a key: the form may take it as a dialog key first.
        static void Key(Control c, Keys key)
        {
            // 0x0100 is WM_KEYDOWN; if PreProcessMessage reports the key as consumed, WndProc
            // never sees it.
            var m = System.Windows.Forms.Message.Create(c.Handle, 0x0100, (IntPtr)key, IntPtr.Zero);
            if (!c.PreProcessMessage(ref m))
                Message(c, 0x0100, (IntPtr)key, IntPtr.Zero);
        }

        /// <summary>
        /// Tests use this both to read pixels and to force a paint, because layout and scrolling
        /// animation are checked only after a paint.
        /// </summary>
        static Bitmap Paint(Control c)
        {
            var bmp = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(bmp, new Rectangle(Point.Empty, c.Size));
            return bmp;
        }

        /// <summary>
        /// Paints until Offset stops changing between two paints, so momentum or spring-back comes
        /// to rest; after 200 paints it gives up and the caller sees the last offset.
        /// </summary>
        static void Settle(TemplatedList list)
        {
            for (int i = 0; i < 200; i++)
            {
                Point before = list.Offset;
                Paint(list).Dispose();
                if (list.Offset == before) return;
            }
        }

        static Bitmap Solid(Color color, int width, int height)
        {
            var bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp)) g.Clear(color);
            return bmp;
        }

        static bool Same(Color a, Color b) { return a.ToArgb() == b.ToArgb(); }

        /// <summary>
        /// Blue background and yellow text let pixel tests tell gaps from rows; the one paint sets
        /// every row's rectangle.
        /// </summary>
        static TemplatedList List(int rows, int height = 400, Image template = null)
        {
            var list = new TemplatedList { Size = new Size(200, height), BackColor = Color.Blue, ForeColor = Color.Yellow, Template = template };
            for (int i = 0; i < rows; i++) list.Items.Add(new Row(2f));
            Paint(list).Dispose();
            return list;
        }

        /// <summary>
        /// Largest scroll offset: the last item's bottom minus the visible height, for example 900
        /// - 400 = 500.
        /// </summary>
        static int MaxOffset(TemplatedList list)
        {
            return list.Items.Last().ClientRectangle.Bottom - list.ClientSize.Height;
        }

        /// <summary>
        /// In content coordinates; these equal list coordinates only while the list is not
        /// scrolled.
        /// </summary>
        static Point Middle(ItemView item)
        {
            Rectangle r = item.ClientRectangle;
            return new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
        }

        /// <summary>
        /// At width 203, two columns are 100 pixels wide with a 3-pixel gap (100 + 3 + 100); the
        /// MessageView spans all 203, and the next Row starts again at the left column.
        /// </summary>
        [Fact]
        public void Columns_PlaceItemsSideBySideAndSpanningItemsAcrossAll()
        {
            var list = new TemplatedList { Size = new Size(203, 400), Columns = 2 };
            ItemView a = new Row(), b = new Row(), c = new Row(), note = new MessageView("note"), d = new Row();
            foreach (var item in new[] { a, b, c, note, d }) list.Items.Add(item);
            Paint(list).Dispose();

            int h = a.ClientRectangle.Height;
            Assert.Equal(new Rectangle(0, 0, 100, h), a.ClientRectangle);
            Assert.Equal(new Rectangle(103, 0, 100, h), b.ClientRectangle);
            Assert.Equal(new Rectangle(0, h + 3, 100, h), c.ClientRectangle);
            Assert.Equal(new Point(0, c.ClientRectangle.Bottom + 3), note.ClientRectangle.Location);
            Assert.Equal(203, note.ClientRectangle.Width);
            Assert.Equal(new Point(0, note.ClientRectangle.Bottom + 3), d.ClientRectangle.Location);
            Assert.Equal(100, d.ClientRectangle.Width);
        }

        /// <summary>
        /// Press at 350, then move to 350 - 3U and 350 - 4U, so the offset follows the finger
        /// exactly by 4U; after release, momentum adds at least one more Unit but never passes the
        /// end.
        /// </summary>
        [Fact]
        public void Drag_ScrollsOnWithMomentumAfterRelease()
        {
            var list = List(30);
            int y = 350 - 3 * Unit;
            Mouse(list, "Down", 50, 350);
            Mouse(list, "Move", 50, y);
            Mouse(list, "Move", 50, y - Unit);
            int dragged = list.Offset.Y;
            Mouse(list, "Up", 50, y - Unit);
            Settle(list);

            Assert.Equal(4 * Unit, dragged);
            Assert.InRange(list.Offset.Y, dragged + Unit, MaxOffset(list));
        }

        /// <summary>
        /// Overscrolls by 3U past the top (offset -3U) or past the end (max + 3U), since the offset
        /// tracks 100 - y exactly, then settles back to 0 or max.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Drag_PastAnEnd_SpringsBackToIt(bool pastTop)
        {
            var list = List(20);
            int max = MaxOffset(list);
            int y = pastTop ? 100 + 3 * Unit : 100 - max - 3 * Unit;
            Mouse(list, "Down", 50, 100);
            Mouse(list, "Move", 50, y);
            Mouse(list, "Move", 50, y);
            Assert.Equal(100 - y, list.Offset.Y);
            Mouse(list, "Up", 50, y);
            Settle(list);

            Assert.Equal(pastTop ? 0 : max, list.Offset.Y);
        }

        /// <summary>
        /// With a 20-pixel bar, items are 200 - 20 - ColumnSpacing wide; pressing near the bottom
        /// of the bar jumps to the end on the press itself.
        /// </summary>
        [Fact]
        public void ScrollBar_LeavesRoomBesideItemsAndPressingItsEndScrollsToTheEnd()
        {
            var list = new TemplatedList { Size = new Size(200, 400), ScrollBarWidth = 20 };
            for (int i = 0; i < 30; i++) list.Items.Add(new Row(2f));
            Paint(list).Dispose();
            list.ShowScrollbar = true;
            Paint(list).Dispose();
            Assert.Equal(200 - 20 - list.ColumnSpacing, list.Items[0].ClientRectangle.Width);

            Mouse(list, "Down", 190, 398);
            Assert.Equal(MaxOffset(list), list.Offset.Y);
            Mouse(list, "Up", 190, 398);

            // Without the bar, a press there is an ordinary press on the list.
            list.ShowScrollbar = false;
            // With no bar and no move, this press leaves the offset where the bar put it.
            Mouse(list, "Down", 190, 10);
            Mouse(list, "Up", 190, 10);
            Assert.Equal(MaxOffset(list), list.Offset.Y);
        }

        /// <summary>
        /// A horizontal drag of 3U moves only the pressed row and not the list; release raises
        /// ItemSlide with offset (3U, 0) and puts the row back.
        /// </summary>
        [Fact]
        public void SlidingAnItem_RaisesItemSlideAndPutsItBack()
        {
            var list = List(5);
            ItemView row = list.Items[2];
            Rectangle before = row.ClientRectangle;
            Point p = Middle(row);
            ItemSlideEventArgs slide = null;
            list.ItemSlide += (s, e) => slide = e;

            Mouse(list, "Down", p.X, p.Y);
            Mouse(list, "Move", p.X + 3 * Unit, p.Y);
            Assert.Equal(before.X + 3 * Unit, row.ClientRectangle.X);
            Mouse(list, "Up", p.X + 3 * Unit, p.Y);

            Assert.Same(row, slide.Item);
            Assert.Equal(new Point(3 * Unit, 0), slide.SlidingOffset);
            Assert.Equal(before, row.ClientRectangle);
            Assert.Equal(Point.Empty, list.Offset);
        }

        [Fact]
        public void Tap_FocusesSelectsAndClicksTheItem()
        {
            var list = List(5);
            var clicked = new List<ItemView>();
            list.ItemClick += (s, e) => clicked.Add(e.Item);

            Tap(list, Middle(list.Items[1]));

            Assert.Equal(new[] { list.Items[1] }, clicked);
            Assert.Same(list.Items[1], list.FocusedItem);
            Assert.Equal(new[] { list.Items[1] }, list.SelectedItems);
        }

        /// <summary>
        /// Tapping a ToggleView toggles its Value each time and raises no ItemClick.
        /// </summary>
        [Fact]
        public void TapOnToggleView_FlipsItsValueInsteadOfItemClick()
        {
            var list = List(0);
            var toggle = new ToggleView(Solid(Color.Red, 8, 8), Solid(Color.Green, 8, 8), "milk", false);
            list.Items.Add(toggle);
            Paint(list).Dispose();
            int clicks = 0;
            list.ItemClick += (s, e) => clicks++;

            Tap(list, Middle(toggle));
            Assert.True(toggle.Value);
            Tap(list, Middle(toggle));
            Assert.False(toggle.Value);
            Assert.Equal(0, clicks);
        }

        /// <summary>
        /// The TextBox gives focus somewhere else to go. Left at the first item and Right at the
        /// last are not used by the list, so they reach KeyDown in that order. Right then Left
        /// moves focus back to item 0, where Return clicks it, and the list keeps focus throughout.
        /// </summary>
        [Fact]
        public void Keys_MoveFocusAndReturnClicks()
        {
            var list = List(2);
            var clicked = new List<ItemView>();
            var unhandled = new List<Keys>();
            list.ItemClick += (s, e) => clicked.Add(e.Item);
            list.KeyDown += (s, e) => unhandled.Add(e.KeyCode);
            using (var form = new Form())
            {
                form.Controls.Add(new TextBox());
                form.Controls.Add(list);
                form.Show();
                list.Focus();
                Assert.Same(list.Items[0], list.FocusedItem);

                Key(list, Keys.Left);
                Key(list, Keys.Right);
                Assert.Same(list.Items[1], list.FocusedItem);
                Key(list, Keys.Right);
                Key(list, Keys.Left);
                Key(list, Keys.Return);
                Assert.True(list.Focused);
                Assert.Equal(new[] { Keys.Left, Keys.Right }, unhandled.ToArray());
                Assert.Equal(new[] { list.Items[0] }, clicked);
            }
        }

        /// <summary>
        /// In automatic mode each tap toggles selection, and SelectedItems keeps selection order;
        /// Return toggles the focused item a back on, after b.
        /// </summary>
        [Fact]
        public void AutomaticMultiSelect_TapsAndReturnToggleSelection()
        {
            var list = List(3);
            list.MultiSelect = MultiSelectMode.Automatic;
            ItemView a = list.Items[0], b = list.Items[1];

            Tap(list, Middle(a));
            Tap(list, Middle(b));
            Assert.Equal(new[] { a, b }, list.SelectedItems);
            Tap(list, Middle(a));
            Assert.Equal(new[] { b }, list.SelectedItems);
            Key(list, Keys.Return);
            Assert.Equal(new[] { b, a }, list.SelectedItems);
        }

        /// <summary>
        /// The red template fills every row; 13 pixels below a row's top should be red and 1 pixel
        /// below its bottom blue gap. Only probes inside the 200-pixel bitmap are checked, at
        /// offsets 0 and 45.
        /// </summary>
        [Fact]
        public void Paint_DrawsItemsAtTheirPlaceAlsoWhenScrolled()
        {
            var list = List(20, 200, Solid(Color.Red, 4, 4));
            foreach (int offset in new[] { 0, 45 })
            {
                list.SetOffset(new Point(0, offset), false);
                using (Bitmap bmp = Paint(list))
                {
                    Assert.Equal(offset, list.Offset.Y);
                    foreach (ItemView row in list.Items)
                    {
                        int top = row.ClientRectangle.Top - offset, bottom = row.ClientRectangle.Bottom - offset;
                        if (top + 13 >= 0 && top + 13 < 200) Assert.True(Same(Color.Red, bmp.GetPixel(100, top + 13)), "row at " + top);
                        if (bottom + 1 >= 0 && bottom + 1 < 200) Assert.True(Same(Color.Blue, bmp.GetPixel(100, bottom + 1)), "gap at " + bottom);
                    }
                }
            }
        }

        // --- Item views ---

        [Fact]
        public void ItemView_IsLineCountLinesOfTheFontHigh()
        {
            // A default Row is 1.5 font lines high, truncated, and Row(3f) is three lines; with a
            // 13-pixel font that gives 19 and 39.
            var list = new TemplatedList { Size = new Size(200, 400) };
            ItemView standard = new Row(), triple = new Row(3f);
            list.Items.Add(standard);
            list.Items.Add(triple);
            Paint(list).Dispose();

            int line = list.Font.Height;
            Assert.Equal((int)(line * 1.5f), standard.ClientRectangle.Height);
            Assert.Equal(line * 3, triple.ClientRectangle.Height);
        }

        /// <summary>
        /// Every non-blue pixel of "WWW", scanned with a 2-pixel margin, must fall in the band: the
        /// left half, the middle 60-140, or the right half of the 200-pixel list.
        /// </summary>
        [Theory]
        [InlineData(ContentAlignmentEx.MiddleLeft, 0, 100)]
        [InlineData(ContentAlignmentEx.MiddleCenter, 60, 140)]
        [InlineData(ContentAlignmentEx.MiddleRight, 100, 200)]
        public void ItemView_DrawsItsTextAtItsAlignment(ContentAlignmentEx alignment, int from, int to)
        {
            var list = new TemplatedList { Size = new Size(200, 100), BackColor = Color.Blue, ForeColor = Color.Yellow };
            var row = new Row("WWW", alignment);
            list.Items.Add(row);
            using (Bitmap bmp = Paint(list))
            {
                var xs = new List<int>();
                for (int x = 2; x < 198; x++)
                    for (int y = 2; y < row.ClientRectangle.Bottom - 2; y++)
                        if (!Same(Color.Blue, bmp.GetPixel(x, y))) xs.Add(x);
                Assert.NotEmpty(xs);
                Assert.InRange(xs.Min(), from, to);
                Assert.InRange(xs.Max(), from, to);
            }
        }

        /// <summary>
        /// With padding 2 and 3, width 104 leaves 100 inside, and the height is 3 + 6 + 30 + 4 + 3
        /// = 46. Fields dock in order: top, then left and right at full remaining height 34, then
        /// bottom between them (100 - 10 - 12 = 78 wide at y 36), and fill gets the rest.
        /// </summary>
        [Fact]
        public void FieldItemView_LaysOutDockedFieldsWithinItsPadding()
        {
            Field top = new ImageField(Solid(Color.Red, 8, 6)) { Dock = DockStyle.Top };
            Field left = new ImageField(Solid(Color.Red, 10, 20)) { Dock = DockStyle.Left };
            Field right = new ImageField(Solid(Color.Red, 12, 20)) { Dock = DockStyle.Right };
            Field bottom = new ImageField(Solid(Color.Red, 8, 4)) { Dock = DockStyle.Bottom };
            Field fill = new ImageField(Solid(Color.Red, 5, 30));
            var view = new FieldItemView(top, left, right, bottom, fill) { HorizontalPadding = 2, VerticalPadding = 3 };
            var list = new TemplatedList { Size = new Size(104, 400) };
            list.Items.Add(view);
            Paint(list).Dispose();

            Assert.Equal(new Rectangle(0, 0, 104, 46), view.ClientRectangle);
            Assert.Equal(new Rectangle(0, 0, 100, 6), top.RelativeRectangle);
            Assert.Equal(new Rectangle(0, 6, 10, 34), left.RelativeRectangle);
            Assert.Equal(new Rectangle(88, 6, 12, 34), right.RelativeRectangle);
            Assert.Equal(new Rectangle(10, 36, 78, 4), bottom.RelativeRectangle);
            Assert.Equal(new Rectangle(10, 6, 78, 30), fill.RelativeRectangle);
        }

        /// <summary>
        /// With no padding, the 12-pixel blue field and the outer group's 8-pixel blue field stack
        /// above the inner group, so its red image starts at y 20.
        /// </summary>
        [Fact]
        public void GroupField_DrawsAGroupWithinAGroupAtItsPlace()
        {
            Field inner = new GroupField(DockStyle.Top, new ImageField(Solid(Color.Red, 6, 6)) { Dock = DockStyle.Left });
            var outer = new GroupField(DockStyle.Top, new ImageField(Solid(Color.Blue, 10, 8)) { Dock = DockStyle.Top }, inner);
            var view = new FieldItemView(new ImageField(Solid(Color.Blue, 10, 12)) { Dock = DockStyle.Top }, outer) { HorizontalPadding = 0, VerticalPadding = 0 };
            var list = new TemplatedList { Size = new Size(100, 100), BackColor = Color.White };
            list.Items.Add(view);

            using (Bitmap bmp = Paint(list))
            {
                Assert.True(Same(Color.Red, bmp.GetPixel(2, 22)));
                Assert.False(Same(Color.Red, bmp.GetPixel(2, 10)));
            }
        }

        /// <summary>
        /// Twelve words at width 120 must wrap to at least two lines more than "Empty".
        /// </summary>
        [Fact]
        public void MessageView_GrowsWithItsWrappedText()
        {
            var list = new TemplatedList { Size = new Size(120, 400) };
            ItemView brief = new MessageView("Empty"), wordy = new MessageView(string.Join(" ", Enumerable.Repeat("nothing", 12)));
            list.Items.Add(brief);
            list.Items.Add(wordy);
            Paint(list).Dispose();

            Assert.True(wordy.ClientRectangle.Height >= brief.ClientRectangle.Height + 2 * list.Font.Height);
        }

        // --- TemplatedButton and templates ---

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Button_DrawsTheImageOfItsViewCentred(bool ownView)
        {
            var button = new TemplatedButton { Size = new Size(60, 40), BackColor = Color.White };
            ItemView old = button.View;
            Paint(button).Dispose();
            if (ownView) button.View = new Row();
            button.View.Image = Solid(Color.Red, 10, 10);

            using (Bitmap bmp = Paint(button))
            {
                Assert.Same(button, button.View.Parent);
                Assert.True(Same(Color.Red, bmp.GetPixel(25, 15)) && Same(Color.Red, bmp.GetPixel(34, 24)));
                Assert.False(Same(Color.Red, bmp.GetPixel(24, 20)) || Same(Color.Red, bmp.GetPixel(35, 20)));
            }
            if (ownView) Assert.Null(old.Parent);
        }

        /// <summary>
        /// Fields added after the view was set and painted still appear once Refresh lays the
        /// button out again.
        /// </summary>
        [Fact]
        public void Button_LaysOutFieldsAddedToAViewSetLater()
        {
            var button = new TemplatedButton { Size = new Size(60, 40), BackColor = Color.White };
            var view = new FieldItemView { HorizontalPadding = 0, VerticalPadding = 0 };
            button.View = view;
            Paint(button).Dispose();
            view.Fields.Add(new ImageField(Solid(Color.Red, 10, 10)) { Dock = DockStyle.Left });
            button.Refresh();

            using (Bitmap bmp = Paint(button))
                Assert.True(Same(Color.Red, bmp.GetPixel(5, 5)));
        }

        /// <summary>
        /// Margins of 4 copy the template's red 4x4 corners unscaled into the 100x40 button, while
        /// the green middle stretches over the rest.
        /// </summary>
        [Fact]
        public void Template_KeepsCornersUnstretchedAndStretchesItsMiddle()
        {
            Bitmap template = Solid(Color.Green, 12, 12);
            using (Graphics g = Graphics.FromImage(template))
                foreach (Point p in new[] { new Point(0, 0), new Point(8, 0), new Point(0, 8), new Point(8, 8) })
                    g.FillRectangle(Brushes.Red, new Rectangle(p, new Size(4, 4)));
            var button = new TemplatedButton { Size = new Size(100, 40), Template = template };
            button.TemplateLeftMargin = button.TemplateRightMargin = button.TemplateTopMargin = button.TemplateBottomMargin = 4;

            using (Bitmap bmp = Paint(button))
            {
                foreach (Point p in new[] { new Point(1, 1), new Point(98, 1), new Point(1, 38), new Point(98, 38) })
                    Assert.True(Same(Color.Red, bmp.GetPixel(p.X, p.Y)), "corner " + p);
                foreach (Point p in new[] { new Point(10, 10), new Point(50, 20), new Point(90, 30) })
                    Assert.True(Same(Color.Green, bmp.GetPixel(p.X, p.Y)), "middle " + p);
            }
        }

        /// <summary>
        /// 400x300 into 200x200 with ratio kept scales by 0.5 to 200x150; without the ratio it
        /// fills 200x200. An image that already fits comes back as the same instance, which the
        /// last assert checks for every row.
        /// </summary>
        [Theory]
        [InlineData(400, 300, 200, 200, true, 200, 150)]
        [InlineData(300, 400, 200, 200, true, 150, 200)]
        [InlineData(400, 300, 200, 200, false, 200, 200)]
        [InlineData(100, 50, 200, 200, true, 100, 50)]
        public void ResizeImage_FitsTheImageIntoTheSize(int w, int h, int maxW, int maxH, bool keepRatio, int newW, int newH)
        {
            Image image = new Bitmap(w, h);
            Image resized = Tools.ResizeImage(image, new Size(maxW, maxH), keepRatio);
            Assert.Equal(new Size(newW, newH), resized.Size);
            Assert.Equal(w <= maxW && h <= maxH, ReferenceEquals(image, resized));
        }

        [Fact]
        public void ClipRectangle_CutsToTheOverlap()
        {
            // The overlap of the two squares is their shared 5x5 corner; a rectangle wholly inside
            // the other comes back unchanged.
            Assert.Equal(new Rectangle(5, 5, 5, 5), Tools.ClipRectangle(new Rectangle(0, 0, 10, 10), new Rectangle(5, 5, 10, 10)));
            Assert.Equal(new Rectangle(6, 6, 2, 2), Tools.ClipRectangle(new Rectangle(6, 6, 2, 2), new Rectangle(5, 5, 10, 10)));
        }

        // --- AutoSelectTextBox ---

        static AutoSelectTextBox Box(Form form, AutoComplete mode)
        {
            // Two suggestions start with "a" in different case; CreateControl creates the handles
            // before text is set.
            var box = new AutoSelectTextBox { AutoCompleteMode = mode, AutoCompleteSuggestions = new[] { "Apple", "apricot", "Banana" } };
            form.Controls.Add(box);
            form.CreateControl();
            return box;
        }

        /// <summary>
        /// Raises OnKeyPress as a keystroke would, then inserts at the caret, replacing any
        /// completed part left selected.
        /// </summary>
        static void Type(TextBox box, string text)
        {
            foreach (char c in text)
            {
                Call(box, "OnKeyPress", new KeyPressEventArgs(c));
                box.SelectedText = c.ToString();
            }
        }

        /// <summary>
        /// Matching ignores case: "A" matches 2, "aP" and "apr" 1, and "" 0. The event fires only
        /// on a change, so "apr" and "apri" add nothing.
        /// </summary>
        [Fact]
        public void MatchCount_CountsSuggestionsStartingWithTheText()
        {
            using (var form = new Form())
            {
                AutoSelectTextBox box = Box(form, AutoComplete.Off);
                var counts = new List<int>();
                box.MatchCountChanged += (s, e) => counts.Add(box.MatchCount);

                foreach (string text in new[] { "A", "aP", "apr", "apri", "" })
                    box.Text = text;

                Assert.Equal(new[] { 2, 1, 0 }, counts);
            }
        }

        /// <summary>
        /// SuggestFirstMatch keeps the typed "a" and appends "pple"; SuggestSingleMatch completes
        /// only when one suggestion matches; Off never completes. The added part is always left
        /// selected after the caret.
        /// </summary>
        [Theory]
        [InlineData(AutoComplete.SuggestFirstMatch, "a", "apple")]
        [InlineData(AutoComplete.SuggestSingleMatch, "a", "a")]
        [InlineData(AutoComplete.SuggestSingleMatch, "b", "banana")]
        [InlineData(AutoComplete.Off, "b", "b")]
        public void Typing_CompletesFromTheSuggestionsAndSelectsTheAddedPart(AutoComplete mode, string typed, string text)
        {
            using (var form = new Form())
            {
                AutoSelectTextBox box = Box(form, mode);
                Type(box, typed);
                Assert.Equal(text, box.Text);
                Assert.Equal(typed.Length, box.SelectionStart);
                Assert.Equal(text.Length - typed.Length, box.SelectionLength);
            }
        }

        [Fact]
        public void Click_SelectsTheTextOnlyWhenItGivesFocus()
        {
            using (var form = new Form())
            {
                form.Controls.Add(new TextBox());
                AutoSelectTextBox box = Box(form, AutoComplete.Off);
                box.Text = "milk";
                form.Show();
                foreach (int x in new[] { 3, box.Width - 3 })
                {
                    // WM_LBUTTONDOWN and WM_LBUTTONUP, with y in the high word of lParam and x in
                    // the low word.
                    var at = (IntPtr)((box.Height / 2 << 16) | x);
                    Message(box, 0x0201, (IntPtr)1, at);
                    Message(box, 0x0202, IntPtr.Zero, at);
                    Assert.True(box.Focused);
                    // The first click takes focus from the TextBox and selects all four letters;
                    // the second comes while focused and selects nothing.
                    Assert.Equal(x == 3 ? 4 : 0, box.SelectionLength);
                }
            }
        }

        /// <summary>
        /// Completion follows typed keys only: setting Text or inserting without a key press leaves
        /// "b", though MatchCount still counts Banana.
        /// </summary>
        [Fact]
        public void TextNotTyped_IsNotCompleted()
        {
            using (var form = new Form())
            {
                AutoSelectTextBox box = Box(form, AutoComplete.SuggestFirstMatch);
                box.Text = "b";
                Assert.Equal("b", box.Text);
                box.Text = "";
                box.SelectedText = "b";
                Assert.Equal("b", box.Text);
                Assert.Equal(1, box.MatchCount);
            }
        }
    }
}
