using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNex.Windows.Forms.Mobile {
    /// <summary>
    /// A docked element that is laid out and drawn within a FieldItemView.
    /// </summary>
    public abstract class Field {
        #region Fields
        /// <summary>
        /// Gap added after the field in the docking direction; it is not applied to Fill fields.
        /// </summary>
        private int m_margin;
        private int m_minimumHeight;
        private int m_minimumWidth;
        private Rectangle m_relativeRectangle;
        private Color m_backColor = Color.Empty;
        /// <summary>
        /// Fields fill their container unless docked otherwise.
        /// </summary>
        private DockStyle m_dock = DockStyle.Fill;
        private Color m_foreColor = Color.Empty;
        /// <summary>
        /// Max values default to int.MaxValue so size is unconstrained until set; equal min and max
        /// mean a fixed size.
        /// </summary>
        private int m_maximumHeight = int.MaxValue;
        private int m_maximumWidth = int.MaxValue;
        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="Field"/> class.
        /// </summary>
        public Field() {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Field"/> class.
        /// </summary>
        public Field(DockStyle dock) {
            Dock = dock;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Field"/> class.
        /// </summary>
        public Field(Color backColor, Color foreColor) {
            BackColor = backColor;
            ForeColor = foreColor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Field"/> class.
        /// </summary>
        public Field(DockStyle dock, Color backColor, Color foreColor)
            : this(dock) {
            BackColor = backColor;
            ForeColor = foreColor;
        }

        #region Properties
        /// <summary>
        /// Gets or sets the back color.
        /// </summary>
        /// <value>The back color.</value>
        public Color BackColor {
            get { return m_backColor; }
            set { m_backColor = value; }
        }

        /// <summary>
        /// Gets or sets how the field is docked within its container.
        /// </summary>
        /// <value>The dock style.</value>
        public DockStyle Dock {
            get { return m_dock; }
            set { m_dock = value; }
        }

        /// <summary>
        /// Gets or sets the fore color.
        /// </summary>
        /// <value>The fore color.</value>
        public Color ForeColor {
            get { return m_foreColor; }
            set { m_foreColor = value; }
        }

        /// <summary>
        /// Gets or sets the margin.
        /// </summary>
        /// <value>The margin.</value>
        public int Margin {
            get { return m_margin; }
            set { m_margin = value; }
        }

        /// <summary>
        /// Gets or sets the maximum height.
        /// </summary>
        /// <value>The maximum height.</value>
        public int MaximumHeight {
            get { return m_maximumHeight; }
            set { m_maximumHeight = value; }
        }

        /// <summary>
        /// Gets or sets the maximum width.
        /// </summary>
        /// <value>The maximum width.</value>
        public int MaximumWidth {
            get { return m_maximumWidth; }
            set { m_maximumWidth = value; }
        }

        /// <summary>
        /// Gets or sets the minimum height.
        /// </summary>
        /// <value>The minimum height.</value>
        public int MinimumHeight {
            get { return m_minimumHeight; }
            set { m_minimumHeight = value; }
        }

        /// <summary>
        /// Gets or sets the minimum width.
        /// </summary>
        /// <value>The minimum width.</value>
        public int MinimumWidth {
            get { return m_minimumWidth; }
            set { m_minimumWidth = value; }
        }

        /// <summary>
        /// Gets the relative rectangle for the last Layout.
        /// </summary>
        /// <value>The relative rectangle.</value>
        public Rectangle RelativeRectangle {
            get { return m_relativeRectangle; }
            set { m_relativeRectangle = value; }
        }

        #endregion Properties

        private int ConstrainWidth(int width) {
            // Minimum wins over maximum: with min 50 and max 30, any width becomes 50.
            return Math.Max(MinimumWidth, Math.Min(MaximumWidth, width));
        }

        private int ConstrainHeight(int height) {
            return Math.Max(MinimumHeight, Math.Min(MaximumHeight, height));
        }

        /// <summary>
        /// Places this field within the working rectangle and returns the space left for the following fields.
        /// </summary>
        internal Rectangle Layout(TemplatedPaintEventArgs args, FieldItemView view, Orientation orientation, Rectangle workingRect) {
            // A dimension is fixed only when min equals max; 0 means "not yet known, ask the
            // field", so a fixed size of 0 is treated as unknown.
            int width = MinimumWidth == MaximumWidth ? MinimumWidth : 0;
            int height = MinimumHeight == MaximumHeight ? MinimumHeight : 0;
            int preferredWidth = width;
            int preferredHeight = height;

            if (orientation == Orientation.Horizontal) {
                // Compute the size
                switch (Dock) {
                    case DockStyle.Left:
                    case DockStyle.Right:
                    case DockStyle.Fill:
                        // In a horizontal pass, side-docked and fill fields take the full row
                        // height and only their width is measured.
                        height = preferredHeight = workingRect.Height;
                        if (width == 0)
                            width = ConstrainWidth(GetPreferredWidth(args, view, ref preferredHeight));
                        break;
                    case DockStyle.Top:
                    case DockStyle.Bottom:
                        if (height == 0) {
                            height = ConstrainHeight(GetPreferredHeight(args, view, ref preferredWidth));
                            // The field reports its width through preferredWidth, so measuring
                            // height first also yields a width for top/bottom fields.
                            if (width == 0)
                                width = ConstrainWidth(preferredWidth);
                        } else if (width == 0) {
                            width = ConstrainWidth(GetPreferredWidth(args, view, ref preferredHeight));
                        }
                        break;
                }

                // Position the field and shrink the working rectangle
                switch (Dock) {
                    case DockStyle.Left:
                        RelativeRectangle = new Rectangle(workingRect.Left, workingRect.Top, width, height);
                        // Left fields consume width plus margin from the left edge; e.g. width 80,
                        // field 20, margin 2 leaves X+22 and width 58.
                        workingRect.X += width + Margin;
                        workingRect.Width = Math.Max(0, workingRect.Width - width - Margin);
                        break;
                    case DockStyle.Right:
                        // Right fields sit against the right edge but never start left of the
                        // working area when it is narrower than the field.
                        RelativeRectangle = new Rectangle(Math.Max(workingRect.Left, workingRect.Right - width), workingRect.Top, width, height);
                        workingRect.Width = Math.Max(0, workingRect.Width - width - Margin);
                        break;
                    case DockStyle.Top:
                        RelativeRectangle = new Rectangle(workingRect.Left, workingRect.Top, width, height);
                        workingRect.Y += height + Margin;
                        // Height is not clamped here, so it can go negative in a horizontal pass
                        // when the working height starts at 0.
                        workingRect.Height -= height + Margin;
                        // Top, bottom and fill fields widen the working area to their own width,
                        // which is how the horizontal pass grows to fit content.
                        workingRect.Width = Math.Max(workingRect.Width, width);
                        break;
                    case DockStyle.Bottom:
                        RelativeRectangle = new Rectangle(workingRect.Left, workingRect.Bottom - height, width, height);
                        workingRect.Height -= height + Margin;
                        workingRect.Width = Math.Max(workingRect.Width, width);
                        break;
                    case DockStyle.Fill:
                        RelativeRectangle = new Rectangle(workingRect.Left, workingRect.Top, width, height);
                        // Fill takes no space from the working area; AdjustLayout later gives it
                        // whatever is left.
                        workingRect.Width = Math.Max(workingRect.Width, width);
                        break;
                }
            } else {
                // Compute the size
                switch (Dock) {
                    case DockStyle.Left:
                    case DockStyle.Right:
                        // In a vertical pass side fields measure width first and take the height
                        // reported through preferredHeight, unless a fixed height was given.
                        if (width == 0) {
                            width = ConstrainWidth(GetPreferredWidth(args, view, ref preferredHeight));
                            if (height == 0)
                                height = ConstrainHeight(preferredHeight);
                        } else if (height == 0) {
                            height = ConstrainHeight(GetPreferredHeight(args, view, ref preferredWidth));
                        }
                        break;
                    case DockStyle.Top:
                    case DockStyle.Bottom:
                    case DockStyle.Fill:
                        // In a vertical pass top, bottom and fill fields take the full column
                        // width and only their height is measured.
                        width = preferredWidth = workingRect.Width;
                        if (height == 0)
                            height = ConstrainHeight(GetPreferredHeight(args, view, ref preferredWidth));
                        break;
                }

                // Position the field and shrink the working rectangle
                switch (Dock) {
                    case DockStyle.Left:
                        RelativeRectangle = new Rectangle(workingRect.Left, workingRect.Top, width, height);
                        workingRect.X += width + Margin;
                        // Width is not clamped in this branch, unlike the horizontal Left case.
                        workingRect.Width -= width + Margin;
                        workingRect.Height = Math.Max(workingRect.Height, height);
                        break;
                    case DockStyle.Right:
                        RelativeRectangle = new Rectangle(workingRect.Right - width, workingRect.Top, width, height);
                        workingRect.Width -= width + Margin;
                        workingRect.Height = Math.Max(workingRect.Height, height);
                        break;
                    case DockStyle.Top:
                        RelativeRectangle = new Rectangle(workingRect.Left, workingRect.Top, width, height);
                        workingRect.Y += height + Margin;
                        // Vertical top fields consume height plus margin, clamped at 0; e.g.
                        // height 40, field 12, margin 4 leaves Y+16 and height 24.
                        workingRect.Height = Math.Max(0, workingRect.Height - height - Margin);
                        break;
                    case DockStyle.Bottom:
                        RelativeRectangle = new Rectangle(workingRect.Left, Math.Max(workingRect.Top, workingRect.Bottom - height), width, height);
                        workingRect.Height = Math.Max(0, workingRect.Height - height - Margin);
                        break;
                    case DockStyle.Fill:
                        RelativeRectangle = new Rectangle(workingRect.Left, workingRect.Top, width, height);
                        // Fill and side fields may grow the working height, so a column sized with
                        // height 0 expands to the tallest such field.
                        workingRect.Height = Math.Max(workingRect.Height, height);
                        break;
                }
            }

            return workingRect;
        }

        /// <summary>
        /// Adjusts the field's rectangle once all fields were laid out and returns the combined area.
        /// </summary>
        internal Rectangle AdjustLayout(Rectangle workingRect, Rectangle fullRect, Orientation orientation) {
            // The rectangle from Layout is the starting point; each dock style below replaces it
            // with its final position.
            Rectangle rect = RelativeRectangle;

            if (orientation == Orientation.Horizontal) {
                switch (Dock) {
                    case DockStyle.Right:
                        // Right fields in a horizontal pass are moved to the right edge of the
                        // area combined so far, since the total width was unknown during Layout.
                        RelativeRectangle = new Rectangle(fullRect.Right, rect.Top, rect.Width, rect.Height);
                        break;
                    case DockStyle.Top:
                    case DockStyle.Bottom:
                        // Top and bottom fields are stretched to the final combined width.
                        RelativeRectangle = new Rectangle(rect.Left, rect.Top, Math.Max(rect.Width, fullRect.Width), rect.Height);
                        break;
                    case DockStyle.Fill:
                        // Fill fields receive the working area left after all other fields were
                        // placed.
                        RelativeRectangle = workingRect;
                        break;
                    case DockStyle.None:
                        // Undocked fields cover the whole area combined so far.
                        RelativeRectangle = fullRect;
                        break;
                }
            } else {
                switch (Dock) {
                    case DockStyle.Left:
                    case DockStyle.Right:
                        RelativeRectangle = new Rectangle(rect.Left, rect.Top, rect.Width, Math.Max(rect.Height, fullRect.Height));
                        break;
                    case DockStyle.Bottom:
                        // Bottom fields in a vertical pass are moved below the area combined so
                        // far, since the total height was unknown during Layout.
                        RelativeRectangle = new Rectangle(rect.Left, fullRect.Bottom, rect.Width, rect.Height);
                        break;
                    case DockStyle.Fill:
                        RelativeRectangle = workingRect;
                        break;
                    case DockStyle.None:
                        RelativeRectangle = fullRect;
                        break;
                }
            }

            // An empty accumulated area is not unioned in, so a zero-size working rectangle does
            // not drag the result to the origin.
            if (fullRect.IsEmpty)
                return RelativeRectangle;
            return Rectangle.Union(RelativeRectangle, fullRect);
        }

        protected internal abstract void Draw(TemplatedPaintEventArgs args, Rectangle clientRect, FieldItemView view);

        /// <summary>
        /// Gets the height of the preferred.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <returns></returns>
        protected abstract int GetPreferredHeight(TemplatedPaintEventArgs args, FieldItemView view, ref int width);

        /// <summary>
        /// Gets the width of the preferred.
        /// </summary>
        /// <param name="height">The height.</param>
        /// <returns></returns>
        protected abstract int GetPreferredWidth(TemplatedPaintEventArgs args, FieldItemView view, ref int height);
    }

    /// <summary>
    /// A field that groups other fields, laying them out automatically.
    /// </summary>
    public class GroupField : Field {
        /// <summary>
        /// Fields are laid out in list order and adjusted in reverse order, so earlier fields claim
        /// space first.
        /// </summary>
        private List<Field> m_fields = new List<Field>();

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupField"/> class.
        /// </summary>
        public GroupField(params Field[] fields) {
            // A null params array is tolerated and leaves the group empty.
            if (fields != null)
                m_fields.AddRange(fields);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupField"/> class.
        /// </summary>
        public GroupField(DockStyle dock, params Field[] fields) : base(dock) {
            if (fields != null)
                m_fields.AddRange(fields);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupField"/> class.
        /// </summary>
        public GroupField(DockStyle dock, Color backColor, params Field[] fields)
            : this(dock, fields) {
            BackColor = backColor;
        }

        /// <summary>
        /// Gets the fields.
        /// </summary>
        /// <value>The fields.</value>
        public IList<Field> Fields {
            get { return m_fields; }
        }

        protected internal override void Draw(TemplatedPaintEventArgs args, Rectangle clientRect, FieldItemView view) {
            // Empty or Transparent back colors skip the fill so the content underneath shows
            // through.
            if (BackColor != Color.Empty && BackColor != Color.Transparent)
                args.Graphics.FillRectangle(args.Resources.GetSolidBrush(BackColor), clientRect);
            foreach (Field field in m_fields) {
                Rectangle fieldRect = field.RelativeRectangle;
                // Child rectangles are relative to this group, so the group's drawn position, which
                // already holds the view's origin and padding and any outer group's, is added.
                fieldRect.Offset(clientRect.X, clientRect.Y);
                field.Draw(args, fieldRect, view);
            }
        }

        protected override int GetPreferredHeight(TemplatedPaintEventArgs args, FieldItemView view, ref int width) {
            // Without a known width the group cannot be measured, so it reports 0 and the caller
            // falls back to constraints.
            if (width == 0)
                return 0;
            // Starts with zero height so the vertical layout grows the area to fit the children;
            // the final width is reported back through the ref.
            Rectangle result = LayoutFields(args, view, new Rectangle(0, 0, width, 0), Orientation.Vertical);
            width = result.Width;
            return result.Height;
        }

        protected override int GetPreferredWidth(TemplatedPaintEventArgs args, FieldItemView view, ref int height) {
            if (height == 0)
                return 0;
            // Starts with zero width so the horizontal layout grows the area to fit the children;
            // the final height is reported back through the ref.
            Rectangle result = LayoutFields(args, view, new Rectangle(0, 0, 0, height), Orientation.Horizontal);
            height = result.Height;
            return result.Width;
        }

        private Rectangle LayoutFields(TemplatedPaintEventArgs args, FieldItemView view, Rectangle workingRect, Orientation orientation) {
            foreach (Field field in m_fields)
                workingRect = field.Layout(args, view, orientation, workingRect);

            Rectangle fullRect = workingRect;
            // Adjustment walks backwards so each field is placed against the area combined from
            // the fields after it.
            for (int i = m_fields.Count - 1; i >= 0; i--) {
                fullRect = m_fields[i].AdjustLayout(workingRect, fullRect, orientation);
            }

            return fullRect;
        }
    }

    /// <summary>
    /// A field that displays a single image.
    /// </summary>
    public class ImageField : Field {
        private ContentAlignmentEx m_alignment;
        private Image m_image;
        /// <summary>
        /// When true the field reports no preferred size, so the layout alone decides its
        /// rectangle.
        /// </summary>
        private bool m_resizeToLayout;
        private SizeMode m_sizeMode;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageField"/> class.
        /// </summary>
        public ImageField(Image image) {
            Image = image;
        }

        /// <summary>
        /// Gets or sets where the image is aligned within the rectangle, when the image is smaller than the client rectangle.
        /// </summary>
        /// <value>The alignment.</value>
        public ContentAlignmentEx Alignment {
            get { return m_alignment; }
            set { m_alignment = value; }
        }

        /// <summary>
        /// Gets or sets the image to be rendered by this control.
        /// </summary>
        /// <value>The image.</value>
        public virtual Image Image {
            get { return m_image; }
            set { m_image = value; }
        }

        /// <summary>
        /// Gets or sets whether this field ignores the image's size and takes the size given by the layout.
        /// </summary>
        /// <value><b>true</b> if the layout decides the size; otherwise, <b>false</b>.</value>
        public bool ResizeToLayout {
            get { return m_resizeToLayout; }
            set { m_resizeToLayout = value; }
        }

        /// <summary>
        /// Gets or sets a value controlling the size type of the image.
        /// </summary>
        /// <value>The size mode.</value>
        public SizeMode SizeMode {
            get { return m_sizeMode; }
            set { m_sizeMode = value; }
        }

        protected internal override void Draw(TemplatedPaintEventArgs args, Rectangle clientRect, FieldItemView view) {
            if (BackColor != Color.Empty && BackColor != Color.Transparent)
                args.Graphics.FillRectangle(args.Resources.GetSolidBrush(BackColor), clientRect);
            Image image = Image;
            // Draw the control image using the specified alignment
            if (image != null)
                DrawImage(args, image, clientRect);
        }

        protected virtual void DrawImage(TemplatedPaintEventArgs args, Image image, Rectangle clientRect) {
            // Source rectangle starts as the whole image and is cropped below when the image is
            // larger than the destination.
            Rectangle imageRect = new Rectangle(0, 0, image.Width, image.Height);
            switch (SizeMode) {
                case SizeMode.Normal:

                    #region Normal processing

                    // Establish the size of the rectangle in which the image will display, based on alignment
                    // and the image's size compared to the window client rect.
                    if (imageRect.Width < clientRect.Width) {
                        // Alignment is tested as flags, so center checks take precedence over
                        // right when both bits are set.
                        if ((Alignment & (ContentAlignmentEx.TopCenter | ContentAlignmentEx.MiddleCenter | ContentAlignmentEx.BottomCenter)) != 0) {
                            // Move the image over so it's centered
                            clientRect.X += (clientRect.Width - imageRect.Width) / 2;
                        } else if ((Alignment & (ContentAlignmentEx.TopRight | ContentAlignmentEx.MiddleRight | ContentAlignmentEx.BottomRight)) != 0) {
                            // Move the image over so it's right justified
                            clientRect.X += clientRect.Width - imageRect.Width;
                        }
                        // Shrink the client rectangle so it's as small as the image's bounds on the x axis
                        clientRect.Width = imageRect.Width;
                    } else if (imageRect.Width > clientRect.Width) {
                        // A larger image is cropped rather than scaled; e.g. image 100 into 60
                        // centered starts the source at X 20.
                        if ((Alignment & (ContentAlignmentEx.TopCenter | ContentAlignmentEx.MiddleCenter | ContentAlignmentEx.BottomCenter)) != 0) {
                            // Move the source rect around so it's centered
                            imageRect.X += (imageRect.Width - clientRect.Width) / 2;
                        } else if ((Alignment & (ContentAlignmentEx.TopRight | ContentAlignmentEx.MiddleRight | ContentAlignmentEx.BottomRight)) != 0) {
                            // Move the source rect around so it's right justified
                            imageRect.X += imageRect.Width - clientRect.Width;
                        }
                        // Shrink the source rect so it's as small as the destination rectangle
                        imageRect.Width = clientRect.Width;
                    }

                    // Same thing for the Y axis
                    if (imageRect.Height < clientRect.Height) {
                        if ((Alignment & (ContentAlignmentEx.MiddleLeft | ContentAlignmentEx.MiddleCenter | ContentAlignmentEx.MiddleRight)) != 0) {
                            // Move the image down so it's centered
                            clientRect.Y += (clientRect.Height - imageRect.Height) / 2;
                        } else if ((Alignment & (ContentAlignmentEx.BottomLeft | ContentAlignmentEx.BottomCenter | ContentAlignmentEx.BottomRight)) != 0) {
                            // Move the image down so it's bottom justified
                            clientRect.Y += clientRect.Height - imageRect.Height;
                        }
                        // Shrink the client rectangle so it's as small as the image's bounds on the y axis
                        clientRect.Height = imageRect.Height;
                    } else if (image.Height > clientRect.Height) {
                        if ((Alignment & (ContentAlignmentEx.MiddleLeft | ContentAlignmentEx.MiddleCenter | ContentAlignmentEx.MiddleRight)) != 0) {
                            // Move the source rect around so it's centered
                            imageRect.Y += (imageRect.Height - clientRect.Height) / 2;
                        } else if ((Alignment & (ContentAlignmentEx.BottomLeft | ContentAlignmentEx.BottomCenter | ContentAlignmentEx.BottomRight)) != 0) {
                            // Move the source rect around so it's bottom justified
                            imageRect.Y += imageRect.Height - clientRect.Height;
                        }
                        // Shrink the source rect so it's as small as the destination rectangle
                        imageRect.Height = clientRect.Height;
                    }
                    #endregion Normal processing
                    break;
            }

            // Source and destination are the same size after the adjustments above, so Normal mode
            // draws at 1:1; other size modes scale the whole image into clientRect.
            args.Graphics.DrawImage(image, clientRect, imageRect.X, imageRect.Y, imageRect.Width, imageRect.Height, GraphicsUnit.Pixel,
                args.Attributes);
        }

        protected override int GetPreferredHeight(TemplatedPaintEventArgs args, FieldItemView view, ref int width) {
            if ((Image == null) || ResizeToLayout)
                return 0;
            // A missing width is filled with the image width so the caller gets both dimensions
            // from one measurement.
            if (width == 0) width = Image.Width;
            return Image.Height;
        }

        protected override int GetPreferredWidth(TemplatedPaintEventArgs args, FieldItemView view, ref int height) {
            if ((Image == null) || ResizeToLayout)
                return 0;
            // A missing height is filled with the image height so the caller gets both dimensions
            // from one measurement.
            if(height == 0) height = Image.Height;
            return Image.Width;
        }
    }
}
