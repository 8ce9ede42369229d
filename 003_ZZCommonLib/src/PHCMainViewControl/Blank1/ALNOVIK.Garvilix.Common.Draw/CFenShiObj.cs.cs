/*
 * Keeps the page mode of a drawing view and routes stock changes, drawing and menu commands to one
 * of two helpers built over the same bounds and data manager: a CFenshiAnalysis and a
 * CTechAnalysis. The mode sits in m_nPageType and is read through the Is*Page tests. Most methods
 * check those tests before forwarding anything, so SetPageType has to run before SetStock or Draw
 * for a new mode to take effect. OnMenuMsg is the main entry: it maps a menu ID to a page mode,
 * may rewrite the ID from the stock's code, configures the price object from GetFenshiPrice and
 * ends by calling SetStock.
 */
namespace ALNOVIK.Garvilix.Common.Draw
{
    using System;
    using Windows.Foundation;
    using ALNOVIK.Garvilix.Common.Container;
    using ALNOVIK.Garvilix.Common.Draw.HQFenshiBase;
    using ALNOVIK.Garvilix.Common.Structs;
    using ALNOVIK.Garvilix.UI.View;
    using ALNOVIK.Garvilix.UI.Views;

    /// <summary>
    /// Derives from CBase and passes null as the third base argument; the inherited m_DCRect
    /// decides whether Draw paints anything.
    /// </summary>
    public class CFenShiObj : CBase
    {
        /// <summary>
        /// Page mode as a PAGETYPE value. Most Is*Page tests below mask it against one flag, so a
        /// single value can answer true to several of them, while IsRealInfo and IsLevelToPage need
        /// an exact match.
        /// </summary>
        public PAGETYPE m_nPageType;
        public short m_nFenshiSplType;
        /// <summary>
        /// Fenshi helper created in the constructor; GetCurrentStock, Draw, SetStock and the
        /// auto-push test all delegate to it, and its m_pPrice is the object OnMenuMsg configures
        /// through GetFenshiPrice.
        /// </summary>
        public CFenshiAnalysis m_pFenSelObj;
        public short m_nTechSplType;
        /// <summary>
        /// Tech helper created in the constructor; OnMenuMsg hands indicator menu IDs to it through
        /// SetTechAnaObj.
        /// </summary>
        public CTechAnalysis m_pTechSelObj;
        /// <summary>
        /// Written by SetCurrentStock; GetCurrentStock does not read this field but asks the fenshi
        /// helper instead.
        /// </summary>
        public StockUserInfo m_stockInfo;

        public int m_nValueNum;
        public Int64 m_lTotalVol;

        public void SaveLaskTack()
        {
           
        }

        /// <summary>
        /// Both helpers receive the same bounds and the same data manager as this view, and they
        /// exist before any other method can run, so the delegating methods below can call them
        /// without a null check.
        /// </summary>
        public CFenShiObj(Rect rect, ViewDrawIndexContainer pDataMgt)
            : base(rect, pDataMgt, null)
        {
            this.m_pFenSelObj = new CFenshiAnalysis(rect, pDataMgt);
            this.m_pTechSelObj = new CTechAnalysis(rect, pDataMgt);
        }

        /// <summary>
        /// Returns false at once when bStopAutoPush is false. Otherwise the fenshi helper decides
        /// on a page with the fenshi flag. It also decides on a BAOJIAPAGE whose flags include
        /// neither tech nor report, and every other page returns false. Whenever the helper is
        /// consulted, it is passed true, because the outer test has already required it.
        /// </summary>
        public bool IsNeedEmptyAutoPush(bool bStopAutoPush)
        {
            return
                (bStopAutoPush &&
                    (this.IsFenShiPage() ? this.m_pFenSelObj.IsNeedEmptyAutoPush(bStopAutoPush) :
                        (!this.IsTechPage() &&
                            ((!this.IsReportPage() && this.IsBaoJiaPage()) &&
                                this.m_pFenSelObj.IsNeedEmptyAutoPush(bStopAutoPush)))));
        }

