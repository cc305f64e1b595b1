/*
 * A value key that identifies a font by family name, size and style, so equal fonts can share one
 * cached wrapper.
 */
using System;
using System.Drawing;

namespace ZenveNo.IaGraph
{
	internal struct FontIdentifier
	{
		private string familyName;
		private float size;
		private FontStyle style;

		public string FamilyName
		{
			get { return familyName; }
		}

		public float Size
		{
			get { return size; }
		}

		public FontStyle Style
		{
			get { return style; }
		}

		public FontIdentifier(Font masterFont)
		{
			this.familyName = masterFont.FontFamily.Name;
			this.size = masterFont.Size;
			this.style = masterFont.Style;
		}

		/// <summary>
		/// Any object that is not a FontIdentifier compares unequal through the caught cast
		/// exception.
		/// </summary>
		public override bool Equals(object obj)
		{
			try
			{
				FontIdentifier id = (FontIdentifier)obj;
				return (id.familyName == this.familyName) &&
					(id.size == this.size) && (id.style == this.style);
			}
			catch (InvalidCastException)
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			// The size is truncated, so sizes 10.25 and 10.5 with the same family and style hash
			// alike, while Equals still tells them apart.
			return (familyName.GetHashCode()) ^ ((int)size) ^ ((int)style);
		}
	}
}
