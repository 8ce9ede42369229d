using System;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Net;

namespace ALNOVIK.Garvilix.Common.Net.Decode
{
    public class ParseHelper
    {
        public static bool DealData(byte[] pData, RecvHeadJy head, out GarvilixJYAnaParseData parseData)
        {
            try
            {
                parseData = new GarvilixJYAnaParseData();

                // Éú³ÉÉùÆ§Â¢³öÂÒ·þÓÚÂì²âÊëÆÂÎôÕï°²
                GarvilixMSParseAdapter pAdpter = new GarvilixMSParseAdapter();
                MSDecodeData decodeData = pAdpter.ParseData(pData, head);

                // ½âÎöÓÚÉùÆ§·½ÐÐÏ±³öÆ¥Á½ÓÎ½âÎëÐÂýÆÂÎôÕï°²
                return parseData.DealData(decodeData);
            }
            catch (Exception e)
            {
                GarvilixLog.Write("ParseHelper.DealData:" + e.Message, TraceLevel.Off);
                parseData = null;
                return false;
            }
        }
    }
}
