/*
 * Creates a photo card under the root Canvas and tweens it between two positions. When the tween
 * completes, it raises OnShowEnd and destroys itself.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class PhotoCard : MonoBehaviour {

	public event Action OnShowEnd;

	private int m_cardIndex;

	public static PhotoCard createCard () {
		GameObject go = Instantiate (Resources.Load<GameObject>("photoCard"));
		go.transform.SetParent (GameObject.Find ("/Canvas").transform, false);
		return go.transform.GetComponent<PhotoCard> ();
	}

	// Use this for initialization
	void Start () {
		// When showCard is called in the same frame as createCard, m_cardIndex is already set
		// here, so index 3 loads sprite photoCard3; index 0 keeps the prefab's sprite.
		if (m_cardIndex != 0) {
			string photoCardClipName = "photoCard"+m_cardIndex;
			Image image = transform.GetComponent<Image>();
			image.sprite = SpriteLoader.LoadSprite(photoCardClipName);
			image.SetNativeSize();
		}
	}

	public void showCard (int cardIndex,Vector3 startPos,Vector3 toPos, float time) {
		m_cardIndex = cardIndex;
		transform.position = startPos;
		transform.DOMove (toPos, time).OnComplete (() => {
			if(OnShowEnd != null){
				OnShowEnd();
			}
			Destroy(this.gameObject);
		});
	}
}
