/*
 * Flags enumeration of page kinds, each member a distinct power of two from 1 to 16384, so pages
 * can be OR-combined and tested by mask; PAGENONE is 1, not 0.
 */
namespace ALNOVIK.Garvilix.Common.Draw
{
    [System.Flags]
    public enum PAGETYPE
    {
        PAGENONE = 1,
        FENSHIPAGE = 2,
        TECHPAGE   = 0x0004,
        REPORTPAGE = 0x0008,
        BAOJIAPAGE = 0x0010,
        MINGXIPAGE = 0x0020,

        QueueLevelToPage = 64,
        VOLStatisticLevelToPage = 128,
        FundFlowLevelToPage = 256,
        SingleTractorLevelToPage = 512,
        AllTractorLevelToPage = 1024,	
        REPORTJZLC = 2048,
        REALINFO = 4096,
        CAPITAL= 8192,
        TenGrade = 16384
    }

}
