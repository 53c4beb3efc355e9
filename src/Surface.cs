/*
 * A surface backed by an integer material id, which the string constructor resolves once through
 * MaterialManager. Name and Material are fetched from that id on every access. Equality, hashing,
 * comparison and the operators all use only the id, so two surfaces built from names that map to
 * the same id are equal.
 */
using System;
using UnityEngine;

namespace Common
{
	public struct Surface : ISurface
	{
		/// <summary>
		/// These presets run their name lookups when the type is first initialized; the string
		/// passed, not the field name, is what gets looked up.
		/// </summary>
		public static readonly Surface Default = new Surface("Default");
		public static readonly Surface Terrain = new Surface("Terrain");
		public static readonly Surface CedarWood = new Surface("CedarWood");
		public static readonly Surface Caps = new Surface("WoodCaps");
		public static readonly Surface Bark = new Surface("Bark");
		public static readonly Surface BirchBark = new Surface("BirchBark");
		public static readonly Surface Marble = new Surface("Marble");
		public static readonly Surface Stone = new Surface("Stone");
		public static readonly Surface Steel = new Surface("Steel");
		public static readonly Surface Blue = new Surface("Blue");
		public static readonly Surface Magenta = new Surface("Magenta");

		public int MaterialId { get; }
		/// <summary>
		/// The name comes from the resolved material rather than being stored, so it is whatever
		/// the material reports.
		/// </summary>
		public string Name { get { return Material.name; } }
		public Material Material { get { return MaterialManager.GetMaterial(MaterialId); } }

		public Surface(int materialId)
		{
			MaterialId = materialId;
		}

		public Surface(string name)
		{
			MaterialId = MaterialManager.GetMaterialId(name);
		}

		public int CompareTo(Surface other)
		{
			return MaterialId.CompareTo(other.MaterialId);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			return obj is Surface && Equals((Surface)obj);
		}

		public bool Equals(Surface other)
		{
			return MaterialId == other.MaterialId;
		}

		public override int GetHashCode()
		{
			// Using the id as the hash keeps hashing consistent with Equals.
			return MaterialId;
		}

		public static bool operator ==(Surface a, Surface b)
		{
			return a.MaterialId == b.MaterialId;
		}

		public static bool operator !=(Surface a, Surface b)
		{
			return a.MaterialId != b.MaterialId;
		}

		public override string ToString()
		{
			return string.Format("[Surface: {0}]", Name);
		}
	}
}
