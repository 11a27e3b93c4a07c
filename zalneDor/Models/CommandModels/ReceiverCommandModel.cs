using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace zalneDor.Models.CommandModels
{
    /// <summary>
    /// 接收器命令模型
    /// </summary>
    public class ReceiverCommandModel
    {
        /// <summary>
        /// 命令
        /// 
        /// </summary>
        [Description("命令类型")]
        [Required]
        public ReceiverCommandType CommandType { get; internal set; }

        /// <summary>
        /// 按键
        /// </summary>
        [Description("接收器按键")]
        [DefaultValue(ReceiverButton.None)]
        public ReceiverButton Button { get; internal set; }
        /// <summary>
        /// 设备编号（发送按键的那种的）
        /// </summary>
        [Description("设备编号")]
        [Required]
        public int ReceiverNumber { get; internal set; }

    }


}
