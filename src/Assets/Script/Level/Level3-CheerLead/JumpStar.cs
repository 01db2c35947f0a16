/*
 * A ball variant whose boost uses a different sound and the "14hit" effect, placed 4 units above
 * the jumper.
 */
using UnityEngine;

public class JumpStar : JumpBall
{
    protected override void Start()
    {
        base.Start();
    }

    
    /// <summary>
    /// Keeps the base force, random praise and lifetime; only the sound, the effect prefab and its
    /// offset differ.
    /// </summary>
    public override void effectJumper(HighJumper jumper)
    {
        jumper.jump(jumpForce);
        AudioManager.Instance.PlaySoundEffect("Lv3/select_filtericon2");
        playRandomVoice();

        GameObject obj = Instantiate(Resources.Load<GameObject>("14hit"));
        obj.transform.SetParent(GameObject.Find("Level/CanvasUI").transform, false);
        obj.transform.position = jumper.transform.position + new Vector3(0, 4, 0);
    }
}
