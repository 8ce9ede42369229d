/*
 * Integer codes for technical indicators. VOL keeps 22, the same value as INDICATOR_CJE in
 * GarvilixEnumType.TechType, and the sixteen codes from MACD to BOLL form an unbroken range from
 * 1677 to 1692.
 */
namespace ALNOVIK.Garvilix.Common.Help
{
    /// <summary>
    /// 技术指标编号(同TechIndexHelper.GetTechNameByIndex)
    /// </summary>
    public static class WeightMasterType
    {
        public const int VOL = 22;
        public const int MACD = 1677;
        public const int DMI = 1678;
        public const int DMA = 1679;
        public const int TRIX = 1680;
        public const int BRAR = 1681;
        public const int VR = 1682;
        public const int OBV = 1683;
        public const int ASI = 1684;
        public const int EMV = 1685;
        public const int WVAD = 1686;
        public const int RSI = 1687;
        public const int WR = 1688;
        public const int KDJ = 1689;
        public const int CCI = 1690;
        public const int ROC = 1691;
        public const int BOLL = 1692;
    }
}
