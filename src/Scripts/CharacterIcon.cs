/*
 * Moves an icon along a list of key points. It either jumps straight to an index or tweens one
 * point at a time toward it, raising OnMoveEnd on arrival. Moving and CurrentIndex report
 * progress, and keyPoints must be set before any move.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class CharacterIcon : MonoBehaviour {

	private Vector3[] m_keyPoints;

	public Vector3[] keyPoints {
		set {
			m_keyPoints = value;
		}
	}

	public event Action OnMoveEnd;

	private bool m_moving;

	public bool Moving {
		get {
			return m_moving;
		}
	}

	/// <summary>
	/// Starts at -1, before the first key point, so a first tweened move to index 2 passes through
	/// 0 and then 1.
	/// </summary>
	private int m_currentIndex = -1;

	public int CurrentIndex {
		get {
			return m_currentIndex;
		}
	}

	// Use this for initialization
	void Start () 
	{
	
	}

	public void moveToIndex (int index, bool immediate) 
	{
		if (m_keyPoints == null || index >= m_keyPoints.Length || index < 0) {
			return;
		}
		if (immediate == true) {
			doMoveImmediately (index);
		} else {
			m_moving = true;
			doMove (index);
		}
	}

	private void doMove (int index) 
	{
		int nextIndex = m_currentIndex;
		if (m_currentIndex < index) {
			nextIndex = m_currentIndex + 1;
		} else if (m_currentIndex > index) {
			nextIndex = m_currentIndex - 1;
		}
		if (nextIndex != m_currentIndex) {
			Vector3 delta = m_keyPoints [nextIndex] - this.transform.position;
			float dis = Mathf.Sqrt (delta.x * delta.x + delta.y * delta.y);
			// The linear tween lasts 0.2 s per unit of XY distance, with z ignored, so a 5-unit
			// step takes 1 s.
			float period = dis * 0.2f;
			this.transform.DOMove (m_keyPoints [nextIndex], period).SetEase (Ease.Linear).OnComplete(() =>{
				m_currentIndex = nextIndex;
				doMove (index);
			});
		} else {
			m_moving = false;
			if (OnMoveEnd != null) {
				OnMoveEnd ();
			}
		}
	}

	private void doMoveImmediately (int index)
	{
		this.transform.position = m_keyPoints [index];
		m_currentIndex = index;
	}
}
