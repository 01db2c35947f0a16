// Stand-in for Bone2D.Slot (Bone2D rig): holds a colour, draws nothing.
using UnityEngine;

namespace Bone2D
{
    public class Slot : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
