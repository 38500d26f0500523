// Stand-in for Unity's ParticleSystem: play state and the module values the game sets; no particles are drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        // No particles are drawn, so playing and stopping change nothing seen.
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }
}
