using System;
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.AppData;

namespace ALNOVIK.Garvilix.Common.Net.Decode
{
    class GarvilixMSDecodeDatali : IMSDecodeAdapter
    {
        public bool GetDecodeData(byte[] pData, RecvHeadJy head, ref MSDecodeData decodeData)
        {
            //²â³ÊÐÐÇéÐÐÚÃÎóÂ¢°ü£¬¾äÎªJY_MOBILE_FLAG¡£

            //transfer data byte[] to short
            byte[] srcData = pData;

            return ConvterTo03Ex(srcData, ref decodeData);
        }

        protected bool ConvterTo03Ex(byte[] srcData, ref MSDecodeData decodeData)
        {
            //´ÓÖÐ¼ä°üÍ·¹³²¦¶Ê£¬·ñÔò»á±äÎªÖÐÎÄ
            int nIndex = 0;
            int nHHeadSize = GarvilixConverter.BytesToInt32(srcData, nIndex); //head size
            nIndex += 4;

            //Ê£ÏÂÄ£ÄâÕýÈ·µÄ°ü¡£
            UInt16 uSubType = GarvilixConverter.BytesToUInt16(srcData, nIndex);
            return DealData(srcData, nIndex, uSubType.ToString(), ref decodeData);
        }

        protected bool DealData(byte[] srcData, int index, string action, ref MSDecodeData decodeData)
        {
            string[] keyList = null;

            GarvilixMSConfig.Instance.GetAnsKeys(action, out keyList);
            int nIndex = index;

            if (keyList == null || keyList.Length <= 0)
            {
                return false;
            }

         
            nIndex = AddAction(ref decodeData.StringData, srcData, nIndex, 2);//½è×¹ÆÂÉ¯³öÂÒ·þÚÀÖÊÚÆÂ·þÛÛÛÛÛÛÛ

            foreach (string strKey in keyList)
            {
                
                if (GarvilixMSConfig.Instance.IsGridKey(strKey, action))
                {
                    nIndex = AddUnicodeGridItem(ref decodeData.StringData, strKey, srcData, nIndex, 4);
                    continue;
                }

                if (GarvilixMSConfig.Instance.IsUnicodeKey(strKey, action))
                {
                    nIndex = AddUnicodeItem(ref decodeData.StringData, strKey, srcData, nIndex, 4);
                    continue;
                }

                if (GarvilixMSConfig.Instance.IsGBKKey(strKey, action))
                {
                    nIndex = AddGBKItem(ref decodeData.StringData, strKey, srcData, nIndex, 4);
                    continue;
                }

                if (GarvilixMSConfig.Instance.IsBindDataKey(strKey, action))
                {
                    nIndex = AddBindData(ref decodeData.StringData, strKey, srcData, nIndex, 4);
                    continue;
                }

                if (GarvilixMSConfig.Instance.IsBytesKey(strKey, action))
                {
                    byte[] bytesTemp = null;
                    nIndex = AddBytesData(out bytesTemp, strKey, srcData, nIndex, 4);
                    decodeData.BytesValueMap.Add(strKey, bytesTemp);
                    continue;
                }

                nIndex = AddUTFItem(ref decodeData.StringData, strKey, srcData, nIndex, 4);
            }

            return true;
        }

        protected static int AddBytesItemNoLenth(ref string strRet, string itemName, byte[] srcData, int nIndex, int nlen)
        {
            string szRet = string.Empty;

            for (int i = 0; i < nlen; i++)
            {
                szRet += srcData[nIndex] + "|";
                nIndex++;
            }

            strRet += string.Format("{0}={1}" + CGarvilixRequestParamID.SuffixBreak, itemName, szRet);
            return nIndex;
        }

        protected static int AddBytesData(out byte[] retBytes, string itemName, byte[] srcData, int nIndex, int nlen)
        {
            //¶ÁÇ°ËÄ×Ö½Ú£ºã£×ª³ÉÒÆ¶²
            int nLength = GarvilixConverter.BytesToInt32(srcData, nIndex);
            nIndex += 4;

            retBytes = new byte[nLength];
            Array.Copy(srcData, nIndex, retBytes, 0, nLength);
            nIndex += nLength;
            return nIndex;
        }

