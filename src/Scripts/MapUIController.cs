/*
 * Drives the level-select map. After preloading, it consumes any just-completed level, may show a
 * rate prompt, then locks or unlocks level buttons by MaxAvailableId; a second later it unlocks
 * and pulses the next level. Clicking an available level replaces the scene with that level, while
 * the story button and quit confirmation lead to StoryPage and HomePage. Input is gated by
 * m_clickEnable and by the component's enabled flag, which goHome and gotoLevel clear so only one
 * scene change starts.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MapUIController : UIController {

	public Transform levelBtns;
	
	public GameObject storyBtn;

	/// <summary>
	/// Holds the level requested through GO_LEVEL; Init copies it into m_gotoLevelId and resets it
	/// to 0, so each request is read once.
	/// </summary>
	static int M_GO_LEVEL = 0;
	static bool FIRST_IN_MAP = true;

	public static void GO_LEVEL (int level) {
		M_GO_LEVEL = level;
	}

	private int m_toCompleteId;
	
	private LevelInfo[] m_levelInfos;

	private int m_gotoLevelId;

	private LevelInfo m_slectLevelInfo;

	private enum CharacterAction {
		None = 0,
		GoLevel,
		UnlockLevel
	}

	private CharacterAction m_characterAction = CharacterAction.None;

	private bool m_clickEnable = true;

	protected override void OnEnable(){
		Messenger.AddListener ("event_replace_scene", onChangeScene);
		Messenger.AddListener("event_ui_disappear_effect", OnUIDisAppear);
		PopUpManager.Instance.OnAdded += OnViewAdded;
		PopUpManager.Instance.OnRemoved += OnViewRemoved;
	}

	/// <summary>
	/// This also runs when goHome or gotoLevel set enabled to false, so listeners are removed and
	/// popups cleared as the scene change begins.
	/// </summary>
	protected override void OnDisable(){
		Messenger.RemoveListener ("event_replace_scene", onChangeScene);
		Messenger.RemoveListener("event_ui_disappear_effect", OnUIDisAppear);
		PopUpManager.Instance.removeAll ();
		PopUpManager.Instance.OnAdded -= OnViewAdded;
		PopUpManager.Instance.OnRemoved -= OnViewRemoved;
	}

	private void onChangeScene () {
		AudioManager.Instance.StopAll(false);
	}

	

	protected override void Start () {
		PreLoadResourcesManager.Instance.StartPreLoad (() => { 
			m_toCompleteId = GameData.Instance.ToCompleteId;
			// Cleared at once so a completion is processed only on this visit to the map.
			GameData.Instance.ToCompleteId = 0;
			if (m_toCompleteId > 0) {
				GameData.Instance.completeLevel (m_toCompleteId);
				// A rate prompt appears once more than two levels are available and the completion
				// count is a multiple of 3 (3, 6, 9); Init then waits for the prompt's callback.
				if(GameData.Instance.MaxAvailableId > 2 && m_toCompleteId > 0 &&
				   GameData.Instance.LevelCompleteTimes % 3 == 0) {
					RateUS.ShowRateUS(GameObject.Find("TopCanvas").transform, RateUS.RateUSType.ByAuto, () => {
						Init ();
					});
				} else {
					Init ();
				}
			} else {
				Init ();
			}
		});
	}

	private void Init () {
		// After a completion, level clicks stay off until checkLevelComplete turns them back on
		// one second later.
		if (m_toCompleteId > 0) {
			m_clickEnable = false;
		}
		m_gotoLevelId = M_GO_LEVEL;
		M_GO_LEVEL = 0;
		publicBtnListController.OnQuit += quitPage;
		EventTriggerListener.Get(storyBtn).OnDown += (go, eventData) => {
			MySceneManager.Instance.replaceSceneNoAds("StoryPage", true, 1f);
		};
		// ShowLevelEffect indexes this array by levelId - 1, so the child order must match ids
		// starting at 1.
		m_levelInfos = levelBtns.GetComponentsInChildren<LevelInfo> ();
		initLevels ();
		StartCoroutine (checkLevelComplete ());
	}

	protected override void quitPage () {
		ConfirmPopUpController confirmPopUpController = ConfirmPopUpController.CreateAlert ();
		confirmPopUpController.Show ("Are you sure you want to return to the home page?", (bool result) => {
			if(result){
				goHome ();
			}	
		});
	}
	
	private LevelInfo getLevelInfo (int levelId) {
		foreach(LevelInfo levelInfo in m_levelInfos){
			if(levelInfo.levelId == levelId){
				return levelInfo;
			}
		}
		return null;
	}

	IEnumerator checkLevelComplete () {
		yield return new WaitForEndOfFrame();
		UIButton.ShowUIButton ();
		AudioManager.Instance.PlaySoundEffect ("UI/RopeSwing");
		yield return new WaitForSeconds(1f);
		m_clickEnable = true;
		ShowLevelEffect();
	}

	private void initLevels () {
		foreach(LevelInfo levelInfo in m_levelInfos){
			EventTriggerListener listener = EventTriggerListener.Get(levelInfo.gameObject);
			listener.OnDown += OnClickLevel;
			// With MaxAvailableId 3, levels 1 to 3 are unlocked with a press effect, and level 4
			// onward is locked without one.
			if (levelInfo.levelId > GameData.Instance.MaxAvailableId) {
				levelInfo.showLocked(true);	
				listener.showEffect = false;	
			}else {
				listener.showEffect = true;
				levelInfo.showLocked(false);
			}
		}
	}

	private void ShowLevelEffect() {
		// This is the unlock case. For example, completing level 2 with MaxAvailableId 2 raises it
		// to 3, then unlocks, highlights and pulses m_levelInfos[2], the third button.
		if(m_toCompleteId == GameData.Instance.MaxAvailableId && m_toCompleteId < GameData.Instance.MaxLevelNum) {//After level complete
			GameData.Instance.setMaxAvailableId(m_toCompleteId + 1);
			LevelInfo levelInfo = m_levelInfos[m_toCompleteId + 1-1];
			levelInfo.showLocked(false);
			EventTriggerListener.Get(levelInfo.gameObject).showEffect = true;
			GameObject clickEffect = Instantiate(Resources.Load<GameObject>("5clickLevel"));
			clickEffect.transform.SetParent(levelInfo.transform, false);
			clickEffect.transform.position = levelInfo.transform.position;
			levelInfo.transform.DOScale(Vector3.one * 1.1f, 0.5f).SetLoops(-1, LoopType.Yoyo);
			AudioManager.Instance.PlaySoundEffect("UI/MagicWand");
		} else if(m_toCompleteId == 0 && GameData.Instance.MaxAvailableId < GameData.Instance.MaxLevelNum) {//First in map
			LevelInfo levelInfo = m_levelInfos[GameData.Instance.MaxAvailableId-1];
			levelInfo.transform.DOScale(Vector3.one * 1.1f, 0.5f).SetLoops(-1, LoopType.Yoyo);
		}
	}

	void OnClickLevel (GameObject go, UnityEngine.EventSystems.PointerEventData eventData) {
		if (!m_clickEnable || !this.enabled) {
			return;
		}
		LevelInfo levelInfo = go.GetComponent<LevelInfo> ();
		if (levelInfo == null || levelInfo.levelId == 0) {
			return;
		}
		// Only unlocked buttons are selectable; a locked button is ignored even when its id is
		// just above MaxAvailableId.
		if (levelInfo.levelId <= GameData.Instance.MaxAvailableId + 1 && 
		    !levelInfo.Locked) {
			selectLevel (levelInfo);
			GameObject clickEffect = Instantiate(Resources.Load<GameObject>("5clickLevel"));
			clickEffect.transform.SetParent(levelInfo.transform, false);
			clickEffect.transform.position = levelInfo.transform.position;
		}
	}

	private void unlockLevel (LevelInfo levelInfo) {
		levelInfo.showLocked (false);
	}

	private void selectLevel (LevelInfo levelInfo) {
		m_clickEnable = false;
		m_characterAction = CharacterAction.GoLevel;
		m_slectLevelInfo = levelInfo;
		// Calling this directly starts the scene change at once, before the voice cue plays and
		// before the level buttons' handlers and press effects are removed.
		OnCharacterMoveEnd();
		string levelSound = null;
		switch (levelInfo.levelId) {
		case 1:
			levelSound = "LvMap/1btn";
			break;
		case 2:
			levelSound = "LvMap/2btn";
			break;
		case 3:
			levelSound = "LvMap/3btn";
			break;
		case 4:
			levelSound = "LvMap/4btn";
			break;
		case 5:
			levelSound = "LvMap/5btn";
			break;
		default:
			break;
		}
		if(levelSound != null) {
			AudioManager.Instance.PlaySoundEffect (levelSound);
		}
		foreach(LevelInfo levelInfo1 in m_levelInfos){
			EventTriggerListener listener = EventTriggerListener.Get(levelInfo1.gameObject);
			listener.OnDown -= OnClickLevel;
			listener.showEffect = false;
		}
	}

	private void selectLevelUnlock (LevelInfo levelInfo) {
		m_clickEnable = false;
		m_characterAction = CharacterAction.UnlockLevel;
		m_slectLevelInfo = levelInfo;
		OnCharacterMoveEnd();
	}

	private void OnCharacterMoveEnd () {
		switch(m_characterAction){
		case CharacterAction.GoLevel:
			if(m_slectLevelInfo != null){
				gotoLevel(m_slectLevelInfo.levelId);
			}
			break;
		case CharacterAction.UnlockLevel:
			break;
		}
	}

	private IEnumerator gotoLevelDelay (LevelInfo levelInfo, float delay) {
		yield return new WaitForSeconds(delay);
		gotoLevel(levelInfo.levelId);
	}

	private void goHome () {
		// The enabled check lets only the first of goHome or gotoLevel change scenes; disabling
		// the component also triggers OnDisable.
		if (this.enabled) {
			this.enabled = false;	
			m_clickEnable = false;
			MySceneManager.Instance.replaceSceneNoAds("HomePage", true, 1.5f);
		}
	}

	private void gotoLevel (int levelId) {
		if (this.enabled) {
			this.enabled = false;	
			GameData.Instance.CurrentLevelId = levelId;
			// Scene keys are indexed from zero, so levelId 1 loads LevelScenes[0].
			string sceneKey = MySceneManager.LevelScenes[levelId - 1];
			MySceneManager.Instance.replaceSceneNoAds(sceneKey, true, 1.5f);
		}
	}

	private void OnViewAdded (Transform view) {
	}

	private void OnViewRemoved (Transform view) {
		if (PopUpManager.Instance.getViewCount () == 0) {
		}
	}

	private void OnUIDisAppear () {
		AudioManager.Instance.PlaySoundEffect ("UI/RopeSwing");
	}
}
