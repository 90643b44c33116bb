// Stands in for UnityEngine.ParticleSystem's legacy start size and speed; nothing is emitted or drawn.
namespace UnityEngine
{
    public partial class ParticleSystem
    {
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
    }
}
