/*
 * Holds one named value with two color strings as plain settable text; nothing here parses, checks
 * or links the four properties.
 */
using System.Runtime.CompilerServices;

namespace ALNOVIK.Garvilix.Common.Structs.Ans
{
    public class CaiWuDataOther
    {
        public string m_Name
        {
            get;
            set;
        }

        public string m_Value
        {
            get;
            set;
        }

        public string m_color1
        {
            get;
            set;
        }

        public string m_color2
        {
            get;
            set;
        }
    }
}
