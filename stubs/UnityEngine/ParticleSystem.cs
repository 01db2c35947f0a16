// Stand-in for UnityEngine.ParticleSystem (Unity engine): remembers that it was played, emits nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
