using System.Windows;

namespace evreRelClassBase
{
        /// <summary>
        /// 通用属性类
        /// </summary>
    public class LanlaLinCommon
    {


        /// <summary>
        /// 公共抓的大小
        /// </summary>
        public static Rect CommonCapSize = new Rect(0, 0, 0, 0);

    }
}
