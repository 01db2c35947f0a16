/*
 * Keeps two screen-tall background tiles following the camera by snapping them to whole multiples
 * of the screen height.
 */
using UnityEngine;

public class BackGroundManager : MonoBehaviour
{
    public Transform backGround1;
    public Transform backGround2;
    float ScreenHeight = 10f;
    void Start()
    {
        ScreenHeight = Native2dScreenUtil.GetScreenHeight();
    }
    public void UpdateBackground(Camera camera, bool isMoveUp)
    {
        // With height 10 and camera y 12: i = (12+5)/10 = 1, tile one goes to 10, and tile two to
        // 20 since 12 > 10.
        var i = (int)((camera.transform.position.y + ScreenHeight / 2) / ScreenHeight);
        setBackGround(backGround1, i);
        if (camera.transform.position.y > ScreenHeight * i)
        {
            setBackGround(backGround2, i + 1);
        }
        else
        {
            setBackGround(backGround2, i - 1);
        }
    }

    private void setBackGround(Transform backGround, int index)
    {
        if (index < 1)
        {
            return;
        }
        var p = backGround.position;
        p.y = ScreenHeight * index;

        backGround.position = p;
    }
}
