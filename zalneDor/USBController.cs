/*
 * Owns the serial port to the device and the frame buffer that zalneDorController fills while
 * parsing. Initialize reads candidate port names from the registry, opens the first one that
 * opens, and sends the End and WriteBegin commands; Close closes the port. SetDataType starts a
 * frame from its start byte and sets a length limit, AddData appends bytes and drops the frame
 * once it exceeds that limit, and ClearBuffer ends it. Two WMI watchers follow USB insertion and
 * removal: insertion reconnects only after Initialize ran without a later Close, and removal
 * probes the port and reports through commExecuteInterface.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Management;
using System.Threading;

namespace zalneDor
{
    /// <summary>
    /// One instance per ConnectInitialize call, holding its own port and watchers.
    /// </summary>
    internal class USBController
    {
        // 常量声明
        public const int BAUDRATE_COMMON = 38400;

        /// <summary>
        /// Receives DeviceArrivaled and DeviceRemoved callbacks from the WMI handlers. It may stay
        /// null, in which case those events are only handled internally.
        /// </summary>
        public ICommDeviceInterface commExecuteInterface = null;

        ManagementEventWatcher USBInsert = null;    // USB插入监听
        ManagementEventWatcher USBRemove = null;    // USB拔出监听

        // 串口连接方法
        SerialPort spUSB = new SerialPort();

        /// <summary>
        /// Set by Initialize whether or not it succeeds and cleared by Close, so a USB insertion
        /// retries only while the caller still wants a connection.
        /// </summary>
        bool blnDesireConnected = false;    // 期待建立的连接状态

        #region 属性
        /// <summary>
        /// 数据缓冲区
        /// </summary>
        public List<byte> Data { get; private set; }
        /// <summary>
        /// Maximum frame size for the current data type, counting the start byte. Zero means no
        /// frame is being collected.
        /// </summary>
        int intDataLength = 0;

        bool isConnected = false;
        /// <summary>
        /// 连接状态
        /// </summary>
        public bool IsConnected
        {
            get { return isConnected; }
        }

        DataSourceType dataType;
        /// <summary>
        /// 当前数据源类型
        /// </summary>
        public DataSourceType DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }
        #endregion

        /// <summary>
        /// 串口服务类构造
        /// </summary>
        /// <param name="ReceiveMessage">串口数据接收处理方法</param>
        public USBController(SerialDataReceivedEventHandler ReceiveMessage)
        {
            // The handler passed in runs on the port's own event thread whenever bytes arrive.
            // This is how zalneDorController.ReceiveCommMessage is hooked up.
            spUSB.BaudRate = BAUDRATE_COMMON;
            spUSB.DataReceived += ReceiveMessage;
            // A 16 KB driver buffer holds bytes that arrive while Receive is false, because the
            // handler then returns without reading them.
            spUSB.ReadBufferSize = 1024 * 16;
            spUSB.ReadTimeout = 500;          //连接测试等待0.5秒
            // 初始化USBWatcher
            CreateUSBWatcher();
        }

        #region 连接管理
        /// <summary>
        /// 初始化端口连接
        /// </summary>
        /// <returns></returns>
        public bool Initialize(string strComPath)
        {
            /*
             * 期望是初始化时使用工作模式的串口号
             */
            if (IsConnected) { return true; }

            try
            {
                // 加载 Comm 端口
                string[] strPort_COMM = null;

                // Port names come back as one string joined by SPLIT_STRING; empty pieces are
                // dropped.
                strPort_COMM = RegistryEx.GetRegPort2303(strComPath).Split(new[] { SerialConstant.SPLIT_STRING }, StringSplitOptions.RemoveEmptyEntries);

                if (strPort_COMM != null)
                {
                    // 连接期望的通讯端口
                    if (!IsConnected)
                    {
                        foreach (string strExpectedPort in strPort_COMM)
                        {
                            // Each candidate is tried in registry order. The first one that opens
                            // ends the loop, whether or not the command sends succeed.
                            spUSB.PortName = strExpectedPort;

                            try
                            {
                                //设置波特率
                                spUSB.BaudRate = BAUDRATE_COMMON;

                                spUSB.Open();

                                // SendMessage sleeps 500 ms before each write, so a successful
                                // Initialize blocks for about one second.
                                isConnected = SendMessage(EnumDataConverter.GetCommandStatus(SendCommandType.End), BAUDRATE_COMMON);    // 发送关闭配置指令

                                if (isConnected)
                                {
                                    SendMessage(EnumDataConverter.GetCommandStatus(SendCommandType.WriteBegin), BAUDRATE_COMMON);    // 发送通用模式指令
                                }

                                return IsConnected;
                            }
                            catch { }
                        }
                    }
                }
                return IsConnected;
            }
            catch (Exception ex)
            {
                // Registry errors land here and are logged, and the method returns false.
                Log.GetInstance().WriteException(Log.NormalException.lanlaLinCCommExecute, ex);
                return false;
            }
            finally
            {
                // 记录用户期待连接，USB插入时据此自动重连
                blnDesireConnected = true;
            }
        }

        /// <summary>
        /// An empty array returns the current IsConnected. When not connected, the first element
        /// already returns false, and later elements are only reached when the try throws.
        /// </summary>
        public bool isConnect(string[] ports)
        {
            foreach (string strExpectedPort in ports)
            {
                if (IsConnected)
                {
                    spUSB.PortName = strExpectedPort;

                    try
                    {
                        //设置波特率
                        spUSB.BaudRate = BAUDRATE_COMMON;
                        // The test command is sent only when the port is closed, where SendMessage
                        // returns false, so this branch can only clear isConnected.
                        if (!spUSB.IsOpen)
                            isConnected = SendMessage(EnumDataConverter.GetCommandStatus(SendCommandType.Test), BAUDRATE_COMMON);    // 发送测试指令

                        return IsConnected;
                    }
                    catch { continue; }
                }

                return false;
            }

            return IsConnected;
        }

        /// <summary>
        /// 关闭时关闭端口即可
        /// </summary>
        public void Close()
        {
            // Both branches end with isConnected false, so IsConnected is false after Close even
            // if the port was already closed.
            try
            {
                // 关闭端口连接
                if (spUSB.IsOpen)
                {
                    isConnected = false;
                    spUSB.Close();
                }
                else
                {
                    // 关闭端口连接
                    isConnected = false;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("error in SerialController Close():" + ex.ToString());
            }
            finally
            {
                // USB插入不会自动执行重连，所以将其更新为false
                blnDesireConnected = false;
            }
        }
        #endregion

        #region ReceiveMessage
        /// <summary>
        /// 读取通讯数据
        /// </summary>
        /// <returns></returns>
        public byte[] ReadData()
        {
            try
            {
                // Reads exactly the bytes buffered at this moment; bytes arriving after this point
                // trigger another DataReceived call.
                byte[] btData = new byte[spUSB.BytesToRead];

                spUSB.Read(btData, 0, btData.Length);
                // 读取之后资源将被释放，而不需要主动清缓冲
                return btData;
            }
            catch (Exception ex)
            {
                Log.GetInstance().WriteException(Log.NormalException.lanlaLinCCommExecute, ex);
                // A null return makes ReceiveCommMessage's Length access throw, which lands in its
                // catch and raises ExceptionThrowed.
                return null;
            }
        }
        #endregion

        #region SendMessage
        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="strMSG">消息</param>
        /// <returns>发送是否成功</returns>
        public bool SendMessage(string strMSG, int baudrate)
        {
            try
            {
                if (spUSB.IsOpen)
                {
                    // The baud rate is reapplied on every send, so callers may pass a different
                    // rate per message.
                    spUSB.BaudRate = baudrate;
                    // Blocks the calling thread for half a second before each write.
                    Thread.Sleep(500);
                    // Every command ends with a carriage return; Write(string) encodes it with the
                    // port's Encoding.
                    spUSB.Write(strMSG + SerialConstant.CR);
                    return true;
                }
                else
                {
                    // Sending on a closed port closes it again and reports failure, which
                    // zalneDorController.SendMessage turns into an exception.
                    spUSB.Close();
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.GetInstance().WriteException(Log.NormalException.SendMessage, ex);
                return false;
            }
        }

        #endregion

        #region DataController
        /// <summary>
        /// 设置当前数据类型
        /// </summary>
        /// <param name="btType"></param>
        public void SetDataType(Byte btType)
        {
            try
            {
                // Uses the start byte minus 0xFA; an unnamed result reaches the default branch.
                DataType = EnumDataConverter.GetDataType(btType);    // 将起始符转换为数据类型
                switch (DataType)
                {
                    case DataSourceType.Receiver:
                        Log.GetInstance().WriteMessage("This is ReceiverData");
                        intDataLength = SerialConstant.COMLENGTH_UNOTE;
                        break;
                    case DataSourceType.Write:
                        Log.GetInstance().WriteMessage("This is WriteData");
                        intDataLength = SerialConstant.COMLENGTH_WRITE;
                        break;
                    default:
                        // Source "UnknownDataType" is matched in the catch below.
                        throw Log.GetException(Log.DataException.UnknownDataType, "未知的数据类型");
                }
                // The buffer starts with the start byte itself, so the POS_ positions used by the
                // frame handlers count from it.
                Data = new List<Byte>();
                Data.Add(btType);

            }
            catch (Exception ex)
            {
                // The known sources are replaced by an exception with Source "SetDataType" and an
                // empty message. Either way, the wrapper thrown below is given no Source, so the
                // Source switches above it do not see "GetDataType" or "UnknownDataType".
                switch (ex.Source)
                {
                    case "GetDataType":
                        ex = Log.GetInstance().WriteException(Log.NormalException.SetDataType, ex, btType);
                        break;
                    case "UnknownDataType":
                        ex = Log.GetInstance().WriteException(Log.NormalException.SetDataType, ex, btType);
                        break;
                    default:
                        ex.Source = "SetDataType";
                        break;
                }
                throw new Exception("error in SerialController SetDataType():" + ex.ToString());
            }
        }

        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="btData"></param>
        public void AddData(byte[] btData)
        {
            // A null Data means no start byte has been seen, so bytes are ignored until one
            // arrives.
            if (Data == null)
            {
                return;
            }

            if (btData.Length == 0)
            {
                return;
            }

            Data.AddRange(btData);
            // 当数据长度超过一定长度时，必定是垃圾数据，此时将清空数据
            if (Data.Count > intDataLength)
            {
                ClearBuffer();
            }
        }
        /// <summary>
        /// 清空缓冲区
        /// </summary>
        public void ClearBuffer()
        {
            // Returns the parser to waiting for a start byte; ExecuteUSBReceiveData tests Data for
            // null to tell the two states apart.
            Data = null;
            intDataLength = 0;
        }

        //检测USB是否断开
        public bool ConnectTest()
        {
            if (spUSB != null)
            {
                
                // CDHolding throws InvalidOperationException when the port is closed, so a
                // disconnected port surfaces as an exception rather than false.
                return spUSB.CDHolding;
            }
            return false;
        }

        #endregion

        #region Device Detect
        /// <summary>
        /// 创建USB监听器
        /// </summary>
        void CreateUSBWatcher()
        {
            //创建监听范围
            ManagementScope mScope = new ManagementScope(@"root\CIMV2");
            // The WMI queries below poll every three seconds (WithinInterval), so insert and
            // remove reactions lag by up to that long.
            mScope.Options.EnablePrivileges = true;
            // 创建USB插入监听
            try
            {
                // Matches creation of any Win32_USBControllerDevice instance, so any USB device
                // plugged in triggers a reconnect attempt.
                WqlEventQuery USBInsertQuery = new WqlEventQuery("__InstanceCreationEvent", "TargetInstance ISA 'Win32_USBCOntrollerDevice'");
                USBInsertQuery.WithinInterval = new TimeSpan(0, 0, 3);
                USBInsert = new ManagementEventWatcher(mScope, USBInsertQuery);
                USBInsert.EventArrived += new EventArrivedEventHandler(USBInsert_EventArrived);
                USBInsert.Start();
            }
            catch (Exception ex)
            {
                // A failure here propagates out of the constructor, so ConnectInitialize throws
                // and no USBController is kept.
                if (USBInsert != null) { USBInsert.Stop(); }
                throw new Exception("error in SerialController CreateUSBWatcher():" + ex.ToString());
            }


            // 建立USB拔出监听
            try
            {
                WqlEventQuery USBRemoveQuery = new WqlEventQuery("__InstanceDeletionEvent", "TargetInstance ISA 'Win32_USBCOntrollerDevice'");
                USBRemoveQuery.WithinInterval = new TimeSpan(0, 0, 3);
                USBRemove = new ManagementEventWatcher(mScope, USBRemoveQuery);
                USBRemove.EventArrived += new EventArrivedEventHandler(USBRemove_EventArrived);
                USBRemove.Start();
            }
            catch (Exception ex)
            {
                // If this watcher fails, the insertion watcher started above keeps running.
                if (USBRemove != null)
                {
                    USBRemove.Stop();
                }
                throw new Exception("error in SerialController CreateUSBWatcher():" + ex.ToString());
            }
        }

        /// <summary>
        /// USB设备插入事件，添加重连操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void USBInsert_EventArrived(object sender, EventArrivedEventArgs e)
        {
            // 已经连接则无视
            if (IsConnected) { return; }
            // 检测用户是否期待连接
            if (!blnDesireConnected) { return; }
            // 尝试初始化
            if (Initialize(SerialConstant.REG_2303COMPATH))
            {
                //执行回调
                if (commExecuteInterface != null)
                {
                    // Called only when the reconnect actually connected.
                    commExecuteInterface.DeviceArrivaled();
                }
            }
        }

        /// <summary>
        /// USB设备拔出事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void USBRemove_EventArrived(object sender, EventArrivedEventArgs e)
        {
            // Any USB removal fires this, so the port itself is probed before anything changes.
            if (!IsConnected)
            { return; }

            try
            {
                // 当读取失败时，说明设备已经拔出，此时更新状态
                spUSB.CDHolding.ToString();
            }
            catch
            {
                // 关闭端口
                isConnected = false;
                try
                {
                    // 关闭端口连接
                    if (spUSB.IsOpen) { spUSB.Close(); }

                    //执行回调
                    if (commExecuteInterface != null)
                    {
                        // Notifies the owner only after isConnected is false and the port is
                        // closed.
                        commExecuteInterface.DeviceRemoved();
                    }
                }
                catch (Exception ex)
                {
                    // Thrown on the WMI event thread, not on a caller's thread.
                    throw new Exception("error in SerialController USBRemove_EventArrived():" + ex.ToString());
                }
            }
        }
        #endregion
    }
}
