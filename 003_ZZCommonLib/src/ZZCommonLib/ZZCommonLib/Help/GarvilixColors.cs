/*
 * Every colour starts from fixed "#AARRGGBB" text parsed by ToColor during static initialisation.
 * The public fields stay writable so settings can replace them later. Line colours come from a
 * private table of nine entries that GetColor indexes with wrap-around, and GetColorList maps the
 * server's colour number strings through the same lookup.
 */
using System.Globalization;
using Windows.UI;

namespace ALNOVIK.Garvilix.Common.Help
{
    /// <summary>
    /// 界面颜色表: 列表、资讯、画图面板的颜色(CZZSystem.InitSystemSet 从 SystemSet.ini [SplashColor] 读取覆盖),
    /// K线与指标线颜色, 以及 "#AARRGGBB" 文本到颜色的转换
    /// </summary>
    public static class GarvilixColors
    {
        #region 自选股列表
        /// <summary>
        /// Public writable fields: a new value here is seen by every later reader.
        /// </summary>
        public static Color UserStockNameColor = ToColor("#FFFFFFFF");
        public static Color UserStockCodeColor = ToColor("#FFBBBBBB");
        public static Color UserStockCapRatioTxtColor = ToColor("#FFFFFFFF");
        public static Color UserStockCapSwingTxtColor = ToColor("#FFFFFFFF");
        public static Color UserStockFlatPlateColor = ToColor("#FFFFFFFF");
        public static Color UserStockBackground = ToColor("#FF005B8F");
        #endregion

        #region 资讯
        public static Color InfoBackground = ToColor("#FF20262F");
        public static Color InfoTitleFontground = ToColor("#FFFFFF00");
        public static Color InfoFontground = ToColor("#FFFFFFFF");
        #endregion

        #region 行情面板
        public static Color RealDataBackground = ToColor("#FF20262F");
        public static Color DrawPanelBackground = ToColor("#FF000000");
        public static Color ChangeButtonBackground = ToColor("#FF2A3A4C");
        public static Color KLineDragBoderBackground = ToColor("#FF2A3A4C");
        #endregion

        #region K线
        /// <summary>
        /// K线线宽
        /// </summary>
        public static double GarvilixKlWidth = 1;
        public static Color GarvilixLineUpColor = ToColor("#FFFF3232");
        public static Color GarvilixLineDownColor = ToColor("#FF00E600");
        public static Color GarvilixKLineDownColor = ToColor("#FF00FFFF");
        #endregion

        public static Color _garvilixFFYellowColor = ToColor("#FFFFFF00");
        public static Color _garvilixFFBtnColor = ToColor("#FF005B8F");

        /// <summary>
        /// 画线颜色序号对应的颜色: 0 分时价格线, 1 分时均价线, 2 起为指标线(CTechObj 默认 2 + i)
        /// </summary>
        private static Color[] m_ayLineColor = new Color[]
        {
            ToColor("#FFFFFFFF"),
            ToColor("#FFFFFF00"),
            ToColor("#FFFFFFFF"),
            ToColor("#FFFFFF00"),
            ToColor("#FFFF00FF"),
            ToColor("#FF00FF00"),
            ToColor("#FF00FFFF"),
            ToColor("#FFFF8000"),
            ToColor("#FF8080FF")
        };

        /// <summary>
        /// "#AARRGGBB" 文本转颜色(与 Color.ToString() 的格式相同), 格式不对时返回透明色
        /// </summary>
        /// <param name="strColor">颜色文本</param>
        /// <returns>颜色</returns>
        public static Color ToColor(string strColor)
        {
            // nArgb stays 0 for null or badly formed text, and zero in all four bytes is
            // transparent black.
            uint nArgb = 0;
            if (strColor != null)
            {
                // Surrounding spaces and any leading '#' characters are removed. Exactly eight hex
                // digits are required, so six-digit "#RRGGBB" text gives transparent black.
                string strHex = strColor.Trim().TrimStart('#');
                if (strHex.Length != 8 || !uint.TryParse(strHex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out nArgb))
                {
                    nArgb = 0;
                }
            }
            // Example: "#FF3A4A5C" parses to 0xFF3A4A5C, which gives A 255, R 0x3A, G 0x4A and B
            // 0x5C; each byte cast keeps the low 8 bits of its shift.
            return Color.FromArgb((byte)(nArgb >> 24), (byte)(nArgb >> 16), (byte)(nArgb >> 8), (byte)nArgb);
        }

        /// <summary>
        /// 按颜色序号取画线颜色, 超出颜色表时循环使用
        /// </summary>
        /// <param name="nIndex">颜色序号</param>
        /// <returns>颜色</returns>
        public static Color GetColor(int nIndex)
        {
            // Negative numbers fall back to entry 0, so the modulus below never gets a negative
            // index.
            if (nIndex < 0)
            {
                nIndex = 0;
            }
            // Example: with nine entries, index 2 gives entry 2, index 11 gives 11 % 9 = 2, and
            // index 9 wraps to entry 0.
            return m_ayLineColor[nIndex % m_ayLineColor.Length];
        }

        /// <summary>
        /// 服务器返回的颜色序号列表(ColorList, 每行一个序号)转成颜色
        /// </summary>
        /// <param name="ayColor">颜色序号文本</param>
        /// <returns>颜色数组</returns>
        public static Color[] GetColorList(string[] ayColor)
        {
            // Null input gives null, not an empty array.
            if (ayColor == null)
            {
                return null;
            }
            // The result has one colour per input string, in the same order.
            Color[] pColors = new Color[ayColor.Length];
            for (int i = 0; i < ayColor.Length; i++)
            {
                int nIndex;
                // The TryParse result is ignored, so an unparsable entry leaves nIndex at 0 and
                // gets the first colour.
                int.TryParse(ayColor[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out nIndex);
                pColors[i] = GetColor(nIndex);
            }
            return pColors;
        }
    }
}
