/*
 * PageType has two pages, each with an alias of equal value. RectValueType numbers six value kinds
 * from 0 to 5.
 */
namespace ALNOVIK.Garvilix.Common.Draws
{
    public enum PageType
    {
        FenShiPage,
        TeachPage,
        TIME_LINE_PAGE = FenShiPage,
        KDAY_PAGE_DRAW = TeachPage
    }

    public enum RectValueType
    {
        nPrice,			//价格
        nAvePrice,		//均价
        nVolume,		//量
        nTime,			//时间
        nKLine,			//K线	
        nTechAna		//技术分析信号
    }
}
