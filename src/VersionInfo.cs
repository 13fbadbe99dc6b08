using System;
using Lorrabex.Tools;

namespace MelriTix
{
    /// <summary>
    /// 
    /// バージョン情報
    /// 
    /// </summary>
    class VersionInfo
    {
        private static string strAppName = "無事故無災害日数カウンター";
        private static string strAppVersion = "Version 2.00";
        private static string strAuthor = "(c) 2025 NORVIVAN,LLC";

        /// <summary>
        /// Joins name, version and author with CRLF, one per line for display.
        /// </summary>
        public static string mGetVersionInfo()
        {
            return strAppName + "\r\n" + strAppVersion + "\r\n" + strAuthor;
        }
        
        public static string mGetAppName()
        {
            return strAppName;
        }
    }
}
