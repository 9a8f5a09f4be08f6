using System.Drawing;

namespace AlneNex.Windows.Forms.Mobile
{
	/// <summary>
	/// An image field that shows its checked or its unchecked image by its Value.
	/// </summary>
	public class ToggleField : ImageField
	{
		private Image m_uncheckedImage;
		private Image m_checkedImage;

		public ToggleField(bool value, Image uncheckedImage, Image checkedImage) : base(null)
		{
			m_uncheckedImage = uncheckedImage;
			m_checkedImage = checkedImage;
			this.Value = value;
		}

		public bool Value { get; set; }

		/// <summary>
		/// Gets the image of the current value. Assignments are ignored, because the image always
		/// follows Value.
		/// </summary>
		public override Image Image
		{
			get { return Value ? m_checkedImage : m_uncheckedImage; }
			set { }
		}
	}
}
