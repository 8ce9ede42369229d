/*
 * Builds and drives an intraday chart made of price, volume, time-axis and now-and-trace sub-areas
 * that all share one rectangle and data container. SetSize stacks the sub-areas vertically and
 * pushes one common left margin into each. Draw recomputes that margin from the wider of the price
 * and volume labels, then paints the sub-areas in a fixed order. setPriceData copies incoming
 * series into member arrays and hands them to the sub-areas, while ChangeFenShiRang allocates,
 * zeroes, grows or drops nine parallel per-point arrays. Stock selection maps a code to a stock
 * type and a request code, and a long press draws a cursor line through price and volume.
 */
using System;
using System.Collections.Generic;
using ALNOVIK.Garvilix.UI.View;
using ALNOVIK.Garvilix.UI.Views;
using Windows.UI;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Shapes;
using Windows.UI.Xaml.Media;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Structs.Cashe;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help.TechTrend;
using Windows.Foundation;
using System.Linq;

namespace ALNOVIK.Garvilix.Common.Draw.HQFenshiBase
{
	/// <summary>
	/// 分时图的基类（抽象出分时图和五日图的公共部分 
	/// </summary>
	public class CFenshiAnalysis : CBase
	{
        #region 常数
        //公共-左右大盘类型
        public static short GeneralStock = 0; //个股
        public static short IndexStock = 1;   //指数
        public static short ShSzStock = 2;	//上证深指

        public const short Touch_size = 5;   //触摸时字体的大小

        //-----CollapseOffset()方法中使用
        public const short STOCKSUBTYPE_none = 0;	//默认类型
        public const short LiangBi = 1;				//量比
        public const short GeneralMaiMai = 2;		//买卖盘力量
        public const short ADL = 3;					//ADL
        public const short DuoKong = 4;				//多空
        public const short IndexMaiMai = 5;			//指数买卖力量

        //-----ChangeFenShiRang()方法设置数组大小时使用
        public const short FenShiRang_None    = -1;
        public const short FenShiRang_Init    = 0;
        public const short FenShiRang_Clear   = 1;
        public const short FenShiRang_Delete  = 2;
        public const short FenShiRang_Reset   = 3;
        public const short FenShiRang_Renew   = 4;

        public const short DSW_BASE_STOCK_FENSHI_RANG = 60 * 4 + 1;//默认的每分钟的点数
        /// <summary>
        /// Equals the 60-point step that ChangeFenShiRang uses when it rounds a grown length,
        /// although that code writes the literal 60 rather than this constant.
        /// </summary>
        public const short DSW_BASE_STOCK_FENSHI_STEP = 60;
        //-----
        public const short TIMESPAN_LIMIT = 60;  //第一次长时间拖拽的判断
        /// <summary>
        /// Static, so one value is shared by every chart instance.
        /// </summary>
        public static double m_CJLMaxValue = 0f;
        public static short SELBEREL_REALTIME_MAX_LevelTo_TickDATA = 38;
        #endregion

        #region 变量
        /// <summary>
        /// 交易中的pTrendAxix
        /// </summary>
        public double m_nSpace;
		/// <summary>
		/// 交易中ZWRFenshiAnalysis.cpp的CPrice对象m_price
		/// </summary>
        public CPriceAVG m_pPrice;
        /// <summary>
        /// 交易中ZWRFenshiAnalysis.cpp的CVolume对象m_volume
        /// </summary>
        public CVolume m_pVolume;
        public CNowAndTrace m_pNowAndTrace;
        /// <summary>
        /// 交易中ZWRFenshiAnalysis.cpp的CTime对象m_time
        /// </summary>
        public CTime m_pTime;
        /// <summary>
        /// 额外垂直距离
        /// </summary>
        public double m_nLeftMargin = 60;
        /// <summary>
        /// 水平点数
        /// </summary>
        public int m_nHoriPoints = 60 * 4 + 1;
        /// <summary>
        /// 分时图大盘的昨收
        /// </summary>
        public int m_nHIndexPreClosePrice;
        public int m_nShenIndexPreClosePrice;
        public int m_nHIndexNewPrice;
        public int m_nShenIndexNewPrice;

