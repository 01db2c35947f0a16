/*
 * Runs a popup where six photos are, in turn, picked from a stack and torn up. Once the show
 * finishes, handlers attach, twelve torn-piece sprites load from streaming assets, and a finger
 * hint points at the stack. A pick shows the photo whole, swaps in the next stack image and arms
 * the crush button. A crush plays the tear animation, scatters two pieces into canContainer and
 * re-enables the stack. After the sixth photo, the popup hooks OnSuccess to its close event and
 * hides.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class PhotoView : PopView
{
	public GameObject btnClose;
	public CollisionClickTool btnPhoto;
	public CollisionClickTool btnCrush;
	public Animator crushPhoto;
	public Image integrityPhoto;
	public Image crushPhotoPiece;
	public Image crushPhotoPiece1;
	public Transform canContainer;

	public ParticleSystem particle;
	private FingerTips m_finger;

	public event Action OnSuccess;

	private const string PhotoBasePath = "Level5/UI/PhotoView/IntegrityPhoto/small_photo_";
	private const string CrushPhotoBasePath = "Level5/UI/PhotoView/CrushPhoto/crush_photo_";

	/// <summary>
	/// Two pieces per photo: photo n uses entries 2n and 2n+1.
	/// </summary>
	private Sprite[] arrCrushPhoto = new Sprite[12];

	private int curPhotoIndex = 0;

	private bool isLoad = false;

	private const int PhotoNum = 6;

	protected override void Start()
	{
		base.Start();
		curPhotoIndex = 0;
		isLoad = false;
		// The crush button ignores input until a photo has been picked.
		btnCrush.tool_default_Image.raycastTarget = false;
		OnShowEnd += () => {
			btnPhoto.OnPastered += OnPhotoPastered;
			btnCrush.OnPastered += CrushPhoto;
			StartCoroutine(LoadArrCrushPhoto());
			EventTriggerListener.Get(btnClose).OnDown += (go, eventData) => {
				hide();
			};
			if(m_finger == null) {
				m_finger = FingerTips.Create(btnPhoto.transform);
			}
			m_finger.showScale(btnPhoto.transform.position, Vector3.one, Vector3.one * 0.7f, 0.5f ,-1);
		};
	}

	private void OnPhotoPastered(CollisionClickTool tool) {
		if(m_finger != null) {
			Destroy(m_finger.gameObject);
			m_finger = null;
		}
		// Picks are ignored until all pieces have loaded and once all six photos are done.
		// Disabling the tool blocks another pick until DoCrush re-enables btnPhoto.
		if(!isLoad || curPhotoIndex >= PhotoNum) return;
		tool.enabled = false;
		AudioManager.Instance.PlaySoundEffect("UI/hd_fx_sys_popup");
		StartCoroutine(DoPickUp(tool));
	}

	IEnumerator DoPickUp(CollisionClickTool tool) {
		crushPhotoPiece.sprite = arrCrushPhoto[curPhotoIndex*2];
		crushPhotoPiece1.sprite = arrCrushPhoto[curPhotoIndex*2+1];

		yield return StartCoroutine(LoadSpriteAndReplace(PhotoBasePath + curPhotoIndex + ".png", integrityPhoto));
		// The last photo has no next stack image, so the stack's texture is destroyed and the
		// image is made fully transparent.
		if(curPhotoIndex + 1 == PhotoNum) {
			if(tool.tool_default_Image.sprite.texture != null)
				DestroyImmediate(tool.tool_default_Image.sprite.texture);
			tool.tool_default_Image.sprite = null;
			tool.tool_default_Image.color = new Color(1,1,1,0);
		} else {
			yield return StartCoroutine(LoadSpriteAndReplace(PhotoBasePath + (curPhotoIndex + 1) + ".png", tool.tool_default_Image));
		}
		crushPhoto.SetTrigger("Pick");
		yield return new WaitForSeconds(0.75f);
		btnCrush.tool_default_Image.raycastTarget = true;
		// The crush hint is shown only for the first photo.
		if(curPhotoIndex == 0) {
			if(m_finger == null) {
				m_finger = FingerTips.Create(btnCrush.transform);
			}
			m_finger.showScale(btnCrush.transform.position, Vector3.one, Vector3.one * 0.7f, 0.5f ,-1);
		}
	}

	void CrushPhoto(CollisionClickTool tool) {
		if(m_finger != null) {
			Destroy(m_finger.gameObject);
			m_finger = null;
		}
		// This blocks repeat crushes until the next pick re-arms the button.
		tool.tool_default_Image.raycastTarget = false;
		StartCoroutine(DoCrush());
	}

	IEnumerator DoCrush() {
		AudioManager.Instance.PlaySoundEffect ("Lv5/tearup");
		yield return new WaitForSeconds(0.25f);
		crushPhoto.SetTrigger("Crush");
		yield return new WaitForSeconds(1);

		PushTrash(arrCrushPhoto[curPhotoIndex*2]);
		PushTrash(arrCrushPhoto[curPhotoIndex*2+1]);

		curPhotoIndex ++;
		if(curPhotoIndex == PhotoNum) {
			// Whatever is subscribed to OnSuccess at this moment is called when the popup finishes
			// closing.
			OnCloseEnd += OnSuccess;
			particle.Play();
			yield return new WaitForSeconds(2);
			hide();
		} else {
			btnPhoto.enabled = true;
		}
	}

	private void PushTrash(Sprite sprite) {
		if(sprite == null) return;
		GameObject trash = new GameObject(sprite.name);
		Image img = trash.AddComponent<Image>();
		img.sprite = sprite;
		img.raycastTarget = false;
		img.rectTransform.SetParent(canContainer);
		// Integer Random.Range excludes its maximum, so x falls in -30..29, y in -50..49 and
		// rotation in -180..179 degrees.
		img.transform.localPosition = new Vector3(UnityEngine.Random.Range(-30,30), UnityEngine.Random.Range(-50,50));
		img.transform.localRotation = Quaternion.Euler(Vector3.forward * UnityEngine.Random.Range(-180,180));
		img.transform.localScale = Vector3.one;
		img.SetNativeSize();
	}

	IEnumerator LoadArrCrushPhoto() {
		for(int i = 0; i < 12; i ++) {
			// Index i maps to photo i/2 and half i%2, so i = 5 loads crush_photo_2_1.png.
			string url = CrushPhotoBasePath + (i/2) + (i%2 == 0? "_0.png" : "_1.png");
			WWW www = new WWW(FileUtil.streamingAssetPath + url);
			yield return www;
			if (www.isDone)
			{
				// Any texture of a sprite already in this slot is destroyed before the slot is
				// refilled.
				if (arrCrushPhoto[i])
				{
					if (arrCrushPhoto[i].texture)
					{
						DestroyImmediate(arrCrushPhoto[i].texture, false);
					}
					else
					{
						arrCrushPhoto[i] = null;
					}
				}
				if (www.error == null || www.error.Length == 0)
				{
					Texture2D texture2d = www.textureNonReadable;
					texture2d.wrapMode = TextureWrapMode.Clamp;
					arrCrushPhoto[i] = Sprite.Create(texture2d, 
					                                 new Rect(0f, 0f, texture2d.width, texture2d.height),
					                                 Vector2.one * 0.5f, 
					                                 100.0F);
					texture2d.name = url;
				}
				else
				{
					Debug.LogError("Loading image error" + url);
				}
			}
			www.Dispose();
		}
		// Set after all twelve requests, even if some failed; failures are only logged.
		isLoad = true;
	}

	public override void hide ()
	{
		base.hide ();
		if(m_finger != null) {
			Destroy(m_finger.gameObject);
			m_finger = null;
		}
	}
}
