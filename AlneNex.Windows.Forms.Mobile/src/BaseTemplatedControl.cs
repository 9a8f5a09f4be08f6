using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace AlneNex.Windows.Forms.Mobile {
    /// <summary>
    /// A templated version of Control.
    /// </summary>
    public abstract class BaseTemplatedControl : Control {
        /// <summary>
        /// Cached between paints and rebuilt lazily in OnPaint; OnResize and Dispose release it, so
        /// it is null until the next paint after either.
        /// </summary>
        private TemplatedPaintEventArgs m_paintEventArgs;

        private Image m_disabledTemplate;
        private Image m_focusedTemplate;
        private Image m_focusedAndSelectedTemplate;
        private Image m_pressedTemplate;
        private Image m_selectedTemplate;
        private Image m_template;

        /// <summary>
        /// Both stretch flags default to true, matching the DefaultValue attributes on their
        /// properties.
        /// </summary>
        private bool m_stretchHorizontally = true;
        private bool m_stretchVertically = true;
        /// <summary>
        /// The margins object is mutated in place by the four TemplateXxxMargin setters, so its
        /// reference stays the same for the control's lifetime.
        /// </summary>
        private Margin m_templateMargins = new Margin();
        /// <summary>
        /// Defaults to Fuchsia; changing it only triggers a refresh here, the key itself is
        /// consumed by whatever paints the templates.
        /// </summary>
        private Color m_transparencyKey = Color.Fuchsia;

        public BaseTemplatedControl() {
            Initialize();
        }

        /// <summary>
        /// Gets or sets the back color.
        /// </summary>
        /// <value>The back color.</value>
        public override Color BackColor {
            get { return base.BackColor; }
            set {
                // The equality check keeps repeated assignments of the same color from firing
                // OnBackColorChanged and causing needless redraws.
                if (value != base.BackColor) {
                    base.BackColor = value;
                    OnBackColorChanged();
                }
            }
        }

        /// <summary>
        /// Called when [back color changed].
        /// </summary>
        protected virtual void OnBackColorChanged() { }

        /// <summary>
        /// Gets or sets the template shown when the control is disabled.
        /// </summary>
        /// <value>The disabled template.</value>
        public Image DisabledTemplate {
            get { return m_disabledTemplate; }
            set {
                // Comparison is by reference, so assigning a different Image object with identical
                // pixels still counts as a change.
                if (m_disabledTemplate != value) {
                    m_disabledTemplate = value;
                    // Unlike the other template hooks this one calls Invalidate rather than
                    // Refresh, so the redraw is queued instead of painted immediately.
                    OnDisabledTemplateChanged();
                }
            }
        }

        /// <summary>
        /// Called when [DisabledTemplate changed].
        /// </summary>
        protected virtual void OnDisabledTemplateChanged() { Invalidate(); }

        /// <summary>
        /// Gets or sets the template shown when the control has focus but it is not pressed or selected.
        /// </summary>
        /// <value>The focused template.</value>
        public Image FocusedTemplate {
            get { return m_focusedTemplate; }
            set {
                if (m_focusedTemplate != value) {
                    m_focusedTemplate = value;
                    OnFocusedTemplateChanged();
                }
            }
        }

        /// <summary>
        /// Called when [FocusedTemplate changed].
        /// </summary>
        protected virtual void OnFocusedTemplateChanged() { Refresh(); }

        /// <summary>
        /// Gets or sets the template shown when the control has focus and it is selected.
        /// </summary>
        /// <value>The focused, selected template.</value>
        public Image FocusedAndSelectedTemplate {
            get { return m_focusedAndSelectedTemplate; }
            set {
                if (m_focusedAndSelectedTemplate != value) {
                    m_focusedAndSelectedTemplate = value;
                    OnFocusedAndSelectedTemplateChanged();
                }
            }
        }

        /// <summary>
        /// Called when [FocusedAndSelectedTemplate changed].
        /// </summary>
        protected virtual void OnFocusedAndSelectedTemplateChanged() { Refresh(); }

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        /// <value>The font.</value>
        public override Font Font {
            get { return base.Font; }
            set {
                // Font comparison uses the Font equality operator, so an equal font instance does
                // not raise OnFontChanged.
                if (value != base.Font) {
                    base.Font = value;
                    OnFontChanged();
                }
            }
        }

        /// <summary>
        /// Called when [font changed].
        /// </summary>
        protected virtual void OnFontChanged() { }

        /// <summary>
        /// Gets or sets the fore color.
        /// </summary>
        /// <value>The fore color.</value>
        public override Color ForeColor {
            get { return base.ForeColor; }
            set {
                if (value != base.ForeColor) {
                    base.ForeColor = value;
                    OnForeColorChanged();
                }
            }
        }

        /// <summary>
        /// Called when [fore color changed].
        /// </summary>
        protected virtual void OnForeColorChanged() { }

        /// <summary>
        /// Base controls never report motion; derived types may override to signal they are
        /// animating.
        /// </summary>
        internal virtual bool IsMoving
        {
            get { return false; }
        }
        
        /// <summary>
        /// Gets the height of a line of text based on the current font.
        /// </summary>
        /// <value>The height of the line.</value>
        protected int LineHeight {
            // Returns 0 before the first paint and after every resize, because the cached paint
            // args are null at those times.
            get { return m_paintEventArgs == null ? 0 : m_paintEventArgs.LineHeight; }
        }

        /// <summary>
        /// Gets or sets the template shown when the control is pressed.
        /// </summary>
        /// <value>The pressed template.</value>
        public Image PressedTemplate {
            get { return m_pressedTemplate; }
            set {
                if (m_pressedTemplate != value) {
                    m_pressedTemplate = value;
                    OnPressedTemplateChanged();
                }
            }
        }

        /// <summary>
        /// Called when [PressedTemplate changed].
        /// </summary>
        protected virtual void OnPressedTemplateChanged() { Refresh(); }

        /// <summary>
        /// Gets or sets the template shown when the control is selected but not focused.
        /// </summary>
        /// <value>The selected template.</value>
        public Image SelectedTemplate {
            get { return m_selectedTemplate; }
            set {
                if (m_selectedTemplate != value) {
                    m_selectedTemplate = value;
                    OnSelectedTemplateChanged();
                }
            }
        }

        /// <summary>
        /// Called when [SelectedTemplate changed].
        /// </summary>
        protected virtual void OnSelectedTemplateChanged() { Refresh(); }

        /// <summary>
        /// Gets or sets a value specifying whether the template image is stretched proportionally horizontally.
        /// </summary>
        /// <value>If the template image is stretched proportionally horizontally.</value>
        [DefaultValue(true)]
        public bool StretchHorizontally {
            get { return m_stretchHorizontally; }
            set {
                if (m_stretchHorizontally != value) {
                    m_stretchHorizontally = value;
                    OnStretchHorizontallyChanged();
                }
            }
        }

        /// <summary>
        /// Called when [StretchHorizontally changed].
        /// </summary>
        protected virtual void OnStretchHorizontallyChanged() { Refresh(); }

        /// <summary>
        /// Gets or sets a value specifying whether the template image is stretched proportionally vertically.
        /// </summary>
        /// <value>If the template image is stretched proportionally vertically.</value>
        [DefaultValue(true)]
        public bool StretchVertically {
            get { return m_stretchVertically; }
            set {
                if (m_stretchVertically != value) {
                    m_stretchVertically = value;
                    OnStretchVerticallyChanged();
                }
            }
        }

        /// <summary>
        /// Called when [StretchVertically changed].
        /// </summary>
        protected virtual void OnStretchVerticallyChanged() { Refresh(); }

        /// <summary>
        /// Gets or sets the template shown by default.
        /// </summary>
        /// <value>The default template.</value>
        public Image Template {
            get { return m_template; }
            set {
                if (m_template != value) {
                    m_template = value;
                    OnTemplateChanged();
                }
            }
        }

        /// <summary>
        /// Called when [Template changed].
        /// </summary>
        protected virtual void OnTemplateChanged() { Refresh(); }

        /// <summary>
        /// Gets the margins of the template.
        /// </summary>
        /// <value>The template margins.</value>
        public Margin TemplateMargins {
            get { return m_templateMargins; }
            // The setter is private; margins change only through the individual side properties,
            // each of which raises OnTemplateMarginsChanged.
            private set { m_templateMargins = value; }
        }

        /// <summary>
        /// Called when [TemplateMargins changed].
        /// </summary>
        protected virtual void OnTemplateMarginsChanged() { Refresh(); }

        /// <summary>
        /// Gets or sets the left margin of the template.
        /// </summary>
        /// <value>The left of the template margins.</value>
        public int TemplateLeftMargin {
            get { return m_templateMargins.Left; }
            set {
                // Each side is checked separately, so setting all four margins can cause up to
                // four refreshes.
                if (m_templateMargins.Left != value) {
                    m_templateMargins.Left = value;
                    OnTemplateMarginsChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the right margin of the template.
        /// </summary>
        /// <value>The right of the template margins.</value>
        public int TemplateRightMargin {
            get { return m_templateMargins.Right; }
            set {
                if (m_templateMargins.Right != value) {
                    m_templateMargins.Right = value;
                    OnTemplateMarginsChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the top margin of the template.
        /// </summary>
        /// <value>The top of the template margins.</value>
        public int TemplateTopMargin {
            get { return m_templateMargins.Top; }
            set {
                if (m_templateMargins.Top != value) {
                    m_templateMargins.Top = value;
                    OnTemplateMarginsChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the bottom margin of the template.
        /// </summary>
        /// <value>The bottom of the template margins.</value>
        public int TemplateBottomMargin {
            get { return m_templateMargins.Bottom; }
            set {
                if (m_templateMargins.Bottom != value) {
                    m_templateMargins.Bottom = value;
                    OnTemplateMarginsChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the transparency key.
        /// </summary>
        /// <value>The transparency key.</value>
        public Color TransparencyKey {
            get { return m_transparencyKey; }
            set {
                if (m_transparencyKey != value) {
                    m_transparencyKey = value;
                    OnTransparencyKeyChanged();
                }
            }
        }

        /// <summary>
        /// Private and non-virtual, so derived controls cannot react to a transparency key change
        /// the way they can for templates.
        /// </summary>
        private void OnTransparencyKeyChanged() {
            Refresh();
        }

        /// <summary>
        /// Invalidates a template item's area within the control.
        /// </summary>
        /// <param name="rect">The rectangle to invalidate.</param>
        public virtual void InvalidateItem(Rectangle rect) {
            // Virtual so derived controls can widen or redirect the invalidated area for an item.
            Invalidate(rect);
        }

        /// <summary>
        /// Initializes this control.
        /// </summary>
        /// <remarks>Note to inheritors:
        /// This method is called from the constructor, before any other property is accessed.
        /// As such, it should be used to initialize any object dependent on this one, before any of its properties are accessed,
        /// after which time the object should be considered functional.</remarks>
        protected virtual void Initialize() {
            // Runs from the constructor via the virtual Initialize, so an override executes before
            // the derived class's own constructor body and field initializers that follow it.
            Width = 80;
            Height = 25;
        }

        /// <summary>
        /// Is called when the enabled state changes.
        /// </summary>
        /// <param name="e">An <see cref="T:EventArgs"></see> that contains the event data.</param>
        protected override void OnEnabledChanged(EventArgs e) {
            // Invalidate is queued after the base handler so the Enabled state is already updated
            // when the next paint picks the template.
            base.OnEnabledChanged(e);
            Invalidate();
        }

        /// <summary>
        /// Is called when the control needs to paint its background.
        /// </summary>
        /// <param name="e">A <see cref="T:PaintEventArgs"></see> that contains information about the control to paint.</param>
        /// <remarks>In this control, background painting is intentionally disabled and is instead accomplished inside OnPaint
        /// using a bitmap buffer that doesn't cause flicker.
        /// Without disabling background painting, you may see some flickering because it occurs separate from OnPaint and appears first.</remarks>
        protected override void OnPaintBackground(PaintEventArgs e) {
            // Don't paint the background, as it will cause flickering.
            // We do all painting in the bitmap buffer inside OnPaint.
        }

        /// <summary>
        /// Is called when the control must paint itself.
        /// </summary>
        /// <param name="e">A <see cref="T:PaintEventArgs"></see> that contains information about the control to paint.</param>
        protected override void OnPaint(PaintEventArgs e) {
            // Reuses the paint args and its buffer across paints; a new one is created only when
            // none is cached, e.g. after a resize.
            TemplatedPaintEventArgs args = m_paintEventArgs;
            if (args == null)
                m_paintEventArgs = args = new TemplatedPaintEventArgs(this);
            // Initialize must run before drawing so the args reflect this paint's graphics and
            // clip.
            args.Initialize(e);

            // Exceptions from each drawing stage are swallowed separately, so a failing background
            // still lets the foreground draw and the buffer still reach the screen.
            try {
                // Draw the background
                DrawBackground(args);
            } catch {
            }

            try {
                // Draw the foreground
                DrawForeground(args);
            } catch {
            }

            // The buffered image, if any, is copied to the screen in one step at the client
            // origin, which is what avoids flicker together with the empty OnPaintBackground.
            if (args.Image != null) {
                e.Graphics.DrawImage(args.Image, ClientRectangle.Left, ClientRectangle.Top);
            }
        }

        /// <summary>
        /// Is called when the control is resized.
        /// </summary>
        /// <param name="e">An <see cref="T:EventArgs"></see> that contains the event data.</param>
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);

            // The cached args own a buffer sized to the old client area, so it is dropped on
            // resize and rebuilt at the new size on the next paint.
            if (m_paintEventArgs != null) {
                m_paintEventArgs.Dispose();
                m_paintEventArgs = null;
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"></see> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing) {
            // Managed paint resources are disposed only on explicit disposal; the reference is
            // cleared in both cases so a later paint would rebuild it.
            if (disposing && m_paintEventArgs != null)
                m_paintEventArgs.Dispose();

            m_paintEventArgs = null;

            // perform other cleanup
            base.Dispose(disposing);
        }

        /// <summary>
        /// Paints the background of the control.
        /// </summary>
        /// <param name="args">Information about the control to paint.</param>
        protected abstract void DrawBackground(TemplatedPaintEventArgs args);

        /// <summary>
        /// Paints the foreground of the control.
        /// </summary>
        /// <param name="args">Information about the control to paint.</param>
        protected abstract void DrawForeground(TemplatedPaintEventArgs args);
    }
}