        /// <summary>
        /// 交易中m_pData
        /// </summary>
        public double[] m_pNowData;
        /// <summary>
        /// 交易中 SelberelColumn.cs的CBaseColumn对象的distance值
        /// </summary>
        public double[] m_pPriceValues;
        /// <summary>
        /// Volume, average-price and LiangBi arrays run parallel to m_pPriceValues, and index i in
        /// each refers to the same time point.
        /// </summary>
        public long[] m_pChengJiaoValues;
        public double[] m_pAvePriceValues;
        public double[] m_pLiangBiValues;

        /// <summary>
        /// These four arrays and m_pRealInfoFlag are only sized and cleared by ChangeFenShiRang;
        /// setPriceData does not fill them.
        /// </summary>
        public int[] m_pBuyValues;
        public int[] m_pSellValues;
        public int[] m_pADLValues;
        public int[] m_pDuoKongValues;

        //实际数据category点标志
        public int[] m_pRealInfoFlag;

		private int m_cSendedAutoPush;
		public short m_nPageType;
		/// <summary>
		/// 交易中m_nBuySpace
		/// </summary>
		public int m_nValueNum;
		public int m_uTraceCount;
		public int m_nDirction;
		/// <summary>
		/// 交易中m_nMoveValue
		/// </summary>
		public int m_nOffset;
		/// <summary>
		/// 实际使用的分时图数据长度
		/// </summary>
		public int m_nUsedRang;
		/// <summary>
		/// 当前的分时图数据长度
		/// </summary>
		public int m_nCurFenShiRang;
		public bool m_bNeedDrawCurLine;
		public int m_nCursorPos;
		public double m_lTotalPrice;
		public double m_lTotalVol;
		public long m_lDate;
		public StockUserInfo m_stockInfo;
		public short m_nSplPosType;
		//更新标志，用来区分是否清空分时图数据
		private int m_nUpdateFlag;
        /// <summary>
        /// The two cursor lines are kept so the next DrawCursorLine call can remove them before
        /// adding new ones.
        /// </summary>
        Line m_pPricelineDown;
        Line m_pVollineDown;
        /// <summary>
        /// Recreated on every cursor draw, and the previous instance is removed from
        /// m_rectDrawPanel first.
        /// </summary>
        GarvilixPanel m_pRealTimePanel;
        private string m_sLastStock = "示例科技";
        #endregion
        #region 构造函数
        public CFenshiAnalysis(Rect rect, ViewDrawIndexContainer pDataMgt)
			:base(rect, pDataMgt, null)
		{
			
			// All four sub-areas start with the same rect and data container; SetSize gives them
			// their real bands later.
			m_pVolume = new CVolume(rect, pDataMgt);
			m_pPrice = new CPriceAVG(rect, pDataMgt);
			m_pTime = new CTime(rect, pDataMgt);
			m_pNowAndTrace = new CNowAndTrace(rect, pDataMgt);
		}
		/// <summary>
		/// 重新计算左边距
		/// </summary>
		/// <param name="pDC"></param>
		public void ResetLeftMargin(Panel pDC)
		{
			// The margin is the wider of the two left label widths plus the base class's
			// m_nMarginLeftSpace, so the price and volume plots start at the same x and their
			// points line up.
			double nPriceLeft = m_pPrice.GetLeftWidth();
			double nVolLeft = m_pVolume.GetLeftWidth();
			if (nPriceLeft > nVolLeft)
				m_nLeftMargin = nPriceLeft;
			else
				m_nLeftMargin = nVolLeft;
			
			m_nLeftMargin+=m_nMarginLeftSpace;
			// Re-lays out with the stored rectangle so the new margin reaches every sub-area.
			SetSize(m_DCRect);
		}

		public void SetSizeByDrawDC(GarvilixPanel panelDraw)
		{
			// The rectangle starts at the panel's origin, so layout is relative to the panel
			// itself.
			Rect rcBounds = new Rect(0, 0, panelDraw.Width, panelDraw.Height);

			SetSize(rcBounds);
		}

