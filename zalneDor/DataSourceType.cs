namespace zalneDor
{
    /// <summary>
    /// 数据来源枚举
    /// </summary>
    public enum DataSourceType
    {
        /// <summary>
        /// 接收器
        /// </summary>
        Receiver = 0,
        /// <summary>
        /// 笔
        /// </summary>
        Write = 1,
    }
}
