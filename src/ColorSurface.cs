/*
 * A surface value identified only by a color name. The material is looked up by that name on every
 * Material access, and Equals and GetHashCode both compare the name.
 */
using UnityEngine;

namespace Common
{
	public struct ColorSurface : ISurface
	{
		readonly string colorName;

		public static readonly ColorSurface Default = new ColorSurface("Default");

		public Material Material { get { return MaterialManager.GetMaterial(colorName); } }

		public string Name { get { return colorName; } }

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
			return colorName.GetHashCode();
		}

		/// <summary>
		/// Returning this hands back a copy, because the type is a struct.
		/// </summary>
		public ColorSurface Clone() { return this; }
	}
}
