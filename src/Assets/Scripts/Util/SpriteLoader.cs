/*
 * Loads a Sprite asset from a Resources path; the result is null if no sprite exists there.
 */
using UnityEngine;

public static class SpriteLoader
{
	public static Sprite LoadSprite(string path)
	{
		return Resources.Load<Sprite> (path);
	}
}
