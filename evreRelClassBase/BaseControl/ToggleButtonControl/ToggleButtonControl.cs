/*
 * Gives a ToggleButton the same set of image-path, image-size and ButtonType dependency properties
 * as the image button base class, so a template can read them for a two-state button. The
 * properties are registered with this class as owner, so they are separate from the image button's
 * properties of the same name, and a style written for one type does not set the other's. Checked
 * state comes from ToggleButton itself; this class only stores values, and each one starts as null
 * or 0.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace evreRelClassBase.BaseControl.ToggleButtonControl
{
     /// <summary>
     /// 图片按钮
     /// </summary>
    public class ToggleButtonControl : ToggleButton
    {
        /// <summary>
        /// 获取 UIElement 可视化树的逻辑父级。
        /// </summary>
        protected override DependencyObject GetUIParentCore()
        {
            // Returns the ToggleButton result unchanged; the override adds no behavior.
            return base.GetUIParentCore();
        }

        /// <summary>
        /// 多语言Key
        /// </summary>
        public static readonly DependencyProperty ButtonTypeProperty = DependencyProperty.Register("ButtonType", typeof(Enum), typeof(ToggleButtonControl));

        /// <summary>
        /// 正常状态图片路径
        /// </summary>
        public static readonly DependencyProperty ButtonImagePathProperty = DependencyProperty.Register("ButtonImagePath", typeof(string), typeof(ToggleButtonControl));

        /// <summary>
        /// 按下按钮图片路径
        /// </summary>
        public static readonly DependencyProperty ButtonClickImagePathProperty = DependencyProperty.Register("ButtonClickImagePath", typeof(string), typeof(ToggleButtonControl));

        /// <summary>
        /// 按钮禁用状态图片路径
        /// </summary>
        public static readonly DependencyProperty ButtonEnableImagePathProperty = DependencyProperty.Register("ButtonEnableImagePath", typeof(string), typeof(ToggleButtonControl));

        /// <summary>
        /// 鼠标覆盖按钮图片路径
        /// </summary>
        public static readonly DependencyProperty ButtonIsOverImagePathProperty = DependencyProperty.Register("ButtonIsOverImagePath", typeof(string), typeof(ToggleButtonControl));

        /// <summary>
        /// 多语言Key
        /// </summary>
        public Enum ButtonType
        {
            // A value of any enum type may be stored; with no default metadata it reads null until
            // set.
            get { return (Enum)GetValue(ButtonTypeProperty); }
            // XAML, bindings and styles write the dependency property directly and skip this
            // setter, so code added here would not run for them.
            set { SetValue(ButtonTypeProperty, value); }
        }

        /// <summary>
        /// 正常状态图片路径
        /// </summary>
        public string ButtonImagePath
        {
            // Null until set; the path is kept as a plain string and nothing here checks that the
            // file exists.
            get { return (string)GetValue(ButtonImagePathProperty); }
            set { SetValue(ButtonImagePathProperty, value); }
        }

        /// <summary>
        /// 按下按钮图片路径
        /// </summary>
        public string ButtonClickImagePath
        {
            get { return (string)GetValue(ButtonClickImagePathProperty); }
            set { SetValue(ButtonClickImagePathProperty, value); }
        }

        /// <summary>
        /// 按钮禁用状态图片路径
        /// </summary>
        public string ButtonEnableImagePath
        {
            get { return (string)GetValue(ButtonEnableImagePathProperty); }
            set { SetValue(ButtonEnableImagePathProperty, value); }
        }

        /// <summary>
        /// 鼠标覆盖按钮图片路径
        /// </summary>
        public string ButtonIsOverImagePath
        {
            get { return (string)GetValue(ButtonIsOverImagePathProperty); }
            set { SetValue(ButtonIsOverImagePathProperty, value); }
        }

        /// <summary>
        /// 按钮图片宽度
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register("ImageWidth", typeof(int), typeof(ToggleButtonControl));

        /// <summary>
        /// 按钮图片高度
        /// </summary>
        public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register("ImageHeight", typeof(int), typeof(ToggleButtonControl));

        /// <summary>
        /// 按钮图片宽度
        /// </summary>
        public int ImageWidth
        {
            // Reads 0 until set; SetValue throws for a value that is not an int, so the unboxing
            // cast cannot fail.
            get { return (int)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        /// <summary>
        /// 按钮图片高度
        /// </summary>
        public int ImageHeight
        {
            // Follows the same rule as ImageWidth: 0 by default and unrelated to the button's own
            // Height.
            get { return (int)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }

    }
}
