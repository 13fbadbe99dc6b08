/*
 * Writes debug log lines tagged with a category through System.Diagnostics.Trace, so the output
 * goes to whichever trace listeners are configured.
 */
namespace Lorrabex.Tools
{
    /// <summary>
    /// デバッグログ。利用者へのメッセージではない。
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// ログ行の分類
        /// </summary>
        public enum enSpace
        {
            Form,
            Application,
            Error,
            Debug,
            Warning,
            Only_in_Debug,
            With_Error,
            SP_ER_INTRNL,
            W_MessageBox,
            Log,
        }

        /// <summary>
        /// 分類を付けたログを1行書く。
        /// </summary>
        public static void mWriteComment(enSpace Space, string strComment)
        {
            // ToString on an enum value gives its name, so a line reads e.g. "[Error] text".
            System.Diagnostics.Trace.WriteLine("[" + Space.ToString() + "] " + strComment);
        }
    }
}
