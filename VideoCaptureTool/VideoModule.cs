/*
 * Wraps a native screen-recording library and the Win32 cursor query behind one class whose
 * instance holds the recorder handle, output name, device counts and resolution arrays.
 * Screen_Create builds a recorder from FileName and stores the returned handle in
 * screenSaverHandle. The Start, Stop, Pause and webcam wrappers take a handle as an argument and
 * forward it to the native side, along with any settings. Device queries fill aDeviceCount and
 * vDeviceCount, and SGetDeviceResolutions sizes two private arrays before the native side fills
 * them. Dispose deletes whatever handle screenSaverHandle holds.
 */
namespace VideoCaptureTool {
    using System;
    using System.Runtime.InteropServices;
    using System.Drawing;

    /// <summary>
    /// 内容摘要 : 操作桌面截屏视频库
    /// </summary>
    public class VideoModule
    {
        /// <summary>
        /// 运行视频截屏得到句柄
        /// </summary>
        public IntPtr screenSaverHandle;

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 录制模式
        /// </summary>
        public enum RecordModule
        {
            //标清
            BD = 0,

            //高清
            HD = 1
        }

        /// <summary>
        /// 视频类型
        /// </summary>
        public enum VideoType
        {
            /// <summary>
            /// The implicit values are FLV = 0, MP4 = 1 and AVI = 2, but RtmpScreen_Create takes
            /// its flags in the order MP4, FLV, AVI, so Screen_Create maps each member by name
            /// rather than by value.
            /// </summary>
            FLV,
            MP4,
            AVI
        }

        /// <summary>
        /// 音频参数
        /// </summary>
        public struct AudioParam
        {
            //音频设备的编号
            public int _audioIndex;

            //音频采样率
            public int _samRate;

            //音频通道数
            public int _channel;
        }

        /// <summary>
        /// 视频参数
        /// </summary>
        public struct VideoParam
        {
            //x坐标
            public int _cropX;

            //y坐标
            public int _cropY;

            //截取显示器的宽度
            public int _cropWidth;

            //截取显示器的高度
            public int _cropHeight;

            //fps-帧率(25)
            public int _fps;

            //码率
            public int _bitrate;

        }

        /// <summary>
        /// 摄像头参数
        /// </summary>
        public struct CamParam
        {
            //视频设备的编号
            public int _videoIndex;

            //x坐标
            public int _camX;

            //y坐标
            public int _camY;

            //摄像头的宽度
            public int _camWidth;

            //摄像头的高度
            public int _camHeight;
        }

        /// <summary>
        /// A default struct leaves every field 0. Screen_Start reads only the structs passed as its
        /// arguments, so these fields matter only when a caller fills them and passes them in.
        /// </summary>
        public VideoParam videoParam = new VideoParam();

        public AudioParam audioParam = new AudioParam();

        public CamParam camParam = new CamParam();

        //音频输入设备的数量
        public int aDeviceCount;

        //视频输入设备的数量
        public int vDeviceCount;

        //定义指定分辨率的图像宽度数组
        private int[] deviceWidths;

        //定义指定分辨率的图像高度数组
        private int[] deviceHeights;

        //声明结构Point，定义鼠标的位置坐标
        private Point mousePosition;


        #region 外部库
        [DllImport("screen_saver.dll")]
        public static extern void RtmpScreen_Enviroment_Init();

        [DllImport("screen_saver.dll")]
        public static extern void RtmpScreen_Enviroment_Clean();

        /// <summary>
        /// Both counts are written back through the ref parameters. The managed wrapper passes the
        /// instance fields directly, so a call overwrites any earlier counts.
        /// </summary>
        [DllImport("screen_saver.dll")]
        public static extern void GetDeviceCount(ref int aDeviceCount, ref int vDeviceCount);

        //音频输入设备的名称
        [DllImport("screen_saver.dll")]
        public static extern string GetAudioDeviceName(int aDeviceIndex);

        //视频输入设备的名称
        [DllImport("screen_saver.dll")]
        public static extern string GetVideoDeviceName(int aDeviceIndex);

        //视频输入设备的分辨率数量
        [DllImport("screen_saver.dll")]
        public static extern int GetDeviceResolutionCount(int vDeviceIndex);

