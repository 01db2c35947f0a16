// Stand-in for Spine.AnimationState (Spine runtime, Esoteric Software): with no skeleton data every animation lasts 1 s.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        const float AnimationDuration = 1f;

        readonly List<TrackEntry> m_tracks = new List<TrackEntry>();

        public event TrackEntryDelegate Complete;

        public float TimeScale { get; set; } = 1f;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (m_tracks.Count <= trackIndex)
                m_tracks.Add(null);
            // Any name is accepted here, while the Spine runtime throws for a name that its
            // skeleton data lacks.
            TrackEntry entry = new TrackEntry(new Animation(animationName), loop);
            m_tracks[trackIndex] = entry;
            return entry;
        }

        public void ClearTracks()
        {
            m_tracks.Clear();
        }

        public void Update(float delta)
        {
            delta *= TimeScale;
            foreach (TrackEntry entry in m_tracks.ToArray())
            {
                if (entry == null || !m_tracks.Contains(entry))
                    continue;
                int completions;
                if (entry.loop)
                {
                    int cyclesBefore = (int)(entry.time / AnimationDuration);
                    entry.time += delta;
                    completions = (int)(entry.time / AnimationDuration) - cyclesBefore;
                }
                else
                {
                    bool wasAtEnd = entry.time >= AnimationDuration;
                    entry.time = System.Math.Min(entry.time + delta, AnimationDuration);
                    completions = !wasAtEnd && entry.time >= AnimationDuration ? 1 : 0;
                }
                for (int i = 0; i < completions; i++)
                {
                    entry.RaiseComplete();
                    Complete?.Invoke(entry);
                }
            }
        }
    }
}