        /// <summary>
        /// Every branch that assigns a stock reads it from the fenshi helper, so the result is that
        /// helper's stock except when the fenshi test is false and either the tech or the report
        /// test is true; in that case null is returned. The BAOJIAPAGE and level-to checks pick the
        /// same source as the fall-through case.
        /// </summary>
        public StockUserInfo GetCurrentStock()
        {
            StockUserInfo stock = null;
            if (this.IsFenShiPage())
            {
                stock = this.m_pFenSelObj.GetCurrentStock();
                return stock;
            }
            if (!this.IsTechPage() && !this.IsReportPage())
            {
                if (this.IsBaoJiaPage())
                {
                    stock = this.m_pFenSelObj.GetCurrentStock();
                    return stock;
                }
                if (this.IsLevelToPage())
                {
                    stock = this.m_pFenSelObj.GetCurrentStock();
                    return stock;
                }
                stock = this.m_pFenSelObj.GetCurrentStock();
            }
            return stock;
        }

        /// <summary>
        /// Stores the stock in m_stockInfo only; neither helper is told about it.
        /// </summary>
        private void SetCurrentStock(StockUserInfo pStock)
        {
            this.m_stockInfo = pStock;
        }

        /// <summary>
        /// Two-argument calls in this class bind to this public overload rather than the private
        /// three-parameter one, because C# prefers the candidate that needs no default values
        /// filled in; bRefresh defaults to true here.
        /// </summary>
        public void SetPageType(PAGETYPE nType, bool bRefresh = true)
        {
            // PAGENONE is stored as FENSHIPAGE, so this method never leaves the view with no page
            // mode.
            if (PAGETYPE.PAGENONE == nType)
            {
				nType = PAGETYPE.FENSHIPAGE;
            }
            this.m_nPageType = nType;
            // Refresh is routed through the virtual SetSize with Rect.Empty, so whichever override
            // is in effect decides what follows a page change; passing false only stores the new
            // mode.
            if (bRefresh)
            {
                this.SetSize(Rect.Empty);
            }
        }

        /// <summary>
        /// Returns the fenshi helper's m_pPrice; OnMenuMsg sets the stock type and liangbi level on
        /// it through this accessor before switching pages.
        /// </summary>
        public CPriceAVG GetFenshiPrice()
        {
            return this.m_pFenSelObj.m_pPrice;
        }

        /// <summary>
        /// Returns the instance created in the constructor, the same one this view forwards stocks
        /// and drawing to.
        /// </summary>
        public CFenshiAnalysis GetFenshiObj()
        {
            return this.m_pFenSelObj;
        }

        public CTechAnalysis GetTechObj()
        {
            return this.m_pTechSelObj;
        }

        /// <summary>
        /// Nothing is drawn while the inherited m_DCRect is empty. Only the fenshi helper draws
        /// here, and only when the fenshi flag is set and neither the report nor the tech flag is;
        /// other page modes draw nothing in this method.
        /// </summary>
        public virtual void Draw(GarvilixPanel pDC)
        {
            if (!this.m_DCRect.IsEmpty)
            {
                if (((!this.IsReportPage() && !this.IsTechPage()) && this.IsFenShiPage()))
                {
                    this.m_pFenSelObj.Draw(pDC);
                }
                else
                {
                    if (!this.IsMingXiPage())
                    {
                        this.IsLevelToPage();
                    }
                }
            }
        }

        public override void SetSize(Rect rcBounds)
        {
        }

