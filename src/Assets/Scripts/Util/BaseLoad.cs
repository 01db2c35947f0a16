/*
 * Loads images from the streaming assets folder at runtime, turns each one into a centered sprite
 * and swaps it into a UI Image or a SpriteRenderer. Both public coroutines wait on loadSprite,
 * then pass the old sprite to freeTexture before assigning the new one. A static set shared by
 * every instance records the textures created here. freeTexture destroys a texture only if it is
 * in that set, so textures from other sources are left alone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BaseLoad : MonoBehaviour
{
	private static HashSet<Texture2D> m_loadedTextures = new HashSet<Texture2D> ();

	public IEnumerator LoadSpriteAndReplace(string path, Image image, bool setNativeSize = false, Action<Texture2D> onLoaded = null)
	{
		Sprite sprite = null;
		// On a failed load the callback never runs, so sprite stays null, the target keeps its old
		// sprite and onLoaded receives null.
		yield return loadSprite (path, s => sprite = s);

		if (sprite != null)
		{
			freeTexture (image.sprite);
			image.sprite = sprite;
			if (setNativeSize) image.SetNativeSize ();
		}
		if (onLoaded != null) onLoaded (sprite != null ? sprite.texture : null);
	}

	public IEnumerator LoadSpriteAndReplace(string path, SpriteRenderer spriteRenderer, Action<Texture2D> onLoaded = null)
	{
		Sprite sprite = null;
		yield return loadSprite (path, s => sprite = s);

		if (sprite != null)
		{
			freeTexture (spriteRenderer.sprite);
			spriteRenderer.sprite = sprite;
		}
		if (onLoaded != null) onLoaded (sprite != null ? sprite.texture : null);
	}

	IEnumerator loadSprite(string path, Action<Sprite> onLoaded)
	{
		WWW www = new WWW (FileUtil.streamingAssetPath + path);
		yield return www;

		if (string.IsNullOrEmpty (www.error))
		{
			// The texture is registered in m_loadedTextures, which lets a later replacement
			// destroy it and free its memory.
			Texture2D texture = www.textureNonReadable;
			texture.wrapMode = TextureWrapMode.Clamp;
			texture.name = path;
			m_loadedTextures.Add (texture);
			onLoaded (Sprite.Create (texture, new Rect (0f, 0f, texture.width, texture.height), Vector2.one * 0.5f, 100.0f));
		}
		else
		{
			Debug.LogError ("Loading image error" + path);
		}
		www.Dispose ();
	}

	void freeTexture(Sprite sprite)
	{
		if (sprite == null || sprite.texture == null)
			return;

		if (m_loadedTextures.Remove (sprite.texture))
			DestroyImmediate (sprite.texture);
	}
}
