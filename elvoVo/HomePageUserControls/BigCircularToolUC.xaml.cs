/*
 * Re-raises the inner button's click as this control's own bubbling ButtonClick routed event, so
 * any ancestor element can handle it through the ButtonClick event or AddHandler.
 */
using evreRelClassBase;
using System.Windows;
using System.Windows.Controls;

namespace elvoVo.HomePageUserControls
{
    /// <summary>
    /// BigCircularToolUC.xaml 的交互逻辑
    /// </summary>
    public partial class BigCircularToolUC : UserControl
    {
        public static readonly RoutedEvent ButtonClickEvent =
            EventManager.RegisterRoutedEvent("ButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventArgs),
                typeof(BigCircularToolUC));

        public BigCircularToolUC()
        {
            InitializeComponent();
        }

		public event RoutedEventHandler ButtonClick
        {
            add { AddHandler(ButtonClickEvent, value); }
            remove { RemoveHandler(ButtonClickEvent, value); }
        }

        private void ImageButtonControl_Click(object sender, RoutedEventArgs e)
        {
            // The new args carry this control's routed event but keep the inner click's
            // OriginalSource, so handlers can still tell which element was clicked.
            RoutedEventArgs newargs = new RoutedEventArgs(ButtonClickEvent, e.OriginalSource);
            this.RaiseEvent(newargs);
        }
    }
}
