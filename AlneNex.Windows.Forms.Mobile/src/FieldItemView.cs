/*
 * Hosts a list of Field objects inside an item view, lays them out within padded bounds and paints
 * them over the base item's content. Mouse input is converted to coordinates relative to the
 * padded area and hit-tested against each field's RelativeRectangle. The hit field is then offered
 * to the field hooks, and a field that claims a press stops the base mouse handling until the
 * matching release. Adding or removing fields raises FieldsChanged, which a host can use to mark
 * its layout stale. GetPreferredSize sets the field rectangles that drawing and hit testing rely
 * on.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AlneNex.Windows.Forms.Mobile
{
	public class FieldItemView : ItemView
	{
		#region Fields (6)

		
		
		/// <summary>
		/// These shared defaults are read only when an instance is constructed, so changing
		/// DefaultHorizontalPadding or DefaultVerticalPadding later leaves existing views
		/// unchanged; both start at zero.
		/// </summary>
		private static int s_defaultHorizontalPadding;
		
		private static int s_defaultVerticalPadding;
		
		private NotifyList<Field> m_fields = new NotifyList<Field>();
		
		private int m_horizontalPadding = DefaultHorizontalPadding;
		
		/// <summary>
		/// Set when a field's OnFieldDown claims a press; while it is set, the base move and up
		/// handlers are skipped, and OnMouseUp clears it.
		/// </summary>
		private bool m_preventMouseEvents;
		
		private int m_verticalPadding = DefaultVerticalPadding;
		private System.EventHandler m_eventFieldsChanged;
		#endregion Fields

		#region Constructors (1)

		public FieldItemView(params Field[] fields)
		{
			if (fields != null) {
				m_fields.AddRange(fields);
			}
			// Subscribed after AddRange so the fields passed to the constructor do not raise
			// FieldsChanged.
			m_fields.ItemAdded+=new NotifyListEventHandler<Field>(OnFieldsChanged);
			m_fields.ItemRemoved+=new NotifyListEventHandler<Field>(OnFieldsChanged);
		}

		#endregion Constructors
		
 		#region Methods (9)

		
		/// <summary>
		/// Return true to claim the press, which suppresses the base mouse handling until the
		/// release.
		/// </summary>
		protected virtual bool OnFieldDown(FieldMouseEventArgs args)
		{
			return false;
		}

		protected virtual void OnFieldMove(FieldMouseEventArgs args)
		{ }

		protected virtual void OnFieldUp(FieldMouseEventArgs args)
		{ }

		
		protected internal override void OnMouseDown(MouseEventArgs e)
		{
			m_preventMouseEvents=false;
			// Converts to the padded field space used by RelativeRectangle; for example, with
			// client origin (0,0) and padding 4, a press at (10,10) is tested at (6,6).
			int mx = e.X - ClientRectangle.X - HorizontalPadding;
			int my = e.Y - ClientRectangle.Y - VerticalPadding;
			Field field = FindHit(mx, my);
			if(field!=null && OnFieldDown(new FieldMouseEventArgs(field,e.Button, e.X,e.Y, mx,my))) {
				m_preventMouseEvents=true;
				return;
			}
			base.OnMouseDown(e);
		}

		protected internal override void OnMouseMove(MouseEventArgs e)
		{
			// The field move and up hooks run whatever m_preventMouseEvents holds; only the base
			// handlers are gated by it.
			if(!Parent.IsMoving) {
				int mx = e.X - ClientRectangle.X - HorizontalPadding;
				int my = e.Y - ClientRectangle.Y - VerticalPadding;
				Field field=FindHit(mx,my);
				if(field!=null) {
					OnFieldMove(new FieldMouseEventArgs(field,e.Button, e.X,e.Y, mx,my));
				}
			}
			if(!m_preventMouseEvents) {
				base.OnMouseMove(e);
			}
		}

		protected internal override void OnMouseUp(MouseEventArgs e)
		{
			try {
				if(!Parent.IsMoving) {
					int mx = e.X - ClientRectangle.X - HorizontalPadding;
					int my = e.Y - ClientRectangle.Y - VerticalPadding;
					Field field=FindHit(mx,my);
					if(field!=null) {
						OnFieldUp(new FieldMouseEventArgs(field,e.Button, e.X,e.Y, mx,my));
					}
				}
				if(!m_preventMouseEvents) {
					base.OnMouseUp(e);
				}
			}
			finally {
				// Cleared in finally so a hook that throws cannot leave later presses suppressed.
				m_preventMouseEvents=false;
			}
		}

		protected virtual void OnFieldsChanged(object sender, NotifyListEventArgs<Field> args)
		{
			// Copied to a local so that a removal between the null check and the call cannot leave
			// a null delegate to invoke.
			System.EventHandler eventFieldsChanged=m_eventFieldsChanged;
			if(eventFieldsChanged!=null) {
				eventFieldsChanged(this,System.EventArgs.Empty);
			}
		}

		
		protected override void Dispose(bool disposing)
		{
			m_fields.Clear();
			base.Dispose (disposing);
		}

		internal event System.EventHandler FieldsChanged {
		    // The synchronized accessors lock on the instance while combining or removing
		    // delegates.
		    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		    add {
				m_eventFieldsChanged+=value;
			}
    		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		    remove {
				m_eventFieldsChanged-=value;
			}
		}
		
		protected internal override Size GetPreferredSize(TemplatedPaintEventArgs args, Rectangle workingRect, Orientation orientation)
		{
			// Reduce workingRect by padding amount
			workingRect.X=0;
			workingRect.Y=0;
			// Padding is taken from both sides and floored at zero; for example, width 100 with
			// padding 4 leaves 92.
			workingRect.Width=System.Math.Max(0, workingRect.Width - (HorizontalPadding*2));
			workingRect.Height=System.Math.Max(0, workingRect.Height - (VerticalPadding*2));
			// A zero dimension becomes int.MaxValue, so clipping leaves that direction unbounded
			// rather than collapsing every field to nothing.
			Rectangle clipRect=new Rectangle(0,0,(workingRect.Width==0?int.MaxValue:workingRect.Width),(workingRect.Height==0?int.MaxValue:workingRect.Height));
			Size fieldSize;
			foreach(Field field in m_fields) {
				// Each field lays out in the rectangle returned by the previous one, clipped to
				// the padded area, and its own rectangle is clipped to that area as well.
				workingRect=Tools.ClipRectangle(field.Layout(args,this, orientation,workingRect),clipRect);
				field.RelativeRectangle=Tools.ClipRectangle(field.RelativeRectangle,clipRect);
			}
			{
				Rectangle fieldArea=workingRect;
				// The second pass runs from last to first, threading the area each AdjustLayout
				// returns, and padding is added back on both sides to give the outer size.
				for(int i=m_fields.Count-1; i>=0; i--) {
					fieldArea=m_fields[i].AdjustLayout(workingRect,fieldArea,orientation);
				}
				fieldSize=new Size(fieldArea.Width + (HorizontalPadding*2), fieldArea.Height + (VerticalPadding*2));
			}
			return fieldSize;
		}

		protected override void DrawTopLayer(TemplatedPaintEventArgs args)
		{
			// The image, when one is set, goes under the fields.
			base.DrawTopLayer(args);
			foreach(Field field in m_fields) {
				Rectangle r=field.RelativeRectangle;
				// This is the inverse of the mouse translation: field rectangles move from padded
				// field space to control coordinates.
				r.Offset(ClientRectangle.X+HorizontalPadding,ClientRectangle.Y+VerticalPadding);
				field.Draw(args, r, this);
			}
		}
		#endregion Methods
		
 		#region Properties (4)

		
		public static int DefaultHorizontalPadding {
			get { return s_defaultHorizontalPadding; }
			set { s_defaultHorizontalPadding = value; }
		}
		
		public static int DefaultVerticalPadding {
			get { return s_defaultVerticalPadding; }
			set { s_defaultVerticalPadding = value; }
		}

		/// <summary>
		/// Returns the live list, so adding or removing through it raises FieldsChanged.
		/// </summary>
		public IList<Field> Fields {
			get {
				return m_fields;
			}
		}

		public int HorizontalPadding {
			get { return m_horizontalPadding; }
			set {
				// Negative values are clamped to zero.
				if (value < 0) {
					value = 0;
				}
				if(value!=m_horizontalPadding) {
					m_horizontalPadding = value;
				}
			}
		}

		public int VerticalPadding {
			get { return m_verticalPadding; }
			set {
				if (value < 0) {
					value = 0;
				}
				if(value!=m_verticalPadding) {
					m_verticalPadding = value;
				}
			}
		}

		#endregion Properties
		
 		#region Support methods (1)

		// Private Methods (1) 

		
		private Field FindHit(int x, int y)
		{
			Field hit=null;
			foreach(Field field in Fields) {
				if(field.RelativeRectangle.Contains(x,y)) {
					// A docked field under the point is returned at once; among undocked fields,
					// the first one in list order is kept as the fallback.
					if(field.Dock==DockStyle.None) {
						if(hit==null) {
							hit=field;
						}
					}
					else {
						return field;
					}
				}
			}
			return hit;
		}

		#endregion Support methods
	}
}
