/*
 * Implements a scrollable list control that lays out ItemView objects in one or more columns along
 * a vertical or horizontal axis, then paints them in the base control's background and foreground
 * passes. Layout is lazy: any change to geometry clears m_fullRectangle, and the next
 * DrawBackground rebuilds item rectangles, the scroll range and the scroll-bar shaft. A left press
 * is classified, after the first moves, as touch scrolling, item sliding or scroll-bar dragging.
 * On release a fling or ease-back animation starts in ScrollBackInPlace. It advances one step per
 * paint, because setting Offset invalidates the control and OnPaint calls it again while no drag
 * is active. Focus and selection stay in step through the Items and SelectedItems notification
 * lists, whose handlers set each item's Parent and Selected flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace AlneNex.Windows.Forms.Mobile
{
    /// <summary>
    /// Item rectangles are kept in content coordinates, where zero is the start of the scrolled
    /// content. Offset is subtracted to reach control coordinates, both when painting and when
    /// invalidating, and added back when hit-testing.
    /// </summary>
    public class TemplatedList : BaseTemplatedControl
    {
        //--Statics--
        private enum MouseMoveOperation
        {
            None,
            Undetermined,
            SlidingItem,
            TouchScrolling,
            BarScrolling,
        }

        
        //--Private vars--
        private Rectangle m_fullRectangle = Rectangle.Empty;
        /// <summary>
        /// Largest allowed offset along the scroll axis, set by LayoutItems. With LockOnItem it is
        /// the leading edge of the last item, so that item can be scrolled to the start of the
        /// view.
        /// </summary>
        private int m_maxOffset;

        //Operation
        private MouseMoveOperation m_mouseMoveOperation;
        /// <summary>
        /// Press point. Used to classify the gesture, to find the pressed or slid item and to
        /// measure the total slide distance at release.
        /// </summary>
        private Point m_initialMousePosition = Point.Empty;
        /// <summary>
        /// Pointer position at the previous move event. Touch scrolling and sliding advance by the
        /// difference from it.
        /// </summary>
        private Point m_lastMousePosition = Point.Empty;
        private ItemView m_slidingItem;
        /// <summary>
        /// In control coordinates. It stays empty until a scroll bar has been laid out, so a press
        /// cannot start bar scrolling without a visible bar.
        /// </summary>
        private Rectangle m_scrollShaftRectangle = Rectangle.Empty;
        private Rectangle m_scrollThumbRectangle = Rectangle.Empty;
        /// <summary>
        /// Zero until first needed. UpdateBaseUnitSize fills it once from the primary screen size.
        /// </summary>
        private int m_baseUnitSize;
        /// <summary>
        /// Item under the press. It receives OnMouseDown now and, at release, OnMouseUp and
        /// possibly a click.
        /// </summary>
        private ItemView m_mouseDownItem;
        /// <summary>
        /// Fling speed in pixels per animation step along the scroll axis. A nonzero value means
        /// momentum scrolling is still running.
        /// </summary>
        private float m_speed;
        /// <summary>
        /// Set when a press interrupts a running fling, so that releasing that press does not click
        /// the item under it.
        /// </summary>
        private bool m_stoppingScrolling;
        /// <summary>
        /// Nesting depth of SuspendUpdate. RefreshIf invalidates only while it is zero.
        /// </summary>
        private int m_updateSuspended;


        /// <summary>
        /// Constructs new instance of the control.
        /// </summary>
        public TemplatedList()
        {
            // The item handlers keep Parent, focus and layout consistent as items come and go. The
            // selection handlers keep each item's Selected flag equal to its membership. Dispose
            // detaches the same four handlers.
            m_items.ItemAdded += Items_ItemAdded;
            m_items.ItemRemoved += Items_ItemRemoved;
            m_selectedItems.ItemAdded += SelectedItems_ItemAdded;
            m_selectedItems.ItemRemoved += SelectedItems_ItemRemoved;
        }


        //--List behavior properties--
        private bool m_allowScrolling = true;
        /// <summary>
        /// Determines whether user can scroll the list by using finger or stylus.
        /// </summary>
        public bool AllowScrolling
        {
            get { return m_allowScrolling; }
            set { m_allowScrolling = value; }
        }


        private bool m_allowSliding = true;
        /// <summary>
        /// Determines whether user can slide the item by using finger or stylus.
        /// </summary>
        public bool AllowSliding
        {
            get { return m_allowSliding; }
            set { m_allowSliding = value; }
        }


        private bool m_lockOnBounds;
        public bool LockOnBounds
        {
            get { return m_lockOnBounds; }
            set { m_lockOnBounds = value; }
        }


        private bool m_lockOnItem;
        /// <summary>
        /// If set, the scrolling will stop only when an item has its bounds in alignment with the client area.
        /// </summary>
        public bool LockOnItem
        {
            get { return m_lockOnItem; }
            set
            {
                // Switching the mode on recomputes the snap target at once, so the next ease-back
                // step moves toward an aligned item. Switching it off leaves the current target
                // alone.
                if (value != m_lockOnItem)
                {
                    m_lockOnItem = value;
                    if (value)
                    {
                        UpdateTargetOffset();
                    }
                }
            }
        }

        private int m_momentum = 50;
        /// <summary>
        /// Determine how long the scrolling will last after the user lifts the stylus.
        /// </summary>
        public int Momentum
        {
            // Clamped to 0..100. ScrollBackInPlace multiplies the fling speed each step by
            // log10(Momentum)/2. At 50 the factor is about 0.85, so the fling slows by about 15%
            // per step. At 100 the factor is exactly 1, and the fling runs until it hits a bound.
            // At 1 or less the fling stops immediately.
            get { return m_momentum; }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > 100)
                {
                    value = 100;
                }
                if (value != m_momentum)
                {
                    m_momentum = value;
                }
            }
        }


        //--Background template properties--
        private Margin m_backgroundMargins = new Margin();
        /// <summary>
        /// Gets the margins of the background template.
        /// </summary>

        public Margin BackgroundMargins
        {
            get { return m_backgroundMargins; }
            private set { m_backgroundMargins = value; }
        }

        /// <summary>
        /// Margins affect only how the background is drawn, not item geometry, so this repaints
        /// without resetting layout.
        /// </summary>
        protected virtual void OnBackgroundTemplateMarginsChanged()
        {
            RefreshIf();
        }


        /// <summary>
        /// Gets or sets value of the left margin.
        /// Changes to the value will invoke the OnBackgroundTemplateMarginsChanged method.
        /// </summary>
 
        public int BackgroundTemplateLeftMargin
        {
            get { return m_backgroundMargins.Left; }
            set
            {
                if (m_backgroundMargins.Left != value)
                {
                    m_backgroundMargins.Left = value;
                    OnBackgroundTemplateMarginsChanged();
                }
            }
        }


        /// <summary>
        /// Gets or sets value of the right margin.
        /// Changes to the value will invoke the OnBackgroundTemplateMarginsChanged method.
        /// </summary>
        public int BackgroundTemplateRightMargin
        {
            get { return m_backgroundMargins.Right; }
            set
            {
                if (m_backgroundMargins.Right != value)
                {
                    m_backgroundMargins.Right = value;
                    OnBackgroundTemplateMarginsChanged();
                }
            }
        }


        /// <summary>
        /// Gets or sets value of the top margin.
        /// Changes to the value will invoke the OnBackgroundTemplateMarginsChanged method.
        /// </summary>
        public int BackgroundTemplateTopMargin
        {
            get { return m_backgroundMargins.Top; }
            set
            {
                if (m_backgroundMargins.Top != value)
                {
                    m_backgroundMargins.Top = value;
                    OnBackgroundTemplateMarginsChanged();
                }
            }
        }


        /// <summary>
        /// Gets or sets value of the bottom margin.
        /// Changes to the value will invoke the OnBackgroundTemplateMarginsChanged method.
        /// </summary>
        public int BackgroundTemplateBottomMargin
        {
            get { return m_backgroundMargins.Bottom; }
            set
            {
                if (m_backgroundMargins.Bottom != value)
                {
                    m_backgroundMargins.Bottom = value;
                    OnBackgroundTemplateMarginsChanged();
                }
            }
        }


        private bool m_backgroundStretchHorizontally = true;
        /// <summary>
        /// Determines wether the background template horizontal middle portion will be horizonatlly stretched.
        /// </summary>
        public bool BackgroundStretchHorizontally
        {
            get { return m_backgroundStretchHorizontally; }
            set
            {
                if (m_backgroundStretchHorizontally != value)
                {
                    m_backgroundStretchHorizontally = value;
                    RefreshIf();
                }
            }
        }

        private bool m_backgroundStretchVertically = true;

        /// <summary>
        /// Determines wether the background template vertical middle portion will be vertically stretched.
        /// </summary>
        public bool BackgroundStretchVertically
        {
            get { return m_backgroundStretchVertically; }
            set
            {
                if (m_backgroundStretchVertically != value)
                {
                    m_backgroundStretchVertically = value;
                    RefreshIf();
                }
            }
        }

        private Image m_backgroundTemplate = null;

        /// <summary>
        /// A background template to be drawn behind the list content.
        /// </summary>
        public Image BackgroundTemplate
        {
            get { return m_backgroundTemplate; }
            // On replacement the control disposes the previously assigned image, so a caller must
            // not keep using an image it has swapped out. Assigning the same instance again does
            // nothing.
            set
            {
                if (value != m_backgroundTemplate)
                {
                    if (m_backgroundTemplate != null)
                    {
                        m_backgroundTemplate.Dispose();
                    }
                    m_backgroundTemplate = value;
                    RefreshIf();
                }
            }
        }

        //--List presentation properties--
        private int m_columns = 1;
        /// <summary>
        /// Gets or sets the number of columns (or rows in horizontal flow) of the list. The valid value is between 1 and 10.
        /// </summary>
        public int Columns
        {
            get { return m_columns; }
            // Clamped to 1..10. Any change clears the layout so item rectangles are rebuilt on the
            // next paint.
            set
            {
                if (value < 1)
                {
                    value = 1;
                }
                else if (value > 10)
                {
                    value = 10;
                }
                if (value != m_columns)
                {
                    m_columns = value;
                    ResetLayout(true);
                }
            }
        }


        private int m_columnSpacing = 3;
        /// <summary>
        /// Gets or sets white space between columns (or rows in horizontal flow) of the list.
        /// </summary>
        public int ColumnSpacing
        {
            get { return m_columnSpacing; }
            set
            {
                // Negative values become 0. LayoutItems also uses this value as the gap between
                // the content and the scroll bar.
                if (value < 0)
                {
                    value = 0;
                }
                if (value != m_columnSpacing)
                {
                    m_columnSpacing = value;
                    ResetLayout(true);
                }
            }
        }

        private ItemView m_focusedItem;
        /// <summary>
        /// Gets and sets the focused item of the list.
        /// </summary>
        public ItemView FocusedItem
        {
            get { return m_focusedItem; }
            set
            {
                // An item's Focused flag mirrors whether the control itself has focus. A newly
                // focused item is therefore marked focused only if the control currently is.
                if (value != m_focusedItem)
                {
                    if (m_focusedItem != null)
                    {
                        m_focusedItem.Focused = false;
                    }

                    m_focusedItem = value;

                    if (m_focusedItem != null)
                    {
                        m_focusedItem.Focused = Focused;
                        // Scrolls toward the item through the ease-back animation rather than
                        // jumping.
                        EnsureVisible(m_focusedItem);
                    }

                    OnFocusedItemChanged(value);

                    // In single-selection mode the selection follows focus. While m_changingFocus
                    // is set, SelectedItemsChanged is silenced during the Clear, so subscribers
                    // get one event from the Add, already holding the final selection. Clearing
                    // focus to null clears the selection with events raised normally.
                    if (MultiSelect == MultiSelectMode.None)
                    {
                        if (m_focusedItem == null)
                        {
                            SelectedItems.Clear();
                        }
                        else
                        {
                            m_changingFocus = true;
                            try
                            {
                                SelectedItems.Clear();
                            }
                            finally
                            {
                                m_changingFocus = false;
                            }

                            SelectedItems.Add(m_focusedItem);
                        }
                    }
                }
            }

        }

        internal override bool IsMoving
        {
            // True only once a drag has been classified. A press that has not moved far enough is
            // Undetermined and does not count as moving.
            get { return m_mouseMoveOperation != MouseMoveOperation.None && m_mouseMoveOperation != MouseMoveOperation.Undetermined; }
        }

        private NotifyList<ItemView> m_items = new NotifyList<ItemView>();
        /// <summary>
        /// Gets the items of the list.
        /// </summary>
        public IList<ItemView> Items
        {
            // Exposed as IList but backed by the notifying list, so every Add or Remove made
            // through it runs Items_ItemAdded or Items_ItemRemoved.
            get { return m_items; }
        }

        private int m_rowSpacing = 3;
        /// <summary>
        /// Gets or sets white space between rows of the list.
        /// </summary>
        public int RowSpacing
        {
            get { return m_rowSpacing; }
            // Negative values become 0. The spacing is added after each item along the scroll axis
            // in LayoutItem.
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                if (value != m_rowSpacing)
                {
                    m_rowSpacing = value;
                    ResetLayout(true);
                }
            }
        }

        private MultiSelectMode m_multiSelect = MultiSelectMode.None;
        /// <summary>
        /// Gets or multi selection mode of the list.
        /// </summary>
        public MultiSelectMode MultiSelect
        {
            get { return m_multiSelect; }
            set
            {
                // Switching to None clears the selection through the selection list, whose
                // handlers reset each item's Selected flag.
                if (value != m_multiSelect)
                {
                    m_multiSelect = value;
                    if (value == MultiSelectMode.None)
                    {
                        SelectedItems.Clear();
                    }
                }
            }
        }

        private Point m_offset = Point.Empty;
        /// <summary>
        /// Gets the current scrolling offset.
        /// </summary>
        public Point Offset
        {
            get { return m_offset; }
            // No clamping happens here. Callers pass values through AdjustOffset when bounds
            // matter, while touch dragging may push the offset past either end. Scrolling receives
            // old minus new, so moving Y from 100 to 130 reports y = -30. The repaint this
            // requests drives the next animation step.
            private set
            {
                if (m_offset != value)
                {
                    OnScrolling(m_offset.X - value.X, m_offset.Y - value.Y);
                    m_offset = value;
                    RefreshIf();
                }
            }
        }


        /// <summary>
        /// Sets new scrolling offset.
        /// <param name="offset">Offset to be set.</param>
        /// <param name="smooth">Not aplicable while updating is suspended.</param>
        /// </summary>
        public void SetOffset(Point offset, bool smooth)
        {
            // The requested offset is clamped first. In smooth mode only the first ease-back step
            // happens here; later steps come from OnPaint, which runs only if RefreshIf was
            // allowed to invalidate. If a fling is still running, ScrollBackInPlace continues the
            // fling instead.
            m_targetOffset = AdjustOffset(offset);
            if (smooth)
            {
                ScrollBackInPlace();
            }
            else
            {
                Offset = m_targetOffset;
            }
        }

        /// <summary>
        /// Destination of the ease-back animation. It is written by SetOffset, EnsureVisible, the
        /// gesture handlers and UpdateTargetOffset.
        /// </summary>
        private Point m_targetOffset = Point.Empty;

        private Orientation m_orientation = Orientation.Vertical;
        /// <summary>
        /// Gets or sets orientation of the item pile.
        /// </summary>
        public Orientation Orientation
        {
            get { return m_orientation; }
            set
            {
                if (value != m_orientation)
                {
                    m_orientation = value;
                    RefreshIf();
                }
            }
        }

        private Color m_scrollBarColor = Color.DarkGray;
        /// <summary>
        /// Gets or sets the color of the scroll bar.
        /// </summary>
        public Color ScrollBarColor
        {
            get { return m_scrollBarColor; }
            set
            {
                if (value != m_scrollBarColor)
                {
                    m_scrollBarColor = value;
                    RefreshIf();
                }
            }
        }

        private int m_scrollBarWidth = 20;
        /// <summary>
        /// Gets or sets the width of the scroll bar.
        /// </summary>
        public int ScrollBarWidth
        {
            get { return m_scrollBarWidth; }
            set
            {
                // At least 1. A change clears the layout because the bar takes space away from the
                // content.
                if (value < 1)
                {
                    value = 1;
                }
                if (value != m_scrollBarWidth)
                {
                    m_scrollBarWidth = value;
                    ResetLayout(true);
                }
            }
        }

        private Image m_scrollThumbPattern;
        /// <summary>
        /// Gets or sets the scroll thumb pattern.
        /// </summary>
        public Image ScrollThumbPattern
        {
            get { return m_scrollThumbPattern; }
            set
            {
                if (value != m_scrollThumbPattern)
                {
                    // As with BackgroundTemplate, the previous pattern image is disposed when a
                    // different one is assigned.
                    if (m_scrollThumbPattern != null)
                    {
                        m_scrollThumbPattern.Dispose();
                    }

                    m_scrollThumbPattern = value;
                    RefreshIf();
                }
            }
        }

        private NotifyList<ItemView> m_selectedItems = new NotifyList<ItemView>();
        /// <summary>
        /// Gets the selected items of the list.
        /// </summary>
        public IList<ItemView> SelectedItems
        {
            get { return m_selectedItems; }
        }

        /// <summary>
        /// The Selected flag is derived from list membership. ToggleSelection reads the flag to
        /// choose between Add and Remove, so the two must never be set independently.
        /// </summary>
        void SelectedItems_ItemAdded(object sender, NotifyListEventArgs<ItemView> args)
        {
            args.Item.Selected = true;
            OnSelectedItemsChanged();
        }

        void SelectedItems_ItemRemoved(object sender, NotifyListEventArgs<ItemView> args)
        {
            args.Item.Selected = false;
            OnSelectedItemsChanged();
        }

        private bool m_showScrollbar = false;
        /// <summary>
        /// Determines whether scroll bar will be displayed at all.
        /// </summary>
        public bool ShowScrollbar
        {
            get { return m_showScrollbar; }
            set
            {
                // The property and the change event are applied on every assignment, even when the
                // value is unchanged.
                m_showScrollbar = value;
                // The shaft is measured again at the next layout; without a scroll bar it takes no
                // presses.
                m_scrollShaftRectangle = Rectangle.Empty;
                ResetLayout(true);
                OnShowScrollbarChanged();
            }
        }

        /// <summary>
        /// Raised on change of the ShowScrollbar property.
        /// </summary>
        public event System.EventHandler ShowScrollbarChanged;

        protected virtual void OnShowScrollbarChanged()
        {
            if (ShowScrollbarChanged != null)
            {
                ShowScrollbarChanged(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Occurs when the FocusedItem has changed.
        /// </summary>
        public event ItemEventHandler FocusedItemChanged;

        /// <summary>
        /// Receives the new focus, which may be null when focus is cleared.
        /// </summary>
        private void OnFocusedItemChanged(ItemView item)
        {
            if (FocusedItemChanged != null)
            {
                FocusedItemChanged(this, new ItemEventArgs(item));
            }
        }


        /// <summary>
        /// Occurs when an item was clicked.
        /// </summary>
        public event ItemEventHandler ItemClick;

        private void OnItemClick(ItemView item)
        {
            // The item's own OnClick is asked first. When it returns true, the ItemClick event is
            // not raised.
            if (!item.OnClick())
            {
                if (ItemClick != null)
                {
                    ItemClick(this, new ItemEventArgs(item));
                }
            }
        }


        /// <summary>
        /// Occurs when an item was sliden.
        /// </summary>
        public event ItemSlideEventHandler ItemSlide;

        private void OnItemSlide(ItemView item, Point slidingOffset)
        {
            if (ItemSlide != null)
            {
                ItemSlide(this, new ItemSlideEventArgs(item, slidingOffset));
            }
        }


        private bool m_proportionalRows = false;
        /// <summary>
        /// Determines wether the height of each row will be calculated independently or the tallest item height will determine all height of all rows.
        /// </summary>
        public bool ProportionalRows
        {
            get { return m_proportionalRows; }
            set
            {
                if (value != m_proportionalRows)
                {
                    m_proportionalRows = value;
                    ResetLayout(true);
                }
            }
        }

        /// <summary>
        /// Occurs on scrolling.
        /// </summary>
        public event MouseEventHandler Scrolling;

        protected virtual void OnScrolling(int x, int y)
        {
            if (Scrolling != null)
            {
                // The deltas travel in the X and Y of the MouseEventArgs; the button and click
                // count are fixed values.
                Scrolling(this, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            }
        }

        /// <summary>
        /// Occurs if the selected item(s) were changed.
        /// </summary>
        public event System.EventHandler SelectedItemsChanged;

        private bool m_changingFocus;
        protected virtual void OnSelectedItemsChanged()
        {
            // Suppressed while FocusedItem rebuilds a single selection, so that intermediate
            // states are not reported.
            if (!m_changingFocus)
            {
                if (SelectedItemsChanged != null)
                {
                    SelectedItemsChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Scrolls the item pile for an item to become visible completely.
        /// </summary>
        /// <param name="item">The item to be made visible.</param>
        public void EnsureVisible(ItemView item)
        {
            // The viewport in content coordinates is the client rectangle shifted by Offset, and
            // offsetChange is how far the item sticks out of it. Example: client Top 0, Bottom 300
            // and Offset.Y 100 give a viewport of 100..400. An item at 450..500 gives 400 - 500 =
            // -100, so the target becomes Y 200 and the item's bottom meets the viewport bottom.
            // Only the scroll axis is examined.
            Point offsetChange = Point.Empty;
            if (Orientation == System.Windows.Forms.Orientation.Horizontal)
            {
                if (ClientRectangle.Left + Offset.X > item.ClientRectangle.Left)
                {
                    offsetChange.X = ClientRectangle.Left + Offset.X - item.ClientRectangle.Left;
                }
                else if (ClientRectangle.Right + Offset.X < item.ClientRectangle.Right)
                {
                    offsetChange.X = ClientRectangle.Right + Offset.X - item.ClientRectangle.Right;
                }
            }
            else
            {
                if (ClientRectangle.Top + Offset.Y > item.ClientRectangle.Top)
                {
                    offsetChange.Y = ClientRectangle.Top + Offset.Y - item.ClientRectangle.Top;
                }
                else if (ClientRectangle.Bottom + Offset.Y < item.ClientRectangle.Bottom)
                {
                    offsetChange.Y = ClientRectangle.Bottom + Offset.Y - item.ClientRectangle.Bottom;
                }
            }

            // If the item is already inside the viewport, nothing changes and no animation starts.
            if (!offsetChange.IsEmpty)
            {
                m_targetOffset = new Point(m_offset.X - offsetChange.X, m_offset.Y - offsetChange.Y);
                ScrollBackInPlace();
            }
        }


        /// <summary>
        /// Searches for the item under the given point (client coordinates).
        /// </summary>
        public ItemView GetItemAt(Point point)
        {
            // Converts control coordinates into content coordinates by removing the client origin
            // and adding the scroll offset. The search is linear and returns the first item whose
            // rectangle contains the point, or null if there is none.
            Point p = new Point(point.X - ClientRectangle.Left + Offset.X, point.Y - ClientRectangle.Top + Offset.Y);
            foreach (ItemView item in Items)
            {
                if (item.ClientRectangle.Contains(p))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Resets the size of the item pile forcing it to call GetItemSize for all items.
        /// </summary>
        /// /// <param name="update">A value indicating wether the control should be repainted.</param>
        public void ResetLayout(bool update)
        {
            // Emptying m_fullRectangle is the stale-layout marker. The actual layout happens in
            // DrawBackground because it needs the paint arguments. Passing false defers the work
            // until something else invalidates.
            m_fullRectangle = Rectangle.Empty;
            if (update)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Moves the focus to the item next to currently focused.
        /// </summary>
        /// <param name="forward">Move forward (next) or backward (previous).</param>
        /// <returns>True if the specified item was found in the item pile.</returns>
        public bool FocusNextItem(bool forward)
        {
            // The current item is located by its Focused flag. With no FocusedItem the first item
            // is taken. Forward takes the item after the focused one; backward takes the one
            // before it. The method returns false with an empty list, at either end, or when no
            // item carries the flag.
            ItemView previousItem = null;
            bool takeNext = FocusedItem == null;

            foreach (var item in m_items)
            {
                if (takeNext)
                {
                    FocusedItem = item;
                    return true;
                }

                if (item.Focused)
                {
                    if (forward)
                    {
                        takeNext = true;
                    }
                    else
                    {
                        if (previousItem == null)
                        {
                            break;
                        }
                        else
                        {
                            FocusedItem = previousItem;
                            return true;
                        }
                    }
                }
                previousItem = item;
            }

            return false;
        }

        public override void InvalidateItem(Rectangle rect)
        {
            // Turns a content-coordinate rectangle into control coordinates before invalidating
            // it.
            rect.Offset(-Offset.X, -Offset.Y);
            Invalidate(rect);
        }

        /// <summary>
        /// Suspends painting the control untill the ResumeUpdate method is called. Useful to save processor time while multiple operations on the control.
        /// Multiple suspend method calls are handled corectly and there is no danger that ResumeUpdate will switch on painting, because Suspend wad sent multiple times.
        /// </summary>
        public void SuspendUpdate()
        {
            // Calls nest: each SuspendUpdate needs one matching ResumeUpdate.
            m_updateSuspended++;
        }

        /// <summary>
        /// Swiches on painting control. The same number of calls to the ResumeUpdate method must me made to switch painting on as there is
        /// calls to SuspendUpdate method to switch it off.
        /// </summary>
        public void ResumeUpdate()
        {
            // The repaint happens only when the count returns to zero. Refresh paints
            // synchronously, so changes made while suspended appear at once.
            if (--m_updateSuspended == 0)
            {
                Refresh();
            }
        }


        /// <summary>
        /// Ajusts the offset to make sure it never goes outside the limits of the scrolling regions. This method is reserved for derived classess.
        /// </summary>
        protected virtual Point AdjustOffset(Point value)
        {
            // Only the scroll axis is clamped to 0..m_maxOffset; the other coordinate passes
            // through unchanged. Before the first layout every offset becomes zero.
            if (m_fullRectangle.IsEmpty)
            {
                return Point.Empty;
            }

            if (Orientation == Orientation.Vertical)
            {
                if (value.Y < 0)
                {
                    value.Y = 0;
                }
                else if (value.Y > m_maxOffset)
                {
                    value.Y = m_maxOffset;
                }
            }
            else
            {
                if (value.X < 0)
                {
                    value.X = 0;
                }
                else if (value.X > m_maxOffset)
                {
                    value.X = m_maxOffset;
                }
            }

            return value;
        }


        /// <summary>
        /// Calculates the layout of the item pile and all of its items forcing it to call GetPreferredSize for all items.
        /// </summary>
        /// <param name="args">Paint arguments to be used for drawing operations.</param>
        protected virtual void LayoutItems(TemplatedPaintEventArgs args)
        {
            // Items are placed in content coordinates starting at 0,0, whatever the client
            // rectangle's position.
            Rectangle fullRect = Rectangle.Empty;
            Rectangle availableRect = ClientRectangle;
            availableRect.X = availableRect.Y = 0;
            // The scroll bar and one ColumnSpacing gap are taken from the cross axis. Example:
            // width 240, bar 20 and spacing 3 leave 217, never less than 0.
            if (ShowScrollbar)
            {
                if (Orientation == Orientation.Horizontal)
                {
                    availableRect.Height = Math.Max(0, availableRect.Height - ScrollBarWidth - ColumnSpacing);
                }
                else
                {
                    availableRect.Width = Math.Max(0, availableRect.Width - ScrollBarWidth - ColumnSpacing);
                }
            }
            if (Columns == 1)
            {
                // A single column stacks items one after another. LayoutItem advances workingRect
                // past each item.
                Rectangle workingRect = availableRect;
                for (int i = 0; i < m_items.Count; i++)
                {
                    ItemView item = m_items[i];
                    LayoutItem(args, item, ref workingRect);
                    fullRect = Rectangle.Union(fullRect, item.ClientRectangle);
                }
            }
            else
            {
                // Column lanes are equal. Example: width 300 with 3 columns and spacing 3 gives
                // (300 - 6) / 3 = 98, with lanes starting at X 0, 101 and 202; any remainder of
                // the division is left unused.
                Rectangle[] columns = new Rectangle[Columns];
                int currentColumn = 0;
                int columnLength = Orientation == Orientation.Vertical ? availableRect.Width : availableRect.Height;
                columnLength = (columnLength - ColumnSpacing * (Columns - 1)) / Columns;
                currentColumn = 0;
                for (; currentColumn < Columns; currentColumn++)
                {
                    columns[currentColumn] = availableRect;
                    if (Orientation == Orientation.Vertical)
                    {
                        columns[currentColumn].Width = columnLength;
                        columns[currentColumn].X += (columnLength + ColumnSpacing) * currentColumn;
                    }
                    else
                    {
                        columns[currentColumn].Height = columnLength;
                        columns[currentColumn].Y += (columnLength + ColumnSpacing) * currentColumn;

                    }
                }

                currentColumn = 0;
                int lastRowPosition = 0;
                foreach (ItemView item in m_items)
                {
                    // A spanning item covers all lanes. Its start is the largest lane position, so
                    // it sits below whichever lane has advanced furthest.
                    if (item.SpanColumns)
                    {
                        Rectangle spanRect = Rectangle.Empty;
                        if (Orientation == Orientation.Vertical)
                        {
                            spanRect.Offset(columns[0].Left, 0);
                            currentColumn = 0;
                            for (; currentColumn < Columns; currentColumn++)
                            {
                                if (spanRect.Right < columns[currentColumn].Right)
                                {
                                    spanRect.Width += columns[currentColumn].Right - spanRect.Right;
                                }

                                if (spanRect.Top < columns[currentColumn].Top)
                                {
                                    spanRect.Y = columns[currentColumn].Top;
                                    spanRect.Height = columns[currentColumn].Height;
                                }
                            }
                        }
                        else
                        {
                            spanRect.Offset(0, columns[0].Top);
                            currentColumn = 0;
                            for (; currentColumn < Columns; currentColumn++)
                            {
                                if (spanRect.Bottom < columns[currentColumn].Bottom)
                                {
                                    spanRect.Height += columns[currentColumn].Bottom - spanRect.Bottom;
                                }

                                if (spanRect.Left < columns[currentColumn].Left)
                                {
                                    spanRect.X = columns[currentColumn].Left;
                                    spanRect.Width = columns[currentColumn].Width;
                                }
                            }
                        }
                        // After the spanning item is placed, every lane restarts just past it and
                        // the next item goes into the first lane.
                        LayoutItem(args, item, ref spanRect);
                        if (Orientation == Orientation.Vertical)
                        {
                            currentColumn = 0;
                            for (; currentColumn < Columns; currentColumn++)
                            {
                                columns[currentColumn].Y = spanRect.Top;
                                columns[currentColumn].Height = spanRect.Height;
                            }
                            lastRowPosition = spanRect.Top;
                        }
                        else
                        {
                            currentColumn = 0;
                            for (; currentColumn < Columns; currentColumn++)
                            {
                                columns[currentColumn].X = spanRect.Left;
                                columns[currentColumn].Width = spanRect.Width;
                            }
                            lastRowPosition = spanRect.Left;
                        }
                        currentColumn = 0;
                    }
                    else
                    {
                        // Ordinary items fill the lanes round-robin. lastRowPosition tracks the
                        // furthest lane end seen so far.
                        LayoutItem(args, item, ref columns[currentColumn]);
                        lastRowPosition = Math.Max(lastRowPosition, Orientation == Orientation.Vertical ? columns[currentColumn].Y : columns[currentColumn].X);

                        currentColumn = (currentColumn + 1) % Columns;
                        // Unless rows are proportional, every lane is moved to the end of the
                        // tallest item once a row is complete, so the next row starts level. With
                        // ProportionalRows each lane advances independently.
                        if (currentColumn == 0 && !ProportionalRows)
                        {
                            if (Orientation == Orientation.Vertical)
                            {
                                currentColumn = 0;
                                for (; currentColumn < Columns; currentColumn++)
                                {
                                    columns[currentColumn].Height -= lastRowPosition - columns[currentColumn].Y;
                                    columns[currentColumn].Y = lastRowPosition;
                                }
                            }
                            else
                            {
                                currentColumn = 0;
                                for (; currentColumn < Columns; currentColumn++)
                                {
                                    columns[currentColumn].Width -= lastRowPosition - columns[currentColumn].X;
                                    columns[currentColumn].X = lastRowPosition;
                                }
                            }
                            currentColumn = 0;
                        }
                    }
                    fullRect = Rectangle.Union(fullRect, item.ClientRectangle);
                }
            }
            // The union with the available area makes the content at least one viewport long,
            // which keeps m_maxOffset from going negative.
            m_fullRectangle = Rectangle.Union(fullRect, availableRect);
            if (Orientation == Orientation.Horizontal)
            {
                // Example: content height 900 with an available height of 300 gives a maximum
                // offset of 600. With LockOnItem the maximum is instead the last item's leading
                // edge.
                m_maxOffset = (LockOnItem && m_items.Count > 0) ? m_items[m_items.Count - 1].ClientRectangle.Left : (m_fullRectangle.Width - availableRect.Width);
            }
            else
            {
                m_maxOffset = (LockOnItem && m_items.Count > 0) ? m_items[m_items.Count - 1].ClientRectangle.Top : (m_fullRectangle.Height - availableRect.Height);
            }
            if (ShowScrollbar)
            {
                // Runs only when the bar is shown, so the shaft from a hidden bar stays empty.
                UpdateScrollbarShaft();
            }
        }

        /// <summary>
        /// Calculates the size of all given items arranged in a particular way.
        /// </summary>
        protected virtual void LayoutItem(TemplatedPaintEventArgs args, ItemView item, ref Rectangle workingRect)
        {
            // The scroll-axis length is zeroed before measuring, so the item is constrained only
            // by the cross-axis extent of its lane.
            if (Orientation == Orientation.Horizontal)
            {
                workingRect.Width = 0;
            }
            else
            {
                workingRect.Height = 0;
            }

            Size preferredSize = item.GetPreferredSize(args, workingRect, Orientation);

            // A negative preferred dimension means "use the lane's". On the cross axis that fills
            // the lane; on the scroll axis it yields 0, because that length was just zeroed.
            Rectangle itemRect = new Rectangle(
                workingRect.Left, workingRect.Top,
                preferredSize.Width >= 0 ? preferredSize.Width : workingRect.Width,
                preferredSize.Height >= 0 ? preferredSize.Height : workingRect.Height
            );

            //Adjusting working rectangle.
            if (Orientation == Orientation.Vertical)
            {
                // Moves the lane start past the item plus RowSpacing. The remaining length is kept
                // at or above zero.
                int pos = itemRect.Height + RowSpacing;
                workingRect.Offset(0, pos);
                if (workingRect.Height < pos)
                {
                    workingRect.Height = 0;
                }
                else
                {
                    workingRect.Height -= pos;
                }
            }
            else
            {
                int pos = itemRect.Width + RowSpacing;
                workingRect.Offset(pos, 0);
                if (workingRect.Width < pos)
                {
                    workingRect.Width = 0;
                }
                else
                {
                    workingRect.Width -= pos;
                }
            }
            // The rectangle is assigned only after the lane has been advanced, in content
            // coordinates.
            item.ClientRectangle = itemRect;
        }

        protected override void OnBackColorChanged()
        {
            base.OnBackColorChanged();
            // Item image caches depend on colors, font and enabled state, so they are dropped
            // whenever any of these changes. The same applies to the three handlers below.
            FlushImageCaches();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            FlushImageCaches();
        }

        protected override void OnFontChanged()
        {
            base.OnFontChanged();
            FlushImageCaches();
        }

        protected override void OnForeColorChanged()
        {
            base.OnForeColorChanged();
            FlushImageCaches();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Gaining focus with nothing focused picks the first item. Otherwise the existing
            // focused item is marked focused again, since its flag was cleared on focus loss.
            if (FocusedItem == null)
            {
                FocusNextItem(true);
            }
            else
            {
                FocusedItem.Focused = true;
            }

            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            if (FocusedItem != null)
            {
                // Clears only the item's flag; FocusedItem itself is kept for when focus returns.
                FocusedItem.Focused = false;
            }

            base.OnLostFocus(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Desktop Windows Forms takes Left and Right as dialog keys; the list takes them itself.
            return keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Right:
                case Keys.Left:
                    // Right moves forward and Left moves back. At either end the key falls through
                    // to the base handler.
                    if (FocusNextItem(e.KeyCode == Keys.Right))
                    {
                        e.Handled = true;
                        break;
                    }
                    else
                    {
                        goto default;
                    }

                case Keys.Return:
                    if (FocusedItem != null)
                    {
                        // Return acts like a tap on the focused item: it toggles the item's
                        // selection in Automatic mode, then raises the click.
                        if (MultiSelect == MultiSelectMode.Automatic)
                        {
                            ToggleSelection(FocusedItem);
                        }
                        OnItemClick(FocusedItem);
                        e.Handled = true;
                        break;
                    }
                    else
                    {
                        goto default;
                    }

                default:
                    base.OnKeyDown(e);
                    break;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Taking focus on press lets keyboard navigation continue from where the user touched.
            if (TabStop)
            {
                Focus();
            } 

            // Any press halts a running fling at once. The flag remembers that this press was a
            // stop, so its release does not click.
            m_stoppingScrolling = (m_speed != 0);
            m_speed = 0;

            if (e.Button == MouseButtons.Left)
            {
                m_initialMousePosition = m_lastMousePosition = new Point(e.X, e.Y);

                // A press inside the shaft is bar scrolling and jumps immediately to the matching
                // offset. Anything else waits for movement to be classified.
                m_mouseMoveOperation = m_scrollShaftRectangle.Contains(m_lastMousePosition) ? MouseMoveOperation.BarScrolling : MouseMoveOperation.Undetermined;
                if (m_mouseMoveOperation == MouseMoveOperation.BarScrolling)
                {
                    Offset = m_targetOffset = ScrollOffset(Offset, e.X, e.Y);
                }
                else
                {
                    // Pinning the target to the current offset stops any ease-back that was in
                    // progress.
                    m_targetOffset = Offset;
                    m_mouseDownItem = GetItemAt(m_initialMousePosition);
                    if (m_mouseDownItem != null)
                    {
                        m_mouseDownItem.OnMouseDown(e);
                    }
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // When the list is horizontal the two deltas are swapped, so that yDelta is always the
            // scroll-axis movement and xDelta the cross-axis movement.
            if (m_mouseMoveOperation == MouseMoveOperation.Undetermined)
            {
                int yDelta = Math.Abs(m_initialMousePosition.Y - e.Y);
                int xDelta = Math.Abs(m_initialMousePosition.X - e.X);
                if (Orientation == Orientation.Horizontal)
                {
                    int t = yDelta;
                    yDelta = xDelta;
                    xDelta = t;
                }


                // Scrolling wins once scroll-axis movement exceeds two base units and either
                // sliding is off or that movement dominates. Sliding needs more than two base
                // units across the axis and an item under the press point. With no item there, the
                // state stays Undetermined.
                UpdateBaseUnitSize();
                if (AllowScrolling && yDelta > m_baseUnitSize * 2 && (!AllowSliding || yDelta > xDelta))
                {
                    m_mouseMoveOperation = MouseMoveOperation.TouchScrolling;
                }
                else if (AllowSliding && xDelta > m_baseUnitSize * 2)
                {
                    m_slidingItem = GetItemAt(m_initialMousePosition);
                    if (m_slidingItem != null)
                    {
                        FocusedItem = m_slidingItem;
                        m_mouseMoveOperation = MouseMoveOperation.SlidingItem;
                    }
                }
            }

            switch (m_mouseMoveOperation)
            {
                case MouseMoveOperation.BarScrolling:
                    // Moves outside the shaft are ignored, so the thumb stays where it last was.
                    if (m_scrollShaftRectangle.Contains(e.X, e.Y))
                    {
                        Offset = m_targetOffset = ScrollOffset(Offset, e.X, e.Y);
                    }
                    break;

                case MouseMoveOperation.TouchScrolling:

                    // The drag is applied unclamped, so the list can be pulled past its ends and
                    // eases back after release. The last per-move delta becomes the fling speed at
                    // release.
                    m_targetOffset = Offset;
                    if (Orientation == Orientation.Horizontal)
                    {
                        int delta = m_lastMousePosition.X - e.X;
                        m_speed = delta;
                        m_targetOffset.Offset(delta, 0);
                    }
                    else
                    {
                        int delta = m_lastMousePosition.Y - e.Y;
                        m_speed = delta;
                        m_targetOffset.Offset(0, delta);
                    }
                    m_lastMousePosition = new Point(e.X, e.Y);
                    Offset = m_targetOffset;

                    break;

                case MouseMoveOperation.SlidingItem:
                    // The slid item moves only across the scroll axis. Both its old and new areas
                    // are invalidated so no trace is left behind.
                    Rectangle newRect = m_slidingItem.ClientRectangle;
                    if (Orientation == Orientation.Vertical)
                    {
                        newRect.Offset(e.X - m_lastMousePosition.X, 0);
                    }
                    else
                    {
                        newRect.Offset(0, e.Y - m_lastMousePosition.Y);
                    }
                    InvalidateItem(m_slidingItem.ClientRectangle);
                    InvalidateItem(newRect);
                    m_slidingItem.ClientRectangle = newRect;
                    m_lastMousePosition = new Point(e.X, e.Y);

                    break;
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The pressed item is captured before it is cleared, because the Undetermined
                // branch below still needs it to deliver a click.
                ItemView mouseDownItem = m_mouseDownItem;
                if (m_mouseDownItem != null)
                {
                    m_mouseDownItem.OnMouseUp(e);
                    m_mouseDownItem = null;
                }

                switch (m_mouseMoveOperation)
                {
                    case MouseMoveOperation.SlidingItem:

                        // m_slidingItem is cleared before the event is raised. The slide distance
                        // is the total from press to last move.
                        ItemView slidingItem = m_slidingItem;
                        m_slidingItem = null;

                        Point delta = new Point(m_lastMousePosition.X - m_initialMousePosition.X, m_lastMousePosition.Y - m_initialMousePosition.Y);
                        OnItemSlide(slidingItem, delta);

                        // After the event the item is returned to its original position, unless a
                        // handler removed it from the list (its Parent is then null).
                        if (slidingItem.Parent != null)
                        {
                            Rectangle newRect = slidingItem.ClientRectangle;

                            if (Orientation == Orientation.Vertical)
                            {
                                newRect.Offset(-delta.X, 0);
                            }
                            else
                            {
                                newRect.Offset(0, -delta.Y);
                            }

                            InvalidateItem(slidingItem.ClientRectangle);
                            InvalidateItem(newRect);
                            slidingItem.ClientRectangle = newRect;
                        }

                        break;


                    case MouseMoveOperation.BarScrolling:
                        // Once the bar drag ends, the target is re-clamped and, with LockOnItem,
                        // snapped to an item.
                        UpdateTargetOffset();
                        break;

                    case MouseMoveOperation.TouchScrolling:
                        // A nonzero speed leaves the fling to ScrollBackInPlace, which sets the
                        // target itself when the fling stops.
                        if (m_speed == 0)
                        {
                            UpdateTargetOffset();
                        }
                        break;

                    case MouseMoveOperation.Undetermined:
                        // An unclassified press-and-release counts as a tap. It focuses the item,
                        // toggles its selection in Automatic mode and clicks it, unless the press
                        // only stopped a fling.
                        if (mouseDownItem != null && !m_stoppingScrolling)
                        {
                            FocusedItem = mouseDownItem;
                            if (MultiSelect == MultiSelectMode.Automatic)
                            {
                                ToggleSelection(mouseDownItem);
                            }
                            OnItemClick(mouseDownItem);
                        }
                        break;

                }

                m_initialMousePosition = m_lastMousePosition = Point.Empty;
                m_mouseMoveOperation = MouseMoveOperation.None;

                // Starts the fling or ease-back. OnPaint continues the animation now that the
                // state is None.
                ScrollBackInPlace();
            }

            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Each paint advances the animation by one step while no drag is active. The Offset
            // change inside invalidates again, until the target is reached or the fling stops.
            if (m_mouseMoveOperation == MouseMoveOperation.None)
            {
                ScrollBackInPlace();
            }
        }

        Size m_lastSize = Size.Empty;

        protected override void OnResize(EventArgs e)
        {
            // Layout is cleared only when the size really changed, so a resize event with the same
            // size keeps the existing layout.
            if (m_lastSize != Size)
            {
                m_fullRectangle = Rectangle.Empty;
                m_lastSize = Size;
            }
            base.OnResize(e);
        }

        protected override void DrawBackground(TemplatedPaintEventArgs args)
        {
            // Layout runs here, inside painting, because measuring items needs the paint
            // arguments. It must precede the thumb update, which reads the shaft and m_maxOffset.
            if (m_fullRectangle.IsEmpty)
            {
                LayoutItems(args);
            }

            // The thumb follows the current Offset, so it is recomputed on every paint.
            UpdateScrollbarThumb();

            args.Graphics.Clear(BackColor);

            if (BackgroundTemplate != null)
            {
                Tools.DrawTemplate(args, BackgroundTemplate, BackgroundMargins, BackgroundStretchHorizontally, BackgroundStretchVertically, ClientRectangle);
            }

            if (ShowScrollbar)
            {
                if (!m_scrollShaftRectangle.IsEmpty)
                {
                    using (Pen p = new Pen(ScrollBarColor))
                    {
                        args.Graphics.DrawRectangle(p, m_scrollShaftRectangle);
                    }

                    if (!m_scrollThumbRectangle.IsEmpty)
                    {
                        // A thumb pattern image is tiled as a texture; without one the bar color
                        // is used.
                        using (Brush brush = ScrollThumbPattern != null ? (Brush)new TextureBrush(ScrollThumbPattern) : (Brush)new SolidBrush(ScrollBarColor))
                        {
                            args.Graphics.FillRectangle(brush, m_scrollThumbRectangle);
                        }
                    }
                }
            }
        }

        protected override void DrawForeground(TemplatedPaintEventArgs args)
        {
            // Shifting the transform by the scroll offset lets items draw in content coordinates.
            // GDI+ refuses drawing on a Graphics whose HDC is held, so no viewport origin is set.
            args.Graphics.TranslateTransform(-Offset.X, -Offset.Y);
            try
            {

                // The clip and client rectangles are shifted into content coordinates so they can
                // be compared with item rectangles. When the clip is empty, the whole client area
                // decides visibility.
                Rectangle clip = args.ClipRectangle;
                Rectangle cli = args.ClientRectangle;
                {
                    clip.Offset(Offset.X, Offset.Y);
                    cli.Offset(Offset.X, Offset.Y);

                    foreach (ItemView item in m_items)
                    {
                        if (clip.IsEmpty && cli.IntersectsWith(item.ClientRectangle) || clip.IntersectsWith(item.ClientRectangle))
                        {
                            // The string format is reset before each item, because an item's
                            // drawing may change it for the next.
                            args.StringFormat.Alignment = StringAlignment.Near;
                            args.StringFormat.LineAlignment = StringAlignment.Near;
                            args.StringFormat.FormatFlags = StringFormatFlags.NoWrap;
                            item.DrawItem(args);
                        }
                        else
                        {
                            // Items that are not visible drop their image caches, so memory stays
                            // bounded by what is on screen.
                            item.FlushImageCache();
                        }
                    }
                }
            }
            finally
            {
                args.Graphics.ResetTransform();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are detached first, so clearing the list does not run this control's
                // removal logic on items that are already disposed.
                m_items.ItemAdded -= Items_ItemAdded;
                m_items.ItemRemoved -= Items_ItemRemoved;
                m_selectedItems.ItemAdded -= SelectedItems_ItemAdded;
                m_selectedItems.ItemRemoved -= SelectedItems_ItemRemoved;
                
                foreach (var item in m_items)
                {
                    item.Dispose();
                }
                m_items.Clear();
            }
            base.Dispose(disposing);
        }

        private void FlushImageCaches()
        {
            foreach (ItemView item in m_items)
            {
                item.FlushImageCache();
            }
        }

        /// <summary>
        /// Maps a pointer position in the shaft to an offset by centring the thumb on the pointer.
        /// Example: shaft top 0 and height 200, thumb 50, m_maxOffset 600; y 100 gives (100 - 25) /
        /// 150 = 0.5, so the offset is 300. If the thumb fills the shaft, the offset is returned
        /// unchanged.
        /// </summary>
        private Point ScrollOffset(Point offset, int x, int y)
        {
            if (Orientation == Orientation.Horizontal)
            {
                if (m_scrollShaftRectangle.Width > m_scrollThumbRectangle.Width)
                {
                    float proportion = (float)(x - m_scrollShaftRectangle.Left - m_scrollThumbRectangle.Width / 2)
                        / (float)(m_scrollShaftRectangle.Width - m_scrollThumbRectangle.Width);
                    proportion = Math.Min(1, Math.Max(0, proportion));
                    // The thumb-centre proportion is applied to the scroll range, so the end of
                    // the shaft shows the end of the content.
                    offset.X = (int)Math.Floor(m_maxOffset * proportion);
                }
            }
            else
            {
                if (m_scrollShaftRectangle.Height > m_scrollThumbRectangle.Height)
                {
                    float proportion = (float)(y - m_scrollShaftRectangle.Top - m_scrollThumbRectangle.Height / 2)
                        / (float)(m_scrollShaftRectangle.Height - m_scrollThumbRectangle.Height);
                    proportion = Math.Min(1, Math.Max(0, proportion));
                    offset.Y = (int)Math.Floor(m_maxOffset * proportion);
                }
            }
            return offset;

        }

        private void ScrollBackInPlace()
        {
            // Without a fling, the offset closes a third of the remaining distance each step and
            // snaps once within 5 pixels. Example: 0 toward 100 goes to 33, then 55, then 70, and
            // so on, then lands on 100.
            if (m_speed == 0)
            {
                if (m_offset != m_targetOffset)
                {
                    int deltaX = m_targetOffset.X - m_offset.X;
                    int deltaY = m_targetOffset.Y - m_offset.Y;

                    Point p = m_offset;

                    if (deltaX < 5 && deltaX > -5)
                    {
                        p.X = m_targetOffset.X;
                    }
                    else
                    {
                        p.X += deltaX / 3;
                    }

                    if (deltaY < 5 && deltaY > -5)
                    {
                        p.Y = m_targetOffset.Y;
                    }
                    else
                    {
                        p.Y += deltaY / 3;
                    }

                    Offset = p;
                }
            }
            else
            {
                // A fling is capped at twice LineHeight per step in either direction.
                m_speed = Math.Sign(m_speed) * Math.Min(Math.Abs(m_speed), LineHeight * 2);

                Point p = m_offset;
                if (Orientation == Orientation.Horizontal)
                {
                    p.X += (int)m_speed;
                }
                else
                {
                    p.Y += (int)m_speed;
                }
                // Each fling step is clamped, so a fling never overshoots. The fling ends when
                // Momentum is 1 or less, when speed falls below 5, or when clamping stops movement
                // at a bound. Example at Momentum 50: speeds of 40, then about 34, then 29 decay
                // until below 5.
                p = AdjustOffset(p);
                if (Momentum <= 1 || (m_speed < 5 && m_speed > -5) || p == m_offset)
                {
                    m_speed = 0;
                    UpdateTargetOffset();
                }
                else
                {
                    m_speed *= (float)Math.Log10(Momentum) / 2;
                }

                Offset = p;
            }
        }

        private void UpdateScrollbarShaft()
        {
            // The shaft hugs the right edge (vertical) or the bottom edge (horizontal),
            // ScrollBarWidth thick. It is one pixel short on both axes so the outline drawn with
            // DrawRectangle stays inside the control. If the bar is wider than the client area, it
            // spans the whole cross axis.
            m_scrollShaftRectangle = ClientRectangle;
            if (Orientation == Orientation.Horizontal)
            {
                if (ScrollBarWidth < m_scrollShaftRectangle.Height)
                {
                    m_scrollShaftRectangle.Offset(0, m_scrollShaftRectangle.Height - ScrollBarWidth - 1);
                    m_scrollShaftRectangle.Height = ScrollBarWidth;
                }
                m_scrollShaftRectangle.Width -= 1;
            }
            else
            {
                if (ScrollBarWidth < m_scrollShaftRectangle.Width)
                {
                    m_scrollShaftRectangle.Offset(m_scrollShaftRectangle.Width - ScrollBarWidth - 1, 0);
                    m_scrollShaftRectangle.Width = ScrollBarWidth;
                }
                m_scrollShaftRectangle.Height -= 1;
            }
        }

        private void UpdateScrollbarThumb()
        {
            // Thumb length is the shaft length minus the scroll range, but never below two base
            // units. Example: a shaft of 199, m_maxOffset 600 and base unit 5 give a thumb of 10.
            // At Offset 300 it sits 300 * 189 / 600 = 94 pixels down.
            m_scrollThumbRectangle = m_scrollShaftRectangle;
            UpdateBaseUnitSize();
            if (Orientation == Orientation.Horizontal)
            {
                // An empty layout along the scroll axis hides the thumb.
                if (m_fullRectangle.Width == 0)
                {
                    m_scrollThumbRectangle = Rectangle.Empty;
                    return;
                }

                // With nothing to scroll, the thumb fills the shaft. This also avoids dividing by
                // m_maxOffset below.
                if (m_maxOffset == 0)
                {
                    m_scrollThumbRectangle.Width = m_scrollShaftRectangle.Width;
                    m_scrollThumbRectangle.Offset(Offset.X, 0);
                    return;
                }

                m_scrollThumbRectangle.Width = Math.Max(m_scrollShaftRectangle.Width - m_maxOffset, m_baseUnitSize * 2);
                m_scrollThumbRectangle.Offset(
                    Offset.X * (m_scrollShaftRectangle.Width - m_scrollThumbRectangle.Width) / m_maxOffset,
                    0);
            }
            else
            {
                if (m_fullRectangle.Height == 0)
                {
                    m_scrollThumbRectangle = Rectangle.Empty;
                    return;
                }

                if (m_maxOffset == 0)
                {
                    m_scrollThumbRectangle.Height = m_scrollShaftRectangle.Height;
                    m_scrollThumbRectangle.Offset(0, Offset.Y);
                    return;
                }

                m_scrollThumbRectangle.Height = Math.Max(m_scrollShaftRectangle.Height - m_maxOffset, m_baseUnitSize * 2);
                m_scrollThumbRectangle.Offset(
                    0,
                    Offset.Y * (m_scrollShaftRectangle.Height - m_scrollThumbRectangle.Height) / m_maxOffset);

            }
        }

        private void UpdateTargetOffset()
        {
            // The target starts as the current offset clamped into range.
            m_targetOffset = AdjustOffset(Offset);
            if (LockOnItem)
            {
                // The search starts at 65535 on both axes. An item replaces the best only if its
                // distance is no larger on both axes, so ties go to the later item. Example:
                // offset Y 130 with items at Y 0, 100 and 200 (all X 0) gives errors 130, 30 and
                // -70; the item at 100 wins and becomes the target. If no item qualifies, the
                // clamped target stands.
                Point error = new Point(65535, 65535);
                foreach (ItemView item in Items)
                {
                    Point itemError = new Point(m_targetOffset.X - item.ClientRectangle.X, m_targetOffset.Y - item.ClientRectangle.Y);
                    if (Math.Abs(itemError.X) <= Math.Abs(error.X) && Math.Abs(itemError.Y) <= Math.Abs(error.Y))
                    {
                        error = itemError;
                    }
                }
                if (error.X != 65535)
                {
                    m_targetOffset.X -= error.X;
                    m_targetOffset.Y -= error.Y;
                }
            }

        }

        private void UpdateBaseUnitSize()
        {
            if (m_baseUnitSize == 0)
            {
                // One base unit is 1/48 of the shorter side of the primary screen. Example: a 480
                // by 800 screen gives 10, so a gesture needs more than 20 pixels of movement and
                // the thumb is at least 20 pixels long.
                m_baseUnitSize = Math.Min(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height) / 48;
            }

        }

        private void Items_ItemAdded(object sender, NotifyListEventArgs<ItemView> args)
        {
            // A new item gets this control as its Parent, and the layout is rebuilt on the next
            // paint.
            args.Item.Parent = this;
            m_fullRectangle = Rectangle.Empty;
            RefreshIf();
        }

        private void Items_ItemRemoved(object sender, NotifyListEventArgs<ItemView> args)
        {
            // When the focused item is removed, focus moves to the item now at the same index, or
            // to the previous one if the removed item was last. Example: removing index 2 of 3
            // leaves two items and focuses index 1. An index of -1 or an emptied list clears
            // focus.
            if (args.Item == FocusedItem)
            {
                if (m_items.Count == 0)
                {
                    FocusedItem = null;
                }
                else if (args.Index != -1)
                {
                    FocusedItem = args.Index < m_items.Count ? m_items[args.Index] : m_items[args.Index - 1];
                }
                else
                {
                    FocusedItem = null;
                }
            }

            // The removed item is also dropped from the selection, which resets its Selected flag.
            if (args.Item.Selected)
            {
                SelectedItems.Remove(args.Item);
            }
            args.Item.Parent = null;
            if (m_items.Count == 0)
            {
                // Once the list is empty, both offsets are reset through the fields directly, so
                // no Scrolling event is raised.
                m_offset = m_targetOffset = Point.Empty;
            }
            m_fullRectangle = Rectangle.Empty;
            RefreshIf();
        }

        private void RefreshIf()
        {
            // The single gate for all property-driven repaints while SuspendUpdate is in effect.
            if (m_updateSuspended == 0)
            {
                Invalidate();
            }
        }

        private void ToggleSelection(ItemView item)
        {
            try
            {
                // Membership is decided by the item's Selected flag, which the selection list's
                // handlers keep in step with the list.
                if (item.Selected)
                {
                    SelectedItems.Remove(item);
                }
                else
                {
                    SelectedItems.Add(item);
                }
            }
            catch { /* event handler excpetion */}
        }
    }
}
