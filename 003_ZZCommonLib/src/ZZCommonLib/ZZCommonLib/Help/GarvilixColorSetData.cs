/*
 * Holds the default drawing colours as fields of one shared object. Init builds a new object, so
 * every field returns to its default and changes made to the old one are dropped. Code that kept a
 * reference to the old Instance goes on seeing the old colours.
 */
using Windows.UI;

namespace ALNOVIK.Garvilix.Common.Help
{
    /// <summary>
    /// 画图颜色设置(名称同 GarvilixColorNameType): 涨跌平颜色、边框线、成交量、分时昨收线等
    /// </summary>
    public class GarvilixColorSetData
    {
        private static GarvilixColorSetData _instance = new GarvilixColorSetData();

        public static GarvilixColorSetData Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// 初始化: 重新建立默认的画图颜色(黑色样式)
        /// </summary>
        public static void Init()
        {
            _instance = new GarvilixColorSetData();
        }

        /// <summary>
        /// Each field is parsed from "#AARRGGBB" text by GarvilixColors.ToColor when the object is
        /// built.
        /// </summary>
        public Color DragBoder_FixTextBlock_Color = GarvilixColors.ToColor("#FFBBBBBB");
        public Color CapSwing_Up_Color = GarvilixColors.ToColor("#FFFF3232");
        public Color CapSwing_Down_Color = GarvilixColors.ToColor("#FF00E600");
        public Color Boder_Line_Color = GarvilixColors.ToColor("#FF3A4A5C");
        public Color FlatPlate_Color = GarvilixColors.ToColor("#FFFFFFFF");
        public Color FENSHI_PrePrice_Color = GarvilixColors.ToColor("#FFBBBBBB");
        public Color FENSHI_VolumeAxis_Color = GarvilixColors.ToColor("#FFBBBBBB");
        public Color KL_Rectangular_Color = GarvilixColors.ToColor("#FF00FFFF");
        public Color Hand_Color = GarvilixColors.ToColor("#FFFFFF00");
        public Color TotalHand_Color = GarvilixColors.ToColor("#FFFFFF00");
    }
}
