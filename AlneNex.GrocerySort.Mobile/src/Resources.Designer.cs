namespace AlneNex.GrocerySort.Mobile {
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class Resources {

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources() {
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AlneNex.GrocerySort.Mobile.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap Bubble {
			get {
				object obj = ResourceManager.GetObject("Bubble", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap BubbleDark {
			get {
				object obj = ResourceManager.GetObject("BubbleDark", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap BubbleDarkGlass {
			get {
				object obj = ResourceManager.GetObject("BubbleDarkGlass", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap BubbleGlass {
			get {
				object obj = ResourceManager.GetObject("BubbleGlass", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap Button {
			get {
				object obj = ResourceManager.GetObject("Button", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap ButtonFocused {
			get {
				object obj = ResourceManager.GetObject("ButtonFocused", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap ButtonPressed {
			get {
				object obj = ResourceManager.GetObject("ButtonPressed", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap Checked20 {
			get {
				object obj = ResourceManager.GetObject("Checked20", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap Checked40 {
			get {
				object obj = ResourceManager.GetObject("Checked40", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap Down20 {
			get {
				object obj = ResourceManager.GetObject("Down20", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap Down40 {
			get {
				object obj = ResourceManager.GetObject("Down40", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Icon GrocerySort {
			get {
				object obj = ResourceManager.GetObject("GrocerySort", resourceCulture);
				return ((System.Drawing.Icon)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap GrocerySortImage {
			get {
				object obj = ResourceManager.GetObject("GrocerySortImage", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap Less {
			get {
				object obj = ResourceManager.GetObject("Less", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap More {
			get {
				object obj = ResourceManager.GetObject("More", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap Mosaik {
			get {
				object obj = ResourceManager.GetObject("Mosaik", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap Plus20 {
			get {
				object obj = ResourceManager.GetObject("Plus20", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap Plus40 {
			get {
				object obj = ResourceManager.GetObject("Plus40", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap Unchecked20 {
			get {
				object obj = ResourceManager.GetObject("Unchecked20", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap Unchecked40 {
			get {
				object obj = ResourceManager.GetObject("Unchecked40", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap Up20 {
			get {
				object obj = ResourceManager.GetObject("Up20", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bmp")]
		internal static System.Drawing.Bitmap Up40 {
			get {
				object obj = ResourceManager.GetObject("Up40", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
	}
}