        protected static int AddDicBytesData(ref Dictionary<string, byte[]> retBytesValueMap, string itemName, byte[] srcData, int nIndex, int nlen)
        {
            //¶ÁÇ°ËÄ×Ö½Ú£ºã£×ª³ÉÒÆ¶²
            int nLength = GarvilixConverter.BytesToInt32(srcData, nIndex);
            nIndex += 4;

            byte[] retBytes = new byte[nLength];
            Array.Copy(srcData, nIndex, retBytes, 0, nLength);
            retBytesValueMap.Add(itemName, retBytes);
            nIndex += nLength;
            return nIndex;
        }

        protected static int AddBindData(ref string strRet, string itemName, byte[] srcData, int nIndex, int nlen)
        {
            //¶Á³ö³¤¶È
            int nLength = GarvilixConverter.BytesToInt32(srcData, nIndex);
            nIndex += 4;

            //¶ÁÊ±¼ä 
            nIndex = AddBytesItemNoLenth(ref strRet, CGarvilixRequestParamID.NowTime, srcData, nIndex, 2);

            //¶Á ±êÍ¼ÒÆÅ»
            nIndex = AddBytesItemNoLenth(ref strRet, CGarvilixRequestParamID.ColorList, srcData, nIndex, nLength - 2);

            return nIndex;
        }

        protected static int AddUTFItem(ref string strRet, string itemName, byte[] srcData, int nIndex, int nlen)
        {
            //¶ÁÇ°ËÄ×Ö½Ú£ºã£×ª³ÉÒÆ¶²
            int nLength = GarvilixConverter.BytesToInt32(srcData, nIndex);
            nIndex += 4;
            strRet += string.Format("{0}={1}" + CGarvilixRequestParamID.SuffixBreak, itemName, GarvilixConverter.BytesToString(srcData, nIndex, nLength));
            nIndex += nLength;
            return nIndex;
        }

        protected static int AddUnicodeGridItem(ref string strRet, string itemName, byte[] srcData, int nIndex, int nlen)
        {
            int nLength = GarvilixConverter.BytesToInt32(srcData, nIndex);
            nIndex += 4;
            strRet += string.Format("<GRID0>{0}</GRID0>" + CGarvilixRequestParamID.SuffixBreak, GarvilixConverter.BytesToStringUnicode(srcData, nIndex, nLength));
            nIndex += nLength;
            return nIndex;
        }

        protected static int AddUnicodeItem(ref string strRet, string itemName, byte[] srcData, int nIndex, int nlen)
        {
            int nLength = GarvilixConverter.BytesToInt32(srcData, nIndex);
            nIndex += 4;
            strRet += string.Format("{0}={1}" + CGarvilixRequestParamID.SuffixBreak, itemName, GarvilixConverter.BytesToStringUnicode(srcData, nIndex, nLength));
            nIndex += nLength;
            return nIndex;
        }

        protected static int AddGBKItem(ref string strRet, string itemName, byte[] srcData, int nIndex, int nlen)
        {
            int nLength = GarvilixConverter.BytesToInt32(srcData, nIndex);
            nIndex += 4;
            strRet += string.Format("{0}={1}" + CGarvilixRequestParamID.SuffixBreak, itemName, GarvilixConverter.BytesToStringForGBK(srcData, nIndex, nLength));
            nIndex += nLength;
            return nIndex;
        }

        protected static int AddAction(ref string strRet, byte[] srcData, int nIndex, int Lenth)
        {
            strRet += string.Format("{0}={1}" + CGarvilixRequestParamID.SuffixBreak, CGarvilixRequestParamID.Action, GarvilixConverter.BytesToInt16(srcData, nIndex));
            nIndex += 2;
            return nIndex;
        }
     
    }
}
