/*
 * Provides the scaffolding the program tests use to drive the real Windows Forms screens.
 * ProgramFixture gives each test its own config folder through XDG_CONFIG_HOME, a fresh active
 * database and known settings, and creates the application form only when first used. App sets and
 * prints settings, prints a whole database as comparable text, and imitates a later program start
 * by running code in a new AppDomain. Ui reaches private fields and protected Control handlers
 * through reflection to click menus, press buttons, type, tap and slide list items, and open
 * context menus. MessageBoxAnswer answers message boxes on a timer, and RunningProgram runs
 * Program.Main on its own thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using AlneNex.GrocerySort.Mobile;
using AlneNex.Windows.Forms.Mobile;

namespace GrocerySort.Tests
{
    /// <summary>
    /// Each test gets its own application-data folder, an empty database and default settings; the
    /// ApplicationForm is made and shown on first use.
    /// </summary>
    public abstract class ProgramFixture : IDisposable
    {
        /// <summary>
        /// xUnit makes a new fixture instance for each test, so each test gets its own folder.
        /// </summary>
        protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "GrocerySortTests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The old value is put back in Dispose.
        /// </summary>
        readonly string m_oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        ApplicationForm m_form;
        /// <summary>
        /// Closes any message box the test did not expect, after up to two seconds, and counts it.
        /// Dispose then fails the test if it counted any. Tests that expect a box create their own
        /// answerer, which has a much shorter interval.
        /// </summary>
        readonly MessageBoxAnswer m_unexpected = new MessageBoxAnswer(DialogResult.None, 2000);

        protected ProgramFixture()
        {
            Directory.CreateDirectory(DataDir);
            // The program's default files are looked up under this folder; ProgramTests writes
            // Settings.xml to DataDir/GrocerySort.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", DataDir);
            Database.ActiveDatabase = new Database();
            // These are the settings defaults, printed as "False,False,True".
            App.Set(hideCompleted: false, hideVirtual: false, updateOrder: true);
        }

        /// <summary>
        /// The form is made on first use, so a test that starts the whole program with
        /// RunningProgram does not also get a second form here.
        /// </summary>
        protected ApplicationForm Form
        {
            get
            {
                if (m_form == null)
                {
                    m_form = new ApplicationForm();
                    m_form.Show();
                }
                return m_form;
            }
        }

        /// <summary>
        /// Cleans up first: it stops the watcher, disposes the form, restores the variable and
        /// deletes the folder. The unexpected-box assertion comes last, so a failure there still
        /// leaves everything cleaned up.
        /// </summary>
        public void Dispose()
        {
            m_unexpected.Dispose();
            if (m_form != null)
                m_form.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_oldConfig);
            Directory.Delete(DataDir, true);
            Assert.Equal(0, m_unexpected.Asked);
        }

        /// <summary>
        /// The screen shown last is expected at index 0 of Form.Controls. The cast throws if a
        /// different screen is on top.
        /// </summary>
        protected T Top<T>() where T : Control
        {
            return (T)Form.Controls[0];
        }

        /// <summary>The root screen, then the list opened on it as a tap does.</summary>
        protected GroceryScreen Open(Grocery grocery)
        {
            // The list is added only once, so calling Open again on the same list makes no
            // duplicate.
            if (!Database.ActiveDatabase.Groceries.Contains(grocery))
                Database.ActiveDatabase.Groceries.Add(grocery);
            // The root screen is shown only on an empty form, so leaving the list screen returns
            // to it.
            if (Form.Controls.Count == 0)
                Form.ShowScreen(new GroceriesScreen());
            Form.ShowScreen(new GroceryScreen(grocery, false));
            return Top<GroceryScreen>();
        }
    }

    static class App
    {
        public static void Set(bool hideCompleted, bool hideVirtual, bool updateOrder)
        {
            // Writes to the static Program.Settings, which every screen in the process reads.
            Program.Settings.HideCompletedGroceries = hideCompleted;
            Program.Settings.HideVirtualGroceries = hideVirtual;
            Program.Settings.UpdateGroceryListOrder = updateOrder;
        }

        public static string DescribeSettings(Settings settings)
        {
            return settings.HideCompletedGroceries + "," + settings.HideVirtualGroceries + "," + settings.UpdateGroceryListOrder;
        }

        /// <summary>Everything a database holds, references written as indexes.</summary>
        public static string Describe(Database db)
        {
            // Stock items print as index plus name, for example "0Milk". This lets two separately
            // loaded databases be compared by text rather than by object identity.
            Func<StockItem, string> stock = s => db.StockItems.IndexOf(s) + s.Name;
            // Sections are joined by "|": category names, then stock items as name:category index
            // or "-", then places with "(v)" for virtual and their priorities in brackets, then
            // lists. Each list shows title@place, an optional completion time, its creation time
            // and its items as stock/notes/quantity plus an optional bought time. Times are shown
            // as ticks, converted to UTC where the code calls ToUniversalTime.
            return string.Join(";", db.Categories.Select(c => c.Name)) + "|" +
                string.Join(";", db.StockItems.Select(s => s.Name + ":" + (s.Category == null ? "-" : db.Categories.IndexOf(s.Category).ToString()))) + "|" +
                string.Join(";", db.Places.Select(p => p.Name + (p.Virtual ? "(v)" : "") + "[" +
                    string.Join(",", p.Priorities.Select(r => stock(r.GreaterItem) + ">" + stock(r.LesserItem) + "x" + r.Weight)) + "]")) + "|" +
                string.Join(";", db.Groceries.Select(g => g.Title + "@" + (g.Place == null ? "-" : db.Places.IndexOf(g.Place) + g.Place.Name) +
                    (g.Completed ? " done " + g.CompletionDate.ToUniversalTime().Ticks : "") + " " + g.CreationDate.ToUniversalTime().Ticks + ":" +
                    string.Join(",", g.Items.Select(i => stock(i.StockItem) + "/" + i.Notes + "/" + i.Quantity + (i.Bought ? "@" + i.BoughtTime.Ticks : "")))));
        }

        /// <summary>
        /// Runs an action in a new AppDomain, where the guid registry is empty as at the next
        /// start; it reads Arg and hands back a string with Return.
        /// </summary>
        public static string NextStart(string arg, CrossAppDomainDelegate action)
        {
            // The new domain loads assemblies from the test assembly's folder.
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(typeof(App).Assembly.Location) };
            AppDomain domain = AppDomain.CreateDomain("next start", null, setup);
            try
            {
                // The argument is passed through the domain's data slot, where Arg reads it inside
                // the new domain. The result comes back the same way through Return.
                domain.SetData("arg", arg);
                domain.DoCallBack(action);
                return (string)domain.GetData("result");
            }
            finally
            {
                // The domain is unloaded in finally, even when the action throws.
                AppDomain.Unload(domain);
            }
        }

        public static string Arg
        {
            get { return (string)AppDomain.CurrentDomain.GetData("arg"); }
        }

        public static void Return(string result)
        {
            AppDomain.CurrentDomain.SetData("result", result);
        }
    }

    static class Ui
    {
        /// <summary>
        /// Also finds private and protected instance members.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Looks for a field first, then a property. If neither exists, GetProperty returns null
        /// and the call throws.
        /// </summary>
        public static T Get<T>(object owner, string member)
        {
            FieldInfo field = owner.GetType().GetField(member, Any);
            return (T)(field != null ? field.GetValue(owner) : owner.GetType().GetProperty(member, Any).GetValue(owner, null));
        }

        public static void Click(object screen, string menuItem)
        {
            Get<MenuItem>(screen, menuItem).PerformClick();
        }

        public static void Press(object screen, string button)
        {
            // OnClick is protected on Control, so it is invoked by reflection to run the Click
            // handlers.
            Raise(Get<Control>(screen, button), "OnClick", EventArgs.Empty);
        }

        /// <summary>Key presses as the text box gets them: each character replaces the selection.</summary>
        public static void Type(TextBox box, string text)
        {
            foreach (char c in text)
            {
                KeyPressEventArgs e = new KeyPressEventArgs(c);
                Raise(box, "OnKeyPress", e);
                if (!e.Handled)
                    box.SelectedText = c.ToString();
            }
        }

        public static IEnumerable<T> Views<T>(TemplatedList list, string model)
        {
            // ToList takes a snapshot, so later changes to the list do not change the result.
            return list.Items.Select(v => Get<T>(v, model)).ToList();
        }

        public static ItemView ViewOf(TemplatedList list, string model, object value)
        {
            // Compares by reference. Single throws unless exactly one view holds the value.
            return list.Items.Single(v => Get<object>(v, model) == value);
        }

        public static void Tap(TemplatedList list, ItemView item)
        {
            // A down and up at the same point, with no move between them.
            Point p = PointOf(list, item);
            Mouse(list, "OnMouseDown", p);
            Mouse(list, "OnMouseUp", p);
        }

        /// <summary>Slides the item left (-1) or right (1), past the list's threshold of a 24th of the screen.</summary>
        public static void Slide(TemplatedList list, ItemView item, int direction)
        {
            Point p = PointOf(list, item);
            Mouse(list, "OnMouseDown", p);
            Size screen = Screen.PrimaryScreen.Bounds.Size;
            // Moves past the threshold by 10 more pixels. For a 480 by 640 screen that is 480 / 24
            // + 10 = 30 pixels.
            p.X += direction * (Math.Min(screen.Width, screen.Height) / 24 + 10);
            Mouse(list, "OnMouseMove", p);
            Mouse(list, "OnMouseUp", p);
        }

        static Point PointOf(TemplatedList list, ItemView item)
        {
            // The centre of the item is converted from list content to view coordinates by
            // subtracting the scroll Offset. The point is checked with GetItemAt, so an item
            // scrolled out of view throws instead of hitting another item.
            list.Refresh();
            Rectangle r = item.ClientRectangle;
            Point p = new Point(r.Left + r.Width / 2 - list.Offset.X, r.Top + r.Height / 2 - list.Offset.Y);
            if (list.GetItemAt(p) != item)
                throw new InvalidOperationException("The item is not laid out on the list.");
            return p;
        }

        static void Mouse(Control control, string method, Point p)
        {
            Raise(control, method, new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
        }

        static void Raise(Control control, string method, EventArgs e)
        {
            // Looks up the protected handler on Control; Invoke still runs any override in the
            // control's own class.
            typeof(Control).GetMethod(method, Any).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Shows the menu on the control as a right tap does and runs the action inside its
        /// modal loop, then closes it.
        /// </summary>
        public static void Popup(ContextMenu menu, Control control, Action whileOpen)
        {
            // The action is queued first because menu.Show blocks in the menu's modal loop. The
            // queued action runs inside that loop, and the non-public Hide closes the menu so Show
            // can return.
            control.BeginInvoke((MethodInvoker)delegate
            {
                try { whileOpen(); }
                finally { typeof(ContextMenu).GetMethod("Hide", Any).Invoke(menu, null); }
            });
            menu.Show(control, new Point(2, 2));
        }
    }

    /// <summary>
    /// Answers every message box shown while it lives by clicking the button of the given result,
    /// or closes it for None.
    /// </summary>
    sealed class MessageBoxAnswer : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread's message loop, which keeps running while a
        /// message box's modal loop is open.
        /// </summary>
        readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// The number of message boxes seen while this answerer lived.
        /// </summary>
        public int Asked;

        public MessageBoxAnswer(DialogResult answer, int interval = 50)
        {
            m_timer.Interval = interval;
            m_timer.Tick += delegate
            {
                // Boxes are recognised by a form type name ending in "MessageBoxForm". At most one
                // box is handled per tick.
                foreach (Form form in Application.OpenForms)
                {
                    if (form.GetType().FullName.EndsWith("MessageBoxForm"))
                    {
                        Asked++;
                        if (answer == DialogResult.None)
                            form.Close();
                        else
                            form.Controls.OfType<Button>().Single(b => b.Text == answer.ToString()).PerformClick();
                        return;
                    }
                }
            };
            m_timer.Start();
        }

        public void Dispose()
        {
            m_timer.Dispose();
        }
    }

    /// <summary>Program.Main on its own thread, as the program starts.</summary>
    sealed class RunningProgram : IDisposable
    {
        readonly Thread m_thread;
        public readonly ApplicationForm Form;
        public Exception Error;

        public RunningProgram()
        {
            // Main is non-public and static, so it is found by reflection. Its exception is kept
            // in Error rather than lost on the thread.
            m_thread = new Thread(() =>
            {
                try { typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null); }
                catch (Exception e) { Error = e; }
            });
            m_thread.Start();
            // Polls for up to 200 × 50 ms = 10 s, stopping early once the form appears or the
            // thread ends.
            for (int i = 0; i < 200 && Form == null && m_thread.IsAlive; i++)
            {
                Thread.Sleep(50);
                Form = Application.OpenForms.OfType<ApplicationForm>().FirstOrDefault();
            }
            // If Main failed, its exception is attached as the inner exception.
            if (Form == null)
                throw new InvalidOperationException("The program showed no form.", Error);
        }

        public T Invoke<T>(Func<T> function)
        {
            // The form belongs to the program's thread, so calls into it run there through Invoke.
            return (T)Form.Invoke(function);
        }

        public bool Ended(int milliseconds)
        {
            // True if Main returned within the time given.
            return m_thread.Join(milliseconds);
        }

        public void Dispose()
        {
            if (m_thread.IsAlive)
            {
                // ExitThread runs on the program's thread and ends its message loop; the join then
                // waits up to 10 s for Main to return.
                Form.BeginInvoke((MethodInvoker)Application.ExitThread);
                m_thread.Join(10000);
            }
        }
    }
}
