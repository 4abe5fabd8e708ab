/*
 * Destroys its own GameObject on the first frame in which neither particle system is alive.
 */
using UnityEngine;

namespace Gameplay.View.Animations
{
    public class MatchingAnimation : MonoBehaviour
    {
        public ParticleSystem starsParticleSystem;
        public ParticleSystem ringsParticleSystem;

        void Update()
        {
            if (!starsParticleSystem.IsAlive() && !ringsParticleSystem.IsAlive())
                Destroy(gameObject);
        }
    }
}
