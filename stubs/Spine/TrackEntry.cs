// Stand-in for Spine.TrackEntry (Spine runtime, Esoteric Software): one animation playing on a track.
namespace Spine
{
    public class TrackEntry
    {
        public Animation Animation { get; }
        public bool loop { get; }
        public float time { get; internal set; }

        public event AnimationState.TrackEntryDelegate Complete;

        internal TrackEntry(Animation animation, bool loop)
        {
            Animation = animation;
            this.loop = loop;
        }

        internal void RaiseComplete()
        {
            Complete?.Invoke(this);
        }
    }
}
