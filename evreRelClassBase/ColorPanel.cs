/*
 * A Border that shows a 24×24 gray-framed swatch whose Background follows the Color dependency
 * property. The property defaults to Transparent and binds two-way unless told otherwise, and
 * OnColorChanged swaps in a new SolidColorBrush on each change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace evreRelClassBase
{
    /// <summary>
    /// 颜色块：以 Color 填充的可点击色板
    /// </summary>
    public class ColorPanel : Border
    {
        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register("Color", typeof(Color), typeof(ColorPanel),
                new FrameworkPropertyMetadata(Colors.Transparent, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnColorChanged));

        /// <summary>
        /// 颜色
        /// </summary>
        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        public ColorPanel()
        {
            Width = 24;
            Height = 24;
            Margin = new Thickness(2);
            BorderThickness = new Thickness(1);
            BorderBrush = Brushes.Gray;
            // The change callback does not run for the default value, so the first Transparent
            // brush has to be set here.
            Background = new SolidColorBrush(Color);
        }

        /// <summary>
        /// Any Background assigned directly is replaced on the next Color change.
        /// </summary>
        private static void OnColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ColorPanel)d).Background = new SolidColorBrush((Color)e.NewValue);
        }
    }
}
