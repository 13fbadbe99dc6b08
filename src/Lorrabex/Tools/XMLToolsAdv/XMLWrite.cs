/*
 * Builds XML through System.Xml: attributes are set from strings, and ints and bools are converted
 * by XmlConvert into the forms XMLRead parses back. Child elements are created by the document and
 * appended after a parent's last child, optionally tagged with an id attribute named strID. Each
 * method returns 0 or the new element; none saves the document.
 */
using System.Xml;

namespace Lorrabex.Tools.XMLToolsAdv
{
    /// <summary>
    /// XML の書き込み
    /// </summary>
    public static class XMLWrite
    {
        /// <summary>
        /// mAddChildElement の id を持つ属性の名前。XMLRead.mGetXMLIDValue が読む。
        /// </summary>
        internal const string strID = "id";

        public static int mAddAttribute(XmlDocument DocHdr, XmlElement Elem, string strName, string strValue)
        {
            // SetAttribute replaces the value of an attribute that already has this name.
            Elem.SetAttribute(strName, strValue);
            return 0;
        }

        public static int mAddAttribute(XmlDocument DocHdr, XmlElement Elem, string strName, int iValue)
        {
            return mAddAttribute(DocHdr, Elem, strName, XmlConvert.ToString(iValue));
        }

        public static int mAddAttribute(XmlDocument DocHdr, XmlElement Elem, string strName, bool bValue)
        {
            // Written as lowercase true or false, which XmlConvert.ToBoolean reads back.
            return mAddAttribute(DocHdr, Elem, strName, XmlConvert.ToString(bValue));
        }

        /// <summary>
        /// 名前 strLabel の子エレメントを末尾に追加して返す。
        /// </summary>
        public static XmlElement mAddChildElement(XmlDocument DocHdr, XmlElement Parent, string strLabel)
        {
            // The element must be created by the document that owns Parent; appending a node made
            // by another XmlDocument throws ArgumentException.
            XmlElement Elem = DocHdr.CreateElement(strLabel);
            Parent.AppendChild(Elem);
            return Elem;
        }

        /// <summary>
        /// 名前 strLabel で id 属性を持つ子エレメントを末尾に追加して返す。
        /// </summary>
        public static XmlElement mAddChildElement(XmlDocument DocHdr, XmlElement Parent, string strLabel, string strIdValue)
        {
            XmlElement Elem = mAddChildElement(DocHdr, Parent, strLabel);
            Elem.SetAttribute(strID, strIdValue);
            return Elem;
        }
    }
}
