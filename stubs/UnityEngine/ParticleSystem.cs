// Stand-in for UnityEngine.ParticleSystem (Unity engine): emits nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        /// <summary>
        /// Play starts no particles in this stub, unlike Unity.
        /// </summary>
        public void Play()
        {
        }
    }
}
