/*
 * Turns a Border into a clickable button by swapping its Background among four brush properties
 * for disabled, hover, pressed and default states. The Loaded handler, the IsEnabledChanged
 * handler and the mouse enter, leave and release overrides all go through OnStatusChanged, which
 * picks the brush. A left-button press sets the pressed brush directly. The release restores the
 * state brush and then raises Click. Subclasses can override OnStatusChanged, OnEnableChanged and
 * OnClick to change what each state sets.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace evreRelClassBase
{
    /// <summary>
    /// 边框按钮
    /// </summary>
    public class BorderButton : Border
    {

        

        /// <summary>
        /// Plain CLR event rather than a routed event, so it does not bubble; it is raised only
        /// through OnClick.
        /// </summary>
        public event RoutedEventHandler Click;


        public BorderButton()
        {
           
            // Applies the first brush once the control has loaded; until then, or until the first
            // mouse or enabled change, Background keeps whatever was set on it directly.
            this.Loaded += new RoutedEventHandler(BorderButton_Loaded);
            // Without this handler, disabling the control while the mouse is away would leave the
            // old brush showing.
            this.IsEnabledChanged += new DependencyPropertyChangedEventHandler(BorderButton_IsEnabledChanged);
        }
        private void BorderButton_Loaded(object sender, RoutedEventArgs e)
        {
            OnStatusChanged();
        }
        private void BorderButton_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            OnEnableChanged(new EventArgs());
        }

        protected virtual void OnStatusChanged()
        {
            // Disabled wins over hover, and hover wins over default, so a disabled control under
            // the mouse shows BackgroundInvalid; an unset brush property yields null and clears
            // Background.
            if (!this.IsEnabled)
            {
                //恢复无效状态的属性值
                Background = BackgroundInvalid;
            }
            else if (this.IsMouseOver)
            {
                //恢复悬停状态的属性值
                Background = BackgroundOver;
            }
            else
            {
                //恢复默认状态的属性值
                Background = BackgroundDefault;
            }
        }

        /// <summary>
        /// Called on every change of IsEnabled, so the background follows it at once.
        /// </summary>
        protected virtual void OnEnableChanged(EventArgs e)
        {
            OnStatusChanged();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (!this.IsEnabled) return;


            // Set directly rather than through OnStatusChanged, so the pressed brush stays until
            // the release or until the mouse leaves.
            Background = BackgroundPress;
            base.OnMouseLeftButtonDown(e);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // No press state is kept, so Click follows every left-button release the control
            // receives while enabled; the brush is reset first so handlers see the hover or
            // default look.
            if (!this.IsEnabled) return;


            //更改为默认、悬停状态
            OnStatusChanged();
            //激发事件
            OnClick();
            // Base handling runs only after every Click handler has returned.
            base.OnMouseLeftButtonUp(e);
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            if (!this.IsEnabled) return;


            OnStatusChanged();
        }
        /// <summary>
        /// 鼠标离开
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {

            // Leaving during a press replaces the pressed brush with the default one.
            if (!this.IsEnabled) return;


            OnStatusChanged();
        }

        protected virtual void OnClick()
        {
            // With no subscribers nothing happens; the args carry no RoutedEvent and the sender is
            // this control.
            if (Click != null)
            {
                Click(this, new RoutedEventArgs());
            }
        }


        #region BackgroundDefault 属性
        [Description("默认背景")]
        public Brush BackgroundDefault
        {
            get
            {
                return (Brush)GetValue(BackgroundDefaultProperty);
            }
            set
            {
                SetValue(BackgroundDefaultProperty, value);
            }
        }

        /// <summary>
        /// Registered without metadata, so the default value is null.
        /// </summary>
        public static readonly DependencyProperty BackgroundDefaultProperty =
            DependencyProperty.Register("BackgroundDefault", typeof(Brush), typeof(BorderButton));
        #endregion
        #region BackgroundInvalid 属性

        [Description("无效背景")]
        public Brush BackgroundInvalid
        {
            get
            {
                return (Brush)GetValue(BackgroundInvalidProperty);
            }
            set
            {
                SetValue(BackgroundInvalidProperty, value);
            }
        }

        /// <summary>
        /// Shown whenever IsEnabled is false, whatever the mouse is doing.
        /// </summary>
        public static readonly DependencyProperty BackgroundInvalidProperty =
            DependencyProperty.Register("BackgroundInvalid", typeof(Brush), typeof(BorderButton));
        #endregion
        #region BackgroundOver 属性

        [Description("悬停背景")]
        public Brush BackgroundOver
        {
            get
            {
                return (Brush)GetValue(BackgroundOverProperty);
            }
            set
            {
                SetValue(BackgroundOverProperty, value);
            }
        }

        /// <summary>
        /// Applied on enter and after a release while the mouse is still over the control.
        /// </summary>
        public static readonly DependencyProperty BackgroundOverProperty =
            DependencyProperty.Register("BackgroundOver", typeof(Brush), typeof(BorderButton));
        #endregion
        #region BackgroundPress 属性

        [Description("按下背景")]
        public Brush BackgroundPress
        {
            get
            {
                return (Brush)GetValue(BackgroundPressProperty);
            }
            set
            {
                SetValue(BackgroundPressProperty, value);
            }
        }

        /// <summary>
        /// Used only between a left-button press and the next release or leave.
        /// </summary>
        public static readonly DependencyProperty BackgroundPressProperty =
            DependencyProperty.Register("BackgroundPress", typeof(Brush), typeof(BorderButton));
        #endregion
    }
}
