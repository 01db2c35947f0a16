/*
 * Keeps the player's progress in PlayerPrefs behind a lazily created singleton: the highest
 * available level, the total number of completions, the best score and a state value for each
 * level. The constructor reads the cached values once through loadDatas. MaxScore, initGameData,
 * completeLevel and setMaxAvailableId write through to PlayerPrefs and save immediately.
 * CurrentLevelId and ToCompleteId live only in memory.
 */
using UnityEngine;

public class GameData
{
	private const string KEY_INITED = "gamedata_inited";
	private const string KEY_MAX_AVAILABLE_ID = "gamedata_max_available_id";
	/// <summary>
	/// The level id is appended to this key, so level 3 uses gamedata_level_state_3.
	/// </summary>
	private const string KEY_LEVEL_STATE = "gamedata_level_state_";
	private const string KEY_LEVEL_COMPLETE_TIMES = "gamedata_level_complete_times";
	private const string KEY_MAX_SCORE = "gamedata_max_score";

	private static GameData m_instance;

	private int m_maxAvailableId;
	private int m_levelCompleteTimes;
	private int m_maxScore;

	public int CurrentLevelId { get; set; }

	public int ToCompleteId { get; set; }

	public int MaxAvailableId
	{
		get { return m_maxAvailableId; }
	}

	public int LevelCompleteTimes
	{
		get { return m_levelCompleteTimes; }
	}

	public int MaxLevelNum
	{
		get { return MySceneManager.LevelScenes.Length; }
	}

	public int MaxScore
	{
		get { return m_maxScore; }
		set
		{
			m_maxScore = value;
			PlayerPrefs.SetInt (KEY_MAX_SCORE, m_maxScore);
			PlayerPrefs.Save ();
		}
	}

	public static GameData Instance
	{
		get
		{
			if (m_instance == null) m_instance = new GameData ();
			return m_instance;
		}
	}

	private GameData()
	{
		loadDatas ();
	}

	public void loadDatas()
	{
		// These defaults apply before initGameData has run: level 1 is available, and the count
		// and score are zero.
		m_maxAvailableId = PlayerPrefs.GetInt (KEY_MAX_AVAILABLE_ID, 1);
		m_levelCompleteTimes = PlayerPrefs.GetInt (KEY_LEVEL_COMPLETE_TIMES, 0);
		m_maxScore = PlayerPrefs.GetInt (KEY_MAX_SCORE, 0);
	}

	public bool isFirstRun()
	{
		return PlayerPrefs.GetInt (KEY_INITED, 0) == 0;
	}

	public void initGameData()
	{
		// Level ids run from 1 up to the number of level scenes, which is five with the current
		// LevelScenes array.
		for (int i = 1; i <= MaxLevelNum; i++)
			PlayerPrefs.SetInt (KEY_LEVEL_STATE + i, 0);

		m_maxAvailableId = 1;
		m_levelCompleteTimes = 0;
		m_maxScore = 0;
		PlayerPrefs.SetInt (KEY_MAX_AVAILABLE_ID, m_maxAvailableId);
		PlayerPrefs.SetInt (KEY_LEVEL_COMPLETE_TIMES, m_levelCompleteTimes);
		PlayerPrefs.SetInt (KEY_MAX_SCORE, m_maxScore);
		PlayerPrefs.SetInt (KEY_INITED, 1);
		PlayerPrefs.Save ();
	}

	public void completeLevel(int levelId, int state = 1)
	{
		PlayerPrefs.SetInt (KEY_LEVEL_STATE + levelId, state);
		// Only state 1 counts as a completion; any other state is stored but leaves the counter
		// unchanged.
		if (state == 1)
		{
			m_levelCompleteTimes++;
			PlayerPrefs.SetInt (KEY_LEVEL_COMPLETE_TIMES, m_levelCompleteTimes);
		}
		PlayerPrefs.Save ();
	}

	public void setMaxAvailableId(int levelId)
	{
		m_maxAvailableId = levelId;
		PlayerPrefs.SetInt (KEY_MAX_AVAILABLE_ID, m_maxAvailableId);
		PlayerPrefs.Save ();
	}
}
