/*
 * Keeps a table of StockType session definitions keyed by market type code. Init fills it with
 * hard-coded morning and afternoon open and close minutes. Add inserts an entry only when Get
 * finds nothing for its code. Get tries the exact code, then CZZHsStruct.MakeMainMarket of it,
 * then CZZHsStruct.MakeMarket of it. GetTypeTime uses the same lookup to return a type's time
 * slots. The map starts empty, so lookups find nothing until Init or Add has run.
 */
using System.Collections.Generic;

namespace ALNOVIK.Garvilix.Common.Structs
{
    public class StockTypeEx : StockType
    {
        /// <summary>
        /// Keyed by m_nStockType. Add never overwrites, so each key keeps the first definition
        /// stored for it.
        /// </summary>
        public Dictionary<ushort, StockType> m_Map = new Dictionary<ushort, StockType>();

        public StockTypeEx()
        {
        }

        // 初始化
        public void Init()
        {
            // Clearing first lets a repeated Init start over; without it Add, which never
            // replaces, would keep every earlier entry.
            m_Map.Clear();

            StockType pStockType = null;

            //沪深A、B股市,深圳A、B股市,深圳指数
            pStockType = new StockType();
            pStockType.m_nStockType = 0x1000;
            pStockType.m_nAheadOpenTime = 570;
            pStockType.m_nAheadCloseTime = 690;
            pStockType.m_nAfterOpenTime = 780;
            pStockType.m_nAfterCloseTime = 900;
            // GetTotalTime reads the four bounds, so it must run after they are set. Here it gives
            // 120 + 120 = 240.
            pStockType.m_nTotalTime = pStockType.GetTotalTime();
            Add(pStockType);

            pStockType = new StockType();
            pStockType.m_nStockType = 0x4500;
            pStockType.m_nAheadOpenTime = 555;
            pStockType.m_nAheadCloseTime = 690;
            pStockType.m_nAfterOpenTime = 780;
            pStockType.m_nAfterCloseTime = 915;
            pStockType.m_nTotalTime = pStockType.GetTotalTime();
            Add(pStockType);

            pStockType = new StockType();
            pStockType.m_nStockType = 0x4000;
            pStockType.m_nAheadOpenTime = 540;
            pStockType.m_nAheadCloseTime = 690;
            pStockType.m_nAfterOpenTime = 810;
            pStockType.m_nAfterCloseTime = 900;
            pStockType.m_nTotalTime = pStockType.GetTotalTime();
            Add(pStockType);

            pStockType = new StockType();
            pStockType.m_nStockType = 0x5110;
            // From this entry through the 0x5000 one, the first session runs to 1440 (midnight)
            // and the second resumes at 0. Here 900–1440 plus 0–90 gives 630 minutes.
            pStockType.m_nAheadOpenTime = 900;
            pStockType.m_nAheadCloseTime = 1440;
            pStockType.m_nAfterOpenTime = 0;
            pStockType.m_nAfterCloseTime = 90;
            pStockType.m_nTotalTime = pStockType.GetTotalTime();
            Add(pStockType);

            pStockType = new StockType();
            pStockType.m_nStockType = 0x5180;
            pStockType.m_nAheadOpenTime = 1290;
            pStockType.m_nAheadCloseTime = 1440;
            pStockType.m_nAfterOpenTime = 0;
            pStockType.m_nAfterCloseTime = 330;
            pStockType.m_nTotalTime = pStockType.GetTotalTime();
            Add(pStockType);

            pStockType = new StockType();
            // A pair like 540–1440 and 0–540 covers a whole day: 900 + 540 = 1440 minutes.
            pStockType.m_nStockType = 0x5270;
            pStockType.m_nAheadOpenTime = 540;
            pStockType.m_nAheadCloseTime = 1440;
            pStockType.m_nAfterOpenTime = 0;
            pStockType.m_nAfterCloseTime = 540;
            pStockType.m_nTotalTime = pStockType.GetTotalTime();
            Add(pStockType);

            pStockType = new StockType();
            pStockType.m_nStockType = 0x5600;
            pStockType.m_nAheadOpenTime = 480;
            pStockType.m_nAheadCloseTime = 1440;
            pStockType.m_nAfterOpenTime = 0;
            pStockType.m_nAfterCloseTime = 480;
            pStockType.m_nTotalTime = pStockType.GetTotalTime();
            Add(pStockType);

            pStockType = new StockType();
            pStockType.m_nStockType = 0x8000;
            pStockType.m_nAheadOpenTime = 480;
            pStockType.m_nAheadCloseTime = 1440;
            pStockType.m_nAfterOpenTime = 0;
            pStockType.m_nAfterCloseTime = 480;
            pStockType.m_nTotalTime = pStockType.GetTotalTime();
            Add(pStockType);

            pStockType = new StockType();
            // 0x5600 was added above, so Add finds it through Get and this second definition is
            // not stored.
            pStockType.m_nStockType = 0x5600;
            pStockType.m_nAheadOpenTime = 480;
            pStockType.m_nAheadCloseTime = 1440;
            pStockType.m_nAfterOpenTime = 0;
            pStockType.m_nAfterCloseTime = 480;
            pStockType.m_nTotalTime = pStockType.GetTotalTime();
            Add(pStockType);

            pStockType = new StockType();
            pStockType.m_nStockType = 0x5500;
            pStockType.m_nAheadOpenTime = 480;
            pStockType.m_nAheadCloseTime = 1440;
            pStockType.m_nAfterOpenTime = 0;
            pStockType.m_nAfterCloseTime = 480;
            pStockType.m_nTotalTime = pStockType.GetTotalTime();
            Add(pStockType);

            pStockType = new StockType();
            pStockType.m_nStockType = 0x5400;
            pStockType.m_nAheadOpenTime = 360;
            pStockType.m_nAheadCloseTime = 1440;
            pStockType.m_nAfterOpenTime = 0;
            pStockType.m_nAfterCloseTime = 360;
            pStockType.m_nTotalTime = pStockType.GetTotalTime();
            Add(pStockType);

            pStockType = new StockType();
            pStockType.m_nStockType = 0x5B00;
            pStockType.m_nAheadOpenTime = 480;
            pStockType.m_nAheadCloseTime = 1440;
            pStockType.m_nAfterOpenTime = 0;
            pStockType.m_nAfterCloseTime = 480;
            pStockType.m_nTotalTime = pStockType.GetTotalTime();
            Add(pStockType);

            pStockType = new StockType();
            pStockType.m_nStockType = 0x5700;
            pStockType.m_nAheadOpenTime = 420;
            pStockType.m_nAheadCloseTime = 1440;
            pStockType.m_nAfterOpenTime = 0;
            pStockType.m_nAfterCloseTime = 420;
            pStockType.m_nTotalTime = pStockType.GetTotalTime();
            Add(pStockType);

            pStockType = new StockType();
            pStockType.m_nStockType = 0x5300;
            pStockType.m_nAheadOpenTime = 360;
            pStockType.m_nAheadCloseTime = 1440;
            pStockType.m_nAfterOpenTime = 0;
            pStockType.m_nAfterCloseTime = 360;
            pStockType.m_nTotalTime = pStockType.GetTotalTime();
            Add(pStockType);

            pStockType = new StockType();
            pStockType.m_nStockType = 0x5800;
            pStockType.m_nAheadOpenTime = 420;
            pStockType.m_nAheadCloseTime = 1440;
            pStockType.m_nAfterOpenTime = 0;
            pStockType.m_nAfterCloseTime = 420;
            pStockType.m_nTotalTime = pStockType.GetTotalTime();
            Add(pStockType);

            pStockType = new StockType();
            pStockType.m_nStockType = 0x5900;
            pStockType.m_nAheadOpenTime = 300;
            pStockType.m_nAheadCloseTime = 1440;
            pStockType.m_nAfterOpenTime = 0;
            pStockType.m_nAfterCloseTime = 300;
            pStockType.m_nTotalTime = pStockType.GetTotalTime();
            Add(pStockType);

            pStockType = new StockType();
            pStockType.m_nStockType = 0x5000;
            pStockType.m_nAheadOpenTime = 300;
            pStockType.m_nAheadCloseTime = 1440;
            pStockType.m_nAfterOpenTime = 0;
            pStockType.m_nAfterCloseTime = 300;
            pStockType.m_nTotalTime = pStockType.GetTotalTime();
            Add(pStockType);

            //港股
            pStockType = new StockType();
            pStockType.m_nStockType = 0x2000;
            pStockType.m_nAheadOpenTime = 570;
            pStockType.m_nAheadCloseTime = 720;
            pStockType.m_nAfterOpenTime = 780;
            pStockType.m_nAfterCloseTime = 960;
            // The midday gap runs from 720 to 780, giving a total of 150 + 180 = 330 minutes.
            pStockType.m_nTotalTime = pStockType.GetTotalTime();
            Add(pStockType);
        }

