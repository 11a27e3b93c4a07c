using System;

namespace zalneDor
{
    /// <summary>
    /// Byte codes, offsets and lengths for framing serial packets, plus registry paths for locating
    /// the port.
    /// </summary>
    public static class SerialConstant
    {

        public const int DATA_ZERO = 0x0;
        public const int DATA_ONE = 0x1;
        /// <summary>
        /// 接收器长度
        /// </summary>
        public const int COMLENGTH_UNOTE = 0x14;
        /// <summary>
        /// 笔长度
        /// </summary>
        public const int COMLENGTH_WRITE = 0x20;
        /// <summary>
        /// 数据结尾
        /// </summary>
        public const int COMDATA_END = 0xFF;
        /// <summary>
        /// 无效数据
        /// </summary>
        public const string COMDATA_INVALID = "0";
        /// <summary>
        /// 频道
        /// </summary>
        public const string COMDATA_CHANNEL = "02";
        /// <summary>
        /// 数据长度
        /// </summary>
        public const int COMDATA_LENGTH = 0x21;
        /// <summary>
        /// 接收器数据头
        /// </summary>
        public const int COMDATA_STUDENTHEAD = 0xFA;
        /// <summary>
        /// 笔数据头
        /// </summary>
        public const int COMDATA_WRITEHEAD = 0xEE;
        /// <summary>
        /// 笔写入
        /// </summary>
        public const int COMDATA_PENWRITE = 0xFF;
        /// <summary>
        /// 按键
        /// </summary>
        public const int COMDATA_BUTTON = 0xFA;
        /// <summary>
        /// COMDATA_BUTTON shares 0xFA with COMDATA_STUDENTHEAD, so the same byte reads as both
        /// receiver header and button marker. This is a second button code.
        /// </summary>
        public const int COMDATA_BUTTON2 = 0xFC;
        /// <summary>
        /// 坐标点长度
        /// </summary>
        public const int LEN_POINT = 0x04;
        /// <summary>
        /// ID位置
        /// </summary>
        public const int POS_ID = 1;
        /// <summary>
        /// 状态位置
        /// </summary>
        public const int POS_STATUS = 2;

        /// <summary>
        /// 数据类型
        /// </summary>
        public const int POS_DATATYPE = 0x00;
        /// <summary>
        /// 按键
        /// </summary>
        public const int POS_BUTTON = 0x03;
        /// <summary>
        /// 接收器编号
        /// </summary>
        public const int POS_NUMBER = 0x04;
        /// <summary>
        /// 笔通道
        /// </summary>
        public const int POS_CHANNEL = 0x04;
        /// <summary>
        /// 接收器通道
        /// </summary>
        public const int POS_RECEIVERCHANNEL = 0x03;

        #region Write
        /// <summary>
        /// 笔时写入
        /// </summary>
        public const int POS_WRITEID = 0x01;
        /// <summary>
        /// 笔页码(这里有两位)
        /// </summary>
        public const int POS_WRITEPAGE = 0x02;
        /// <summary>
        /// The page takes two bytes at offsets 2 and 3, so point data starts at 4. At LEN_POINT 4
        /// bytes each, offsets 4 to 0x20 hold seven points (28 bytes).
        /// </summary>
        public const int POS_WRITEDATA = 0x04;
        /// <summary>
        /// 0x20 equals COMLENGTH_WRITE, so this end offset is also the pen packet length.
        /// </summary>
        public const int POS_WRITEEND = 0x20;
        #endregion
        /// <summary>
        /// Backslash is the separator Windows registry key paths use.
        /// </summary>
        public const char SPLIT_PATH = '\\';
        public const char SPLIT_STRING = ',';

        public const char CR = '\r';
        public const string REG_PORTNAME = "PortName";

        /// <summary>
        /// 写入开始
        /// </summary>
        public const string SEND_WRITEBEGIN = "311";
        /// <summary>
        /// 结束
        /// </summary>
        public const string SEND_OVER = "4";
        /// <summary>
        /// 配置发送命令
        /// </summary>
        public const string SEND_CONFIGMAIN = "5";
        /// <summary>
        /// 配置设备命令
        /// </summary>
        public const string SEND_CONFIGUNIT = "6";
        /// <summary>
        /// 配置结束命令
        /// </summary>
        public const string SEND_CONFIGOVER = "7";
        /// <summary>
        /// 测试命令
        /// </summary>
        public const string SEND_TEST = "9";



        #region 获取COM端口
        /// <summary>
        /// This is the Windows USB enum key for vendor 067b, product 2303. Each device instance
        /// below it has a REG_COMKEY subkey whose REG_PORTNAME value names the COM port.
        /// </summary>
        public const string REG_2303COMPATH = @"SYSTEM\CurrentControlSet\Enum\USB\Vid_067b&Pid_2303";
        public const string REG_COMKEY = "Device Parameters";

        public const string pl2303_32 = @"SOFTWARE\Prolific Technology INC";
        /// <summary>
        /// On 64-bit Windows, keys written by 32-bit software are redirected under Wow6432Node, so
        /// both paths are needed.
        /// </summary>
        public const string pl2303_64 = @"SOFTWARE\Wow6432Node\Prolific Technology INC";
        #endregion

    }
}
