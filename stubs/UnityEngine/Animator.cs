// Stand-in for UnityEngine.Animator (Unity engine): records the last trigger and played state, animates nothing.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        public string lastTrigger { get; private set; }
        public string currentState { get; private set; }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }

        public void Play(string stateName)
        {
            currentState = stateName;
        }
    }
}
