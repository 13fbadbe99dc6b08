/*
 * Checks the rules the jobs rest on: day counts with excluded dates, saving and loading exclusion
 * lists with version and file checks, return codes of settings XML, counter write failures, stop
 * times with padding widths, and calendar clicks. Return codes are compared as numbers, and each
 * case sets up only the objects it needs.
 */
using System;
using System.IO;
using System.Xml;
using MelriTix.OriginalCalendar;
using Xunit;

namespace MelriTix.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Marks each given date in turn; a date given twice is passed to mSetExclusionDate twice.
        /// </summary>
        private static CountExclusionList _mList(params string[] dates)
        {
            CountExclusionList cel = new CountExclusionList();
            foreach (string d in dates) cel.mSetExclusionDate(DateTime.Parse(d));
            return cel;
        }

        [Fact]
        public void ExcludedCount_TakesOutMarkedDaysBetweenStartAndNow()
        {
            CountExclusionList cel = _mList("2026-01-11", "2025-12-31", "2026-01-05");
            // Up: only 01-05 lies before the current day and from the start day on; 10.5 - 1 days.
            Assert.Equal(9, cel.mGetExcludedCount(new DateTime(2026, 1, 1), new DateTime(2026, 1, 11, 12, 0, 0), false));
            // Down to 01-11 from 01-01 noon: 01-05 and 01-11 are left out of 9.5 days, rounded up.
            Assert.Equal(8, cel.mGetExcludedCount(new DateTime(2026, 1, 11), new DateTime(2026, 1, 1, 12, 0, 0), true));
        }

        [Fact]
        public void ExclusionList_SavesTitleAndDatesInOrderAndRefusesOtherFiles()
        {
            string strPath = Path.Combine(TestKit.strHome, "rules", "set.nexex");
            // 03-09 is marked twice and 03-05 reset without being marked; the file must list
            // 20260301 before 20260309, and 20260309 only once.
            CountExclusionList cel = _mList("2026-03-09", "2026-03-01", "2026-03-09");
            cel.mSetTitle("夏季");
            cel.mResetExclusionDate(new DateTime(2026, 3, 5));
            Assert.Equal(0, cel.mSaveToFile(strPath));
            string strXml = File.ReadAllText(strPath);
            Assert.True(strXml.IndexOf("20260301") < strXml.IndexOf("20260309"));
            Assert.Equal(strXml.IndexOf("20260309"), strXml.LastIndexOf("20260309"));

            CountExclusionList back = new CountExclusionList();
            Assert.Equal(0, back.mLoadFromFile(strPath));
            // The loaded list must equal the saved one, title and dates.
            Assert.True(back.mConfirmEqual(cel));

            // A list file of version 0002 answers 2; back still equals cel afterwards.
            File.WriteAllText(strPath, strXml.Replace("version=\"0001\"", "version=\"0002\""));
            Assert.Equal(2, back.mLoadFromFile(strPath));
            Assert.True(back.mConfirmEqual(cel));
            // A different root element answers 1, and so does a missing file.
            File.WriteAllText(strPath, "<Other version=\"0001\" />");
            Assert.Equal(1, back.mLoadFromFile(strPath));
            Assert.Equal(1, back.mLoadFromFile(strPath + ".missing"));
            Assert.True(back.mConfirmEqual(cel));
        }

        [Fact]
        public void Settings_OtherVersionsAnswer3AndBadValuesAnswer2()
        {
            AnzenParameter ap = new AnzenParameter();
            ap.mSetCsvPath("/kept.csv");
            XmlDocument doc = new XmlDocument();

            // Version 0002 of the root answers 3 and leaves the CSV path that was set before.
            doc.LoadXml("<AnzenParams version=\"0002\"><CountStartParam id=\"csp\" version=\"anzen01\" /></AnzenParams>");
            Assert.Equal(3, ap.mSetFromXmlElement(doc.DocumentElement));
            Assert.Equal("/kept.csv", ap.mGetCsvPath());

            // A version anzen02 on the inner element also answers 3.
            doc.LoadXml("<AnzenParams version=\"0001\"><CountStartParam id=\"csp\" version=\"anzen02\" /></AnzenParams>");
            Assert.Equal(3, ap.mSetFromXmlElement(doc.DocumentElement));

            // s_hour "x" is not a number and answers 2.
            doc.LoadXml("<AnzenParams version=\"0001\"><CountStartParam id=\"csp\" version=\"anzen01\" s_hour=\"x\" /></AnzenParams>");
            Assert.Equal(2, ap.mSetFromXmlElement(doc.DocumentElement));
        }

        [Fact]
        public void Counter_PathsThatCannotBeWrittenSetStatus1()
        {
            // A bare file name and a path under a missing folder must both end in status 1, waited
            // for up to 3 seconds.
            foreach (string strPath in new[] { "count.csv", Path.Combine(TestKit.strHome, "no-such-dir", "count.csv") })
            {
                TestKit.mRunCounter(TestKit.mParams(1, strPath, 1), new CountExclusionList(), ac =>
                {
                    for (int i = 0; i < 30 && ac.mGetStatus() != 1; i++) System.Threading.Thread.Sleep(100);
                    Assert.Equal(1, ac.mGetStatus());
                });
            }
        }

        [Fact]
        public void Counter_StopTimeFreezesTheCountAndWidthsOutsideOneToFiveDoNotPad()
        {
            string strCsv = TestKit.mTempCsv();
            AnzenParameter ap = TestKit.mParams(30, strCsv, 7);
            ap.mSetIsStopCount(1, true);
            // Start 30 days back and stop 18 days back freeze the count at 30 - 18 = 12; width 7
            // adds no padding.
            ap.mSetStopDateTime(1, DateTime.Today.AddDays(-18).ToString("yyyyMMdd"), 0);
            TestKit.mRunCounter(ap, new CountExclusionList(), ac => TestKit.mWaitCsvRows(strCsv, rows => rows[0] == "12,0,0"));
        }

        [Fact]
        public void Calendar_ClicksMarkDaysAndArrowsAndGreyDaysChangeTheMonth()
        {
            using (ExclusionDate ed = new ExclusionDate())
            {
                ed.mPrepare("t", new CountExclusionList());
                object cal = CalendarKit.mCalendar(ed);
                // dtCurrentFirstDate is read by name from the calendar object; the test's day is 9
                // days after it.
                DateTime dtFirst = TestKit.mGet<DateTime>(cal, "dtCurrentFirstDate");
                DateTime dtDay = dtFirst.AddDays(9);
                Func<ICalCell, bool> day = c => c is CalCell_Date && ((CalCell_Date)c).mGetDate() == dtDay;

                // Pressing a date toggles it: the first press marks it, the second unmarks it.
                CalendarKit.mPress(ed, day);
                Assert.True(ed.mGetNewExclusionList().mGetIsExclusionDate(dtDay));
                CalendarKit.mPress(ed, day);
                Assert.False(ed.mGetNewExclusionList().mGetIsExclusionDate(dtDay));

                // NextMonth moves +1 month, PreviousYear moves -12 from there (net -11), and a
                // grey next-month day moves +1 again (net -10).
                CalendarKit.mPress(ed, c => c is CalCell_OpButton && ((CalCell_OpButton)c).mGetOpKind() == OpKind.NextMonth);
                Assert.Equal(dtFirst.AddMonths(1), TestKit.mGet<DateTime>(cal, "dtCurrentFirstDate"));
                CalendarKit.mPress(ed, c => c is CalCell_OpButton && ((CalCell_OpButton)c).mGetOpKind() == OpKind.PreviousYear);
                Assert.Equal(dtFirst.AddMonths(-11), TestKit.mGet<DateTime>(cal, "dtCurrentFirstDate"));
                CalendarKit.mPress(ed, c => c is CalCell_Date && ((CalCell_Date)c).mGetMonthKind() == MonthKind.NextMonth);
                Assert.Equal(dtFirst.AddMonths(-10), TestKit.mGet<DateTime>(cal, "dtCurrentFirstDate"));
            }
        }
    }
}
