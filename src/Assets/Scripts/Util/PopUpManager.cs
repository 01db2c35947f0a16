/*
 * Tracks popup views created from Resources prefabs and notifies listeners when views are added or
 * removed. createView puts the instance under the given parent or, if none is given, under an
 * object found by the name TopCanvas, and then records it. removeView only forgets the view, while
 * removeAll also destroys each tracked object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PopUpManager
{
	private static PopUpManager m_instance;
	private List<Transform> m_views = new List<Transform> ();

	public event Action<Transform> OnAdded;
	public event Action<Transform> OnRemoved;

	public static PopUpManager Instance
	{
		get
		{
			if (m_instance == null) m_instance = new PopUpManager ();
			return m_instance;
		}
	}

	public GameObject createView(string path, Transform parent)
	{
		GameObject go = UnityEngine.Object.Instantiate (Resources.Load<GameObject> (path));
		if (parent == null)
		{
			GameObject topCanvas = GameObject.Find ("TopCanvas");
			if (topCanvas != null) parent = topCanvas.transform;
		}
		if (parent != null) go.transform.SetParent (parent, false);
		addView (go.transform);
		return go;
	}

	private void addView(Transform view)
	{
		// Duplicates are ignored, so OnAdded fires once per view.
		if (m_views.Contains (view))
			return;

		m_views.Add (view);
		if (OnAdded != null) OnAdded (view);
	}

	public void removeView(Transform view)
	{
		if (!m_views.Remove (view))
			return;

		if (OnRemoved != null) OnRemoved (view);
	}

	public void removeAll()
	{
		// The list is copied and cleared first, so handlers that call removeView or createView do
		// not change the list being looped over.
		var views = m_views.ToArray ();
		m_views.Clear ();
		foreach (Transform view in views)
		{
			if (view != null) UnityEngine.Object.Destroy (view.gameObject);
			if (OnRemoved != null) OnRemoved (view);
		}
	}

	public int getViewCount()
	{
		// Destroyed views compare equal to null in Unity, so they are pruned before counting.
		m_views.RemoveAll (view => view == null);
		return m_views.Count;
	}
}
