/*
 * Copies the bone slot's colour onto the sprite every frame, after Update.
 */
using UnityEngine;

public class SlotSpriteColorSynchronization : MonoBehaviour {
	
	public Bone2D.Slot slot;
	public SpriteRenderer sprite;
	
	void LateUpdate ()
	{
		sprite.color = slot.color;
	}

}