        //视频输入设备的分辨率宽度数组和高度数组
        [DllImport("screen_saver.dll")]
        public static extern void GetDeviceResolutions(int vDeviceIndex, [Out] int[] deviceWidths, [Out] int[] deviceHeights);

        //创建流媒体服务
        [DllImport("screen_saver.dll")]
        public static extern IntPtr RtmpScreen_Create(int isMp4, int isFlv, int isAvi, string baseFileName);

        //删除
        [DllImport("screen_saver.dll")]
        public static extern void RtmpScreen_Delete(IntPtr screenSaver);

        //启动
        [DllImport("screen_saver.dll")]
        public static extern void RtmpScreen_Start(IntPtr screenSaver, int audioIndex, int samRate, int channel,
            int cropX, int cropY, int cropWidth, int cropHeight, int fps, int bitrate,
            int videoIndex, int camX, int camY, int camWidth, int camHeight);

        //停止
        [DllImport("screen_saver.dll")]
        public static extern void RtmpScreen_Stop(IntPtr screenSaver);

        //暂停
        [DllImport("screen_saver.dll")]
        public static extern void RtmpScreen_Pause(IntPtr screenSaver);

        //设置预览
        [DllImport("screen_saver.dll")]
        public static extern void RtmpScreen_PreviewWindow(IntPtr screenSaver, Int64 owner, int width, int height);

        //是否捕获摄像头视频
        [DllImport("screen_saver.dll")]
        public static extern void RtmpScreen_SetCapWebcam(IntPtr screenSaver, int isCapWebcam);

        //设置摄像头位置
        [DllImport("screen_saver.dll")]
        public static extern void RtmpScreen_SetWebcamPosition(IntPtr screenSaver, int x, int y);

        //设置目标画面透明度
        [DllImport("screen_saver.dll")]
        public static extern void RtmpScreen_SetWebcamTransparent(IntPtr screenSaver, int transPercent);

        //获取鼠标的位置坐标
        [DllImport("user32.dll")]
        public static extern bool GetCursorPos(ref Point pt);
        #endregion

        #region 外部库调用主方法
        //创建流媒体服务环境
        public void Enviroment_Init()
        {
            RtmpScreen_Enviroment_Init();
        }

        //关闭
        public void Enviroment_Clean()
        {
            RtmpScreen_Enviroment_Clean();
        }

        /// <summary>
        /// Refreshes aDeviceCount and vDeviceCount in place instead of returning them.
        /// </summary>
        public void SGetDeviceCount()
        {
            //调用音频、视频输入设备
            GetDeviceCount(ref aDeviceCount, ref vDeviceCount);
        }

        /// <summary>
        /// With no CharSet given, the returned native string is marshaled as ANSI by default.
        /// </summary>
        public string SGetAudioDeviceName(int aDeviceIndex)
        {
            try
            {
                //获取音频输入设备名称
                return GetAudioDeviceName(aDeviceIndex);
            }
            catch (Exception ex)
            {
                // Rethrows the caught exception object unchanged; the catch adds no handling of
                // its own, and the same pattern recurs in the wrappers below.
                throw ex;
            }
        }

