// Stand-in for VoxelBusters Cross Platform Native Plugins 1.x (NPBinding): the services the game reaches, kept on this machine.
namespace VoxelBusters.NativePlugins
{
    public static class NPBinding
    {
        private static readonly CloudServices cloudServices = new CloudServices();
        private static readonly GameServices gameServices = new GameServices();
        private static readonly NotificationService notificationService = new NotificationService();

        public static CloudServices CloudServices { get { return cloudServices; } }
        public static GameServices GameServices { get { return gameServices; } }
        public static NotificationService NotificationService { get { return notificationService; } }
    }
}
