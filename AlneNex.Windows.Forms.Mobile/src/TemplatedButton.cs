/*
 * Provides a button control that hands its content, state and layout to an ItemView, by default a
 * FieldItemView. Mouse, key and focus input is translated and forwarded to the view, and each
 * appearance change invalidates the view before the base hook refreshes the control. Layout is
 * lazy: m_laidOut is cleared on resize, on a view swap and when the view's fields change. The next
 * DrawBackground then recomputes field rectangles before painting, and the base class paints
 * DrawBackground before DrawForeground.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNex.Windows.Forms.Mobile {
    /// <summary>
    /// A button whose content is an ItemView, by default a FieldItemView; mouse, key, focus and
    /// appearance changes are forwarded to the view, which decides pressed and selected state.
    /// </summary>
    public class TemplatedButton : BaseTemplatedControl {
        /// <summary>
        /// Set in a field initializer, which C# runs before the base constructor, so Initialize can
        /// already attach the view when the base constructor calls it.
        /// </summary>
        private ItemView m_view = new FieldItemView();

        /// <summary>
        /// False means the field rectangles are stale; DrawBackground recomputes them once and sets
        /// this back to true.
        /// </summary>
        private bool m_laidOut;

        /// <summary>
        /// The default view is always a FieldItemView at this point, so the cast holds.
        /// </summary>
        public TemplatedButton() {
            ((FieldItemView)m_view).FieldsChanged += new EventHandler(OnFieldsChanged);
        }

        /// <summary>
        /// Gets a value indicating whether the control is pressed.
        /// </summary>
        /// <value>If the control is pressed.</value>
        public bool IsPressed {
            // Press state is kept entirely by the view.
            get { return View.IsPressed; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the control is in its selected state.
        /// </summary>
        /// <value>If the control is selected.</value>
        public bool Selected {
            get { return View.Selected; }
            set {
                if (View.Selected != value) {
                    View.Selected = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the item to display in this button.
        /// </summary>
        /// <value>The view.</value>
        public ItemView View {
            get { return m_view; }
            set {
                if (value == null)
                    throw new ArgumentNullException("View");

                // Unsubscribing with a newly built delegate works because delegates with the same
                // target and method compare equal.
                if (value != m_view) {
                    // Parentage moves to the new view only when the old one was attached; if the
                    // old view was detached, the new one stays detached too.
                    if (m_view.Parent != null) {
                        m_view.Parent = null;
                        value.Parent = this;
                    }
                    // Field changes of the new view, not the old one, mark the layout stale.
                    if (m_view is FieldItemView)
                        ((FieldItemView)m_view).FieldsChanged -= new EventHandler(OnFieldsChanged);
                    if (value is FieldItemView)
                        ((FieldItemView)value).FieldsChanged += new EventHandler(OnFieldsChanged);
                    m_view = value;
                    // The new view is laid out at the next draw.
                    m_laidOut = false;
                    m_view.Invalidate();
                }
            }
        }

        /// <summary>
        /// Causes the control to redraw itself.
        /// </summary>
        public override void Refresh() {
            View.Invalidate();
            base.Refresh();
        }

        protected override void Initialize() {
            base.Initialize();
            // Runs from the base constructor, before this class's constructor body subscribes to
            // FieldsChanged.
            View.Parent = this;
        }

        protected override void OnBackColorChanged() {
            View.Invalidate();

            base.OnBackColorChanged();
        }

        protected override void OnClick(EventArgs e) {
            // The view returns true when it handled the click itself, and then no Click event is
            // raised.
            if (!View.OnClick())
                base.OnClick(e);
        }

        protected override void OnDoubleClick(EventArgs e) {
            // A double click is treated as another single click, so a quick second tap is not
            // lost.
            OnClick(e);
        }

        protected override void OnEnabledChanged(EventArgs e) {
            View.Invalidate();

            base.OnEnabledChanged(e);
        }

        protected override void OnFontChanged() {
            View.Invalidate();

            base.OnFontChanged();
        }

        protected override void OnForeColorChanged() {
            View.Invalidate();

            base.OnForeColorChanged();
        }

        protected override void OnGotFocus(EventArgs e) {
            base.OnGotFocus(e);

            View.Focused = true;
            View.Invalidate();
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            switch (e.KeyCode) {
                // Enter activates the button like a click and is marked handled so it goes no
                // further.
                case Keys.Return:
                    OnClick(EventArgs.Empty);
                    e.Handled = true;
                    break;
                default:
                    base.OnKeyDown(e);
                    break;
            }
        }

        protected override void OnLostFocus(EventArgs e) {
            base.OnLostFocus(e);

            View.Focused = false;
            View.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            // Focus is taken on press only for tab stops, and taking it sets View.Focused through
            // OnGotFocus.
            if (TabStop) Focus();

            try {
                // Coordinates are rebased to the client origin, with click count 1 and wheel delta
                // 0; an ObjectDisposedException raised while the view handles the input is
                // ignored.
                View.OnMouseDown(new MouseEventArgs(e.Button, 1, e.X - ClientRectangle.Left, e.Y - ClientRectangle.Top, 0));
            } catch (ObjectDisposedException) {
                // Ignore
            }
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            try {
                View.OnMouseMove(new MouseEventArgs(e.Button, 1, e.X - ClientRectangle.Left, e.Y - ClientRectangle.Top, 0));
            } catch (ObjectDisposedException) {
                // Ignore
            }
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            try {
                View.OnMouseUp(new MouseEventArgs(e.Button, 1, e.X - ClientRectangle.Left, e.Y - ClientRectangle.Top, 0));
            } catch (ObjectDisposedException) {
                // Ignore
            }
        }

        protected override void DrawBackground(TemplatedPaintEventArgs args) {
            // Layout runs at most once per stale flag; GetPreferredSize is called for its effect
            // on the field rectangles, and the size it returns is discarded.
            if (!m_laidOut) {
                m_laidOut = true;
                View.GetPreferredSize(args, ClientRectangle, Orientation.Vertical);
                // The view then covers the whole client area.
                View.ClientRectangle = ClientRectangle;
            }
            // The background is filled here because the base OnPaintBackground paints nothing.
            args.Graphics.Clear(BackColor);
        }

        protected override void DrawForeground(TemplatedPaintEventArgs args) {
            // Runs after DrawBackground in the base OnPaint, so the view draws over the cleared
            // background.
            View.DrawItem(args);
        }

        protected override void OnResize(EventArgs e) {
            // Cleared before the base call, which drops the cached paint arguments, so the next
            // paint lays out at the new size.
            m_laidOut = false;
            View.Invalidate();

            base.OnResize(e);
        }

        protected override void OnTextChanged(EventArgs e) {
            View.Invalidate();

            base.OnTextChanged(e);
        }

        /// <summary>
        /// Each template and appearance hook in this class invalidates the view first, then lets
        /// the base hook refresh the control.
        /// </summary>
        protected override void OnPressedTemplateChanged() {
            View.Invalidate();

            base.OnPressedTemplateChanged();
        }

        protected override void OnSelectedTemplateChanged() {
            View.Invalidate();

            base.OnSelectedTemplateChanged();
        }

        protected override void OnStretchHorizontallyChanged() {
            View.Invalidate();

            base.OnStretchHorizontallyChanged();
        }

        protected override void OnStretchVerticallyChanged() {
            View.Invalidate();

            base.OnStretchVerticallyChanged();
        }

        protected override void OnTemplateChanged() {
            View.Invalidate();

            base.OnTemplateChanged();
        }

        protected override void OnTemplateMarginsChanged() {
            View.Invalidate();

            base.OnTemplateMarginsChanged();
        }

        private void OnFieldsChanged(object sender, EventArgs e) {
            // Only marks the layout stale; repainting waits for the next invalidation.
            m_laidOut = false;
        }
    }
}
