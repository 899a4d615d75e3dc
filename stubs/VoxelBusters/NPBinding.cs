// Stand-in for VoxelBusters Native Plugins' NPBinding (platform game and cloud services): not the real library.
namespace VoxelBusters.NativePlugins
{
    /// <summary>
    /// Entry to the platform services. Each service keeps its state in memory for this run.
    /// </summary>
    public static class NPBinding
    {
        public static GameServices GameServices { get; private set; } = new GameServices();
        public static CloudServices CloudServices { get; private set; } = new CloudServices();
    }
}
