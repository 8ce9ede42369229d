/*
 * Static helpers that move values between little-endian byte arrays, numbers, strings in several
 * encodings and display text, plus a keyed XOR stream transform and truncation or rounding of a
 * value divided by nHand. Each method stands alone and no state is shared, so they can be called
 * in any order. The only calls between them are Int32ToInt16 reusing Int32ToBytes and
 * BytesToInt16, StringToUInt16 going through StringToShort, Round parsing through StringToDouble,
 * and the parse helpers passing failures to GarvilixLog.DebugPrint. Many byte readers answer 0 or
 * an empty string instead of throwing when the array is null or too short.
 */
namespace ALNOVIK.Garvilix.Common.Help
{
    using System;
    using System.Text;
    using System.Globalization;
    using ALNOVIK.Garvilix.Common.Help;
    /// <summary>
    /// 提取一个数据进行转换的类
    /// </summary>
    public class GarvilixConverter
    {
        /// <summary>
        /// 将Int返回为2位数组
        /// </summary>
        /// <param name="nValues">int</param>
        /// <returns></returns>
        public static byte[] Int16ToBytes(short nValues)
        {
            // The low byte is written first (little-endian). For -2 (0xFFFE) the result is {0xFE,
            // 0xFF}: the arithmetic shift keeps the sign bits, and the mask keeps only the next
            // eight.
            byte[] nData = new byte[2];
            nData[0] = (byte)(nValues);
            nData[1] = (byte)((nValues >> 8) & 0xFF);

            return nData;
        }

        /// <summary>
        /// 将UInt16返回为2位数组
        /// </summary>
        /// <param name="nValues">uint16</param>
        /// <returns></returns>
        public static byte[] UInt16ToBytes(ushort nValues)
        {
            // BitConverter uses the machine byte order given by BitConverter.IsLittleEndian,
            // unlike the fixed low-first order of Int16ToBytes.
            return BitConverter.GetBytes(nValues);
        }

        /// <summary>
        /// 将Int返回为4位数组
        /// </summary>
        /// <param name="nValues">int</param>
        /// <returns></returns>
        public static byte[] Int32ToBytes(int nValues)
        {
            // Little-endian, so 0x12345678 becomes {0x78, 0x56, 0x34, 0x12}. Int32ToInt16 relies
            // on this order to split the value into low and high halves.
            byte[] nData = new byte[4];
            nData[0] = (byte)(nValues);
            nData[1] = (byte)((nValues >> 8) & 0xFF);
            nData[2] = (byte)((nValues >> 16) & 0xFF);
            nData[3] = (byte)((nValues >> 24) & 0xFF);

            return nData;
        }

        /// <summary>
        /// 将2字节数组转变为UTF8String
        /// </summary>
        /// <param name="pData"></param>
        /// <param name="nBegin"></param>
        /// <returns></returns>
        public static string BytesToString(byte[] pData, int nBegin, int nEnd)
        {
            try
            {
                // nEnd is passed to GetString as a byte count, so the check adds it to nBegin. For
                // a 10-byte array, nBegin 4 and nEnd 6 pass and decode bytes 4 to 9. A null array
                // or a range past the end returns an empty string, and an exception from GetString
                // is caught and also gives an empty string.
                if (pData != null && nBegin + nEnd <= pData.Length)
                {
                    return Encoding.UTF8.GetString(pData, nBegin, nEnd);
                }
            }
            catch (Exception exp)
            {
                string err = exp.Message.ToString();
                return "";
            }
            return "";
        }

        /// <summary>
        /// 将2字节数组转变为UnicodeString
        /// </summary>
        /// <param name="pData"></param>
        /// <param name="nBegin"></param>
        /// <returns></returns>
        public static string BytesToStringUnicode(byte[] pData, int nBegin, int nEnd)
        {
            try
            {
                if (pData != null && nBegin + nEnd <= pData.Length)
                {
                    // Encoding.Unicode is UTF-16 little-endian, so nEnd counts bytes: 6 bytes of
                    // basic-plane text give three characters.
                    return Encoding.Unicode.GetString(pData, nBegin, nEnd);
                }
            }
            catch (Exception exp)
            {
                string err = exp.Message.ToString();
                return "";
            }
            return "";
        }

