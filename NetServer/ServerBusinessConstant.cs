namespace NetServer
{
    /// <summary>
    /// Request keys become query or form field names. Response keys are looked up in the parsed
    /// server JSON.
    /// </summary>
    public class ServerBusinessConstant
    {
        #region request_parameter
        /// <summary>
        /// Used by both Login and UploadFile. Login sends its parameters only in the URL query.
        /// </summary>
        public const string NET_LOGINNAME = "loginName";

        public const string NET_PASSWORD = "password";

        /// <summary>
        ///   tagids
        /// </summary>
        public const string NET_TAGIDS = "tagIds";

        /// <summary>
        ///   视频名称
        /// </summary>
        public const string NET_IMICNAME = "evreRelName";

        /// <summary>
        ///   文件名
        /// </summary>
        public const string NET_FILENAME = "filename";
        
        /// <summary>
        ///   文件数据
        /// </summary>
        public const string NET_FILDATA = "filename";

        /// <summary>
        ///   描述
        /// </summary>
        public const string NET_DICSRIPT = "discript";

        #endregion

        #region response_constent

        /// <summary>
        /// 知识点
        /// </summary>
        public const string UPLOAD_KNOWLEDGE = "knowledge";

        /// <summary>
        /// 内容类型
        /// </summary>
        public const string  UPLOAD_LEVEL = "level";

        /// <summary>
        /// 登陆状态
        /// </summary>
        public const string LOGIN_SUCCESSSTATUS = "successStatus";

        /// <summary>
        /// 错误消息
        /// </summary>
        public const string LOGIN_ERRORMSG = "errorMsg";
        #endregion
    }
}
