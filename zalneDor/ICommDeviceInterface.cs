namespace zalneDor
{
    /// <summary>
    /// 设备状态监听类
    /// </summary>
    public interface ICommDeviceInterface
    {
        /// <summary>
        /// 设备连接后触发
        /// </summary>
        void DeviceArrivaled();
        /// <summary>
        /// 设备移除触发
        /// </summary>
        void DeviceRemoved();
    }
}
