/*
 * Plain containers for table text: records hold rows, rows hold values, and each row and value
 * carries its own 1-based index, by which TextDataRecordTools filters and orders them rather than
 * by the order they were added.
 */
using System.Collections.Generic;

namespace Nomoad.Tools
{
    /// <summary>
    /// 1つの値。iIndex は1から始まる列番号。
    /// </summary>
    public class TextDataNode
    {
        public int iIndex;
        public string strTextData = "";
    }

    /// <summary>
    /// 1行の値。iIndex は1から始まる行番号。
    /// </summary>
    public class TextDataFields
    {
        public int iIndex;
        /// <summary>
        /// Internal so TextDataRecordTools can read it; nothing here checks iIndex for duplicates
        /// or order.
        /// </summary>
        internal List<TextDataNode> lstNodes = new List<TextDataNode>();

        public int mAddDataNode(TextDataNode tdnNode)
        {
            lstNodes.Add(tdnNode);
            return 0;
        }
    }

    /// <summary>
    /// 行の集まり
    /// </summary>
    public class TextDataRecords
    {
        internal List<TextDataFields> lstFields = new List<TextDataFields>();

        public int mAddDataFields(TextDataFields tdfsFields)
        {
            lstFields.Add(tdfsFields);
            return 0;
        }
    }
}
