// Stand-in for the Particle Playground plug-in: the brush detail enum that a preset names.
namespace ParticlePlayground
{
    public enum BRUSHDETAILC { Perfect, High, Medium, Low }
}