        public string SGetVideoDeviceName(int vDeviceIndex)
        {
            try
            {
                //获取视频输入设备名称
                return GetVideoDeviceName(vDeviceIndex);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int SGetDeviceResolutionCount(int vDeviceIndex)
        {
            try
            {
                //获取视频设备的分辨率数量
                return GetDeviceResolutionCount(vDeviceIndex);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Two native calls are needed: the count is fetched first, so the arrays can be allocated
        /// at exactly that length, then the native side fills them. Entry i of both arrays forms
        /// one resolution, for example deviceWidths[1] = 1280 with deviceHeights[1] = 720.
        /// </summary>
        public void SGetDeviceResolutions(int vDeviceIndex)
        {
            try
            {
                //获取视频设备指定分辨率的高度数组和宽度数组，每个分辨率一项
                int resolutionCount = SGetDeviceResolutionCount(vDeviceIndex);
                // A count of 0 yields zero-length arrays. A negative count makes the array
                // allocation throw OverflowException, which the catch rethrows.
                deviceWidths = new int[resolutionCount];
                deviceHeights = new int[resolutionCount];
                // The arrays are blittable int[] marked [Out], so the native code writes straight
                // into them. It must not write more than resolutionCount entries.
                GetDeviceResolutions(vDeviceIndex, deviceWidths, deviceHeights);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //创建
        public void Screen_Create(VideoType type)
        {
            try
            {
                // Exactly one of the three format flags is set to 1 for each type. A value outside
                // the three enum members matches no branch, so screenSaverHandle keeps its previous handle,
                // or IntPtr.Zero if nothing was ever created.
                if (type.Equals(VideoType.FLV))
                {
                    // FLV sets the second flag, since the native order is (isMp4, isFlv, isAvi).
                    // FileName is passed as the base name of the output.
                    screenSaverHandle = RtmpScreen_Create(0, 1, 0, FileName); //建立了一个名称为文件名称的FLV文件
                }

                // These are separate ifs rather than else-if, but an enum value equals at most one
                // member, so at most one RtmpScreen_Create call runs.
                if (type.Equals(VideoType.MP4))
                {
                    // Example: VideoType.MP4 has the value 1 and produces the flags (1, 0, 0).
                    screenSaverHandle = RtmpScreen_Create(1, 0, 0, FileName); //建立了一个名称为文件名称的MP4文件
                }

                if (type.Equals(VideoType.AVI))
                {
                    screenSaverHandle = RtmpScreen_Create(0, 0, 1, FileName); //建立了一个名称为文件名称的AVI文件
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //删除
        public void Screen_Delete(IntPtr screenSaver)
        {
            try
            {
                // After this call, screenSaverHandle still holds the same value; this wrapper does
                // not clear it.
                RtmpScreen_Delete(screenSaver);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //启动
        public void Screen_Start(IntPtr screenSaver, AudioParam audioParam, VideoParam videoParam, CamParam camParam)
        {
            try
            {
                // Fifteen parameters in a row are all int, so the compiler cannot catch swapped
                // arguments. The order here must match the native signature exactly: audio, then
                // crop rectangle, fps and bitrate, then camera device and rectangle.
                RtmpScreen_Start(screenSaver, audioParam._audioIndex, audioParam._samRate, audioParam._channel, 
                    videoParam._cropX, videoParam._cropY, videoParam._cropWidth, videoParam._cropHeight, 
                    videoParam._fps, videoParam._bitrate, camParam._videoIndex, camParam._camX, camParam._camY, 
                    camParam._camWidth, camParam._camHeight);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //停止
        public void Screen_Stop(IntPtr screenSaver)
        {
            try
            {
                // The handle is passed through as given; it is not checked against
                // screenSaverHandle.
                RtmpScreen_Stop(screenSaver);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //暂停
        public void Screen_Pause(IntPtr screenSaver)
        {
            try
            {
                // Pausing goes through the same handle. No resume call is made here, so any state
                // change is up to the native side.
                RtmpScreen_Pause(screenSaver);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //预览
        public void Screen_PreviewWindow(IntPtr screenSaver, Int64 owner, int width, int height)
        {
        }

        //设置是否捕获摄像头视频
        public void Screen_SetCapWebcam(IntPtr screenSaver, int isCapWebcam)
        {
            try
            {
                // The flag travels as an int rather than a bool, and it is forwarded without
                // checking whether it is 0 or 1.
                RtmpScreen_SetCapWebcam(screenSaver, isCapWebcam);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //设置摄像头位置
        public void Screen_SetWebcamPosition(IntPtr screenSaver, int x, int y)
        {
            try
            {
                // The coordinates are forwarded unchanged; no bounds check is made against the
                // crop or camera sizes here.
                RtmpScreen_SetWebcamPosition(screenSaver, x, y);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //设置目标画面的透明度
        public void Screen_SetWebcamTransparent(IntPtr screenSaver, int transPercent)
        {
            try
            {
                // transPercent is forwarded without clamping, so any range limit is enforced only
                // by the native library.
                RtmpScreen_SetWebcamTransparent(screenSaver, transPercent);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        //获取鼠标的位置坐标
        public void GetMousePos()
        {
            // The cursor's screen coordinates are written into the private mousePosition field
            // through the ref parameter. System.Drawing.Point has the same two-int layout as the
            // Win32 POINT, and the bool result is not kept.
            GetCursorPos(ref mousePosition);
        }

        //回收资源
        public void Dispose()
        {
            // Deletes whatever handle screenSaverHandle currently holds. It is left unchanged
            // afterwards, so a second call passes the same handle again.
            Screen_Delete(screenSaverHandle);
        }
    }
}
