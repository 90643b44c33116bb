// Stands in for UnityEngine.ParticleSystem's legacy start size and start speed (the main module's
// values for new particles); nothing is emitted or drawn.
namespace UnityEngine
{
    public partial class ParticleSystem
    {
        /// <summary>Size of each newly emitted particle.</summary>
        public float startSize { get; set; } = 1f;

        /// <summary>Speed of each newly emitted particle.</summary>
        public float startSpeed { get; set; } = 5f;
    }
}
