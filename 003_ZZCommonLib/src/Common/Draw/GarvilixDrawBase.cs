using Windows.Foundation;
using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.Structs;

namespace ALNOVIK.Garvilix.Common.Draw
{
    /// <summary>
    /// 绘图基类，所有绘图类的基类
    /// </summary>
    public class GarvilixDrawBase
    {
        Rect TitleRect;         //键显示Rect
        Rect LeftMarginRect;    //左侧坐标显示，用不到
        Rect m_rectDraw;      //实际绘图Rect
        public double m_nLeftMargin = 60;
        public double m_fUnitValue;    //单位数量， 
        public double m_nVertCellHeight; //单位y轴的象素数量
        public int m_nVertCellNum;       //y轴方向单元数
        public bool m_bVertCellNumFixed;

        /// <summary>
        /// 格式化后得最大值 需再次设置；
        /// </summary>
        public double m_lMaxValue;
        /// <summary>
        /// 格式化后得最小值 需再次设置；
        /// </summary>
        public double m_lMinValue;
        /// <summary>
        /// 保存轴y坐标数据位置
        /// </summary>
        public int[] m_pPointPos;
        public int m_nHoriCellNum;
        public int m_nHoriPoints = 241;
        /// <summary>
        /// 这里保存技术指标
        /// </summary>
        public CTechObj m_pTechObj;

        /// <summary>
        /// 构造函数
        /// </summary>
        public GarvilixDrawBase()
        {

        }

        /// <summary>
        /// 重载构造函数
        /// </summary>
        /// <param name="techType"></param>
        public GarvilixDrawBase(int techType)
        {
            CTechMasterObj techObj = new CTechMasterObj(techType);
        }


        /// <summary>
        /// 再次计算图像属性
        /// </summary>
        /// <param name="lMaxValue"></param>
        /// <returns></returns>
        public double RecalUnitMaxValue(double lMaxValue)
        {
            if (this.m_nVertCellNum <= 0)
            {
                return lMaxValue;
            }

            m_fUnitValue = (double)lMaxValue / this.m_nVertCellNum;
            return lMaxValue;
        }
        /// <summary>
        /// 再次计算图像属性
        /// </summary>
        /// <param name="lMaxValue"></param>
        /// <param name="nNum"></param>
        /// <returns></returns>
        public double RecalUnitMaxValue(double lMaxValue, int nNum)
        {
            if (nNum <= 0)
            {
                return lMaxValue;
            }

            m_fUnitValue = (double)lMaxValue / this.m_nVertCellNum;

            return lMaxValue;
        }

    }
}