        /// <summary>
        /// Decodes as UTF-8 under the same range rule and empty-string results as BytesToString.
        /// </summary>
        public static string SBytesToString(byte[] pData, int nBegin, int nEnd, string Encod)
        {
            try
            {
                if (pData != null && nBegin + nEnd <= pData.Length)
                {
                    return Encoding.UTF8.GetString(pData, nBegin, nEnd);
                }
            }
            catch (Exception exp)
            {
                string err = exp.Message.ToString();
                return "";
            }
            return "";
        }

        /// <summary>
        /// 将2字节数组转变为GBKString
        /// </summary>
        /// <param name="pData"></param>
        /// <param name="nBegin"></param>
        /// <returns></returns>
        public static string BytesToStringForGBK(byte[] pData, int nBegin, int nLen)
        {
            try
            {
                string value = null;
                // When the array is null or the range runs past the end, value stays null. Trim
                // then throws, and the catch returns an empty string, so callers get "" rather
                // than null.
                if (pData != null && nBegin + nLen <= pData.Length)
                {
                    Gb2312Encoding en = new Gb2312Encoding();
                    // A nonzero start copies the nLen bytes into a new array and decodes it from
                    // offset 0. A zero start decodes the source array directly.
                    if (nBegin > 0)
                    {
                        byte[] arrayData = new byte[nLen];
                        System.Array.Copy(pData, nBegin, arrayData, 0, nLen);
                        value = en.GetString(arrayData, 0, nLen);
                    }
                    else
                    {
                        value = en.GetString(pData, nBegin, nLen);
                    }
                }
                // Trim removes only surrounding white space, not NUL padding; TrimStr cuts at a
                // NUL.
                return value.Trim();
            }
            catch (Exception exp)
            {
                string err = exp.Message.ToString();
                return "";
            }
        }

        /// <summary>
        /// 字节数组转Int16
        /// </summary>
        /// <param name="pData"></param>
        /// <param name="nBegin"></param>
        /// <returns></returns>
        public static short BytesToInt16(byte[] pData, int nBegin)
        {
            // Two bytes are read low-first and cast to short, so {0xFE, 0xFF} gives 0xFFFE, which
            // wraps to -2. A null array or fewer than two bytes from nBegin gives 0.
            if (pData != null && nBegin + 2 <= pData.Length)
            {
                return (short)(((pData[nBegin + 1] & 0xff) << 8) + (pData[nBegin] & 0xff));
            }
            return 0;
        }

        /// <summary>
        /// 字节数组转UInt16
        /// </summary>
        /// <param name="pData"></param>
        /// <param name="nBegin"></param>
        /// <returns></returns>
        public static ushort BytesToUInt16(byte[] pData, int nBegin)
        {
            // BitConverter reads in machine order and throws on a null or short array instead of
            // returning 0.
            return BitConverter.ToUInt16(pData, nBegin);
        }

        /// <summary>
        /// 4字节数组转Int32
        /// </summary>
        /// <param name="pData"></param>
        /// <param name="nBegin"></param>
        /// <returns></returns>
        public static int BytesToInt32(byte[] pData, int nBegin)
        {
            if (pData != null && nBegin + 4 <= pData.Length)
            {
                int res = (((pData[nBegin + 3] & 0xff) << 24) | ((pData[nBegin + 2] & 0xff) << 16) | ((pData[nBegin + 1] & 0xff) << 8) | (pData[nBegin] & 0xff));
                // A decoded Int32.MaxValue, from bytes {0xFF, 0xFF, 0xFF, 0x7F}, is returned as 0.
                if (res == Int32.MaxValue)
                {
                    res = 0;
                }
                return res;
            }
            return 0;
        }

        /// <summary>
        /// 字节数组转UInt32
        /// </summary>
        /// <param name="pData"></param>
        /// <param name="nBegin"></param>
        /// <returns></returns>
        public static uint BytesToUInt32(byte[] pData, int nBegin)
        {
            // Same conditions as BytesToUInt16: machine byte order, and an exception rather than 0
            // on bad input.
            return BitConverter.ToUInt32(pData, nBegin);
        }

