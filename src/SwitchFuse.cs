using Lorrabex.Tools;

namespace MelriTix
{
    /// <summary>
    /// 
    /// べた指定の機能を無効化するためにこのスイッチを用いる。
    /// 
    /// </summary>
    class SwitchFuse
    {
        /// <summary>
        /// 配置勤・在庫勤の日付判定を無効にする
        /// </summary>
        public static bool bDISABLE_COUNTDIRECTION = true;
        
        /// <summary>
        /// 例外の日にちの仕組みを無効化する
        /// </summary>
        public static bool bDISABLE_EXCLUSIONDATE = true;
    }
}
