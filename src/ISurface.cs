/*
 * Gives a surface kind its Material and its name.
 */
using UnityEngine;

namespace Common
{
	public interface ISurface
	{
		Material Material { get; }
		string Name { get; }
	}
}