        public static long BytesToInt64(byte[] pData, int nBegin)
        {
            if (pData != null && nBegin + 8 <= pData.Length)
            {
                // Bytes are read low-first. The upper four are widened to long before shifting so
                // their bits survive. Each shifted byte occupies its own eight bits, so mixing |
                // and + gives the same value; eight 0xFF bytes give -1.
                long res = (((long)(pData[nBegin + 7] & 0xff)) << 56) | (((long)(pData[nBegin + 6] & 0xff)) << 48) | (((long)(pData[nBegin + 5] & 0xff)) << 40)
                + (((long)(pData[nBegin + 4] & 0xff)) << 32) + (((long)(pData[nBegin + 3] & 0xff)) << 24) + ((pData[nBegin + 2] & 0xff) << 16) + ((pData[nBegin + 1] & 0xff) << 8) + (pData[nBegin] & 0xff);

                return res;
            }
            return 0;
        }

        /// <summary>
        /// Splits a value into its low 16 bits (index 0) and high 16 bits (index 1), each read back
        /// as signed. For example, 0x0001FFFF gives {-1, 1}.
        /// </summary>
        public static short[] Int32ToInt16(int nValues)
        {
            short[] nRet = new short[0x02];

            byte[] nData = Int32ToBytes(nValues);

            nRet[0] = BytesToInt16(nData, 0x00);
            nRet[1] = BytesToInt16(nData, 0x02);

            return nRet;
        }

        /// <summary>
        /// double转8个bytes
        /// </summary>
        /// <param name="d">数</param>
        /// <returns>输出</returns>
        public static byte[] DoubleToBytes(double d)
        {
            byte[] b = new byte[8];
            int j = Convert.ToInt32(d);

            b[0] = (byte)(j);
            b[1] = (byte)(j >> 8);
            b[2] = (byte)(j >> 16);
            b[3] = (byte)(j >> 24);

            b[4] = (byte)(j);
            b[5] = (byte)(j >> 8);
            b[6] = (byte)(j >> 16);
            b[7] = (byte)(j >> 24);
            return b;
        }

        /// <summary>
        /// 8个byte转double的数值
        /// </summary>
        /// <param name="pData">包</param>
        /// <param name="nBegin">开始地址</param>
        /// <returns>输出的数</returns>
        public static double BytesToDouble(byte[] pData, int nBegin)
        {
            if (pData != null && nBegin + 8 <= pData.Length)
            {
                long res = (((long)(pData[nBegin + 7] & 0xff)) << 56) | (((long)(pData[nBegin + 6] & 0xff)) << 48) | (((long)(pData[nBegin + 5] & 0xff)) << 40)
                | (((long)(pData[nBegin + 4] & 0xff)) << 32) | (((long)(pData[nBegin + 3] & 0xff)) << 24) | ((pData[nBegin + 2] & 0xff) << 16) | ((pData[nBegin + 1] & 0xff) << 8) | (pData[nBegin] & 0xff);
                return res;
            }
            return 0;
        }

        public static float BytesToFloat(byte[] pData, int nBegin)
        {
            // Four bytes in machine order are read as an IEEE single. A null or short array throws
            // rather than returning 0.
            float value = BitConverter.ToSingle(pData, nBegin);
            return value;
        }

        public static string TrimStr(string s)
        {
            if (String.IsNullOrEmpty(s))
                return "";

            // Returns the text before the first NUL, so "AB\0\0" becomes "AB". Null or empty input
            // becomes an empty string.
            int i = s.IndexOf('\0');
            if (i > 0)
                return s.Substring(0, i);
            return s;
        }

        /// <summary>
        /// 将特定16进制格式的字符串转换成UTF8字符串
        /// </summary>
        /// <param name="gbk"></param>
        /// <returns></returns>
        public static string convertString(string gbk)
        {
            string srcString = "";
            // Expects at least two space-separated hexadecimal byte tokens such as "E4 B8", and
            // uses only the first two. Fewer tokens or non-hex text throw here, before the try is
            // entered.
            string[] strGB = gbk.Split(' ');
            byte[] gbkbyte = new byte[2];
            gbkbyte[0] = Convert.ToByte(strGB[0], 16);
            gbkbyte[1] = Convert.ToByte(strGB[1], 16);
            try
            {
                // The two bytes are decoded as UTF-8, and an incomplete sequence decodes to
                // replacement characters rather than throwing.
                srcString = Encoding.UTF8.GetString(gbkbyte, 0, gbkbyte.Length);

            }
            catch (Exception e)
            {
                string err = e.Message.ToString();
            }
            return srcString;
        }

