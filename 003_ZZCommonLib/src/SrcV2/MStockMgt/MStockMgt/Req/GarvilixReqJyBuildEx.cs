/*
 * Builds login, balance and user-stock request packets on top of CReqBuildBaseEx. Each method sets
 * an action code, passes a header flag to AddFlag (default 2011, while the constructors default to
 * 2003), adds its parameters and returns GetRequestData.
 */
using System;

using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.StockData;

using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.ViewModel;

namespace ALNOVIK.Garvilix.Common.MS.Req
{
    public class GarvilixReqJyBuildEx : CReqBuildBaseEx
    {
        public GarvilixReqJyBuildEx(short nFlag = 2003) : base(nFlag)
        {
        }

        /// <summary>
        /// Sets the action at construction; the Get methods below still set their own action code.
        /// </summary>
        public GarvilixReqJyBuildEx(String action, short nFlag = 2003) : base(nFlag)
        {
            AddAction(action);
        }

        public GarvilixJySendCashe GetLogin(String upDateVersion, String Hardno, String hsString, String action="10000", short nHead_Flag=2011)
        {
            AddAction(action);
            AddFlag(nHead_Flag);
            // Reads the static CReqBuildBase.m_sCheckKEY, so every login built here uses whatever
            // value that field holds at call time.
            AddParam(CGarvilixRequestParamID.CheckKEY, CReqBuildBase.m_sCheckKEY);

            AddParam(CGarvilixRequestParamID.GarvilixVersion, upDateVersion);
            // Hardno and hsString are both added under an empty name, so only their order after
            // the version parameter separates them.
            AddParam("", Hardno);
            AddParam("", hsString);

            return GetRequestData();
        }

        public GarvilixJySendCashe GetBalance(String upDateVersion, String fileName, String action = "2", short nHead_Flag = 2011)
        {
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.GarvilixVersion, upDateVersion);
            AddParam(CGarvilixRequestParamID.GarvilixDirection, fileName);

            return GetRequestData();
        }

        /// <summary>
        /// Mixes int paging, error number and indices with string device type and direction, each
        /// sent under a CGarvilixRequestParamID name.
        /// </summary>
        public GarvilixJySendCashe GetUserStock(int nStartPos, int nMaxCount, int errorNo, int stockIndex, int accountIndex, String deviceType, String direction, String action = "89", short nHead_Flag = 2011)
        {
            AddAction(action);
            AddFlag(nHead_Flag);

            AddParam(CGarvilixRequestParamID.StartPos, nStartPos);
            AddParam(CGarvilixRequestParamID.MaxCount, nMaxCount);
            AddParam(CGarvilixRequestParamID.StockErrorNo, errorNo);

            AddParam(CGarvilixRequestParamID.StockIndex, stockIndex);
            AddParam(CGarvilixRequestParamID.AccountIndex, accountIndex);
            AddParam(CGarvilixRequestParamID.DeviceType, deviceType);
            AddParam(CGarvilixRequestParamID.GarvilixDirection, direction);

            return GetRequestData();
        }
    }
}
