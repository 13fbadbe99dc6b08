/*
 * Two helpers on plain path strings: cutting the folder part off a file path, and testing whether
 * a path is absolute without throwing.
 */
using System.IO;

namespace Lorrabex.Tools
{
    /// <summary>
    /// ファイルパスの処理
    /// </summary>
    public static class FilePath
    {
        /// <summary>
        /// ファイルパスのフォルダ部分。最後の \ か / の手前まで。区切りが無ければ空。
        /// </summary>
        public static string mGetDirectoryPathFromFilePath(string strFilePath)
        {
            // Either separator counts, so "a/b\c.txt" gives "a/b", and "dir\" gives "dir"; a null
            // path throws NullReferenceException.
            int iPos = strFilePath.LastIndexOfAny(new char[] { '\\', '/' });
            return (iPos < 0) ? "" : strFilePath.Substring(0, iPos);
        }

        /// <summary>
        /// 絶対パスなら true。空、null、相対パス、パスにならない文字列なら false。
        /// </summary>
        public static bool mGetIsRootedPath(string strPath)
        {
            if (string.IsNullOrEmpty(strPath))
            {
                return false;
            }
            try
            {
                return Path.IsPathRooted(strPath);
            }
            catch (System.ArgumentException)
            {
                return false;
            }
        }
    }
}
