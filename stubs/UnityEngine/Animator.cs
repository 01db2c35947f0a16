// Stand-in for UnityEngine.Animator (Unity engine): takes triggers and states, animates nothing.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;

        public void SetTrigger(string name)
        {
        }

        public void Play(string stateName)
        {
        }
    }
}
