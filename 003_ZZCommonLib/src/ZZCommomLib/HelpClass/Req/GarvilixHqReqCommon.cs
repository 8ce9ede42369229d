/*
 * Assembles the byte arrays sent as requests. Most builders fill an AskData header with type,
 * packet index, key and slot count, then write its bytes minus the trailing CodeInfo slot,
 * followed by one or more CodeInfo-sized blocks holding codes or a request body. Slot counts come
 * from rounding a body size up to whole CodeInfo units, either through GetSize or inline. Single
 * requests can be collected in a list and merged by GetUnionPacket or GetUnionPacketEx into one
 * packet with a CompAskData header of type 36862. The shared sizes g_nCodeInfoSize and
 * g_nAskDataSize are computed once in static fields. GetTeachReq reads the adjustment flag from
 * CZZSystem through GetChuQuanType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Structs.Req;

/// <summary>
/// 请求行情的natinve命令串
/// </summary>
namespace ALNOVIK.Garvilix.Common.Help.BuildData
{
    /// <summary>
    /// 联合委托数据
    /// </summary>
    public static class GarvilixHqBuildData
    {
        /// <summary>
        /// 整合返回联合请求包
        /// </summary>
        /// <param name="ayReqData">里面的包必须是有字节头的便遍历多少个包,计算每个包多大，然后逐个copy</param>
        /// <returns></returns>
        public static byte[] GetUnionPacket(ref IList<byte[]> ayReqData)
        {
            // A null or empty list yields null and builds no packet.
            if(null==ayReqData||ayReqData.Count<=0)
            {
                return null;
            }
            int nAskCount = ayReqData.Count;
            if (nAskCount <= 0)
            {
                return null;
            }

            // The union layout is the CompAskData header, then one Int16 length per list entry,
            // then the sub-packets back to back in list order.
            int nCompAskDataSize = CompAskData.size();                  //联合请求包字节头

            //计算联合包大小
            int nBeginIndex = nCompAskDataSize + nAskCount * 2;         //计算除去所有字节头后的索引，每一个单包在这个位置后面
            // Example: with a header of H bytes and three packets of 20, 30 and 10 bytes, data
            // starts at H + 6 and the buffer is H + 66 bytes long.
            int nUnionPacketSize = nBeginIndex;                         //联合包大小
            for (int i = 0; i < nAskCount; ++i)
            {
                byte[] btTpReq = ayReqData[i];
                // A null entry adds nothing to the size, but its two-byte length slot is still
                // reserved. Because the table cursor only advances for non-null entries, the later
                // lengths move up and the zero slots end up at the end of the table.
                if (null != btTpReq )
                {
                    nUnionPacketSize += btTpReq.Length;
                }
            }
            //开始拷贝数据
            CompAskData pCompRequest = new CompAskData();                              //联合请求包
            byte[] pBuff = new byte[nUnionPacketSize];                                 //联合委托的包

            // m_nAsk carries the full entry count, null entries included, truncated to Int16.
            pCompRequest.m_nAsk = (Int16)nAskCount;
            pCompRequest.m_nType = 36862;
            // Only the first nCompAskDataSize bytes of the header are written. From here on,
            // nCompAskDataSize is reused as the write cursor into the length table.
            Array.Copy(pCompRequest.GetSBytes(), 0, pBuff, 0, nCompAskDataSize);

            for (int i = 0; i < nAskCount; ++i)
            {
                byte[] btTpReq = ayReqData[i];
                if (null != btTpReq )
                {
                    // The length is cast to Int16. A sub-packet over 32767 bytes would store a
                    // wrapped value, and Array.Copy would throw on the resulting negative count.
                    Int16 nSubTpReqSize = (Int16)btTpReq.Length;                                //单包大小
                    // Two cursors advance together: the length goes into the table at
                    // nCompAskDataSize, and the body goes into the data area at nBeginIndex.
                    Array.Copy(GarvilixConverter.Int16ToBytes(nSubTpReqSize), 0, pBuff, nCompAskDataSize, 2);
                    nCompAskDataSize += 2;
                    Array.Copy(btTpReq, 0, pBuff, nBeginIndex, nSubTpReqSize);
                    nBeginIndex += nSubTpReqSize;
                    btTpReq = null;
                }
            }

            // The caller's list is emptied after packing, so afterwards it holds no sub-packets.
            ayReqData.Clear();

            return pBuff;
        }

        /// <summary>
        /// 整合返回联合请求包
        /// </summary>
        /// <param name="ayReqData">里面的包必须是字节头的,子包类型参加攻防一号</param>
        /// <returns></returns>
        public static byte[] GetUnionPacketEx(ref IList<byte[]> ayReqData)
        {
            if (null == ayReqData || ayReqData.Count <= 0)
            {
                return null;
            }

            int nAskCount = ayReqData.Count;
            if (nAskCount <= 0)
            {
                return null;
            }
            //开始拷贝数据

            CompAskData asReq = new CompAskData();
            // The layout is left to CompAskData.ReadDataEx. The buffer length comes from SizeEx
            // after the list has been read, and exactly that many bytes of GetSBytes are copied.
            asReq.m_nAsk = (Int16)nAskCount;
            asReq.m_nType = 36862;
            asReq.ReadDataEx(ayReqData);

            byte[] buf = new byte[asReq.SizeEx()];
            Array.Copy(asReq.GetSBytes(), 0, buf, 0, asReq.SizeEx());

            // As in GetUnionPacket, the caller's list is cleared once the packet is built.
            ayReqData.Clear();
            return buf;
        }
        /// <summary>
        /// 获取登录包
        /// </summary>
        public static byte[] GetHqLogin()
        {
            // Any exception while building the login request is logged by its message and turned
            // into a null result, so callers must check for null.
            try
            {
                ReqLoginHQ asLogin = new ReqLoginHQ();
                return asLogin.GetReqData();
            }
            catch (Exception ex)
            {
                GarvilixLog.Write(ex.Message, TraceLevel.Off);
                return null;
            }
        }

        /// <summary>
        /// 优化速度,现在专门用来监控模块高速搜索
        /// </summary>
        /// <param name="sCode"></param>
        public static byte[] GetHqSearchStockReq(string sCode, string searchType = "0", ushort nAction = 3330)
        {
            // This is a one-slot header: m_nSize is 1, and the only CodeInfo carries sCode as its
            // code.
            AskData asCom = new AskData(1);     //请求包
            asCom.m_nType = nAction;
            asCom.m_nSize = 1;
            asCom.m_pCode[0].m_cCode = sCode;
            
            int askDataSize = AskData.size();   //请求头大小
            int nCodeInfoSize = CodeInfo.size();
            byte[] tmP = new byte[askDataSize];     //实际请求包
            int i = 0;
            byte[] by = asCom.GetBytes();
            byte[] by1 = asCom.m_pCode[0].GetSBytes();
            // The packet is the header bytes without their trailing CodeInfo area, followed by
            // that CodeInfo's own serialized bytes, for a total of exactly AskData.size().
            Array.Copy(by, 0, tmP, i, askDataSize - nCodeInfoSize);
            i += askDataSize - nCodeInfoSize;
            Array.Copy(by1, 0, tmP, i, nCodeInfoSize);
            return tmP;
        }

        /// <summary>
        /// 排序板块成分
        /// </summary>
        /// <param name="cPacketIndex"></param>
        /// <param name="m_nReportType"></param>
        /// <param name="m_nCurBeginIndex"></param>
        /// <param name="nStockCount"></param>
        /// <param name="m_nAscending"></param>
        /// <param name="hashCodeKey"></param>
        /// <returns></returns>
        public static byte[] GetHqSortReportReq(int cPacketIndex, UInt16 m_nReportType, Int16 m_nCurBeginIndex, Int16 nStockCount, int m_nAscending, int hashCodeKey, int sortID)
        {
            int nBlockCount = 0;//板块个数
            ReqAnyReport sKey = new ReqAnyReport((Int16)nBlockCount);//任意请求包
            sKey.m_cCodeType = m_nReportType;
            sKey.m_nBegin = m_nCurBeginIndex;
            sKey.m_nCount = nStockCount;
            sKey.m_nColID = sortID;
            sKey.m_bAscending = (byte)m_nAscending;
            int nCodeCount = (sKey.Size() / g_nCodeInfoSize) + ((sKey.Size() % g_nCodeInfoSize) > 1 ? 1 : 0);//解决刚好是整数还是要多加一个包的问题
            AskData pStockReq = new AskData();//请求头
            pStockReq.m_nType = 3333;
            pStockReq.m_nIndex = (byte)cPacketIndex;
            pStockReq.m_nSize = (short)nCodeCount;
            pStockReq.m_lKey = (int)hashCodeKey;
            return null;
        }

        /// <summary>
        /// 排序板块成分带code
        /// </summary>
        /// <param name="ayCodeInfo"></param>
        /// <param name="cPacketIndex"></param>
        /// <param name="m_nReportType"></param>
        /// <param name="m_nCurBeginIndex"></param>
        /// <param name="nStockCount"></param>
        /// <param name="m_nAscending"></param>
        /// <param name="hashCodeKey"></param>
        /// <returns></returns>
        public static byte[] GetHqSortReportWithCodeReq(List<object> ayCodeInfo, int cPacketIndex, UInt16 m_nReportType, Int16 m_nCurBeginIndex, Int16 nStockCount, int m_nAscending, int hashCodeKey, int sortID)
        {
            int nStockCount1 = 0;
            if (null == ayCodeInfo)
            {
                nStockCount1 = 0;
            }
            else
            {
                nStockCount1 = ayCodeInfo.Count;
            }

            ReqAnyReport sKey = new ReqAnyReport((Int16)nStockCount1);//任意请求包
            sKey.m_cCodeType = m_nReportType;
            sKey.m_nBegin = m_nCurBeginIndex;
            sKey.m_nCount = nStockCount;
            sKey.m_nColID = sortID;
            sKey.m_bAscending = (byte)m_nAscending;

            int nCodeCount = (sKey.Size() / g_nCodeInfoSize) + ((sKey.Size() % g_nCodeInfoSize) > 1 ? 1 : 0);//解决刚好是整数还是要多加一个包的问题

            AskData pStockReq = new AskData();//请求头
            pStockReq.m_nType = 3333;
            pStockReq.m_nIndex = (byte)cPacketIndex;
            pStockReq.m_nSize = (short)nCodeCount;
            pStockReq.m_lKey = (int)hashCodeKey;
            return null;
        }


        /// <summary>
        /// 版块自定义排序
        /// </summary>
        /// <param name="cPacketIndex"></param>
        /// <param name="m_nReportType"></param>
        /// <param name="m_nCurBeginIndex"></param>
        /// <param name="nStockCount"></param>
        /// <param name="m_nAscending"></param>
        /// <param name="hashCodeKey"></param>
        /// <param name="m_strBlockName"></param>
        /// <returns></returns>
        public static byte[] GetHqSortBlockReprotReq(int cPacketIndex, UInt16 m_nReportType, Int16 m_nCurBeginIndex, Int16 nStockCount, int m_nAscending, int hashCodeKey, int sortID, string m_strBlockName)
        {
            //板块串
            ReqOneBlock pRequest = new ReqOneBlock();
            pRequest.m_lCRC = 0;
            pRequest.m_szBlockName = m_strBlockName;
            pRequest.m_szBlockName += ".blk";

            //其他请求信息
            int nBlockCount = 0;//板块个数
            ReqAnyReport sKey = new ReqAnyReport((Int16)nBlockCount);//任意请求包
            sKey.m_cCodeType = m_nReportType;
            sKey.m_nBegin = m_nCurBeginIndex;
            sKey.m_nCount = nStockCount;
            sKey.m_nColID = sortID;
            sKey.m_bAscending = (byte)m_nAscending;

            int nCodeCount = (sKey.Size() / g_nCodeInfoSize) + ((sKey.Size() % g_nCodeInfoSize) > 1 ? 1 : 0);//解决刚好是整数还是要多加一个包的问题

            AskData pStockReq = new AskData();//请求头
            pStockReq.m_nType = 3333;
            pStockReq.m_nIndex = (byte)cPacketIndex;
            pStockReq.m_nSize = (short)nCodeCount;
            pStockReq.m_lKey = (int)hashCodeKey;

            return null;
        }

        /// <summary>
        /// 获取板块成分请求的版块成分信息
        /// </summary>
        /// <param name="ayCodeInfo"></param>
        /// <returns></returns>
        public static byte[] GetHqReprotWithCodeReq(List<object> ayCodeInfo)
        {
            return null;
        }

        /// <summary>
        /// 满足x协议的数据集合
        /// </summary>
        /// <param name="cPacketIndex"></param>
        /// <param name="ayReqData"></param>
        /// <param name="ayStock"></param>
        /// <param name="dataSize"></param>
        /// <param name="hashCodeKey"></param>
        /// <returns></returns>
        public static bool GetReportCommData(int cPacketIndex, ref List<byte[]> ayReqData, List<CodeInfo> ayStock, int dataSize, int hashCodeKey)
        {
            // Returns false and leaves ayReqData untouched when there are no codes.
            if (null == ayStock || ayStock.Count < 1)
            {
                return false;
            }

            #region 计算请求包大小并赋值
            // dataSize, not ayStock.Count, decides how many codes are copied, so it must not
            // exceed ayStock.Count or the indexing throws.
            Int16 nDataSize = (Int16)dataSize;
            AskData pStockReq = new AskData();//请求头
            // The buffer is the full header plus dataSize slots, but the first code overwrites the
            // header's own slot. With dataSize 3, the packet therefore holds the header without
            // its slot plus four slot-sized areas, and the last of those stays zero.
            int nPackSize = g_nAskDataSize + g_nCodeInfoSize * nDataSize;

            byte[] pParam = new byte[nPackSize];
            pStockReq.m_nType = 513;
            pStockReq.m_nIndex = (byte)cPacketIndex;
            pStockReq.m_nSize = (Int16)nDataSize;
            pStockReq.m_lKey = (Int32)hashCodeKey;
            int rP = 0;
            Array.Copy(pStockReq.GetBytes(), 0, pParam, rP, g_nAskDataSize - g_nCodeInfoSize);
            rP += g_nAskDataSize - g_nCodeInfoSize;
            #endregion

            #region
            int nPos = 0, k = 0;
            while (nPos < nDataSize)
            {
                Array.Copy(ayStock[nPos].GetSBytes(), 0, pParam, rP, g_nCodeInfoSize);
                rP += g_nCodeInfoSize;
                ++nPos;
                ++k;
            }

            // The area after the last copied code stays zero; a new byte array already starts
            // zeroed.
            for (int i = rP; i < nPackSize; ++i)
            {
                pParam[i] = 0;
            }
            #endregion

            // A null list is replaced by a new one, which the caller receives through the ref
            // parameter.
            if (null == ayReqData)
            {
                ayReqData = new List<byte[]>();
            }

            ayReqData.Add(pParam);
            return true;
        }

        /// <summary>
        /// 获取askdata的包,方法前面已经申请请求头
        /// </summary>
        /// <param name="askEx">子请求</param>
        /// <returns></returns>
        public static byte[] GetBytes<T>(T askEx)where T :IStructToBytes
        {
            return askEx.GetBytes();
        }

        /// <summary>
        /// 计算askdata的大小
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ask"></param>
        /// <param name="askEx"></param>
        /// <returns></returns>
        public static int GetAskDataSize<T>(ref AskData ask, T askEx) where T : IStructToBytes,ISize
        {
            // Stores in the header, which is passed by ref, the body size in CodeInfo units
            // rounded up. For example, a 50-byte body with 24-byte slots gives 2 + 1 = 3. The same
            // count is returned.
            ask.m_nSize = (Int16)((askEx.Size() / g_nCodeInfoSize) + ((askEx.Size() % CodeInfo.size()) > 0 ? 1 : 0));//解决刚好是整数还是要多加一个包的问题
            return ask.m_nSize;
        }
        /// <summary>
        /// 获取askdata的包,方法前面已经申请请求头
        /// </summary>
        /// <param name="ask">请求头</param>
        /// <param name="askEx">子请求</param>
        /// <returns></returns>
        public static byte[] GetAskData<T>(ref AskData ask, T askEx) where T : IStructToBytes, ISize
        {
            // The slot count is written into the header before the buffer is sized from
            // ask.Size(). The header then contributes SizeEx() bytes, and the body follows right
            // after them.
            ask.m_nSize = (Int16)GetSize(askEx,  CodeInfo.size());//解决刚好是整数还是要多加一个包的问题
            int pLen = ask.Size();
            // A non-positive total size yields null.
            if (pLen <= 0)
            {
                return null;
            }
            byte[] pTmpReq = new byte[pLen];
            int index = 0;
            Array.Copy(ask.GetBytes(), 0, pTmpReq, 0, ask.SizeEx());
            index += ask.SizeEx();
            // The body contributes its own Size() bytes. Any bytes between the end of the body and
            // pLen stay zero.
            Array.Copy(askEx.GetBytes(), 0, pTmpReq, index, askEx.Size());
            return pTmpReq;
        }
        public static byte[] GetAskData(IReq ask, IReq askEx)
        {
            // The buffer is exactly the two SizeEx lengths, with the body copied straight after
            // the header. No slot count is set here, so whatever the header already holds is sent.
            int pLen = ask.SizeEx() + askEx.SizeEx();
            if (pLen <= 0)
            {
                return null;
            }
            byte[] pTmpReq = new byte[pLen];
            int index = 0;
            Array.Copy(ask.GetBytes(), 0, pTmpReq, 0, ask.SizeEx());
            index += ask.SizeEx();
            Array.Copy(askEx.GetBytes(), 0, pTmpReq, index, askEx.SizeEx());
            return pTmpReq;
        }

        /// <summary>
        /// 获取askdata的包,方法前面已经申请请求头
        /// </summary>
        /// <param name="ask">请求头</param>
        /// <param name="askEx">子请求</param>
        /// <returns></returns>
        public static byte[] GetAskData<T>(T ask, T askEx) where T : IStructToBytes, ISize
        {
            // Performs the same concatenation for two values of one type T, each contributing
            // SizeEx bytes.
            int pLen = ask.SizeEx()  + askEx.SizeEx();
            if (pLen <= 0)
            {
                return null;
            }
            byte[] pTmpReq = new byte[pLen];
            int index = 0;
            Array.Copy(ask.GetBytes(), 0, pTmpReq, 0, ask.SizeEx());
            index += ask.SizeEx();
            Array.Copy(askEx.GetBytes(), 0, pTmpReq, index, askEx.SizeEx());
            return pTmpReq;
        }

        /// <param name="paskEx">ask头</param>
        /// <param name="pbase">数据包</param>
        /// <returns></returns>
        public static int GetSize(ISize paskEx,ISize pbase)
        {
            // Both ISize overloads reduce to the int version below.
            return GetSize(paskEx.Size(), pbase.Size());
        }
        /// <param name="paskEx">ask头</param>
        /// <param name="pbase">数据包</param>
        /// <returns></returns>
        public static int GetSize(ISize paskEx, int pbase)
        {
            return GetSize(paskEx.Size(), pbase);
        }
        /// <param name="nask">ask头</param>
        /// <param name="nBase">数据包</param>
        /// <returns></returns>
        public static int GetSize(int nask, int nBase)
        {
            // Integer division rounded up: nask 50 with nBase 24 gives 2, plus 1 for the remainder
            // of 2, so 3, while an exact multiple such as 48 gives 2. An nBase of zero throws
            // DivideByZeroException.
            return nask / nBase + ((nask % nBase) > 0 ?1:0);
        }

        /// <summary>
        /// 获取分钟图以及日K的请求包
        /// </summary>
        /// <returns></returns>
        public static byte[] GetCommonReq(StockUserInfo pInfo, int nPacketIndex, int hashCodeKey, UInt16 nAskType=769)
        {
              

            // Builds a single-code request of exactly AskData.size() bytes: the header bytes
            // without their slot, then the code's own serialized CodeInfo.
            AskData pStockReq = new AskData(1);//请求头
            pStockReq.m_nType = nAskType; 
            pStockReq.m_nIndex = (byte)nPacketIndex;
            pStockReq.m_lKey = (int)hashCodeKey;
            pStockReq.m_pCode[0] = pInfo.m_ciStockCode;
            // Type 1292 puts 9999 into both m_nSize and m_nAlignment instead of a slot count of 1.
            if (nAskType == 1292)//闪电单据比较特殊<判断条件>
            {
                pStockReq.m_nSize = 9999;
                pStockReq.m_nAlignment = 9999;
            }else
            {
                pStockReq.m_nSize = 1;
            }
            // The same code is also stored as m_nPrivateKey.
            pStockReq.m_nPrivateKey=pInfo.m_ciStockCode;

            short nBagLen = (Int16)AskData.size();
            byte[] pAskBuf = new byte[nBagLen];
            int nPos = 0;
            Array.Copy(pStockReq.GetBytes(), 0, pAskBuf, 0, AskData.size() - CodeInfo.size());
            nPos += AskData.size() - CodeInfo.size();
            Array.Copy(pInfo.m_ciStockCode.GetSBytes(), 0, pAskBuf, nPos, CodeInfo.size());

            return pAskBuf;
        }
        /// <summary>
        /// Does the same as the StockUserInfo overload, but takes the CodeInfo directly.
        /// </summary>
        public static byte[] GetCommonReq(CodeInfo pInfo, int nPacketIndex, int hashCodeKey, UInt16 nAskType = 769)
        {


            AskData pStockReq = new AskData(1);//请求头
            pStockReq.m_nType = nAskType;
            pStockReq.m_nIndex = (byte)nPacketIndex;
            pStockReq.m_lKey = (int)hashCodeKey;
            pStockReq.m_pCode[0] = pInfo;
            if (nAskType == 1292)//闪电单据比较特殊<判断条件>
            {
                pStockReq.m_nSize = 9999;
                pStockReq.m_nAlignment = 9999;
            }
            else
            {
                pStockReq.m_nSize = 1;
            }
            pStockReq.m_nPrivateKey = pInfo;
  
            short nBagLen = (Int16)AskData.size();
            byte[] pAskBuf = new byte[nBagLen];
            int nPos = 0;
            Array.Copy(pStockReq.GetBytes(), 0, pAskBuf, 0, AskData.size() - CodeInfo.size());
            nPos += AskData.size() - CodeInfo.size();
            Array.Copy(pInfo.GetSBytes(), 0, pAskBuf, nPos, CodeInfo.size());

            return pAskBuf;
        }

        public static byte[] GetCommonReq(List<CodeInfo> ayCodeInfo, int nPacketIndex, int hashCodeKey, UInt16 nAskType = 769)
        {
            // Only for type 1292 does a null or empty list return null; other types read
            // ayCodeInfo.Count directly.
            if (nAskType==1292)//闪电单据比较特殊<判断条件>
            {
                if ((null==ayCodeInfo)||ayCodeInfo.Count < 1)
                {
                    return null;
                }
            }
            Int16 nDataSize = (Int16)ayCodeInfo.Count;//多只股票

            AskData pStockReq = new AskData(nDataSize);//请求头
            pStockReq.m_nType = nAskType; 
            pStockReq.m_nIndex = (byte)nPacketIndex;
            if (nAskType == 1292)//闪电单据比较特殊<判断条件>
            {
                // For type 1292 this list overload sends a slot count of 1, whereas the
                // single-code overloads send 9999.
                pStockReq.m_nSize = 1;
                pStockReq.m_nAlignment = 9999;
            }
            else
            {
                pStockReq.m_nSize = 1;
            }
            pStockReq.m_lKey = (int)hashCodeKey;

            if (nDataSize >= 1)
            {
                // The first code doubles as m_nPrivateKey, and ReadCodeInfo then takes the whole
                // list into the header.
                pStockReq.m_nPrivateKey = ayCodeInfo[0];
            }
            pStockReq.ReadCodeInfo(ayCodeInfo);

            Int16 nBagLen = (Int16)pStockReq.Size();
            byte[] pAskBuf = new byte[nBagLen];
            // The packet is the header's GetBytes output after ReadCodeInfo has filled it.
            pAskBuf = pStockReq.GetBytes();

            return pAskBuf;
        }

        /// <summary>
        /// 获取请求报价排名的命令串
        /// </summary>
        /// <returns></returns>
        public static byte[] GetReportReq(ReqAnyReport pAnyReportDataReq, int nPacketIndex, int hashCodeKey, UInt16 nAskType = 3333)
        {
            int nCodeInfoSize = CodeInfo.size();
            // The slot count is the body size in CodeInfo units, with one more added only when the
            // remainder exceeds 1 byte. For example, a 50-byte body with 24-byte slots gives 2 + 1
            // = 3.
            int nCodeCount = (pAnyReportDataReq.Size() / nCodeInfoSize) + ((pAnyReportDataReq.Size() % nCodeInfoSize) > 1 ? 1 : 0);//解决刚好是整数还是要多加一个包的问题

            #region 请求头赋值
            AskData pStockReq = new AskData();//请求头
            pStockReq.m_nType = nAskType;
            pStockReq.m_nIndex = (byte)nPacketIndex;
            pStockReq.m_nSize = (short)nCodeCount;
            pStockReq.m_lKey = (int)hashCodeKey;
            #endregion

            //取得排名大小
            int nReq = pAnyReportDataReq.Size();
            // The packet is the full header plus nCodeCount - 1 further slots, because the body
            // starts where the header's own slot would be.
            int nPackSize = g_nAskDataSize + nCodeInfoSize * (nCodeCount - 1);
            byte[] pParam = new byte[nPackSize];
            int rP = 0;//指针位置

            #region 拷贝请求头到pParm
            byte[] pT = pStockReq.GetBytes();
            Array.Copy(pT, 0, pParam, rP, g_nAskDataSize - nCodeInfoSize);
            rP += g_nAskDataSize - nCodeInfoSize;
            #endregion

            #region 拷贝CodeInfo
            byte[] pCodeInfoBytes = pAnyReportDataReq.GetSBytes();
            // The copy length is the body size less one CodeInfo, taken from the start of the
            // body's GetSBytes.
            Array.Copy(pCodeInfoBytes, 0, pParam, rP, nReq - nCodeInfoSize);
            rP += nReq - nCodeInfoSize;
            #endregion

            // Any bytes after the copied body up to nPackSize stay zero.
            for (int i = rP; i < nPackSize; ++i)
            {
                pParam[i] = 0;
            }

            return pParam;
        }

        /// <summary>
        /// 获取天数请求的命令串
        /// </summary>
        /// <returns></returns>
        public static byte[] GetTeachReq(List<CodeInfo> ayCodeInfo, int nPacketIndex, int hashCodeKey, ReqDayData pRequest, UInt16 nAskType = 769)
        {
            if (nAskType == 1292)//闪电单据比较特殊<判断条件>
            {
                if (null==ayCodeInfo || ayCodeInfo.Count < 1)
                {
                    return null;
                }
            }
            int nDataSize = ayCodeInfo.Count;

            AskData pStockReq = new AskData((Int16)nDataSize);//请求头
            pStockReq.m_nType = nAskType;
            pStockReq.m_nIndex = (byte)nPacketIndex;
            pStockReq.m_nSize = 1;
            // m_nAlignment combines the flag from GetChuQuanType (0, 0x0020 or 0x0040) with
            // 0x0100. For example, a setting of 1 gives 0x0120.
            pStockReq.m_nAlignment = (short)(GetChuQuanType() | 0x0100);
            pStockReq.m_lKey = (int)hashCodeKey;
            if (nDataSize >= 1)
            {
                pStockReq.m_nPrivateKey = ayCodeInfo[0];
            }
            pStockReq.ReadCodeInfo(ayCodeInfo);

            // The ReqDayData body is rounded up to whole CodeInfo units. The total is the header
            // plus nCount - 1 further slots, since the body begins at the header's own slot.
            int nCount = ReqDayData.size() / CodeInfo.size();
            if (ReqDayData.size() % CodeInfo.size() != 0)
            {
                nCount++;
            }

            int nReqSize = AskData.size() + (nCount - 1) * CodeInfo.size();
            if (nReqSize <= 0)
            {
                return null;
            }
            byte[] pBuf = new byte[nReqSize];

            int nPos = 0;

            // The output is the header without its slot followed by the ReqDayData body; the bytes
            // after that up to nReqSize stay zero.
            Array.Copy(pStockReq.GetBytes(), 0, pBuf, 0, AskData.size() - CodeInfo.size());
            nPos += AskData.size() - CodeInfo.size();

            Array.Copy(pRequest.GetSBytes(), 0, pBuf, nPos, ReqDayData.size());
            nPos += ReqDayData.size();

            for (int j = nPos; j < nReqSize; ++j)
            {
                pBuf[j] = 0;
            }

            return pBuf;
        }

        /// <summary>
        /// These sizes are computed once at type initialization and used by the report and request
        /// builders in this class.
        /// </summary>
        public static int g_nCodeInfoSize = CodeInfo.size();
        public static int g_nAskDataSize = AskData.size();
        /// <summary>
        /// 获取分笔成交的命令串
        /// </summary>
        /// <param name="ayCodeInfo">请求包</param>
        /// <param name="nPacketIndex">包索引</param>
        /// <param name="hashCodeKey">分配的key</param>
        /// <returns></returns>
        public static byte[] GetTickReq(List<CodeInfo> ayCodeInfo, int nPacketIndex, int hashCodeKey, ReqLimitTick pRequest, UInt16 nAskType = 1548)
        {
            // Returns null when the first code's type fails the WhoMarket test against 4096.
            if (null!=ayCodeInfo && !CZZHsStruct.WhoMarket(ayCodeInfo[0].m_cCodeType, 4096))
            {
                return null;
            }
            // The ReqLimitTick body is rounded up to whole CodeInfo units. The packet is the
            // header plus nCountSize - 1 further slots, and m_nSize carries nCountSize.
            int nCount = ReqLimitTick.size() / CodeInfo.size();
            int n = ReqLimitTick.size() % CodeInfo.size()==0 ? 0 : 1;//有多余的包
                  
            int nCountSize = nCount + n;
            int nReqSize = AskData.size() + (nCountSize - 1) * CodeInfo.size();
            if (nReqSize <= 0)
            {
                return null;
            }

            short nDataSize = (Int16)ayCodeInfo.Count;//多只股票
            AskData pStockReq = new AskData(nDataSize);//请求头
            pStockReq.m_nType = nAskType;
            pStockReq.m_nIndex = (byte)nPacketIndex;
            pStockReq.m_nSize = (Int16)nCountSize;
            pStockReq.m_lKey = (int)hashCodeKey;

            if (nDataSize >= 1)
            {
                pStockReq.m_nPrivateKey = ayCodeInfo[0];
            }
            pStockReq.ReadCodeInfo(ayCodeInfo);


            int nCount1 = ReqDayData.size() / CodeInfo.size();
            if (ReqDayData.size() % CodeInfo.size() != 0)
            {
                nCount1++;
            }
            //开始拷贝数据
            byte[] pBuf = new byte[nReqSize];
            int nPos = 0;
            Array.Copy(pStockReq.GetSBytes(), 0, pBuf, 0, AskData.size() - CodeInfo.size());
            nPos += AskData.size() - CodeInfo.size();

            Array.Copy(pRequest.GetSBytes(), 0, pBuf, nPos, ReqLimitTick.size());
            nPos += ReqDayData.size();

            for (int j = nPos; j < nReqSize; ++j)
            {
                pBuf[j] = 0;
            }
            return pBuf;
        }
        /// <summary>
        /// 系统变量,看是不是前复权,后复权
        /// 分钟图跟日K的附属数据,b版本往下兼容
        /// </summary>
        /// <returns></returns>
        public static Int16 GetChuQuanType()
        {
            // Maps the system K-line setting: 0 or a negative value gives 0, 1 gives 0x0020, and 2
            // gives 0x0040. Any value above 2 also leaves 0.
            Int16 chuquan = 0;
            if (CZZSystem.Instance.g_nKLineChuQuan <= 0)
            {
                chuquan = 0;
            }
            else if (CZZSystem.Instance.g_nKLineChuQuan == 1)
            {
                chuquan = 0x0020;
            }
            else if (CZZSystem.Instance.g_nKLineChuQuan == 2)
            {
                chuquan = 0x0040;
            }
            return chuquan;
        }

        /// <summary>
        /// 获取主推股票代码
        /// </summary>
        /// <returns></returns>
        public static byte[] GetAutoPushReq()
        {
            return null;
        }

        /// <summary>
        /// 获取分时图
        /// </summary>
        /// <param name="pInfo"></param>
        /// <param name="nPacketIndex"></param>
        /// <returns></returns>
        public static byte[] GetFenShiReq(StockUserInfo pInfo, int nPacketIndex, int key, UInt16 nAskType = 769)
        {
            // Wraps the single code in a one-item list so that the list overload of GetCommonReq
            // builds the packet, with type 769 by default.
            List<CodeInfo> list = new List<CodeInfo>();
            list.Add(pInfo.m_ciStockCode);
            return GetCommonReq(list, nPacketIndex, key, nAskType);
        }

        /// <summary>
        /// 公式
        /// </summary>
        /// <param name="pInfo"></param>
        /// <param name="nPacketIndex"></param>
        /// <returns></returns>
        public static byte[] GetTechReq(StockUserInfo pInfo, int nPacketIndex, int key, UInt16 nAskType = 1034)
        {
            // Works the same way as GetFenShiReq, but with request type 1034 by default.
            List<CodeInfo> list = new List<CodeInfo>();
            list.Add(pInfo.m_ciStockCode);
            return GetCommonReq(list, nPacketIndex, key, nAskType);
        }

        /// <summary>
        /// 获取技术分析
        /// </summary>
        /// <param name="stockInfo"></param>
        /// <returns></returns>
        public static byte[] GetLevelToReq(object stockInfo)
        {
            return null;
        }

        public static byte[] GetLevelToAutoPushReq(object stockInfo)
        {
            return null;
        }
    }
}
