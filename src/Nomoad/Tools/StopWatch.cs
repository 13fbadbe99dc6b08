/*
 * Times in whole milliseconds from the last mStart, using System.Diagnostics.Stopwatch.
 */
namespace Nomoad.Tools
{
    /// <summary>
    /// 経過時間の計測
    /// </summary>
    public class StopWatch
    {
        private System.Diagnostics.Stopwatch swWatch = new System.Diagnostics.Stopwatch();

        public void mStart()
        {
            // Restart zeroes and starts the watch, so each mStart begins a new measurement; before
            // the first mStart, mGetTime gives 0.
            swWatch.Restart();
        }

        /// <summary>
        /// mStart からの経過ミリ秒
        /// </summary>
        public long mGetTime()
        {
            return swWatch.ElapsedMilliseconds;
        }
    }
}
