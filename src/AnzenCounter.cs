/*
 * Computes three counts, each from its own start time, optional stop time, direction and exclusion
 * list, and rewrites a Shift-JIS CSV file with those counts and the current year, month, day and
 * hour. mPrepareAndStart copies the parameter sets into fields and then starts a background thread
 * running _mCheckCount. That loop recomputes all three counts about once a second, formats them
 * with _mEncodeCountToString, and calls _mSaveCSVFile only when the hour string or a count has
 * changed. iStatus carries the result of the last pass to mGetStatus under mrStatusLock. Dispose
 * raises bForceFinishFlag and joins the thread, so it blocks until the loop notices the flag.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;

using Nomoad;
using Nomoad.Tools;
using Lorrabex.Tools;

namespace MelriTix
{
    // 三種類のカウントを計算してCSVファイルに記録する。
    public class AnzenCounter
    {
        //---　パラメータ1
        string strCsvPath;                      // CSVファイル書き出しパス
        /// <summary>
        /// Only values 1 to 5 pad the output in _mEncodeCountToString; any other value falls back
        /// to an unpadded format.
        /// </summary>
        int iCounterDigiMinNum;                 // 桁数最小値
        /// <summary>
        /// When true, each ASCII digit in the formatted count is replaced with its full-width form
        /// before the count is written to the CSV.
        /// </summary>
        bool bFullCharCount;                    // true:全角,false:半角
        /// <summary>
        /// Built in mPrepareAndStart from a date string plus a two-digit hour, with minutes and
        /// seconds always zero.
        /// </summary>
        DateTime dtCountStartDateTime;          // 計測開始日時
        /// <summary>
        /// When true, the loop counts up to dtCountStopDateTime instead of the current time, so
        /// count 1 stops changing.
        /// </summary>
        bool bRequireStopCount;                 // true:予定停止日を過ぎたら停止する。
        /// <summary>
        /// Set to the time of mPrepareAndStart when no stop is requested or when the stop date
        /// fails to parse.
        /// </summary>
        DateTime dtCountStopDateTime;           // 計測停止日時
        /// <summary>
        /// Passed unchanged to mGetExcludedCount to choose the counting direction.
        /// </summary>
        bool bCountdown;                        // true:逆カウント、false:順カウント

        /// <summary>
        /// Filled in place by mCopy or mInitialize on each start, according to the exclusion-set
        /// choice for parameter set 1.
        /// </summary>
        CountExclusionList ExclusionList;    // 除外日リスト  

        //---　パラメータ2
        DateTime dtCountStartDateTime_2;
        /// <summary>
        /// This and the other _2 fields mirror parameter set 1 for the second count, which goes in
        /// CSV column 2.
        /// </summary>
        bool bRequireStopCount_2;
        DateTime dtCountStopDateTime_2;
        bool bCountdown_2;
        CountExclusionList ExclusionList_2;

        //---　パラメータ3
        DateTime dtCountStartDateTime_3;
        /// <summary>
        /// This and the other _3 fields mirror parameter set 1 for the third count, which goes in
        /// CSV column 3.
        /// </summary>
        bool bRequireStopCount_3;
        DateTime dtCountStopDateTime_3;
        bool bCountdown_3;
        CountExclusionList ExclusionList_3;

        /// <summary>
        /// Guards iStatus, which the loop thread writes on every pass and mGetStatus reads from the
        /// caller's thread.
        /// </summary>
        Nomoad.MemoryResourceManager mrStatusLock;
        /// <summary>
        /// Reset to 0 by each pass that saves successfully or has nothing to save, and set to 1 by
        /// each failed save.
        /// </summary>
        int iStatus;                            // 0:正常、1:CSV書き込みエラー
        /// <summary>
        /// Written by Dispose on the caller's thread and read by the loop at the end of each pass
        /// and every 100 ms during the error wait.
        /// </summary>
        bool bForceFinishFlag;                  // trueなら強制的に処理を終了させる。
        /// <summary>
        /// Non-null while a loop has been started; mPrepareAndStart refuses to start a second one,
        /// and Dispose joins it and clears it.
        /// </summary>
        Thread threadCountLoop;                 // カウントループスレッド
        // コンストラクタで値の初期化を行っている
        public AnzenCounter()
        {
            // The three lists are created once here; later starts overwrite their contents rather
            // than replacing the objects.
            ExclusionList = new CountExclusionList();
            ExclusionList_2 = new CountExclusionList();
            ExclusionList_3 = new CountExclusionList();
            iStatus = 0;
            bForceFinishFlag = false;
            threadCountLoop = null;

            mrStatusLock = new MemoryResourceManager(1);
        }
        // デストラクタでのDisposeコール
        ~AnzenCounter()
        {
            // The finalizer path also raises the flag and joins the loop thread if one is still
            // recorded.
            Dispose(false);
        }
        // リソース解放
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        // リソース解放
        protected void Dispose(bool bFlag)
        {
            // Join returns only after the loop sees the flag. In a normal pass that happens after
            // the one-second sleep, so Dispose can block for about a second.
            if (threadCountLoop != null)
            {
                bForceFinishFlag = true;
                threadCountLoop.Join();
                threadCountLoop = null;
            }

            mrStatusLock = null;
        }
        // CSV用の文字列にエンコードして返す。
        private string _mEncodeCountToString(int iCount)
        {
            int iDigiMin = iCounterDigiMinNum;

            // 最小桁数フォーマットを作成
            string strFormat = "";
            // Example: with 3 digits the format is "{0:D3}", so 7 becomes "007" and -7 becomes
            // "-007". With 0 or 6 the format is "{0:D}", so 7 stays "7".
            if (1 <= iDigiMin && iDigiMin <= 5)
            {
                strFormat = "{0:D" + iDigiMin.ToString() + "}";
            }
            else
            {// 不正値の場合は最小値で初期化
                strFormat = "{0:D}";
            }

            // フォーマットの適用
            string strCount = "";
            try
            {
                // If formatting throws, the error is logged and strCount stays empty, so an empty
                // field is written for this count.
                strCount = String.Format(strFormat, iCount);
            }
            catch (Exception e)
            {
                Debug.mWriteComment(Debug.enSpace.Error, "AnzenCounter._mEncodeCountToString String.Format error. ->" + e.Message);
            }

            // 全角指定の場合、変換してから
            if (bFullCharCount)
            {
                // Example: "007" becomes "００７". A minus sign is not converted. If a Replace
                // throws, the count becomes a half-width "0".
                try
                {
                    strCount = strCount.Replace("0", "０");
                    strCount = strCount.Replace("1", "１");
                    strCount = strCount.Replace("2", "２");
                    strCount = strCount.Replace("3", "３");
                    strCount = strCount.Replace("4", "４");
                    strCount = strCount.Replace("5", "５");
                    strCount = strCount.Replace("6", "６");
                    strCount = strCount.Replace("7", "７");
                    strCount = strCount.Replace("8", "８");
                    strCount = strCount.Replace("9", "９");
                }
                catch (Exception e)
                {
                    Debug.mWriteComment(Debug.enSpace.Error, "AnzenCounter._mEncodeCountToString Convert error. ->" + e.Message);
                    strCount = "0";
                }
            }

            return strCount;
        }
        // addToCSV。戻り値は成功時０，エラー時1
        private int _mSaveCSVFile(string strCount1, string strCount2, string strCount3, string strCurrentYYYYMMDDHH)
        {
            // 出力先のパスのチェック
            string strSavePath = strCsvPath;
            // If FilePath.mGetIsRootedPath rejects the path, 1 is returned before the file is
            // opened, so the existing file is left as it was.
            if (!FilePath.mGetIsRootedPath(strSavePath))
            {
                Debug.mWriteComment(Debug.enSpace.Error, "AnzenCounter._mSaveCSVFile strSavePath is not path.");
                return 1;
            }

            //----- ヘッダ書き込み作成
            TextDataRecords tdrsDataRecords = new TextDataRecords();

            // １行目
            TextDataFields tdfsDataFieldsRow1 = new TextDataFields();
            // Row 1 holds the three counts and row 2 holds the year, month, day and hour taken
            // from the time string.
            tdfsDataFieldsRow1.iIndex = 1;

            // ２行目のヘッダ
            TextDataFields tdfsDataFieldsRow2 = new TextDataFields();
            tdfsDataFieldsRow2.iIndex = 2;

            TextDataNode tdnNew = new TextDataNode();
            tdnNew.iIndex = 1;                                                  // 年は１列目
            // The time string is split as 4+2+2+2 characters, so it must be at least 10 characters
            // long. The year is copied as is.
            tdnNew.strTextData = strCurrentYYYYMMDDHH.Substring(0, 4);
            tdfsDataFieldsRow2.mAddDataNode(tdnNew);

            tdnNew = null;
            tdnNew = new TextDataNode();
            tdnNew.iIndex = 2;                                                  // 月は2列目
            // int.Parse drops the leading zero, so "03" is written as "3". A non-digit substring
            // makes Parse throw, and nothing here catches it.
            tdnNew.strTextData = int.Parse(strCurrentYYYYMMDDHH.Substring(4, 2)).ToString();
            tdfsDataFieldsRow2.mAddDataNode(tdnNew);

            tdnNew = null;
            tdnNew = new TextDataNode();
            tdnNew.iIndex = 3;                                                  // 日
            tdnNew.strTextData = int.Parse(strCurrentYYYYMMDDHH.Substring(6, 2)).ToString();
            tdfsDataFieldsRow2.mAddDataNode(tdnNew);

            tdnNew = null;
            tdnNew = new TextDataNode();
            tdnNew.iIndex = 4;                                                  // 時
            tdnNew.strTextData = int.Parse(strCurrentYYYYMMDDHH.Substring(8, 2)).ToString();
            tdfsDataFieldsRow2.mAddDataNode(tdnNew);

            tdnNew = null;
            tdnNew = new TextDataNode();
            // Counts 1, 2 and 3 go into columns 1, 2 and 3 of row 1, in that order.
            tdnNew.iIndex = 1;                                                  // １列目は１スタート。
            tdnNew.strTextData = strCount1;
            tdfsDataFieldsRow1.mAddDataNode(tdnNew);

            tdnNew = null;
            tdnNew = new TextDataNode();
            tdnNew.iIndex = 2;                                                  // ２列目は２スタート。
            tdnNew.strTextData = strCount2;
            tdfsDataFieldsRow1.mAddDataNode(tdnNew);

            tdnNew = null;
            tdnNew = new TextDataNode();
            tdnNew.iIndex = 3;                                                  // ３列目は３スタート。
            tdnNew.strTextData = strCount3;
            tdfsDataFieldsRow1.mAddDataNode(tdnNew);

            tdnNew = null;

            // 行追加
            tdrsDataRecords.mAddDataFields(tdfsDataFieldsRow1);
            tdfsDataFieldsRow1 = null;
            tdrsDataRecords.mAddDataFields(tdfsDataFieldsRow2);
            tdfsDataFieldsRow2 = null;

            // CSVにコンバート
            string strText = "";
            // Produces the CSV text for both rows in strText, which is then encoded as Shift-JIS
            // below.
            TextDataRecordTools.mGetCSVTextFromTextDataRecord(tdrsDataRecords, 100, 100, ref strText);

            // テキストファイルに書き込む
            // Shift-JIS is applied to the whole text, so each full-width digit takes two bytes.
            Byte[] byCsvData = Encoding.GetEncoding("shift_jis").GetBytes(strText);
            // ファイルを新規作成
            FileStream fsFileStream = null;
            try
            {
                // FileMode.Create truncates any existing file, so every save replaces the whole
                // file. With FileShare.None, an open by another handle fails, 1 is returned, and
                // the loop waits before retrying.
                fsFileStream = new FileStream(strSavePath, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
            }
            catch (Exception e)
            {
                Debug.mWriteComment(Debug.enSpace.Error, "AnzenCounter._mSaveCSVFile fsFileStream is not open. ->" + e.Message);
                byCsvData = null;
                return 1;
            }
            if (byCsvData != null)
            {
                // ファイルに書き込む
                try
                {
                    // If the write throws, the stream is closed and disposed before 1 is returned,
                    // so the handle is not held into the retry.
                    fsFileStream.Write(byCsvData, 0, byCsvData.Length);
                }
                catch (Exception e)
                {
                    Debug.mWriteComment(Debug.enSpace.Error, "AnzenCounter._mSaveCSVFile fsFileStream.Write is error. ->" + e.Message);
                    byCsvData = null;
                    fsFileStream.Close();
                    fsFileStream.Dispose();
                    fsFileStream = null;
                    return 1;
                }
                byCsvData = null;
            }
            // On success the file handle is released at once, so other programs can open the file
            // between saves.
            fsFileStream.Close();
            fsFileStream.Dispose();
            fsFileStream = null;

            return 0;
        }
        // 継続的にカウントを計算し、日時かカウントに変化があればCSVファイルに書き出す。
        private void _mCheckCount()
        {
            // 前回の日時
            string strPrevYYYYMMDDHH = "";

            string strCountCsv1 = "";                       // 前回値を保持しておき、変化したときだけCsv化する。
            string strCountCsv2 = "";
            string strCountCsv3 = "";

            // The backups change only after a successful save. After a failed save they still
            // differ from the current counts, so the next pass tries again. They start empty, so
            // the first pass always saves.
            string strCountCsv1_Backup = "";
            string strCountCsv2_Backup = "";
            string strCountCsv3_Backup = "";

            for (; ; )
            {
                // Null means no error in this pass; it is set to true only when the save fails,
                // which triggers the one-minute wait.
                Nullable<bool> bStatus = null;

                // CSVにするために現在の日時の取得
                DateTime dtCurrentDateTime = DateTime.Now;
                // Only the first 10 characters are kept, so the file is rewritten at least once
                // each hour even when no count changes.
                string strCurrentYYYYMMDDHH = MP.mGetTimeStringYYYYMMDDHHMMSS(DateTime.Now).Substring(0, 10);  // 秒は不要

                // With a stop time the count is computed against that fixed time and stays the
                // same from pass to pass; without one it uses dtCurrentDateTime and can change as
                // time passes.
                if (bRequireStopCount == false)
                {// 計測停止が指定されていない場合

                    // 現在時刻までのカウントを計算する。
                    int iNumber = ExclusionList.mGetExcludedCount(dtCountStartDateTime, dtCurrentDateTime, bCountdown);
                    strCountCsv1 = _mEncodeCountToString(iNumber);
                }
                else
                {// 計測停止時刻が指定されている場合

                    // 停止時点でのカウントを計算する
                    int iNumber = ExclusionList.mGetExcludedCount(dtCountStartDateTime, dtCountStopDateTime, bCountdown);
                    strCountCsv1 = _mEncodeCountToString(iNumber);
                }

                // Set 2 follows the same choice between the current time and its stop time.
                if (bRequireStopCount_2 == false)
                {// 計測停止が指定されていない場合

                    // 現在時刻までのカウントを計算する。
                    int iNumber = ExclusionList_2.mGetExcludedCount(dtCountStartDateTime_2, dtCurrentDateTime, bCountdown_2);
                    strCountCsv2 = _mEncodeCountToString(iNumber);
                }
                else
                {// 計測停止時刻が指定されている場合

                    // 停止時点でのカウントを計算する
                    int iNumber = ExclusionList_2.mGetExcludedCount(dtCountStartDateTime_2, dtCountStopDateTime_2, bCountdown_2);
                    strCountCsv2 = _mEncodeCountToString(iNumber);
                }

                // Set 3 follows the same choice between the current time and its stop time.
                if (bRequireStopCount_3 == false)
                {// 計測停止が指定されていない場合

                    // 現在時刻までのカウントを計算する。
                    int iNumber = ExclusionList_3.mGetExcludedCount(dtCountStartDateTime_3, dtCurrentDateTime, bCountdown_3);
                    strCountCsv3 = _mEncodeCountToString(iNumber);
                }
                else
                {// 計測停止時刻が指定されている場合

                    // 停止時点でのカウントを計算する
                    int iNumber = ExclusionList_3.mGetExcludedCount(dtCountStartDateTime_3, dtCountStopDateTime_3, bCountdown_3);
                    strCountCsv3 = _mEncodeCountToString(iNumber);
                }


                //----------------

                // csv更新
                if (strPrevYYYYMMDDHH != strCurrentYYYYMMDDHH || strCountCsv1_Backup != strCountCsv1 || strCountCsv2_Backup != strCountCsv2 || strCountCsv3_Backup != strCountCsv3)
                {
                    // CSVファイルに書き込む
                    if (_mSaveCSVFile(strCountCsv1, strCountCsv2, strCountCsv3, strCurrentYYYYMMDDHH) == 0)
                    {
                        Debug.mWriteComment(Debug.enSpace.Debug, "AnzenCounter._mCheckCount Csv Updating.");
                        // Remembering what was saved means the next pass writes only if the hour
                        // string or a count differs from the file's contents.
                        strPrevYYYYMMDDHH = strCurrentYYYYMMDDHH;
                        strCountCsv1_Backup = strCountCsv1;         // データ退避
                        strCountCsv2_Backup = strCountCsv2;         // データ退避
                        strCountCsv3_Backup = strCountCsv3;         // データ退避
                        // Clears any earlier error, so mGetStatus returns 0 again after a failed
                        // save is followed by a successful one.
                        using (new MemoryResourceAutoLock(mrStatusLock))
                        {
                            iStatus = 0; // 処理成功
                        }
                    }
                    else
                    {
                        // The status stays 1 until a later save succeeds, because the unchanged
                        // backups force another save attempt on every pass.
                        bStatus = true;
                        using (new MemoryResourceAutoLock(mrStatusLock))
                        {
                            iStatus = 1; // 処理エラー
                        }
                    }
                }
                else
                {
                    // A pass with nothing to write also counts as a success.
                    using (new MemoryResourceAutoLock(mrStatusLock))
                    {
                        iStatus = 0;        // 処理成功
                    }
                }

                // 更新失敗時は１分処理待ちさせる
                if (bStatus == true)
                {
                    Debug.mWriteComment(Debug.enSpace.Debug, "AnzenCounter._mCheckCount Csv Saving error. waiting...");
                    // Waits up to 60,000 ms of StopWatch time in 100 ms steps. It checks the
                    // finish flag on every step, so Dispose does not have to wait the full minute.
                    StopWatch sw = new StopWatch();
                    sw.mStart();
                    for (; sw.mGetTime() < 1000 * 60;)
                    {
                        if (bForceFinishFlag == true)
                        {
                            break;
                        }
                        Thread.Sleep(100);
                    }
                    sw = null;
                }

                Thread.Sleep(1000);        // 更新無い時のCPU使用率低減と、更新あった時に1秒既に進んでしまわないように。

                Debug.mWriteComment(Debug.enSpace.Debug, "AnzenCounter._mCheckCount Counter looping.");

                // 強制終了チェック
                if (bForceFinishFlag == true)
                {
                    // The flag is checked only after the one-second sleep, so the loop finishes a
                    // whole pass, including any save, before it exits.
                    break;
                }
            }
        }
        // 準備してCheck処理開始する。頻繁に呼ばれると重そうなのでOnTimerとかから呼ばないでね...
        // 戻り値は成功時0、処理中なら1
        public int mPrepareAndStart(AnzenParameter InAnzenParam,
                                        CountExclusionList InExclusionListA, CountExclusionList InExclusionListB, CountExclusionList InExclusionListC)
        {
            // A second call while the loop runs changes nothing that the running thread reads.
            if (threadCountLoop != null)
            {
                // Returns 1 without touching any field, so the running loop keeps the parameters
                // it was started with.
                Debug.mWriteComment(Debug.enSpace.Warning, "AnzenCounter.mPrepare thread is already started.");
                return 1;
            }

            // Cleared so that a newly started loop does not exit at the end of its first pass.
            bForceFinishFlag = false;

            //---　フォームから呼んで、パラメータ設定ファイルを読み込んで、パラメータをセットした後にここを呼ぶ。
            // CSV機能用の変数初期化
            strCsvPath = InAnzenParam.mGetCsvPath();                    // パスのチェックは_mSaveCSVFileでやる。
            // 桁数は1-5を超えられないようにしている。よって変換前で調整する。ここでは単に格納する。
            iCounterDigiMinNum = InAnzenParam.mGetCounterDigiMinNum();
            // Read once here; the loop uses this value for every count it formats.
            bFullCharCount = InAnzenParam.mGetFullCharCount();

            //---------------　パラメータ1　　---------------
            // 計測スタート時刻を文字列から変換する。
            string strStartDate = "";
            int iStartHour = 0;
            InAnzenParam.mGetStartDateTime(1, out strStartDate, out iStartHour);
            // Example: hour 9 becomes "09", and "0000" is appended for minutes and seconds. Only
            // the stop date below checks the result of mGetDateTime.
            MP.mGetDateTime(strStartDate + iStartHour.ToString("D2") + "0000", ref dtCountStartDateTime);

            // 計測終了日時を標準パラメータから設定する。
            bRequireStopCount = InAnzenParam.mGetIsStopCount(1);       // 計測終了を使うか
            // If the stop date fails to parse, the stop time becomes now, which fixes count 1 at
            // its value as of this call.
            if (bRequireStopCount)
            {
                string strStopDate = "";
                int iStopHour = 0;
                InAnzenParam.mGetStopDateTime(1, out strStopDate, out iStopHour);
                if (MP.mGetDateTime(strStopDate + iStopHour.ToString("D2") + "0000", ref dtCountStopDateTime) != 0)
                {
                    Debug.mWriteComment(Debug.enSpace.Debug, "AnzenCounter.mPrepareAndStart Stop Date is error.");
                    dtCountStopDateTime = DateTime.Now;
                }
            }
            else
            {
                // The stop time is still set, but the loop ignores it while bRequireStopCount is
                // false.
                dtCountStopDateTime = DateTime.Now;
            }

            // カウント方向
            CountDirection cdCountDirection = InAnzenParam.mGetCountDirection(1);
            // Any direction other than CountDown makes the count run forward.
            if (cdCountDirection == CountDirection.CountDown)
            {
                bCountdown = true;
            }
            else
            {
                bCountdown = false;
            }

            // 除外日設定
            CountExclusionDateSet cexExclusionDateSet = InAnzenParam.mGetExclusionDateSet(1);
            // None and any unknown value both reset the list with mInitialize; Set_A, Set_B and
            // Set_C pass the matching input list to mCopy on this object's own list.
            switch (cexExclusionDateSet)
            {
                case CountExclusionDateSet.None:
                    ExclusionList.mInitialize();
                    break;

                case CountExclusionDateSet.Set_A:
                    ExclusionList.mCopy(InExclusionListA);
                    break;
                case CountExclusionDateSet.Set_B:
                    ExclusionList.mCopy(InExclusionListB);
                    break;
                case CountExclusionDateSet.Set_C:
                    ExclusionList.mCopy(InExclusionListC);
                    break;
                default:
                    {
                        Debug.mWriteComment(Debug.enSpace.Debug, "AnzenCounter.mPrepareAndStart ExclusionDateSet is error.");
                        ExclusionList.mInitialize();
                    }
                    break;
            }

            //---------------　パラメータ2　　---------------
            // 計測スタート時刻を文字列から変換する。
            string strStartDate2 = "";
            int iStartHour2 = 0;
            // Set 2 repeats the same steps with index 2, with its own stop fallback and exclusion
            // choice.
            InAnzenParam.mGetStartDateTime(2, out strStartDate2, out iStartHour2);
            MP.mGetDateTime(strStartDate2 + iStartHour2.ToString("D2") + "0000", ref dtCountStartDateTime_2);

            // 計測終了
            bRequireStopCount_2 = InAnzenParam.mGetIsStopCount(2);       // 計測終了を使うか
            if (bRequireStopCount_2)
            {
                string strStopDate2 = "";
                int iStopHour2 = 0;
                InAnzenParam.mGetStopDateTime(2, out strStopDate2, out iStopHour2);
                if (MP.mGetDateTime(strStopDate2 + iStopHour2.ToString("D2") + "0000", ref dtCountStopDateTime_2) != 0)
                {
                    Debug.mWriteComment(Debug.enSpace.Debug, "AnzenCounter.mPrepareAndStart Stop Date2 is error.");
                    dtCountStopDateTime_2 = DateTime.Now;
                }
            }
            else
            {
                dtCountStopDateTime_2 = DateTime.Now;
            }

            // カウント方向
            CountDirection cdCountDirection2 = InAnzenParam.mGetCountDirection(2);
            if (cdCountDirection2 == CountDirection.CountDown)
            {
                bCountdown_2 = true;
            }
            else
            {
                bCountdown_2 = false;
            }

            // 除外日設定
            CountExclusionDateSet cexExclusionDateSet2 = InAnzenParam.mGetExclusionDateSet(2);
            switch (cexExclusionDateSet2)
            {
                case CountExclusionDateSet.None:
                    ExclusionList_2.mInitialize();
                    break;

                case CountExclusionDateSet.Set_A:
                    ExclusionList_2.mCopy(InExclusionListA);
                    break;
                case CountExclusionDateSet.Set_B:
                    ExclusionList_2.mCopy(InExclusionListB);
                    break;
                case CountExclusionDateSet.Set_C:
                    ExclusionList_2.mCopy(InExclusionListC);
                    break;
                default:
                    {
                        Debug.mWriteComment(Debug.enSpace.Debug, "AnzenCounter.mPrepareAndStart ExclusionDateSet_2 is error.");
                        ExclusionList_2.mInitialize();
                    }
                    break;
            }

            //---------------　パラメータ3　　---------------
            // 計測スタート時刻を文字列から変換する。
            string strStartDate3 = "";
            int iStartHour3 = 0;
            // Set 3 repeats the same steps with index 3.
            InAnzenParam.mGetStartDateTime(3, out strStartDate3, out iStartHour3);
            MP.mGetDateTime(strStartDate3 + iStartHour3.ToString("D2") + "0000", ref dtCountStartDateTime_3);

            // 計測終了
            bRequireStopCount_3 = InAnzenParam.mGetIsStopCount(3);       // 計測終了を使うか
            if (bRequireStopCount_3)
            {
                string strStopDate3 = "";
                int iStopHour3 = 0;
                InAnzenParam.mGetStopDateTime(3, out strStopDate3, out iStopHour3);
                if (MP.mGetDateTime(strStopDate3 + iStopHour3.ToString("D2") + "0000", ref dtCountStopDateTime_3) != 0)
                {
                    Debug.mWriteComment(Debug.enSpace.Debug, "AnzenCounter.mPrepareAndStart Stop Date3 is error.");
                    dtCountStopDateTime_3 = DateTime.Now;
                }
            }
            else
            {
                dtCountStopDateTime_3 = DateTime.Now;
            }

            // カウント方向
            CountDirection cdCountDirection3 = InAnzenParam.mGetCountDirection(3);
            if (cdCountDirection3 == CountDirection.CountDown)
            {
                bCountdown_3 = true;
            }
            else
            {
                bCountdown_3 = false;
            }

            // 除外日設定
            CountExclusionDateSet cexExclusionDateSet3 = InAnzenParam.mGetExclusionDateSet(3);
            switch (cexExclusionDateSet3)
            {
                case CountExclusionDateSet.None:
                    ExclusionList_3.mInitialize();
                    break;

                case CountExclusionDateSet.Set_A:
                    ExclusionList_3.mCopy(InExclusionListA);
                    break;
                case CountExclusionDateSet.Set_B:
                    ExclusionList_3.mCopy(InExclusionListB);
                    break;
                case CountExclusionDateSet.Set_C:
                    ExclusionList_3.mCopy(InExclusionListC);
                    break;
                default:
                    {
                        Debug.mWriteComment(Debug.enSpace.Debug, "AnzenCounter.mPrepareAndStart ExclusionDateSet_3 is error.");
                        ExclusionList_3.mInitialize();
                    }
                    break;
            }

            //---------------　以下共通　---------------
            iStatus = 0;

            // スレッドをスタートする
            threadCountLoop = new Thread(new ThreadStart(_mCheckCount));
            threadCountLoop.Name = "CounterThread";
            // The loop reads every field set above, so all of them must be assigned before Start,
            // as they are here.
            threadCountLoop.Start();

            // 0 means the thread was started; the CSV itself is written later by the loop.
            return 0;
        }
        // 処理状態を取得。
        // 戻り値: int  説明=「0:正常,1:CSV書き込みエラー」      
        public int mGetStatus()
        {
            // Takes the same lock the loop uses. Before any start it returns the 0 set by the
            // constructor.
            using (new MemoryResourceAutoLock(mrStatusLock))
            {
                return iStatus;
            }
        }

    }
}
