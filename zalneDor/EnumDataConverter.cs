/*
 * Converts between enum values and the raw numbers used on the serial link by fixed arithmetic
 * offsets. Command enums become the decimal text sent to the device, frame start bytes map to and
 * from DataSourceType, and status bytes map to ReceiverCommandType and ConfigType. Each Get…Type
 * wrapper casts the result of its …Code twin and, on failure, stamps the exception's Source with
 * its own name, which the controller's catch blocks switch on. No state is kept and every member
 * is static.
 */
using System;

namespace zalneDor
{
    /// <summary>
    /// 枚举数据转换辅助类
    /// </summary>
    internal class EnumDataConverter
    {
        #region SendCommand转换器
        #region 原始数据——>数据类型
        /// <summary>
        /// 出口：返回无符号整数数据类型
        /// </summary>
        /// <param name="Type">入口：发送命令的枚举类型</param>
        /// <returns>发送命令的无符号整数表示</returns>
        internal static string GetCommandStatus(SendCommandType Type)
        {
            // Command codes are spaced two apart from 0x19: an enum value of 0x1D gives (0x1D -
            // 0x19) / 2 = 2, sent as the text "2". Integer division truncates, so 0x1E also gives
            // 2.
            try
            {
                int intStatus = ((int)Type - 0x19) / 2;
                return intStatus.ToString();
            }
            catch (Exception ex)
            {
                // "GetCommandStatus" is the case label that both Send overloads in
                // zalneDorController match to log the command type with the error.
                ex.Source = "GetCommandStatus";
                throw ex;
            }
        }
        #endregion
        #endregion

        #region USBData转换器
        #region 原始数据——>数据类型
        /// <summary>
        /// 获取无符号整数组表示的枚举类型（原始数据）
        /// </summary>
        /// <param name="intStatus">入口：无符号整数数据类型</param>
        /// <returns>出口：数据源类型</returns>
        internal static int GetDataTypeCode(int intStatus)
        {
            // Frame start bytes sit 0xFA above the DataSourceType values; the pen's start byte
            // 0xFB maps to Write.
            return intStatus - 0xFA;
        }

        /// <summary>
        /// 获取无符号整数组表示的枚举类型（原始数据）
        /// </summary>
        /// <param name="intStatus">入口：无符号整数数据类型</param>
        /// <returns>出口：数据源类型</returns>
        internal static DataSourceType GetDataType(int intStatus)
        {
            try
            {
                // Any int casts to DataSourceType without a range check, so a byte matching no
                // member yields an unnamed value; SetDataType's default branch rejects it.
                return (DataSourceType)GetDataTypeCode(intStatus);
            }
            catch (Exception ex)
            {
                ex.Source = "GetDataType";
                throw ex;
            }
        }
        #endregion

        #region 数据类型——>数据状态值
        /// <summary>
        /// 获取指定枚举类型的状态值
        /// </summary>
        /// <param name="Type">入口：枚举数据值</param>
        /// <returns>出口：枚举状态值</returns>
        internal static int GetDataStatus(DataSourceType Type)
        {
            // Inverse of GetDataTypeCode. GetDataStartFlag uses it to produce the start bytes of
            // Receiver and Write frames.
            return (int)Type + 0xFA;
        }
        #endregion
        #endregion

        #region USBReceiveData转换器
        #region 原始数据——>数据类型
        /// <summary>
        /// 获取无符号整数组表示的枚举类型（原始数据）
        /// </summary>
        /// <param name="intStatus">入口：无符号整数数据类型</param>
        /// <returns>出口：转换后在整数数据类型</returns>
        internal static int GetUNoteTypeCode(int intStatus)
        {
            // Status 0 maps to 0x17 and each step of one adds 6, so status 2 gives 2 * 6 + 0x17 =
            // 0x23.
            return intStatus * 0x06 + 0x17;
        }

        /// <summary>
        /// 获取无符号整数组表示的枚举类型（原始数据）
        /// </summary>
        /// <param name="intStatus">入口：无符号整数数据类型</param>
        /// <returns>出口：接收器数据状态</returns>
        internal static ReceiverCommandType GetUNoteType(int intStatus)
        {
            try
            {
                // The cast does not check that the value names a member; ExecuteUNoteData sends
                // unnamed values to its default branch, which does nothing.
                return (ReceiverCommandType)GetUNoteTypeCode(intStatus);
            }
            catch (Exception ex)
            {
                ex.Source = "GetUNoteType";
                throw ex;
            }
        }
        #endregion
        #endregion

        #region DeviceReceiveData转换器
        #region 原始数据——>数据类型
        /// <summary>
        /// 获取无符号整数组表示的枚举类型（原始数据）
        /// </summary>
        /// <param name="intStatus">入口：无符号整数数据类型</param>
        /// <returns>出口：转换后的整数数据类型</returns>
        internal static int GetConfigTypeCode(int intStatus)
        {
            // A status byte of 6 gives ConfigType value 2. ExecuteConfigData reads this byte from
            // POS_STATUS, both for duplicate detection and for the stored model.
            return intStatus - 0x04;
        }

        /// <summary>
        /// 获取无符号整数组表示的枚举类型（原始数据）
        /// </summary>
        /// <param name="intStatus">入口：无符号整数数据类型</param>
        /// <returns>出口：配置状态类型</returns>
        internal static ConfigType GetConfigType(int intStatus)
        {
            try
            {
                return (ConfigType)GetConfigTypeCode(intStatus);
            }
            catch (Exception ex)
            {
                ex.Source = "GetConfigType";
                throw ex;
            }
        }
        #endregion
        #endregion
    }
}
