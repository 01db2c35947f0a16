/*
 * Runs the cheerleading high-jump level: it wires the tap prompt, the countdown, the thrower and
 * the jumper into one round, and it steers the jumper toward the pointer. Each round flows from
 * tap to countdown to startJump. The teammate's throw animation then launches the jumper, and
 * Update spawns balls and updates the score while the jumper rises. A floor hit ends the round
 * with a fade. The shared flag m_showFlyEndAnimation decides whether the fade callbacks build the
 * result scene or reset the level. On success the code plays a story and the level ends; on
 * failure it shows a replay button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Constant;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class CheerLeadUI : UIController
{
    public HighJumper highJumper;

    public Teammate teammate;
    public BallManager ballManager;

    public TapBegin tapBegin;
    public Go321 go321;


    public ReplayController replayController;
    /// <summary>
    /// Compared against the jumper's y position truncated to an int, the same value the HUD shows
    /// as feet; reaching it exactly (100 &gt;= 100) counts as success.
    /// </summary>
    public int requireFlyHeight = 100;
    public Text currentScoreTxt;
    public Text needScoreTxt;
    public Text maxScoreTxt;

    public Text currentScoreTxtMain;
    public Text needScoreTxtMain;
    public Text maxScoreTxtMain;
    
    public FadeLayer fadeLayer;

    public BreakRecord breakRecord;

    public Sprite haleyName;
    public Sprite jasonName;
    public Sprite evelynName;

    public SkeletonAnimation resultAni;
    public SkeletonAnimation storyAni;
    public AudioClip storyBgm;
    
    public SpriteRenderer colorBar;


    /// <summary>
    /// True after a floor hit, so the fade shows the result. False after the replay button, so the
    /// fade resets the level instead.
    /// </summary>
    private bool m_showFlyEndAnimation = true;

    [Header("Pause")]
    public TapBegin tapBegin_Pause;
    public Go321 go321_Pause;

    /// <summary>
    /// Sampled only while the jumper rises, so at a floor hit it holds roughly the peak height of
    /// the last rise rather than the landing height.
    /// </summary>
    private int m_flytHeight;
    /// <summary>
    /// Seeded from GameData and written back at every floor hit, whether or not the round
    /// succeeded.
    /// </summary>
    private int m_maxScore;

    private bool m_isMouseMoved;

    private float m_ballCreateInterval = 1f;
    /// <summary>
    /// Starting equal to the interval means the first wave of the first round spawns on the first
    /// frame that spawning is allowed.
    /// </summary>
    private float m_timer = 1f;
    /// <summary>
    /// Balls per wave: 3 at the start, lowered by updateGameDifficulty and restored to 3 by replay.
    /// </summary>
    private int m_ballCreateCount = 3;
    private bool m_startCreateBall;
    private bool m_flySuccess;

    /// <summary>
    /// Set when the app goes to the background mid-jump. It stays set until the resume countdown
    /// ends, and Update ignores input and spawning while it is set.
    /// </summary>
    private bool pauseState;

    protected override void Start()
    {
        // The story book is shown only after preloading calls back.
        PreLoadResourcesManager.Instance.StartPreLoad(() =>
        {
            showBook(GameData.Instance.CurrentLevelId, "Lv3/lv3story", 9.5f, 1f);
        });
    }


    protected override void InitLevel()
    {
        if (publicBtnListController != null) publicBtnListController.OnQuit += quitPage;
        // The teammate needs this reference before any throw; doThrowJumper does nothing while it
        // is null.
        teammate.jumper = highJumper;

        highJumper.OnHitFloor += OnHitFloor;
        setCurrentScore(0);
        setBestScore(GameData.Instance.MaxScore);


        needScoreTxt.text = "Target: " + requireFlyHeight + " Feet";
        needScoreTxtMain.text = needScoreTxt.text;


        replayController.gameObject.SetActive(false);
        replayController.OnClickReplay += clickReplay;

        resultAni.gameObject.SetActive(false);
        storyAni.gameObject.SetActive(false);

        fadeLayer.onFadeEnd += OnLayerFadeEnd;
        fadeLayer.onShowEnd += OnLayerShowEnd;

        tapBegin.OnTapBegin += () =>
        {
            AudioManager.Instance.PlaySoundEffect("Lv3/hannah39");
            go321.show321GO();
        };
        // The countdown end starts the round, not the tap itself.
        go321.OnAnimationEnd += startJump;

        tapBegin_Pause.OnTapBegin += () =>
        {
            AudioManager.Instance.PlaySoundEffect("Lv3/hannah39");
            go321_Pause.show321GO();
        };
        // Physics and balls resume only when the resume countdown finishes, not at the moment the
        // app returns.
        go321_Pause.OnAnimationEnd += () =>
        {
            highJumper.SetPause(false);
            pauseState = false;
            ballManager.SetPauseState(false);
        };
        tapBegin.showTap();

        StartGame();
    }

    /// <summary>
    /// Acts only mid-jump and ignores a status equal to the current one. Backgrounding freezes the
    /// jumper and balls at once. Returning only shows the resume prompt, so pauseState stays true
    /// until that countdown ends; a second background event before the tap is therefore ignored.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        print(pauseState);
        if (!highJumper.IsJumping)
        {
            return;
        }

        if (pauseStatus == pauseState)
        {
            return;
        }

        if (pauseStatus)
        {
            pauseState = pauseStatus;
            highJumper.SetPause(pauseStatus);
            ballManager.SetPauseState(pauseStatus);
        }
        else
        {
            if (highJumper.IsJumping)
            {
                tapBegin_Pause.showTap();
            }
        }
    }

    /// <summary>
    /// Runs when the fade layer reports its fade end. After a floor hit it swaps in the result
    /// animation; after a replay click it resets the level.
    /// </summary>
    private void OnLayerFadeEnd()
    {
        if (m_showFlyEndAnimation)
        {
            showFlyEndAnimation();
        }
        else
        {
            replay();
        }
    }

    /// <summary>
    /// Starts the result sequence only on the floor-hit path; the replay path needs nothing here.
    /// </summary>
    private void OnLayerShowEnd()
    {
        if (m_showFlyEndAnimation)
        {
            playFlyEndAnimation();
        }
        else
        {
        }
    }


    /// <summary>
    /// The short 0.1 s delay makes the replay fade quicker than the 1 s fade used at a floor hit.
    /// </summary>
    private void clickReplay()
    {
        m_showFlyEndAnimation = false;
        fadeLayer.fadeDelayTime = 0.1f;
        fadeLayer.changeView();
    }


    /// <summary>
    /// Shows the teammate again, since showFlyEndAnimation hid it, and re-arms the tap prompt so
    /// the next round starts the same way as the first.
    /// </summary>
    public override void replay()
    {
        base.replay();
        m_ballCreateCount = 3;
        setCurrentScore(0);
        teammate.gameObject.SetActive(true);
        tapBegin.showTap();
        AudioManager.Instance.PlayMusic("Lv3/crowd");

        resultAni.gameObject.SetActive(false);
        replayController.gameObject.SetActive(false);
    }


    /// <summary>
    /// Plays only the throw; the jumper leaves the ground when Teammate sees the throw animation
    /// complete. Ball spawning is held off for 0.5 s after that.
    /// </summary>
    private void startJump()
    {
        teammate.throwJumper();
        m_flySuccess = false;

        m_startCreateBall = false;
        Invoke("startCreateBall", 0.5f);

        // The record marker is placed at the previous best height, and only when a best exists.
        if (GameData.Instance.MaxScore > 0)
        {
            Vector3 breakPos = new Vector3(0, GameData.Instance.MaxScore);
            breakRecord.setRecord(breakPos);
        }

        moreGames.gameObject.SetActive(false);
    }

    private void startCreateBall()
    {
        m_startCreateBall = true;
    }

    private void OnHitFloor()
    {
        // Centring the jumper first means catchJumper, which moves the teammate to the jumper,
        // leaves the teammate at x = 0.
        var pos = highJumper.transform.localPosition;
        pos.x = 0;
        highJumper.transform.localPosition = pos;
        teammate.catchJumper();

        GameData.Instance.MaxScore = m_maxScore;
        if (m_flytHeight >= requireFlyHeight)
        {
            //这里你成功了
            m_flySuccess = true;
            AudioManager.Instance.PlaySoundEffect("Lv3/hannah16");
        }
        else
        {
            m_flySuccess = false;
        }

        m_showFlyEndAnimation = true;
        fadeLayer.fadeDelayTime = 1f;
        fadeLayer.changeView();
        moreGames.gameObject.SetActive(true);
    }


    private void showFlyEndAnimation()
    {
        teammate.reset();
        highJumper.reset();
        teammate.gameObject.SetActive(false);
        highJumper.gameObject.SetActive(false);
        AudioManager.Instance.StopMusicByPath("Lv3/crowd");


        resultAni.gameObject.SetActive(true);
        //动画播过了，骨骼在最后一帧不会复位，需要先调用
        resultAni.skeleton.SetToSetupPose();
        resultAni.state.ClearTracks();

        // Animation "1" is the success result and "2" the failure result. With a time scale of 0
        // the result holds its first frame until DelayPlayAni releases it.
        string anim = m_flySuccess ? "1" : "2";
        resultAni.state.SetAnimation(0, anim, false);
        resultAni.timeScale = 0f;

        if (m_flySuccess)
        {
            colorBar.color = Color.white;
        }
    }

    /// <summary>
    /// The result animation stays frozen for 3 s before it plays. Skipping on success stops all
    /// coroutines, including DoStory and DelayPlayAni, and goes straight to level done. Skipping on
    /// failure freezes the result and shows the replay button.
    /// </summary>
    private void playFlyEndAnimation()
    {
        StartCoroutine(DelayPlayAni());

        if (m_flySuccess)
        {
            StartCoroutine(DoStory());

            storyTalk.Clear();
            storyTalk.Add(new StoryAnimationTalk("Lv3/clapping", 0, 0));
            storyTalk.Add(new StoryAnimationTalk(StoryAnimationTalk.Side.Right, "Congrats, Evelyn! You are the greatest!", "Lv3/jason1", null, jasonName, 0f, 3.5f));
            storyTalk.Add(new StoryAnimationTalk(StoryAnimationTalk.Side.Left, "I feel like a cheerleading queen!", "Lv3/evelyn1", null, evelynName, 0, 4));
            storyTalk.Add(new StoryAnimationTalk(StoryAnimationTalk.Side.Left, "Evelyn won the competition, Jason came to see her win. She took everything from me." +
                                                                               "The doctor said that I might never be on the cheerleading team again. Why? Why was I so careless? It's my own fault.", "Lv3/haley4", null, haleyName, 6f, 15.5f));
            PlayStoryTalk(true, OnSuccessAnimationEnd);

            ShowSkip(() =>
            {
                resultAni.timeScale = 0;
                storyAni.timeScale = 0;
                StopAllCoroutines();
                OnSuccessAnimationEnd();
            });
        }
        else
        {
            storyTalk.Clear();
            storyTalk.Add(new StoryAnimationTalk("Lv3/fail", 0, 1.5f));
            storyTalk.Add(new StoryAnimationTalk(StoryAnimationTalk.Side.Right, "Let's try again!", "Lv3/evelyn2", null, evelynName, 0, 3));
            PlayStoryTalk(false, OnFailedAnimationEnd);
            ShowSkip(() =>
            {
                resultAni.timeScale = 0;
                OnFailedAnimationEnd();
            });
        }
    }

    private IEnumerator DelayPlayAni()
    {
        yield return new WaitForSeconds(3f);
        resultAni.timeScale = 1f;
    }

    private void OnSuccessAnimationEnd()
    {
        delayLevelDone(0.5f);
    }

    /// <summary>
    /// Swaps the fade handlers for the story scene: the next fade hides the result animation and
    /// then starts the story animation. After this, fades no longer reach OnLayerFadeEnd or
    /// OnLayerShowEnd. The fade itself begins 9 s later, together with the story music.
    /// </summary>
    private IEnumerator DoStory()
    {
        fadeLayer.onShowEnd -= OnLayerShowEnd;
        fadeLayer.onFadeEnd -= OnLayerFadeEnd;


        fadeLayer.onFadeEnd += () =>
        {
            resultAni.gameObject.SetActive(false);
        };
        fadeLayer.onShowEnd += () =>
        {
            storyAni.gameObject.SetActive(true);
            storyAni.state.SetAnimation(0, "animation", false);
        };

        yield return new WaitForSeconds(9f);
        AudioManager.Instance.PlayBgMusic(storyBgm, false);
        fadeLayer.changeView();
    }



    private void OnFailedAnimationEnd()
    {
        //这里你失败了
        showReplay();
        AudioManager.Instance.PlaySoundEffect("Lv3/hannah41");
    }

    private void showReplay()
    {
        HideSkip();
        replayController.showReplayBtn();
    }

	    
	#region Update
    /// <summary>
    /// Does nothing while paused or between jumps. While the button is held, the jumper is
    /// retargeted to the pointer's world x every frame; release sends one last target. Spawning,
    /// scoring and difficulty advance only while the jumper rises and after the 0.5 s gate, so
    /// balls stop appearing once it starts falling.
    /// </summary>
    void Update()
    {
        if (pauseState)
        {
            return;
        }

        if (!highJumper.IsJumping)
        {
            return;
        }

        if (Input.GetMouseButton(0))
        {
            if (!m_isMouseMoved)
            {
                m_isMouseMoved = true;
            }

            if (m_isMouseMoved)
            {
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                highJumper.moveToPositionX(mousePos.x);
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (m_isMouseMoved)
            {
                m_isMouseMoved = false;
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                highJumper.moveToPositionX(mousePos.x);
            }
        }

        if (highJumper.IsUp && m_startCreateBall)
        {
            // With the 1 s interval, one wave spawns per second of rising time, for example about
            // every 60 frames at 60 fps.
            m_timer += Time.deltaTime;
            if (m_timer >= m_ballCreateInterval)
            {
                m_timer = 0;
               createBall();
            }
            updateScore();
            updateGameDifficulty();
        }
    }



    /// <summary>
    /// Splits the width between MinX + 0.6 and MaxX - 0.6 into equal slots and places one ball at a
    /// random x in each. For example, with MinX -5, MaxX 5 and 3 balls, the slots are about 2.93
    /// wide, starting at -4.4, -1.47 and 1.47. Each ball's y is 5.12 to 7.12 units above the
    /// camera.
    /// </summary>
    private void createBall()
    {
        var edgeMargin  = 0.6f;
        float interval = (highJumper.MaxX - highJumper.MinX - edgeMargin * 2) / m_ballCreateCount;
        for (int i = 0; i < m_ballCreateCount; i++)
        {
            float x = highJumper.MinX + interval * i + UnityEngine.Random.Range(0, interval) + edgeMargin;
            float y = highJumper.jumperCamera.transform.position.y + 5.12f + UnityEngine.Random.Range(0f, 2f);
            ballManager.createBall(x, y);
        }
    }

    /// <summary>
    /// The best label and m_maxScore follow the current height as soon as it passes the old best.
    /// The record effect starts only if it has not already been broken.
    /// </summary>
    private void updateScore()
    {
        m_flytHeight = (int)highJumper.getFlyHeight();
        setCurrentScore(m_flytHeight);
        if (m_flytHeight > m_maxScore)
        {
            setBestScore(m_flytHeight);
            if (!breakRecord.IsBreakRecord)
            {
                breakRecord.breakRecord();
            }
        }
    }

    private void setCurrentScore(int score)
    {
        currentScoreTxt.text = "Current: " + score + " Feet";
        currentScoreTxtMain.text = currentScoreTxt.text;
    }


    private void setBestScore(int score)
    {
        m_maxScore = score;
        maxScoreTxt.text = "Best: " + m_maxScore + " Feet";
        maxScoreTxtMain.text = maxScoreTxt.text;
    }

    /// <summary>
    /// Fewer balls as the jumper climbs: above 50 one per wave, from 11 to 50 two, otherwise the
    /// count is unchanged. For example, 30 gives 2. The count never rises again until replay.
    /// </summary>
    private void updateGameDifficulty()
    {
        if (m_flytHeight > 50)
        {
            m_ballCreateCount = 1;
        }
        else if (m_flytHeight > 10)
        {
            m_ballCreateCount = 2;
        }
    }
    #endregion

      
    public override void levelDone()
    {
        base.levelDone();
        replayController.gameObject.SetActive(false);
    }
}
