/*
 * Holds a fixed table that maps string keys to integer arrays of two or four values, filled by
 * IniData at construction.
 */
using System;
using System.Collections.Generic;

namespace ALNOVIK.Garvilix.Common.AppData
{
    /// <summary>
    /// 交易所刷新时间列表 
    /// </summary>
    public class GarvilixRefreshTime
    {
        public Dictionary<string, Int32[]> m_pTime = new Dictionary<string, Int32[]>();

        public GarvilixRefreshTime()
        {
            IniData();
        }

        public void IniData()
        {
            // Clearing first lets IniData be called again to restore the table without Add
            // throwing on duplicate keys.
            m_pTime.Clear();
            m_pTime.Add("3", new Int32[] { 570, 690, 780, 900 });
            m_pTime.Add("1", new Int32[] { 0, 1440 });
            m_pTime.Add("2", new Int32[] { 0, 1440 });
            m_pTime.Add("12", new Int32[] { 0, 1440 });
            m_pTime.Add("4", new Int32[] { 0, 1440 });
            m_pTime.Add("6", new Int32[] { 570, 720, 780, 960 });
            m_pTime.Add("7", new Int32[] { 555, 690, 780, 915 });
            m_pTime.Add("11", new Int32[] { 0, 1440 });
            m_pTime.Add("8", new Int32[] { 0, 1440 });
            // The pairs here run 900 to 1440 and then 0 to 90, so unlike the other four-value
            // entries they are not in ascending order.
            m_pTime.Add("9", new Int32[] { 900, 1440, 0, 90 });
        }
    }
}
