/*
 * Converts System.Drawing colors into WPF Color and SolidColorBrush values, copying only red,
 * green and blue, so every result is fully opaque whatever the input alpha.
 */
using System.Windows.Media;

namespace evreRelClassBase.BaseControl
{
   public static class ColorConverterHelp
    {
        public static System.Windows.Media.Color ConvertToMediaColor(System.Drawing.Color color)
        {
            return System.Windows.Media.Color.FromRgb(color.R, color.G, color.B);
        }

        public static System.Windows.Media.Brush ConvertToBrushBackGround(System.Drawing.Color color)
        {
            return new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));
        }
    }
}
