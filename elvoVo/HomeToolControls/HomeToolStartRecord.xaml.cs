using evreRelClassBase;
using System.Timers;
using System.Windows;
using System.Windows.Controls;

namespace elvoVo.HomeToolControls
{
    /// <summary>
    /// HomeToolStartRecord.xaml 的交互逻辑
    /// </summary>
    public partial class HomeToolStartRecord : UserControl
    {
        /// <summary>
        /// System.Timers fires on a pool thread, so UI changes are sent to the Dispatcher.
        /// </summary>
        private System.Timers.Timer timer = new System.Timers.Timer();
        /// <summary>
        /// Static, so every instance shares one countdown value.
        /// </summary>
        private static int count=3;

        public HomeToolStartRecord()
        {
            InitializeComponent();

            timer.Elapsed += timer_Elapsed;
            timer.Interval = 1000;
            timer.AutoReset = true;
        }

        /// <summary>
        /// 程序提示即将在X秒后开始录制
        /// </summary>
        public void Countdown()
        {
            // Resets to 3 before starting, so a countdown restarted midway counts from 3 again.
            count = 3;
            timer.Start();
        }
        public void Init()
        {
            tbTime.Text = "请准备，3秒后开始录制";
        }

        /// <summary>
        /// The value is read and decremented only on the Dispatcher, one tick after another. Ticks
        /// show 3, 2, 1, then at 0 the timer stops and the control collapses, about 4 seconds after
        /// Start.
        /// </summary>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            NoParamDelegate show = () =>
            {
                if (0 >= count)
                {
                    timer.Stop();
                    
                    count = 3;
                    this.Visibility = Visibility.Collapsed;
                }
                else
                    this.tbTime.Text = "请准备，" + count-- + "秒后开始录制";
            };
            this.Dispatcher.BeginInvoke(show);
        }
    }
}
