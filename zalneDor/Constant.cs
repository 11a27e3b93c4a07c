namespace zalneDor
{
    /// <summary>
    /// 常量
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// 笔设备下限
        /// </summary>
        public const int CHANNEL_MIN = 1;
        /// <summary>
        /// 笔设备上限
        /// </summary>
        public const int CHANNEL_MAX = 99;
        /// <summary>
        /// 接收器设备下限
        /// </summary>
        public const int RECEIVER_MIN = 1;
        /// <summary>
        /// 接收器设备上限
        /// </summary>
        public const int RECEIVER_MAX = 80;

        /// <summary>
        /// 纸张宽度
        /// </summary>
        public const int PAGE_MAXWIDTH =10500;
        /// <summary>
        /// 纸张高度
        /// </summary>
        public const int PAGE_MAXHEIGHT = 14850;
    }

   
}
