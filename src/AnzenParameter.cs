/*
 * Stores the settings for three counters (start date and hour, stop flag, stop date and hour,
 * count direction and excluded-date set), plus a CSV path, a minimum digit count and a full-char
 * flag, and keeps them in settings.xml under the application data folder. Each per-counter
 * accessor takes a counter number 1 to 3 and branches to one of three parallel field groups; any
 * other number is logged and answered with 1, false or a default. mLoadFromFile loads the file and
 * passes its root element to mSetFromXmlElement. After checking the root version, that method
 * resets all fields with mInitialize and then reads one attribute per field from the child element
 * whose ID is "csp". mSaveToFile goes the other way through mGetXmlElement. A missing, malformed
 * or wrong-version file is replaced by defaults written back to disk, and failures are reported
 * through message boxes and integer codes, except that mGetXmlElement rethrows as XmlException.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using Lorrabex.Tools;
using Lorrabex.Tools.XMLToolsAdv;


namespace MelriTix
{
    /// <summary>
    /// アンゼン・パラメータクラス<para></para>
    /// MelriTixの動作処理に特に関係が深いデータを保持します。 
    /// </summary>
    public class AnzenParameter
    {
        /// <summary>
        /// Dates are kept as 8-character strings rather than DateTime values, and the setters only
        /// check their length, so any code that reads them must parse them itself.
        /// </summary>
        private string strStartYYYYMMDD;  // CountStart日付
        private int iStartHour;           // 〃  時 (0-23)
        /// <summary>
        /// The class keeps this flag separately from the stop date and hour, and nothing in this
        /// class sets one from the other.
        /// </summary>
        private bool bStopCount;          // カウントダウン停止フラグ
        /// <summary>
        /// An empty string paired with hour 0 means no stop time is set, and mSetStopDateTime
        /// treats exactly that pair as a reset.
        /// </summary>
        private string strStopYYYYMMDD;   // CountStop日付
        private int iStopHour;            // 〃  時 (0-23)
        /// <summary>
        /// The stored value can be hidden on read: mGetCountDirection returns CountUp whenever
        /// SwitchFuse.bDISABLE_COUNTDIRECTION is set, though this field is still saved to XML.
        /// </summary>
        private CountDirection cdCountDirection;           // カウント方向
        /// <summary>
        /// This value is written to XML as an int and cast back on load, and mGetExclusionDateSet
        /// returns None instead of it while SwitchFuse.bDISABLE_EXCLUSIONDATE is set.
        /// </summary>
        private CountExclusionDateSet cexExclusionDateSet; // カウント対象外日付セット

        /// <summary>
        /// Counters 2 and 3 repeat counter 1's seven fields with the suffixes _2 and _3. Each
        /// accessor maps counter number 1, 2 or 3 to one of these groups, so a new per-counter
        /// field needs a branch in every such method.
        /// </summary>
        private string strStartYYYYMMDD_2;  // CountStart日付(2nd Counter)
        private int iStartHour_2;           // 〃  時 (0-23)
        private bool bStopCount_2;          // カウントダウン停止フラグ(2nd Counter)
        private string strStopYYYYMMDD_2;   // CountStop日付(2nd Counter)
        private int iStopHour_2;            // 〃  時 (0-23)
        private CountDirection cdCountDirection_2;           // カウント方向(2nd Counter)
        private CountExclusionDateSet cexExclusionDateSet_2; // カウント対象外日付セット(2nd Counter)

        // 3rd Counter
        private string strStartYYYYMMDD_3;  // CountStart日付(3rd Counter)
        private int iStartHour_3;           // 〃  時 (0-23)
        private bool bStopCount_3;          // カウントダウン停止フラグ(3rd Counter)
        private string strStopYYYYMMDD_3;   // CountStop日付(3rd Counter)
        private int iStopHour_3;            // 〃  時 (0-23)
        private CountDirection cdCountDirection_3;           // カウント方向(3rd Counter)
        private CountExclusionDateSet cexExclusionDateSet_3; // カウント対象外日付セット(3rd Counter)

        /// <summary>
        /// The path is stored exactly as given and is never checked in this class; it defaults to
        /// an empty string.
        /// </summary>
        private string strCsvPath;               // CSVパス名
        /// <summary>
        /// The default is 1, and mSetCounterDigiMinNum stores any int without a range check,
        /// including 0 or negative values.
        /// </summary>
        private int iCounterDigiMinNum;          // カウンターの最小桁数
        /// <summary>
        /// The default is false, and the flag is saved as the full_char attribute.
        /// </summary>
        private bool bFullCharCount;             // 文字カウントフラグ

        /// <summary>
        /// Settings.xmlのパスを返します。
        /// </summary>
        /// <returns>Settings.xmlのパスを返します。</returns>
        private static string _mGetSettingFilePath() { return AppFilePath.mGetApplicationDataPath() + @"\settings.xml"; }

        /// <summary>
        /// アンゼン・パラメータクラスのコンストラクタです。
        /// </summary>
        public AnzenParameter() { mInitialize(); }

        /// <summary>
        /// アンゼン・パラメータクラスのデストラクタです。
        /// </summary>
        ~AnzenParameter() {
            // The finalizer passes false, so a Dispose(bool) body can tell that it was reached
            // through finalization.
            Dispose(false);
        }

        /// <summary>
        /// オブジェクトを破棄します。
        /// </summary>
        public void Dispose() {
            // After the explicit path runs, SuppressFinalize stops the finalizer from running for
            // this object. Because Dispose(bool) has an empty body, neither path releases anything
            // yet, and any cleanup would go there, branching on the flag.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// デストラクタの実質的な動作です。
        /// </summary>
        /// <param name="bFlag">Disposeから呼ばれた場合はtrue
        /// デストラクタから呼ばれた場合はfalseとして動作を分岐してください。</param>
        protected void Dispose(bool bFlag) { }

        /// <summary>
        /// アンゼン・パラメータクラスのコンストラクタです。
        /// </summary>
        /// <param name="Object">コピー元のオブジェクトインスタンスを指定します。</param>
        public AnzenParameter(AnzenParameter Object) { mCopy(Object); }

        /// <summary>
        /// アンゼン・パラメータクラスのデータ値をコピーします。
        /// </summary>
        /// <param name="Object">コピー元のオブジェクトインスタンスを指定します。</param>
        public void mCopy(AnzenParameter Object)
        {
            // The copy is made field by field. A new field must be added here and also in
            // mInitialize, XmlId, mGetXmlElement and mSetFromXmlElement, or copies, defaults and
            // saved files will silently drop it. The copy constructor calls only this method, so
            // every field has to be assigned here. A null source throws NullReferenceException on
            // the first line.
            this.strStartYYYYMMDD    = Object.strStartYYYYMMDD; // カウント開始日付
            this.iStartHour          = Object.iStartHour;          // 開始時 0-23
            this.bStopCount          = Object.bStopCount;          // カウントストップフラグ
            this.strStopYYYYMMDD     = Object.strStopYYYYMMDD;  // カウントストップ日付
            this.iStopHour           = Object.iStopHour;           // ストップ時 0-23
            this.cdCountDirection    = Object.cdCountDirection;    // カウント方向
            this.cexExclusionDateSet = Object.cexExclusionDateSet; // カウント対象外日付セット

            this.strStartYYYYMMDD_2    = Object.strStartYYYYMMDD_2; // カウント開始日付(2nd)
            this.iStartHour_2          = Object.iStartHour_2;        // 開始時 0-23
            this.bStopCount_2          = Object.bStopCount_2;        // カウントストップフラグ
            this.strStopYYYYMMDD_2     = Object.strStopYYYYMMDD_2;  // カウントストップ日付
            this.iStopHour_2           = Object.iStopHour_2;         // ストップ時 0-23
            this.cdCountDirection_2    = Object.cdCountDirection_2;  // カウント方向
            this.cexExclusionDateSet_2 = Object.cexExclusionDateSet_2; // カウント対象外日付セット

            this.strStartYYYYMMDD_3 = Object.strStartYYYYMMDD_3; // カウント開始日付
            this.iStartHour_3 = Object.iStartHour_3;          // 開始時 0-23
            this.bStopCount_3 = Object.bStopCount_3;          // カウントストップフラグ
            this.strStopYYYYMMDD_3 = Object.strStopYYYYMMDD_3;  // カウントストップ日付
            this.iStopHour_3 = Object.iStopHour_3;           // ストップ時 0-23
            this.cdCountDirection_3 = Object.cdCountDirection_3;    // カウント方向
            this.cexExclusionDateSet_3 = Object.cexExclusionDateSet_3; // カウント対象外日付セット

            this.strCsvPath          = Object.strCsvPath;          // CSVパス名
            this.iCounterDigiMinNum  = Object.iCounterDigiMinNum;  // カウンターの最小桁数
            this.bFullCharCount      = Object.bFullCharCount;      // 文字カウントフラグ
        }
        /// <summary>
        /// アンゼン・パラメータ・データを初期化するメソッドです。
        /// </summary>
        public void mInitialize()
        {
        // Only the first 8 characters of this string are used below. The rest is dropped, so each
        // counter starts at hour 0 whatever the current hour is.
        string strNow = MP.mGetTimeStringYYYYMMDDHHMMSS(DateTime.Now); // 現在時刻

            // All three counters get the same start date, so a fresh settings object has identical
            // counters until the setters or a load change them.
            strStartYYYYMMDD    = strNow.Substring(0, 8); // 現在時刻のYYYYMMDD部分
            iStartHour          = 0; // 開始時 0-23
            bStopCount          = false; // カウントダウン不停止
            // This empty string together with the 0 on the next line is the same pair that
            // mSetStopDateTime stores on a reset, so a default counter and a reset counter look
            // the same.
            strStopYYYYMMDD     = ""; // カウント停止日付
            iStopHour           = 0;  // 停止時 0-23
            cdCountDirection    = CountDirection.CountUp;    // カウント方向
            cexExclusionDateSet = CountExclusionDateSet.None; // カウント対象外日付セット

            strStartYYYYMMDD_2    = strNow.Substring(0, 8); // 現在時刻のYYYYMMDD部分
            iStartHour_2          = 0; // 開始時 0-23
            bStopCount_2          = false; // カウントダウン不停止
            strStopYYYYMMDD_2     = ""; // カウント停止日付
            iStopHour_2           = 0;  // 停止時 0-23
            cdCountDirection_2    = CountDirection.CountUp;    // カウント方向
            cexExclusionDateSet_2 = CountExclusionDateSet.None; // カウント対象外日付セット

            // 3RD カウンタ
            strStartYYYYMMDD_3 = strNow.Substring(0, 8); // 現在時刻のYYYYMMDD部分
            iStartHour_3 = 0; // 開始時 0-23
            bStopCount_3 = false; // カウントダウン不停止
            strStopYYYYMMDD_3 = ""; // カウント停止日付
            iStopHour_3 = 0;  // 停止時 0-23
            cdCountDirection_3 = CountDirection.CountUp;    // カウント方向
            cexExclusionDateSet_3 = CountExclusionDateSet.None; // カウント対象外日付セット

            strCsvPath         = ""; // CSVパス名
            // With a minimum of 1 digit, for example, a count of 7 needs no padding.
            iCounterDigiMinNum = 1;  // カウンター最小桁数
            bFullCharCount     = false; // 文字カウントフラグ
        }
        /// <summary>
        /// （各カウンター）開始日付を記録するメソッドです。
        /// </summary>
        /// <param name="iCounterNo">カウンターの番号１～３を指定</param>
        /// <param name="strYYYYMMDD">YYYYMMDDフォーマットの8桁の文字列。不正文字列の場合は本メソッドは戻り値1を返します。</param>
        /// <param name="iHH">00～23の開始時刻。</param>
        /// <returns>正常の場合は戻り値0、異常の場合は0 以外</returns>
        public int mSetStartDateTime(int iCounterNo, string strYYYYMMDD, int iHH)
        {
            // The three checks run before the counter number is looked at, and no field changes
            // unless all three pass, so a rejected call leaves the previous start time in place.
            if (string.IsNullOrEmpty(strYYYYMMDD)) { // NULL or empty
                return 1; // 戻り値1
            }
            // Only the length is checked here. A 7-character string returns 1, while any
            // 8-character string is stored as it is, even one that contains letters.
            if (strYYYYMMDD.Length != 8) // 不正な文字列（桁数）の場合
            {
                return 1; // 戻り値1
            }
            // The hour must fall within 0 to 23 inclusive. For example, 23 is accepted, while 24
            // or -1 returns 1.
            if ((iHH < 0) || (23 < iHH)) { // HH値がおかしいのか？
                return 1; // 戻り値1
            }

            // Only valid input reaches the counter branch. A bad counter number is logged only
            // when the date and hour passed; with a bad date it returns 1 without logging.
            if (iCounterNo == 1) {
                strStartYYYYMMDD    = strYYYYMMDD; // 記録
                iStartHour          = iHH; // 記録
            }
            else if(iCounterNo == 2) {
                strStartYYYYMMDD_2  = strYYYYMMDD; // 記録
                iStartHour_2        = iHH; // 記録
            }
            else if (iCounterNo == 3) {
                strStartYYYYMMDD_3 = strYYYYMMDD; // 記録
                iStartHour_3 = iHH; // 記録
            }
            else
            {
                // An out-of-range counter number changes no field, writes a log line naming the
                // number, and returns 1.
                Debug.mWriteComment(Debug.enSpace.Application, "AnzenParameter.mSetStartDateTime iCounterNo is error-> " + iCounterNo.ToString());
                return 1; // 戻り値1
            }

            return 0;
        }
        /// <summary>
        /// （各カウンター）開始日付を取得するメソッドです。
        /// </summary>
        /// <param name="iCounterNo">カウンターの番号１～３を指定</param>
        /// <param name="strYYYYMMDD">8桁の"YYYYMMDD"形式の文字列を格納する参照変数</param>
        /// <param name="iHH">0～23の開始時刻を表す整数値を格納する参照変数</param>
        /// <returns>正常の場合は戻り値0、異常の場合は0 以外</returns>
        public int mGetStartDateTime(int iCounterNo, out string strYYYYMMDD, out int iHH)
        {
            // Out parameters must be assigned on every path, so the error branch below sets "" and
            // 0 before returning 1. Callers should check the return code before using strYYYYMMDD
            // and iHH.
            if (iCounterNo == 1) {
                strYYYYMMDD = strStartYYYYMMDD; // 格納
                iHH         = iStartHour; // 格納
            } else if (iCounterNo == 2) {
                strYYYYMMDD = strStartYYYYMMDD_2; // 格納
                iHH         = iStartHour_2; // 格納
            } else if (iCounterNo == 3) {
                strYYYYMMDD = strStartYYYYMMDD_3; // 格納
                iHH = iStartHour_3; // 格納
            } else
            {
                // 念のためにしておく
                strYYYYMMDD = "";
                iHH = 0;

                // The error is logged with the offending number, and the return of 1 is the
                // caller's only sign that the empty outputs are not real data.
                Debug.mWriteComment(Debug.enSpace.Application, "AnzenParameter.mGetStartDateTime iCounterNo is error-> " + iCounterNo.ToString());
                return 1; // 戻り値1
            }

            return 0;
        }

        /// <summary>
        /// （各カウンター）カウント停止フラグを記録するメソッドです。
        /// </summary>
        /// <param name="iCounterNo">カウンター番号</param>
        /// <param name="bInIsCountStop">停止する場合は true ／ カウント継続の場合は false </param>
        public void mSetIsStopCount(int iCounterNo, bool bInIsCountStop) {
            // The method has no return value, so an invalid counter number is only written to the
            // log and the caller cannot detect it.
            if (iCounterNo == 1) {
                bStopCount = bInIsCountStop; // 記録
            } else if (iCounterNo == 2) {
                bStopCount_2 = bInIsCountStop; // 記録
            } else if (iCounterNo == 3) {
                bStopCount_3 = bInIsCountStop; // 記録
            } else
            {
                Debug.mWriteComment(Debug.enSpace.Application, "AnzenParameter.mSetIsStopCount iCounterNo is error-> " + iCounterNo.ToString());
            }
        }
        /// <summary>
        /// （各カウンター）カウント停止フラグを返すメソッドです。
        /// </summary>
        /// <param name="iCounterNo">カウンター番号</param>
        /// <returns>カウントダウンが停止の場合は true ／ カウント継続の場合は false</returns>
        public bool mGetIsStopCount(int iCounterNo) {
            // The method returns the flag of the selected counter directly.
            if (iCounterNo == 1) {
                return bStopCount;
            } else if (iCounterNo == 2) {
                return bStopCount_2;
            } else if (iCounterNo == 3) {
                return bStopCount_3;
            } else
            {
                Debug.mWriteComment(Debug.enSpace.Application, "AnzenParameter.mGetIsStopCount iCounterNo is error-> " + iCounterNo.ToString());
            }

            // An invalid counter number also reaches this line after logging, so the caller cannot
            // tell "not stopped" apart from a bad number by the result alone.
            return false;
        }
        /// <summary>
        /// （各カウンター）カウント停止指定時刻を記録するメソッドです。
        /// </summary>
        /// <param name="iCounterNo">カウンター番号</param>
        /// <param name="strYYYYMMDD">YYYYMMDDフォーマットの8桁の文字列。不正文字列の場合は本メソッドは戻り値1を返します。</param>
        /// <param name="iHH">00～23の開始時刻</param>
        /// <returns>正常の場合は戻り値0、異常の場合は0 以外</returns>
        public int mSetStopDateTime(int iCounterNo, string strYYYYMMDD, int iHH)
        {
        // Only the exact pair "" and 0 counts as a reset. In C#, null is not equal to "", so null
        // with hour 0 falls into validation and returns 1, and "" with hour 5 also returns 1.
        bool bReset = false;

            // 停止時刻リセットの条件を満たすか？
            if ((strYYYYMMDD == "") && (iHH == 0)) {
                bReset = true; // リセット可能
            } else {

                // The checks here are the same as in mSetStartDateTime: an 8-character string of
                // any content, and an hour from 0 to 23. On failure no counter is changed.
                if (string.IsNullOrEmpty(strYYYYMMDD)) { // NULL or empty
                    return 1; // 戻り値1
                }
                if (strYYYYMMDD.Length != 8) // 不正な文字列（桁数）の場合
                {
                    return 1; // 戻り値1
                }
                if ((iHH < 0) || (23 < iHH)) { // HH値が不正
                    return 1; // 戻り値1
                }
            }

            // A reset stores "" and 0, the same values mInitialize uses, so the getter then
            // reports that no stop time is set.
            if (iCounterNo == 1) {
                if (bReset == false) {
                    strStopYYYYMMDD = strYYYYMMDD; // 記録
                    iStopHour = iHH; // 記録
                } else {
                    strStopYYYYMMDD = ""; // リセット
                    iStopHour = 0; // リセット
                }
            }
            else if(iCounterNo == 2) {
                if (bReset == false) {
                    strStopYYYYMMDD_2 = strYYYYMMDD; // 記録
                    iStopHour_2       = iHH; // 記録
                } else {
                    strStopYYYYMMDD_2 = ""; // リセット
                    iStopHour_2 = 0; // リセット
                }
            }
            else if (iCounterNo == 3) {
                if (bReset == false) {
                    strStopYYYYMMDD_3 = strYYYYMMDD; // 記録
                    iStopHour_3 = iHH; // 記録
                } else {
                    strStopYYYYMMDD_3 = ""; // リセット
                    iStopHour_3 = 0; // リセット
                }
            }
            else {
                // An out-of-range counter number returns 1 without changing any counter, even when
                // the call was a valid reset.
                Debug.mWriteComment(Debug.enSpace.Application, "AnzenParameter.mSetStartDateTime iCounterNo is error-> " + iCounterNo.ToString());
                return 1; // 戻り値1
            }

            return 0;
        }
        /// <summary>
        /// （各カウンター）カウント停止指定時刻を取得するメソッドです。
        /// </summary>
        /// <param name="iCounterNo">カウンター番号</param>
        /// <param name="strYYYYMMDD">8桁の"YYYYMMDD"形式の文字列を格納する参照変数</param>
        /// <param name="iHH">0～23の開始時刻を表す整数値を格納する参照変数</param>
        /// <returns>正常の場合は戻り値0、異常の場合は0 以外</returns>
        public int mGetStopDateTime(int iCounterNo, out string strYYYYMMDD, out int iHH)
        {
            // A counter with no stop time set reads back as "" and 0, which callers can tell apart
            // from a real stop time only by the empty string, because hour 0 is also a valid hour.
            if (iCounterNo == 1) {
                strYYYYMMDD   = strStopYYYYMMDD; // 格納
                iHH           = iStopHour; // 格納
            } else if(iCounterNo == 2) {
                strYYYYMMDD   = strStopYYYYMMDD_2; // 格納
                iHH           = iStopHour_2; // 格納
            } else if (iCounterNo == 3) {
                strYYYYMMDD = strStopYYYYMMDD_3; // 格納
                iHH = iStopHour_3; // 格納
            }
            else {
                strYYYYMMDD   = ""; // エラー発生
                iHH           = 0; // エラー発生

                Debug.mWriteComment(Debug.enSpace.Application, "AnzenParameter.mGetStopDateTime iCounterNo is error-> " + iCounterNo.ToString());
                return 1; // 戻り値1
            }

            return 0;
        }
        /// <summary>
        /// （各カウンター）カウント方向情報を登録します。加算か減算かを登録します。
        /// </summary>
        /// <param name="iCounterNo">カウンター番号を指定</param>
        /// <param name="cdInCountDirection">カウント方向を指定</param>
        /// <returns>正常の場合は戻り値0、異常の場合は0 以外</returns>
        public int mSetCountDirection(int iCounterNo, CountDirection cdInCountDirection)
        {
            // Any CountDirection value is stored without checking. The method returns 0 on success
            // and 1 for a counter number other than 1 to 3.
            if (iCounterNo == 1) {
                cdCountDirection = cdInCountDirection; // 記録
            } else if(iCounterNo == 2) {
                cdCountDirection_2 = cdInCountDirection; // 記録
            } else if (iCounterNo == 3) {
                cdCountDirection_3 = cdInCountDirection; // 記録
            }
            else {
                Debug.mWriteComment(Debug.enSpace.Application, "AnzenParameter.mSetCountDirection iCounterNo is error-> " + iCounterNo.ToString());
                return 1; // 戻り値1
            }

            return 0;
        }
        /// <summary>
        /// （各カウンター）カウント方向情報を取得します。加算か減算かを取得します。
        /// </summary>
        /// <param name="iCounterNo">カウンター番号を指定</param>
        /// <returns>通常は加算のCountDirection.CountUpが返ります</returns>
        public CountDirection mGetCountDirection(int iCounterNo)
        {
            // The switch is checked before the counter number, so while it is on, even an invalid
            // number returns CountUp with no log line. The stored value stays in place and is
            // still saved, so turning the switch off exposes it again.
            if (SwitchFuse.bDISABLE_COUNTDIRECTION) {
                return CountDirection.CountUp; // 通常は加算
            }
        
            if (iCounterNo == 1) {
                return cdCountDirection;
            } else if(iCounterNo == 2) {
                return cdCountDirection_2;
            } else if (iCounterNo == 3) {
                return cdCountDirection_3;
            }
            else {
                Debug.mWriteComment(Debug.enSpace.Application, "AnzenParameter.mGetCountDirection iCounterNo is error-> " + iCounterNo.ToString());
            }

            // An invalid counter number falls through to here after logging and gets CountUp, the
            // same value as the default.
            return CountDirection.CountUp; // 通常（エラーケース）は加算
        }
        /// <summary>
        /// （各カウンター）カウント対象外時刻のフラグセットを登録します。
        /// </summary>
        /// <param name="iCounterNo">カウンター番号を指定</param>
        /// <param name="cexInExclusionDateSet">カウント対象外時刻のフラグセットを指定</param>
        /// <returns>正常の場合は戻り値0、異常の場合は0 以外</returns>
        public int mSetExclusionDateSet(int iCounterNo, CountExclusionDateSet cexInExclusionDateSet)
        {
            // The flag set is stored as given and written to XML as an int. The return code
            // follows the same 0-or-1 rule as the other setters.
            if (iCounterNo == 1) {
                cexExclusionDateSet = cexInExclusionDateSet; // 記録
            }
            else if(iCounterNo == 2) {
                cexExclusionDateSet_2 = cexInExclusionDateSet; // 記録
            }
            else if (iCounterNo == 3) {
                cexExclusionDateSet_3 = cexInExclusionDateSet; // 記録
            }
            else
            {
                Debug.mWriteComment(Debug.enSpace.Application, "AnzenParameter.mSetExclusionDateSet iCounterNo is error-> " + iCounterNo.ToString());
                return 1; // 戻り値1
            }

            return 0;
        }
        /// <summary>
        /// （各カウンター）カウント対象外時刻のフラグセットを参照します。
        /// </summary>
        /// <param name="iCounterNo">カウンター番号を指定</param>
        /// <returns>通常（対象外時刻が無いとき）のフラグセットはCountExclusionDateSet.Noneが返ります。</returns>
        public CountExclusionDateSet mGetExclusionDateSet(int iCounterNo)
        {
            // As with the direction, this override applies before the counter number check. The
            // stored flag sets are kept and saved unchanged.
            if (SwitchFuse.bDISABLE_EXCLUSIONDATE) {
                return CountExclusionDateSet.None; // 常に対象外日時セットなし
            }

            if (iCounterNo == 1) {
                return cexExclusionDateSet;
            }
            else if(iCounterNo == 2) {
                return cexExclusionDateSet_2;
            }
            else if (iCounterNo == 3) {
                return cexExclusionDateSet_3;
            }
            else
            {
                Debug.mWriteComment(Debug.enSpace.Application, "AnzenParameter.CountExclusionDateSet iCounterNo is error-> " + iCounterNo.ToString());
            }

            // An invalid counter number returns None after logging, so the caller sees the same
            // result as a counter with no exclusions.
            return CountExclusionDateSet.None; // エラーの場合
        }


        /// <summary>
        /// CSVファイルのパス名を登録します。
        /// </summary>
        /// <param name="strInCsvPath">CSVファイルのパス名を指定</param>
        /// <returns>正常の場合は戻り値0</returns>
        public int mSetCsvPath(string strInCsvPath)
        {
            // The path is stored as given, including empty or null, and the method always returns
            // 0.
            this.strCsvPath = strInCsvPath;

            return 0;
        }
        /// <summary>
        /// CSVファイルのパス名を参照します。
        /// </summary>
        /// <returns>CSVファイルのパス名</returns>
        public string mGetCsvPath()
        {
            return strCsvPath;
        }

        /// <summary>
        /// カウンターの最小表示桁数を登録します。
        /// </summary>
        /// <param name="iInCounterDigiMinNum">カウンターの表示桁数を指定</param>
        /// <returns>正常の場合は戻り値0</returns>
        public int mSetCounterDigiMinNum(int iInCounterDigiMinNum)
        {
            // Any int is accepted, and the method always returns 0.
            this.iCounterDigiMinNum = iInCounterDigiMinNum;

            return 0;
        }
        /// <summary>
        /// カウンターの最小表示桁数を参照します。
        /// </summary>
        /// <returns>カウンターの表示桁数</returns>
        public int mGetCounterDigiMinNum()
        {
            return iCounterDigiMinNum;
        }

        /// <summary>
        /// 文字カウントを行うかどうかの指定を登録します。
        /// </summary>
        /// <param name="bInFullCharCount">文字カウントをすべきならtrue</param>
        /// <returns>正常の場合は戻り値0</returns>
        public int mSetFullCharCount(bool bInFullCharCount)
        {
            // The method only records the flag and always returns 0.
            this.bFullCharCount = bInFullCharCount;

            return 0;
        }
        /// <summary>
        /// 文字カウントを行うかどうかの指定を参照します。
        /// </summary>
        /// <returns>文字カウントをすべき場合はtrue</returns>
        public bool mGetFullCharCount()
        {
            return bFullCharCount;
        }


        /// <summary>
        /// アンゼン・パラメータclsの情報を格納するための内部クラス（実質的に名前空間）です。
        /// </summary>
        private static class XmlId
        {
            /// <summary>
            /// mSaveToFile names the root element with this constant, but mSetFromXmlElement never
            /// checks the root's name, only its version attribute.
            /// </summary>
            public const string LB_Root = "AnzenParams";

            /// <summary>
            /// VersionID and SubVersionID share the same text, but one sits on the root and the
            /// other on the "csp" child, so they do not collide.
            /// </summary>
            public const string VersionID = "version"; // 共通のフォーマット

            /// <summary>
            /// mSetFromXmlElement compares against this string exactly; any other value, including
            /// a missing attribute, makes it return 3.
            /// </summary>
            public const string Version_01 = "0001";

            public const string LB_CountStartParam = "CountStartParam";

            /// <summary>
            /// mGetXmlElement passes this ID to mAddChildElement, and on load mGetXMLIDValue must
            /// return it exactly for a child to be read.
            /// </summary>
            public const string ID_CountStartParam = "csp";

            public const string SubVersionID = "version";

            /// <summary>
            /// A child with the right ID but a different sub-version makes the whole load return 3.
            /// </summary>
            public const string SubVersion_01 = "anzen01";

            /// <summary>
            /// Attributes are looked up by these names on load. Renaming one means a file written
            /// under the old name no longer matches that attribute.
            /// </summary>
            public const string s_date = "s_date";
            public const string s_hour = "s_hour";
            public const string stop_count = "stop_count";
            public const string st_date = "st_date";
            public const string st_hour = "st_hour";
            public const string c_dir = "c_dir";
            public const string c_exclu = "c_exclu";

            /// <summary>
            /// The second counter's names are counter 1's names plus _2, matching the field
            /// suffixes.
            /// </summary>
            public const string s_date_2 = "s_date_2";
            public const string s_hour_2 = "s_hour_2";
            public const string stop_count_2 = "stop_count_2";
            public const string st_date_2 = "st_date_2";
            public const string st_hour_2 = "st_hour_2";
            public const string c_dir_2 = "c_dir_2";
            public const string c_exclu_2 = "c_exclu_2";

            // 3Rd Counter
            public const string s_date_3 = "s_date_3";
            /// <summary>
            /// The third counter's names carry the suffix _3, matching the field suffixes.
            /// </summary>
            public const string s_hour_3 = "s_hour_3";
            public const string stop_count_3 = "stop_count_3";
            public const string st_date_3 = "st_date_3";
            public const string st_hour_3 = "st_hour_3";
            public const string c_dir_3 = "c_dir_3";
            public const string c_exclu_3 = "c_exclu_3";

            public const string csv_path = "csv_path";
            /// <summary>
            /// This name is the attribute for iCounterDigiMinNum, and it must stay the same on
            /// write and read.
            /// </summary>
            public const string count_digi_nin = "count_digi_nin";
            public const string full_char = "full_char";
        }

        /// <summary>
        /// XMLエレメントを取得します。
        /// </summary>
        /// <param name="DocHdr">XMLドキュメント</param>
        /// <param name="OutElem">XMLエレメント</param>
        /// <returns>正常なら戻り値が０、異常なら０以外が返却されます。</returns>
        public int mGetXmlElement(XmlDocument DocHdr, XmlElement OutElem)
        {
            // OutElem must be created by the caller from DocHdr. This method only adds to it and
            // does not attach it to the document.
            try
            {
                // パラメータ・バージョン
                XMLWrite.mAddAttribute(DocHdr, OutElem, XmlId.VersionID, XmlId.Version_01);

                // The child element is built below, and the values of all counters and the general
                // settings go onto it as attributes.
                XmlElement ElemCountStartParam = null;

                // データ・エレメント
                ElemCountStartParam = XMLWrite.mAddChildElement(DocHdr, OutElem, XmlId.LB_CountStartParam, XmlId.ID_CountStartParam);
                // The sub-version is written first, though order does not matter on read because
                // every attribute is fetched by name.
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.SubVersionID, XmlId.SubVersion_01);
                // One attribute per field, named from XmlId. The write and read lists must stay in
                // step for a value to survive a save and load.
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.s_date,        strStartYYYYMMDD ); // カウント開始日付
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.s_hour,        iStartHour); // 開始時 0-23
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.stop_count,    bStopCount); // カウントストップフラグ
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.st_date,       strStopYYYYMMDD  ); // カウントストップ日付
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.st_hour,       iStopHour); // ストップ時 0-23
                // Enums are written as their int values and cast back on load, so renumbering
                // CountDirection or CountExclusionDateSet members would change the meaning of
                // saved files.
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.c_dir,         (int)cdCountDirection); // カウント方向
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.c_exclu,       (int)cexExclusionDateSet); // カウント対象外日付セット
                
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.s_date_2,      strStartYYYYMMDD_2 ); // カウント開始日付(2cd)
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.s_hour_2,      iStartHour_2); // 開始時 0-23
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.stop_count_2,  bStopCount_2); // カウントストップフラグ
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.st_date_2,     strStopYYYYMMDD_2); // カウントストップ日付
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.st_hour_2,     iStopHour_2); // ストップ時 0-23
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.c_dir_2,       (int)cdCountDirection_2); // カウント方向
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.c_exclu_2,     (int)cexExclusionDateSet_2); // カウント対象外日付セット

                // 3rd Counter
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.s_date_3, strStartYYYYMMDD_3); // カウント開始日付
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.s_hour_3, iStartHour_3); // 開始時 0-23
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.stop_count_3, bStopCount_3); // カウントストップフラグ
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.st_date_3, strStopYYYYMMDD_3); // カウントストップ日付
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.st_hour_3, iStopHour_3); // ストップ時 0-23
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.c_dir_3, (int)cdCountDirection_3); // カウント方向
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.c_exclu_3, (int)cexExclusionDateSet_3); // カウント対象外日付セット


                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.csv_path,        strCsvPath); // CSVパス名
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.count_digi_nin,  iCounterDigiMinNum); // カウンターの最小桁数
                XMLWrite.mAddAttribute(DocHdr, ElemCountStartParam, XmlId.full_char,       bFullCharCount); // 文字カウントフラグ
            }
            catch (Exception Ex)
            {
                // The original exception is logged, then replaced by an XmlException. mSaveToFile
                // calls this method outside any try, so the exception reaches mSaveToFile's
                // caller, including through mLoadFromFile.
                Debug.mWriteComment(Debug.enSpace.Application, "AnzenParameter.mGetXmlElement Error -> " + Ex.Message);
                throw (new XmlException("AnzenParameter.mGetXmlElement Error occured."));
            }

            // Without an exception the result is always 0.
            return 0;
        }

        /// <summary>
        /// XMLエレメントから設定を行います。
        /// </summary>
        /// <param name="InElem">XMLエレメント</param>
        /// <returns>正常なら戻り値が０、エラーなら０以外が返却されます。</returns>
        public int mSetFromXmlElement(XmlElement InElem)
        {
            // Every exception in the read is caught below and turned into return code 2.
            try
            {
                string strVersion = "";
                strVersion = XMLRead.mGetXMLAttValue(InElem, XmlId.VersionID, strVersion);
                // If the root version is not exactly "0001", the method returns 3 before
                // mInitialize, so the current fields are left untouched.
                if (strVersion == XmlId.Version_01)
                {
                    // All fields are reset before reading. Each read below passes the field's
                    // current value, which is now its default, as the third argument instead of a
                    // value from an earlier load.
                    mInitialize();

                    XmlElement ElemCountStartParam = null;

                    // All children of the root are walked in order, and those whose ID is not
                    // "csp" are skipped.
                    ElemCountStartParam = XMLRead.mGetFirstChild(InElem);
                    while (ElemCountStartParam != null)
                    {
                        // With no matching child, the fields stay at their defaults and the method
                        // returns 0. With several matching children, each later one overwrites the
                        // values read from the one before.
                        if (XMLRead.mGetXMLIDValue(ElemCountStartParam) == XmlId.ID_CountStartParam)
                        {
                            string strSubVersion = "";
                            strSubVersion = XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.SubVersionID, strSubVersion);
                            // Only the anzen01 layout is known; any other sub-version falls to the
                            // else branch.
                            if (strSubVersion == XmlId.SubVersion_01) {
                                strStartYYYYMMDD = XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.s_date, strStartYYYYMMDD ); // カウント開始日付
                                iStartHour       = XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.s_hour, iStartHour); // 開始時 0-23
                                bStopCount       = XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.stop_count, bStopCount); // カウントストップフラグ
                                strStopYYYYMMDD  = XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.st_date, strStopYYYYMMDD); // カウントストップ日付
                                iStopHour        = XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.st_hour, iStopHour); // ストップ時 0-23
                                // The int read back is cast straight to the enum. C# allows a
                                // value that matches no defined member, and none is rejected here.
                                cdCountDirection = (CountDirection)XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.c_dir, (int)cdCountDirection); // カウント方向
                                cexExclusionDateSet = (CountExclusionDateSet)XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.c_exclu, (int)cexExclusionDateSet); // カウント対象外日付セット

                                strStartYYYYMMDD_2 = XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.s_date_2, strStartYYYYMMDD_2 ); // カウント開始日付(2nd)
                                iStartHour_2       = XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.s_hour_2, iStartHour_2); // 開始時 0-23
                                bStopCount_2       = XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.stop_count_2, bStopCount_2); // カウントストップフラグ
                                strStopYYYYMMDD_2  = XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.st_date_2, strStopYYYYMMDD_2); // カウントストップ日付
                                iStopHour_2        = XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.st_hour_2, iStopHour_2); // ストップ時 0-23
                                cdCountDirection_2 = (CountDirection)XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.c_dir_2, (int)cdCountDirection_2); // カウント方向
                                cexExclusionDateSet_2 = (CountExclusionDateSet)XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.c_exclu_2, (int)cexExclusionDateSet_2); // カウント対象外日付セット

                                // 3RD Counter
                                strStartYYYYMMDD_3 = XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.s_date_3, strStartYYYYMMDD_3); // カウント開始日付
                                iStartHour_3 = XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.s_hour_3, iStartHour_3); // 開始時 0-23
                                bStopCount_3 = XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.stop_count_3, bStopCount_3); // カウントストップフラグ
                                strStopYYYYMMDD_3 = XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.st_date_3, strStopYYYYMMDD_3); // カウントストップ日付
                                iStopHour_3 = XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.st_hour_3, iStopHour_3); // ストップ時 0-23
                                cdCountDirection_3 = (CountDirection)XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.c_dir_3, (int)cdCountDirection_3); // カウント方向
                                cexExclusionDateSet_3 = (CountExclusionDateSet)XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.c_exclu_3, (int)cexExclusionDateSet_3); // カウント対象外日付セット


                                // The general settings sit on the same "csp" element as the
                                // counter attributes.
                                strCsvPath         = XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.csv_path, strCsvPath); // CSVパス名
                                iCounterDigiMinNum = XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.count_digi_nin, iCounterDigiMinNum); // カウンターの最小桁数
                                bFullCharCount     = XMLRead.mGetXMLAttValue(ElemCountStartParam, XmlId.full_char, bFullCharCount); // 文字カウントフラグ
                            }
                            else {
                                // A sub-version mismatch returns 3 at once. By then mInitialize
                                // has run, so the fields hold defaults or values from an earlier
                                // "csp" child.
                                return 3; // Version Error
                            }
                        }
                        // mGetNextSibling's result controls the loop, which ends when it returns
                        // null.
                        ElemCountStartParam = XMLRead.mGetNextSibling(ElemCountStartParam);
                    }
                }
                else
                {
                    // Version Error
                    return 3;
                }
            }
            catch (Exception e)
            {
                Debug.mWriteComment(Debug.enSpace.Application, "AnzenParameter.mSetFromXmlElement XML Error. ->" + e.Message);
                // Code 2 means an exception occurred during the read. The fields may be partly
                // loaded at this point, and the caller decides what to do.
                return 2; // XML Error
            }

            // Reaching here means the version matched and every matching child had the known
            // sub-version.
            return 0;
        }

        /// <summary>
        /// settings.xmlファイルから設定を読み込みます。
        /// </summary>
        /// <returns>正常なら戻り値が０、エラーなら０以外が返却されます。</returns>
        public int mLoadFromFile()
        {
            // r carries the codes from mSaveToFile and mSetFromXmlElement: 0 for success, 2 for an
            // XML or file error, 3 for a version mismatch.
            int r;

            // ローカル変数
            XmlDocument Doc_Settings = new XmlDocument(); // settings.xmlファイル用
            string file_settings;
            // bInit marks the cases where the file should be rebuilt from defaults instead of
            // parsed.
            bool bInit = false;

            // The same path is used by mSaveToFile, so a rebuilt file lands exactly where the next
            // load looks.
            file_settings = _mGetSettingFilePath();
            try
            {
               // A missing file or folder only sets bInit without any message, which is the normal
               // first-run path.
               Doc_Settings.Load(file_settings);
            }
            catch (FileNotFoundException)
            {
                // Not found
                bInit = true;
            }
            catch (DirectoryNotFoundException)
            {
                // Not found
                bInit = true;
            }
            catch (XmlException Ex)
            {
                // Problem File
                MessageBox.Show("設定データファイルが壊れているため、修復を行います。\n" + Ex.Message, "エラー");
                // A file that is not valid XML is reported and then overwritten with defaults, so
                // its contents are lost.
                bInit = true;
            }
            catch (Exception Ex)
            {
                // ETC
                MessageBox.Show("設定データファイルを読み込めません。\n" + Ex.Message, "エラー");
                // Any other load failure, such as an access problem, returns 2 without changing
                // the fields or writing a file.
                return 2; // XML Error
            }

            // The rebuild path resets all fields and saves them, creating the settings folder if
            // needed.
            if (bInit)
            {
                mInitialize();
                // Only code 2 from mSaveToFile counts as failure, because its shown paths return 0
                // or 2.
                r = mSaveToFile();
                if (r == 2)
                {
                    MessageBox.Show("設定データを保存できませんでした。 ", "エラー");
                    return 2; // XML Error
                }

                // A fresh default file counts as success, so callers see 0 both for a rebuilt file
                // and for a normal load.
                return 0; // Init
            }
            else
            {
                // The document's root element is handed over, and mSetFromXmlElement checks its
                // version attribute.
                r = mSetFromXmlElement(Doc_Settings.DocumentElement);
                if (r != 0)
                {
                    // Code 2 is returned without a message box, because mSetFromXmlElement has
                    // already logged the exception.
                    if (r == 2) return 2; // XML Error.
                    if (r == 3)
                    {
                        // Version違い
                        MessageBox.Show("設定データのバージョンが違います。\n" + "新しいデータを作成します。", "エラー");
                        // The fields are reset again because mSetFromXmlElement may have left them
                        // partly read. The following save overwrites the file of the other
                        // version.
                        mInitialize();
                        r = mSaveToFile();
                        if (r == 2)
                        {
                            MessageBox.Show("設定データを保存できませんでした。", "エラー");
                            return 2; // XML Error
                        }

                        return 0; // Init
                    }

                    // Any other nonzero code is passed up as RET.ERR.
                    return RET.ERR; // Unknown Error
                }
            }

            // Reaching here means the file parsed and was applied with code 0.
            return 0;
        }
        /// <summary>
        /// ファイルに設定を書き込みます。
        /// </summary>
        /// <returns>正常なら戻り値が０、エラーなら０以外が返却されます。</returns>
        public int mSaveToFile()
        {
            // A new document is built on each save, so the file holds only what mGetXmlElement
            // writes and never merges with earlier contents.
            XmlDocument Doc = new XmlDocument();
            // The declaration states UTF-8, the encoding that Save uses for this document.
            XmlDeclaration Xdec = Doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            // XML宣言を追加
            Doc.AppendChild(Xdec);

            // ノードバッファ
            XmlElement ElemAnzen;

            // アンゼン・パラメータ・エレメント
            ElemAnzen = Doc.CreateElement(XmlId.LB_Root);
            // The root is filled before it is attached. Its return value is always 0 in the shown
            // code, so a failure shows up only as the XmlException it throws, which is not caught
            // here.
            mGetXmlElement(Doc, ElemAnzen);
            // The root is appended after the declaration, giving the document its single top-level
            // element.
            Doc.AppendChild(ElemAnzen);

            // ファイルの保存  
            string SaveFilePath = _mGetSettingFilePath();

            // The folder part of the settings path is taken so that the folder can be created
            // before saving.
            string sDirectoryPath = FilePath.mGetDirectoryPathFromFilePath(SaveFilePath);
            DirectoryInfo di;
            try
            {
                // The DirectoryInfo constructor can throw for a malformed path, so that case is
                // reported and returns 2.
                di = new DirectoryInfo(sDirectoryPath);
            }
            catch (Exception Ex)
            {
                MessageBox.Show("エラーが発生しました。設定データを保存できません。\n" + Ex.Message, "エラー");
                return 2; // XML Error
            }

            try
            {
                // Create does nothing when the folder already exists, so it is safe on every save
                // and also covers the first run.
                di.Create();
            }
            catch (Exception Ex)
            {
                MessageBox.Show("エラーが発生しました。設定データを保存できません。 \n" + Ex.Message, "エラー");
                return 2; // XML Error
            }

            try
            {
                // Save replaces any existing settings.xml. An error here returns 2 after a message
                // box, and the file may then be missing or unchanged.
                Doc.Save(SaveFilePath);
            }
            catch (Exception Ex)
            {
                MessageBox.Show("エラーが発生しました。設定データを保存できません。 \n" + Ex.Message, "エラー");
                return 2; // XML Error
            }

            // Code 0 means the document was written in full.
            return 0;
        }
    }
}
