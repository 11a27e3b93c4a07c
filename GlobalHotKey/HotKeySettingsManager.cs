/*
 * Supplies the built-in hotkey table and passes a hotkey list to whatever code has subscribed to
 * do the actual system registration. LoadDefaultHotKey only builds HotKeyModel objects and never
 * registers them. A caller gets the list, may edit it, then hands it to RegisterGlobalHotKey,
 * which forwards it through RegisterGlobalHotKeyEvent. Registration therefore depends on a handler
 * having been attached to the shared Instance before that call.
 */
using System.Collections.ObjectModel;
using evreRelClassBase;


//热键设置管理类
namespace GlobalHotKey
{
    public class HotKeySettingsManager
    {
        //注册热键委托
        public delegate bool RegisterGlobalHotKeyHandler(ObservableCollection<HotKeyModel> hotKeyModelList);
        public event RegisterGlobalHotKeyHandler RegisterGlobalHotKeyEvent;//注册热键事件

        #region 单例模式
        /// <summary>
        /// The constructor is public, so instances other than Instance can exist, each with its own
        /// separate event subscriptions.
        /// </summary>
        public HotKeySettingsManager()
        {

        }
        private static HotKeySettingsManager m_Instance;
        /// <summary>
        /// The first read creates the object, and later reads return that same object along with
        /// any handlers attached to it.
        /// </summary>
        public static HotKeySettingsManager Instance 
        {
            get 
            {
                return m_Instance ?? ( m_Instance = new HotKeySettingsManager());
            } 
        }
        #endregion

        //读取本地默认热键


        public ObservableCollection<HotKeyModel> LoadDefaultHotKey()
        {
            // ObservableCollection lets a bound settings view see items being added or removed.
            ObservableCollection<HotKeyModel> hotKeyModelList = new ObservableCollection<HotKeyModel>();
            // The first nine entries use Ctrl+Alt with a letter or Space. Each Name is the
            // EHotKeySetting member's text, which is how an entry is told apart from the others.
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.全屏.ToString(), IsUsable = true, IsSelectCtrl = true, IsSelectAlt = true, IsSelectShift = false, SelectKey = EKey.Q });
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.截图.ToString(), IsUsable = true, IsSelectCtrl = true, IsSelectAlt = true, IsSelectShift = false, SelectKey = EKey.Z });
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.播放.ToString(), IsUsable = true, IsSelectCtrl = true, IsSelectAlt = true, IsSelectShift = false, SelectKey = EKey.Space });
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.前进.ToString(), IsUsable = true, IsSelectCtrl = true, IsSelectAlt = true, IsSelectShift = false, SelectKey = EKey.D });
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.后退.ToString(), IsUsable = true, IsSelectCtrl = true, IsSelectAlt = true, IsSelectShift = false, SelectKey = EKey.A });
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.保存.ToString(), IsUsable = true, IsSelectCtrl = true, IsSelectAlt = true, IsSelectShift = false, SelectKey = EKey.B });
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.打开.ToString(), IsUsable = true, IsSelectCtrl = true, IsSelectAlt = true, IsSelectShift = false, SelectKey = EKey.X });
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.新建.ToString(), IsUsable = true, IsSelectCtrl = true, IsSelectAlt = true, IsSelectShift = false, SelectKey = EKey.H });
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.删除.ToString(), IsUsable = true, IsSelectCtrl = true, IsSelectAlt = true, IsSelectShift = false, SelectKey = EKey.G });
            // These two entries have no modifier, so the bare F1 or F2 key is the whole
            // combination.
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.开始.ToString(), IsUsable = true, IsSelectCtrl = false, IsSelectAlt = false, IsSelectShift = false, SelectKey = EKey.F1 });
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.结束.ToString(), IsUsable = true, IsSelectCtrl = false, IsSelectAlt = false, IsSelectShift = false, SelectKey = EKey.F2 });
            // The last nine entries use Ctrl alone. This one is Ctrl+F3.
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.换色.ToString(), IsUsable = true, IsSelectCtrl = true, IsSelectAlt = false, IsSelectShift = false, SelectKey = EKey.F3 });
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.笔粗细.ToString(), IsUsable = true, IsSelectCtrl = true, IsSelectAlt = false, IsSelectShift = false, SelectKey = EKey.F4 });
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.上一页.ToString(), IsUsable = true, IsSelectCtrl = true, IsSelectAlt = false, IsSelectShift = false, SelectKey = EKey.Up });
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.下一页.ToString(), IsUsable = true, IsSelectCtrl = true, IsSelectAlt = false, IsSelectShift = false, SelectKey = EKey.Down });
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.鼠标.ToString(), IsUsable = true, IsSelectCtrl = true, IsSelectAlt = false, IsSelectShift = false, SelectKey = EKey.F6 });
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.橡皮.ToString(), IsUsable = true, IsSelectCtrl = true, IsSelectAlt = false, IsSelectShift = false, SelectKey = EKey.F5 });
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.黑板ppt切换.ToString(), IsUsable = true, IsSelectCtrl = true, IsSelectAlt = false, IsSelectShift = false, SelectKey = EKey.F7 });
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.小黑板.ToString(), IsUsable = true, IsSelectCtrl = true, IsSelectAlt = false, IsSelectShift = false, SelectKey = EKey.F8 });
            // Uses B like the Ctrl+Alt+B entry above, but with Ctrl only, so the two combinations
            // differ.
            hotKeyModelList.Add(new HotKeyModel() { Name = EHotKeySetting.背板.ToString(), IsUsable = true, IsSelectCtrl = true, IsSelectAlt = false, IsSelectShift = false, SelectKey = EKey.B });
            return hotKeyModelList;
        }

        //注册全局热键
        public bool RegisterGlobalHotKey(ObservableCollection<HotKeyModel> hotKeyModelList)
        {
            // With no subscriber, nothing is registered and the method reports false instead of
            // throwing.
            if (RegisterGlobalHotKeyEvent != null)
            {
                // If several handlers are attached, all of them run, and only the last one's
                // return value comes back here.
                return RegisterGlobalHotKeyEvent(hotKeyModelList);
            }
            return false;
        }





    }
}
