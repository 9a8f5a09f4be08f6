using System.Drawing;
using System.Windows.Forms;

namespace AlneNex.Windows.Forms.Mobile
{
    /// <summary>
    /// The row a list shows when it has nothing else: its text wrapped to the list's width, over
    /// all columns, as tall as the text needs.
    /// </summary>
    public class MessageView : ItemView
    {
        public MessageView(string message)
            : base(message, ContentAlignmentEx.MiddleCenter, 1f)
        {
        }

        public override bool SpanColumns
        {
            get { return true; }
        }

        protected internal override Size GetPreferredSize(TemplatedPaintEventArgs args, Rectangle workingRect, Orientation orientation)
        {
            base.GetPreferredSize(args, workingRect, orientation);
            // The text keeps half a line from each side, as ItemView draws it, and half a line
            // above and below.
            int height = Tools.MeasureStringHeight(args.Graphics, Text, args.NormalFont, workingRect.Width - args.LineHeight);
            return new Size(workingRect.Width, height + args.LineHeight);
        }

        protected override void DrawTopLayer(TemplatedPaintEventArgs e)
        {
            e.StringFormat.FormatFlags = 0;
            base.DrawTopLayer(e);
        }
    }
}
