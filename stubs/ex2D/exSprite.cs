// Stand-in for the ex2D sprite plug-in (exAtlas, exSprite), not the plug-in itself: an atlas holds
// sprite names, and a sprite shows one of them by index at a scale.
using System;
using UnityEngine;

public class exAtlas : UnityEngine.Object
{
	public string[] names = new string[0];

	/// <summary>-1 when the atlas has no sprite of that name.</summary>
	public int GetIndexByName (string name)
	{
		return Array.IndexOf(names, name);
	}
}

public class exSprite : MonoBehaviour
{
	public exAtlas atlas;
	public int index = -1;
	public Vector2 scale = new Vector2(1, 1);

	public void SetSprite (exAtlas atlas, int index)
	{
		this.atlas = atlas;
		this.index = index;
	}
}
