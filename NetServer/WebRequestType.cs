namespace NetServer
{
    /// <summary>
    /// 请求类型
    /// </summary>
    public enum WebRequestType
    {
        /// <summary>
        /// 测试访问
        /// </summary>
        Test,

        /// <summary>
        /// 测试模块1
        /// </summary>
        Type1,

        /// <summary>
        /// 登录
        /// </summary>
        Login,

        /// <summary>
        ///   获取标签
        /// </summary>
        GetTagVOs,

        /// <summary>
        ///    上传文件
        /// </summary>
        UploadFile
    }
}
