/*
 * Configures a receiver's networking channel through the shared zalneDorController instance. The
 * constructor initializes the connection with this window as its ICommDeviceInterface, opens it,
 * starts config mode and subscribes to ConfigDataReceived. Closing the window starts config mode
 * again and unsubscribes. Controller events and device notifications are passed to the UI thread
 * with Dispatcher.BeginInvoke. A Callback event supplies the current channel. Pressing the config
 * button sends ConfigChannel and turns it into a cancel button. An Apply event then sends
 * ConfigEnd and WriteBegin and resets the form.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using evreRelClassBase;
using zalneDor;
using zalneDor.Models.DataModels;
using zalneDor.Models.CommandModels;
using System.Threading;

namespace evreRelClassConfig
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : evreRelWindow, ICommDeviceInterface
    {
        private const string NUM_INVALID = "0";
        /// <summary>
        /// The button caption doubles as state: ConfigReceiverChannel compares Content with these
        /// two strings to choose between sending and cancelling. Content that matches neither makes
        /// a press do nothing after validation.
        /// </summary>
        private const string TEXT_CONFIG = "配 置";
        private const string TEXT_CANCEL = "取 消";

        public MainWindow()
        {
            InitializeComponent();            
            zalneDorController port = zalneDorController.GetInstance();
            // Passing this makes the window the ICommDeviceInterface whose DeviceArrivaled and
            // DeviceRemoved members are called for plug events.
            port.ConnectInitialize(this);
            port.ConnectOpen();

            // The constructor runs before the window is shown, so this pause on the UI thread
            // delays the window's appearance by at least a second.
            Thread.Sleep(1000);
            port.StartConfig();
            // The handler is attached after StartConfig, so an event raised synchronously inside
            // StartConfig would not reach it.
            port.ConfigDataReceived += new zalneDorController.ExecuteConfigEvent(winConfig_ConfigDataReceived);
        }

        private void evreRelWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            zalneDorController port = zalneDorController.GetInstance();
            port.StartConfig();
            // A new delegate over the same method compares equal to the one added in the
            // constructor, so this removes that subscription.
            port.ConfigDataReceived -= new zalneDorController.ExecuteConfigEvent(winConfig_ConfigDataReceived);
        }

        /// <summary>
        /// Text in the new-number box disables the channel box and enables Config. Emptying it
        /// re-enables the channel box, and Config is then enabled only if a channel is already
        /// typed.
        /// </summary>
        private void txtNewNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty((sender as TextBox).Text))
            {
                this.txtNewChannel.IsEnabled = true;
                this.btnConfigReceiver.IsEnabled = !string.IsNullOrEmpty(this.txtNewChannel.Text);
            }
            else
            {
                this.txtNewChannel.IsEnabled = false;
                this.btnConfigReceiver.IsEnabled = true;
            }
        }

        /// <summary>
        /// This handler only ever enables the button. Emptying the box leaves it as it was, so the
        /// empty check in btnConfigReceiver_Click is the real guard.
        /// </summary>
        private void txtNewChannel_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty((sender as TextBox).Text))
            {
                return;
            }
            
            this.btnConfigReceiver.IsEnabled = true;
        }

        /// <summary>
        /// ConfigModel is captured by the delegates below, and all control access happens later on
        /// the dispatcher.
        /// </summary>
        private void winConfig_ConfigDataReceived(DeviceConfigCommandModel ConfigModel)
        {
            switch (ConfigModel.ConfigType)
            {
                case ConfigType.Callback:

                    DataReceiveEvent uDataReceived =
                        delegate()
                        {
                            switch (ConfigModel.DataType)
                            {
                                case DataSourceType.Receiver:
                                    // Filling the old-channel box is what satisfies the
                                    // precondition checked in btnConfigReceiver_Click.
                                    txtOldChannel.Text = ConfigModel.ConfigData.Channel.ToString();
                                    this.btnClearReceiver.IsEnabled = true;

                                    break;
                                default:
                                    break;
                            }
                        };

                    base.Dispatcher.BeginInvoke(uDataReceived);
                    break;

                case ConfigType.Apply:
                    
                    DataReceiveEvent rDataReceived =
                        delegate()
                        {
                            try
                            {
                                // ConfigEnd, a 500 ms pause, then WriteBegin. The pause runs on
                                // the UI thread and freezes the window for that time, and a
                                // throwing Send skips the form reset.
                                zalneDorController.GetInstance().Send(new SendCommonCommandModel()
                                {
                                    CommandType = SendCommandType.ConfigEnd
                                });

                                Thread.Sleep(500);

                                zalneDorController.GetInstance().Send(new SendCommonCommandModel()
                                {
                                    CommandType = SendCommandType.WriteBegin
                                });

                                switch (ConfigModel.DataType)
                                {
                                    case DataSourceType.Receiver:

                                        this.btnConfigReceiver.Content = TEXT_CONFIG;
                                        if (txtNewChannel.Text != string.Empty)
                                        {
                                            // The channel shown is the one the device reports in
                                            // ConfigModel, not the text in the box.
                                            MessageBox.Show("接收器的组网频道配置成功，新频道为：" + ConfigModel.ConfigData.Channel.ToString());
                                        }
                                        
                                        // Empties both boxes and disables Clear, while the caption
                                        // above is already back to TEXT_CONFIG for the next round.
                                        ClearReceiverConfigData();

                                        break;
                                    default:
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.ToString());
                            }
                        };

                    base.Dispatcher.BeginInvoke(rDataReceived);

                    break;
                default:
                    break;
            }
        }

        private void btnClearReceiver_Click(object sender, RoutedEventArgs e)
        {
            // Restarting config mode after clearing lets a new Callback event refill the current
            // channel.
            ClearReceiverConfigData();

            zalneDorController.GetInstance().StartConfig();
        }

        private void btnConfigReceiver_Click(object sender, RoutedEventArgs e)
        {
            // The current channel must be read from the device first. It only arrives through a
            // ConfigType.Callback event.
            if (string.IsNullOrEmpty(txtOldChannel.Text))
            {
                MessageBox.Show("请长按OK键获取当前AP频道号！");
                return;
            }

            if (string.IsNullOrEmpty(txtNewChannel.Text))
            {
                return;
            }

            ConfigReceiverChannel();
        }

        /// <summary>
        /// Example: the text "12" parses to 12. If ChannelValidation passes and the caption is
        /// TEXT_CONFIG, ConfigChannel goes out with ReceiverNumber 1 and the caption becomes
        /// TEXT_CANCEL. The next press sends WriteBegin and resets the form. Cancelling also parses
        /// and validates, so text that fails either step blocks it. Non-numeric or out-of-range
        /// text makes Convert.ToInt32 throw, which the catch below handles.
        /// </summary>
        private void ConfigReceiverChannel()
        {
            try
            {
                int channel = Convert.ToInt32(txtNewChannel.Text);
                Validation_Result rslt = Validations.ChannelValidation("AP频道", channel);
                if (!rslt.IsPassed)
                {
                    MessageBox.Show("错误: " + rslt.Error);
                    return;
                }
                
                // Clear stays disabled while a request is outstanding and is re-enabled on cancel
                // or failure.
                this.btnClearReceiver.IsEnabled = false;
                if (btnConfigReceiver.Content.Equals(TEXT_CONFIG))
                {
                    ReceiverConfigDataModel configModel = new ReceiverConfigDataModel()
                                                              {
                                                                  Channel = channel,
                                                                  ReceiverNumber = 1
                                                              };

                    zalneDorController.GetInstance().Send(new SendConfigCommandModel()
                    {
                        CommandType = SendCommandType.ConfigChannel,
                        ConfigInfo = configModel
                    });

                    // The caption changes only after Send returns, so a throwing Send leaves it at
                    // TEXT_CONFIG.
                    btnConfigReceiver.Content = TEXT_CANCEL;

                    return;
                }
                
                if (btnConfigReceiver.Content.Equals(TEXT_CANCEL))
                {
                    zalneDorController.GetInstance().Send(new SendCommonCommandModel()
                    {
                        CommandType = SendCommandType.WriteBegin
                    });

                    btnConfigReceiver.Content = TEXT_CONFIG;
                    this.btnClearReceiver.IsEnabled = true;

                    ClearReceiverConfigData();
                    
                    return;
                }
            }
            catch (Exception ex)
            {
                // On failure config mode is restarted so the device can report its channel again.
                zalneDorController.GetInstance().StartConfig();
                this.btnClearReceiver.IsEnabled = true;
                MessageBox.Show("接收器的组网频道配置失败: " + ex.Message);
            }
        }

        /// <summary>
        /// This disables Clear, which stays disabled until the next Callback event refills the
        /// current channel.
        /// </summary>
        private void ClearReceiverConfigData()
        {
            txtNewChannel.Text = string.Empty;
            txtOldChannel.Text = string.Empty;
            
            this.btnClearReceiver.IsEnabled = false;
        }

        #region ICommDeviceInterface 成员

        public void DeviceArrivaled()
        {
            // The one-second wait runs on the UI thread before the arrival message is shown.
            USBChangeEvent handler = delegate()
            {
                Thread.Sleep(1000);
                MessageBox.Show("设备已插入");
            };

            this.Dispatcher.BeginInvoke(handler);
        }

        public void DeviceRemoved()
        {
            USBChangeEvent handler = delegate()
            {
                MessageBox.Show("设备已拔出");
            };

            this.Dispatcher.BeginInvoke(handler);
        }

        #endregion
    }
}
