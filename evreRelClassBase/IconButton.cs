/*
 * Extends CustomButton with a Text dependency property and sizes itself from its image once it has
 * loaded. The Loaded handler looks up the template's icon panel, sizes it to the image of
 * ButtonBackground, and then makes the button larger than the panel by fixed margins.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace evreRelClassBase
{
    /// <summary>
    /// 图标按钮
    /// </summary>
    public class IconButton : CustomButton
    {

        #region 属性

        /// <summary>
        ///按钮显示文本属性
        /// </summary>
        [Description("按钮文本")]
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }
        /// <summary>
        /// The owner type passed here is CustomButton; an unset Text reads as an empty string.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(CustomButton),
                new PropertyMetadata(string.Empty));
        #endregion

        public IconButton()
        {
            this.Loaded += new RoutedEventHandler(IconButton_Loaded);
        }



        /// <summary>
        /// 初始化呈现内容大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IconButton_Loaded(object sender, RoutedEventArgs e)
        {
            // Needs the applied template to contain a StackPanel named plIcon; the cast fails on
            // any other element type.
            StackPanel plIcn = (StackPanel)this.Template.FindName("plIcon", this);
            if (this.ButtonBackground!=null)
            {
                // ButtonBackground must be an ImageBrush here; for example, a 64 by 48 image gives
                // a 64 by 48 panel and a 94 by 83 button.
                plIcn.Height = ((ImageBrush)this.ButtonBackground).ImageSource.Height;
                plIcn.Width = ((ImageBrush)this.ButtonBackground).ImageSource.Width;

                this.Height = plIcn.Height + 35;
                this.Width = plIcn.Width +30;
            }
        }
    }
}