		/// <summary>
		/// 交易中ZWRFenshiAnalysis.cpp的SetSize()方法
		/// </summary>
		/// <param name="rcBounds"></param>
		public override void SetSize(Rect rcBounds)
		{
			// The margin is pushed before the bands are computed, so each sub-area's SetSize sees
			// the current left offset.
			SetLeftMergin(m_nLeftMargin);
			m_DCRect = rcBounds;
			// A 15-unit time strip sits at the bottom, and the rest is split 65% price and 35%
			// volume; for example, a height of 415 leaves 400, giving price 0 to 260, volume 260
			// to 400 and time 400 to 415.
			double height = 15;
			Rect rTime = new Rect(0, rcBounds.Height - height, rcBounds.Width, height);

			m_pTime.m_pTime.m_bIsDrawTitle = false;
			m_pTime.SetSize(rTime);

		    Rect rPrice = new Rect(0, 0, rcBounds.Width, (rcBounds.Height - height) * 0.65);
		    m_pPrice.m_pPrice.m_bIsDrawTitle = true;
            // HeightRV reserves a 25-unit title band at the top of the price area, and
            // DrawCursorLine starts its vertical line below that band.
            m_pPrice.m_pPrice.HeightRV = 25;
			m_pPrice.SetSize(rPrice);
            Rect rVolume = new Rect(0, (rcBounds.Height - height) * 0.65, rcBounds.Width, (rcBounds.Height - height) * 0.35);
            m_pVolume.m_pVolume.m_bIsDrawTitle = true;
            m_pVolume.m_pVolume.HeightRV = 25;
			m_pVolume.SetSize(rVolume);

		}

		
		/// <summary>
		/// 交易中ZWRFenshiAnalysis.cpp的SetLeftMergin(double nLeft)方法
		/// </summary>
		/// <param name="nLeft"></param>
		public void SetLeftMergin(double nLeft)
		{
			// Price, volume and time receive the margin, but the now-and-trace area is not given
			// one here.
			m_nLeftMargin = nLeft;
			m_pPrice.SetLeftMergin(nLeft);
			m_pVolume.SetLeftMergin(nLeft);
			m_pTime.SetLeftMergin(nLeft);
		}
		/// <summary>
		/// 交易中ZWRFenshiAnalysis.cpp的Draw方法
		/// </summary>
		/// <param name="pDC"></param>
		public void Draw(GarvilixPanel pDC)
		{
			try
			{
			    
                // The panel is emptied first because every sub-area adds fresh children on each
                // draw.
                pDC.Children.Clear();
				
				ResetLeftMargin(pDC);
				if (m_pPrice == null || m_pVolume == null || m_pTime == null)
				{
					return;
				}
			
		        // The sub-areas read their own m_nValueNum, so the count from setPriceData must be
		        // copied before they draw.
		        m_pPrice.m_nValueNum = m_nValueNum;
				m_pVolume.m_nValueNum = m_nValueNum;
				m_pPrice.Draw(pDC);
				m_pVolume.Draw(pDC);
				m_pTime.Draw(pDC);
                // Now-and-trace is drawn last so it sits above the other sub-areas; any exception
                // during drawing is caught and discarded.
                m_pNowAndTrace.Draw(pDC);
			}
			catch
			{
			    
			}

		}
		
        public void Draw(GarvilixPanel pDC, bool bCanDrawFenShi)
        {
            try
            {

                ResetLeftMargin(pDC);

                if (m_pPrice == null || m_pVolume == null || m_pTime == null)
                {
                    return;
                }

                m_pPrice.m_nValueNum = m_nValueNum;
                m_pVolume.m_nValueNum = m_nValueNum;
                //主要是为了不绘制的时候不去清空数据
                if (bCanDrawFenShi)
                {
                    pDC.Children.Clear();
                    m_pPrice.Draw(pDC);
                    m_pVolume.Draw(pDC);
                    m_pTime.Draw(pDC);
                }
                m_pNowAndTrace.Draw(pDC);
            }
            catch
            {

            }

        }
        /// <summary>
        /// Returns true only when stopping is requested and m_cSendedAutoPush is nonzero; in every
        /// other case it returns false.
        /// </summary>
        public bool IsNeedEmptyAutoPush(bool bStopAutoPush)
		{
			if (!bStopAutoPush)
			{
				return false;
			}
			if (m_cSendedAutoPush != 0)
			{
				return true;
			}
			return false;
		}

		public StockUserInfo GetCurrentStock()
		{
			return m_stockInfo;
		}

		public Int32 IsZhiShu(CodeInfo info)
		{

			// For the two specially handled codes, the method only raises a LiangBi of 1, the one
			// nonzero value below 2, to 3 and still returns 0; for any other code it returns 1
			// when the code type is an index market.
			if (info.m_cCode.CompareTo("2A01") == 0 || info.m_cCode.CompareTo("1A0001") == 0)
			{
				if (m_pPrice.m_nLiangBi < 2 && m_pPrice.m_nLiangBi != 0)
				{
					m_pPrice.m_nLiangBi = 3;
				}
			}
			else if (CZZHsStruct.MakeIndexMarket(info.m_cCodeType) != false)
			{
				return 1;
			}
			return 0;
		}

