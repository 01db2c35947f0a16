/*
 * Scales a UI element up while it is pressed and back to its base scale on release, tweened over a
 * short time.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class UITouchScale : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
	public float scale = 0.1f;
	public float during = 0.15f;
	public UnityEngine.Vector3 baseScale = UnityEngine.Vector3.one;

	void Start () {
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (enabled)
			transform.DOScale (baseScale * (1 + scale), during);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (enabled)
			transform.DOScale (baseScale, during);
	}
}
