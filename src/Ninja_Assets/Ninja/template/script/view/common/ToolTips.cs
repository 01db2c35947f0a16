/*
 * Places a pointing indicator at a world position, turns it to face one of eight directions and
 * loops a short back-and-forth move. The overload without a direction picks one from where the
 * point lies relative to the screen centre and corners given by Native2dScreenUtil, then nudges
 * the point 0.1 units. It then calls the overload that takes a direction, which names the object,
 * rotates it and starts an endless DOTween sequence.
 */
using UnityEngine;
using DG.Tweening;

public class ToolTips : MonoBehaviour {

    public enum Direction
    {
        FACE_DEFAULT,
        FACE_TOP,
        FACE_BOTTOM,
        FACE_LEFT,
        FACE_RIGHT,
        FACE_TOP_RIGHT,
        FACE_BOTTOM_RIGHT,
        FACE_BOTTOM_LEFT,
        FACE_TOP_LEFT
    }



    // Use this for initialization
    void Start () {
	
	}
	
	

    //方向自动判断
    public void showIndicator(Vector3 pos, string name)
    {
        Vector3 screenCenter = Native2dScreenUtil.GetScreenCenter();
        Vector3 screenTopLeft = Native2dScreenUtil.GetScreenTopLeft();
        Vector3 screenBottomRight = Native2dScreenUtil.GetScreenBottomRight();



        ToolTips.Direction dire = ToolTips.Direction.FACE_DEFAULT;

        Vector3 newPos = pos;
        float diff = 0.1f;

        // The inner box reaches a quarter of the way from the centre toward the left edge but
        // three quarters of the way toward the right, top and bottom edges. With x running from -4
        // to 4 about a centre of 0, x below -1 or above 3 counts as outside.
        if (pos.x < (screenTopLeft.x * 0.25f + screenCenter.x * 0.75f)
           || pos.x > (screenBottomRight.x * 0.75f + screenCenter.x * 0.25f)
           || pos.y > (screenTopLeft.y * 0.75f + screenCenter.y * 0.25f)
           || pos.y < (screenBottomRight.y * 0.75f + screenCenter.y * 0.25f)
           )
        {
            // Outside the box, the chosen direction names the side of the centre the point is on,
            // so a point left of centre gets a LEFT variant; inside, the choice is mirrored on
            // both axes.
            if (pos.x < screenCenter.x)
            {
                // A point within 0.01 of the centre's y gets a purely sideways direction.
                // FACE_TOP, FACE_BOTTOM and FACE_DEFAULT are never chosen by this overload.
                if (pos.y > screenCenter.y - 0.01f && pos.y < screenCenter.y + 0.01f)
                {
                    dire = ToolTips.Direction.FACE_LEFT;
                    newPos.x += diff;
                }
                else if (pos.y > screenCenter.y)
                {
                    dire = ToolTips.Direction.FACE_TOP_LEFT;
                    newPos.x += diff;
                    newPos.y -= diff;
                }
                else
                {
                    dire = ToolTips.Direction.FACE_BOTTOM_LEFT;
                    newPos.x += diff;
                    newPos.y += diff;
                }
            }
            else
            {
                if (pos.y > screenCenter.y - 0.01f && pos.y < screenCenter.y + 0.01f)
                {
                    dire = ToolTips.Direction.FACE_RIGHT;
                    newPos.x -= diff;
                }
                else if (pos.y > screenCenter.y)
                {
                    dire = ToolTips.Direction.FACE_TOP_RIGHT;
                    newPos.x -= diff;
                    newPos.y -= diff;
                }
                else
                {
                    dire = ToolTips.Direction.FACE_BOTTOM_RIGHT;
                    newPos.x -= diff;
                    newPos.y += diff;
                }
            }
        }
        else
        {

            if (pos.x < screenCenter.x)
            {
                if (pos.y > screenCenter.y - 0.01f && pos.y < screenCenter.y + 0.01f)
                {
                    dire = ToolTips.Direction.FACE_RIGHT;
                    newPos.x -= diff;
                }
                else if (pos.y > screenCenter.y)
                {
                    dire = ToolTips.Direction.FACE_BOTTOM_RIGHT;
                    newPos.x -= diff;
                    newPos.y += diff;
                }
                else
                {
                    dire = ToolTips.Direction.FACE_TOP_RIGHT;
                    newPos.x -= diff;
                    newPos.y -= diff;
                }
            }
            else
            {
                if (pos.y > screenCenter.y - 0.01f && pos.y < screenCenter.y + 0.01f)
                {
                    dire = ToolTips.Direction.FACE_LEFT;
                    newPos.x += diff;
                }
                else if (pos.y > screenCenter.y)
                {
                    dire = ToolTips.Direction.FACE_BOTTOM_LEFT;
                    newPos.x += diff;
                    newPos.y += diff;
                }
                else
                {
                    dire = ToolTips.Direction.FACE_TOP_LEFT;
                    newPos.x += diff;
                    newPos.y -= diff;
                }
            }
        }

        // The nudge matches the bounce offset of the chosen direction. For pos (1, 0) and
        // FACE_LEFT, the indicator rests at (1.1, 0) and bounces to (1.2, 0); z is taken from this
        // object.
        newPos.z = transform.position.z;
        this.showIndicator(newPos, dire, name);
    }

