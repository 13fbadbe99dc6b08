/*
 * Drives the program's main jobs end to end: start-up of Form1 with its tray icon and counter, the
 * single-instance guard, the settings file round trip, the settings dialog, the counter's CSV
 * output, status balloons, exit, exclusion calendars and counting down. Most tests start from
 * TestKit.mFreshAppDir and read settings.xml from the folder it returns. Modal dialogs are driven
 * by TestKit.mDriveModal, given the action that opens them; counters run through
 * TestKit.mRunCounter and are checked by polling the CSV with mWaitCsvRows. Fields and handlers
 * are looked up by the name strings given here.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MelriTix.OriginalCalendar;
using Xunit;

namespace MelriTix.Tests
{
    /// <summary>
    /// One test a job of the program, each through the classes as the program joins them.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void StartShowsTrayIconStartsCounterAndASecondLaunchExits()
        {
            string strDir = TestKit.mFreshAppDir();
            using (Form1 f = new Form1())
            {
                // mPrepare must return 0 and leave settings.xml in the application folder.
                Assert.Equal(0, f.mPrepare());

                Assert.True(File.Exists(strDir + "\\settings.xml"));
                NotifyIcon ni = TestKit.mGet<NotifyIcon>(f, "niNotifyIcon");
                Assert.Equal(VersionInfo.mGetAppName(), ni.Text);
                // The menu must hold exactly these two items in this order; only ToolStripMenuItem
                // entries are compared, so separators do not count.
                Assert.Equal(new[] { "無事故無災害日数の設定...", "終了" },
                    ni.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().Select(x => x.Text).ToArray());
                Assert.True(TestKit.mGet<System.Windows.Forms.Timer>(f, "timerTimer").Enabled);
                AnzenCounter ac = TestKit.mGet<AnzenCounter>(f, "acAnzenCounter");
                // The counter's loop thread must already be running when mPrepare returns.
                Assert.True(TestKit.mGet<Thread>(ac, "threadCountLoop").IsAlive);
            }

            // Holding the named mutex makes this thread look like a running first instance; Main
            // on a second thread must then return within 5 seconds.
            using (Mutex hHeld = new Mutex(true, "MelriTix"))
            {
                // Main is private and static, so it is found through reflection and called with an
                // empty argument array.
                MethodInfo main = typeof(Form1).Assembly.GetType("MelriTix.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
                Thread second = new Thread(() => main.Invoke(null, new object[] { new string[0] }));
                // A background thread cannot keep the test process alive if Main does not return.
                second.IsBackground = true;
                second.Start();
                Assert.True(second.Join(5000), "a second launch must exit at once");
                // This thread owns the mutex because it was created with initiallyOwned true;
                // releasing it from any other thread throws.
                hHeld.ReleaseMutex();
            }
        }

        [Fact]
        public void SettingsFileIsWrittenOnFirstRunAndLoadsBackFieldForField()
        {
            string strDir = TestKit.mFreshAppDir();
            AnzenParameter ap = new AnzenParameter();
            // The first load with no file writes the defaults: today's date as yyyyMMdd, an empty
            // csv path, digit width 1 and full-width off, with these three attributes next to each
            // other in this order.
            Assert.Equal(0, ap.mLoadFromFile());
            string strXml = File.ReadAllText(strDir + "\\settings.xml");
            Assert.Contains("s_date=\"" + DateTime.Today.ToString("yyyyMMdd") + "\"", strXml);
            Assert.Contains("csv_path=\"\" count_digi_nin=\"1\" full_char=\"false\"", strXml);

            // Every value set here differs from the default, so a field that saving or loading
            // skips would differ below.
            ap.mSetStartDateTime(2, "20240305", 7);
            ap.mSetIsStopCount(3, true);
            ap.mSetStopDateTime(3, "20250101", 23);
            ap.mSetCountDirection(1, CountDirection.CountDown);
            ap.mSetExclusionDateSet(2, CountExclusionDateSet.Set_C);
            ap.mSetCsvPath("/tmp/x.csv");
            ap.mSetCounterDigiMinNum(4);
            ap.mSetFullCharCount(true);
            Assert.Equal(0, ap.mSaveToFile());

            AnzenParameter back = new AnzenParameter();
            Assert.Equal(0, back.mLoadFromFile());
            // Every private instance field of AnzenParameter is compared, so a new field that is
            // not saved and loaded fails this test.
            foreach (FieldInfo fi in typeof(AnzenParameter).GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
            {
                Assert.Equal(fi.GetValue(ap), fi.GetValue(back));
            }
        }

        [Fact]
        public void SettingsDialogCancelKeepsAndOkSavesAndRestartsTheCounter()
        {
            string strDir = TestKit.mFreshAppDir();
            string strCsv = TestKit.mTempCsv();
            // From the checks below: 10 days back, the CSV path, digit width 1.
            Assert.Equal(0, TestKit.mParams(10, strCsv, 1).mSaveToFile());

            using (Form1 f = new Form1())
            {
                Assert.Equal(0, f.mPrepare());
                // The first CSV row holds three comma-separated counts, here 10 days with no
                // padding.
                TestKit.mWaitCsvRows(strCsv, rows => rows[0] == "10,0,0");

                TestKit.mDriveModal<W_Dialog_SetAnzenParameter>(dlg =>
                {
                    TestKit.mGet<NumericUpDown>(dlg, "nudCounterDigitMinNum").Value = 5;
                    TestKit.mGet<Button>(dlg, "btCancel").PerformClick();
                }, () => TestKit.mClick(f, "tsmiSetAnzenParameter_Click"));
                // Cancel after changing the width must leave count_digi_nin at 1 in the file.
                Assert.Contains("count_digi_nin=\"1\"", File.ReadAllText(strDir + "\\settings.xml"));

                TestKit.mDriveModal<W_Dialog_SetAnzenParameter>(dlg =>
                {
                    // The dialog must show the loaded settings: the CSV path, a start date 10 days
                    // back and the version text.
                    Assert.Equal(strCsv, TestKit.mGet<Label>(dlg, "lbCsvPath").Text);
                    Assert.Equal(DateTime.Today.AddDays(-10), TestKit.mGet<DateTimePicker>(dlg, "dtpStartDate").Value.Date);
                    Assert.Equal(VersionInfo.mGetVersionInfo(), TestKit.mGet<Label>(dlg, "lbVersionInfo").Text);
                    TestKit.mGet<NumericUpDown>(dlg, "nudCounterDigitMinNum").Value = 3;
                    TestKit.mGet<CheckBox>(dlg, "cbFullCharCount").Checked = true;
                    // Checking stop for slot 2 sets its stop time to the moment of OK, as checked
                    // at the end.
                    TestKit.mGet<CheckBox>(dlg, "cbStopCount2").Checked = true;
                    TestKit.mClick(dlg, "btOK_Click");
                }, () => TestKit.mClick(f, "tsmiSetAnzenParameter_Click"));

                // After OK the counter restarts with width 3 and full-width characters: 10 becomes
                // ０１０ and each zero count ０００.
                TestKit.mWaitCsvRows(strCsv, rows => rows[0] == "０１０,０００,０００");
                AnzenParameter saved = new AnzenParameter();
                Assert.Equal(0, saved.mLoadFromFile());
                Assert.Equal(3, saved.mGetCounterDigiMinNum());
                Assert.True(saved.mGetIsStopCount(2));
                string strStop; int iStopHour;
                saved.mGetStopDateTime(2, out strStop, out iStopHour);
                // Date and hour are compared as one string; the hour is not padded, so hour 7 on
                // 20250101 gives "202501017".
                Assert.Equal(DateTime.Now.ToString("yyyyMMdd") + DateTime.Now.Hour, strStop + iStopHour);
            }
        }

        [Fact]
        public void CounterWritesCountsAndDateToTheCsvInShiftJis()
        {
            string strCsv = TestKit.mTempCsv();
            TestKit.mRunCounter(TestKit.mParams(10, strCsv, 3), new CountExclusionList(), ac =>
            {
                // Width 3 pads every count, so 10 days gives 010 and each zero 000.
                string[] rows = TestKit.mWaitCsvRows(strCsv, r => r[0] == "010,000,000");
                // The second row must be the date row built by TestKit.mDateRow, and the third row
                // empty.
                Assert.Equal(TestKit.mDateRow(), rows[1]);
                Assert.Equal("", rows[2]);
                // Status 0 after a successful write.
                Assert.Equal(0, ac.mGetStatus());
            });
        }

        [Fact]
        public void StatusChangesShowFailureThenSuccessBalloons()
        {
            TestKit.mFreshAppDir();
            using (Form1 f = new Form1())
            {
                Assert.Equal(0, f.mPrepare());
                AnzenCounter ac = TestKit.mGet<AnzenCounter>(f, "acAnzenCounter");
                // Fresh settings have an empty CSV path, so the counter is waited on for up to 5
                // seconds (50 × 100 ms) to reach status 1.
                for (int i = 0; i < 50 && ac.mGetStatus() != 1; i++) Thread.Sleep(100);

                TestKit.mClick(f, "timerTimer_Tick");
                // Exactly one form with the failure title must be open after a tick with status 1.
                Assert.Single(Application.OpenForms.Cast<Form>(), x => x.Text == "CSVファイルの書き込みに失敗しました");
                TestKit.mClick(f, "timerTimer_Tick");
                // A second tick with the same status must not open another balloon.
                Assert.Single(Application.OpenForms.Cast<Form>(), x => x.Text == "CSVファイルの書き込みに失敗しました");

                // The failing counter is disposed and replaced in the form's field, so the next
                // tick reads the new counter; starting 0 days back it writes 0,0,0.
                ac.Dispose();
                string strCsv = TestKit.mTempCsv();
                ac = new AnzenCounter();
                TestKit.mSet(f, "acAnzenCounter", ac);
                ac.mPrepareAndStart(TestKit.mParams(0, strCsv, 1), new CountExclusionList(), new CountExclusionList(), new CountExclusionList());
                TestKit.mWaitCsvRows(strCsv, rows => rows[0] == "0,0,0");
                TestKit.mClick(f, "timerTimer_Tick");
                // Contains, not Single, because the failure balloon from before is still open.
                Assert.Contains(Application.OpenForms.Cast<Form>(), x => x.Text == "CSVファイルの書き込みに成功しました");
                // Copied to a list first because closing a form changes Application.OpenForms
                // while it is being enumerated.
                foreach (Form balloon in Application.OpenForms.Cast<Form>().ToList()) balloon.Close();
            }
        }

        [Fact]
        public void ExitRemovesIconStopsCounterAndEndsTheMessageLoop()
        {
            // Mono posts Application.Exit's quit to the first thread that used WinForms, so the
            // program's one UI thread is given a domain of its own.
            AppDomain ad = AppDomain.CreateDomain("exit", null, AppDomain.CurrentDomain.SetupInformation);
            ad.DoCallBack(_mStartAndExit);
        }

        private static void _mStartAndExit()
        {
            TestKit.mFreshAppDir();
            NotifyIcon ni = null;
            Thread counterLoop = null;
            // Form1 is created, prepared and run on one thread, so the end of its message loop can
            // be awaited with Join.
            Thread ui = new Thread(() =>
            {
                Form1 f = new Form1();
                f.mPrepare();
                ni = TestKit.mGet<NotifyIcon>(f, "niNotifyIcon");
                counterLoop = TestKit.mGet<Thread>(TestKit.mGet<AnzenCounter>(f, "acAnzenCounter"), "threadCountLoop");
                EventHandler hIdle = null;
                // The handler removes itself first, so the exit click happens once, at the first
                // idle moment after the loop starts.
                hIdle = (s, e) => { Application.Idle -= hIdle; TestKit.mClick(f, "tsmiExit_Click"); };
                Application.Idle += hIdle;
                // Application.Run without a form runs until Application.Exit ends the loop.
                Application.Run();
            });
            ui.IsBackground = true;
            ui.Start();
            // Join also makes the UI thread's writes to ni and counterLoop visible here; exit must
            // hide the tray icon and end the counter loop.
            Assert.True(ui.Join(20000), "the message loop must end");
            Assert.False(ni.Visible);
            Assert.False(counterLoop.IsAlive);
        }

        [Fact]
        public void ExclusionSetEditedInTheCalendarIsSavedAndLeftOutOfTheCount()
        {
            // The switch is forced off for this test and restored in finally, so later tests see
            // its earlier value.
            bool bSwitch = SwitchFuse.bDISABLE_EXCLUSIONDATE;
            SwitchFuse.bDISABLE_EXCLUSIONDATE = false;
            try
            {
                string strDir = TestKit.mFreshAppDir();
                string strFileA = strDir + "\\ExclusionSetA.xml";
                DateTime dtFirst = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                // The 15th of the previous month, reached in the calendar with one PreviousMonth
                // press.
                DateTime dtMarked = dtFirst.AddMonths(-1).AddDays(14);

                using (W_Dialog_SetAnzenParameter dlg = new W_Dialog_SetAnzenParameter())
                {
                    // Files are named for sets A, B and C; only A is edited here.
                    dlg.mPrepare(strFileA, strDir + "\\ExclusionSetB.xml", strDir + "\\ExclusionSetC.xml", new AnzenParameter());
                    TestKit.mDriveModal<ExclusionDate>(ed =>
                    {
                        Assert.Equal("カウント除外日の設定A", ed.Text);
                        CalendarKit.mPress(ed, c => c is CalCell_OpButton && ((CalCell_OpButton)c).mGetOpKind() == OpKind.PreviousMonth);
                        CalendarKit.mPress(ed, c => c is CalCell_Date && ((CalCell_Date)c).mGetDate() == dtMarked);
                        // The typed title must be saved into file A together with the marked date.
                        TestKit.mGet<TextBox>(ed, "tbCalendarTitle").Text = "休業日";
                        TestKit.mGet<Button>(ed, "btOK").PerformClick();
                    }, () => TestKit.mClick(dlg, "btEditExclusionDateA_Click"));
                }

                CountExclusionList celA = new CountExclusionList();
                Assert.Equal(0, celA.mLoadFromFile(strFileA));
                Assert.Equal("休業日", celA.mGetTitle());
                Assert.True(celA.mGetIsExclusionDate(dtMarked));

                string strCsv = TestKit.mTempCsv();
                AnzenParameter ap = TestKit.mParams(60, strCsv, 1);
                ap.mSetExclusionDateSet(1, CountExclusionDateSet.Set_A);
                // With set A on slot 1 and a start 60 days back, the marked day lies inside the
                // range and before today, so 60 becomes 59.
                TestKit.mRunCounter(ap, celA, ac => TestKit.mWaitCsvRows(strCsv, rows => rows[0] == "59,0,0"));
            }
            finally
            {
                SwitchFuse.bDISABLE_EXCLUSIONDATE = bSwitch;
            }
        }

        [Fact]
        public void CountDownCountsTheDaysLeftRoundedUp()
        {
            bool bSwitch = SwitchFuse.bDISABLE_COUNTDIRECTION;
            SwitchFuse.bDISABLE_COUNTDIRECTION = false;
            string strCsv = TestKit.mTempCsv();
            // From the expected value below: -5 puts the target 5 days after today.
            AnzenParameter ap = TestKit.mParams(-5, strCsv, 1);
            ap.mSetCountDirection(1, CountDirection.CountDown);
            try
            {
                // Days left are the ceiling of the time to that day; e.g. at 18:00, 4.25 days
                // rounds up to 5.
                int iLeft = (int)Math.Ceiling((DateTime.Today.AddDays(5) - DateTime.Now).TotalDays);
                TestKit.mRunCounter(ap, new CountExclusionList(), ac => TestKit.mWaitCsvRows(strCsv, rows => rows[0] == iLeft + ",0,0"));
            }
            finally
            {
                SwitchFuse.bDISABLE_COUNTDIRECTION = bSwitch;
            }
        }
    }
}
