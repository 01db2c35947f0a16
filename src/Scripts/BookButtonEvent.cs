/*
 * Navigates to the MapPage scene when the button is clicked, unless a drag is under way. OnDrag
 * sets a flag, OnEndDrag clears it, and clicks are ignored while it is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BookButtonEvent : MonoBehaviour, IDragHandler, IEndDragHandler, IPointerClickHandler, IPointerDownHandler{
	private bool _draged = false;

	// Use this for initialization
	void Start () {
	
	}

	public void OnPointerDown (PointerEventData eventData){

	}

	public void OnDrag(PointerEventData eventData){
		_draged = true;
	}

	public void OnEndDrag (PointerEventData eventData){
		_draged = false;
	}

	public void OnPointerClick (PointerEventData eventData){
		if (_draged) {
			return;
		}
		MySceneManager.Instance.replaceSceneNoAds ("MapPage", true, 1f);
	}
}
