/*
 * Wraps a XAML Canvas and keeps two lists of the elements it has placed on it: one for frame
 * elements and one for value elements. This lets each group be cleared without touching the other.
 * Until SetCanvas is called, items go to a private Canvas created with the object. Each Add method
 * appends to its own list and to the canvas children. Each Clear method removes only the elements
 * in its list, while ClearAllItems empties the canvas completely.
 */
using System.Collections.Generic;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.Common.Structs;
using Windows.Foundation;
using ALNOVIK.Garvilix.Common.Help;
using Windows.UI;
using ALNOVIK.Garvilix.Common.InterFace;

namespace ALNOVIK.Garvilix.Common.Draw
{
    /// <summary>
    /// 绘图区
    /// </summary>
    public class GarvilixDrawPanel
    {
        /// <summary>
        /// 保存框图名称和对象索引
        /// </summary>
        /// 
        private IList<UIElement> FrameItems = new List<UIElement>();
        /// <summary>
        /// 保持绘图值和对象索引
        /// </summary>
        /// 
        private IList<UIElement> ValueItems = new List<UIElement>();
        /// <summary>
        /// 绘图面板，主绘图区
        /// </summary>
        /// 
        private Windows.UI.Xaml.Controls.Canvas DeviceCanvas = new Canvas();

        /// <summary>
        /// SetCanvas attaches this handler to the canvas; its body is empty, so taps are received
        /// and ignored.
        /// </summary>
        public void DeviceCanvas_Tapped(object sender,Windows.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// 设置主绘图区，绘图必须设置，绘图面板区父区域
        /// </summary>
        /// <param name="pDC"></param>
        public void SetCanvas(Windows.UI.Xaml.Controls.Canvas pDC)
        {
            // Items added before this call stay on the canvas held before and remain in the lists,
            // so call SetCanvas before adding any items.
            DeviceCanvas = pDC;
            DeviceCanvas.Tapped += DeviceCanvas_Tapped;
        }

        /// <summary>
        /// 绘图全局区Rect
        /// </summary>
        /// <param name="rect"></param>
        public void SetCanvasRect(Rect rect)
        {
        }

        /// <summary>
        /// SetDrawRect and SetCanvasRect have empty bodies, so the panel keeps no size of its own.
        /// </summary>
        public void SetDrawRect(Rect rect)
        {
        }

        /// <summary>
        /// 逐个添加图层有数数据的图线
        /// </summary>
        /// <param name="item"></param>
        public void AddValueItem(UIElement item)
        {
            // The list entry is what later lets ClearValueItems remove this element while leaving
            // frame items in place.
            ValueItems.Add(item);
            this.DeviceCanvas.Children.Add(item);

        }

        /// <summary>
        /// 清除放在DrawItems中的绘图对象
        /// </summary>
        public void ClearValueItems()
        {
            // Only elements added through AddValueItem are removed; frame items and anything else
            // on the canvas stay.
            foreach (UIElement item in ValueItems)
            {
                DeviceCanvas.Children.Remove(item);
            }
            // The list is emptied after the loop, because changing a List while a foreach runs
            // over it throws.
            ValueItems.Clear();
        }

        /// <summary>
        /// 添加图层框对象
        /// </summary>
        /// <param name="item"></param>
        public void AddFrameItem(UIElement item)
        {
            // Frame elements are tracked separately, so redrawing the values can leave the frame
            // in place.
            FrameItems.Add(item);
            DeviceCanvas.Children.Add(item);
        }

        /// <summary>
        /// 清除绘图动态图层 
        /// </summary>
        public void ClearFrameItems()
        {
            foreach (UIElement item in FrameItems)
            {
                DeviceCanvas.Children.Remove(item);
            }
            FrameItems.Clear();
        }

        /// <summary>
        /// 清除绘图区所有组件 
        /// </summary>
        public void ClearAllItems()
        {
            // Removes every child of the canvas, including elements not added through this class,
            // then resets both lists so they match the empty canvas.
            DeviceCanvas.Children.Clear();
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
            // Always returns null; the name is not looked up.
            return null;
        }
    }
}
