using System.Windows;


namespace evreRelClassBase.BaseControl.ImagesButton
{
   /// <summary>
   /// 自定义图片按钮
   /// </summary>
    public class ImageButtonControl : ImageButtonBaseControl
    {
        /// <summary>
        /// 获取 UIElement 可视化树的逻辑父级。
        /// </summary>
        protected override DependencyObject GetUIParentCore()
        {
            // Only passes through to ImageButtonBaseControl; all image properties come from the
            // base class.
            return base.GetUIParentCore();
        }
    }
}
