using System.Collections.Generic;
using UnityEngine;

namespace Common
{
	/// <summary>
	/// Hands out material ids in order of first use; a name not met before gets a new Material
	/// named after it.
	/// </summary>
	public static class MaterialManager
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
		static readonly List<Material> materials = new List<Material>();

		public static int GetMaterialId(string name)
		{
			int id;
			if (!ids.TryGetValue(name, out id))
			{
				id = materials.Count;
				materials.Add(new Material { name = name });
				ids.Add(name, id);
			}
			return id;
		}

		public static Material GetMaterial(int id)
		{
			return materials[id];
		}

		public static Material GetMaterial(string name)
		{
			return GetMaterial(GetMaterialId(name));
		}
	}
}