    //指定方向
    public void showIndicator(Vector3 pos, Direction dire, string name)
    {

        gameObject.name = name;

        transform.position = pos;
        Vector3 newPos = pos;

        // For FACE_DEFAULT these stay as the current angles and newPos stays pos, so the object
        // rotates by its own angles again and the sequence moves it nowhere.
        Vector3 rotation = transform.rotation.eulerAngles;
        float diff = 0.1f;
        float moveTime = 0.25f;

        // Angles step by 45 degrees around z, starting from 0 for FACE_BOTTOM, and each bounce
        // point sits 0.1 units from pos along x, y or both.
        if (dire == Direction.FACE_BOTTOM)
        {
            rotation = new Vector3(0, 0, 0);
            newPos = new Vector3(pos.x, pos.y + diff, pos.z);
        }
        else if (dire == Direction.FACE_BOTTOM_RIGHT)
        {
            rotation = new Vector3(0, 0, 45f);
            newPos = new Vector3(pos.x - diff, pos.y + diff, pos.z);
        }
        else if (dire == Direction.FACE_RIGHT)
        {
            rotation = new Vector3(0, 0, 90f);
            newPos = new Vector3(pos.x - diff, pos.y, pos.z);
        }
        else if (dire == Direction.FACE_TOP_RIGHT)
        {
            rotation = new Vector3(0, 0, 135f);
            newPos = new Vector3(pos.x - diff, pos.y - diff, pos.z);
        }
        else if (dire == Direction.FACE_TOP)
        {
            rotation = new Vector3(0, 0, 180f);
            newPos = new Vector3(pos.x, pos.y - diff, pos.z);
        }
        else if (dire == Direction.FACE_TOP_LEFT)
        {
            rotation = new Vector3(0, 0, 225f);
            newPos = new Vector3(pos.x + diff, pos.y - diff, pos.z);
        }
        else if (dire == Direction.FACE_LEFT)
        {
            rotation = new Vector3(0, 0, 270f);
            newPos = new Vector3(pos.x + diff, pos.y, pos.z);
        }
        else if (dire == Direction.FACE_BOTTOM_LEFT)
        {
            rotation = new Vector3(0, 0, 315f);
            newPos = new Vector3(pos.x + diff, pos.y + diff, pos.z);
        }
    
        // Rotate adds to the current rotation rather than replacing it, so these angles are
        // relative to the object's existing orientation, and a second call turns it further.
        transform.Rotate(rotation);

        var seq = DOTween.Sequence();
        seq.Append(transform.DOMove(newPos, moveTime));
        seq.Append(transform.DOMove(pos, moveTime));
        // A loop count of -1 repeats forever: 0.25 s out to newPos, then 0.25 s back to pos.
        seq.Play().SetLoops(-1);


    }
}