		public void ReqSetStockType(CodeInfo pCode)
		{
			// An index or either special code becomes IndexStock unless the price area is already
			// ShSzStock, which is kept; anything else becomes GeneralStock.
			if (IsZhiShu(pCode) == 1 || pCode.m_cCode.CompareTo("2A01") == 0 || pCode.m_cCode.CompareTo("1A0001") == 0)
			{
				if (m_pPrice.IsStockType(ShSzStock) == false)
				{
					m_pPrice.m_StockType = IndexStock;
				}
			}
			else
			{
				m_pPrice.m_StockType = GeneralStock;
			}
		}
		/// <summary>
		/// 交易中  SelectionChanged(void * s)
		/// </summary>
		/// <param name="pCode"></param>
		public void SelectionChanged(CodeInfo pCode)
		{
			// The index check runs first, and then the code check can override it, so the two
			// special codes always end up as ShSzStock.
			if (CZZHsStruct.MakeIndexMarket(pCode.m_cCodeType) != false)
			{
				m_pPrice.SetStockType(IndexStock);
			}
			String code = pCode.GetCode();
			if (code == "1A0001" || code == "2A01")
			{
				m_pPrice.SetStockType(ShSzStock);
			}
		}
		/// <summary>
		/// 交易中的GetReqType方法
		/// </summary>
		/// <param name="pCode"></param>
		/// <returns></returns>
		public UInt16 GetRequestType(CodeInfo pCode)
		{
			// Order matters: SelectionChanged may set ShSzStock, and ReqSetStockType then keeps it
			// because it tests for ShSzStock before overwriting.
			SelectionChanged(pCode); //要把切换图形样式告诉dll
			ReqSetStockType(pCode); //要把切换股票类型告诉分析窗口
			UInt16 cTempDataType;
			// The request code depends on the stock type and m_nLiangBi; for example, a general
			// stock with m_nLiangBi 2 yields 771, and an index with 4 yields 1797.
			if (m_pPrice.IsStockType(GeneralStock) != false)
			{
				if (m_pPrice.m_nLiangBi == 2)
					cTempDataType = 771;
				else
					cTempDataType = 769;
			}
			else if (m_pPrice.IsStockType(IndexStock) != false)
			{
				if (m_pPrice.m_nLiangBi == 3)
					cTempDataType = 1796;
				else if (m_pPrice.m_nLiangBi == 4)
					cTempDataType = 1797;
				else if (m_pPrice.m_nLiangBi == 5)
					cTempDataType = 1798;
				else
					cTempDataType = 1795;
			}
			else if (m_pPrice.IsStockType(ShSzStock) != false)
			{
				cTempDataType = 1794;
			}
			else
			{
				cTempDataType = 769;
			}
			return cTempDataType;
		}
		/// <summary>
		/// 清空数据
		/// </summary>
		public void Clear()
		{
		}
		/// <summary>
		/// 交易中的SetStock
		/// </summary>
		/// <param name="pStock"></param>
		/// <param name="nType"></param>
		/// <param name="bRequestData"></param>
		public void SetStock(StockUserInfo pStock, int nType,Boolean bRequestData=false)
		{
            // A null stock leaves all state unchanged.
            if (pStock == null)
                return;
			//存储阈值
			bool bTtypeChanged = false;
			// A change of subtype forces a re-layout, because the price area's layout may depend
			// on the LiangBi setting applied just below.
			if (nType != m_pPrice.GetSubType())
			{
				bTtypeChanged = true;
			}
			m_pPrice.SetLiangBi((Int16)nType);

			if (bTtypeChanged)
			{
				SetSize(Rect.Empty);
			}
			// This test reads m_stockInfo, so a current stock must already be set before SetStock
			// is called.
			if ((nType != 2) && (! pStock.m_ciStockCode.CompareCodeInfo(m_stockInfo.m_ciStockCode)))
			{
				Clear();
			}
			if (!pStock.m_ciStockCode.CompareCodeInfo(m_stockInfo.m_ciStockCode))
			{
				SetCurrentStock(pStock);
			}

			// The arrays are grown through the Renew action only when the current length is
			// shorter than the market's required length, and a longer existing length is kept.
			m_nUsedRang = GetMarketDataLen(pStock.m_ciStockCode.m_cCodeType);
			if (!IsValidFenshiRang(m_nUsedRang))
			{
				ChangeFenShiRang(CFenshiAnalysis.FenShiRang_Renew, m_nUsedRang);
			} 
		}

