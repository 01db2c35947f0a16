/*
 * Converts viewport fractions (0 to 1 on each axis) into world positions through the main camera.
 * This gives the screen's corners, edge midpoints and center, and the visible world height.
 */
using UnityEngine;

public static class Native2dScreenUtil
{
	public static Vector2 GetScreenCenter()
	{
		return screenToWorld (0.5f, 0.5f);
	}

	public static Vector2 GetScreenTopLeft()
	{
		return screenToWorld (0f, 1f);
	}

	public static Vector2 GetScreenTopCenter()
	{
		return screenToWorld (0.5f, 1f);
	}

	public static Vector2 GetScreenTopRight()
	{
		return screenToWorld (1f, 1f);
	}

	public static Vector2 GetScreenMiddleLeft()
	{
		return screenToWorld (0f, 0.5f);
	}

	public static Vector2 GetScreenMiddleRight()
	{
		return screenToWorld (1f, 0.5f);
	}

	public static Vector2 GetScreenBottomLeft()
	{
		return screenToWorld (0f, 0f);
	}

	public static Vector2 GetScreenBottomCenter()
	{
		return screenToWorld (0.5f, 0f);
	}

	public static Vector2 GetScreenBottomRight()
	{
		return screenToWorld (1f, 0f);
	}

	public static float GetScreenHeight()
	{
		// The world-space height of the view; for an orthographic camera of size 5 this is 10
		// units.
		return GetScreenTopCenter ().y - GetScreenBottomCenter ().y;
	}

	static Vector2 screenToWorld(float x, float y)
	{
		// Fractions are scaled by the pixel size, so (0.5, 1) on a 1080x1920 screen becomes pixel
		// (540, 1920).
		return Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width * x, Screen.height * y, 0));
	}
}
