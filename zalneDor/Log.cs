/*
 * Keeps one process-wide log file and builds the exceptions the rest of the library throws.
 * GetInstance creates the singleton on first call. Its constructor opens a new text file named by
 * the current time in a Logs folder beside the executable; if that fails, the writer stays null
 * and WriteMessage returns false for the life of the process. The exception helpers set
 * Exception.Source to an enum name or a given string, and callers switch on that Source to decide
 * how to wrap, log and rethrow.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace zalneDor
{
    /// <summary>
    /// Only reachable through GetInstance, because the constructor is private.
    /// </summary>
    internal class Log
    {
        private Log()
        {
            try
            {
                // CreateSubdirectory returns the existing folder when Logs is already there, so
                // restarts reuse it.
                DirectoryInfo LogDir = new DirectoryInfo(Application.StartupPath).CreateSubdirectory(LOG_PATH);

                // The name has one-second resolution and File.CreateText overwrites, so a second
                // process started in the same second replaces the first one's file.
                swLog = File.CreateText(LogDir.FullName + Path.DirectorySeparatorChar + DateTime.Now.ToString(FORMAT_LOGNAME) + LOG_EXTENSION);
                // AutoFlush writes each line straight to disk, so nothing is lost if the process
                // ends without Dispose.
                swLog.AutoFlush = true;
            }
            catch { }
        }

        #region 构造
        /// <summary>
        /// 单例初始化
        /// </summary>
        /// <returns></returns>
        public static Log GetInstance()
        {
            // Locked, so two threads arriving first still create one instance and one file.
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new Log();
                }
            }
            return instance;
        }

        /// <summary>
        /// Closes the writer but keeps both the field and the instance. Later WriteMessage calls
        /// then throw inside their try and return false.
        /// </summary>
        public void Dispose()
        {
            if (swLog != null)
            {
                swLog.Close();
            }
        }
        #endregion

        #region 写日志
        /// <summary>
        /// 打印预定义录入
        /// </summary>
        /// <param name="strMessage"></param>
        /// <returns></returns>
        public bool WriteMessage(string strMessage)
        {
            if (swLog == null)
            {
                return false;
            }
            try
            {
                // The lock on the writer serialises callers from the serial, WMI and UI threads,
                // so lines are not interleaved.
                lock (swLog)
                {
                    DateTime dtNow = DateTime.Now;
                    // Line format is the time to the second, a dot, the milliseconds padded to
                    // three digits, a space and the message; 7 ms is written as "007".
                    swLog.WriteLine(dtNow.ToString(FORMAT_LOGTIME)
                        + "." + dtNow.Millisecond.ToString().PadLeft(3, '0') + " " + strMessage);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region 异常

        #region 规定异常值
        /// <summary>
        /// 异常规定字典
        /// </summary>
        public enum NormalException
        {
            /// <summary>
            /// Each name's ToString text becomes an exception Source through GetException, and
            /// WriteException's Type argument supplies the Source of the exception it returns.
            /// </summary>
            lanlaLinCCommExecute, //USB连接
            HardwareDispose, // 关闭资源连接
            IsConnected, // 验证USB连接
            ComConnectDetect, // COM USB连接
            SendMessage,// 发送命令消息
            ReceiveWifiMessage, // 接收WIFI数据
            ReceiveCommMessage, // 接收数据
            Send, // 发送消息
            SetDataType, // 设置数据类型
            ExecuteWifiReceiveData, // WIFI数据执行
            ExecuteUSBReceiveData, // USB数据执行
            ExecuteConfigData, // 配置数据执行
            ExecuteControllerData, // 红外控制器数据执行
            ExecuteUNoteData, // U-Note数据执行
            ExecuteWriteData, // Write数据执行
        }

        public enum DataException
        {
            /// <summary>
            /// Names used as Source values for data-parsing errors; GetException(DataException, …)
            /// turns them into strings.
            /// </summary>
            GetCommandStatus, // 获取命令类型
            GetDataType, // 获取数据类型
            GetDataStatus,// 获取状态数值
            UnknownDataType, // 未知的数据类型
            GetControlMode, // 获取控制器模式
            GetControlModeStatus, // 获取模式代码
            GetControllerType, // 获取控制器类型
            GetUNoteType, // 获取U-Note数据类型
            GetConfigType, // 获取设备配置类型
            GetButtonType, // 获取按键类型
            AnalysisControlMode, // 解析控制器模式
            AnalysisConfigType, // 解析配置类型
            GetUNumber, // 获取U-Note编号
        }
        #endregion

        #region 异常获取方法
        /// <summary>
        /// Read异常获取
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        public static Exception GetException(Log.NormalException Type, string strMessage)
        {
            return GetException(Type.ToString(), strMessage);
        }

        /// <summary>
        /// 数据解析异常获取
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        public static Exception GetException(Log.DataException Type, string strMessage)
        {
            return GetException(Type.ToString(), strMessage);
        }

        /// <summary>
        /// 普通异常获取
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        public Exception WriteException(NormalException Type, Exception ex)
        {
            // Writes the incoming exception's source, message and stack trace to the log first, so
            // every call leaves a record even when the result is later discarded.
            string ExceptionMessage = string.Empty;

            WriteMessage("Error in " + ex.Source + "：" + ex.Message);
            
            WriteMessage("ErrorLocation：" + ex.StackTrace);

            // Chooses the message of the returned exception from the incoming Source. For example,
            // Source "Send" with message "X" yields a message of 发送消息失败：X, and the result's Source
            // is the Type argument.
            switch (ex.Source)
            {
                case "UNoteCommExecute":
                case "HardwareDispose":
                case "IsConnected":
                case "ComConnectDetect":
                case "SendMessage":
                case "ReceiveWifiMessage":
                case "ReceiveCommMessage":
                    ExceptionMessage = ex.Message;
                    break;
                case "Send":
                    ExceptionMessage = "发送消息失败：" + ex.Message;
                    break;
                case "SetDataType":
                    ExceptionMessage = "设置数据类型：" + ex.Message;
                    break;
                case "ExecuteWifiReceiveData":
                    ExceptionMessage = "处理WiFi数据错误";
                    break;
                case "ExecuteUSBReceiveData":
                    ExceptionMessage = "处理串口数据错误";
                    break;

                case "ExecuteControllerData":
                    ExceptionMessage = "解析遥控器指令错误";
                    break;
                case "ExecuteUNoteData":
                    ExceptionMessage = "解析U-Note指令错误";
                    break;
                case "ExecuteWriteData":
                    ExceptionMessage = "解析手写数据错误";
                    break;
                case "ExecuteConfigData":
                    ExceptionMessage = "解析配置数据错误";
                    break;
                default:
                    // For an unknown Source, the exception returned keeps only the message, and no
                    // Source is assigned here.
                    return new Exception(ex.Message);
            }

            return GetException(Type, ExceptionMessage);
        }

        /// <summary>
        /// 从数据类获取异常
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ex"></param>
        /// <param name="intData"></param>
        /// <returns></returns>
        public Exception WriteException(NormalException Type, Exception ex, int intData)
        {
            // Through the private overload, this returns an exception whose Source is the Type
            // name (for example "SetDataType") and whose message is empty. Nothing is written to
            // the log on this path.
            return WriteException(Type.ToString(), ex.Source, ex.Message, intData);
        }

        /// <summary>
        /// 异常生成
        /// </summary>
        /// <param name="strSource"></param>
        /// <param name="strMessage"></param>
        /// <returns></returns>
        public static Exception GetException(string strSource, string strMessage)
        {
            // Every library-raised exception is built here so its Source can be set before it is
            // thrown.
            Exception ex = new Exception(strMessage);
            ex.Source = strSource;
            return ex;
        }

        /// <summary>
        /// 数据异常生成
        /// </summary>
        /// <param name="strSource"></param>
        /// <param name="strType"></param>
        /// <param name="strMessage"></param>
        /// <param name="intData"></param>
        /// <returns></returns>
        private Exception WriteException(string strSource, string strType, string strMessage, int intData)
        {
            // Only strSource reaches the result, and the message is empty.
            return GetException(strSource, string.Empty);
        }
        #endregion
        #endregion

        #region Attribute
        /// <summary>
        /// Created once under instanceLock and never replaced.
        /// </summary>
        private static Log instance;
        private static readonly object instanceLock = new object();
        /// <summary>
        /// Null when the log file could not be created; WriteMessage checks this before writing.
        /// </summary>
        StreamWriter swLog;
        private const string LOG_PATH = @"Logs";                // 日志路径
        private const string LOG_EXTENSION = @".txt";           // 日志扩展名
        private const string FORMAT_LOGNAME = @"yyyyMMddHHmmss";// 日志名字格式
        private const string FORMAT_LOGTIME = @"yyyy-MM-dd HH:mm:ss"; // 时间格式
        #endregion
    }

}
