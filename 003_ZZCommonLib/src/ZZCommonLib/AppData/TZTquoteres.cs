/*
 * Chooses which multi-account setting applies to a transfer function number: three numbers read
 * the margin-trading setting and every other number reads the general one.
 */
namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 交易资源设置
    /// </summary>
    public static class TZTquoteres
    {
        /// <summary>
        /// 银证转账是否支持多账户
        /// </summary>
        public static bool IsMultiAccount(short nActionNum)
        {
            switch (nActionNum)
            {
                // 4385, 4386 and 4387 share one branch; zero, negative or unknown numbers all take
                // the default branch.
                case 4385:
                case 4386:
                case 4387:
                    return CGarvilixApplySet.IsSuportMultiAccountRZRQ;
                default:
                    return CGarvilixApplySet.IsSuportMultiAccount;
            }
        }
    }
}