        /// <summary>
        /// 字符串转换成Unicode 转码显示
        /// </summary>
        /// <param name="content">字符串</param>
        /// <returns></returns>
        public static string unicodeToBinary(string content)
        {
            string rt = "";
            try
            {
                foreach (int i in content.ToCharArray())
                {
                    string temp = (i.ToString());
                    if (temp.Length > 4)
                    {
                        temp = temp.Substring(0, 4);
                    }
                    else
                    {
                        temp = ("0000".Substring(0, 4 - temp.Length)) + temp;
                    }
                    rt = rt + "&#x" + temp + ";";
                }
            }
            catch
            {
                // Any exception, such as from a null content, yields an empty string.
                rt = "";
            }
            return rt;
        }

        //gbk转换为utf8  然后再转回来
        public static byte[] gbk2utf8(string chenese)
        {
            char[] charBuf = chenese.ToCharArray();
            byte[] outByteBuf = new byte[3 * charBuf.Length];
            for (int i = 0; i < charBuf.Length; i++)
            {
                int value = (int)charBuf[i];
                string binaryStr = value.ToString();
                StringBuilder strB = new StringBuilder();
                for (int k = 16 - binaryStr.Length, f = 0; f < k; f++)
                {// 补0
                    strB.Append("0");
                }
                strB.Append(binaryStr);
                strB.Insert(0, "1110");//在第一个字符前插入
                strB.Insert(8, "10");
                strB.Insert(16, "10");
            }
            return outByteBuf;
        }

        /// <summary>
        /// Int16转2个字节数组 小字节序
        /// </summary>
        /// <param name="nValues"></param>
        /// <returns></returns>
        public static byte[] ShortToBytes(short nValues)
        {
            // Same byte order as Int16ToBytes. The masks act on the sign-extended int, so -2 still
            // gives {0xFE, 0xFF}.
            return new byte[]{
                    (byte)(0xFF & nValues),
                    (byte)((0xFF00 & nValues) >> 0x08),
                };
        }

        /// <summary>
        /// Int32转4个字节数组 小字节序
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static byte[] IntToBytes(int i)
        {
            // 0xFF000000 is a uint literal, so the last mask is done in long arithmetic; it still
            // keeps just the top byte, and -1 gives four 0xFF bytes.
            return new byte[]{
                     (byte)(0xFF & i),
                     (byte)((0xFF00 & i) >>0x08),
                     (byte)((0xFF0000 & i) >> 0x10),
                     (byte)((0xFF000000&i)>>24)
                };
        }

