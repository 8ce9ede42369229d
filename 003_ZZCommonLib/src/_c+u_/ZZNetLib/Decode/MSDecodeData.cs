using System.Collections.Generic;

namespace ALNOVIK.Garvilix.Common.Net.Decode
{
    /// <summary>
    /// ÒÆ¶¯Ãµ½â½âÒëÆÂ
    /// </summary>
    public class MSDecodeData
    {
        public string StringData = string.Empty;
        public Dictionary<string, byte[]> BytesValueMap = new Dictionary<string, byte[]>();

        public MSDecodeData()
        {
        }
    }
}
