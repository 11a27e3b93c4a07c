// Stand-in for RisCaptureLib, the screen region picker that HomeToolSetUppanel calls; it is not
// served here. Plain stand-in with only the called members: there is no picker, so every capture
// that is started is reported as cancelled.
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace RisCaptureLib
{
    public class ScreenCaputredEventArgs : EventArgs
    {
        public ScreenCaputredEventArgs(BitmapSource bmp, Rect clipRegion)
        {
            Bmp = bmp;
            ClipRegion = clipRegion;
        }

        public BitmapSource Bmp { get; private set; }
        public Rect ClipRegion { get; private set; }
    }

    public class ScreenCaputre
    {
        public event EventHandler<ScreenCaputredEventArgs> ScreenCaputred;
        public event EventHandler ScreenCaputreCancelled;

        public void StartCaputre(int timeOutSeconds, Size? defaultSize)
        {
            if (ScreenCaputreCancelled != null)
                ScreenCaputreCancelled(this, EventArgs.Empty);
        }
    }
}
