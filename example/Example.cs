// A short example of the two libraries: what the program does not reach.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using AlneNex.SlimData;
using AlneNex.Windows.Forms.Mobile;

/// <summary>
/// Keeps its Text as an XML attribute named "Text": Save writes it, and Load reads it back and
/// reports success with true.
/// </summary>
class Note : UniqueItem
{
   public string Text = "";
   protected override bool Load(XmlNode node) { Text = node.Attributes["Text"].Value; return true; }
   protected override void Save(XmlWriter writer) { writer.WriteAttributeString("Text", Text); }
}

/// <summary>
/// Passes "Pinned" to the base list and overrides SaveReferences to true; Main saves one of these
/// lists and then loads the XML into a fresh instance.
/// </summary>
class NoteReferences : UniqueItemList<Note>
{
   public NoteReferences() : base("Pinned") { }
   public override bool SaveReferences { get { return true; } }
}

class ExampleScreen : UserControl, IScreen
{
   /// <summary>
   /// Two columns, docked to fill whatever space the top-docked controls leave.
   /// </summary>
   TemplatedList m_list = new TemplatedList { Dock = DockStyle.Fill, Columns = 2 };

   public ExampleScreen()
   {
      // Both bitmaps are painted one colour once here and then shared by every row, so the rows
      // hold references to the same two images.
      Image small = new Bitmap(16, 16), large = new Bitmap(32, 32);
      foreach (Image image in new[] { small, large }) using (Graphics g = Graphics.FromImage(image)) g.Clear(Color.SteelBlue);
      // Each of the four rows has a top group and a bottom-docked ClosestImageField given both
      // sizes; the group holds a left image field and a text field that fills the rest.
      for (int i = 1; i <= 4; i++)
         m_list.Items.Add(new FieldItemView(new GroupField(DockStyle.Top, new RatioImageField(2f, small) { Dock = DockStyle.Left },
            new LinesTextField("Item " + i, 1f) { Dock = DockStyle.Fill }), new ClosestImageField(new[] { small, large }) { Dock = DockStyle.Bottom }));
      // The added TextControlField draws the button's own Text, "Press me", centred in the view.
      TemplatedButton button = new TemplatedButton { Dock = DockStyle.Top, Height = 32, Text = "Press me", BackColor = Color.Navy, ForeColor = Color.White };
      ((FieldItemView)button.View).Fields.Add(new TextControlField { Alignment = ContentAlignmentEx.MiddleCenter });
      // Windows Forms docks from the last added control back, so the button takes the top edge,
      // the text box sits under it and the list fills the rest.
      Controls.Add(m_list);
      Controls.Add(new AutoSelectTextBox { Dock = DockStyle.Top, Watermark = "Type here" });
      Controls.Add(button);
   }

   public bool AutoDock { get { return true; } }
   public Control Control { get { return this; } }
   public Control DefaultFocus { get { return m_list; } }
   public MainMenu Menu { get { return null; } }
   public string Title { get { return "Example"; } }
   public bool Hiding(DialogResult result) { return true; }
   public void HidingChild(IScreen child, DialogResult result) { }
   public void Showing(IScreenHost host) { Console.WriteLine("Input method set: " + host.MainForm.SetInputMethod("letter recognizer")); }
}

static class Example
{
   [STAThread]
   static void Main()
   {
      // Pins the second note, saves the pinned list to XML in memory, parses that XML into a fresh
      // list and prints the text it loaded; only then does the screen run.
      UniqueItemList<Note> notes = new UniqueItemList<Note>();
      notes.Add(new Note { Text = "milk" });
      notes.Add(new Note { Text = "bread" });
      NoteReferences pinned = new NoteReferences();
      pinned.Add(notes[1]);
      StringWriter xml = new StringWriter();
      // Disposing the writer flushes it, so the StringWriter holds the whole document before it is
      // read.
      using (XmlWriter writer = XmlWriter.Create(xml)) pinned.Save(writer);
      XmlDocument doc = new XmlDocument();
      doc.LoadXml(xml.ToString());
      NoteReferences loaded = new NoteReferences();
      loaded.Load(doc.DocumentElement);
      Console.WriteLine(xml + "\nPinned after loading: " + loaded[0].Text);

      ApplicationForm form = new ApplicationForm();
      form.ShowScreen(new ExampleScreen());
      Application.Run(form);
   }
}
