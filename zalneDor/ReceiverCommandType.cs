/*
 * Defines the numeric codes for commands received from receivers, the receiver buttons they
 * report, and the commands sent out to devices.
 */
namespace zalneDor
{
    public enum ReceiverCommandType
    {
        /// <summary>
        /// Button
        /// </summary>
        Answer = 0x1D,
        /// <summary>
        /// 设备发送数据
        /// </summary>
        Check = 0x23,
        ConfigCallback = 0x35,
        ConfigApply = 0x3B,
        Submit = 0x4D,
    }

    public enum ReceiverButton
    {
        /// <summary>
        /// None (0) means no button was pressed; ReceiverCommandModel declares it as the default
        /// value of its Button property.
        /// </summary>
        None = 0x00,
        Button1A = 0x01,
        Button2B = 0x02,
        Button3C = 0x03,
        Button4D = 0x04,
        ButtonOK = 0x05,
        ButtonPen = 0x06,
    }

    public enum SendCommandType
    {
        Check = 0x43,
        ConfigChannel = 0x23,
        ConfigEnd = 0x27,
        End = 0x21,
        Test =0x2B,
        WriteBegin = 0x287,
        WriteEnd = 0x59,
        ECC = 0x71
    }
    
    
}
