// Stand-in for UnityEngine.AudioClip (Unity engine): a named clip of 1 s with no samples.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip(string name)
        {
            this.name = name;
        }

        public float length { get { return 1f; } }
    }
}
