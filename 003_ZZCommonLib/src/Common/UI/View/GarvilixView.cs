/*
 * Extends Canvas with two tracked groups of its own children, frame elements and value elements.
 * Either group can then be removed alone while the other stays, and ClearAllItems empties all
 * children and both lists.
 */
using System.Collections.Generic;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace ALNOVIK.Garvilix.UI.View
{
    /// <summary>
    /// 视图基类(DPanelBase)
    /// </summary>
    public class GarvilixPanel : Canvas
    {
        /// <summary>
        /// 向绘图区面板内添加值
        /// </summary>
        /// 
        private IList<UIElement> FrameItems = new List<UIElement>();
        /// <summary>
        /// 保持绘图属性
        /// </summary>
        /// 
        private IList<UIElement> ValueItems = new List<UIElement>();

        /// <summary>
        /// 逐个添加图层有数数据的图线
        /// </summary>
        /// <param name="item"></param>
        public void AddValueItem(UIElement item)
        {
            // The list entry is what lets ClearValueItems later remove exactly this element.
            ValueItems.Add(item);
            Children.Add(item);

        }
       
       /// <summary>
       /// 清除放在DrawItems中的绘图对象
       /// </summary>
        public void ClearValueItems()
        {
            // Only value elements are removed; frame elements and children added directly stay.
            foreach (UIElement item in ValueItems)
            {
                Children.Remove(item);
            }
            // The list is cleared after the loop, because changing it during the foreach would
            // throw.
            ValueItems.Clear();
        }

        /// <summary>
        /// 添加图层框对象
        /// </summary>
        /// <param name="item"></param>
        public void AddFrameItem(UIElement item)
        {
            FrameItems.Add(item);
            Children.Add(item);
        }

        /// <summary>
        /// 清除绘图动态图层 
        /// </summary>
        public void ClearFrameItems()
        {
            foreach (UIElement item in FrameItems)
            {
                Children.Remove(item);
            }
            FrameItems.Clear();
        }

        /// <summary>
        /// 清除绘图区所有组件 
        /// </summary>
        public void ClearAllItems()
        {
            // Removes every child, including ones added directly to Children, then resets both
            // lists to match.
            Children.Clear();
            FrameItems.Clear();
            ValueItems.Clear();
        }
       
        /// <summary>
        /// 获取对象面板（无用）
        /// </summary>
        /// <param name="strPanelName"></param>
        /// <returns></returns>
        public UIElement GetItem(string strPanelName)
        {
            // Always returns null; the name is not used.
            return null;
        }
    }
}
