/*
 * Customises a window whose title bar and buttons come from a control template in the
 * application's resources. After load it finds the named template parts and wires title dragging,
 * double-click and button clicks to them. It then shows or hides the minimize, resize and close
 * buttons according to ControlStyle. The resize button toggles between two fixed sizes instead of
 * maximizing, and closing has special handling for windows named "history".
 */
using System;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Controls;

namespace evreRelClassBase
{
    public class evreRelWindow : BaseWindow    
    {
        /// <summary>
        /// Chooses which title bar buttons are visible; a value set before load is applied by
        /// BaseWindow_Loaded.
        /// </summary>
        [Description("控制按钮显示样式")]
        public ControlButtonStyle ControlStyle
        {
            get { return (ControlButtonStyle)GetValue(ControlStyleProperty); }
            set { SetValue(ControlStyleProperty, value); }
        }
        //Control Button Style
        public static readonly DependencyProperty ControlStyleProperty =
           DependencyProperty.Register("ControlStyle",
                   typeof(ControlButtonStyle),
                   typeof(evreRelWindow),
                   new PropertyMetadata(ControlButtonStyle.All, OnControlStyleChanged));


        /// <summary>
        /// Visibility of the title. It has no change callback, so it only acts through whatever
        /// binds to it.
        /// </summary>
        [Description("是否显示标题")]
        [DefaultValue(true)]
        public Visibility ShowTitle
        {
            get { return (Visibility)GetValue(ShowTitleProperty); }
            set { SetValue(ShowTitleProperty, value); }
        }
        /// <summary>
        /// 是否显示标题
        /// </summary>
        public static readonly DependencyProperty ShowTitleProperty =
           DependencyProperty.Register("ShowTitle",
                   typeof(Visibility),
                   typeof(evreRelWindow),
                   new PropertyMetadata(Visibility.Visible));


        [Description("是否显示标题图标")]
        public Visibility ShowTitleIcon
        {
            get { return (Visibility)GetValue(ShowTitleIconProperty); }
            set { SetValue(ShowTitleIconProperty, value); }
        }
        //Title icon
        public static readonly DependencyProperty ShowTitleIconProperty =
           DependencyProperty.Register("ShowTitleIcon",
                   typeof(Visibility),
                   typeof(evreRelWindow),
                   new PropertyMetadata(Visibility.Visible));



        /// <summary>
        /// 控制器样式属性更改
        /// </summary>
        private static void OnControlStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            evreRelWindow box = (evreRelWindow) d;
            // Template parts exist only after load, so earlier changes are skipped here and picked
            // up by BaseWindow_Loaded.
            if (box.IsLoaded)
            {
                box.TitleControlButtonStatusChange((ControlButtonStyle)e.NewValue);
            }
        }











        /// <summary>
        /// 创建自定义Window的实例
        /// </summary>
        public evreRelWindow()
        {
            this.Style = (Style)Application.Current.Resources["BaseWindowStyle"];
            // Handlers are attached on Loaded because the template parts do not exist earlier.
            this.Loaded += new RoutedEventHandler(BaseWindow_Loaded);
        }
        private void BaseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // FindName returns null for a missing part, and the lines below would then throw, so
            // the template must name all four parts.
            Border bdrTitle = (Border)base.Template.FindName("bdrTitle", this);
            CustomButton minimum = (CustomButton)base.Template.FindName("btnMinimum", this);
            CustomButton maximum = (CustomButton)base.Template.FindName("btnMaximum", this);
            CustomButton close = (CustomButton)base.Template.FindName("btnClose", this);
            bdrTitle.MouseMove += new System.Windows.Input.MouseEventHandler(BaseWindow_MouseMove);
            bdrTitle.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(bdrTitle_MouseLeftButtonDown);
            minimum.Click += new RoutedEventHandler(btnMinimum_Click);
            maximum.Click += new RoutedEventHandler(btnMaximum_Click);
            close.Click += new RoutedEventHandler(btnClose_Click);
            // Applies the ControlStyle value set before load, which OnControlStyleChanged skipped.
            this.TitleControlButtonStatusChange(this.ControlStyle);
        }

        private void bdrTitle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking the title toggles the size the same way the resize button does,
            // unless resizing is turned off.
            if (e.ClickCount >= 2 && this.ResizeMode != ResizeMode.NoResize)
            {
                btnMaximum_Click(sender, e);
            }
        }
        /// <summary>
        /// 当状态改变时
        /// </summary>
        protected virtual void OnCorrectModeChange(InkCanvasEditingMode? NewMode)
        { 
        }

        /// <summary>
        /// Subclasses can override this to change how minimizing works.
        /// </summary>
        protected virtual void OnWindowMinimize()
        {
            this.WindowState = WindowState.Minimized;


        }

        protected override void OnWindowClose()
        {
            // When this window's owner is named "history", the owner is brought back into view
            // before this window closes.
            if (this.Owner != null && this.Owner.Name.Equals("history"))
                this.Owner.Show();
            // Closing the window named "history" ends the whole process with exit code 0, so Close
            // below is never reached.
            if(this.Name.Equals("history"))
                System.Environment.Exit(0);
            this.Close();
        }
        private void btnMinimum_Click(object sender, RoutedEventArgs e)
        {

            OnWindowMinimize();
        }

        private void btnMaximum_Click(object sender, RoutedEventArgs e)
        {
            // Compares the rendered width exactly. At 600 the window shrinks to 225×255; at any
            // other width, such as 225 or a dragged 590, it grows to 600×640.
            if (this.ActualWidth == 600)
            {
                this.Width = 225;
                this.Height = 255;
            }
            else
            {
                this.Width = 600;
                this.Height = 640;
            }
                
        }

        ///样式修改
        private void TitleControlButtonStatusChange(ControlButtonStyle style)
        {
            //将各个按钮遍历出来
            CustomButton minimum = (CustomButton)base.Template.FindName("btnMinimum", this);
            // The parts are looked up on each call; OnControlStyleChanged only calls this after
            // load, when they exist.
            CustomButton maximum = (CustomButton)base.Template.FindName("btnMaximum", this);
            CustomButton close = (CustomButton)base.Template.FindName("btnClose", this);
            //根据样式不同决定显示哪些按钮
            switch (style)
            {
                case ControlButtonStyle.All:
                    {
                        minimum.Visibility = Visibility.Visible;
                        maximum.Visibility = Visibility.Visible;
                        close.Visibility = Visibility.Visible;
                        break;
                    }
                // NoMaximum hides only the resize button, CloseOnly keeps just the close button,
                // and None hides all three. A style outside these four changes nothing.
                case ControlButtonStyle.NoMaximum:
                    {
                        minimum.Visibility = Visibility.Visible;
                        maximum.Visibility = Visibility.Collapsed;
                        close.Visibility = Visibility.Visible;
                        break;
                    }
                case ControlButtonStyle.CloseOnly:
                    {
                        minimum.Visibility = Visibility.Collapsed;
                        maximum.Visibility = Visibility.Collapsed;
                        close.Visibility = Visibility.Visible;
                        break;
                    }
                case ControlButtonStyle.None:
                    {
                        minimum.Visibility = Visibility.Collapsed;
                        maximum.Visibility = Visibility.Collapsed;
                        close.Visibility = Visibility.Collapsed;
                        break;
                    }
            }

        }
    }
}
