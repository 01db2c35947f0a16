/*
 * Runs the bedroom dress-up level. After a resource preload and a story book, a first tool plate
 * offers the uniform tool, and using it swaps in the main tool plate and a second NPC view. Each
 * makeup tool dropped on the NPC turns off the NPC colliders, plays a short rubbing tween and
 * opens either a pop-up view or a second tool bar. The choice made there is applied to the
 * BedRoomNpc, and closing or choosing brings the colliders back and finishes the tool. The comb,
 * eye, lip gloss and blusher finish handlers call UnlockTieTool, which enables the bow tie once
 * all but one counted tool are finished. m_SoundTrigger is shared by the lip gloss and blusher
 * bars and is reset whenever either bar opens.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class BedRoomController : UIController
{
	public ToolsPlate firstToolsPlate;
	public SecondTools secondTools;

	[Header ("Tool")]
	public CollisionEnterTool uniformTool;

	public HairRubTool combTool;
	public CollisionEnterTool eyeStyleTool;
	public CollisionEnterTool lipglossTool;
	public CollisionEnterTool blusherTool;
	public CollisionEnterTool bowtieTool;

	[Header ("Npc")]
	public BedRoomNpc npc;

	public UIEffect npcController;
	public UIEffect npcController1;

	[Header ("Other")]
	public ParticleSystem combParticle;

	//声音
	private int m_SoundTrigger;

	//提示手指
	private FingerTips m_finger;

	/// <summary>
	/// Level setup waits for the preload callback, so the story book only opens once preloading
	/// reports done; it gets the current level id, the story path and 11.5f.
	/// </summary>
	protected override void Start ()
	{
		PreLoadResourcesManager.Instance.StartPreLoad (() =>
		    {
			    showBook (GameData.Instance.CurrentLevelId, "Lv2/lv2story", 11.5f);
		    });
	}

	/// <summary>
	/// Every tool handler is subscribed before base.InitLevel runs, and the first plate's tools are
	/// added to toolsTotalCount so the check in UnlockTieTool includes them.
	/// </summary>
	protected override void InitLevel ()
	{
		uniformTool.OnDragStart += OnUniformDragStart;
		uniformTool.OnEnterZone += OnUniformEnterZone;
		uniformTool.OnFinished += (BaseTool tool) =>
		    {
			    StartCoroutine (ChangeToolPlate ());
		    };

		combTool.OnRubEvent += (tool, col) =>
		    {
			    // Clearing the drag and click sounds on a rub leaves the comb silent on later
			    // drags and clicks; each rub plays only the shiny effect.
			    tool.startDragSound = null;
			    tool.clickToolSound = null;
			    AudioManager.Instance.PlaySoundEffect ("UI/shiny");
			    npc.ChangeHairType ();

			    if (combParticle != null) {
				    combParticle.Play ();
			    }
		    };
		combTool.OnRubSuccessEvent += (tool, col) =>
		    {
			    tool.finishTool ();
			    // Dragging is disabled only after the return tween ends, so the comb goes back to
			    // its slot first and then can no longer be moved.
			    tool.drag.OnTweenOverAction += (drag) =>
			        {
				        drag.enabled = false;
			        };
			    tool.drag.BackPosition ();
		    };

		combTool.OnFinished += (BaseTool obj) =>
		    {
			    UnlockTieTool ();
		    };

		eyeStyleTool.OnEnterZone += OnEyePenEnterZone;
		eyeStyleTool.OnFinished += (BaseTool obj) =>
		    {
			    showToolParticles (npc.eyeLash.transform.position);
			    UnlockTieTool ();
		    };

		lipglossTool.OnEnterZone += OnLipGlossEnterZone;
		lipglossTool.OnFinished += (BaseTool obj) =>
		    {
			    showToolParticles (npc.lipGloss.transform.position);
			    UnlockTieTool ();
		    };

		blusherTool.OnEnterZone += OnBlusherEnterZone;
		blusherTool.OnFinished += (BaseTool obj) =>
		    {
			    showToolParticles (npc.blusherContainer.transform.position);
			    UnlockTieTool ();
		    };

		// The bow tie starts unusable; UnlockTieTool sets canUse once enough other tools are
		// finished.
		bowtieTool.canUse = false;
		bowtieTool.OnEnterZone += OnTieEnterZone;
		bowtieTool.OnFinished += (BaseTool obj) =>
		    {
			    showToolParticles (npc.bowTie.transform.position);
		    };

		if (firstToolsPlate != null) {
			var toolsArrays = firstToolsPlate.GetComponentsInChildren<BaseTool> ();
			AddTools (toolsArrays);
			toolsTotalCount += toolsArrays.Length;
		}

		base.InitLevel ();
	}

	public override void StartGame ()
	{
		if (firstToolsPlate != null) {
			// This callback is added each time StartGame runs. It highlights the UI button and
			// creates the finger tip only if none exists, pointing from the uniform tool to the
			// center of its first collider.
			firstToolsPlate.OnPopTools += () =>
			{
				ShowUIButtonEffect ();

				if (m_finger == null) {
					m_finger = FingerTips.Create ();
				}
				m_finger.showTips (uniformTool.transform.position, uniformTool.colliders [0].bounds.center, 1f);
			};
			firstToolsPlate.PopTools (0.5f);
		}

		if (npcController != null) {
			npcController.show ();
		}
	}

	/// <summary>
	/// Unity's overloaded null check also skips a tool destroyed during the wait.
	/// </summary>
	private IEnumerator delayFinish (BaseTool tool, float delay)
	{
		yield return new WaitForSeconds (delay);

		if (tool != null) {
			tool.finishTool ();
		}
	}

	//使NPC可以触发碰撞
	private void SetNPCCollider (bool enabled)
	{
		npc.SetColliderEnable (enabled);
	}

	#region uniform_tool

	/// <summary>
	/// The finger tip lasts only until the first uniform drag; clearing the reference lets the pop
	/// callback build a new one later.
	/// </summary>
	private void OnUniformDragStart ()
	{
		if (m_finger != null) {
			Destroy (m_finger.gameObject);
			m_finger = null;
		}
	}

	private void OnUniformEnterZone (CollisionEnterTool tool, Collider2D col)
	{
		npc.ChangeCloth ();
		// FadeOutDestroy makes the return tween remove the uniform instead of leaving it on the
		// plate.
		tool.drag.backEffect = UGUIDrag.DragBackEffect.FadeOutDestroy;
		tool.drag.BackPosition ();

		AudioManager.Instance.PlaySoundEffect ("UI/hd_fx_sys_popup");
		tool.finishTool ();
	}

	/// <summary>
	/// The sound plays after one second and the plate and NPC-view swap after two, so the uniform
	/// change can be seen before the main plate appears.
	/// </summary>
	private IEnumerator ChangeToolPlate ()
	{
		yield return new WaitForSeconds (1f);
		AudioManager.Instance.PlaySoundEffect ("Lv2/facet");
		yield return new WaitForSeconds (1f);
		if (firstToolsPlate != null) {
			firstToolsPlate.HideTools ();
		}
		if (toolsPlate != null) {
			toolsPlate.PopTools (1.5f);
		}

		if (npcController != null) {
			npcController.disAppear ();
		}
		if (npcController1 != null) {
			npcController1.show ();
		}
	}
	#endregion

	//眼影和眼睫毛
	#region eye_pen
	private void OnEyePenEnterZone (CollisionEnterTool tool, Collider2D col)
	{
		Indicators.Instance.removeIndicators ();
		// Drag and NPC colliders are turned off so the pen can't be moved or fire another enter
		// event during the tween; both come back when the eye view closes.
		tool.drag.enabled = false;
		//禁用npc的碰撞
		SetNPCCollider (false);
		// Captured before the tween so the eye view opens from where the pen was dropped.
		var startPos = tool.transform.position;
		var seq = DOTween.Sequence ();
		seq.Append (tool.transform.DOMove (col.bounds.center + Vector3.down * 0.1f, 0.2f).SetEase (Ease.Linear));
		// Timing: a 0.2 s move to 0.1 units below the zone center, then four 0.5 s yoyo loops
		// sliding 0.5 units right and back, about 2.2 s before the pen returns.
		seq.Append (tool.transform.DOMove (col.bounds.center + Vector3.down * 0.1f + Vector3.right * 0.5f, 0.5f).SetEase (Ease.Linear).SetLoops (4, LoopType.Yoyo));
		seq.OnComplete (() =>
		    {
			    tool.drag.BackPosition ();
			    ShowEyeShadowView (startPos);
		    }).Play ();
	}

	private void ShowEyeShadowView (Vector3 startPos)
	{
		var viewPath = "PopView/EyeView";
		var eyeViewGo = Instantiate (Resources.Load<GameObject> (viewPath));
		eyeViewGo.transform.SetParent (uiCanvas, false);
		var view = eyeViewGo.transform.GetComponent <EyeStyleView> ();
		// The chosen style is read here; the view object is destroyed only later in OnCloseEnd, so
		// its painter and sticker are still there for SetEyeStyle.
		view.OnClose += (obj) =>
		    {
			    RefreshEyeShadowStyle (obj);
			    SetNPCCollider (true);
			    eyeStyleTool.finishTool ();
		    };

		view.OnCloseEnd += () =>
		    {
			    Destroy (view.gameObject);
		    };

		view.show (startPos);
	}

	private void RefreshEyeShadowStyle (EyeStyleView esv)
	{
		npc.SetEyeStyle (esv);
	}
	#endregion
	//唇彩
	#region lipgloss_tool
	private void OnLipGlossEnterZone (CollisionEnterTool tool, Collider2D col)
	{
		Indicators.Instance.removeIndicators ();
		tool.drag.enabled = false;
		//禁用npc的碰撞
		SetNPCCollider (false);
		var seq = DOTween.Sequence ();
		seq.Append (tool.transform.DOMove (col.bounds.center + Vector3.down * 0.5f, 0.2f).SetEase (Ease.Linear));
		seq.Append (tool.transform.DOMove (col.bounds.center + Vector3.down * 0.5f + Vector3.right * 0.5f, 0.5f).SetEase (Ease.Linear).SetLoops (4, LoopType.Yoyo));
		seq.OnComplete (() =>
		    {
			    toolsPlate.HideTools ();
			    // ShowLipGlossSecondBar removes itself from OnTweenOverAction, so the bar opens
			    // once for this return and not on later tweens of the same drag.
			    tool.drag.OnTweenOverAction += ShowLipGlossSecondBar;
			    tool.drag.BackPosition ();
		    }).Play ();
	}

	private void ShowLipGlossSecondBar (UGUIDrag drag)
	{
		drag.OnTweenOverAction -= ShowLipGlossSecondBar;
		toolsPlate.HideTools ();
		ShowLipGlossBar ();
	}

	private void ShowLipGlossBar ()
	{
		var pasterPath = "SecondTool/LipGlossTools";
		var secondToolsPlate = secondTools.loadSecondTools (pasterPath);
		var tools_imgLoader = secondToolsPlate.GetComponent<ToolsImageLoader> ();
		tools_imgLoader.OnSelectItem += OnSelectLipGlossPaster;
		var ccts = secondToolsPlate.GetComponentsInChildren<CollisionClickTool> ();
		for (int i = 0; i < ccts.Length; i++) {
			var cct = ccts [i];
			// toolIndex follows child order in the loaded plate and becomes the sprite number in
			// BedRoomNpc.SetMouth, e.g. the third child loads mouth_2.
			cct.toolIndex = i;
			cct.OnPastered += ChangeLipGloss;
			cct.lockTool (MiniShopController.ShopType.Tools);
		}
		// Reset so the first paste on each newly opened bar plays a praise sound.
		m_SoundTrigger = 0;
		secondTools.popTools ();
	}

	private void ChangeLipGloss (CollisionClickTool tool)
	{
		var imgLoader = secondTools.GetComponentInChildren<ToolsImageLoader> ();
		if (imgLoader != null) {
			imgLoader.showSelectBtn ();
		}
		npc.SetMouth (tool.toolIndex);

		AudioManager.Instance.PlaySoundEffect ("UI/shiny");
		// With the counter starting at 0, praise plays on pastes 1, 4, 7 and so on; the int form
		// of Random.Range excludes its upper bound, so the index is 0 to 2.
		if (m_SoundTrigger % 3 == 0) {
			var sounds = new string[] {
				"UI/amazing",
				"UI/perfect",
				"UI/stunning",
			};
			var s = sounds [Random.Range (0, sounds.Length)];
			AudioManager.Instance.PlaySoundEffect (s);
		}
		m_SoundTrigger ++;
	}

	private void OnSelectLipGlossPaster ()
	{
		toolsPlate.PopTools (0.5f);
		secondTools.hideTools ();
		SetNPCCollider (true);
		// finishTool runs 1 s after the main plate starts popping back, and only then does the
		// OnFinished handler spawn particles and check the bow tie unlock.
		StartCoroutine (delayFinish (lipglossTool, 1f));
	}

	#endregion
	//腮红
	#region blusher_tool
	private void OnBlusherEnterZone (CollisionEnterTool tool, Collider2D col)
	{
		Indicators.Instance.removeIndicators ();
		tool.drag.enabled = false;
		//禁用npc的碰撞
		SetNPCCollider (false);
		var seq = DOTween.Sequence ();
		// Unlike the other tools, the blusher starts 0.5 units right of and below the center and
		// yoyos to a point 0.3 units higher.
		seq.Append (tool.transform.DOMove (col.bounds.center + Vector3.down * 0.5f + Vector3.right * 0.5f, 0.2f).SetEase (Ease.Linear));
		seq.Append (tool.transform.DOMove (col.bounds.center + Vector3.down * 0.2f + Vector3.right * 0.5f, 0.5f).SetEase (Ease.Linear).SetLoops (4, LoopType.Yoyo));
		seq.OnComplete (() =>
		    {
			    // Same one-shot pattern as lip gloss; here the plate is hidden only once the
			    // return tween ends.
			    tool.drag.OnTweenOverAction += ShowBlusherSecondBar;
			    tool.drag.BackPosition ();
		    }).Play ();
	}

	private void ShowBlusherSecondBar (UGUIDrag drag)
	{
		drag.OnTweenOverAction -= ShowBlusherSecondBar;
		toolsPlate.HideTools ();
		ShowBlusherBar ();
	}

	private void ShowBlusherBar ()
	{
		var pasterPath = "SecondTool/BlusherTools";
		var secondToolsPlate = secondTools.loadSecondTools (pasterPath);
		var tools_imgLoader = secondToolsPlate.GetComponent<ToolsImageLoader> ();
		tools_imgLoader.OnSelectItem += OnSelectBlusherPaster;
		var ccts = secondToolsPlate.GetComponentsInChildren<CollisionClickTool> ();
		for (int i = 0; i < ccts.Length; i++) {
			var cct = ccts [i];
			cct.toolIndex = i;
			cct.OnPastered += ChangeBlusher;
			cct.lockTool (MiniShopController.ShopType.Tools);

		}
		// Shares m_SoundTrigger with the lip gloss bar; the reset restarts the one-in-three praise
		// cycle.
		m_SoundTrigger = 0;
		secondTools.popTools ();
	}

	private void ChangeBlusher (CollisionClickTool tool)
	{
		var imgLoader = secondTools.GetComponentInChildren<ToolsImageLoader> ();
		if (imgLoader != null) {
			imgLoader.showSelectBtn ();
		}
		npc.SetBlusher (tool.toolIndex);

		AudioManager.Instance.PlaySoundEffect ("UI/shiny");
		if (m_SoundTrigger % 3 == 0) {
			var sounds = new string[] {
				"UI/amazing",
				"UI/perfect",
				"UI/stunning",
			};
			var s = sounds [Random.Range (0, sounds.Length)];
			AudioManager.Instance.PlaySoundEffect (s);
		}
		m_SoundTrigger ++;
	}

	private void OnSelectBlusherPaster ()
	{
		toolsPlate.PopTools (0.5f);
		secondTools.hideTools ();
		SetNPCCollider (true);
		StartCoroutine (delayFinish (blusherTool, 1f));
	}

	#endregion
	private void UnlockTieTool ()
	{
		// Equality test: with six counted tools, the bow tie unlocks on the call made when exactly
		// five are finished.
		if (toolsFinishedCount == toolsTotalCount - 1) {
			bowtieTool.canUse = true;
		}
	}

	//蝴蝶结
	#region bowtie
	private void OnTieEnterZone (CollisionEnterTool tool, Collider2D col)
	{
		Indicators.Instance.removeIndicators ();
		tool.drag.enabled = false;
		// The tool is hidden while the bow tie view is open; the success and close handlers
		// reactivate it and snap it back with BackImmediate.
		tool.gameObject.SetActive (false);
		//禁用npc的碰撞
		SetNPCCollider (false);
		var viewPath = "PopView/BowTieView";
		var bowTieViewGo = Instantiate (Resources.Load<GameObject> (viewPath));
		bowTieViewGo.transform.SetParent (uiCanvas, false);
		var view = bowTieViewGo.transform.GetComponent <BowTieView> ();

		// Drag is left disabled here, but OnCloseEnd sets drag.enabled to true without checking
		// for success.
		view.OnSuccess += () =>
		    {
			    npc.ShowBowTie ();
			    bowtieTool.finishTool ();
			    tool.gameObject.SetActive (true);
			    tool.drag.enabled = false;
			    tool.drag.BackImmediate ();
		    };

		// Only this handler restores the NPC colliders; OnSuccess leaves them off.
		view.OnClose += () =>
		    {
			    tool.gameObject.SetActive (true);
			    tool.drag.BackImmediate ();
			    SetNPCCollider (true);
		    };

		view.OnCloseEnd += () =>
		    {
			    tool.drag.enabled = true;
			    Destroy (view.gameObject);
		    };

		view.show (npc.bowTie.transform.position);
	}
	#endregion
}
