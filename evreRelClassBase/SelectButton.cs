/*
 * A CustomButton that stays selected after a click, keeping the selection in a private field and
 * showing it through ButtonBackground and ButtonForeground. OnClick sets IsSelected before calling
 * the base click. The IsSelected setter redraws the brushes and raises ButtonSelected. Nothing in
 * this class clears the selection of another button; a button is deselected only when IsSelected
 * is set to false.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace evreRelClassBase
{
    /// <summary>
    /// 可选中按钮
    /// </summary>
    [DefaultEvent("ButtonSelected")]
    [DefaultProperty("BackgroundDefault")]
    public class SelectButton : CustomButton
    {
        public SelectButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disabled comes first, then hover, which hides the selected look; for example, an enabled
        /// button that is selected and not hovered gets BackgroundSelect and ForegroundSelect.
        /// </summary>
        protected override void OnStatusChanged()
        {
            if (this.IsEnabled)
            {
                if (this.IsMouseOver)
                {
                    ButtonBackground = BackgroundOver;
                    ButtonForeground = ForegroundOver;
                }
                else
                {
                    ButtonBackground = _Selected ? BackgroundSelect : BackgroundDefault;
                    ButtonForeground = _Selected ? ForegroundSelect : ForegroundDefault;
                }
            }
            else
            {
                ButtonBackground = BackgroundInvalid;
                ButtonForeground = ForegroundInvalid;
            }
        }

        protected override void OnClick()
        {
            if (!this.IsEnabled)
                return;

            // The setter does not compare old and new values, so every click raises ButtonSelected
            // again, and its handlers run before the base click.
            IsSelected = true;
            base.OnClick();
        }

        #region 响应事件

        /// <summary>
        /// 点击按钮事件
        /// </summary>
        public event EventHandler ButtonSelected;

        #endregion

        #region BackgroundSelect 属性

        [Description("选中背景")]
        public Brush BackgroundSelect
        {
            get
            {
                return (Brush)GetValue(BackgroundSelectProperty);
            }
            set
            {
                SetValue(BackgroundSelectProperty, value);
            }
        }

        public static readonly DependencyProperty BackgroundSelectProperty =
            DependencyProperty.Register("BackgroundSelect", typeof(Brush), typeof(SelectButton));
        #endregion
        #region ForegroundSelect 属性

        [Description("选中字体颜色")]
        public SolidColorBrush ForegroundSelect
        {
            get
            {
                return (SolidColorBrush)GetValue(ForegroundSelectProperty);
            }
            set
            {
                SetValue(ForegroundSelectProperty, value);
            }
        }

        /// <summary>
        /// A single gray brush instance (RGB 70,70,70) is the default for every SelectButton that
        /// leaves ForegroundSelect unset.
        /// </summary>
        public static readonly DependencyProperty ForegroundSelectProperty =
            DependencyProperty.Register(
           "ForegroundSelect", typeof(SolidColorBrush), typeof(SelectButton),
                new PropertyMetadata(new SolidColorBrush(Color.FromRgb(70, 70, 70)))
            );

        #endregion
        #region IsSelected 属性
        /// <summary>
        /// A plain field rather than a dependency property, so it cannot be bound or styled.
        /// </summary>
        private bool _Selected = false;

        [Description("控件是否被选中")]
        public bool IsSelected
        {
            get
            {
                return _Selected;
            }
            set
            {
                // Writes are ignored while the button is disabled, so it keeps its earlier
                // selection through that time.
                if (!this.IsEnabled)
                    return;


                _Selected = value;
                this.OnStatusChanged();
                if (value&&ButtonSelected!=null)
                {
                    // Passes null as the event args, so handlers must not dereference them.
                    ButtonSelected(this,null);
                }
            }
        }

        #endregion
    }
}
