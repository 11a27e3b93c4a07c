/*
 * Holds one device configuration as read-only data for outside callers, since every setter is
 * internal: source, config kind, payload and channel.
 */
using zalneDor.Models.DataModels;

namespace zalneDor.Models.CommandModels
{
    /// <summary>
    /// 笔设备配置
    /// </summary>
    public class DeviceConfigCommandModel
    {
        public DataSourceType DataType { get;internal set; }

        public ConfigType ConfigType { get; internal set; }

        public ConfigDataModel ConfigData { get; internal set; }

        public int Channel { get; internal set; }

    }

}
