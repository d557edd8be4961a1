// Stand-in for UnityEngine.ParticleSystem (Unity engine): Emit only counts into emitted.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public int emitted;
        public void Emit(int count) => emitted += count;
    }
}
