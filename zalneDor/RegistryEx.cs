/*
 * Collects serial port names from the registry under HKEY_LOCAL_MACHINE and strComPath. For each
 * child key, every grandchild named REG_COMKEY has its REG_PORTNAME value read, and new names are
 * joined with SPLIT_STRING. USBController.Initialize splits the result back into a list.
 */
using System;
using System.Linq;
using Microsoft.Win32;

namespace zalneDor
{
    /// <summary>
    /// 注册表操作中的扩展类
    /// </summary>
    public static class RegistryEx
    {
        /// <summary>
        /// 扩展方法：获取2303端口
        /// </summary>
        /// <param name="strComPath"></param>
        /// <returns></returns>
        public static string GetRegPort2303(string strComPath)
        {
            // OpenSubKey returns null for a missing key, so a wrong path ends in a
            // NullReferenceException, which Initialize catches and logs.
            string[] strSubKey = Registry.LocalMachine.OpenSubKey(strComPath).GetSubKeyNames();

            string strPort = string.Empty;

            foreach (string strTemp in strSubKey)
            {
                string[] strSubSubKeyName = Registry.LocalMachine.OpenSubKey(strComPath + SerialConstant.SPLIT_PATH + strTemp).GetSubKeyNames();
                foreach (string strTemp2 in strSubSubKeyName)
                {
                    if (strTemp2 == SerialConstant.REG_COMKEY)
                    {
                        RegistryKey Rk = Registry.LocalMachine.OpenSubKey(strComPath + SerialConstant.SPLIT_PATH + strTemp + SerialConstant.SPLIT_PATH + strTemp2);
                        string strTempPort = Rk.GetValue(SerialConstant.REG_PORTNAME, string.Empty).ToString();
                        // Contains tests the joined text, so a name already present anywhere in
                        // it, even inside a longer name, is not added again.
                        if (!strPort.Contains(strTempPort))
                        {
                            strPort = strPort + SerialConstant.SPLIT_STRING + strTempPort;
                        }
                    }
                }
            }
            // Drops the leading separator. When no port is found, the string is empty and
            // Substring(1) throws ArgumentOutOfRangeException, which Initialize also catches.
            return strPort.Substring(1);
        }
    }
}
