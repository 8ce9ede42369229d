using System;
using System.Linq;

namespace ALNOVIK.Garvilix.Common.Net
{
    /// <summary>
    /// ÔÚ·þÎñÆ÷ÍøÂçÍ¨Ñ¶ÖÐÒ»Ð©²ÎÊýµÄÖ¸¶¨ÏÂ±ê
    /// </summary>
	public class CParamIndex
	{
		#region index
		//from
		private static Int16 FromIndex   = 4;

        //³£ÓÃ
        private static Int16 ActionIndex = 0;
        private static Int16 ReqNoIndex = 1;
        private static short ErrorNoIndex = 2;
        private static Int16 ErrorMessageIndex = 3;
        private static Int16 TokenIndex = 4;
        private static Int16 OnLineMessageIndex = 5;
        private static Int16 HsStringIndex = 6;
        private static Int16 ServerIndex = 7;
        private static Int16 ServerMRIndex = 8;
        private static Int16 UpdateSignIndex = 9;
        private static Int16 UpdateAddr = 10;

        //·Ç³£ÓÃ
        private static short DeviceTypeIndex = 7;
        private static short BinDataIndex = 8;
        private static Int16 StocktypeIndex = 9;

		#endregion
	}
}
