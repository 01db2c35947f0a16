/*
 * Tracks a level button's id and lock state; showLocked stores the state and swaps the Image
 * sprite between lockSprite and unlockSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelInfo : MonoBehaviour {

	public int levelId = 0;

	public Sprite lockSprite;
	
	public Sprite unlockSprite;

	private bool m_locked = true;
	
	public bool Locked {
		get {
			return m_locked;
		}
	}

	// Use this for initialization
	void Start () 
	{
	
	}

	public void showLocked (bool islock) {
		m_locked = islock;
		this.GetComponent<Image> ().sprite = m_locked ? lockSprite : unlockSprite;
	}

}
