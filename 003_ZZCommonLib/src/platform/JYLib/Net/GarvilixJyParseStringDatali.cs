/*
 * Converts a binary response buffer into one text string of name=value entries, each followed by
 * CGarvilixRequestParamID.SuffixBreak. GetString goes through ConvterTo03Ex, which reads a 4-byte
 * header length and a 2-byte function ID. It then asks GarvilixMSConfig for the ordered field keys
 * of that ID and decodes each length-prefixed field with the encoding the config assigns to its
 * key. The Add* helpers share one moving offset: each reads at the offset it is given, appends to
 * strRet by ref and returns the offset just past what it consumed, so they must be called in wire
 * order. ConvterTo03 is a second path with fixed layouts for function IDs 2, 89 and 10000.
 */
using System;
using System.Text;

using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Net
{
   public class GarvilixJyParseStringDatali:IJyParseString
    {
       public string GetString(byte[] pData, RecvHeadJy head)
       {
           // The head argument is not consulted; the whole result comes from the bytes of pData
           // alone.
           byte[] srcData = pData;
           return ConvterTo03Ex(srcData);
       }

        /// <summary>
        /// Offset 0 holds a 4-byte header length and offset 4 a 2-byte function ID. The offset
        /// handed on stays at 4, not 6, so the Action entry that DealData writes first re-reads
        /// those same two bytes.
        /// </summary>
        protected string ConvterTo03Ex(byte[] srcData)
        {
            string strRet = string.Empty;

            int nIndex = 0;
            int headerLenth = GarvilixConverter.BytesToInt32(srcData, nIndex);
            nIndex += 4;
            ushort recvFuncID = GarvilixConverter.BytesToUInt16(srcData, nIndex);

            // The function ID is turned into decimal text, for example ID 89 becomes "89", and
            // that text is the key used to look up the field layout in the config.
            return DealData(srcData, nIndex, recvFuncID.ToString());
        }

        /// <summary>
        /// Builds the result from a layout held in configuration rather than in code. If the config
        /// has no keys for the action, the result is an empty string and no bytes are read at all.
        /// </summary>
        protected string DealData(byte[] srcData, int index,string action)
        {
            string strRet = string.Empty;
            string[] keys=null;
            GarvilixMSConfig.Instance.GetAnsKeys(action, out keys);
            int nIndex = index;

            if (null == keys || keys.Length <= 0)
            {
                return strRet;
            }

            // Action is always the first entry and takes 2 bytes; the configured fields are read
            // after it.
            nIndex = AddAction(ref strRet, srcData, nIndex, 2);
            // Keys are processed in config order, and that order must match the byte order on the
            // wire, because every read starts where the previous one ended.
            foreach (string key in keys)
            {
                // The type checks run in a fixed priority: grid, then Unicode, then GBK, then bind
                // data. A key matching more than one check is handled by the first match, and a
                // key matching none is decoded as UTF.
                if (GarvilixMSConfig.Instance.IsGridKey(key,"0"))
                {
                    nIndex = AddUnicodeGridItem(ref strRet, key, srcData, nIndex, 4);
                }
                else if (GarvilixMSConfig.Instance.IsUnicodeKey(key,"0"))
                {
                    nIndex = AddUnicodeItem(ref strRet, key, srcData, nIndex, 4);
                }
                else if (GarvilixMSConfig.Instance.IsGBKKey(key,"0"))
                {
                    nIndex = AddGBKItem(ref strRet, key, srcData, nIndex, 4);
                }
                else if (GarvilixMSConfig.Instance.IsBindDataKey(key,"0"))
                {
                    nIndex = AddBindData(ref strRet, key, srcData, nIndex, 4);
                }
                else
                {
                    nIndex = AddUTFItem(ref strRet, key, srcData, nIndex, 4);
                }
                
            }

          


            return strRet;
        }

       /// <summary>
       /// Alternative to ConvterTo03Ex that chooses the layout with a switch on the function ID
       /// instead of reading it from configuration.
       /// </summary>
       protected string ConvterTo03(byte[] srcData)
       {
           string strRet = string.Empty;

           int nIndex = 0;
           int headerLenth = GarvilixConverter.BytesToInt32(srcData, nIndex);
           nIndex = nIndex + 4;
           ushort recvFuncID = GarvilixConverter.BytesToUInt16(srcData, nIndex);

           switch (recvFuncID)
           {
               case 2:
                   DealBalance(srcData, nIndex, ref strRet);
                   break;
               case 89:
                   Deal89(srcData, nIndex, ref strRet);
                   break;
               case 10000:
                   DealRegist10000(srcData, nIndex, ref strRet);
                   break;
               default:

                   // Unknown IDs are not parsed field by field. The whole buffer, including the
                   // header and ID bytes, is decoded as one UTF-8 string.
                   strRet = System.Text.Encoding.UTF8.GetString(srcData, 0, srcData.Length);
                   break;
           }

           return strRet;
       }

      

        #region parse
        /// <summary>
        /// Fixed layout for function ID 2: Action followed by ten length-prefixed fields in this
        /// exact order. Error and online messages are decoded as Unicode, and all other fields as
        /// UTF.
        /// </summary>
        protected static string DealBalance(byte[] srcData, int index, ref string strRet)
        {
            
            int nIndex = index;
            nIndex = AddAction(ref strRet, srcData, nIndex, 2);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.Reqno, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.ErrorNo, srcData, nIndex, 4);
            nIndex = AddUnicodeItem(ref strRet, CGarvilixRequestParamID.ErrorMessage, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.Token, srcData, nIndex, 4);
            nIndex = AddUnicodeItem(ref strRet, CGarvilixRequestParamID.OnLineMessage, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.HsString, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.Server, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.ServerMR, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.UpdateSign, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.UpdateAddr, srcData, nIndex, 4);
            return strRet;
        }
        #endregion
            

        #region parse
        /// <summary>
        /// Fixed layout for function ID 89. Grid is decoded here as a plain Unicode name=value
        /// entry, not wrapped in GRID0 tags, and BindData is split by AddBindData.
        /// </summary>
        protected static string Deal89(byte[] srcData, int index, ref string strRet)
        {
           
            int nIndex = index;
            nIndex = AddAction(ref strRet, srcData, nIndex, 2);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.Reqno, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.ErrorNo, srcData, nIndex, 4);
            nIndex = AddUnicodeItem(ref strRet, CGarvilixRequestParamID.ErrorMessage, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.Token, srcData, nIndex, 4);
            nIndex = AddUnicodeItem(ref strRet, CGarvilixRequestParamID.OnLineMessage, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.HsString, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.MaxCount, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.StockErrorNo, srcData, nIndex, 4);
            nIndex = AddUnicodeItem(ref strRet, CGarvilixRequestParamID.Grid, srcData, nIndex, 4);
            nIndex = AddBindData(ref strRet, CGarvilixRequestParamID.BindData, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.DeviceType, srcData, nIndex, 4);
            return strRet;
        }
        #endregion
            

        #region parse
        /// <summary>
        /// Fixed layout for function ID 10000. It ends with the CheckKEY field decoded as GBK.
        /// </summary>
        protected static string DealRegist10000(byte[] srcData, int index, ref string strRet)
        {
            
            int nIndex = index;
            nIndex = AddAction(ref strRet, srcData, nIndex, 2);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.Reqno, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.ErrorNo, srcData, nIndex, 4);
            nIndex = AddUnicodeItem(ref strRet, CGarvilixRequestParamID.ErrorMessage, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.Token, srcData, nIndex, 4);
            nIndex = AddUnicodeItem(ref strRet, CGarvilixRequestParamID.OnLineMessage, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.HsString, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.Server, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.PassWord, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.BeginDate, srcData, nIndex, 4);
            nIndex = AddUTFItem(ref strRet, CGarvilixRequestParamID.EndDate, srcData, nIndex, 4);
            nIndex = AddUnicodeItem(ref strRet, CGarvilixRequestParamID.From, srcData, nIndex, 4);
            nIndex = AddGBKItem(ref strRet, CGarvilixRequestParamID.CheckKEY, srcData, nIndex, 4);
            return strRet;
        }
        #endregion
            

        /// <summary>
        /// Reads a field's 4-byte length prefix at nIndex and checks that the whole field fits.
        /// Example: in a 20-byte buffer at nIndex 10, the largest length accepted is 20 - 10 - 4 =
        /// 6. Otherwise it throws ArgumentOutOfRangeException, so a truncated buffer ends the parse
        /// instead of reading past the end.
        /// </summary>
        private static int ReadItemLength(byte[] srcData, int nIndex)
        {
            if (nIndex < 0 || nIndex > srcData.Length - 4)
            {
                throw new ArgumentOutOfRangeException("nIndex");
            }
            int length = GarvilixConverter.BytesToInt32(srcData, nIndex);
            if (length < 0 || length > srcData.Length - nIndex - 4)
            {
                throw new ArgumentOutOfRangeException("srcData");
            }
            return length;
        }

        /// <summary>
        /// Writes raw bytes as decimal numbers, each followed by "|". For example, bytes 12 and 30
        /// become "12|30|". There is no length prefix; nlen gives the count. When nlen is zero or
        /// negative, nothing is read and the entry has an empty value.
        /// </summary>
        protected static int AddBytesItemNoLenth(ref string strRet, string itemName, byte[] srcData, int nIndex, int nlen)
        {
            if (nIndex < 0 || (nlen > 0 && nlen > srcData.Length - nIndex))
            {
                throw new ArgumentOutOfRangeException("nlen");
            }
            string strTemp = string.Empty;
            for (int i = 0; i < nlen; i++)
            {
                strTemp += srcData[nIndex];
                strTemp += "|";
                nIndex++;
            }

            strRet += String.Format("{0}={1}" + CGarvilixRequestParamID.SuffixBreak, itemName, strTemp);

            return nIndex;
        }

        /// <summary>
        /// Splits one length-prefixed block into two entries: its first 2 bytes become NowTime and
        /// the remaining length-2 bytes become ColorList. With a length of 5, that is 2 and 3
        /// bytes, and the returned offset is 4 + 5 past the start. The itemName argument is not
        /// used for the entry names.
        /// </summary>
        protected static int AddBindData(ref string strRet, string itemName, byte[] srcData, int nIndex, int nlen)
        {
            int nColLenth = ReadItemLength(srcData, nIndex);
            nIndex = nIndex + 4;

            nIndex = AddBytesItemNoLenth(ref strRet, CGarvilixRequestParamID.NowTime, srcData, nIndex, 2);
            nIndex = AddBytesItemNoLenth(ref strRet, CGarvilixRequestParamID.ColorList, srcData, nIndex, nColLenth - 2);

            return nIndex;
        }


        /// <summary>
        /// Reads a length-prefixed field and decodes it with GarvilixConverter.BytesToString. The
        /// returned offset is the start + 4 + length, so a field of length 0 produces an entry with
        /// an empty value and moves only 4 bytes on.
        /// </summary>
        protected static int AddUTFItem(ref string strRet, string itemName, byte[] srcData, int nIndex, int nlen)
        {
            

            int paramLenth = ReadItemLength(srcData, nIndex);
            nIndex += 4;
            strRet += String.Format("{0:D}={1:D}" + CGarvilixRequestParamID.SuffixBreak, itemName, GarvilixConverter.BytesToString(srcData, nIndex, paramLenth));
            nIndex = nIndex + paramLenth;


            return nIndex;
        }

        /// <summary>
        /// Wraps the decoded Unicode text in &lt;GRID0&gt; tags instead of writing a name=value
        /// pair, so the key name does not appear in the output.
        /// </summary>
        protected static int AddUnicodeGridItem(ref string strRet, string itemName, byte[] srcData, int nIndex, int nlen)
        {
            int nColLenth = ReadItemLength(srcData, nIndex);
            nIndex = nIndex + 4;

            strRet += String.Format("<GRID0>{0:D}</GRID0>" + CGarvilixRequestParamID.SuffixBreak, GarvilixConverter.BytesToStringUnicode(srcData, nIndex, nColLenth));
            nIndex = nIndex + nColLenth;

            return nIndex;
        }

        protected static int AddUnicodeItem(ref string strRet, string itemName, byte[] srcData, int nIndex, int nlen)
        {
            int nColLenth = ReadItemLength(srcData, nIndex);
            nIndex = nIndex + 4;

            strRet += String.Format("{0:D}={1:D}" + CGarvilixRequestParamID.SuffixBreak, itemName, GarvilixConverter.BytesToStringUnicode(srcData, nIndex, nColLenth));
            nIndex = nIndex + nColLenth;

            return nIndex;
        }

        /// <summary>
        /// Same length-prefixed handling as AddUTFItem, but the payload is decoded with
        /// GarvilixConverter.BytesToStringForGBK.
        /// </summary>
        protected static int AddGBKItem(ref string strRet, string itemName, byte[] srcData, int nIndex, int nlen)
        {
            int nColLenth = ReadItemLength(srcData, nIndex);
            nIndex = nIndex + 4;

            strRet += String.Format("{0}={1}" + CGarvilixRequestParamID.SuffixBreak, itemName, GarvilixConverter.BytesToStringForGBK(srcData, nIndex, nColLenth));
            nIndex = nIndex + nColLenth;


            return nIndex;
        }

        /// <summary>
        /// Reads a 2-byte value and writes it as the Action entry. The offset always advances by
        /// exactly 2, whatever Lenth is passed.
        /// </summary>
        protected static int AddAction(ref string strRet, byte[] srcData, int nIndex, int Lenth)
        {
          

            strRet += String.Format("{0:D}={1:D}" + CGarvilixRequestParamID.SuffixBreak, CGarvilixRequestParamID.Action, GarvilixConverter.BytesToInt16(srcData, nIndex));
            nIndex = nIndex + 2;

            return nIndex;
        }
    }
}
