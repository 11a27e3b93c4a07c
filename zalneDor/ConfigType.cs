namespace zalneDor
{
    /// <summary>
    /// None is zero, so an unset ConfigType field reads as None.
    /// </summary>
    public enum ConfigType
    {
        /// <summary>
        /// 未知类型
        /// </summary>
        None = 0,
        /// <summary>
        /// 回传目录
        /// </summary>
        Callback = 1,
        /// <summary>
        /// 应用内容
        /// </summary>
        Apply = 2
    }
}
