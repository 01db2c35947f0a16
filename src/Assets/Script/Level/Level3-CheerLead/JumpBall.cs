/*
 * Works as a collectible that boosts the jumper when touched and destroys itself after lifeTime
 * seconds of unpaused time. Pausing also disables hits, so a paused ball cannot boost.
 */
using Spine.Unity;
using UnityEngine;

public class JumpBall : MonoBehaviour
{
    public float jumpForce = 1000f;
    public float lifeTime = 3f;

    private bool m_pauseState;


    public bool pauseState
    {
        get { return m_pauseState; }
        set
        {
            m_pauseState = value;
            // Unpausing re-enables hits, even on a ball whose hits were disabled.
            m_hitEneble = !m_pauseState;
        }
    }

    private bool m_hitEneble = true;

    public bool hitEneble => m_hitEneble;


    protected virtual void Start()
    {
    }


    /// <summary>
    /// The lifetime counts down only while unpaused; with 3 s the ball disappears after 3 s of
    /// play.
    /// </summary>
    void Update()
    {
        if (!pauseState)
        {
            lifeTime -= Time.deltaTime;
            if (lifeTime < 0)
            {
                m_hitEneble = false;
                Destroy(gameObject);
            }
        }
    }

    public virtual void effectJumper(HighJumper jumper)
    {
        jumper.jump(jumpForce);
        AudioManager.Instance.PlaySoundEffect("Lv3/select_filtericon8");
        playRandomVoice();

        // Spawns the hit effect under Level/CanvasUI, 3 units above the jumper.
        GameObject obj = Instantiate(Resources.Load<GameObject>("13hit"));
        obj.transform.SetParent(GameObject.Find("Level/CanvasUI").transform, false);
        obj.transform.position = jumper.transform.position + new Vector3(0, 3, 0);
    }

    public virtual void broken()
    {
        m_hitEneble = false;
        Destroy(gameObject);
    }

    protected void playRandomVoice()
    {
        string[] Voice = new string[]
            {"UI/amazing", "UI/great", "UI/perfect", "UI/good_job"};
        // The int Range excludes its upper bound, so the index is 0 to 3 and each of the 4 clips
        // can play.
        int randomNumber = UnityEngine.Random.Range(0, 4);
        AudioManager.Instance.PlaySoundEffect(Voice[randomNumber]);
    }
}