		public void SetCurrentStock(StockUserInfo pStock)
		{
			if (pStock != null)
			{
				m_stockInfo = pStock;
			}
		}
		/// <summary>
		/// 交易中的GetMarketDataLen(ushort nType)
		/// </summary>
		/// <param name="nType"></param>
		/// <returns></returns>
		public int GetMarketDataLen(UInt16 nType)
		{
			// Only the five listed market values look up a stock type, and every other market uses
			// the 241-point default.
			UInt16 cMarket = (UInt16)CZZHsStruct.MakeMarket(nType);
		    int nTempRang;
			switch(cMarket)
			{
			case 4096:
			case 8192:
			case 16384:
			case 20480:
			case 32768:
			{
			    StockType pType = TechTrendComm.GetStockType(cMarket);
				if (pType == null)
				{
					return DSW_BASE_STOCK_FENSHI_RANG;
				}
				// The length is the market's total minutes plus one, with a floor of 241; for
				// example, 270 gives 271, while 200 gives 201, which is raised to 241.
				nTempRang = pType.m_nTotalTime + 1;
				if (nTempRang < CFenshiAnalysis.DSW_BASE_STOCK_FENSHI_RANG)
				{
					nTempRang = CFenshiAnalysis.DSW_BASE_STOCK_FENSHI_RANG;
				}
				return nTempRang;
			}
			default:
				return DSW_BASE_STOCK_FENSHI_RANG;
			}
		}
        /// <summary>
        /// 是否是有效的分时图长度
        /// </summary>
        /// <param name="nNewFenShiRang"></param>
        /// <returns></returns>
		public bool IsValidFenshiRang(int nNewFenShiRang)
		{
			// With FenShiRang_None, the current length must reach the 241-point base; otherwise it
			// must be at least the requested length.
			if (nNewFenShiRang == CFenshiAnalysis.FenShiRang_None)
			{
				return(m_nCurFenShiRang >= DSW_BASE_STOCK_FENSHI_RANG);
			}
			return(m_nCurFenShiRang >= nNewFenShiRang);
		}
		/// <summary>
		/// 交易中ZWRFenshiAnalysis.cpp的SetData()方法的实现
		/// </summary>
		public void SetData()
		{
			// Nothing is done without both sub-areas, a current stock and a nonzero previous
			// close.
			if (m_pVolume == null || m_pPrice == null || m_stockInfo == null || m_stockInfo.m_lPrevClose == 0)
			{
				return ;
			}
			if (m_nValueNum < 0)
			{
				return ;
			}
			if(m_pPriceValues == null&& m_pChengJiaoValues != null && m_pAvePriceValues != null)
			{
				return ;
			}
		}
        /// <summary>
        /// 接收分时图数据
        /// </summary>
        /// <param name="pData"></param>
        public void setPriceData(IList<double> pPriceVaue, IList<long> pChengJiaoValues, IList<double> pAvePriceValues,IList<double> pLiangBiValues,SelberelTSCashe pTSCashe)
		{
			if (pPriceVaue == null)
			{
				return;
			}
            //原来的pData是一个结构体，这里用多个数组,长度根据具体的数据动态调整
		    m_pPriceValues = new double[pPriceVaue.Count];
		    m_pAvePriceValues = new double[pPriceVaue.Count];
		    m_pChengJiaoValues = new long[pPriceVaue.Count];
		    m_pLiangBiValues = new double[pPriceVaue.Count];

		    // m_nValueNum becomes the point count that Draw later copies into the price and volume
		    // areas.
		    m_nValueNum = pPriceVaue.Count;
		    for (int i = 0; i < pPriceVaue.Count; i++)
		    {
		        m_pPriceValues[i] = pPriceVaue[i];
		    }
		    if (pChengJiaoValues != null)
		    {
		        for (int i = 0; i < pChengJiaoValues.Count; i++)
		        {
		            m_pChengJiaoValues[i] = pChengJiaoValues[i];
		        }
		    }
		    if (pAvePriceValues != null)
		    {
		        for (int i = 0; i < pAvePriceValues.Count; i++)
		        {
		            m_pAvePriceValues[i] = pAvePriceValues[i];
		        }
		    }
		    if (pLiangBiValues != null)
		    {
		        for (int i = 0; i < pLiangBiValues.Count; i++)
		        {
		            m_pLiangBiValues[i] = pLiangBiValues[i];
		        }
		    }
            // The price area gets prices, averages and the previous close; the volume area gets
            // volumes plus prices; m_stockInfo must already be set.
            m_pPrice.SetUnitValue(m_pPriceValues, m_pAvePriceValues, 0, m_nValueNum, 0, 0, m_stockInfo.m_lPrevClose);
            m_pVolume.SetUnitValue(m_pChengJiaoValues, m_pPriceValues, 0, m_nValueNum);
            m_pNowAndTrace.SetData(pTSCashe);
            // LiangBi values are handed over last, through SetTrendValue.
            m_pPrice.SetTrendValue(m_pLiangBiValues);
        }
        
