using System;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Shapes;
using ALNOVIK.Garvilix.UI.View;
using ALNOVIK.Garvilix.UI.Views;

namespace ALNOVIK.Garvilix.Common.Draw
{
    public class CBase
    {
        public object m_lockobject = new object();

        public const ushort RT_TREND    = 769;
        public const ushort HISDATA = 769;
        public const ushort RT_BUYSELLPOWER = 771;    // 买卖力度
        public const ushort RT_MAJORINDEXTREND = 1795;   // 大盘指数: 指数走势
        public const ushort RT_MAJORINDEXADL = 1796;   // 大盘指数: 涨跌平
        public const ushort RT_MAJORINDEXDBBI = 1797;   // 大盘指数: 多空指数
        public const ushort RT_MAJORINDEXBUYSELL = 1798;  // 大盘指数: 买卖力度

        /// <summary>
        /// The m point
        /// </summary>
        public Point m_point;
        /// <summary>
        /// The m point2
        /// </summary>
        public Point m_point2;
        public Line m_line;
        /// <summary>
        /// 图形绘制区
        /// </summary>
        public Rect m_DCRect = new Rect();
        /// <summary>
        /// The m b show
        /// </summary>
        public bool m_bShow = true;
        /// <summary>
        /// The m maxmin
        /// </summary>
        public double[] m_maxmin;
        /// <summary>
        /// The m rect draw panel
        /// </summary>
        public GarvilixPanel m_rectDrawPanel;
        /// <summary>
        /// The m prevx
        /// </summary>
        public double m_prevx;
        /// <summary>
        /// The m prevy
        /// </summary>
        public double m_prevy;
        //定义所有的子类集合
        public System.Collections.Generic.List<CBase> m_pObjList = new System.Collections.Generic.List<CBase>();        // 走势分时子行情图形指针数组
        //定义所有的子类集合
        public System.Collections.Generic.List<Object> m_pObjectList = new System.Collections.Generic.List<object>();        // 走势分时子行情图形指针数组
        //父
        public CBase m_pParent;
        //e内部层次
        public int m_nForceInner = 0;
        //绘图前一个背景的坐标
        public Point m_pPrePoint = new Point();
        public ViewDrawIndexContainer m_pDataMgt;
        //字体大小
        public double m_nFontSize = 16;
        //距离左边框的距离
        public double m_nMarginLeftSpace = 10;

        /// <summary>
        /// Initializes a new instance of the <see cref="CBase" /> class.
        /// </summary>
        public CBase()
        {
            Default();
        }

        public CBase(Rect rect, ViewDrawIndexContainer pDataMgt, CBase pParent = null)
        {
            m_DCRect = rect;
            m_pParent = pParent;
            m_pDataMgt = pDataMgt;
            Default();
        }

        public void Default()
        {
            m_pObjList.Clear();
        }

        public virtual bool MouseDown(int nFlags, Point point,Border FSBoder)
        {
            return false;
        }

        public virtual bool MouseUp(int nFlags, Point point)
        {
            if (!IsShow())
            {
                return false;
            }

            return true;
        }

        public virtual bool MouseMove(int nFlags, Point point)
        {
            if (!m_bShow)
            {
                return false;
            }

            return true;
        }

        public virtual bool IsShow()
        {
            return m_bShow;
        }

        public virtual void SetSize(Rect rcBounds)
        {
            m_DCRect = rcBounds;
        }
        public virtual void SetSize(Thickness rcBounds)
        {

        }

        public virtual void SetDrawDC(GarvilixPanel rcBounds)
        {
            if (m_rectDrawPanel != rcBounds)
            {
                m_rectDrawPanel = rcBounds;
            }
        }

        public virtual Rect GetRect()
        {
            return m_DCRect;
        }

        //添加一个子类
        public virtual void AddObj(CBase pObj)
        {
            m_pObjList.Add(pObj);
        }

        //添加一个子类
        public virtual void AddObj(Object pObj)
        {
            m_pObjectList.Add(pObj);
        }

        /// <summary>
        /// Removes the object.
        /// 删除一个子类
        /// </summary>
        /// <param name="pObj">The p object.</param>
        public virtual void RemoveObj(CBase pObj)
        {
            m_pObjList.Remove(pObj);
        }

        /// <summary>
        /// Removes all object.
        /// 删除所有的子图形对象.
        /// </summary>
        public virtual void RemoveAllObj()
        {
            m_pObjList.Clear();
        }

        /// <summary>
        /// Gets at object.
        /// 获取子类
        /// </summary>
        /// <param name="nAt">a t.</param>
        /// <returns>CBase.</returns>
        public virtual CBase GetAtObj(int nAt)
        {
            if (nAt < 0 || nAt >= m_pObjList.Count)
            {
                return null;
            }
            return m_pObjList[nAt];
        }
    }
}
