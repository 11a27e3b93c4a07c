/*
 * Carries one pen point decoded from a Write frame, with whether the pen was writing, the receiver
 * number and the page. The setters are internal, so only this library fills it, in
 * ExecuteWriteData.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Windows.Input;

namespace zalneDor.Models.DataModels
{
    /// <summary>
    /// 手写模式中接收到的数据模型
    /// </summary>
    public class WriteDataModel
    {
        [Required]
        [Description("手写点坐标")]
        public StylusPoint ReceivePoint { get; internal set; }
        
        [Required]
        [DefaultValue(false)]
        [Description("是否为书写点")]
        public bool IsWrite { get; internal set; }
        
        [Required]
        [Description("接收器编号")]
        public int ReceiverNumber { get; internal set; }

        [Description("页码")]
        public int Page { get; internal set; }
    }
}
