/*
 * Declares Win32 functions from user32 and kernel32 for messaging, window thread lookup,
 * working-set size, cursor position and shape, synthetic mouse input, hot keys, the desktop handle
 * and layered-window transparency. It also holds the constants the transparency calls need. The
 * declarations keep no state; callers pass the handles and must pair calls as Win32 requires.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;

namespace evreRelClassBase
{
    public static class WinAPI
    {
		//发消息
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(System.IntPtr hWnd, int wMsg, bool wParam, int lParam);

        /// <summary>
        /// Returns the thread ID; the process ID comes back through the out parameter.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "GetWindowThreadProcessId")]
		//获得线程ID
        public static extern int GetWindowThreadProcessId(IntPtr hWnd, out int ProcessId);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
		//设置进程内存相关标量
        public static extern int SetProcessWorkingSetSize(int hProcess, int dwMinimumWorkingSetSize, int dwMaximumWorkingSetSize);

		//设置鼠标的位置
        [DllImport("user32.dll")]
        public static extern int SetCursorPos(int x, int y);

		//读取鼠标的位置
        [DllImport("user32.dll")]
        public static extern bool GetCursorPos(out System.Drawing.Point pt);

		//调用鼠标事件
        [DllImport("user32.dll")]
        public static extern void mouse_event(uint flags, int dx, int dy, uint data, UIntPtr extraInfo);

		//读光标文件
        [DllImport("user32.dll")]
        public static extern IntPtr LoadCursorFromFile(string fileName);

        /// <summary>
        /// A hot key registered here must later be released with UnregisterHotKey using the same
        /// window handle and id.
        /// </summary>
        [DllImport("user32")]
		//注册热键
        public static extern bool RegisterHotKey(
            IntPtr hWnd,                // handle to window
            int id,                     // hot key identifier
            uint control,                   // key-modifier options
            Keys vk                     // virtual-key code
            );

        [DllImport("user32")]
		//销毁热键
        public static extern bool UnregisterHotKey(
            IntPtr hWnd,                // handle to window
            int id                      // hot key identifier
            );

        #region 桌面dc
        [DllImport("user32.dll")]
        //读取桌面句柄
        public static extern IntPtr GetDesktopWindow();
        #endregion


        //设置窗口透明度
        [DllImport("user32.dll")]
        public static extern Boolean SetLayeredWindowAttributes(IntPtr hwnd, UInt32 crKey, Byte bAlpha, UInt32 dwFlags);

		//读取窗口属性设置窗口属性 
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        public static extern uint SetWindowLong(IntPtr hwnd, int nIndex, uint dwNewLong);
        /// <summary>
        /// The usual sequence is: read with GWL_EXSTYLE, OR in WS_EX_LAYERED, and write back with
        /// SetWindowLong. Only after that does SetLayeredWindowAttributes take effect.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        public static extern uint GetWindowLong(IntPtr hwnd, int nIndex);


       //窗口属性
        public enum ExWindowStyle : uint
        {
            WS_EX_LAYERED = 0x00080000
        }

        public enum WindowStyle : int
        {
            GWL_EXSTYLE = -20
        }

        /// <summary>
        /// Flags for SetLayeredWindowAttributes: LWA_COLORKEY makes pixels of colour crKey
        /// transparent and LWA_ALPHA applies bAlpha to the whole window; the two can be combined.
        /// </summary>
        public static UInt32 LWA_COLORKEY = 0x1;
        public static UInt32 LWA_ALPHA = 2;
    }
}
