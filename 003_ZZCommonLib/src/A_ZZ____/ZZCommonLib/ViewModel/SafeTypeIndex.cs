/*
 * Security options numbered 0 to 6; none and password alias Normal (0) and verificationCode
 * aliases VerifyCode (1), so each compares equal to its target.
 */
namespace ALNOVIK.Garvilix.Common.ViewModel
{
    /// <summary>
    /// 行情安全系数设置
    /// </summary>
    public enum SafeTypeIndex
    {
        Normal = 0,
        VerifyCode,
        CommPass,
        Dynamic,
        DynamicEX,
        softKeyborad,
        instanceCertificate,
        none = Normal,
        password = Normal,
        verificationCode = VerifyCode
    }
}
