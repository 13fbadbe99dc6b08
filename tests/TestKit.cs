using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelriTix.Tests
{
    /// <summary>
    /// Keeps the program's files in a temporary home folder and reaches the forms' private members.
    /// </summary>
    internal static class TestKit
    {
        public static readonly string strHome;

        static TestKit()
        {
            // A second application domain of the run keeps the home that the first one made.
            strHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME") ?? "";
            if (!strHome.Contains("melritix-tests-"))
            {
                strHome = Path.Combine(Path.GetTempPath(), "melritix-tests-" + Guid.NewGuid().ToString("N"));
            }
            Directory.CreateDirectory(strHome);
            Environment.SetEnvironmentVariable("HOME", strHome);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", strHome);
        }

        /// <summary>
        /// The program's data folder, emptied; it must lie in the temporary home.
        /// </summary>
        public static string mFreshAppDir()
        {
            string strDir = AppFilePath.mGetApplicationDataPath();
            Assert.StartsWith(strHome, strDir);
            if (Directory.Exists(strDir))
            {
                Directory.Delete(strDir, true);
            }
            return strDir;
        }

        public static string mTempCsv()
        {
            return Path.Combine(strHome, Guid.NewGuid().ToString("N") + ".csv");
        }

        public static T mGet<T>(object o, string strName)
        {
            return (T)o.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        public static void mSet(object o, string strName, object value)
        {
            o.GetType().GetField(strName, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
        }

        public static object mCall(object o, string strName, params object[] args)
        {
            return o.GetType().GetMethod(strName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        public static void mClick(object o, string strHandler)
        {
            mCall(o, strHandler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Runs drive on the first shown TForm once the modal loop that start opens is idle. A failure
        /// inside drive cancels the form and is thrown again after start returns.
        /// </summary>
        public static void mDriveModal<TForm>(Action<TForm> drive, Action start) where TForm : Form
        {
            Exception exDrive = null;
            EventHandler hIdle = null;
            hIdle = (s, e) =>
            {
                TForm f = Application.OpenForms.OfType<TForm>().FirstOrDefault(x => x.Visible);
                if (f == null) return;
                Application.Idle -= hIdle;
                try { drive(f); }
                catch (Exception ex) { exDrive = ex; f.DialogResult = DialogResult.Abort; }
            };
            Application.Idle += hIdle;
            try { start(); }
            finally { Application.Idle -= hIdle; }
            if (exDrive != null) throw new Exception("drive failed", exDrive);
        }

        /// <summary>
        /// The CSV's text once it holds a row 1 that check accepts, or fails after the wait.
        /// </summary>
        public static string[] mWaitCsvRows(string strPath, Func<string[], bool> check)
        {
            string[] rows = null;
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    rows = File.ReadAllText(strPath, Encoding.GetEncoding("shift_jis")).Split(new[] { "\r\n" }, StringSplitOptions.None);
                    if (check(rows)) return rows;
                }
                catch (IOException) { }
                Thread.Sleep(100);
            }
            Assert.Fail("CSV not as expected: " + (rows == null ? "missing" : string.Join("|", rows)));
            return null;
        }

        /// <summary>
        /// Parameters that start counter 1 iDaysAgo days back at hour 0 and write to strCsv.
        /// </summary>
        public static AnzenParameter mParams(int iDaysAgo, string strCsv, int iDigits)
        {
            AnzenParameter ap = new AnzenParameter();
            ap.mSetStartDateTime(1, DateTime.Today.AddDays(-iDaysAgo).ToString("yyyyMMdd"), 0);
            ap.mSetCsvPath(strCsv);
            ap.mSetCounterDigiMinNum(iDigits);
            return ap;
        }

        /// <summary>
        /// Starts a counter on ap with celA as set A, runs check on it, then stops it.
        /// </summary>
        public static void mRunCounter(AnzenParameter ap, CountExclusionList celA, Action<AnzenCounter> check)
        {
            AnzenCounter ac = new AnzenCounter();
            try
            {
                Assert.Equal(0, ac.mPrepareAndStart(ap, celA, new CountExclusionList(), new CountExclusionList()));
                check(ac);
            }
            finally
            {
                ac.Dispose();
            }
        }

        public static string mDateRow()
        {
            DateTime dt = DateTime.Now;
            return dt.Year + "," + dt.Month + "," + dt.Day + "," + dt.Hour;
        }
    }
}

namespace MelriTix.Tests
{
    using Lorrabex;
    using MelriTix.OriginalCalendar;

    /// <summary>
    /// Clicks a calendar cell of an ExclusionDate as a mouse does: a press, then a click.
    /// </summary>
    internal static class CalendarKit
    {
        public static object mCalendar(ExclusionDate ed)
        {
            return TestKit.mGet<object>(ed, "Cal");
        }

        public static void mPress(ExclusionDate ed, Func<ICalCell, bool> pick)
        {
            DataIndexNd node = null;
            TestKit.mGet<DataStructureNd>(mCalendar(ed), "CalCells").mGetListHeadHdr(ref node);
            while (node != null && !pick((ICalCell)node.Data))
            {
                node.mGetNext(ref node);
            }
            Assert.NotNull(node);
            int iX = (int)(TestKit.mGet<float>(node.Data, "fPosX") + TestKit.mGet<float>(node.Data, "fWidth") / 2);
            int iY = (int)(TestKit.mGet<float>(node.Data, "fPosY") + TestKit.mGet<float>(node.Data, "fHeight") / 2);
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, iX, iY, 0);
            TestKit.mCall(ed, "pbxExclusionCal_MouseDown", null, e);
            TestKit.mCall(ed, "pbxExclusionCal_MouseClick", null, e);
        }
    }
}
