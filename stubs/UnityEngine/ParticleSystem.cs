// Stand-in for the Unity engine: ParticleSystem, which plays and emits nothing here
// (plain, runs without Unity).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Emit(int count)
        {
        }
    }
}