        /// <summary>
        /// A code is skipped whenever Get already resolves it, including through the MakeMainMarket
        /// or MakeMarket fallback. An entry whose fallback codes are already present is therefore
        /// not stored, so the order of Add calls in Init matters.
        /// </summary>
        public void Add(StockType pData)
        {
            if (Get(pData.m_nStockType) == null)
            {
                m_Map.Add(pData.m_nStockType, pData);
            }
        }

        /// <summary>
        /// Tries the exact code, then the code reduced by MakeMainMarket, then by MakeMarket. It
        /// returns the first match, or null when none of the three keys is present.
        /// </summary>
        public StockType Get(ushort nMarketType)
        {
            StockType pStstruct = null;
            if (m_Map == null)
            {
                return null;
            }

            if (m_Map.TryGetValue(nMarketType, out pStstruct))
            {
                return pStstruct;
            }

            ushort nMainMarketTye = (ushort)CZZHsStruct.MakeMainMarket(nMarketType);
            if (m_Map.TryGetValue(nMainMarketTye, out pStstruct))
            {
                return pStstruct;
            }

            ushort nMarketTye = (ushort)CZZHsStruct.MakeMarket(nMarketType);
            if (m_Map.TryGetValue(nMarketTye, out pStstruct))
            {
                return pStstruct;
            }
            return null;
        }

        public HSTypeTime[] GetTypeTime(ushort cCodeType, int nSize)
        {
            // Returns the matched type's own m_nTimes array rather than a copy, so a caller's
            // changes alter the stored definition. Returns null when Get finds no type.
            StockType pHsType = Get(cCodeType);
            if (pHsType == null)
            {
                return null;
            }
            nSize = pHsType.m_nTimes.Length;
            return pHsType.m_nTimes;
        }

        public static int m_lDate = 20111017;
    }
}
