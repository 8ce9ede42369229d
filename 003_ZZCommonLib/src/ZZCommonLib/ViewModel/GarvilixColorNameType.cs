/*
 * Keys for UI color and background settings, numbered 1 to 28 with no gaps. No member is 0, so
 * default(GarvilixColorNameType) matches no named key. The names group by area: KL chart, FENSHI
 * chart, buy/sell power, borders and backgrounds, and money and hand totals.
 */
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 每个系统级界面整体的类型定义点
    /// </summary>
    public enum GarvilixColorNameType
    {
        KL_VerticalAxis_Color=1,
        KL_Quota_Color=2,
        DragBoder_FixTextBlock_Color=3,
        CapSwing_Up_Color = 4,
        CapSwing_Down_Color = 5,
        Title_Color=6,
        Boder_Line_Color = 7,
        Boder_Background = 8,
        DragBoder_Background = 9,
        FlatPlate_Color=10,
        BuySellPower_Buy_Color=11,
        BuySellPower_Sell_Color=12,
        FENSHI_PriceLine_Color=13,
        FENSHI_AvgPriceLine_Color=14,
        FENSHI_PrePrice_Color=15,
        FENSHI_TimeAxis_Color=16,
        FENSHI_VolumeAxis_Color=17,
        KL_QuotaAvgLine1_Color=18,
        KL_QuotaAvgLine2_Color=19,
        KL_QuotaAvgLine3_Color=20,
        KL_QuotaAvgLine4_Color=21,
        KL_QuotaAvgLine5_Color=22,
        Internal_Background = 23,
        Internal_Boder_Color = 24,
        KL_Rectangular_Color = 25,
        TotalMoney_Color = 26,
        Hand_Color = 27,
        TotalHand_Color = 28
    }
}
