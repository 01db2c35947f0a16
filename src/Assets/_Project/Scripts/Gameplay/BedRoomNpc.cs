/*
 * Holds the NPC's renderers and applies the look chosen by the level: cloth animation, hair
 * trigger, eye shadow, eyelash, lip gloss, blusher and bow tie. Start runs reset after the frame
 * ends, clearing the blusher and mouth sprites and both eye-shadow canvases and setting the bow
 * tie to zero alpha. Lip gloss, blusher and eyelash sprites are loaded by index from path prefixes
 * with LoadSpriteAndReplace coroutines, while eye shadow takes textures, stickers and a diamond
 * cluster from an EyeStyleView.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using DG.Tweening;

public class BedRoomNpc : BaseLoad
{
	//全身display模式
	public UIEffect wholeBodyController;
	public SkeletonAnimation wholeBody;
	//半身模式：用于梳头发
	public UIEffect halfBodyController;
	public Animator halfBody;

	//腮红
	[Header ("Blusher")]
	public SpriteRenderer blusherContainer;
    
	//唇彩
	[Header ("Mouth")]
	public SpriteRenderer lipGloss;

	//眼影
	[Header ("EyeStyle")]
	public Transform eyeContainer;
	public Transform leftEyeShadowContainer;
	public Transform rightEyeShadowContainer;
    
	public RenderTexturePainter leftEyeShadowPaint;
	public RenderTexturePainter rightEyeShadowPaint;
	public SpriteRenderer leftEyeShadowLight;
	public SpriteRenderer rightEyeShadowLight;
	public SpriteRenderer leftEyeShadowSticker;
	public SpriteRenderer rightEyeShadowSticker;
    
	//睫毛
	public SpriteRenderer eyeLash;
	public GameObject eyeLashSlot1;
	public GameObject eyeLashSlot2;

	//蝴蝶结
	[Header ("BowTie")]
	public SpriteRenderer bowTie;

	//眼睫毛材质路径
	private const string m_eyeLashPath = "Level2/Prop/EyeLashes/eyelash_";
	//唇彩贴纸路径
	private const string m_lipGlossPath = "Level2/Prop/LipGloss/mouth_";
	//腮红贴纸
	private const string m_blusherPath = "Level2/Prop/Blusher_Face/blusher_face_";

	// 双眼的眼影贴纸
	private Transform m_leftEyeShowdiamonds;
	private Transform m_rightEyeShowdiamonds;

	//嘴的贴纸钻石装饰
	private Transform m_mouthdiamonds;

	//NPC的碰撞
	private Collider2D[] m_cols;

	private void Start ()
	{
		StartCoroutine (reset ());
	}

	/// <summary>
	/// Public so it can run again; WaitForEndOfFrame delays the clearing until the current frame
	/// has rendered.
	/// </summary>
	public IEnumerator reset ()
	{
		yield return new WaitForEndOfFrame ();
		InitBlusher ();
		InitEyeShadows ();
		InitMouth ();

		//蝴蝶结初始化
		bowTie.color = new Color (1, 1, 1, 0);
	}

	//给NPC碰撞
	public void SetColliderEnable (bool enabled)
	{
		// Colliders are cached on the first call, so any Collider2D added under the NPC later is
		// never toggled.
		if (m_cols == null) {
			m_cols = transform.GetComponentsInChildren<Collider2D> ();
		}

		if (m_cols != null) {
			for (int i = 0; i < m_cols.Length; i++) {
				m_cols [i].enabled = enabled;
			}
			
		}
	}
	//NPC 换衣服
	public void ChangeCloth ()
	{
		// Clearing the tracks first drops the running animation before "xiaofu" loops on track 0.
		wholeBody.state.ClearTracks ();
		wholeBody.state.SetAnimation (0, "xiaofu", true);
	}

	//全身显示
	public void ShowWholeNPC ()
	{
		wholeBodyController.show ();
	}

	public void HideWholeNPC ()
	{
		wholeBodyController.disAppear ();
	}

	//半身显示
	public void ShowHalfNPC ()
	{
		halfBodyController.show ();
	}

	public void HideHalfNPC ()
	{
		halfBodyController.disAppear ();
	}

	public void ChangeHairType ()
	{
		halfBody.SetTrigger ("ChangeHair");
	}

	//眼影和眼睫毛
	#region eyeShadow

	private void InitEyeShadows ()
	{
		SetEyeStyle (null);
	}

	public void SetEyeStyle (EyeStyleView esv)
	{
		if (leftEyeShadowPaint.isInited) {
			leftEyeShadowPaint.Init ();
		}
		if (rightEyeShadowPaint.isInited) {
			rightEyeShadowPaint.Init ();
		}

		if (esv == null) {
			// 清空眼影
			leftEyeShadowPaint.ResetCanvas ();
			// With no style, both canvases are cleared and each light's _MaskTex points back at
			// its own painter's render texture.
			leftEyeShadowLight.material.SetTexture ("_MaskTex", leftEyeShadowPaint.renderTexture);

			rightEyeShadowPaint.ResetCanvas ();
			rightEyeShadowLight.material.SetTexture ("_MaskTex", rightEyeShadowPaint.renderTexture);
		} else {
			// Both eyes take the view's brush and source textures, and both lights mask with the
			// view's single render texture, so the two eyes show what was painted in the view.
			leftEyeShadowPaint.canvasMat.mainTexture = esv.eyeShadowPaint.canvasMat.mainTexture;
			leftEyeShadowPaint.canvasMat.SetFloat ("_BlendSrc", 1);
			leftEyeShadowPaint.sourceTexture = esv.eyeShadowPaint.sourceTexture;
			leftEyeShadowLight.material.SetTexture ("_MaskTex", esv.eyeShadowPaint.renderTexture);

			rightEyeShadowPaint.canvasMat.mainTexture = esv.eyeShadowPaint.canvasMat.mainTexture;
			rightEyeShadowPaint.canvasMat.SetFloat ("_BlendSrc", 1);
			rightEyeShadowPaint.sourceTexture = esv.eyeShadowPaint.sourceTexture;
			rightEyeShadowLight.material.SetTexture ("_MaskTex", esv.eyeShadowPaint.renderTexture);
		}

		if (esv != null) {
			leftEyeShadowSticker.sprite = esv.sticker.sprite;
			rightEyeShadowSticker.sprite = esv.sticker.sprite;
		} else {
			leftEyeShadowSticker.sprite = null;
			rightEyeShadowSticker.sprite = null;
		}

		//Eyelash
		if (esv != null && esv.eyeLashIndex > -1) {
			eyeLashSlot1.SetActive (false);
			eyeLashSlot2.SetActive (false);
			var sourcePath = m_eyeLashPath + esv.eyeLashIndex + ".png";
			StartCoroutine (LoadSpriteAndReplace (sourcePath, eyeLash));
		} else {
			eyeLash.sprite = null;
			eyeLashSlot1.SetActive (true);
			eyeLashSlot2.SetActive (true);
		}

		//复制贴纸钻石
		if (m_leftEyeShowdiamonds != null) {
			DestroyImmediate (m_leftEyeShowdiamonds.gameObject);
			m_leftEyeShowdiamonds = null;
		}

		if (m_rightEyeShowdiamonds != null) {
			DestroyImmediate (m_rightEyeShowdiamonds.gameObject);
			m_rightEyeShowdiamonds = null;
		}
		if (esv != null) {
			// Needs a child named "Diamonds" under the view's eyeShadowContainer, because Find
			// returns null if there is none.
			var eyeShowdiamonds = esv.eyeShadowContainer.Find ("Diamonds");
            
			m_rightEyeShowdiamonds = Instantiate (eyeShowdiamonds);
			m_rightEyeShowdiamonds.parent = rightEyeShadowContainer;
			m_rightEyeShowdiamonds.localScale = Vector3.one;
			m_rightEyeShowdiamonds.localPosition = Vector3.zero;
            
			var rightDiamonds = m_rightEyeShowdiamonds.GetComponentsInChildren<SpriteRenderer> ();
			// Each diamond moves to the Prop layer at order 4 and loses its Collider2D and
			// SpriteDrag, so the copy is decoration only.
			foreach (var ri in rightDiamonds) {//修改层级到NPC前
				ri.sortingLayerName = "Prop";
				ri.sortingOrder = 4;
				// DestroyImmediate removes the components at once, so the left copy cloned below
				// from this one doesn't carry them.
				DestroyImmediate (ri.GetComponent<Collider2D> ());
				DestroyImmediate (ri.GetComponent<SpriteDrag> ());
			}

			// Cloned from the right copy, so it already has the new sorting and lacks the removed
			// components.
			m_leftEyeShowdiamonds = Instantiate (m_rightEyeShowdiamonds);
			m_leftEyeShowdiamonds.parent = leftEyeShadowContainer;
			m_leftEyeShowdiamonds.localScale = Vector3.one;
			m_leftEyeShowdiamonds.localPosition = Vector3.zero;

		}
	}

	#endregion

	//唇彩
	#region lipGloss
	private void InitMouth ()
	{
		if (lipGloss.sprite != null && lipGloss.sprite.texture != null) {
			// The old texture is destroyed along with clearing the sprite, so the texture loaded
			// before isn't left behind after a reset.
			DestroyImmediate (lipGloss.sprite.texture);
		}
		lipGloss.sprite = null;
	}

	public void SetMouth (int index)
	{
		// Index 2 gives "Level2/Prop/LipGloss/mouth_2.png"; the index comes from the clicked
		// tool's toolIndex.
		var path = m_lipGlossPath + index + ".png";
		StartCoroutine (LoadSpriteAndReplace (path, lipGloss));
	}
	#endregion

	//腮红
	#region blusher
	private void InitBlusher ()
	{
		if (blusherContainer.sprite != null && blusherContainer.sprite.texture != null) {
			DestroyImmediate (blusherContainer.sprite.texture);
		}
		blusherContainer.sprite = null;
	}

	public void SetBlusher (int index)
	{
		// Same scheme as SetMouth, so index 0 loads blusher_face_0.png.
		var path = m_blusherPath + index + ".png";
		StartCoroutine (LoadSpriteAndReplace (path, blusherContainer));
	}
	#endregion

	//蝴蝶结
	#region bowtie
	public void ShowBowTie ()
	{
		// Fades alpha from the 0 set in reset to 1 over 0.5 s.
		bowTie.DOFade (1, 0.5f);
	}
	#endregion
}
