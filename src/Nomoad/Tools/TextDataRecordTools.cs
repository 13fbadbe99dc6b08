/*
 * Turns TextDataRecords into CSV text, ordered and limited by row and column indexes.
 */
using System.Linq;

namespace Nomoad.Tools
{
    /// <summary>
    /// TextDataRecords の変換
    /// </summary>
    public static class TextDataRecordTools
    {
        /// <summary>
        /// 行番号の順に1行ずつ、列番号の順にカンマでつなぎ、各行を CRLF で終える。
        /// 行番号が iMaxRow、列番号が iMaxColumn を超える値は入れない。
        /// </summary>
        public static int mGetCSVTextFromTextDataRecord(TextDataRecords tdrsRecords, int iMaxRow, int iMaxColumn, ref string strText)
        {
            string strCSV = "";
            // Rows are filtered, then ordered by iIndex; e.g. iMaxRow 2 with rows 3, 1, 2 writes
            // row 1 then row 2. Gaps in the indexes get no empty lines.
            foreach (TextDataFields tdfsFields in tdrsRecords.lstFields.Where(f => f.iIndex <= iMaxRow).OrderBy(f => f.iIndex))
            {
                // Values are joined as they are, with no quoting or escaping; a row with no values
                // still writes a CRLF.
                strCSV += string.Join(",", tdfsFields.lstNodes.Where(n => n.iIndex <= iMaxColumn).OrderBy(n => n.iIndex).Select(n => n.strTextData)) + "\r\n";
            }
            strText = strCSV;
            return 0;
        }
    }
}
