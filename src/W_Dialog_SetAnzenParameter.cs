/*
 * Runs a modal settings dialog for three counters (start date and hour, stop flag, count
 * direction, exclusion-date set) plus a shared CSV output path, minimum digit count and full-width
 * flag. The caller must call mPrepare first. It fills the combo boxes, makes two copies of the
 * given AnzenParameter (one edited live by the control event handlers, one kept as the starting
 * snapshot), loads exclusion lists A, B and C from their files and pushes the values into the
 * controls. Exclusion lists are edited in a sub-dialog and saved to file right away. After an OK
 * close, mGetAnzenParameter stamps stop times by comparing the live copy with the snapshot, then
 * returns a further copy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace MelriTix
{
    public class W_Dialog_SetAnzenParameter : Form
    {
        /// <summary>
        /// Combo box entry pairing a CountDirection value with its display text; ToString supplies
        /// the text the ComboBox shows.
        /// </summary>
        private class Cbx_Item_CountDirection
        {
            public CountDirection cdCountDirection = CountDirection.CountUp;
            public string strItemName = "";

            public override string ToString()
            {
                return this.strItemName;
            }
        }

        /// <summary>
        /// File paths for exclusion lists A, B and C, set by mPrepare; _mSetCountExclusionDate
        /// saves edited lists back to the same path it loaded from.
        /// </summary>
        private string strExclusionListFilePathA = "";
        private string strExclusionListFilePathB = "";
        private string strExclusionListFilePathC = "";
        /// <summary>
        /// Snapshot of the parameters as passed to mPrepare, never edited; _mFinalizeNewAnzenParams
        /// reads its stop flags to tell which counters were newly stopped in this dialog session.
        /// </summary>
        AnzenParameter OldAnzenParams = null;
        /// <summary>
        /// Live working copy that every control event handler writes into; handlers dereference it,
        /// so they rely on mPrepare having created it.
        /// </summary>
        AnzenParameter AnzenParams = null;
        /// <summary>
        /// Created once in _mInitialize and kept for the form's lifetime; editing copies new
        /// contents into the same object rather than replacing it.
        /// </summary>
        CountExclusionList ExclusionListA = null;
        CountExclusionList ExclusionListB = null;
        CountExclusionList ExclusionListC = null;

        /// <summary>
        /// Combo box entry pairing a CountExclusionDateSet value with its display text, shown
        /// through ToString.
        /// </summary>
        private class Cbx_Item_CountExclusionDateSet
        {
            public CountExclusionDateSet cexExclusionDateSet = CountExclusionDateSet.None;
            public string strItemName = "";

            public override string ToString()
            {
                return this.strItemName;
            }
        }

        /// <summary>
        /// コンストラクター
        /// </summary>
        public W_Dialog_SetAnzenParameter()
        {
            // Must run before _mInitialize, which writes to lbVersionInfo, a control created here.
            InitializeComponent();

            this._mInitialize();
        }

        /// <summary>
        /// Resets paths and parameter references to empty and null, and creates empty exclusion
        /// lists so mPrepare can load into them.
        /// </summary>
        private void _mInitialize()
        {
            this.strExclusionListFilePathA = "";
            this.strExclusionListFilePathB = "";
            this.strExclusionListFilePathC = "";

            this.OldAnzenParams = null;
            this.AnzenParams = null;

            this.ExclusionListA = new CountExclusionList();
            this.ExclusionListB = new CountExclusionList();
            this.ExclusionListC = new CountExclusionList();

            this.lbVersionInfo.Text = VersionInfo.mGetVersionInfo();
        }

        /// <summary>
        /// Releases both parameter copies this dialog owns; a copy returned by mGetAnzenParameter
        /// is a separate object and is not touched.
        /// </summary>
        private void _mFinalize()
        {
            if (this.AnzenParams != null)
            {
                this.AnzenParams.Dispose();
                this.AnzenParams = null;
            }

            if (this.OldAnzenParams != null)
            {
                this.OldAnzenParams.Dispose();
                this.OldAnzenParams = null;
            }
        }

        /// <summary>
        /// Rebuilds the two direction entries in all three combo boxes. Clearing first keeps a
        /// second mPrepare call from doubling the items. Clearing also makes SelectedIndex -1,
        /// which the selection handlers ignore.
        /// </summary>
        private int _mCreateCountDirectionList()
        {
            this.cbxCountDirection.Items.Clear();
            this.cbxCountDirection2.Items.Clear();
            this.cbxCountDirection3.Items.Clear();

            {
                // The same item object is added to all three combo boxes, so a change to its
                // fields would show in every one of them.
                Cbx_Item_CountDirection newItem = new Cbx_Item_CountDirection();
                newItem.cdCountDirection = CountDirection.CountUp;
                newItem.strItemName = "カウントアップ";
                this.cbxCountDirection.Items.Add(newItem);
                this.cbxCountDirection2.Items.Add(newItem);
                this.cbxCountDirection3.Items.Add(newItem);
            }
            {
                Cbx_Item_CountDirection newItem = new Cbx_Item_CountDirection();
                newItem.cdCountDirection = CountDirection.CountDown;
                newItem.strItemName = "カウントダウン";
                this.cbxCountDirection.Items.Add(newItem);
                this.cbxCountDirection2.Items.Add(newItem);
                this.cbxCountDirection3.Items.Add(newItem);
            }

            return 0;
        }

        /// <summary>
        /// Rebuilds the four exclusion-set entries (None, A, B, C) in all three combo boxes, in the
        /// same shared-item way as _mCreateCountDirectionList.
        /// </summary>
        private int _mCreateCountExclusionDateList()
        {
            this.cbxExclusionDate.Items.Clear();
            this.cbxExclusionDate2.Items.Clear();
            this.cbxExclusionDate3.Items.Clear();

            {
                Cbx_Item_CountExclusionDateSet newItem = new Cbx_Item_CountExclusionDateSet();
                newItem.cexExclusionDateSet = CountExclusionDateSet.None;
                newItem.strItemName = "除外日なし";
                this.cbxExclusionDate.Items.Add(newItem);
                this.cbxExclusionDate2.Items.Add(newItem);
                this.cbxExclusionDate3.Items.Add(newItem);
            }
            {
                Cbx_Item_CountExclusionDateSet newItem = new Cbx_Item_CountExclusionDateSet();
                newItem.cexExclusionDateSet = CountExclusionDateSet.Set_A;
                newItem.strItemName = "除外日設定A";
                this.cbxExclusionDate.Items.Add(newItem);
                this.cbxExclusionDate2.Items.Add(newItem);
                this.cbxExclusionDate3.Items.Add(newItem);
            }
            {
                Cbx_Item_CountExclusionDateSet newItem = new Cbx_Item_CountExclusionDateSet();
                newItem.cexExclusionDateSet = CountExclusionDateSet.Set_B;
                newItem.strItemName = "除外日設定B";
                this.cbxExclusionDate.Items.Add(newItem);
                this.cbxExclusionDate2.Items.Add(newItem);
                this.cbxExclusionDate3.Items.Add(newItem);
            }
            {
                Cbx_Item_CountExclusionDateSet newItem = new Cbx_Item_CountExclusionDateSet();
                newItem.cexExclusionDateSet = CountExclusionDateSet.Set_C;
                newItem.strItemName = "除外日設定C";
                this.cbxExclusionDate.Items.Add(newItem);
                this.cbxExclusionDate2.Items.Add(newItem);
                this.cbxExclusionDate3.Items.Add(newItem);
            }

            return 0;
        }

        /// <summary>
        /// Opens the exclusion-date editor for set A, B or C. On OK it copies the result into the
        /// held list and saves it to that set's file. Returns 1 for None or any other value after
        /// logging, and 0 otherwise, including on cancel, where nothing is copied or saved.
        /// </summary>
        private int _mSetCountExclusionDate(CountExclusionDateSet set)
        {
            string strExclusionListFilePath = "";
            CountExclusionList exclusionList = null;
            string strTitle = "";

            if (set == CountExclusionDateSet.Set_A)
            {
                strExclusionListFilePath = this.strExclusionListFilePathA;
                exclusionList = this.ExclusionListA;
                strTitle = "カウント除外日の設定A";
            }
            else if (set == CountExclusionDateSet.Set_B)
            {
                strExclusionListFilePath = this.strExclusionListFilePathB;
                exclusionList = this.ExclusionListB;
                strTitle = "カウント除外日の設定B";
            }
            else if (set == CountExclusionDateSet.Set_C)
            {
                strExclusionListFilePath = this.strExclusionListFilePathC;
                exclusionList = this.ExclusionListC;
                strTitle = "カウント除外日の設定C";
            }
            else
            {
                /* 不明なセット */
                Lorrabex.Tools.Debug.mWriteComment(Lorrabex.Tools.Debug.enSpace.W_MessageBox,
                        "W_Dialog_SetAnzenParameter._mSetCountExclusionDate"
                        + " set is error-> " + set.ToString());
                return 1;
            }

            // The editor works on exclusionList passed to mPrepare, and only its
            // mGetNewExclusionList result is copied back, so a cancelled edit leaves the held list
            // as it was.
            using (ExclusionDate newExclusionDate = new ExclusionDate())
            {
                newExclusionDate.mPrepare(strTitle, exclusionList);

                if (newExclusionDate.ShowDialog() != DialogResult.OK)
                {
                    newExclusionDate.Dispose();
                    return 0;
                }

                // mCopy fills the existing list object, so ExclusionListA/B/C keep the same
                // reference used by later edits.
                exclusionList.mCopy(newExclusionDate.mGetNewExclusionList());

                newExclusionDate.Dispose();
            }


            /* 除外日設定を保存 */
            if (exclusionList.mSaveToFile(strExclusionListFilePath) != 0)
            {
                /* 除外日設定の保存に失敗 */
                MessageBox.Show("カウント除外日設定の保存に失敗しました。", "エラー");
                /* 継続 */
            }

            /* コントロールの状態を設定する */
            this._mSetControlCondition();

            return 0;
        }

        /// <summary>
        /// Reads the date picker and hour box for counter 1, 2 or 3 and writes them into
        /// AnzenParams. The picker's time of day is dropped, so only the first 8 characters of the
        /// timestamp string and the separate hour (0–23, the designer's range) are stored. Any
        /// other counter number is logged and returns 1.
        /// </summary>
        private int _mSetStartDateTimeToParams(int iCounterNo)
        {
            DateTime dtStartDate;
            int iStartHour;

            if (iCounterNo == 1)
            {
                dtStartDate = this.dtpStartDate.Value;
                iStartHour = (int)this.nudStartHour.Value;
            }
            else if (iCounterNo == 2)
            {
                dtStartDate = this.dtpStartDate2.Value;
                iStartHour = (int)this.nudStartHour2.Value;
            }
            else if (iCounterNo == 3)
            {
                dtStartDate = this.dtpStartDate3.Value;
                iStartHour = (int)this.nudStartHour3.Value;
            }
            else
            {
                Lorrabex.Tools.Debug.mWriteComment(Lorrabex.Tools.Debug.enSpace.W_MessageBox,
                        "W_Dialog_SetAnzenParameter._mSetStartDateTimeToParams"
                        + " iCounterNo is error-> " + iCounterNo.ToString());
                return 1;
            }

            string strStartDateYYYYMMDD = Lorrabex.Tools.MP.mGetTimeStringYYYYMMDDHHMMSS(dtStartDate);
            // A timestamp string shorter than 8 characters is passed on unshortened.
            if (strStartDateYYYYMMDD.Length >= 8)
            {
                strStartDateYYYYMMDD = strStartDateYYYYMMDD.Substring(0, 8);
            }

            this.AnzenParams.mSetStartDateTime(iCounterNo, strStartDateYYYYMMDD, iStartHour);

            return 0;
        }

        /// <summary>
        /// Selects the combo entry whose direction equals cd. If none matches, it logs and falls
        /// back to index 0, the first entry. Needs the combo box filled first, since with no items
        /// index 0 is out of range.
        /// </summary>
        private static int _mSub_SetToControl_SetCountDirection(
            ComboBox cbxTar,
            CountDirection cd)
        {
            int iTargetIndex = -1;
            for (int iCx = 0; iCx < cbxTar.Items.Count; iCx++)
            {
                if (((Cbx_Item_CountDirection)(cbxTar.Items[iCx])).cdCountDirection == cd)
                {
                    iTargetIndex = iCx;
                    break;
                }
            }
            if (iTargetIndex == -1)
            {
                iTargetIndex = 0;
                Lorrabex.Tools.Debug.mWriteComment(Lorrabex.Tools.Debug.enSpace.W_MessageBox,
                        "W_Dialog_SetAnzenParameter._mSub_SetToControl_SetCountDirection"
                        + " CountDirection is not found.");
            }
            // Setting SelectedIndex raises SelectedIndexChanged, whose handler writes the chosen
            // value back into AnzenParams.
            cbxTar.SelectedIndex = iTargetIndex;

            return 0;
        }

        /// <summary>
        /// Same lookup as the count-direction helper, but for exclusion sets: first matching index,
        /// else log and fall back to index 0 (None in the list's build order).
        /// </summary>
        private static int _mSub_SetToControl_SetExclusionDate(
            ComboBox cbxTar,
            CountExclusionDateSet cex)
        {
            int iTargetIndex = -1;
            for (int iCx = 0; iCx < cbxTar.Items.Count; iCx++)
            {
                if (((Cbx_Item_CountExclusionDateSet)(cbxTar.Items[iCx])).cexExclusionDateSet == cex)
                {
                    iTargetIndex = iCx;
                    break;
                }
            }
            if (iTargetIndex == -1)
            {
                iTargetIndex = 0;
                Lorrabex.Tools.Debug.mWriteComment(Lorrabex.Tools.Debug.enSpace.W_MessageBox,
                        "W_Dialog_SetAnzenParameter._mSub_SetToControl_SetExclusionDate"
                        + " CountExclusionDateSet is not found.");
            }
            cbxTar.SelectedIndex = iTargetIndex;

            return 0;
        }

        /// <summary>
        /// Copies every value from AnzenParams into the controls. Setting a control raises its
        /// change handler, which writes the value back into AnzenParams. Each counter's date and
        /// hour are read into locals before any control is set. When the picker's handler fires
        /// with the old hour still in nudStartHour, the right hour is then set on the next line and
        /// written again.
        /// </summary>
        private int _mSetToControl()
        {
            DateTime startDate1 = DateTime.Now;
            string startDateStr1;
            int startHour1;
            AnzenParams.mGetStartDateTime(1, out startDateStr1, out startHour1);
            // Appends six zeros to the 8-character stored date to form a full timestamp at
            // midnight; startDate1 starts as DateTime.Now so a value is in hand before it is
            // passed by ref.
            Lorrabex.Tools.MP.mGetDateTime(startDateStr1 + "000000", ref startDate1);
            this.dtpStartDate.Value = startDate1;
            this.nudStartHour.Value = startHour1;

            DateTime startDate2 = DateTime.Now;
            string startDateStr2;
            int startHour2;
            AnzenParams.mGetStartDateTime(2, out startDateStr2, out startHour2);
            Lorrabex.Tools.MP.mGetDateTime(startDateStr2 + "000000", ref startDate2);
            this.dtpStartDate2.Value = startDate2;
            this.nudStartHour2.Value = startHour2;

            DateTime startDate3 = DateTime.Now;
            string startDateStr3;
            int startHour3;
            AnzenParams.mGetStartDateTime(3, out startDateStr3, out startHour3);
            Lorrabex.Tools.MP.mGetDateTime(startDateStr3 + "000000", ref startDate3);
            this.dtpStartDate3.Value = startDate3;
            this.nudStartHour3.Value = startHour3;

            /* Counter 1 情報 */
            this.cbStopCount.Checked = AnzenParams.mGetIsStopCount(1);

            /* Counter 2 情報 */
            this.cbStopCount2.Checked = AnzenParams.mGetIsStopCount(2);

            /* Counter 3 情報 */
            this.cbStopCount3.Checked = AnzenParams.mGetIsStopCount(3);

            /* カウント方向 */
            _mSub_SetToControl_SetCountDirection(this.cbxCountDirection, AnzenParams.mGetCountDirection(1));
            _mSub_SetToControl_SetCountDirection(this.cbxCountDirection2, AnzenParams.mGetCountDirection(2));
            _mSub_SetToControl_SetCountDirection(this.cbxCountDirection3, AnzenParams.mGetCountDirection(3));

            /* カウント除外日 */
            _mSub_SetToControl_SetExclusionDate(this.cbxExclusionDate, AnzenParams.mGetExclusionDateSet(1));
            _mSub_SetToControl_SetExclusionDate(this.cbxExclusionDate2, AnzenParams.mGetExclusionDateSet(2));
            _mSub_SetToControl_SetExclusionDate(this.cbxExclusionDate3, AnzenParams.mGetExclusionDateSet(3));

            /* CSV出力ファイルパス */
            this.lbCsvPath.Text = AnzenParams.mGetCsvPath();

            /* カウンター出力最小桁数 */
            int iCounterDigiMinNum = AnzenParams.mGetCounterDigiMinNum();
            // nudCounterDigitMinNum accepts only 1 to 5 (designer limits). An out-of-range stored
            // value makes the assignment throw; it is caught and logged, and the control keeps its
            // previous value.
            try
            {
                this.nudCounterDigitMinNum.Value = iCounterDigiMinNum;
            }
            catch (Exception)
            {
                Lorrabex.Tools.Debug.mWriteComment(Lorrabex.Tools.Debug.enSpace.W_MessageBox,
                        "W_Dialog_SetAnzenParameter._mSetToControl"
                        + " iCounterDigitMinNum is error-> " + iCounterDigiMinNum.ToString());
            }

            /* カウンター全角出力 */
            this.cbFullCharCount.Checked = AnzenParams.mGetFullCharCount();


            return 0;
        }

        /// <summary>
        /// Only hides controls when a SwitchFuse flag is set and never shows them again, so calling
        /// it repeatedly is harmless.
        /// </summary>
        private int _mSetControlCondition()
        {
            if(SwitchFuse.bDISABLE_COUNTDIRECTION == true)
            {
                this.lbCountDirection.Visible = false;
                this.cbxCountDirection.Visible = false;
                this.lbCountDirection2.Visible = false;
                this.cbxCountDirection2.Visible = false;
                this.lbCountDirection3.Visible = false;
                this.cbxCountDirection3.Visible = false;
            }

            if (SwitchFuse.bDISABLE_EXCLUSIONDATE == true)
            {
                this.lbExclusionDate.Visible = false;
                this.cbxExclusionDate.Visible = false;
                this.lbExclusionDate2.Visible = false;
                this.cbxExclusionDate2.Visible = false;
                this.lbExclusionDate3.Visible = false;
                this.cbxExclusionDate3.Visible = false;

                // With exclusion dates disabled, the A/B/C edit buttons are hidden along with
                // their group box.
                this.gbExclusionDate.Visible = false;
            }

            return 0;
        }

        /// <summary>
        /// Sets each counter's stop date and hour from the stop flag in AnzenParams. Not stopped:
        /// the stop time is cleared to an empty date and hour 0. Stopped now but not in the
        /// snapshot: stamped with the current date and hour. Stopped in both: the existing stop
        /// time is left as it was.
        /// </summary>
        public int _mFinalizeNewAnzenParams()
        {
            // Characters 0–7 of the current timestamp become the date and characters 8–9 the hour.
            // With 14 characters and an hour of 09, newStopDateHH is 9. Under 10 characters the
            // hour stays 0; under 8 the date stays empty.
            string newStopDateStr = Lorrabex.Tools.MP.mGetTimeStringYYYYMMDDHHMMSS(DateTime.Now);
            string newStopDateStrYMD = "";
            if (newStopDateStr.Length >= 8)
            {
                newStopDateStrYMD = newStopDateStr.Substring(0, 8);
            }

            int newStopDateHH = 0;
            if (newStopDateStr.Length >= 10)
            {
                int.TryParse(newStopDateStr.Substring(8, 2), out newStopDateHH);
            }

            /* カウンター1 */
            if (!this.AnzenParams.mGetIsStopCount(1))
            {
                /* カウントしていない */
                this.AnzenParams.mSetStopDateTime(1, "", 0);
            }
            else
            {
                /* カウントしている */
                if (!this.OldAnzenParams.mGetIsStopCount(1))
                {
                    /* 以前はカウントしてなかった */
                    this.AnzenParams.mSetStopDateTime(1, newStopDateStrYMD, newStopDateHH);
                }
                else
                {
                    /* 以前からカウントしていた */
                }
            }

            /* カウンター2 */
            if (!this.AnzenParams.mGetIsStopCount(2))
            {
                /* カウントしていない */
                this.AnzenParams.mSetStopDateTime(2, "", 0);
            }
            else
            {
                /* カウントしている */
                if (!this.OldAnzenParams.mGetIsStopCount(2))
                {
                    /* 以前はカウントしてなかった */
                    this.AnzenParams.mSetStopDateTime(2, newStopDateStrYMD, newStopDateHH);
                }
                else
                {
                    /* 以前からカウントしていた */
                }
            }

            /* カウンター3 */
            if (!this.AnzenParams.mGetIsStopCount(3))
            {
                /* カウントしていない */
                this.AnzenParams.mSetStopDateTime(3, "", 0);
            }
            else
            {
                /* カウントしている */
                if (!this.OldAnzenParams.mGetIsStopCount(3))
                {
                    /* 以前はカウントしてなかった */
                    this.AnzenParams.mSetStopDateTime(3, newStopDateStrYMD, newStopDateHH);
                }
                else
                {
                    /* 以前からカウントしていた */
                }
            }

            // Returns 0 in every case.
            return 0;
        }

        /// <summary>
        /// 準備
        /// </summary>
        /// <param name="strInExclusionListFilePathA"></param>
        /// <param name="strInExclusionListFilePathB"></param>
        /// <param name="strInExclusionListFilePathC"></param>
        /// <param name="InAnzenParams"></param>
        /// <returns></returns>
        public int mPrepare(string strInExclusionListFilePathA,
            string strInExclusionListFilePathB,
            string strInExclusionListFilePathC,
            AnzenParameter InAnzenParams)
        {
            // The combo boxes must be filled before _mSetToControl below, because selecting a
            // value searches their items.
            this._mCreateCountDirectionList();

            this._mCreateCountExclusionDateList();

            this.strExclusionListFilePathA = strInExclusionListFilePathA;
            this.strExclusionListFilePathB = strInExclusionListFilePathB;
            this.strExclusionListFilePathC = strInExclusionListFilePathC;

            // Releases any working copy from an earlier mPrepare call before creating the new one.
            if (this.AnzenParams != null)
            {
                this.AnzenParams.Dispose();
                this.AnzenParams = null;
            }
            // Both copies are built from InAnzenParams, so the caller's object is never edited by
            // this dialog.
            this.AnzenParams = new AnzenParameter(InAnzenParams);
            this.OldAnzenParams = new AnzenParameter(InAnzenParams);

            this.ExclusionListA.mLoadFromFile(this.strExclusionListFilePathA);
            this.ExclusionListB.mLoadFromFile(this.strExclusionListFilePathB);
            this.ExclusionListC.mLoadFromFile(this.strExclusionListFilePathC);

            // Pushing values into the controls also runs their handlers, which write the same
            // values back into AnzenParams.
            this._mSetToControl();

            this._mSetControlCondition();

            return 0;
        }

        /// <summary>
        /// 安全パラメーターを取得する
        /// </summary>
        /// <returns></returns>
        public AnzenParameter mGetAnzenParameter()
        {
            // Returns null when mPrepare was never called.
            if (this.AnzenParams == null) return null;

            // The stop-time stamping runs on every call against the unchanged snapshot. A second
            // call on a newly stopped counter re-stamps it with the later current time.
            this._mFinalizeNewAnzenParams();

            // Returns a fresh copy, so the result outlives this dialog's own disposal of
            // AnzenParams.
            return new AnzenParameter(this.AnzenParams);
        }

        /// <summary>
        /// Picker and hour box both call the same method, which re-reads both controls, so either
        /// change stores the full date and hour pair.
        /// </summary>
        private void dtpStartDate_ValueChanged(object sender, EventArgs e)
        {
            this._mSetStartDateTimeToParams(1);
        }

        private void nudStartHour_ValueChanged(object sender, EventArgs e)
        {
            this._mSetStartDateTimeToParams(1);
        }

        /// <summary>
        /// Stores the stop flag only; stop timestamps are decided later in _mFinalizeNewAnzenParams
        /// from this flag.
        /// </summary>
        private void cbStopCount_CheckedChanged(object sender, EventArgs e)
        {
            this.AnzenParams.mSetIsStopCount(1, this.cbStopCount.Checked);
        }

        private void cbxCountDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = this.cbxCountDirection.SelectedIndex;
            // SelectedIndex is -1 while the items are cleared during list rebuilding; ignoring it
            // keeps a missing entry from being cast.
            if (selectedIndex == -1) return;

            CountDirection cdCountDirection;
            cdCountDirection = ((Cbx_Item_CountDirection)(this.cbxCountDirection.Items[selectedIndex])).cdCountDirection;

            this.AnzenParams.mSetCountDirection(1, cdCountDirection);
        }

        /// <summary>
        /// Stores counter 1's choice of which exclusion set (None, A, B or C) applies; the dates
        /// themselves live in the exclusion list files.
        /// </summary>
        private void cbxExclusionDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = this.cbxExclusionDate.SelectedIndex;
            if (selectedIndex == -1) return;

            CountExclusionDateSet cexExclusionDateSet;
            cexExclusionDateSet = ((Cbx_Item_CountExclusionDateSet)(this.cbxExclusionDate.Items[selectedIndex])).cexExclusionDateSet;

            this.AnzenParams.mSetExclusionDateSet(1, cexExclusionDateSet);
        }

        private void dtpStartDate2_ValueChanged(object sender, EventArgs e)
        {
            this._mSetStartDateTimeToParams(2);
        }

        private void nudStartHour2_ValueChanged(object sender, EventArgs e)
        {
            this._mSetStartDateTimeToParams(2);
        }

        private void cbStopCount2_CheckedChanged(object sender, EventArgs e)
        {
            this.AnzenParams.mSetIsStopCount(2, this.cbStopCount2.Checked);
        }

        private void cbxCountDirection2_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = this.cbxCountDirection2.SelectedIndex;
            if (selectedIndex == -1) return;

            CountDirection cdCountDirection;
            cdCountDirection = ((Cbx_Item_CountDirection)(this.cbxCountDirection2.Items[selectedIndex])).cdCountDirection;

            this.AnzenParams.mSetCountDirection(2, cdCountDirection);
        }

        private void cbxExclusionDate2_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = this.cbxExclusionDate2.SelectedIndex;
            if (selectedIndex == -1) return;

            CountExclusionDateSet cexExclusionDateSet;
            cexExclusionDateSet = ((Cbx_Item_CountExclusionDateSet)(this.cbxExclusionDate2.Items[selectedIndex])).cexExclusionDateSet;

            this.AnzenParams.mSetExclusionDateSet(2, cexExclusionDateSet);
        }

        private void dtpStartDate3_ValueChanged(object sender, EventArgs e)
        {
            this._mSetStartDateTimeToParams(3);
        }

        private void nudStartHour3_ValueChanged(object sender, EventArgs e)
        {
            this._mSetStartDateTimeToParams(3);
        }

        private void cbStopCount3_CheckedChanged(object sender, EventArgs e)
        {
            this.AnzenParams.mSetIsStopCount(3, this.cbStopCount3.Checked);
        }

        private void cbxCountDirection3_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = this.cbxCountDirection3.SelectedIndex;
            if (selectedIndex == -1) return;

            CountDirection cdCountDirection;
            cdCountDirection = ((Cbx_Item_CountDirection)(this.cbxCountDirection3.Items[selectedIndex])).cdCountDirection;

            this.AnzenParams.mSetCountDirection(3, cdCountDirection);
        }

        private void cbxExclusionDate3_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = this.cbxExclusionDate3.SelectedIndex;
            if (selectedIndex == -1) return;

            CountExclusionDateSet cexExclusionDateSet;
            cexExclusionDateSet = ((Cbx_Item_CountExclusionDateSet)(this.cbxExclusionDate3.Items[selectedIndex])).cexExclusionDateSet;

            this.AnzenParams.mSetExclusionDateSet(3, cexExclusionDateSet);
        }

        /// <summary>
        /// The three edit buttons map straight to sets A, B and C.
        /// </summary>
        private void btEditExclusionDateA_Click(object sender, EventArgs e)
        {
            this._mSetCountExclusionDate(CountExclusionDateSet.Set_A);
        }

        private void btEditExclusionDateB_Click(object sender, EventArgs e)
        {
            this._mSetCountExclusionDate(CountExclusionDateSet.Set_B);
        }

        private void btEditExclusionDateC_Click(object sender, EventArgs e)
        {
            this._mSetCountExclusionDate(CountExclusionDateSet.Set_C);
        }

        /// <summary>
        /// The control limits this to 1 to 5, so only values in that range reach AnzenParams from
        /// here.
        /// </summary>
        private void nudCounterDigitMinNum_ValueChanged(object sender, EventArgs e)
        {
            this.AnzenParams.mSetCounterDigiMinNum( (int)this.nudCounterDigitMinNum.Value );
        }

        private void cbFullCharCount_CheckedChanged(object sender, EventArgs e)
        {
            this.AnzenParams.mSetFullCharCount(this.cbFullCharCount.Checked);
        }

        /// <summary>
        /// Opens a save-file dialog that starts at the folder and name of the current CSV path. A
        /// chosen path is stored in AnzenParams and all controls are refreshed, which updates
        /// lbCsvPath.
        /// </summary>
        private void btSelectCsvPath_Click(object sender, EventArgs e)
        {
            string strCsvFile = this.lbCsvPath.Text;
            string strCsvFileFileName = "";
            string strDirCsvFile = "";
            // Path.GetFileName and GetDirectoryName can throw on malformed text; either part falls
            // back to empty, and the dialog then opens without a preset name or folder.
            try
            {
                strCsvFileFileName = System.IO.Path.GetFileName(strCsvFile);
            }
            catch (Exception)
            {
                strCsvFileFileName = "";
            }
            try
            {
                strDirCsvFile = System.IO.Path.GetDirectoryName(strCsvFile);
            }
            catch (Exception)
            {
                strDirCsvFile = "";
            }

            SaveFileDialog sfdCSV = new SaveFileDialog();
            sfdCSV.Filter = "CSVファイル( *.csv )|*.csv|全てのファイル( *.* )|*.*";
            sfdCSV.FilterIndex = 1;
            sfdCSV.FileName = strCsvFileFileName;
            sfdCSV.InitialDirectory = strDirCsvFile;

            /* CSVファイルを開く */
            if (sfdCSV.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                /* OKボタンがクリックされたとき */
                string strCsvFileFilePath = sfdCSV.FileName;
                // Only a non-empty path is stored; cancelling leaves the stored path unchanged.
                if (strCsvFileFilePath != "")
                {
                    this.AnzenParams.mSetCsvPath(strCsvFileFilePath);
                    // Refreshes every control, not just the path label, and each refresh passes
                    // the same values back through the handlers.
                    this._mSetToControl();
                }
            }

            /* オブジェクトを破棄する */
            sfdCSV.Dispose();
        }

        /// <summary>
        /// Accepts only a rooted CSV path; otherwise a message is shown and the dialog stays open.
        /// The cancel button closes through its designer-set DialogResult without running this
        /// check.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            if (Lorrabex.Tools.FilePath.mGetIsRootedPath(this.AnzenParams.mGetCsvPath()) == false)
            {
                MessageBox.Show("CSVファイルパスを正しく指定してください。", "確認");
                return;
            }

            // Setting DialogResult to OK is what tells the caller to fetch the result with
            // mGetAnzenParameter.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Opens the exclusion-date editor on a fresh, empty list titled as a test; the designer
        /// sets this button's Visible to false.
        /// </summary>
        private void btTest_Click(object sender, EventArgs e)
        {
            ExclusionDate newExclusionDate = new ExclusionDate();
            CountExclusionList ec = new CountExclusionList();

            newExclusionDate.mPrepare("テスト", ec);

            newExclusionDate.ShowDialog();

            ec = newExclusionDate.mGetNewExclusionList();

            newExclusionDate.Dispose();
        }

        /// <summary>
        /// Releases the parameter copies only on explicit disposal (disposing true), before the
        /// designer components and the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._mFinalize();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(W_Dialog_SetAnzenParameter));
            this.lbStartDate = new System.Windows.Forms.Label();
            this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
            this.nudStartHour = new System.Windows.Forms.NumericUpDown();
            this.lbStartHour = new System.Windows.Forms.Label();
            this.lbCsv = new System.Windows.Forms.Label();
            this.lbCsvPath = new System.Windows.Forms.Label();
            this.btSelectCsvPath = new System.Windows.Forms.Button();
            this.cbStopCount = new System.Windows.Forms.CheckBox();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.gbCounter1 = new System.Windows.Forms.GroupBox();
            this.cbxCountDirection = new System.Windows.Forms.ComboBox();
            this.lbCountDirection = new System.Windows.Forms.Label();
            this.cbxExclusionDate = new System.Windows.Forms.ComboBox();
            this.lbExclusionDate = new System.Windows.Forms.Label();
            this.gbCounter2 = new System.Windows.Forms.GroupBox();
            this.cbxCountDirection2 = new System.Windows.Forms.ComboBox();
            this.lbCountDirection2 = new System.Windows.Forms.Label();
            this.cbxExclusionDate2 = new System.Windows.Forms.ComboBox();
            this.lbExclusionDate2 = new System.Windows.Forms.Label();
            this.lbStartDate2 = new System.Windows.Forms.Label();
            this.dtpStartDate2 = new System.Windows.Forms.DateTimePicker();
            this.nudStartHour2 = new System.Windows.Forms.NumericUpDown();
            this.cbStopCount2 = new System.Windows.Forms.CheckBox();
            this.lbStartHour2 = new System.Windows.Forms.Label();
            this.gbCounter3 = new System.Windows.Forms.GroupBox();
            this.cbxCountDirection3 = new System.Windows.Forms.ComboBox();
            this.lbCountDirection3 = new System.Windows.Forms.Label();
            this.cbxExclusionDate3 = new System.Windows.Forms.ComboBox();
            this.lbExclusionDate3 = new System.Windows.Forms.Label();
            this.lbStartDate3 = new System.Windows.Forms.Label();
            this.dtpStartDate3 = new System.Windows.Forms.DateTimePicker();
            this.nudStartHour3 = new System.Windows.Forms.NumericUpDown();
            this.cbStopCount3 = new System.Windows.Forms.CheckBox();
            this.lbStartHour3 = new System.Windows.Forms.Label();
            this.nudCounterDigitMinNum = new System.Windows.Forms.NumericUpDown();
            this.cbFullCharCount = new System.Windows.Forms.CheckBox();
            this.lbVersionInfo = new System.Windows.Forms.Label();
            this.btTest = new System.Windows.Forms.Button();
            this.gbExclusionDate = new System.Windows.Forms.GroupBox();
            this.btEditExclusionDateC = new System.Windows.Forms.Button();
            this.btEditExclusionDateB = new System.Windows.Forms.Button();
            this.btEditExclusionDateA = new System.Windows.Forms.Button();
            this.gbCounterDigit = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartHour)).BeginInit();
            this.gbCounter1.SuspendLayout();
            this.gbCounter2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartHour2)).BeginInit();
            this.gbCounter3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartHour3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCounterDigitMinNum)).BeginInit();
            this.gbExclusionDate.SuspendLayout();
            this.gbCounterDigit.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbStartDate
            // 
            this.lbStartDate.AutoEllipsis = true;
            this.lbStartDate.AutoSize = true;
            this.lbStartDate.Location = new System.Drawing.Point(13, 25);
            this.lbStartDate.Name = "lbStartDate";
            this.lbStartDate.Size = new System.Drawing.Size(98, 12);
            this.lbStartDate.TabIndex = 0;
            this.lbStartDate.Text = "カウントの起点日時";
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Location = new System.Drawing.Point(31, 52);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(200, 19);
            this.dtpStartDate.TabIndex = 1;
            this.dtpStartDate.ValueChanged += new System.EventHandler(this.dtpStartDate_ValueChanged);
            // 
            // nudStartHour
            // 
            this.nudStartHour.Location = new System.Drawing.Point(239, 52);
            this.nudStartHour.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.nudStartHour.Name = "nudStartHour";
            this.nudStartHour.Size = new System.Drawing.Size(49, 19);
            this.nudStartHour.TabIndex = 2;
            this.nudStartHour.ValueChanged += new System.EventHandler(this.nudStartHour_ValueChanged);
            // 
            // lbStartHour
            // 
            this.lbStartHour.AutoSize = true;
            this.lbStartHour.Location = new System.Drawing.Point(294, 55);
            this.lbStartHour.Name = "lbStartHour";
            this.lbStartHour.Size = new System.Drawing.Size(17, 12);
            this.lbStartHour.TabIndex = 3;
            this.lbStartHour.Text = "時";
            // 
            // lbCsv
            // 
            this.lbCsv.AutoSize = true;
            this.lbCsv.Location = new System.Drawing.Point(12, 421);
            this.lbCsv.Name = "lbCsv";
            this.lbCsv.Size = new System.Drawing.Size(98, 12);
            this.lbCsv.TabIndex = 20;
            this.lbCsv.Text = "CSVファイル出力先";
            // 
            // lbCsvPath
            // 
            this.lbCsvPath.AutoEllipsis = true;
            this.lbCsvPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbCsvPath.Location = new System.Drawing.Point(14, 444);
            this.lbCsvPath.Name = "lbCsvPath";
            this.lbCsvPath.Size = new System.Drawing.Size(314, 19);
            this.lbCsvPath.TabIndex = 21;
            this.lbCsvPath.Text = "label1";
            // 
            // btSelectCsvPath
            // 
            this.btSelectCsvPath.Location = new System.Drawing.Point(195, 416);
            this.btSelectCsvPath.Name = "btSelectCsvPath";
            this.btSelectCsvPath.Size = new System.Drawing.Size(135, 23);
            this.btSelectCsvPath.TabIndex = 22;
            this.btSelectCsvPath.Text = "CSVファイルの場所...";
            this.btSelectCsvPath.UseVisualStyleBackColor = true;
            this.btSelectCsvPath.Click += new System.EventHandler(this.btSelectCsvPath_Click);
            // 
            // cbStopCount
            // 
            this.cbStopCount.AutoSize = true;
            this.cbStopCount.Location = new System.Drawing.Point(15, 87);
            this.cbStopCount.Name = "cbStopCount";
            this.cbStopCount.Size = new System.Drawing.Size(83, 16);
            this.cbStopCount.TabIndex = 4;
            this.cbStopCount.Text = "カウント停止";
            this.cbStopCount.UseVisualStyleBackColor = true;
            this.cbStopCount.CheckedChanged += new System.EventHandler(this.cbStopCount_CheckedChanged);
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(410, 12);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(99, 23);
            this.btOK.TabIndex = 90;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(410, 41);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(99, 23);
            this.btCancel.TabIndex = 91;
            this.btCancel.Text = "キャンセル";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // gbCounter1
            // 
            this.gbCounter1.Controls.Add(this.cbxCountDirection);
            this.gbCounter1.Controls.Add(this.lbCountDirection);
            this.gbCounter1.Controls.Add(this.cbxExclusionDate);
            this.gbCounter1.Controls.Add(this.lbExclusionDate);
            this.gbCounter1.Controls.Add(this.lbStartDate);
            this.gbCounter1.Controls.Add(this.dtpStartDate);
            this.gbCounter1.Controls.Add(this.nudStartHour);
            this.gbCounter1.Controls.Add(this.cbStopCount);
            this.gbCounter1.Controls.Add(this.lbStartHour);
            this.gbCounter1.Location = new System.Drawing.Point(12, 12);
            this.gbCounter1.Name = "gbCounter1";
            this.gbCounter1.Size = new System.Drawing.Size(320, 117);
            this.gbCounter1.TabIndex = 1;
            this.gbCounter1.TabStop = false;
            this.gbCounter1.Text = "無事故無災害カウンター [1]";
            // 
            // cbxCountDirection
            // 
            this.cbxCountDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCountDirection.FormattingEnabled = true;
            this.cbxCountDirection.Location = new System.Drawing.Point(223, 22);
            this.cbxCountDirection.Name = "cbxCountDirection";
            this.cbxCountDirection.Size = new System.Drawing.Size(88, 20);
            this.cbxCountDirection.TabIndex = 8;
            this.cbxCountDirection.SelectedIndexChanged += new System.EventHandler(this.cbxCountDirection_SelectedIndexChanged);
            // 
            // lbCountDirection
            // 
            this.lbCountDirection.AutoSize = true;
            this.lbCountDirection.Location = new System.Drawing.Point(153, 25);
            this.lbCountDirection.Name = "lbCountDirection";
            this.lbCountDirection.Size = new System.Drawing.Size(64, 12);
            this.lbCountDirection.TabIndex = 7;
            this.lbCountDirection.Text = "カウント方向";
            // 
            // cbxExclusionDate
            // 
            this.cbxExclusionDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxExclusionDate.FormattingEnabled = true;
            this.cbxExclusionDate.Location = new System.Drawing.Point(209, 85);
            this.cbxExclusionDate.Name = "cbxExclusionDate";
            this.cbxExclusionDate.Size = new System.Drawing.Size(102, 20);
            this.cbxExclusionDate.TabIndex = 6;
            this.cbxExclusionDate.SelectedIndexChanged += new System.EventHandler(this.cbxExclusionDate_SelectedIndexChanged);
            // 
            // lbExclusionDate
            // 
            this.lbExclusionDate.AutoSize = true;
            this.lbExclusionDate.Location = new System.Drawing.Point(127, 88);
            this.lbExclusionDate.Name = "lbExclusionDate";
            this.lbExclusionDate.Size = new System.Drawing.Size(76, 12);
            this.lbExclusionDate.TabIndex = 5;
            this.lbExclusionDate.Text = "カウント除外日";
            // 
            // gbCounter2
            // 
            this.gbCounter2.Controls.Add(this.cbxCountDirection2);
            this.gbCounter2.Controls.Add(this.lbCountDirection2);
            this.gbCounter2.Controls.Add(this.cbxExclusionDate2);
            this.gbCounter2.Controls.Add(this.lbExclusionDate2);
            this.gbCounter2.Controls.Add(this.lbStartDate2);
            this.gbCounter2.Controls.Add(this.dtpStartDate2);
            this.gbCounter2.Controls.Add(this.nudStartHour2);
            this.gbCounter2.Controls.Add(this.cbStopCount2);
            this.gbCounter2.Controls.Add(this.lbStartHour2);
            this.gbCounter2.Location = new System.Drawing.Point(12, 145);
            this.gbCounter2.Name = "gbCounter2";
            this.gbCounter2.Size = new System.Drawing.Size(320, 117);
            this.gbCounter2.TabIndex = 2;
            this.gbCounter2.TabStop = false;
            this.gbCounter2.Text = "無事故無災害カウンター [2]";
            // 
            // cbxCountDirection2
            // 
            this.cbxCountDirection2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCountDirection2.FormattingEnabled = true;
            this.cbxCountDirection2.Location = new System.Drawing.Point(223, 22);
            this.cbxCountDirection2.Name = "cbxCountDirection2";
            this.cbxCountDirection2.Size = new System.Drawing.Size(88, 20);
            this.cbxCountDirection2.TabIndex = 8;
            this.cbxCountDirection2.SelectedIndexChanged += new System.EventHandler(this.cbxCountDirection2_SelectedIndexChanged);
            // 
            // lbCountDirection2
            // 
            this.lbCountDirection2.AutoSize = true;
            this.lbCountDirection2.Location = new System.Drawing.Point(153, 25);
            this.lbCountDirection2.Name = "lbCountDirection2";
            this.lbCountDirection2.Size = new System.Drawing.Size(64, 12);
            this.lbCountDirection2.TabIndex = 7;
            this.lbCountDirection2.Text = "カウント方向";
            // 
            // cbxExclusionDate2
            // 
            this.cbxExclusionDate2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxExclusionDate2.FormattingEnabled = true;
            this.cbxExclusionDate2.Location = new System.Drawing.Point(209, 85);
            this.cbxExclusionDate2.Name = "cbxExclusionDate2";
            this.cbxExclusionDate2.Size = new System.Drawing.Size(102, 20);
            this.cbxExclusionDate2.TabIndex = 6;
            this.cbxExclusionDate2.SelectedIndexChanged += new System.EventHandler(this.cbxExclusionDate2_SelectedIndexChanged);
            // 
            // lbExclusionDate2
            // 
            this.lbExclusionDate2.AutoSize = true;
            this.lbExclusionDate2.Location = new System.Drawing.Point(127, 88);
            this.lbExclusionDate2.Name = "lbExclusionDate2";
            this.lbExclusionDate2.Size = new System.Drawing.Size(76, 12);
            this.lbExclusionDate2.TabIndex = 5;
            this.lbExclusionDate2.Text = "カウント除外日";
            // 
            // lbStartDate2
            // 
            this.lbStartDate2.AutoEllipsis = true;
            this.lbStartDate2.AutoSize = true;
            this.lbStartDate2.Location = new System.Drawing.Point(13, 25);
            this.lbStartDate2.Name = "lbStartDate2";
            this.lbStartDate2.Size = new System.Drawing.Size(98, 12);
            this.lbStartDate2.TabIndex = 0;
            this.lbStartDate2.Text = "カウントの起点日時";
            // 
            // dtpStartDate2
            // 
            this.dtpStartDate2.Location = new System.Drawing.Point(31, 52);
            this.dtpStartDate2.Name = "dtpStartDate2";
            this.dtpStartDate2.Size = new System.Drawing.Size(200, 19);
            this.dtpStartDate2.TabIndex = 1;
            this.dtpStartDate2.ValueChanged += new System.EventHandler(this.dtpStartDate2_ValueChanged);
            // 
            // nudStartHour2
            // 
            this.nudStartHour2.Location = new System.Drawing.Point(239, 52);
            this.nudStartHour2.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.nudStartHour2.Name = "nudStartHour2";
            this.nudStartHour2.Size = new System.Drawing.Size(49, 19);
            this.nudStartHour2.TabIndex = 2;
            this.nudStartHour2.ValueChanged += new System.EventHandler(this.nudStartHour2_ValueChanged);
            // 
            // cbStopCount2
            // 
            this.cbStopCount2.AutoSize = true;
            this.cbStopCount2.Location = new System.Drawing.Point(15, 87);
            this.cbStopCount2.Name = "cbStopCount2";
            this.cbStopCount2.Size = new System.Drawing.Size(83, 16);
            this.cbStopCount2.TabIndex = 4;
            this.cbStopCount2.Text = "カウント停止";
            this.cbStopCount2.UseVisualStyleBackColor = true;
            this.cbStopCount2.CheckedChanged += new System.EventHandler(this.cbStopCount2_CheckedChanged);
            // 
            // lbStartHour2
            // 
            this.lbStartHour2.AutoSize = true;
            this.lbStartHour2.Location = new System.Drawing.Point(294, 55);
            this.lbStartHour2.Name = "lbStartHour2";
            this.lbStartHour2.Size = new System.Drawing.Size(17, 12);
            this.lbStartHour2.TabIndex = 3;
            this.lbStartHour2.Text = "時";
            // 
            // gbCounter3
            // 
            this.gbCounter3.Controls.Add(this.cbxCountDirection3);
            this.gbCounter3.Controls.Add(this.lbCountDirection3);
            this.gbCounter3.Controls.Add(this.cbxExclusionDate3);
            this.gbCounter3.Controls.Add(this.lbExclusionDate3);
            this.gbCounter3.Controls.Add(this.lbStartDate3);
            this.gbCounter3.Controls.Add(this.dtpStartDate3);
            this.gbCounter3.Controls.Add(this.nudStartHour3);
            this.gbCounter3.Controls.Add(this.cbStopCount3);
            this.gbCounter3.Controls.Add(this.lbStartHour3);
            this.gbCounter3.Location = new System.Drawing.Point(12, 278);
            this.gbCounter3.Name = "gbCounter3";
            this.gbCounter3.Size = new System.Drawing.Size(320, 117);
            this.gbCounter3.TabIndex = 3;
            this.gbCounter3.TabStop = false;
            this.gbCounter3.Text = "無事故無災害カウンター [3]";
            // 
            // cbxCountDirection3
            // 
            this.cbxCountDirection3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCountDirection3.FormattingEnabled = true;
            this.cbxCountDirection3.Location = new System.Drawing.Point(223, 22);
            this.cbxCountDirection3.Name = "cbxCountDirection3";
            this.cbxCountDirection3.Size = new System.Drawing.Size(88, 20);
            this.cbxCountDirection3.TabIndex = 8;
            this.cbxCountDirection3.SelectedIndexChanged += new System.EventHandler(this.cbxCountDirection3_SelectedIndexChanged);
            // 
            // lbCountDirection3
            // 
            this.lbCountDirection3.AutoSize = true;
            this.lbCountDirection3.Location = new System.Drawing.Point(153, 25);
            this.lbCountDirection3.Name = "lbCountDirection3";
            this.lbCountDirection3.Size = new System.Drawing.Size(64, 12);
            this.lbCountDirection3.TabIndex = 7;
            this.lbCountDirection3.Text = "カウント方向";
            // 
            // cbxExclusionDate3
            // 
            this.cbxExclusionDate3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxExclusionDate3.FormattingEnabled = true;
            this.cbxExclusionDate3.Location = new System.Drawing.Point(209, 85);
            this.cbxExclusionDate3.Name = "cbxExclusionDate3";
            this.cbxExclusionDate3.Size = new System.Drawing.Size(102, 20);
            this.cbxExclusionDate3.TabIndex = 6;
            this.cbxExclusionDate3.SelectedIndexChanged += new System.EventHandler(this.cbxExclusionDate3_SelectedIndexChanged);
            // 
            // lbExclusionDate3
            // 
            this.lbExclusionDate3.AutoSize = true;
            this.lbExclusionDate3.Location = new System.Drawing.Point(127, 88);
            this.lbExclusionDate3.Name = "lbExclusionDate3";
            this.lbExclusionDate3.Size = new System.Drawing.Size(76, 12);
            this.lbExclusionDate3.TabIndex = 5;
            this.lbExclusionDate3.Text = "カウント除外日";
            // 
            // lbStartDate3
            // 
            this.lbStartDate3.AutoEllipsis = true;
            this.lbStartDate3.AutoSize = true;
            this.lbStartDate3.Location = new System.Drawing.Point(13, 25);
            this.lbStartDate3.Name = "lbStartDate3";
            this.lbStartDate3.Size = new System.Drawing.Size(98, 12);
            this.lbStartDate3.TabIndex = 0;
            this.lbStartDate3.Text = "カウントの起点日時";
            // 
            // dtpStartDate3
            // 
            this.dtpStartDate3.Location = new System.Drawing.Point(31, 52);
            this.dtpStartDate3.Name = "dtpStartDate3";
            this.dtpStartDate3.Size = new System.Drawing.Size(200, 19);
            this.dtpStartDate3.TabIndex = 1;
            this.dtpStartDate3.ValueChanged += new System.EventHandler(this.dtpStartDate3_ValueChanged);
            // 
            // nudStartHour3
            // 
            this.nudStartHour3.Location = new System.Drawing.Point(239, 52);
            this.nudStartHour3.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.nudStartHour3.Name = "nudStartHour3";
            this.nudStartHour3.Size = new System.Drawing.Size(49, 19);
            this.nudStartHour3.TabIndex = 2;
            this.nudStartHour3.ValueChanged += new System.EventHandler(this.nudStartHour3_ValueChanged);
            // 
            // cbStopCount3
            // 
            this.cbStopCount3.AutoSize = true;
            this.cbStopCount3.Location = new System.Drawing.Point(15, 87);
            this.cbStopCount3.Name = "cbStopCount3";
            this.cbStopCount3.Size = new System.Drawing.Size(83, 16);
            this.cbStopCount3.TabIndex = 4;
            this.cbStopCount3.Text = "カウント停止";
            this.cbStopCount3.UseVisualStyleBackColor = true;
            this.cbStopCount3.CheckedChanged += new System.EventHandler(this.cbStopCount3_CheckedChanged);
            // 
            // lbStartHour3
            // 
            this.lbStartHour3.AutoSize = true;
            this.lbStartHour3.Location = new System.Drawing.Point(294, 55);
            this.lbStartHour3.Name = "lbStartHour3";
            this.lbStartHour3.Size = new System.Drawing.Size(17, 12);
            this.lbStartHour3.TabIndex = 3;
            this.lbStartHour3.Text = "時";
            // 
            // nudCounterDigitMinNum
            // 
            this.nudCounterDigitMinNum.Location = new System.Drawing.Point(20, 31);
            this.nudCounterDigitMinNum.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudCounterDigitMinNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudCounterDigitMinNum.Name = "nudCounterDigitMinNum";
            this.nudCounterDigitMinNum.Size = new System.Drawing.Size(49, 19);
            this.nudCounterDigitMinNum.TabIndex = 36;
            this.nudCounterDigitMinNum.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudCounterDigitMinNum.ValueChanged += new System.EventHandler(this.nudCounterDigitMinNum_ValueChanged);
            // 
            // cbFullCharCount
            // 
            this.cbFullCharCount.AutoSize = true;
            this.cbFullCharCount.Location = new System.Drawing.Point(20, 67);
            this.cbFullCharCount.Name = "cbFullCharCount";
            this.cbFullCharCount.Size = new System.Drawing.Size(106, 16);
            this.cbFullCharCount.TabIndex = 37;
            this.cbFullCharCount.Text = "全角文字で出力";
            this.cbFullCharCount.UseVisualStyleBackColor = true;
            this.cbFullCharCount.CheckedChanged += new System.EventHandler(this.cbFullCharCount_CheckedChanged);
            // 
            // lbVersionInfo
            // 
            this.lbVersionInfo.AutoSize = true;
            this.lbVersionInfo.Location = new System.Drawing.Point(348, 416);
            this.lbVersionInfo.Name = "lbVersionInfo";
            this.lbVersionInfo.Size = new System.Drawing.Size(63, 12);
            this.lbVersionInfo.TabIndex = 38;
            this.lbVersionInfo.Text = "VersionInfo";
            // 
            // btTest
            // 
            this.btTest.Location = new System.Drawing.Point(434, 70);
            this.btTest.Name = "btTest";
            this.btTest.Size = new System.Drawing.Size(75, 23);
            this.btTest.TabIndex = 92;
            this.btTest.Text = "テスト";
            this.btTest.UseVisualStyleBackColor = true;
            this.btTest.Visible = false;
            this.btTest.Click += new System.EventHandler(this.btTest_Click);
            // 
            // gbExclusionDate
            // 
            this.gbExclusionDate.Controls.Add(this.btEditExclusionDateC);
            this.gbExclusionDate.Controls.Add(this.btEditExclusionDateB);
            this.gbExclusionDate.Controls.Add(this.btEditExclusionDateA);
            this.gbExclusionDate.Location = new System.Drawing.Point(350, 130);
            this.gbExclusionDate.Name = "gbExclusionDate";
            this.gbExclusionDate.Size = new System.Drawing.Size(159, 120);
            this.gbExclusionDate.TabIndex = 4;
            this.gbExclusionDate.TabStop = false;
            this.gbExclusionDate.Text = "カウント除外日の設定";
            // 
            // btEditExclusionDateC
            // 
            this.btEditExclusionDateC.Location = new System.Drawing.Point(34, 83);
            this.btEditExclusionDateC.Name = "btEditExclusionDateC";
            this.btEditExclusionDateC.Size = new System.Drawing.Size(90, 23);
            this.btEditExclusionDateC.TabIndex = 2;
            this.btEditExclusionDateC.Text = "除外日設定C";
            this.btEditExclusionDateC.UseVisualStyleBackColor = true;
            this.btEditExclusionDateC.Click += new System.EventHandler(this.btEditExclusionDateC_Click);
            // 
            // btEditExclusionDateB
            // 
            this.btEditExclusionDateB.Location = new System.Drawing.Point(34, 54);
            this.btEditExclusionDateB.Name = "btEditExclusionDateB";
            this.btEditExclusionDateB.Size = new System.Drawing.Size(90, 23);
            this.btEditExclusionDateB.TabIndex = 1;
            this.btEditExclusionDateB.Text = "除外日設定B";
            this.btEditExclusionDateB.UseVisualStyleBackColor = true;
            this.btEditExclusionDateB.Click += new System.EventHandler(this.btEditExclusionDateB_Click);
            // 
            // btEditExclusionDateA
            // 
            this.btEditExclusionDateA.Location = new System.Drawing.Point(34, 25);
            this.btEditExclusionDateA.Name = "btEditExclusionDateA";
            this.btEditExclusionDateA.Size = new System.Drawing.Size(90, 23);
            this.btEditExclusionDateA.TabIndex = 0;
            this.btEditExclusionDateA.Text = "除外日設定A";
            this.btEditExclusionDateA.UseVisualStyleBackColor = true;
            this.btEditExclusionDateA.Click += new System.EventHandler(this.btEditExclusionDateA_Click);
            // 
            // gbCounterDigit
            // 
            this.gbCounterDigit.Controls.Add(this.nudCounterDigitMinNum);
            this.gbCounterDigit.Controls.Add(this.cbFullCharCount);
            this.gbCounterDigit.Location = new System.Drawing.Point(350, 295);
            this.gbCounterDigit.Name = "gbCounterDigit";
            this.gbCounterDigit.Size = new System.Drawing.Size(162, 100);
            this.gbCounterDigit.TabIndex = 53;
            this.gbCounterDigit.TabStop = false;
            this.gbCounterDigit.Text = "カウントの出力最小桁数";
            // 
            // W_Dialog_SetAnzenParameter
            // 
            this.AcceptButton = this.btOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(524, 481);
            this.Controls.Add(this.gbCounterDigit);
            this.Controls.Add(this.gbExclusionDate);
            this.Controls.Add(this.btTest);
            this.Controls.Add(this.lbVersionInfo);
            this.Controls.Add(this.gbCounter3);
            this.Controls.Add(this.gbCounter2);
            this.Controls.Add(this.gbCounter1);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btSelectCsvPath);
            this.Controls.Add(this.lbCsvPath);
            this.Controls.Add(this.lbCsv);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "W_Dialog_SetAnzenParameter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "無事故無災害日数の設定";
            ((System.ComponentModel.ISupportInitialize)(this.nudStartHour)).EndInit();
            this.gbCounter1.ResumeLayout(false);
            this.gbCounter1.PerformLayout();
            this.gbCounter2.ResumeLayout(false);
            this.gbCounter2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartHour2)).EndInit();
            this.gbCounter3.ResumeLayout(false);
            this.gbCounter3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartHour3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCounterDigitMinNum)).EndInit();
            this.gbExclusionDate.ResumeLayout(false);
            this.gbCounterDigit.ResumeLayout(false);
            this.gbCounterDigit.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Designer container for non-control components; Dispose releases it when set.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbStartDate;
        private System.Windows.Forms.DateTimePicker dtpStartDate;
        /// <summary>
        /// Designer range 0 to 23, which bounds the hour passed to mSetStartDateTime; the same
        /// holds for nudStartHour2 and nudStartHour3.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudStartHour;
        private System.Windows.Forms.Label lbStartHour;
        private System.Windows.Forms.Label lbCsv;
        /// <summary>
        /// Shows the CSV path from AnzenParams; btSelectCsvPath reads its Text to preset the save
        /// dialog's folder and file name.
        /// </summary>
        private System.Windows.Forms.Label lbCsvPath;
        private System.Windows.Forms.Button btSelectCsvPath;
        private System.Windows.Forms.CheckBox cbStopCount;
        /// <summary>
        /// Set as the form's AcceptButton, so Enter runs the rooted-path check in btOK_Click.
        /// </summary>
        private System.Windows.Forms.Button btOK;
        /// <summary>
        /// Set as the form's CancelButton with DialogResult Cancel, so Escape or a click closes the
        /// dialog with no handler.
        /// </summary>
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.GroupBox gbCounter1;
        private System.Windows.Forms.GroupBox gbCounter2;
        private System.Windows.Forms.Label lbStartDate2;
        private System.Windows.Forms.DateTimePicker dtpStartDate2;
        private System.Windows.Forms.NumericUpDown nudStartHour2;
        private System.Windows.Forms.CheckBox cbStopCount2;
        private System.Windows.Forms.Label lbStartHour2;
        private System.Windows.Forms.GroupBox gbCounter3;
        private System.Windows.Forms.Label lbStartDate3;
        private System.Windows.Forms.DateTimePicker dtpStartDate3;
        private System.Windows.Forms.NumericUpDown nudStartHour3;
        private System.Windows.Forms.CheckBox cbStopCount3;
        private System.Windows.Forms.Label lbStartHour3;
        /// <summary>
        /// Limited to 1 to 5 by the designer, with a start value of 1 set before its change handler
        /// is attached.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudCounterDigitMinNum;
        private System.Windows.Forms.CheckBox cbFullCharCount;
        private System.Windows.Forms.Label lbVersionInfo;
        /// <summary>
        /// Hidden by the designer, so its click handler cannot be reached from the form as laid
        /// out.
        /// </summary>
        private System.Windows.Forms.Button btTest;
        private System.Windows.Forms.ComboBox cbxExclusionDate;
        private System.Windows.Forms.Label lbExclusionDate;
        private System.Windows.Forms.ComboBox cbxExclusionDate2;
        private System.Windows.Forms.Label lbExclusionDate2;
        private System.Windows.Forms.ComboBox cbxExclusionDate3;
        private System.Windows.Forms.Label lbExclusionDate3;
        /// <summary>
        /// Holds the three edit buttons and is hidden entirely when
        /// SwitchFuse.bDISABLE_EXCLUSIONDATE is set.
        /// </summary>
        private System.Windows.Forms.GroupBox gbExclusionDate;
        private System.Windows.Forms.Button btEditExclusionDateC;
        private System.Windows.Forms.Button btEditExclusionDateB;
        private System.Windows.Forms.Button btEditExclusionDateA;
        /// <summary>
        /// Drop-down-list style, so only the two built entries can be chosen and the selection
        /// handler always gets one of them or -1.
        /// </summary>
        private System.Windows.Forms.ComboBox cbxCountDirection;
        private System.Windows.Forms.Label lbCountDirection;
        private System.Windows.Forms.ComboBox cbxCountDirection2;
        private System.Windows.Forms.Label lbCountDirection2;
        private System.Windows.Forms.ComboBox cbxCountDirection3;
        private System.Windows.Forms.Label lbCountDirection3;
        private System.Windows.Forms.GroupBox gbCounterDigit;

    }
}
