/*
 * Holds one hotkey binding: its name, whether it is enabled, its Ctrl, Shift and Alt choices, and
 * the main key from EKey.
 */
using System;

namespace GlobalHotKey
{
    public class HotKeyModel
    {
        public string Name { get; set; }

        public bool IsUsable { get; set; }

        public bool IsSelectCtrl { get; set; }

        public bool IsSelectShift { get; set; }

        public bool IsSelectAlt { get; set; }

        public EKey SelectKey { get; set; }

        /// <summary>
        /// Rebuilds the array of every EKey value on each read, so a key picker can list all the
        /// keys.
        /// </summary>
        public static Array Keys
        {
            get { return Enum.GetValues(typeof(EKey)); }
        }
    }
}
