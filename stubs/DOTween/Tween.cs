// Stand-in for DOTween (Demigiant): Tween, the base of tweens and sequences (delay, loops, callbacks, state).
namespace DG.Tweening
{
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float delay;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;
        internal TweenCallback onStepComplete;
        internal bool complete;
        internal bool killed;
        internal bool nested;

        float m_delayLeft = -1f;
        int m_completedLoops;
        bool m_started;

        internal virtual bool TargetGone
        {
            get { return !ReferenceEquals(target, null) && target == null; }
        }

        // Reads the start values, once.
        internal abstract void Startup();

        // Puts the tween at the beginning of the given loop.
        internal abstract void BeginLoop(int loopIndex);

        // Moves on by dt within the current loop; true when the loop's end is reached, dt then holds the time left over.
        internal abstract bool Step(ref float dt);

        // Moves on by dt; true when the tween completes, dt then holds the time left over.
        internal bool Advance(ref float dt)
        {
            if (m_delayLeft < 0f) m_delayLeft = delay;
            if (m_delayLeft > 0f)
            {
                if (dt < m_delayLeft)
                {
                    m_delayLeft -= dt;
                    dt = 0f;
                    return false;
                }
                dt -= m_delayLeft;
                m_delayLeft = 0f;
            }
            if (!m_started)
            {
                m_started = true;
                Startup();
                BeginLoop(0);
                if (onStart != null) onStart();
                if (killed) return false;
            }
            while (true)
            {
                float before = dt;
                if (!Step(ref dt)) return false;
                m_completedLoops++;
                if (onStepComplete != null) onStepComplete();
                if (killed) return false;
                if (loops >= 0 && m_completedLoops >= loops)
                {
                    complete = true;
                    if (onComplete != null) onComplete();
                    return true;
                }
                BeginLoop(m_completedLoops);
                if (dt <= 0f || loops < 0 && dt >= before) return false;
            }
        }

        // Back to the state before the first loop, keeping the start values (a looping sequence replays its children).
        internal void Rewind()
        {
            m_delayLeft = delay;
            m_completedLoops = 0;
            complete = false;
            if (m_started) BeginLoop(0);
        }

        // Kills the tween, first taking it to its end (with its callbacks) when asked and it has an end.
        internal virtual void Stop(bool complete)
        {
            if (complete && loops >= 0 && !this.complete && !killed)
            {
                float dt = float.PositiveInfinity;
                Advance(ref dt);
            }
            killed = true;
        }
    }
}
