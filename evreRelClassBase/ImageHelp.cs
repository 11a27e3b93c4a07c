/*
 * Converts a GDI+ bitmap into a WPF Image element by encoding it as PNG in memory and decoding
 * that into a BitmapImage. The input bitmap is disposed, so callers must not use it afterwards.
 */
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;

namespace evreRelClassBase
{
    /// <summary>
    /// 图片操作帮助类
    /// </summary>
   public static class ImageHelp
    {
        /// <summary>
        /// 转换为image格式
        /// </summary>
        public static System.Windows.Controls.Image Bitmap2Image(System.Drawing.Bitmap Bi)
        {

            MemoryStream ms = new MemoryStream();
            Bi.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            // The bytes go into a new stream that stays as StreamSource, so the encoding stream
            // can be disposed.
            bitmapImage.StreamSource = new MemoryStream(ms.ToArray());
            bitmapImage.EndInit();
            ms.Dispose();
            Bi.Dispose();
            System.Windows.Controls.Image img = new System.Windows.Controls.Image();
            img.Source = bitmapImage;
            return img;
        }

    }
}
