namespace ALNOVIK.Garvilix.Common.StockData
{
    /// <summary>
    /// 包类型	系统占用			0	1	2	3	4	5	6
    ///金额类型								0	1	2
    ///序号类型				0	1			4	5	6
    ///序号类型加时间						0	1			4	5	6
    /// </summary>
    public enum CommPacketType : short
    {
        a = 0x00,
        b = 0x01,
        c = 0x02,
        d = 0x03
    }
}
