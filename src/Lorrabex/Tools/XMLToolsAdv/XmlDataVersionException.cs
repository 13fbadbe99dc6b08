/*
 * Exception for XML data whose version is not supported; it carries only a message.
 */
using System;

namespace Lorrabex.Tools.XMLToolsAdv
{
    /// <summary>
    /// XML データのバージョンが対応外のときの例外
    /// </summary>
    public class XmlDataVersionException : Exception
    {
        public XmlDataVersionException(string strMessage) : base(strMessage)
        {
        }
    }
}
