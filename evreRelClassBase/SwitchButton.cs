/*
 * A Border with a hand cursor and a centered "×" glyph. The Transparent background, unlike a null
 * one, makes WPF hit-test the whole area, so clicks anywhere inside reach the user's mouse
 * handlers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace evreRelClassBase
{
    /// <summary>
    /// 关闭按钮：不是 ButtonBase，鼠标左键按下事件直接交给使用者
    /// </summary>
    public class SwitchButton : Border
    {
        public SwitchButton()
        {
            Background = Brushes.Transparent;
            Cursor = Cursors.Hand;
            Child = new TextBlock()
            {
                Text = "×",
                FontSize = 16,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
        }
    }
}
