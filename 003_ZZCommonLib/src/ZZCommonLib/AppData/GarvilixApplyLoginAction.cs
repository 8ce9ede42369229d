/*
 * Matches a response action number against a request action number, ignoring surrounding
 * whitespace.
 */
namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 登录功能号处理
    /// </summary>
    public static class GarvilixApplyLoginAction
    {
        /// <summary>
        /// 比较应答功能号与请求功能号是否相同
        /// </summary>
        public static bool CompareAction(string strAction, string strLoginAction)
        {
            // Blank input never matches, even when both sides are blank.
            if (string.IsNullOrWhiteSpace(strAction) || string.IsNullOrWhiteSpace(strLoginAction))
            {
                return false;
            }
            return strAction.Trim() == strLoginAction.Trim();
        }
    }
}
