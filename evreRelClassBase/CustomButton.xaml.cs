/*
 * Implements a WPF user control that acts as a button by swapping brushes when the mouse moves or
 * the enabled state changes. Four background and four foreground dependency properties hold the
 * brushes for the default, hover, pressed and disabled states. OnStatusChanged copies the matching
 * pair into ButtonBackground and ButtonForeground, while the left-button-down handler applies the
 * press pair directly. IsPressed is set on a press and cleared on release or leave, and Click
 * fires on release only while it is still set. Enable changes go through IsEnabledChanged, which
 * swaps the cursor, reapplies the state brushes and raises EnableChanged.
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
    /// 自定义按钮控件
    /// 容器固定为Grid控件
    /// </summary>
    [DefaultEvent("Click")]
    [DefaultProperty("BackgroundDefault")]
    public partial class CustomButton : UserControl
    {
        public CustomButton()
        {
            InitializeComponent();
            // Subscribing here routes every change of the base IsEnabled value, including one
            // inherited from a disabled parent, into the cursor and brush logic.
            base.IsEnabledChanged += new DependencyPropertyChangedEventHandler(CustomButton_IsEnabledChanged);
        }
        /// <summary>
        /// Gives the button its first brushes, because ButtonBackground and ButtonForeground hold
        /// no brush until a state method assigns them.
        /// </summary>
        private void CustomButton_Loaded(object sender, RoutedEventArgs e)
        {
            OnStatusChanged();
        }
        /// <summary>
        /// e.NewValue holds the new enabled state of the base property.
        /// </summary>
        private void CustomButton_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Disabled buttons always show the arrow cursor.
            base.Cursor = (bool)e.NewValue ? _Cursor : Cursors.Arrow;
            // The cursor is settled before the brushes are reapplied and EnableChanged is raised,
            // so handlers see the final cursor.
            this.OnEnableChanged(new EventArgs());
        }


        /// <summary>
        /// 状态发生变化
        /// </summary>
        protected virtual void OnStatusChanged()
        {
            // Chooses brushes by priority: disabled beats hover, and hover beats default. For
            // example, a disabled button under the mouse gets BackgroundInvalid and
            // ForegroundInvalid. The press pair is never chosen here. Only the left-button-down
            // handler applies it, so any call to this method during a press replaces the press
            // look.
            if (!IsEnabled)
            {
                //恢复无效状态的属性值
                ButtonBackground = BackgroundInvalid;
                ButtonForeground = ForegroundInvalid;
            }
            else if (this.IsMouseOver)
            {
                //恢复悬停状态的属性值
                ButtonBackground = BackgroundOver;
                ButtonForeground = ForegroundOver;
            }
            else
            {

                //恢复默认状态的属性值
                ButtonBackground = BackgroundDefault;
                ButtonForeground = ForegroundDefault;
            }

        }
        /// <summary>
        /// 控件状态为Enable变化
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnEnableChanged(EventArgs e)
        {
            // Brushes are updated before EnableChanged handlers run, so a handler reading
            // ButtonBackground sees the new state's brush.
            this.OnStatusChanged();
            // With no subscribers the event field is null and nothing is raised. The EventArgs
            // passed carries no data, so handlers must read IsEnabled to learn the new state.
            if (this.EnableChanged != null)
            {
                //激发事件
                this.EnableChanged(this, e);
            }
        }

        /// <summary>
        /// 鼠标按键
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Disabled buttons never enter the pressed state, so IsPressed and the press brushes
            // stay untouched.
            if (!IsEnabled)
                return;

            // Marks a press that began on this button; the release handler fires Click only while
            // this flag is still set.
            this.IsPressed = true;
            ButtonBackground = BackgroundPress;
            ButtonForeground = ForegroundPress;
            // The base handler runs only after the press flag and brushes are in place.
            base.OnMouseLeftButtonDown(e);
        }
        /// <summary>
        /// 鼠标抬起
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // Order matters: status is restored first, then Click fires only for a press made on
            // the button, and only then is IsPressed cleared.
            if (!IsEnabled)
                return;

            //更改为默认、悬停状态
            this.OnStatusChanged();
            //激发事件
            if (this.IsPressed)
                this.OnClick();
            // Cleared on every enabled release, so a release without a matching press on this
            // button, such as a press that started elsewhere, never raises Click.
            this.IsPressed = false;
            base.OnMouseLeftButtonUp(e);
        }
        /// <summary>
        /// 鼠标在上方
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            // Entering makes IsMouseOver true, so the status update below selects the hover
            // brushes; while disabled the invalid pair stays.
            if (!IsEnabled)
                return;

            //添加样式变化
            this.OnStatusChanged();
        }
        /// <summary>
        /// 鼠标移开
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            if (!IsEnabled)
                return;

            //取消样式变化，离开即取消按下
            this.IsPressed = false;
            // Because leaving cleared IsPressed, dragging out, coming back in and then releasing
            // gives no Click. With the mouse gone, this update picks the default brushes.
            this.OnStatusChanged();
        }

        /// <summary>
        /// 按钮单击
        /// </summary>
        protected virtual void OnClick()
        {
            // Click is a plain event field, not a registered routed event, so only handlers
            // attached directly to this control receive it, with this control as sender.
            if (this.Click != null)
            {
                //激发事件
                this.Click(this, new RoutedEventArgs());
            }
        }

        #region 响应事件

        /// <summary>
        /// 点击按钮事件
        /// </summary>
        public event RoutedEventHandler Click;

        /// <summary>
        /// 按钮是否能用事件
        /// </summary>
        public event EventHandler EnableChanged;
        #endregion

        #region ButtonBackground 属性

        /// <summary>
        /// Hidden from the designer because the state logic overwrites it; set the state brushes
        /// instead.
        /// </summary>
        [Description("按钮背景"), Browsable(false)]
        public Brush ButtonBackground
        {
            get
            {
                return (Brush)GetValue(ButtonBackgroundProperty);
            }
            set
            {
                SetValue(ButtonBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Registered without metadata, so the value is null until a state method assigns it.
        /// </summary>
        public static readonly DependencyProperty ButtonBackgroundProperty =
            DependencyProperty.Register("ButtonBackground", typeof(Brush), typeof(CustomButton));
        #endregion
        #region ButtonForeground 属性

        /// <summary>
        /// Typed SolidColorBrush, so foreground brushes must be solid colours rather than gradients
        /// or images.
        /// </summary>
        [Description("按钮字体颜色"), Browsable(false)]
        public SolidColorBrush ButtonForeground
        {
            get
            {
                return (SolidColorBrush)GetValue(ButtonForegroundProperty);
            }
            set
            {
                SetValue(ButtonForegroundProperty, value);
            }
        }

        /// <summary>
        /// The registered type matches all four foreground state properties, so the assignments in
        /// the state methods always fit; SetValue with another brush type throws.
        /// </summary>
        public static readonly DependencyProperty ButtonForegroundProperty =
            DependencyProperty.Register("ButtonForeground", typeof(SolidColorBrush), typeof(CustomButton));
        #endregion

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
        /// No default value is given, so an unset state background is null, and entering that state
        /// assigns null to ButtonBackground. For example, with only BackgroundDefault set, hovering
        /// clears the background.
        /// </summary>
        public static readonly DependencyProperty BackgroundDefaultProperty =
            DependencyProperty.Register("BackgroundDefault", typeof(Brush), typeof(CustomButton));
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
        /// Applied whenever the control is disabled, whether or not the mouse is over it.
        /// </summary>
        public static readonly DependencyProperty BackgroundInvalidProperty =
            DependencyProperty.Register("BackgroundInvalid", typeof(Brush), typeof(CustomButton));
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
        /// Applied on enter, and on release while the mouse is still over the button.
        /// </summary>
        public static readonly DependencyProperty BackgroundOverProperty =
            DependencyProperty.Register("BackgroundOver", typeof(Brush), typeof(CustomButton));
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
        /// Applied only by the left-button-down handler, and replaced on release or leave.
        /// </summary>
        public static readonly DependencyProperty BackgroundPressProperty =
            DependencyProperty.Register("BackgroundPress", typeof(Brush), typeof(CustomButton));
        #endregion
        #region ForegroundDefault 属性

        [Description("默认字体颜色")]
        public SolidColorBrush ForegroundDefault
        {
            get
            {
                return (SolidColorBrush)GetValue(ForegroundDefaultProperty);
            }
            set
            {
                SetValue(ForegroundDefaultProperty, value);
            }
        }

        /// <summary>
        /// The foreground defaults below are shared frozen-style instances used by every button
        /// that does not set its own.
        /// </summary>
        public static readonly DependencyProperty ForegroundDefaultProperty =
            DependencyProperty.Register(
                "ForegroundDefault", typeof(SolidColorBrush), typeof(CustomButton),
                new PropertyMetadata(new SolidColorBrush(Color.FromRgb(70, 70, 70)))
            );

        #endregion
        #region ForegroundInvalid 属性

        [Description("无效字体颜色")]
        public SolidColorBrush ForegroundInvalid
        {
            get
            {
                return (SolidColorBrush)GetValue(ForegroundInvalidProperty);
            }
            set
            {
                SetValue(ForegroundInvalidProperty, value);
            }
        }

        /// <summary>
        /// Unlike the backgrounds, each foreground state has a default brush, so text keeps a
        /// colour even when no foreground is set.
        /// </summary>
        public static readonly DependencyProperty ForegroundInvalidProperty =
            DependencyProperty.Register(
                "ForegroundInvalid", typeof(SolidColorBrush), typeof(CustomButton),
                new PropertyMetadata(new SolidColorBrush(Color.FromRgb(160, 169, 177)))
            );

        #endregion
        #region ForegroundOver 属性

        [Description("悬停字体颜色")]
        public SolidColorBrush ForegroundOver
        {
            get
            {
                return (SolidColorBrush)GetValue(ForegroundOverProperty);
            }
            set
            {
                SetValue(ForegroundOverProperty, value);
            }
        }

        public static readonly DependencyProperty ForegroundOverProperty =
            DependencyProperty.Register(
            "ForegroundOver", typeof(SolidColorBrush), typeof(CustomButton),
                new PropertyMetadata(new SolidColorBrush(Color.FromRgb(236, 101, 82)))
            );

        #endregion
        #region ForegroundPress 属性

        [Description("按下字体颜色")]
        public SolidColorBrush ForegroundPress
        {
            get
            {
                return (SolidColorBrush)GetValue(ForegroundPressProperty);
            }
            set
            {
                SetValue(ForegroundPressProperty, value);
            }
        }

        /// <summary>
        /// Shown only between a press and the next release or leave.
        /// </summary>
        public static readonly DependencyProperty ForegroundPressProperty =
            DependencyProperty.Register(
            "ForegroundPress", typeof(SolidColorBrush), typeof(CustomButton),
                new PropertyMetadata(new SolidColorBrush(Color.FromRgb(231, 231, 231)))
            );

        #endregion
        #region Element 属性

        [Description("按钮展现内容")]
        public object Element
        {
            get
            {
                return GetValue(ElementProperty);
            }
            set
            {
                SetValue(ElementProperty, value);
            }
        }

        /// <summary>
        /// Typed object, so any value is accepted.
        /// </summary>
        public static readonly DependencyProperty ElementProperty =
            DependencyProperty.Register("Element", typeof(object), typeof(CustomButton));
        #endregion
        #region ElementMargin 属性

        [Description("展现内容偏移")]
        public Thickness ElementMargin
        {
            get
            {
                return (Thickness)GetValue(ElementMarginProperty);
            }
            set
            {
                SetValue(ElementMarginProperty, value);
            }
        }

        /// <summary>
        /// Defaults to a zero Thickness on all four sides.
        /// </summary>
        public static readonly DependencyProperty ElementMarginProperty =
            DependencyProperty.Register("ElementMargin", typeof(Thickness), typeof(CustomButton),
                new PropertyMetadata(default(Thickness)));
        #endregion
        #region IsPressed 属性

        [Description("按钮是否被按下")]
        public bool IsPressed
        {
            get
            {
                return (bool)GetValue(IsPressedProperty);
            }
            // Private setter: only the mouse handlers change this, keeping it in step with the
            // press brushes.
            private set
            {
                SetValue(IsPressedProperty, value);
            }
        }
        /// <summary>
        /// Defaults to false, so a new button starts unpressed.
        /// </summary>
        public static readonly DependencyProperty IsPressedProperty =
            DependencyProperty.Register("IsPressed", typeof(bool), typeof(CustomButton), new PropertyMetadata(false));

        #endregion

        #region 控件支持属性
        /// <summary>
        /// Remembers the cursor chosen while enabled, so it can be restored when the button is
        /// enabled again.
        /// </summary>
        private Cursor _Cursor = Cursors.Arrow;
        #region Cursor 属性

        /// <summary>
        /// Hides the base Cursor with new, so code that sets the cursor through a base-class
        /// reference, a style or a binding on the inherited cursor property skips _Cursor, and that
        /// value is not restored after re-enabling.
        /// </summary>
        [Description("指针移过该控件时显示的光标")]
        [DefaultValue(typeof(Cursors), "Arrow")]
        public new Cursor Cursor
        {
            get
            {
                // Returns the remembered cursor, not the one shown. While disabled, base.Cursor is
                // Arrow or the last value set while disabled, so the two can differ.
                return _Cursor;
            }
            set
            {
                // While disabled the requested cursor is shown now but not remembered; re-enabling
                // restores the last cursor set while enabled.
                if (this.IsEnabled)
                {
                    // Example: set Hand while enabled, then disable, and Arrow is shown. Set Wait,
                    // and Wait is shown while Hand is kept. Enable again, and Hand is shown.
                    _Cursor = value;
                }

                base.Cursor = value;
            }
        }

        #endregion
        #region
        /// <summary>
        /// Only forwards to the base property, so code holding a UserControl reference gets the
        /// same value and triggers the same handler.
        /// </summary>
        [Description("是否为冻结状态")]
        public new bool IsEnabled
        {
            get
            {
                return base.IsEnabled;
            }
            set
            {
                // The cursor and EnableChanged follow through IsEnabledChanged, however the state is set.
                base.IsEnabled = value;
            }
        }
        #endregion
        #endregion
    }
}
