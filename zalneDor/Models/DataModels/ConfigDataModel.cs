/*
 * Holds the configuration values read from a device reply: a network channel, plus a receiver
 * number for receiver devices. The CreateNew extension picks the concrete model from the data
 * source type and builds a fresh object instead of filling the one it is called on.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace zalneDor.Models.DataModels
{
    /// <summary>
    /// 配置数据模型
    /// </summary>
    public class ConfigDataModel
    {
        /// <summary>
        /// Filled from the POS_RECEIVERCHANNEL byte of a config reply and read back by Send for
        /// ConfigChannel as the current channel.
        /// </summary>
        [Required]
        [Description("组网频道")]
        public int Channel { get; set; }
    }

    /// <summary>
    /// 接收器配置数据模型
    /// </summary>
    public class ReceiverConfigDataModel : ConfigDataModel
    {
        [Description("接收器编号")]
        public int ReceiverNumber { get; set; }
    }

    internal static class ConfigDataModelExtension
    {
        /// <summary>
        /// 配置数据构建
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static ConfigDataModel CreateNew(this ConfigDataModel model, DataSourceType type, int intCode, int intChannel)
        {
            // Only Receiver is configurable: intCode becomes ReceiverNumber and intChannel becomes
            // Channel. Any other type reaches the throw, whose Source "AnalysisControlMode" falls
            // into ExecuteConfigData's default branch.
            switch (type)
            {
                case DataSourceType.Receiver:
                    return new ReceiverConfigDataModel() { Channel = intChannel, ReceiverNumber = intCode };
                default:
                    break;
            }
            throw Log.GetException(Log.DataException.AnalysisControlMode, "该数据类型无法配置");
        }
    }
}
