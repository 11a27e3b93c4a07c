// Stand-in for the AForge.NET camera libraries (AForge.Video, AForge.Video.DirectShow,
// AForge.Controls) that evreRelClassCamera and HomeToolSetUppanel call; they are not served here.
// A device stand-in with only the called members: no capture devices are found, so the device
// lists are empty and no frame ever arrives.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace AForge.Video
{
    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);

    public class NewFrameEventArgs : EventArgs
    {
        public NewFrameEventArgs(Bitmap frame)
        {
            Frame = frame;
        }

        public Bitmap Frame { get; private set; }
    }

    public interface IVideoSource
    {
        event NewFrameEventHandler NewFrame;
        bool IsRunning { get; }
        void Start();
        void SignalToStop();
        void WaitForStop();
    }
}

namespace AForge.Video.DirectShow
{
    /// <summary>
    /// Device categories to list.
    /// </summary>
    public static class FilterCategory
    {
        public static readonly Guid AudioInputDevice = new Guid("33D9A762-90C8-11D0-BD43-00A0C911CE86");
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11D0-BD3B-00A0C911CE86");
    }

    public class FilterInfo
    {
        public FilterInfo(string monikerString, string name)
        {
            MonikerString = monikerString;
            Name = name;
        }

        public string Name { get; private set; }
        public string MonikerString { get; private set; }
    }

    /// <summary>
    /// The devices of a category: none here.
    /// </summary>
    public class FilterInfoCollection : ReadOnlyCollection<FilterInfo>
    {
        public FilterInfoCollection(Guid category) : base(new List<FilterInfo>())
        {
        }
    }

    public class VideoCaptureDevice : IVideoSource
    {
        public VideoCaptureDevice(string deviceMoniker)
        {
            Source = deviceMoniker;
        }

        public event NewFrameEventHandler NewFrame;
        public string Source { get; private set; }
        public int DesiredFrameRate { get; set; }
        public Size DesiredFrameSize { get; set; }
        public bool IsRunning { get; private set; }

        public void Start()
        {
            IsRunning = true;
        }

        public void SignalToStop()
        {
            IsRunning = false;
        }

        public void WaitForStop()
        {
            IsRunning = false;
        }
    }
}

namespace AForge.Controls
{
    /// <summary>
    /// WinForms control that shows a video source.
    /// </summary>
    public class VideoSourcePlayer : Control
    {
        public AForge.Video.IVideoSource VideoSource { get; set; }

        public void Start()
        {
            if (VideoSource != null)
                VideoSource.Start();
        }

        public void SignalToStop()
        {
            if (VideoSource != null)
                VideoSource.SignalToStop();
        }

        public void WaitForStop()
        {
            if (VideoSource != null)
                VideoSource.WaitForStop();
        }
    }
}
