/*
 * Keeps one lazily created instance with the login state, credentials and the chosen labels, video
 * name and introduction for an upload. Callers read and write its public fields directly.
 */
namespace elvoVo
{
    /// <summary>
    /// 窗口间共享的登录用户与上传信息（单例）
    /// </summary>
    public class WindowController
    {
        private static WindowController instance = null;

        /// <summary>
        /// The first call creates the instance; every later call returns that same object.
        /// </summary>
        public static WindowController GetInstance()
        {
            if (instance == null)
            {
                instance = new WindowController();
            }
            return instance;
        }

        /// <summary>
        /// 是否已登录
        /// </summary>
        public bool isLogin = false;
        public string userName = string.Empty;
        public string userPassword = string.Empty;
        /// <summary>
        /// 选中的标签ID，以逗号分隔
        /// </summary>
        public string labelString = string.Empty;
        public string videoName = string.Empty;
        public string videoIntroduction = string.Empty;
    }
}
