/*
 * Function numbers used by the query condition control, grouped into date-range queries and code
 * queries. The query each number selects is given in its trailing comment, and the constants are
 * plain shorts compared against action numbers.
 */
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 查询条件控件(ConditionUserControl)所用的功能号
    /// </summary>
    public static class ActionKeyDefine
    {
        //日期区间查询
        public const short Action_SelectStockForBlock = 3826;       //历史成交
        public const short Action_AddStockToBlock = 3827;           //查询配号
        public const short Action_UpdateBlockInfo = 3828;           //资金明细
        public const short Action_StockListCondition = 3829;        //查询交割
        public const short Action_RemovingBlockStock = 4010;        //基金历史成交
        public const short Action_AddUserStock = 4020;              //基金历史委托
        public const short Action_AddStockToCollect = 4220;         //期货结算单
        public const short Action_AddUserCollect = 4221;            //期货结算单确认
        public const short Action_ChangeStockInCollect = 4227;      //期货资金流水
        public const short Action_SelectStock = 4228;               //期货历史成交
        public const short Action_SortIntoSectorBlock = 4375;       //融资融券资金流水
        public const short Action_DeleteBlockInfo = 4376;           //融资融券交割
        public const short Action_SelectStockForUseColBox = 4383;   //融资融券负债流水
        public const short Action_RZRQHistoryEntrust = 4409;        //融资融券历史委托
        public const short Action_BJHGHistory = 4521;               //报价回购历史查询

        //代码查询
        public const short Action_DomainStockList = 4009;           //基金代码查询
        /// <summary>
        /// The values 1 to 3 match no server function and lie outside the 3826 to 4521 numbers used
        /// above.
        /// </summary>
        public const short Action_BlockRanking = 1;                 //无对应功能
        public const short Action_IndexRanking = 2;                 //无对应功能
        public const short Action_ConceptClassify = 3;              //无对应功能

        /// <summary>
        /// 4308 stands alone, outside both groups above.
        /// </summary>
        public const short Action_ThreeBoardHot = 4308;             //三板行情
    }
}
