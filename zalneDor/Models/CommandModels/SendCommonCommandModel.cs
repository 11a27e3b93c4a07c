using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace zalneDor.Models.CommandModels
{
    /// <summary>
    /// 发送命令类
    /// </summary>
    public class SendCommonCommandModel
    {
        /// <summary>
        /// 命令类型
        /// </summary>
        [Description("发送命令类型")]
        [Required]
        public SendCommandType CommandType { get; set; }
    }

    /// <summary>
    /// 配置命令类
    /// </summary>
    public class SendConfigCommandModel : SendCommonCommandModel
    {
        /// <summary>
        /// 配置信息
        /// </summary>
        [Description("配置信息")]
        public DataModels.ConfigDataModel ConfigInfo { get; set; }
    }
    
}