		#region  数组长度修改(交易暂时默认允许的最大长度是真个交易日9:30-15:00的总时间，间隔为7.5的时间)
		/// <summary>
		/// 交易中ZWRFenshiAnalysis.cpp的ChangeFenShiRang方法
		/// </summary>
		/// <param name="nSetFlag"></param>
		/// <param name="nSetInfo"></param>
		/// <returns></returns>
		public int ChangeFenShiRang(int nSetFlag, int nSetInfo)
		{
			// The return value is the new length after Init or a growing Reset, 0 after a clear or
			// delete, and FenShiRang_None when Clear cannot run.
			int nRang = m_nCurFenShiRang;
			switch(nSetFlag)
			{
			case CFenshiAnalysis.FenShiRang_Init:
			{
				// Init drops the old arrays and allocates nSetInfo entries when that is at least
				// 241, otherwise 241 entries.
				ChangeFenShiRang(CFenshiAnalysis.FenShiRang_Delete, 0);
				int nNewRang = CFenshiAnalysis.DSW_BASE_STOCK_FENSHI_RANG;
				if (nSetInfo >= CFenshiAnalysis.DSW_BASE_STOCK_FENSHI_RANG)
				{
					nNewRang = nSetInfo;
				}
				else if (m_nCurFenShiRang >= CFenshiAnalysis.DSW_BASE_STOCK_FENSHI_RANG)
				{
					nNewRang = m_nCurFenShiRang;
				}
				m_pPriceValues			= new double[nNewRang];
				m_pChengJiaoValues		= new long[nNewRang];
				m_pAvePriceValues		= new double[nNewRang];
				m_pLiangBiValues		= new double[nNewRang];
				m_pBuyValues			= new int[nNewRang];
				m_pSellValues			= new int[nNewRang];
				m_pADLValues			= new int[nNewRang];
				m_pDuoKongValues		= new int[nNewRang];
				m_pRealInfoFlag			= new int[nNewRang];
				m_nCurFenShiRang = nNewRang;
				// Fresh arrays are already zero, so this Clear call mainly checks the new length
				// against m_nValueNum.
				ChangeFenShiRang(CFenshiAnalysis.FenShiRang_Clear, 0);

				nRang = m_nCurFenShiRang;
				break;
			}
			case CFenshiAnalysis.FenShiRang_Clear:
				// Zeroing runs only when the arrays exist and are at least as long as the current
				// point count; otherwise nothing is touched.
				if (m_nCurFenShiRang > 0 && m_nCurFenShiRang >= m_nValueNum)
				{
					for (int i = 0; i < m_nCurFenShiRang; i++)
					{
						m_pPriceValues[i]				= 0.0;
						m_pChengJiaoValues[i]			= 0;
						m_pAvePriceValues[i]		= 0.0;
						m_pLiangBiValues[i]			= 0.0;
						m_pBuyValues[i]				= 0;
						m_pSellValues[i]			= 0;
						m_pADLValues[i]				= 0;
						m_pDuoKongValues[i]			= 0;
						m_pRealInfoFlag[i]			= 0;
					}
					nRang = 0;
				}
				else
				{
					nRang = CFenshiAnalysis.FenShiRang_None;
				}
				break;
			case CFenshiAnalysis.FenShiRang_Delete:
				m_pPriceValues			= null;
				m_pChengJiaoValues		= null;
				m_pAvePriceValues		= null;
				m_pLiangBiValues		= null;
				m_pBuyValues			= null;
				m_pSellValues			= null;
				m_pADLValues			= null;
				m_pDuoKongValues		= null;
				m_pRealInfoFlag			= null;
				m_nCurFenShiRang = 0;
				nRang = 0;
				break;
			case CFenshiAnalysis.FenShiRang_Reset:
			{
				bool bValid = IsValidFenshiRang(CFenshiAnalysis.FenShiRang_None);
				// A negative request or a length below the base rebuilds the arrays through Init
				// at the larger of the current and requested lengths, so earlier contents are
				// lost.
				if (nSetInfo < 0 || !bValid)
				{
					nRang = ChangeFenShiRang(CFenshiAnalysis.FenShiRang_Init, System.Math.Max(m_nCurFenShiRang, nSetInfo));
				}
				else if (IsValidFenshiRang(nSetInfo))
				{
					// When the arrays are already long enough, each one and nSetInfo are passed to
					// CZZSystem.SetayZero, and the method reports 0.
					CZZSystem.SetayZero(m_pPriceValues, nSetInfo);
					CZZSystem.SetayZero(m_pChengJiaoValues, nSetInfo);
					CZZSystem.SetayZero(m_pAvePriceValues, nSetInfo);
					CZZSystem.SetayZero(m_pLiangBiValues, nSetInfo);
					CZZSystem.SetayZero(m_pBuyValues, nSetInfo);
					CZZSystem.SetayZero(m_pSellValues, nSetInfo);
					CZZSystem.SetayZero(m_pADLValues, nSetInfo);
					CZZSystem.SetayZero(m_pDuoKongValues, nSetInfo);
					CZZSystem.SetayZero(m_pRealInfoFlag, nSetInfo);

					nRang = 0;
				}
				else
				{
						// The growth is rounded up to whole 60-point steps; for example, growing
						// 241 to 271 gives v = 30, m = 241, and the remainder raises m to 301.
						int v = nSetInfo - m_nCurFenShiRang;
						int m = m_nCurFenShiRang + ((v / 60) ) * 60;
						if ((v % 60) != 0)
							m += 60;
					int nNewRang = m;
					double[] pNewPriceValues	= new double[nNewRang];
					long[] pNewChengJiaoValues	= new long[nNewRang];
					double[] pNewAvePriceValues	= new double[nNewRang];
					double[] pNewLiangBiValues	= new double[nNewRang];
					int[] pNewBuyValues			= new int[nNewRang];
					int[] pNewSellValues		= new int[nNewRang];
					int[] pNewADLValues			= new int[nNewRang];
					int[] pNewDuoKongValues		= new int[nNewRang];
					int[] pNewRealInfoFlag		= new int[nNewRang];

					// Existing entries are copied into the larger arrays, so Reset keeps data
					// while growing, and the new tail starts at zero.
					for (int i = 0; i < m_nCurFenShiRang; i++)
					{
						pNewPriceValues[i]				= m_pPriceValues[i];
						pNewChengJiaoValues[i]			= m_pChengJiaoValues[i];
						pNewAvePriceValues[i]		= m_pAvePriceValues[i];
						pNewLiangBiValues[i]		= m_pLiangBiValues[i];
						pNewBuyValues[i]			= m_pBuyValues[i];
						pNewSellValues[i]			= m_pSellValues[i];
						pNewADLValues[i]			= m_pADLValues[i];
						pNewDuoKongValues[i]		= m_pDuoKongValues[i];
						pNewRealInfoFlag[i]						= m_pRealInfoFlag[i];
					}

					ChangeFenShiRang(CFenshiAnalysis.FenShiRang_Delete, 0);

					m_pPriceValues				= pNewPriceValues;
					m_pChengJiaoValues			= pNewChengJiaoValues;
					m_pAvePriceValues			= pNewAvePriceValues;
					m_pLiangBiValues			= pNewLiangBiValues;
					m_pBuyValues				= pNewBuyValues;
					m_pSellValues				= pNewSellValues;
					m_pADLValues				= pNewADLValues;
					m_pDuoKongValues			= pNewDuoKongValues;
					m_pRealInfoFlag				= pNewRealInfoFlag;
					m_nCurFenShiRang = nNewRang;

					nRang = m_nCurFenShiRang;
				}
				break;
			}
			case CFenshiAnalysis.FenShiRang_Renew:
			{
				// Renew follows the same tests as Reset, but a length that is already large enough
				// is cleared instead of partly zeroed.
				bool bValidd = IsValidFenshiRang(CFenshiAnalysis.FenShiRang_None);
				if (nSetInfo < 0 || !bValidd)
				{
					nRang = ChangeFenShiRang(CFenshiAnalysis.FenShiRang_Init, System.Math.Max(m_nCurFenShiRang, nSetInfo));
				}
				else if (IsValidFenshiRang(nSetInfo))
				{
					nRang = ChangeFenShiRang(CFenshiAnalysis.FenShiRang_Clear, 0);
				}
				else
				{
					// Renew uses the same 60-step rounding, for example 241 to 361 gives exactly
					// 361, but rebuilds through Init, so data is discarded rather than copied.
					int v = nSetInfo - m_nCurFenShiRang;
					int m = m_nCurFenShiRang + ((v / 60) ) * 60;
					if ((v % 60) != 0)
						m += 60;

					int nNewRang = m;

					nRang = ChangeFenShiRang(CFenshiAnalysis.FenShiRang_Init, nNewRang);
				}
				break;
			}
			default:
				break;
			}

			return nRang;
		}
        #endregion
        #region 光标
        //长按调用光标的绘制
        public void DrawCursorLine(Point point)
        {
            // Without a drawing panel there is nowhere to place the cursor.
            if (m_rectDrawPanel == null)
            {
                return;
            }
            //如果不为空，那就先把画在m_pTempDrawCanvas上的Line和Panel全部清掉
            if (m_pRealTimePanel != null)
            {
                //画布清掉
                m_rectDrawPanel.Children.Remove(m_pRealTimePanel);
            }
            m_pRealTimePanel = new GarvilixPanel();
            m_pRealTimePanel.Width = 150;
            m_pRealTimePanel.Height = 150;
            m_pRealTimePanel.Opacity = 0.85;
            m_pRealTimePanel.Background = new SolidColorBrush(Colors.Black);

            m_pRealTimePanel.Children.Clear();
            //画布清掉,之前画出来的所有的线条（不包括键盘、普通的线条等等）
            m_rectDrawPanel.Children.Remove(m_pPricelineDown);
            m_rectDrawPanel.Children.Remove(m_pVollineDown);

            // The touch point becomes a point index, clamped to the last loaded value; for
            // example, with 100 values an index of 150 becomes 99.
            int nCursorPos = m_pPrice.m_pPrice.GetHoriPos(point);

            m_nCursorPos = nCursorPos;

            if (m_nCursorPos > m_pPrice.m_nValueNum - 1)
                m_nCursorPos = m_pPrice.m_nValueNum - 1;

            // With no loaded values the clamp yields -1, and drawing stops here.
            if (-1 == m_nCursorPos)
                return;

            m_pPrice.DrawCursorData(point, m_pRealTimePanel);
            m_pVolume.DrawCursorData(point);

            Line myLine1 = new Line();
            // Both lines use each area's own point x-position at the same index and run from below
            // the title band to the bottom of that area.
            myLine1.X1 = m_pPrice.m_pPrice.m_pPointPos[m_nCursorPos];
            myLine1.Y1 = m_pPrice.m_DCRect.Top + m_pPrice.m_pPrice.HeightRV;
            myLine1.X2 = m_pPrice.m_pPrice.m_pPointPos[m_nCursorPos];
            myLine1.Y2 = m_pPrice.m_DCRect.Bottom;
            myLine1.Stroke = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            myLine1.StrokeThickness = 1;
            m_pPricelineDown = myLine1;
            m_rectDrawPanel.Children.Add(m_pPricelineDown);

            Line myLine2 = new Line();
            myLine2.X1 = m_pVolume.m_pVolume.m_pPointPos[m_nCursorPos];
            myLine2.Y1 = m_pVolume.m_DCRect.Top + m_pVolume.m_pVolume.HeightRV;
            myLine2.X2 = m_pVolume.m_pVolume.m_pPointPos[m_nCursorPos];
            myLine2.Y2 = m_pVolume.m_DCRect.Bottom;
            myLine2.Stroke = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            myLine2.StrokeThickness = 1;
            m_pVollineDown = myLine2;
            m_rectDrawPanel.Children.Add(m_pVollineDown);

            // Only the x of the snapped cursor position is stored in m_pPrePoint.
            m_pPrePoint.X = m_pPrice.m_pPrice.m_pPointPos[m_nCursorPos];

        }
        #endregion

        #region Touch Events

        public void MouseDown(int nFlags, Point point, Border FSBoder)
		{
		    return;
		}
        #endregion
        #endregion
    }

}