        /// <summary>
        /// A null stock is ignored. Pages with the tech or capital flag, or exactly
        /// QueueLevelToPage, are also ignored, even when the fenshi flag is set too. Otherwise
        /// stock, nType and bRequestData go unchanged to the fenshi helper, but only if the fenshi
        /// flag is set. OnMenuMsg passes either its liangbi level or, on a level-to page, the menu
        /// ID as nType.
        /// </summary>
        public void SetStock(StockUserInfo pStock, int nType = 0, bool bRequestData = false)
        {
            if (pStock != null)
            {
                if (!((this.IsTechPage() ||
                        this.IsLevelToPage()) ||
                        this.IsCapitalPage()))
                {
                    if (this.IsFenShiPage())
                    {
                        this.m_pFenSelObj.SetStock(pStock, nType, bRequestData);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards with no stock, so the code-based 2675 remapping is skipped. The final SetStock
        /// then runs only for 1640 and 1641, which fetch the stock from GetCurrentStock.
        /// </summary>
        public virtual void OnMenuMsg(int nID)
        {
            this.OnMenuMsg(nID, null);
        }

        /// <summary>
        /// Works in stages. IDs 2675 to 2679 first switch the page mode. A page with the tech flag
        /// then ends processing, and a level-to page re-sends the current stock. Any other page
        /// maps nID through the long chain below to a page mode, a stock type, a liangbi level and
        /// an index string, then calls SetStock. The chain tests nID after the 2675 remapping, so
        /// 2675 itself can be handled as 1704, 1710, 1713 or 1719.
        /// </summary>
        public void OnMenuMsg(int nID, StockUserInfo pStock)
        {
            // 2676 sets TECHPAGE, 2675 FENSHIPAGE, 2677 REPORTPAGE, 2679 REALINFO and 2678
            // BAOJIAPAGE; any other ID keeps the current page at this stage.
            if (2676 == nID)
            {
                this.SetPageType(PAGETYPE.TECHPAGE, true);
            }
            else
            {
                if (2675 == nID)
                {
                    this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                }
                else
                {
                    if (2677 == nID)
                    {
                        this.SetPageType(PAGETYPE.REPORTPAGE, true);
                    }
                    else
                    {
                        if (2679 == nID)
                        {
                            this.SetPageType(PAGETYPE.REALINFO, true);
                        }
                        else
                        {
                            if (2678 == nID)
                            {
                                this.SetPageType(PAGETYPE.BAOJIAPAGE, true);
                            }
                        }
                    }
                }
            }
            // The tech test masks the flag, so any page mode containing TECHPAGE stops here,
            // including the one 2676 has just set.
            if (!this.IsTechPage())
            {
                // On a page of exactly QueueLevelToPage, the current stock is passed back to
                // SetStock with the menu ID as its type and no data request, and the chain below
                // is skipped.
                if (this.IsLevelToPage())
                {
                    this.SetStock(this.GetCurrentStock(), nID, false);
                }
                else
                {
                    // For 2675 with a stock, nID is rewritten from the stock's code so the chain
                    // picks a matching configuration. Any code that matches none of the cases
                    // below keeps 2675, which falls to the final else of the chain and still
                    // reaches SetStock with tmpLiangbi 0.
                    if ((2675 == nID) &&
                        (null != pStock))
                    {
                        string cCode = pStock.GetCode();
                        // Example: ID 2675 with code "1A0001" first sets FENSHIPAGE, then nID
                        // becomes 1704. The price object gets ShSzStock and liangbi 0,
                        // szIndexValue becomes "1A0001", and SetStock(pStock, 0, false) runs.
                        if (cCode.CompareTo("2A01") == 0)
                        {
                            nID = 1713;
                        }
                        else
                        {
                            if (cCode.CompareTo("1A0001") == 0)
                            {
                                nID = 1704;
                            }
                            else
                            {
                                // Only a code type that passes MakeIndexMarket is remapped
                                // further; MakeMidMarket yielding 256 selects 1710, any other
                                // result 1719.
                                if (CZZHsStruct.MakeIndexMarket(pStock.m_ciStockCode.m_cCodeType))
                                {
                                    if (256 == CZZHsStruct.MakeMidMarket(pStock.m_ciStockCode.m_cCodeType))
                                    {
                                        nID = 1710;
                                    }
                                    else
                                    {
                                        nID = 1719;
                                    }
                                }
                            }
                        }
                    }
                    // These eleven IDs, 1738 through 1748, end the method here with no page
                    // change, no price setting and no SetStock; the 2675 remapping never produces
                    // them.
                    if ((1741 == nID) ||
                        (1742 == nID) ||
                        (1743 == nID) ||
                        (1744 == nID) ||
                        (1745 == nID) ||
                        (1746 == nID) ||
                        (1747 == nID) ||
                        (1748 == nID) ||
                        (1738 == nID) ||
                        (1739 == nID) ||
                        (1740 == nID))
                    {
                        this.IsReportPage();
                        return;
                    }
                    else
                    {
                        // szIndexValue is only read for its length at the end. The default "none"
                        // has four characters, so branches that leave it unchanged (1710, 1719 and
                        // the tech indicator IDs) still reach SetStock. tmpLiangbi carries the
                        // liangbi level a branch chose into SetStock as nType.
                        string szIndexValue = "none";
                        short tmpLiangbi = 0;
                        // 1700, 1703, 1705, 1711, 1712, 1714, 1715 and 1721 share one pattern:
                        // IndexStock, liangbi 0 and FENSHIPAGE. They differ only in szIndexValue.
                        if (1700 == nID)
                        {
                            szIndexValue = "1B0007";
                            this.GetFenshiPrice().SetStockType(HQFenshiBase.CFenshiAnalysis.IndexStock);
                            this.GetFenshiPrice().SetLiangBi(0);
                            this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                        }
                        else
                        {
                            if (1703 == nID)
                            {
                                szIndexValue = "1A0001";
                                this.GetFenshiPrice().SetStockType(HQFenshiBase.CFenshiAnalysis.IndexStock);
                                this.GetFenshiPrice().SetLiangBi(0);
                                this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                            }
                            else
                            {
                                // 1704 and 1713 are the two IDs that choose ShSzStock instead of
                                // IndexStock. 1704 also resets liangbi to 0, while 1713 leaves the
                                // price object's previous liangbi in place.
                                if (1704 == nID)
                                {
                                    szIndexValue = "1A0001";
                                    this.GetFenshiPrice().SetStockType(HQFenshiBase.CFenshiAnalysis.ShSzStock);
                                    this.GetFenshiPrice().SetLiangBi(0);
                                    this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                                }
                                else
                                {
                                    if (1705 == nID)
                                    {
                                        szIndexValue = "1A0002";
                                        this.GetFenshiPrice().SetStockType(HQFenshiBase.CFenshiAnalysis.IndexStock);
                                        this.GetFenshiPrice().SetLiangBi(0);
                                        this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                                    }
                                    else
                                    {
                                        // 1706 sets IndexStock and FENSHIPAGE but does not touch
                                        // liangbi, so the previous level carries over while
                                        // tmpLiangbi stays 0.
                                        if (1706 == nID)
                                        {
                                            szIndexValue = "1A0003";
                                            this.GetFenshiPrice().SetStockType(HQFenshiBase.CFenshiAnalysis.IndexStock);
                                            this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                                        }
                                        else
                                        {
                                            // 1707 to 1709 and 1716 to 1718 set liangbi to 3, 4
                                            // and 5 in that order and copy the level into
                                            // tmpLiangbi. Example: 1708 calls SetLiangBi(4), then,
                                            // with a stock, SetStock(pStock, 4, false).
                                            if (1707 == nID)
                                            {
                                                szIndexValue = "1A0001";
                                                this.GetFenshiPrice().SetStockType(HQFenshiBase.CFenshiAnalysis.IndexStock);
                                                this.GetFenshiPrice().SetLiangBi(3);
                                                tmpLiangbi = 3;
                                                this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                                            }
                                            else
                                            {
                                                if (1708 == nID)
                                                {
                                                    szIndexValue = "1A0001";
                                                    this.GetFenshiPrice().SetStockType(HQFenshiBase.CFenshiAnalysis.IndexStock);
                                                    this.GetFenshiPrice().SetLiangBi(4);
                                                    tmpLiangbi = 4;
                                                    this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                                                }
                                                else
                                                {
                                                    if (1709 == nID)
                                                    {
                                                        szIndexValue = "1A0001";
                                                        this.GetFenshiPrice().SetStockType(HQFenshiBase.CFenshiAnalysis.IndexStock);
                                                        this.GetFenshiPrice().SetLiangBi(5);
                                                        tmpLiangbi = 5;
                                                        this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                                                    }
                                                    else
                                                    {
                                                        // 1710 and 1719, the targets of the index-market
                                                        // remapping, set IndexStock and liangbi 0 but change
                                                        // neither the page nor szIndexValue. When they come
                                                        // from 2675, the page is already FENSHIPAGE.
                                                        if (1710 == nID)
                                                        {
                                                            this.GetFenshiPrice().SetStockType(HQFenshiBase.CFenshiAnalysis.IndexStock);
                                                            this.GetFenshiPrice().SetLiangBi(0);
                                                        }
                                                        else
                                                        {
                                                            if (1711 == nID)
                                                            {
                                                                szIndexValue = "2C01";
                                                                this.GetFenshiPrice().SetStockType(HQFenshiBase.CFenshiAnalysis.IndexStock);
                                                                this.GetFenshiPrice().SetLiangBi(0);
                                                                this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                                                            }
                                                            else
                                                            {
                                                                if (1712 == nID)
                                                                {
                                                                    szIndexValue = "2A01";
                                                                    this.GetFenshiPrice().SetStockType(HQFenshiBase.CFenshiAnalysis.IndexStock);
                                                                    this.GetFenshiPrice().SetLiangBi(0);
                                                                    this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                                                                }
                                                                else
                                                                {
                                                                    if (1713 == nID)
                                                                    {
                                                                        szIndexValue = "2A01";
                                                                        this.GetFenshiPrice().SetStockType(HQFenshiBase.CFenshiAnalysis.ShSzStock);
                                                                        this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                                                                    }
                                                                    else
                                                                    {
                                                                        if (1714 == nID)
                                                                        {
                                                                            szIndexValue = "2A02";
                                                                            this.GetFenshiPrice().SetStockType(HQFenshiBase.CFenshiAnalysis.IndexStock);
                                                                            this.GetFenshiPrice().SetLiangBi(0);
                                                                            this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                                                                        }
                                                                        else
                                                                        {
                                                                            if (1715 == nID)
                                                                            {
                                                                                szIndexValue = "2A03";
                                                                                this.GetFenshiPrice().SetStockType(HQFenshiBase.CFenshiAnalysis.IndexStock);
                                                                                this.GetFenshiPrice().SetLiangBi(0);
                                                                                this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                                                                            }
                                                                            else
                                                                            {
                                                                                if (1716 == nID)
                                                                                {
                                                                                    szIndexValue = "2A01";
                                                                                    this.GetFenshiPrice().SetStockType(HQFenshiBase.CFenshiAnalysis.IndexStock);
                                                                                    this.GetFenshiPrice().SetLiangBi(3);
                                                                                    tmpLiangbi = 3;
                                                                                    this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (1717 == nID)
                                                                                    {
                                                                                        szIndexValue = "2A01";
                                                                                        this.GetFenshiPrice().SetStockType(HQFenshiBase.CFenshiAnalysis.IndexStock);
                                                                                        this.GetFenshiPrice().SetLiangBi(4);
                                                                                        tmpLiangbi = 4;
                                                                                        this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (1718 == nID)
                                                                                        {
                                                                                            szIndexValue = "2A01";
                                                                                            this.GetFenshiPrice().SetStockType(HQFenshiBase.CFenshiAnalysis.IndexStock);
                                                                                            this.GetFenshiPrice().SetLiangBi(5);
                                                                                            tmpLiangbi = 5;
                                                                                            this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (1719 == nID)
                                                                                            {
                                                                                                this.GetFenshiPrice().SetStockType(HQFenshiBase.CFenshiAnalysis.IndexStock);
                                                                                                this.GetFenshiPrice().SetLiangBi(0);
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (1720 == nID)
                                                                                                {
                                                                                                    szIndexValue = "";
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    if (1721 == nID)
                                                                                                    {
                                                                                                        szIndexValue = "1A0300";
                                                                                                        this.GetFenshiPrice().SetStockType(HQFenshiBase.CFenshiAnalysis.IndexStock);
                                                                                                        this.GetFenshiPrice().SetLiangBi(0);
                                                                                                        this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        // 1640 to 1642 write m_nLiangBi directly instead of
                                                                                                        // calling SetLiangBi and set FENSHIPAGE. They then
                                                                                                        // replace the passed stock with GetCurrentStock, so
                                                                                                        // the stock comes from the fenshi helper even when
                                                                                                        // none was passed. Levels are 0, 2 and 1 in that
                                                                                                        // order.
                                                                                                        if (1640 == nID)
                                                                                                        {
                                                                                                            szIndexValue = "null;0";
                                                                                                            this.GetFenshiPrice().m_nLiangBi = 0;
                                                                                                            this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                                                                                                            pStock = this.GetCurrentStock();
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            if (1641 == nID)
                                                                                                            {
                                                                                                                szIndexValue = "null;2";
                                                                                                                this.GetFenshiPrice().m_nLiangBi = 2;
                                                                                                                this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                                                                                                                tmpLiangbi = 2;
                                                                                                                pStock = this.GetCurrentStock();
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                if (1642 == nID)
                                                                                                                {
                                                                                                                    szIndexValue = "null;1";
                                                                                                                    this.GetFenshiPrice().m_nLiangBi = 1;
                                                                                                                    this.SetPageType(PAGETYPE.FENSHIPAGE, true);
                                                                                                                    tmpLiangbi = 1;
                                                                                                                    pStock = this.GetCurrentStock();
                                                                                                                    // The page was just set to FENSHIPAGE, so 1642 calls
                                                                                                                    // the fenshi helper's SetData and returns before the
                                                                                                                    // final SetStock.
                                                                                                                    if (this.IsFenShiPage())
                                                                                                                    {
                                                                                                                        this.m_pFenSelObj.SetData();
                                                                                                                    }
                                                                                                                    return;
                                                                                                                }
                                                                                                                if (0x66a == nID)
                                                                                                                {
                                                                                                                    szIndexValue = "null;1";
                                                                                                                    this.SetPageType(PAGETYPE.TECHPAGE, true);
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    // 0x66b through 0x670 switch to TECHPAGE with index
                                                                                                                    // strings "null;2" to "null;7". Because the tech
                                                                                                                    // flag is then set, the final SetStock forwards
                                                                                                                    // nothing for them.
                                                                                                                    if (0x66b == nID)
                                                                                                                    {
                                                                                                                        szIndexValue = "null;2";
                                                                                                                        this.SetPageType(PAGETYPE.TECHPAGE, true);
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        if (0x66c == nID)
                                                                                                                        {
                                                                                                                            szIndexValue = "null;3";
                                                                                                                            this.SetPageType(PAGETYPE.TECHPAGE, true);
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            if (0x66d == nID)
                                                                                                                            {
                                                                                                                                szIndexValue = "null;4";
                                                                                                                                this.SetPageType(PAGETYPE.TECHPAGE, true);
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                if (0x66e == nID)
                                                                                                                                {
                                                                                                                                    szIndexValue = "null;5";
                                                                                                                                    this.SetPageType(PAGETYPE.TECHPAGE, true);
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    if (0x66f == nID)
                                                                                                                                    {
                                                                                                                                        szIndexValue = "null;6";
                                                                                                                                        this.SetPageType(PAGETYPE.TECHPAGE, true);
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                    {
                                                                                                                                        if (0x670 == nID)
                                                                                                                                        {
                                                                                                                                            szIndexValue = "null;7";
                                                                                                                                            this.SetPageType(PAGETYPE.TECHPAGE, true);
                                                                                                                                        }
                                                                                                                                        else
                                                                                                                                        {
                                                                                                                                            // These twenty-one IDs, 22 and 0x68d through 1696,
                                                                                                                                            // are handed to the tech helper through
                                                                                                                                            // SetTechAnaObj without changing the page.
                                                                                                                                            // szIndexValue keeps "none", so the final SetStock
                                                                                                                                            // still follows.
                                                                                                                                            if ((22 == nID) ||
                                                                                                                                                (0x68d == nID) ||
                                                                                                                                                (1678 == nID) ||
                                                                                                                                                (1679 == nID) ||
                                                                                                                                                (1696 == nID) ||
                                                                                                                                                (1680 == nID) ||
                                                                                                                                                (1681 == nID) ||
                                                                                                                                                (1695 == nID) ||
                                                                                                                                                (1682 == nID) ||
                                                                                                                                                (1683 == nID) ||
                                                                                                                                                (1684 == nID) ||
                                                                                                                                                (1685 == nID) ||
                                                                                                                                                (1686 == nID) ||
                                                                                                                                                (1687 == nID) ||
                                                                                                                                                (1688 == nID) ||
                                                                                                                                                (1694 == nID) ||
                                                                                                                                                (1689 == nID) ||
                                                                                                                                                (1690 == nID) ||
                                                                                                                                                (1691 == nID) ||
                                                                                                                                                (1692 == nID) ||
                                                                                                                                                (1693 == nID))
                                                                                                                                            {
                                                                                                                                                this.m_pTechSelObj.SetTechAnaObj(nID);
                                                                                                                                            }
                                                                                                                                            else
                                                                                                                                            {
                                                                                                                                                // Any ID matched by none of the branches gets this
                                                                                                                                                // string, including a 2675 that was not remapped,
                                                                                                                                                // and still reaches SetStock with tmpLiangbi 0.
                                                                                                                                                szIndexValue = "null;5;";
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Reached only by branches that did not return earlier. It needs both an
                        // index string longer than two characters and a stock, and SetStock then
                        // applies its own page checks before forwarding.
                        if (szIndexValue.Length > 2)
                        {
                            if (pStock != null)
                            {
                                this.SetStock(pStock, tmpLiangbi, false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Virtual, and requests nothing itself in this class. A null pInfo is skipped at once;
        /// otherwise only the page tests run, in the order written.
        /// </summary>
        public virtual void RequestData(StockUserInfo pInfo = null, bool bUpdate = false)
        {
            if (pInfo != null)
            {
                if ((((((!this.IsFenShiPage() &&
                    !this.IsTechPage()) &&
                    !this.IsReportPage()) &&
                    !this.IsMingXiPage()) &&
                    !this.IsLevelToPage()) &&
                    !this.IsBaoJiaPage()) &&
                    !this.IsCapitalPage())
                {
                    this.IsTenGradePage();
                }
            }
        }

        public void OnUpdateData(byte[] pData)
        {
        }

        public void OnUpdateData(byte[] pData, DataHead pHead, int nLen, int nBegin)
        {
        }

        private void SetPageType(PAGETYPE nType, bool bRefresh = false, int nFlag = 0)
        {
        }

        /// <summary>
        /// Every Is*Page test reads the page mode through this accessor.
        /// </summary>
        public PAGETYPE GetPageType()
        {
            return this.m_nPageType;
        }

        /// <summary>
        /// Masks the page value with TECHPAGE, so it is true whenever that flag is among the bits
        /// set, whatever else is combined with it. IsFenShiPage through IsTenGradePage follow the
        /// same rule for their own flag.
        /// </summary>
        public bool IsTechPage()
        {
            return (PAGETYPE.TECHPAGE == (this.GetPageType() & PAGETYPE.TECHPAGE));
        }

        public bool IsFenShiPage()
        {
            return (PAGETYPE.FENSHIPAGE == (this.GetPageType() & PAGETYPE.FENSHIPAGE));
        }

        public bool IsReportPage()
        {
            return (PAGETYPE.REPORTPAGE == (this.GetPageType() & PAGETYPE.REPORTPAGE));
        }

        public bool IsBaoJiaPage()
        {
            return (PAGETYPE.BAOJIAPAGE == (this.GetPageType() & PAGETYPE.BAOJIAPAGE));
        }

        public bool IsMingXiPage()
        {
            return (PAGETYPE.MINGXIPAGE == (this.GetPageType() & PAGETYPE.MINGXIPAGE));
        }

        public bool IsCapitalPage()
        {
            return (PAGETYPE.CAPITAL == (this.GetPageType() & PAGETYPE.CAPITAL));
        }

        public bool IsTenGradePage()
        {
            return (PAGETYPE.TenGrade == (this.GetPageType() & PAGETYPE.TenGrade));
        }

        /// <summary>
        /// Exact comparison, unlike the masked tests above: a page value that combines REALINFO
        /// with any other bit returns false.
        /// </summary>
        public bool IsRealInfo()
        {
            return (PAGETYPE.REALINFO == this.GetPageType());
        }

        /// <summary>
        /// Also an exact comparison, so only a page value of exactly QueueLevelToPage counts.
        /// SetStock and OnMenuMsg use it to choose the level-to path.
        /// </summary>
        public bool IsLevelToPage()
        {
            return (PAGETYPE.QueueLevelToPage == this.GetPageType());
        }
    }
}
