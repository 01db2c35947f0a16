// Stand-in for Spine.Animation (Spine runtime, Esoteric Software): a name only, no timelines.
namespace Spine
{
    public class Animation
    {
        public readonly string name;

        internal Animation(string name)
        {
            this.name = name;
        }
    }
}
