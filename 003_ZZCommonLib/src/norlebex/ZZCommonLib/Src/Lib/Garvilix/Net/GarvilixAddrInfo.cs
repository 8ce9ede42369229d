/*
 * Holds a list of server addresses and steps through it: CurIpIndex marks the entry in use, and
 * TryGetNextIp moves it forward and copies the next entry into Ip.
 */
using System;
using System.Collections.Generic;

namespace ALNOVIK.Garvilix.Common.Net
{
    public class GarvilixAddrInfo
    {
        public GarvilixAddrInfo()
        {
            ListAllIPs = new List<string>();
            UseableIPs = new List<string>();
            CurIpIndex = 0;
        }
        /**
         * @brief:是否还存在下一个IP
        */
        public bool IsHaveNextIp()
        {
            if (ListAllIPs == null)
            {
                return false;
            }
            // True only when an entry exists after the one at CurIpIndex.
            if ((CurIpIndex + 1) >= ListAllIPs.Count)
            {
                return false;
            }
            return true;
        }
        /**
         * @brief:初始化信息
         */
        public void InitInfo()
        {
        }

        public List<string> ListAllIPs;
        public int CurIpIndex { get; set; }
        public string Ip { get; set; }
        public int Port { get; set; }
        public bool IsReconnect { get; set; }
        public List<string> UseableIPs;

        /**
         * @brief:获取下一个IP地址
         */
        public bool TryGetNextIp(out string ip)
        {
            bool isok = TryGetNextIp();
            if (isok)
            {
                ip = Ip;
                return isok;
            }
            ip = null;
            return false;
        }

        /**
         * @brief:获取下一个IP地址
         */
        public bool TryGetNextIp()
        {
            // The index moves forward before the read, so with CurIpIndex starting at 0 the first
            // call returns the second entry. For [A, B, C] the calls give B, then C, then false.
            if (!IsHaveNextIp())
            {
                return false;
            }
            CurIpIndex += 1;
            Ip = ListAllIPs[CurIpIndex];
            return true;
        }
    }
}
