/*
 * Public entry point of the SDK: a singleton that owns the USBController, turns received bytes
 * into frames, and raises events for receiver button presses, pen points and device configuration.
 * The expected order is GetInstance, then ConnectInitialize (which creates the port object and
 * hooks ReceiveCommMessage to its DataReceived event), then ConnectOpen, which sets Receive so
 * incoming data is processed; ConnectDispose sends End, closes the port and clears Receive.
 * ExecuteUSBReceiveData keeps the frame state in Usb.Data across calls and hands each finished
 * frame to the U-Note or Write handler, while config replies update configModel, which Send for
 * ConfigChannel needs. Stages tag exceptions with a Source string that the next stage switches on,
 * and errors on the receive thread reach the caller only through ExceptionThrowed.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Windows.Input;
using zalneDor.Models.CommandModels;
using zalneDor.Models.DataModels;
using System.ComponentModel;
namespace zalneDor
{
    /// <summary>
    /// lanlaLinC遥控系统SDK程序控制类
    /// </summary>
    /// <remarks>
    /// 采用单例设计模式
    /// </remarks>
    public class zalneDorController
    {
        #region Attributes
        /// <summary>
        /// Created under objLock on the first GetInstance and never replaced.
        /// </summary>
        static zalneDorController instance = null;
        private static object objLock = new object();  // 添置了的线程锁  
        /// <summary>
        /// Null until ConnectInitialize, so ConnectOpen, Send and StartConfig throw
        /// NullReferenceException if called first.
        /// </summary>
        private USBController Usb;
        /// <summary>
        /// The last accepted config reply. It stays null until one arrives, so Send for
        /// ConfigChannel fails before that.
        /// </summary>
        DeviceConfigCommandModel configModel = null;
        #endregion

        #region Properties
        /// <summary>
        /// 接收消息状态
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool Receive { get; set; }
        #endregion

        #region Event Define
        /// <summary>
        /// All four events are raised on the serial port's event thread, so UI handlers must
        /// marshal back to their own thread.
        /// </summary>
        public event ExecuteReceiverEvent ReceiverDataReceived;    // Receiver 接收数据事件
        public event ExecuteWriteEvent WriteDataReceived;    // Write 接收数据事件
        public event ExecuteConfigEvent ConfigDataReceived;    // ConfigData 数据事件
        /// <summary>
        /// Receive-path errors are delivered here instead of being thrown, since nothing on the
        /// serial thread could catch them. Without a subscriber they are dropped after logging.
        /// </summary>
        public event ExecuteExceptionEvent ExceptionThrowed;   // Exception 事件
        #endregion

        #region Event Delegate
        /// <summary>
        /// Receiver 接收数据事件
        /// </summary>
        /// <param name="CommandModel"></param>
        public delegate void ExecuteReceiverEvent(ReceiverCommandModel CommandModel);
        /// <summary>
        /// Write 接收数据事件
        /// </summary>
        /// <param name="ptWrite"></param>
        public delegate void ExecuteWriteEvent(WriteDataModel ptWrite);
        /// <summary>
        /// Config 数据事件
        /// </summary>
        /// <param name="ConfigModel"></param>
        public delegate void ExecuteConfigEvent(DeviceConfigCommandModel ConfigModel);
        /// <summary>
        /// Exception 事件
        /// </summary>
        /// <param name="ex"></param>
        public delegate void ExecuteExceptionEvent(Exception ex);
        #endregion

        #region Initialize
        /// <summary>
        /// 通讯控制器实例化方法
        /// </summary>
        /// <returns></returns>
        public static zalneDorController GetInstance()
        {
            lock (objLock)
            {
                // 加锁保证多线程下的单例
                if (instance == null)
                {
                    instance = new zalneDorController();
                }
                // Returned inside the lock, so no caller can see a half-constructed instance.
                return instance;
            }
        }
        #endregion

        #region Connect
        /// <summary>
        /// 初始化通讯设备
        /// </summary>
        public void ConnectInitialize(ICommDeviceInterface Interface)
        {
            // Each call builds a new USBController with its own port and WMI watchers, and the
            // previous one is not closed.
            Usb = new USBController(new System.IO.Ports.SerialDataReceivedEventHandler(this.ReceiveCommMessage));
            Usb.commExecuteInterface = Interface;
        }

        /// <summary>
        /// 连接通讯设备
        /// </summary>
        public void ConnectOpen()
        {
            // 尝试连接USB接口
            if (!Usb.Initialize(SerialConstant.REG_2303COMPATH))
            {
                // The thrown exception has Source "err in zalneDorController" and message
                // "ConnectOpen", and Receive is left unchanged.
                throw Log.GetException("err in zalneDorController", "ConnectOpen");
            }

            // 设置连接状态
            Receive = true;
        }

        /// <summary>
        /// 关闭连接
        /// </summary>
        public void ConnectDispose()
        {
            try
            {
                if (Usb != null)
                {
                    //发送关闭配置命令
                    Usb.SendMessage(EnumDataConverter.GetCommandStatus(SendCommandType.End), USBController.BAUDRATE_COMMON);

                    //关闭串口
                    Usb.Close();
                }

                // 设置连接状态
                Receive = false;
            }
            catch (Exception ex)
            {
                // Any failure, including from Close, is rethrown with the full text of the
                // original as its message.
                throw Log.GetException("err in zalneDorController", ex.ToString());
            }
        }
        #endregion

        #region Operation

        #region IsConnected
        /// <summary>
        /// 判定是否已经连接 
        /// </summary>
        /// <returns>连接状态</returns>
        public bool IsConnected()
        {
            try
            {
                if (Usb == null) { return false; }

                // Reflects only the flag kept by USBController, which the removal watcher clears;
                // it does not probe the port.
                return Usb.IsConnected;
            }
            catch (Exception e)
            {
                Log.GetInstance().WriteException(Log.NormalException.IsConnected, e);
                return false;
            }
        }
        #endregion

        #region Command

        /// <summary>
        /// 发送命令消息
        /// </summary>
        /// <param name="strMsg"></param>
        private void SendMessage(string strMsg)
        {
            try
            {
                // 发送消息；端口未打开或写入失败时报告失败
                if (!Usb.SendMessage(strMsg, USBController.BAUDRATE_COMMON))
                {
                    // Source "SendMessage" marks a failed write for the catch below and for both
                    // Send overloads.
                    throw Log.GetException(Log.NormalException.SendMessage, "串口写入失败");
                }
            }
            catch (Exception e)
            {
                // WriteException logs the failure and returns an exception that keeps the same
                // message, with Source "SendMessage", which both Send overloads match.
                throw Log.GetInstance().WriteException(Log.NormalException.SendMessage, e);
            }
        }

        /// <summary>
        /// 通用模式下发送消息
        /// </summary>
        /// <param name="model"></param>
        public void Send(SendCommonCommandModel model)
        {
            try
            {
                // Only the command code is sent, with no arguments.
                SendMessage(EnumDataConverter.GetCommandStatus(model.CommandType));
            }
            catch (Exception ex)
            {
                // A write failure gets the 发送请求失败： prefix without further logging, since the
                // wrapper already logged it. Other errors go through WriteException, which logs
                // them.
                switch (ex.Source)
                {
                    // A failed write arrives here too, raised by the SendMessage wrapper above.
                    case "SendMessage":
                        ex = Log.GetException(Log.NormalException.Send, "发送请求失败：" + ex.Message);
                        break;
                    case "GetCommandStatus":
                        // Produces an exception with Source "Send" and an empty message.
                        ex = Log.GetInstance().WriteException(Log.NormalException.Send, ex, (int)model.CommandType);
                        break;
                    default:
                        ex = Log.GetInstance().WriteException(Log.NormalException.Send, ex);
                        break;
                }
                throw ex;
            }
        }


        /// <summary>
        /// 启动配置通道
        /// </summary>
        public void StartConfig()
        {
            //发送关闭配置命令
            Usb.SendMessage(EnumDataConverter.GetCommandStatus(SendCommandType.End), USBController.BAUDRATE_COMMON);
        }

        /// <summary>
        /// 配置下发送消息
        /// </summary>
        /// <param name="model"></param>
        public void Send(SendConfigCommandModel model)
        {
            try
            {
                Validation_Result result = null;
                // Only ConfigChannel is handled; any other command type reaches the final else and
                // throws.
                if (model.CommandType == SendCommandType.ConfigChannel)
                {
                    // The current channel comes from the last config reply, not from the caller's
                    // model.
                    int RawChannel = configModel.ConfigData.Channel;

                    result = Validations.ChannelValidation("原AP频道", RawChannel);
                    if (!result.IsPassed)
                    {
                        throw Log.GetException(Log.NormalException.Send, result.Error);
                    }

                    int NewChannel = model.ConfigInfo.Channel;

                    result = Validations.ChannelValidation("新AP频道", NewChannel);
                    if (!result.IsPassed)
                    {
                        throw Log.GetException(Log.NormalException.Send, result.Error);
                    }

                    // Layout is the command code, the new channel as two digits, the old channel
                    // as two digits, then COMDATA_CHANNEL. With code "3", new channel 5 and old
                    // channel 12, the text is "30512" followed by that suffix.
                    StringBuilder sbuildCommand = new StringBuilder(10);
                    sbuildCommand.Append(EnumDataConverter.GetCommandStatus(model.CommandType));
                    sbuildCommand.Append(NewChannel.ToString().PadLeft(2, '0'));
                    sbuildCommand.Append(RawChannel.ToString().PadLeft(2, '0'));
                    sbuildCommand.Append(SerialConstant.COMDATA_CHANNEL);

                    SendMessage(sbuildCommand.ToString());
                }
                else
                {
                    throw Log.GetException(Log.NormalException.Send, "无效的命令类型");
                }
            }
            catch (Exception ex)
            {
                // Validation and command-type errors carry Source "Send", so they take the default
                // branch, where WriteException logs them and prefixes 发送消息失败： to the message.
                switch (ex.Source)
                {
                    case "SendMessage":
                        ex = Log.GetException(Log.NormalException.Send, "发送请求失败：" + ex.Message);
                        break;
                    case "GetCommandStatus":
                        ex = Log.GetInstance().WriteException(Log.NormalException.Send, ex, (int)model.CommandType);
                        break;
                    default:
                        ex = Log.GetInstance().WriteException(Log.NormalException.Send, ex);
                        break;
                }
                throw ex;
            }
        }

        #endregion

        #region ReceiveData
        /// <summary>
        /// 接收通讯消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReceiveCommMessage(object sender, SerialDataReceivedEventArgs e)
        {
            // While Receive is false the bytes are not read, so they stay in the port buffer and
            // are picked up by the next event after Receive is set again.
            if (!Receive) { return; }

            try
            {
                // 读取数据
                byte[] btData = Usb.ReadData();

                Log.GetInstance().WriteMessage("Received Data: Length ="  + btData.Length.ToString());

                // Processes this chunk through the frame state machine, which may complete zero or
                // more frames.
                ExecuteUSBReceiveData(btData);
            }
            catch (Exception ex)
            {
                // Errors already wrapped by ExecuteUSBReceiveData keep their message and are not
                // logged twice. Anything else, such as the null from a failed read, is logged
                // here.
                switch (ex.Source)
                {
                    case "ExecuteUSBReceiveData":
                        ex = Log.GetException(Log.NormalException.ReceiveCommMessage, ex.Message);
                        break;
                    default:
                        ex = Log.GetInstance().WriteException(Log.NormalException.ReceiveCommMessage, ex);
                        break;
                }

                if (ExceptionThrowed != null)
                {
                    ExceptionThrowed(ex);
                }
            }
        }
        #endregion

        #region DecodeResource
        #region USB数据

        /// <summary>
        /// 获取数据起始标识
        /// </summary>
        /// <param name="btData"></param>
        /// <returns></returns>
        private int GetDataStartFlag(byte[] btData)
        {
            int intStartFlag;
            try
            {
                // FirstOrDefault yields null for an empty array or when no start byte is present.
                // The .index access then throws, and the catch turns that into -1.
                intStartFlag = btData.Select((p, index) => new { p, index }).FirstOrDefault(p =>
                    p.p == EnumDataConverter.GetDataStatus(DataSourceType.Receiver)
                    || p.p == EnumDataConverter.GetDataStatus(DataSourceType.Write)).index;
            }
            catch
            {
                intStartFlag = -1;
            }
            return intStartFlag;
        }

        /// <summary>
        /// 获取数据结束标识
        /// </summary>
        /// <param name="btData"></param>
        /// <returns></returns>
        private int GetDataEndFlag(byte[] btData)
        {
            int intEndFlag;
            try
            {
                // Same null-to -1 pattern as GetDataStartFlag, searching for the COMDATA_END byte.
                intEndFlag = btData.Select((p, index) => new { p, index })
                    .FirstOrDefault(p => p.p == SerialConstant.COMDATA_END).index;
            }
            catch
            {
                intEndFlag = -1;
            }
            return intEndFlag;
        }
        #endregion

        #region Resource Execute

        /// <summary>
        /// 处理USB资源
        /// </summary>
        /// <param name="btData"></param>
        private void ExecuteUSBReceiveData(byte[] btData)
        {
            Log.GetInstance().WriteMessage("ExecuteReceiveBytes...");
            try
            {
                // Bytes before a start byte are discarded; a chunk with no start byte is dropped
                // entirely.
                if (Usb.Data == null) //标识数据未开始，尝试获取帧指令开始符，然后继续获取数据
                {
                    int intStartFlag = GetDataStartFlag(btData);
                    if (intStartFlag != -1)
                    {
                        // Starts a new buffer holding the start byte, then parses the rest of the
                        // chunk as frame content.
                        Usb.SetDataType(btData[intStartFlag]);
                        ExecuteUSBReceiveData(btData.Skip(intStartFlag + 1).ToArray());
                    }
                }
                else    //当前正在传送一个数据单元时
                {
                    // While a frame is open, only the end byte is special; a start-byte value
                    // inside the data is stored like any other byte.
                    int intEndFlag = GetDataEndFlag(btData);
                    if (intEndFlag == -1)
                    {
                        // The frame spans chunks: these bytes are kept and the next DataReceived
                        // call continues the frame.
                        Usb.AddData(btData);

                        return;
                    }
                    else
                    {
                        // The end byte itself is not stored. If this append pushes the frame past
                        // its limit, AddData sets Data to null and the frame is not dispatched.
                        Usb.AddData(btData.Take(intEndFlag).ToArray());
                        if (Usb.Data != null)
                        {
                            switch (Usb.DataType)
                            {
                                case DataSourceType.Receiver:
                                    ExecuteUNoteData(Usb.Data);
                                    break;
                                case DataSourceType.Write:
                                    ExecuteWriteData(Usb.Data);
                                    break;
                            }
                            // Cleared after dispatch so the next start byte opens a fresh frame.
                            Usb.ClearBuffer();
                            Log.GetInstance().WriteMessage("Buffer Cleared");
                        }
                        // Chunk [x, S, a, b, E, S, c], where S is a start byte and E the end byte,
                        // drops x, dispatches [S, a, b], then recurses on [S, c], leaving a new
                        // frame holding S and c. An empty remainder stops the recursion.
                        ExecuteUSBReceiveData(btData.Skip(intEndFlag + 1).ToArray());
                    }
                }
            }
            catch (Exception ex)
            {

                // Known sources are rewrapped with their message and Source
                // "ExecuteUSBReceiveData", while others are logged through WriteException first.
                switch (ex.Source)
                {
                    case "GetDataType":
                    case "UnknownDataType":
                    case "ExecuteControllerData":
                    case "ExecuteUNoteData":
                    case "ExecuteWriteData":
                        ex = Log.GetException(Log.NormalException.ExecuteUSBReceiveData, ex.Message);
                        break;
                    default:
                        ex = Log.GetInstance().WriteException(Log.NormalException.ExecuteUSBReceiveData, ex);
                        break;
                }
                throw ex;
            }
        }

        /// <summary>
        /// U-Note数据执行方法
        /// </summary>
        /// <param name="btUNote"></param>
        private void ExecuteUNoteData(List<byte> btUNote)
        {
            Log.GetInstance().WriteMessage("ExecuteUNoteData...");
            // The list starts with the start byte, and POS_ID indexes from there. A frame too
            // short for this index throws here, outside the try, and is handled by
            // ExecuteUSBReceiveData's default branch.
            byte btUNumber = btUNote[SerialConstant.POS_ID];

            // A receiver number of 0 ends processing without an event.
            if (btUNumber < 1)
            {
                return;
            }
            // The status byte maps through s * 6 + 0x17, so status 1 gives 0x1D.
            ReceiverCommandType eUNoteType = EnumDataConverter.GetUNoteType(btUNote[SerialConstant.POS_STATUS]);
            try
            {
                switch (eUNoteType)
                {
                    // Both config reply kinds carry configuration and go through
                    // ExecuteConfigData, which skips repeated replies.
                    case ReceiverCommandType.ConfigCallback:
                    case ReceiverCommandType.ConfigApply:
                        ExecuteConfigData(btUNote);
                        break;
                    case ReceiverCommandType.Submit:
                        //将提交动作转为点击信号
                        ReceiverButton Button;
                        try
                        {
                            // The raw button byte is cast straight to ReceiverButton, and a value
                            // with no named member still casts.
                            Button = (ReceiverButton)btUNote[SerialConstant.POS_BUTTON];
                        }
                        catch
                        {
                            Exception ex = new Exception("未知的按键类型");
                            ex.Source = "GetButtonType";
                            throw ex;
                        }

                        // The event fires only with a subscriber; without one, the press is only
                        // logged as a success.
                        if(ReceiverDataReceived != null)
                        {
                            Log.GetInstance().WriteMessage("Output ControllerExecute：" + eUNoteType.ToString());

                            ReceiverDataReceived(new ReceiverCommandModel()
                            {
                                CommandType = eUNoteType,
                                ReceiverNumber = btUNumber,
                                Button = Button
                            });
                        }
                        break;
                    // Other command types are ignored, but still logged as handled.
                    default:
                        break;
                }
                Log.GetInstance().WriteMessage("ExecuteUNoteData Success");
            }
            catch (Exception ex)
            {
                // Config errors keep their message. Button and status errors are logged with the
                // offending byte through WriteException, which leaves an empty message with Source
                // "ExecuteUNoteData".
                switch (ex.Source)
                {
                    case "ExecuteConfigData":
                        ex = Log.GetException(Log.NormalException.ExecuteUNoteData, ex.Message);
                        break;
                    case "GetButtonType":
                        ex = Log.GetInstance().WriteException(Log.NormalException.ExecuteUNoteData, ex, btUNote[SerialConstant.POS_BUTTON]);
                        break;
                    case "GetUNoteType":
                        ex = Log.GetInstance().WriteException(Log.NormalException.ExecuteUNoteData, ex, btUNote[SerialConstant.POS_STATUS]);
                        break;
                    default:
                        ex = Log.GetInstance().WriteException(Log.NormalException.ExecuteUNoteData, ex);
                        break;
                }
                throw ex;
            }
        }

        /// <summary>
        /// Write数据执行方法
        /// </summary>
        /// <param name="lstWrite"></param>
        private void ExecuteWriteData(List<byte> lstWrite)
        {
            Log.GetInstance().WriteMessage("ExecuteWriteData...");
            try
            {
                // Receiver number and page are single bytes at fixed frame positions, shared by
                // every point in the frame.
                int intUNoteNumber = lstWrite[SerialConstant.POS_WRITEID];
                int intPage = lstWrite[SerialConstant.POS_WRITEPAGE];
                // Points are read in steps of LEN_POINT bytes from POS_WRITEDATA. Each reads four
                // bytes, so a truncated last point throws and goes to the catch.
                for (int index = SerialConstant.POS_WRITEDATA; index < lstWrite.Count - 1; index += SerialConstant.LEN_POINT)
                {
                    // Each coordinate is a high byte times 128 plus a low byte: bytes 3 and 20
                    // give 3 * 128 + 20 = 404.
                    StylusPoint ptPoint = new StylusPoint(lstWrite[index] * 128 + lstWrite[index + 1], lstWrite[index + 2] * 128 + lstWrite[index + 3]);
                    // With no subscriber, points are neither raised nor logged, though the loop
                    // still decodes them.
                    if (WriteDataReceived != null)
                    {
                        Log.GetInstance().WriteMessage("Output Point：" + ptPoint.X + "," + ptPoint.Y);

                        // X above 16383 marks a point where the pen is not writing, and both
                        // coordinates are reduced by 16384. High byte 130 and low byte 0 give X
                        // 16640, reported as 256 with IsWrite false.
                        if (ptPoint.X > 16383)
                        {
                            ptPoint.X -= 16384;
                            ptPoint.Y -= 16384;
                            WriteDataReceived(new WriteDataModel() { ReceivePoint = ptPoint, IsWrite = false, ReceiverNumber = intUNoteNumber, Page = intPage });
                        }
                        else
                        {
                            WriteDataReceived(new WriteDataModel() { ReceivePoint = ptPoint, IsWrite = true, ReceiverNumber = intUNoteNumber, Page = intPage });
                        }
                    }
                }
                Log.GetInstance().WriteMessage("ExecuteWriteData Success");
            }
            catch (Exception ex)
            {
                // Logged, then rethrown with Source "ExecuteWriteData" when the incoming Source is
                // known to WriteException; otherwise only the message is kept.
                throw Log.GetInstance().WriteException(Log.NormalException.ExecuteWriteData, ex);
            }
        }

        /// <summary>
        /// 配置数据执行方法
        /// </summary>
        /// <param name="lstConfig"></param>
        private void ExecuteConfigData(List<byte> lstConfig)
        {
            // A reply with the same ConfigType and channel as the stored one is skipped, so repeated
            // replies raise ConfigDataReceived only once.
            ConfigType eType = EnumDataConverter.GetConfigType(lstConfig[SerialConstant.POS_STATUS]);
            // Compares the stored ConfigData.Channel with the POS_RECEIVERCHANNEL byte, the same
            // position CreateNew uses below.
            if (configModel != null && configModel.ConfigType == eType && configModel.ConfigData.Channel == lstConfig[SerialConstant.POS_RECEIVERCHANNEL])
            {
                return;
            }
            try
            {
                // Built whole before it is stored, so Send never sees a half-built model and a
                // failed reply leaves the previous one in place.
                DeviceConfigCommandModel newConfigModel = new DeviceConfigCommandModel();
                // Converted with the 0xFA offset; only Receiver gets past CreateNew without
                // throwing.
                newConfigModel.DataType = EnumDataConverter.GetDataType(lstConfig[SerialConstant.POS_DATATYPE]);
                //ConfigType
                newConfigModel.ConfigType = EnumDataConverter.GetConfigType(lstConfig[SerialConstant.POS_STATUS]);
                //ConfigData
                newConfigModel.Channel = lstConfig[SerialConstant.POS_CHANNEL];
                ConfigDataModel model = new ConfigDataModel();
                newConfigModel.ConfigData = model.CreateNew(newConfigModel.DataType, lstConfig[SerialConstant.POS_ID], lstConfig[SerialConstant.POS_RECEIVERCHANNEL]);
                // Stored before the event fires, so handlers and later Send calls see the new
                // values.
                configModel = newConfigModel;

                if (ConfigDataReceived != null)
                {
                    Log.GetInstance().WriteMessage("Output Config...");
                    // Handlers run on the serial thread and receive the stored object itself.
                    ConfigDataReceived(configModel);
                }
                Log.GetInstance().WriteMessage("ExecuteConfigData Success");
            }
            catch (Exception ex)
            {
                // Each known Source is logged together with the raw byte that produced it, with an
                // empty message and Source "ExecuteConfigData". The non-Receiver error from
                // CreateNew takes the default branch.
                switch (ex.Source)
                {
                    case "GetDataType":
                        ex = Log.GetInstance().WriteException(Log.NormalException.ExecuteConfigData, ex, lstConfig[SerialConstant.POS_DATATYPE]);
                        break;
                    case "GetConfigType":
                    case "AnalysisConfigType":
                        ex = Log.GetInstance().WriteException(Log.NormalException.ExecuteConfigData, ex, lstConfig[SerialConstant.POS_STATUS]);
                        break;
                    case "GetUNumber":
                        ex = Log.GetInstance().WriteException(Log.NormalException.ExecuteConfigData, ex, lstConfig[SerialConstant.POS_ID]);
                        break;
                    default:
                        ex = Log.GetInstance().WriteException(Log.NormalException.ExecuteConfigData, ex);
                        break;
                }
                throw ex;
            }
        }
        #endregion
        #endregion

        #region  Write Log
        /// <summary>
        /// 输出日志
        /// </summary>
        /// <param name="strMessage"></param>
        public void WriteLog(string strMessage)
        {
            // Shares the library's single log file, so application lines interleave with the SDK's
            // own lines.
            Log.GetInstance().WriteMessage(strMessage);
        }
        /// <summary>
        /// 输出错误日志
        /// </summary>
        /// <param name="strSource"></param>
        /// <param name="strMessage"></param>
        public void WriteErrorLog(string strSource, string strMessage)
        {
            // Builds the same "Error In source：message" shape WriteException uses, but with no
            // stack trace.
            Log.GetInstance().WriteMessage("Error In " + strSource + "：" + strMessage);
        }

        #endregion
        #endregion
    }
}