        /// <summary>
        /// 浏览器字符串转字节数组
        /// </summary>
        /// <param name="str">浏览字符串</param>
        /// <returns></returns>
        public static byte[] StringToBytes(string str)
        {
            try
            {
                // A null str makes GetBytes throw ArgumentNullException, which is turned into a
                // null result.
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(str);
                return bytes;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// sbyte转byte[]
        /// </summary>
        /// <param name="sbytes"></param>
        /// <returns></returns>
        public static byte[] SBytesToBytes(sbyte[] sbytes)
        {
            // An empty array gives null rather than an empty array, and a null argument throws.
            // Each value keeps its bit pattern, so -1 becomes 255.
            if (sbytes.Length < 1)
            {
                return null;
            }
            byte[] ret = new byte[sbytes.Length];
            for (int i = 0; i < sbytes.Length; i++)
            {
                ret[i] = (byte)sbytes[i];
            }
            return ret;
        }

        /// <summary>
        /// 设置初始值：0
        /// </summary>
        /// <param name="pData">需要被初始化的数组</param>
        /// <param name="iBegin">开始初始位置</param>
        public static void SetayZero(long[] pData, int iBegin)
        {
            // Clears from iBegin to the end. An iBegin equal to the length clears nothing, and a
            // larger one returns at once.
            if (pData == null || pData.Length < iBegin) return;
            for (int i = iBegin; i < pData.Length; i++)
            {
                pData[i] = 0;
            }
        }

        /// <summary>
        /// 设置初始值：0
        /// </summary>
        /// <param name="pData">需要被初始化的数组</param>
        /// <param name="iBegin">开始初始位置</param>
        public static void SetayZero(int[] pData, int iBegin)
        {
            // Same rule as the long[] overload.
            if (pData == null || pData.Length < iBegin) return;
            for (int i = iBegin; i < pData.Length; i++)
            {
                pData[i] = 0;
            }
        }

        //
        // string转ACSII方式的byte[]
        //
        public static byte[] StringToAscii(string s)
        {
            // Each char maps to one byte, and anything above 127 becomes 0x3F ('?'), so "aé" gives
            // {0x61, 0x3F}. A null string throws at this allocation, outside the try.
            byte[] buffer = new byte[s.Length];
            try
            {
                for (int i = 0; i < s.Length; i++)
                {
                    char ch = s[i];
                    if (ch <= 127)
                    {
                        buffer[i] = (byte)ch;
                        continue;
                    }
                    buffer[i] = 0x3f;
                }
                return buffer;
            }
            catch
            {
                byte topush = 0;
                buffer[0] = topush;
                return buffer;
            }
        }

        /// <summary>
        /// string内码转换为Gbk内码编码类型
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] StringToGbkBytes(string str)
        {
            return UnicodetoGBKEncoder.ToBytes(str);
        }

        /// <summary>
        /// String转UInt16
        /// </summary>
        /// <param name="str">String类型数据</param>
        /// <returns>UInt16类型数据</returns>
        public static UInt16 StringToUInt16(string str)
        {
            // Text with a minus sign is parsed as a short and its two's-complement bits are reread
            // as unsigned, so "-1" gives 65535 and "-32768" gives 32768. Values below -32768 throw
            // OverflowException. Other text goes to Convert.ToUInt16, which throws on non-numeric
            // or out-of-range input.
            if (str.Contains("-"))
            {
                UInt16 svalue = BitConverter.ToUInt16(BitConverter.GetBytes(StringToShort(str)), 0);
                return svalue;
            }
            else
                return Convert.ToUInt16(str);
        }

        /// <summary>
        /// String转Double
        /// </summary>
        /// <param name="str">String类型数据</param>
        /// <returns>Double类型数据</returns>
        public static double StringToDouble(string str, double defaultValue = 0)
        {
            try
            {
                return Convert.ToDouble(str);
            }
            catch (Exception ec)
            {
                GarvilixLog.DebugPrint(ec.Message, TraceLevel.Off);
                return defaultValue;
            }
        }

        /// <summary>
        /// String转UShort
        /// </summary>
        /// <param name="str">String类型数据</param>
        /// <returns>UShort类型数据</returns>
        public static ushort StringToUshort(string str)
        {
            // There is no default here: bad or out-of-range text throws to the caller.
            return Convert.ToUInt16(str);
        }

        /// <summary>
        /// String转short
        /// </summary>
        /// <param name="str">String类型数据</param>
        /// <returns>short类型数据</returns>
        public static short StringToShort(string str)
        {
            // Throws on text outside -32768 to 32767; StringToUInt16 relies on this for its
            // negative branch.
            return Convert.ToInt16(str);
        }

        /// <summary>
        /// String转Int32
        /// </summary>
        /// <param name="str">String类型数据</param>
        /// <returns>Int32类型数据</returns>
        public static Int32 StringToInt32(string str, int defualtValue = 0)
        {
            try
            {
                // Only integer text parses: "1.5" fails and gives defualtValue.
                return Convert.ToInt32(str);
            }
            catch (Exception ec)
            {
                GarvilixLog.DebugPrint(ec.Message, TraceLevel.Off);
                return defualtValue;
            }
        }

        /// <summary>
        /// String转Boolean
        /// </summary>
        /// <param name="str">String类型数据</param>
        /// <returns>Boolean类型数据</returns>
        public static bool StringToBool(string str)
        {
            // Convert.ToBoolean accepts "True" or "False" in any case, gives false for null, and
            // throws on anything else.
            return Convert.ToBoolean(str);
        }

        /// <summary>
        /// 转换日期 日转日期
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static DateTime StringToDate(string strValue)
        {
            try
            {
                // Needs the exact yyyyMMdd pattern. Any other text, including null, makes the
                // catch return the current local time.
                return DateTime.ParseExact(strValue, "yyyyMMdd", new CultureInfo("zh-CN"));
            }
            catch
            {
                return DateTime.Now;
            }
        }

        /// <summary>
        /// int32转为浮点数
        /// </summary>
        /// <param name="bits"></param>
        /// <returns></returns>
        public static float IntBitsToFloat(int bits)
        {
            // Decodes IEEE 754 single-precision bits by hand. The L suffix makes the sign test run
            // in long arithmetic, where a negative int sign-extends and keeps bit 31 set.
            int s = (((bits & 0x80000000L) == 0) ? 1 : -1);
            int e = ((bits & 0x7f800000) >> 23);
            int m = (bits & 0x7fffff);
            // Restores the implicit leading 1 of the 23-bit fraction.
            m |= 0x800000;
            // 150 is the exponent bias 127 plus the 23 fraction bits. For 0x3F800000, e is 127 and
            // m is 2^23, so the result is 2^23 × 2^-23 = 1.0.
            return (float)(s * m * Math.Pow(2, e - 150));
        }

        /// <summary>
        /// 四舍五入
        /// </summary>
        /// <param name="d"></param>
        /// <param name="i"></param>
        /// <returns></returns>
        public static double Round(double d, int i)
        {
            // Zero, NaN and both infinities all give 0.
            if (d == 0 || double.IsNaN(d) || double.IsInfinity(d))
            {
                return 0;
            }

            // Adds half a unit of the last kept digit, away from zero, so that cutting the text
            // afterwards rounds half away from zero. For example, 1.236 with i = 2 becomes 1.241,
            // which is then cut to 1.24.
            if (d >= 0)
            {
                d = d + 5 * Math.Pow(10.0, -(i + 1));
            }
            else
            {
                d = d + -5 * Math.Pow(10.0, -(i + 1));
            }

            string temp = d.ToString();
            // With no '.' in the text, ".000" is appended so the split below always yields two
            // parts.
            if (temp.IndexOf('.') < 0)
            {
                temp = temp + ".000";
            }
            string[] dd = temp.Split('.');
            int isSai = temp.IndexOf('.');
            string left = dd[0];
            string right = dd[1];
            // Keeps at most i fraction digits and drops the rest without further rounding.
            if (right.Length > i)
            {
                right = temp.Substring(isSai + 1, i);
            }
            else
            {
                right = dd[1];
            }
            string input = left + "." + right;

            // Parsing goes through StringToDouble, so text it cannot read gives 0.
            d = StringToDouble(input);

            return d;
        }

        /// <summary>
        /// RC4加密
        /// </summary>
        /// <param name="inp"></param>
        /// <param name="len"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static byte[] RC4(byte[] inp, int len, string key)
        {
            // Builds a 256-entry table from the key, scrambles it, and then XORs each input byte
            // with a value drawn from the evolving table. Running the output through again with
            // the same key and len restores the input, since the drawn values depend only on the
            // key. inp must hold at least len bytes.
            int[] SBox = new int[256];
            int[] Key = new int[256];

            int a, i, j, k, t, count;

            byte[] bBuf = new byte[len];

            j = 0;
            for (i = 0; i < 256; i++)
            {
                SBox[i] = i + 1;

                // The key's UTF-16 code units repeat to fill all 256 entries. An empty key throws
                // on key[0].
                if (j > key.Length - 1)
                {
                    j = 0;
                }
                Key[i] = key[j];
                j++;
            }

            j = 0;
            // Swaps each entry with a key-dependent position, so the table order depends on every
            // key character.
            for (i = 0; i < 256; i++)
            {
                j = (j + SBox[i] + Key[i]) % 256;
                k = SBox[i];
                SBox[i] = SBox[j];
                SBox[j] = k;
            }

            i = 0;
            j = 0;
            count = 0;
            while (count < len)
            {
                // Each step swaps two entries before drawing, so the table keeps changing and the
                // drawn values do not repeat with a short period.
                i = (i + 1) % 256;
                j = (j + SBox[i]) % 256;
                k = SBox[i];
                SBox[i] = SBox[j];
                SBox[j] = k;

                t = (SBox[i] + SBox[j]) % 256;
                a = SBox[t];
                bBuf[count] = (byte)(inp[count] ^ a);
                count++;
            }
            return bBuf;
        }

        /// <summary>
        /// 按手数转换
        /// </summary>
        /// <param name="nValue"></param>
        /// <param name="nHand"></param>
        /// <param name="nDecimal"></param>
        /// <returns></returns>
        public static string convertToStringHand(double nValue, int nHand, int nDecimal)
        {
            // A non-positive nHand returns nValue unchanged as text and avoids dividing by zero.
            if (nHand <= 0)
            {
                return nValue.ToString();
            }

            double dValue = (nValue / (nHand));
            int i = 1;
            // i becomes 10^nDecimal, the scale for keeping nDecimal places.
            for (int j = 0; j < nDecimal; j++)
            {
                i = i * 10;
            }

            string cValue = nValue.ToString();
            // Truncates the magnitude and then restores the sign, so results move toward zero. For
            // example, -7 with nHand 2 and nDecimal 0 gives -3, not -4.
            if (dValue < 0)		//如果是负值，两次取符号
            {
                double fuck = Math.Abs(dValue);
                double temp = (0 - (Math.Floor(fuck * i) / i));
                cValue = temp.ToString();
            }
            else
            {
                cValue = (Math.Floor(dValue * i) / i).ToString();
            }
            return cValue;
        }

        /// <summary>
        /// Same computation as convertToStringHand, but returns the number. For example, 1234 with
        /// nHand 100 and nDecimal 1 gives 12.3.
        /// </summary>
        public static double convertToDoubleHand(double nValue, int nHand, int nDecimal)
        {
            if (nHand <= 0)
            {
                return nValue;
            }

            double dValue = (nValue / (nHand));
            int i = 1;
            for (int j = 0; j < nDecimal; j++)
            {
                i = i * 10;
            }

            double cValue = nValue;
            if (dValue < 0)		//如果是负值，两次取符号
            {
                double fuck = Math.Abs(dValue);
                cValue = (0 - (Math.Floor(fuck * i) / i));
            }
            else
            {
                cValue = (Math.Floor(dValue * i) / i);
            }
            return cValue;
        }

        /// <summary>
        /// Like convertToStringHand, but with Math.Round in place of Math.Floor. Math.Round rounds
        /// midpoints to even, so 5 with nHand 2 and nDecimal 0 gives 2.
        /// </summary>
        public static string convertToStringHandEx(double nValue, int nHand, int nDecimal)
        {
            if (nHand <= 0)
            {
                return nValue.ToString();
            }

            double dValue = (nValue / (nHand));
            int i = 1;
            for (int j = 0; j < nDecimal; j++)
            {
                i = i * 10;
            }

            string cValue = nValue.ToString();
            if (dValue < 0)		//如果是负值，两次取符号
            {
                double fuck = Math.Abs(dValue);
                // Rounds the magnitude and then negates it, so -2.5 and 2.5 give -2 and 2.
                double temp = (0 - (Math.Round(fuck * i) / i));
                cValue = temp.ToString();
            }
            else
            {
                cValue = (Math.Round(dValue * i) / i).ToString();
            }
            return cValue;
        }

        /// <summary>
        /// nDecimal defaults to 0, so the result rounds to a whole number. For example, 7 with
        /// nHand 2 gives 3.5, which rounds to 4.
        /// </summary>
        public static double convertToDoubleHandEx(double nValue, int nHand, int nDecimal = 0)
        {
            if (nHand <= 0)
            {
                return nValue;
            }

            double dValue = (nValue / (nHand));
            int i = 1;
            for (int j = 0; j < nDecimal; j++)
            {
                i = i * 10;
            }

            double cValue = nValue;
            if (dValue < 0)		//如果是负值，两次取符号
            {
                double fuck = Math.Abs(dValue);
                cValue = (0 - (Math.Round(fuck * i) / i));
            }
            else
            {
                cValue = (Math.Round(dValue * i) / i);
            }
            return cValue;
        }
    }
}
