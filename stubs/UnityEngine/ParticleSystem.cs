// Stand-in for the Unity engine: ParticleSystem, which counts its living particles and draws nothing
// (plain, runs without Unity).
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField]
        private float m_StartLifetime = 1f;
        // Runtime state: the game times of the particles emitted, and whether the system plays.
        [System.NonSerialized]
        private readonly List<float> births = new List<float>();
        [System.NonSerialized]
        private bool playing;

        public bool isPlaying { get { return playing; } }

        public int particleCount
        {
            get
            {
                births.RemoveAll(birth => Time.time - birth >= m_StartLifetime);
                return births.Count;
            }
        }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }

        public void Emit(int count)
        {
            for (int i = 0; i < count; i++)
            {
                births.Add(Time.time);
            }
        }
    }
}
