/*
 * Two enums for hot-key settings: EHotKeySetting numbers the functions a key can be bound to, and
 * EKey lists the keys offered for binding, each valued with its Windows virtual-key code.
 */
namespace GlobalHotKey
{
    /// <summary>
    /// 快捷键对应的功能
    /// </summary>
    public enum EHotKeySetting
    {
        /// <summary>
        /// Values run from 0 to 21 with no gaps, so every setting also maps to a distinct small
        /// integer; renumbering one changes what that integer means.
        /// </summary>
        全屏 = 0,
        截图 = 1,
        播放 = 2,
        前进 = 3,
        后退 = 4,
        保存 = 5,
        打开 = 6,
        新建 = 7,
        删除 = 8,
        开始 = 9,
        暂停 = 10,
        结束 = 11,
        换色 = 12,
        上一页 = 13,
        下一页 = 14,
        鼠标 = 15,
        笔 = 16,
        橡皮 = 17,
        笔粗细 = 18,
        黑板ppt切换 = 19,
        小黑板 = 20,
        背板 = 21,
    }

    /// <summary>
    /// 可设置的按键
    /// </summary>
    public enum EKey
    {
        /// <summary>
        /// Values are Windows virtual-key codes: Space 32, the arrows 37 to 40 in left, up, right,
        /// down order, letters 65 to 90 (equal to their uppercase ASCII codes) and F1 to F12 at 112
        /// to 123.
        /// </summary>
        Space = 32,
        Left = 37,
        Up = 38,
        Right = 39,
        Down = 40,
        A = 65,
        B = 66,
        C = 67,
        D = 68,
        E = 69,
        F = 70,
        G = 71,
        H = 72,
        I = 73,
        J = 74,
        K = 75,
        L = 76,
        M = 77,
        N = 78,
        O = 79,
        P = 80,
        Q = 81,
        R = 82,
        S = 83,
        T = 84,
        U = 85,
        V = 86,
        W = 87,
        X = 88,
        Y = 89,
        Z = 90,
        F1 = 112,
        F2 = 113,
        F3 = 114,
        F4 = 115,
        F5 = 116,
        F6 = 117,
        F7 = 118,
        F8 = 119,
        F9 = 120,
        F10 = 121,
        F11 = 122,
        F12 = 123,
    }
}
