// Stand-in for the Unity engine: Animator, which keeps the current state's name and speed and plays
// nothing (plain, runs without Unity).
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Runtime state: a clone starts afresh, as in Unity.
        [System.NonSerialized]
        private string stateName = "";
        [System.NonSerialized]
        private float stateSpeed = 1f;

        public float speed { get { return stateSpeed; } set { stateSpeed = value; } }

        public void Play(string stateName, int layer = -1)
        {
            this.stateName = stateName;
        }

        // The transition is instant: nothing blends here.
        public void CrossFade(string stateName, float transitionDuration, int layer = -1)
        {
            this.stateName = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(stateName);
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string stateName;

        public AnimatorStateInfo(string stateName)
        {
            this.stateName = stateName;
        }

        // The state's name, bare or with its layer ("Base Layer.Idle").
        public bool IsName(string name)
        {
            return name == stateName || name == "Base Layer." + stateName;
        }
    }
}
