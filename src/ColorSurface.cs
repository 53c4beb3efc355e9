using UnityEngine;

namespace Common
{
	public struct ColorSurface : ISurface
	{
		readonly string colorName;

		/// <summary>
		/// Never assigned here, so it holds a null colorName; GetHashCode on it throws.
		/// </summary>
		public static ColorSurface Default;

		public Material Material { get { return MaterialManager.GetMaterial(colorName); } }

		/// <summary>
		/// This bracketed text is what Polygon.Save writes as the surface attribute.
		/// </summary>
		public string Name { get { return string.Format("[Surface: {0}]", colorName); } }

		public ColorSurface(string colorName)
		{
			this.colorName = colorName;
		}

		public bool Equals(ColorSurface other)
		{
			return colorName == other.colorName;
		}

		public override bool Equals(object other)
		{
			if (other == null)
				return false;

			return other is ColorSurface && Equals((ColorSurface)other);
		}

		public override int GetHashCode()
		{
			// Throws when colorName is null.
			return colorName.GetHashCode();
		}

		/// <summary>
		/// A struct is copied on return, so returning this yields an independent copy.
		/// </summary>
		public ColorSurface Clone() { return this; }
	}
}
