namespace evreRelClassBase
{
    /// <summary>
    /// 全局状态
    /// </summary>
    public static class SystemConstant
    {
        /// <summary>
        /// 光标控制来源，识别卡模式下笔迹不上小黑板
        /// </summary>
        public static CursorControlSource CursorSourceMode = CursorControlSource.MouseControl;
    }
}
