/*
 * Parses one real-time quote record from a byte buffer, field by field in a fixed order. A 52-byte
 * common part comes first: flag, 16-byte name, type, 6-byte code, five 4-byte prices, total volume
 * and amount. Next comes either an index block or a stock block, chosen by StockType, followed by
 * three single bytes, four 4-byte values and a trailing extension read by MSRealTimeEx.
 */
using System;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Structs
{
    /// <summary>
    /// 类：MSRealTime
    /// 功能:实时行情
    /// 说明：实时行情，通俗点讲就是当日收盘后的信息
    /// </summary>
    public class MSRealTime
    {
        public Byte Flag;                //包头标志
        public String StockName;         //中文名称
        public Byte StockType;           //证券类型
        public String StockCode;         //具体代码
        public Int32 PreClose;           //昨收
        public Int32 OpenPrice;          //开盘
        public Int32 MaxPrice;           //最高
        public Int32 MinPrice;           //最低
        public Int32 NewPrice;           //最新
        public uint Total;              //总量
        public float Money;              //总额
        public MSStockRealTime StockRealTime; //股票报价信息
        public MSIndexRealTime IndexRealTime; //指数报价信息
        //不同的证券类型解释的结构不完全一样，当类型为Index时需要解析以下字段
        public Int32 CurHand;             //现量
        public Byte Decimal;              //小数位数
        public Byte Hour;                //时 
        public Byte Minutes;             //分
        public Int32 ChangeHandPer;       //换手率
        public Int32 InSide;              //内盘
        public Int32 OutSide;             //外盘
        public Int32 AvgPrice;            //均价
        public MSRealTimeEx RealTimeEx;      //私有扩展
        /// <summary>
        /// 方法：ReadData 读取数据
        /// </summary>
        public void ReadData(byte[] pData, int nBegin)
        {
            Flag = pData[nBegin++];
            // The 16-byte name is decoded as Unicode and then cut at its NUL padding. The first
            // nonempty piece is kept, and a name made only of NULs stays as decoded.
            StockName = GarvilixConverter.BytesToStringUnicode(pData, nBegin, 16);
            nBegin += 16;
            var strArray = StockName.Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
            if (strArray != null && strArray.Length >= 1)
            {
                StockName = strArray[0];
            }
            StockType = pData[nBegin];
            nBegin += 1;
            StockCode = GarvilixConverter.BytesToString(pData, nBegin, 6);
            nBegin += 6;
            PreClose = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            OpenPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            MaxPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            MinPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            NewPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            Total = GarvilixConverter.BytesToUInt32(pData, nBegin);
            nBegin += 4;
            Money = GarvilixConverter.BytesToFloat(pData, nBegin);
            nBegin += 4;
            // Index and HK types use MSIndexRealTime, and all other types use MSStockRealTime;
            // both read through a ref position.
            if (StockType == (byte)eJYSType.ZSStockType || StockType == (byte)eJYSType.HKStockType)
            {
                IndexRealTime = new MSIndexRealTime();
                IndexRealTime.ReadData(pData, ref nBegin);
                // After the index block returns, 52 more bytes are skipped before the shared tail;
                // the stock branch adds nothing here.
                nBegin += 52;
            }
            else
            {
                StockRealTime = new MSStockRealTime();
                StockRealTime.ReadData(pData, ref nBegin);
            }
            // These reads start wherever the chosen block left nBegin, so the tail's offset
            // depends on the branch taken.
            Decimal = pData[nBegin];
            nBegin += 1;
            Hour = pData[nBegin];
            nBegin += 1;
            Minutes = pData[nBegin];
            nBegin += 1;
            ChangeHandPer = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            InSide = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            OutSide = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;
            AvgPrice = GarvilixConverter.BytesToInt32(pData, nBegin);
            nBegin += 4;

            RealTimeEx = new MSRealTimeEx();
            // ReadData returns nothing, so the caller cannot learn how many bytes the record used.
            RealTimeEx.ReadData(pData, nBegin);
        }


    }
}
