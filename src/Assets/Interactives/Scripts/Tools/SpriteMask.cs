/*
 * Each LateUpdate places the object at the centre of maskSize and scales it to the rect's size,
 * keeping its z. For example, Rect(0, 0, 4, 2) gives local position (2, 1) and scale (4, 2, 1).
 */
using UnityEngine;

public class SpriteMask : MonoBehaviour
{
    public Rect maskSize;

    void LateUpdate()
    {
        transform.localPosition = new Vector3(maskSize.x + maskSize.width * 0.5f, maskSize.y + maskSize.height * 0.5f, transform.localPosition.z);
        transform.localScale = new Vector3(maskSize.width, maskSize.height, 1);
    }
}
