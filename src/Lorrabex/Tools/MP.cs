/*
 * Converts between DateTime and the fixed 14-digit yyyyMMddHHmmss text with the invariant culture,
 * so the text does not depend on the machine's calendar settings.
 */
using System;
using System.Globalization;

namespace Lorrabex.Tools
{
    /// <summary>
    /// 日時と文字列の変換
    /// </summary>
    public static class MP
    {
        /// <summary>
        /// HH is the 24-hour clock; e.g. 5 March 2024 14:07:09 becomes 20240305140709.
        /// </summary>
        private const string strFORMAT = "yyyyMMddHHmmss";

        /// <summary>
        /// 14桁の YYYYMMDDHHMMSS 文字列を返す。
        /// </summary>
        public static string mGetTimeStringYYYYMMDDHHMMSS(DateTime dtTime)
        {
            return dtTime.ToString(strFORMAT, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// YYYYMMDDHHMMSS 文字列を日時にする。
        /// </summary>
        /// <returns>成功なら0。読めなければ1で、dtTime はそのまま。</returns>
        public static int mGetDateTime(string strTime, ref DateTime dtTime)
        {
            DateTime dtParsed;
            // The parse is exact: null, an 8-digit date alone or text of any other length fails
            // and returns 1.
            if (!DateTime.TryParseExact(strTime, strFORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtParsed))
            {
                return 1;
            }
            dtTime = dtParsed;
            return 0;
        }
    }
}
