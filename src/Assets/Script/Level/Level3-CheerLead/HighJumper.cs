/*
 * Moves the physics-driven jumper for a round. startJump launches it with an upward force, and
 * FixedUpdate detects the apex when vertical velocity turns negative, starting the fall. Touching
 * a ball calls jump for another boost, which cancels the pending fall handling. A collision with
 * the floor raises OnHitFloor. The height is simply the y position. LateUpdate keeps the jumper
 * camera at x = 0 and y >= 0 and feeds the camera to the background.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using UnityEngine;

public class HighJumper : MonoBehaviour
{
    private const string Anim_Fly = "1";
    private const string Anim_FlyAgain = "2";
    private const string Anim_BrokenRecord = "3";
    private const string Anim_Drop = "4";
    private const string Anim_DropFloor = "5";
    private const string Anim_StandFloor = "6";


    public event Action OnHitFloor;
    public Camera jumperCamera;
    public BackGroundManager backGroundManager;

    public Spine.Unity.SkeletonAnimation jumperAnimation;
    /// <summary>
    /// True while rising. The apex check in FixedUpdate runs only in this state, and the main level
    /// also uses it to gate spawning and scoring.
    /// </summary>
    private bool m_isUp;
    /// <summary>
    /// True from startJump until endJump; physics checks, triggers and floor collisions are ignored
    /// outside this window.
    /// </summary>
    private bool m_isJumping;
    private bool pauseState;
    private Rigidbody2D m_Rigidbody2D;

    private float m_MaxX;

    private float m_MinX;

    private Coroutine m_jumpDownCoroutine;

    /// <summary>
    /// Velocity saved when pausing and restored on resume.
    /// </summary>
    private Vector2 curVelocity = Vector2.zero;

    public bool IsUp
    {
        get { return m_isUp; }
    }

    public bool IsJumping
    {
        get { return m_isJumping; }
    }

    public float MaxX => m_MaxX;

    public float MinX => m_MinX;

    void Start()
    {
        m_Rigidbody2D = gameObject.GetComponent<Rigidbody2D>();
        m_Rigidbody2D.freezeRotation = true;
        // The jumper stays inactive until startJump activates it.
        gameObject.SetActive(false);

        // When the landing animation finishes, it loops the standing pose.
        jumperAnimation.state.Complete += delegate(TrackEntry trackEntry)
        {
            if (trackEntry.Animation.name.Equals(Anim_DropFloor))
            {
                SpineUtil.setAnimation(jumperAnimation, Anim_StandFloor, true, false);
            }
        };
        m_MaxX = Native2dScreenUtil.GetScreenMiddleRight().x;
        m_MinX = Native2dScreenUtil.GetScreenMiddleLeft().x;
    }


    /// <summary>
    /// Zero gravity plus Sleep freezes the body. The pauseState flag also stops FixedUpdate,
    /// LateUpdate and the jumpDown timer.
    /// </summary>
    public void SetPause(bool pauseState)
    {
        if (pauseState)
        {
            if (m_Rigidbody2D != null)
            {
                curVelocity = m_Rigidbody2D.velocity;
                m_Rigidbody2D.gravityScale = 0;
                m_Rigidbody2D.Sleep();
                print("Sleep");
            }
        }
        else
        {
            if (m_Rigidbody2D != null)
            {
                m_Rigidbody2D.WakeUp();
                m_Rigidbody2D.gravityScale = 1;
                m_Rigidbody2D.velocity = curVelocity;
                print("WakeUp");
            }
        }

        this.pauseState = pauseState;
    }

    public void reset()
    {
        jumperCamera.transform.localPosition = Vector3.zero;
        SpineUtil.setAnimation(jumperAnimation, Anim_Fly, false, true);
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (!m_isJumping)
        {
            return;
        }

        if (pauseState)
        {
            return;
        }

        // jumpDown clears m_isUp at once, so only one coroutine starts per rise.
        if (m_isUp)
        {
            if (m_Rigidbody2D.velocity.y < 0)
            {
                m_jumpDownCoroutine = StartCoroutine(jumpDown());
            }
        }
    }

    /// <summary>
    /// Waits 2 s of unpaused time and then shortens the remaining fall. With screen height H = 10
    /// and y = 34, the index is (34 + 5) / 10 = 3.9, truncated to 3, so y drops by 20 to 14. Any y
    /// at or above 1.5H is brought into [H/2, 1.5H). A boost during the wait stops this coroutine.
    /// </summary>
    IEnumerator jumpDown()
    {
        m_isUp = false;
        SpineUtil.setAnimation(jumperAnimation, Anim_Drop, false, true);

        float timeCount = 0;
        while (timeCount < 2)
        {
            yield return 0;
            if (!pauseState)
            {
                timeCount += Time.deltaTime;
            }
        }

        print("jumpDown");
        var ScreenHeight = Native2dScreenUtil.GetScreenHeight();
        var pos = transform.position;
        int index = (int) ((pos.y + ScreenHeight / 2) / ScreenHeight);
        if (index > 1)
        {
            pos.y -= ScreenHeight * (index - 1);
        }


        transform.position = pos;
    }


    void LateUpdate()
    {
        if (pauseState)
        {
            return;
        }

        var pos = jumperCamera.transform.position;
        if (pos.y < 0)
        {
            pos.y = 0;
        }

        pos.x = 0;
        jumperCamera.transform.position = pos;
        backGroundManager.UpdateBackground(jumperCamera, m_isUp);
    }

    /// <summary>
    /// Clamps to the screen bounds, for example x = 9 with MaxX 5 gives 5. Killing the old tween
    /// means only the latest target is followed, over 1 s.
    /// </summary>
    public void moveToPositionX(float x)
    {
        var targetX = x;
        targetX = targetX > m_MaxX ? m_MaxX : targetX;
        targetX = targetX < m_MinX ? m_MinX : targetX;

    
        transform.DOKill();
        transform.DOMoveX(targetX, 1);
    }

    public void startJump(Vector3 startPos)
    {
        m_isJumping = true;
        gameObject.SetActive(true);
        jumperCamera.depth = 0;
        transform.position = startPos;
        m_isUp = true;
        jump(1500, Anim_Fly);
    }

    /// <summary>
    /// Zeroing the velocity first makes every boost the same size, however fast the jumper was
    /// falling. Boosts taken while falling loop their animation.
    /// </summary>
    public void jump(float force, string jumpAnim = Anim_FlyAgain)
    {
        var loop = false;
        if (!m_isUp)
        {
            loop = true;
        }

        SpineUtil.setAnimation(jumperAnimation, jumpAnim, false, loop);
        m_Rigidbody2D.velocity = Vector2.zero;
        m_Rigidbody2D.AddForce(new Vector2(0, force));
        if (m_jumpDownCoroutine != null)
        {
            StopCoroutine(m_jumpDownCoroutine);
            m_jumpDownCoroutine = null;
        }

        m_isUp = true;
        AudioManager.Instance.PlaySoundEffect("Lv3/fly");
    }


    public void endJump()
    {
        m_isJumping = false;
        SpineUtil.setAnimation(jumperAnimation, Anim_DropFloor, false, false);
        transform.DOKill();
        jumperCamera.depth = -2;
    }

    public float getFlyHeight()
    {
        return transform.position.y;
    }

    /// <summary>
    /// Only balls that are still hit-enabled count; each one applies its effect and then removes
    /// itself.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (!m_isJumping)
        {
            return;
        }

        JumpBall jumpBall = collider.GetComponent<JumpBall>();
        if (jumpBall != null && jumpBall.hitEneble)
        {
            jumpBall.effectJumper(this);
            jumpBall.broken();
        }
    }

    void OnCollisionEnter2D(Collision2D collider)
    {
        if (!m_isJumping)
        {
            return;
        }


        // The floor is recognised only by its object name "Floor".
        if (collider.transform.name.Equals("Floor"))
        {
            OnHitFloor?.Invoke();
        }
    }
}
