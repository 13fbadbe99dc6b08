/*
 * Reads values from System.Xml elements: typed attribute getters that fall back to a default when
 * the attribute is missing, and navigation that skips text, comment and other non-element nodes.
 * Calling mGetFirstChild and then mGetNextSibling until null visits each child element in document
 * order. The id reader shares its attribute name with XMLWrite.
 */
using System.Xml;

namespace Lorrabex.Tools.XMLToolsAdv
{
    /// <summary>
    /// XML の読み込み
    /// </summary>
    public static class XMLRead
    {
        /// <summary>
        /// 属性の値。属性が無ければ strDefault。
        /// </summary>
        public static string mGetXMLAttValue(XmlElement Elem, string strName, string strDefault)
        {
            // An attribute that is present but empty gives "" rather than the default.
            return Elem.HasAttribute(strName) ? Elem.GetAttribute(strName) : strDefault;
        }

        /// <summary>
        /// 属性の値。属性が無ければ iDefault。数値でなければ FormatException。
        /// </summary>
        public static int mGetXMLAttValue(XmlElement Elem, string strName, int iDefault)
        {
            // XmlConvert reads XML Schema form, so "12" works while "1,000" or "" throws
            // FormatException, and a value beyond Int32 throws OverflowException.
            return Elem.HasAttribute(strName) ? XmlConvert.ToInt32(Elem.GetAttribute(strName)) : iDefault;
        }

        /// <summary>
        /// 属性の値。属性が無ければ bDefault。true/false でなければ FormatException。
        /// </summary>
        public static bool mGetXMLAttValue(XmlElement Elem, string strName, bool bDefault)
        {
            // XmlConvert.ToBoolean accepts true, false, 1 and 0 after trimming whitespace; it is
            // case-sensitive, so "True" throws.
            return Elem.HasAttribute(strName) ? XmlConvert.ToBoolean(Elem.GetAttribute(strName)) : bDefault;
        }

        /// <summary>
        /// 最初の子エレメント。無ければ null。
        /// </summary>
        public static XmlElement mGetFirstChild(XmlElement Elem)
        {
            return _mGetElementFrom(Elem.FirstChild);
        }

        /// <summary>
        /// 次の兄弟エレメント。無ければ null。
        /// </summary>
        public static XmlElement mGetNextSibling(XmlElement Elem)
        {
            return _mGetElementFrom(Elem.NextSibling);
        }

        public static string mGetXMLElementName(XmlElement Elem)
        {
            return Elem.Name;
        }

        /// <summary>
        /// XMLWrite.mAddChildElement で付けた id。無ければ空。
        /// </summary>
        public static string mGetXMLIDValue(XmlElement Elem)
        {
            // GetAttribute returns an empty string when the attribute is missing.
            return Elem.GetAttribute(XMLWrite.strID);
        }

        private static XmlElement _mGetElementFrom(XmlNode Node)
        {
            // Walks forward over non-element siblings; e.g. whitespace, a comment, then <a> yields
            // <a>. A null node gives null, and casting null succeeds.
            while (Node != null && !(Node is XmlElement))
            {
                Node = Node.NextSibling;
            }
            return (XmlElement)Node;
        }
    }
}
