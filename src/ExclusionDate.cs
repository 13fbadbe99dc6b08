/*
 * Runs a modal dialog for editing a CountExclusionList. mPrepare copies the caller's list into a
 * working list and into a snapshot, the calendar edits the working list directly, and
 * mGetNewExclusionList reads back the title text box before returning a copy. The calendar is
 * built over the working list and the picture box, so that list must stay the same object;
 * prepare, reset and import all change it in place. The calendar requests repaints through
 * eRequireDraw, and the picture box's Paint event draws it. A close that leaves DialogResult as
 * Cancel compares the working list with the snapshot and asks before discarding changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MelriTix.OriginalCalendar;
using System.Xml.Serialization;
using System.IO;

using Lorrabex.Tools;

namespace MelriTix
{
    public partial class ExclusionDate : Form
    {
        /// <summary>
        /// Snapshot of the list as passed to mPrepare, used only to detect edits when closing.
        /// </summary>
        private CountExclusionList ExclusionList_Old;
        /// <summary>
        /// Working list shared with Cal; edits made by clicking the calendar land here.
        /// </summary>
        private CountExclusionList ExclusionList;

        private OriginalCalendar.OriginalCalendar Cal;

        
        private void _mInitialize()
        {
            this.ExclusionList_Old = new CountExclusionList();
            this.ExclusionList = new CountExclusionList();

            this._mCreateExclusionCalendar();
        }

        private void _mFinalize()
        {
            this.ExclusionList_Old = null;
            this.ExclusionList = null;

            this.Cal = null;
        }

        //----------------------------------------
        public ExclusionDate()
        {
            InitializeComponent();

            this._mInitialize();

        }
        //----------------------------------------

        public void Dispose()
        {
            // Runs the designer's Dispose(bool) override, which calls _mFinalize before disposing
            // components.
            this.Dispose(true);
        }

        private int _mCreateExclusionCalendar()
        {
            // The calendar keeps the list object it is given here, which is why later code copies
            // data into that object instead of assigning a new list.
            this.Cal = new OriginalCalendar.OriginalCalendar(this.ExclusionList, this.pbxExclusionCal);

            this.Cal.eRequireDraw += new ExDelegate.deleCallback(this._mRequired_CalendarDraw);

            return 0;
        }

        private int _mResetAll()
        {
            // The default button is No, so pressing Enter does not reset. Returns 1 when declined,
            // and 0 after the title and dates are cleared and the controls refreshed.
            if (DialogResult.Yes != MessageBox.Show("現在設定されている除外日が全てリセットされます。続行しますか？",
                "確認", MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2))
            {
                return 1; // do not reset.
            }

            this.ExclusionList.mResetAll();
            this._mSetExclusionListToControl();
            return 0;
        }

        private int _mSetExclusionListToControl()
        {
            this.tbCalendarTitle.Text = this.ExclusionList.mGetTitle();
            this.Cal.mUpdateCalendar();

            return 0;
        }

        private int _mSetNewExclusionListFromControl()
        {
            this.ExclusionList.mSetTitle(this.tbCalendarTitle.Text);

            return 0;
        }



        /// <summary>
        /// Returns 0 after a successful import and 1 when the user declines or cancels the file
        /// dialog. It returns 2 when loading fails, after showing a message chosen by
        /// mLoadFromFile's code: 1 for a general failure, 2 for an unsupported version.
        /// </summary>
        private int _mImport()
        {
            // The user confirms before a file is chosen. A failed load after this leaves the dates
            // as they were.
            if (DialogResult.Yes != MessageBox.Show("カウント除外日のインポートを行うと現在設定されている除外日がクリアされます。続行しますか？",
                "確認", MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2))
            {
                return 1; // do not reset.
            }
            string strFilePath = "";

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "NADEXカウント除外日リストファイル( *.nexex )|*.nexex|全てのファイル( *.* )|*.*";
            ofd.FilterIndex = 1;
            ofd.RestoreDirectory = true;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                string strFile = ofd.FileName;
                if (strFile != "")
                {
                    strFilePath = strFile;
                }
            }
            ofd.Dispose();

            if (strFilePath == "")
            {
                // canceled
                return 1;
            }

            int iRet = this.ExclusionList.mLoadFromFile(strFilePath);
            if (iRet != 0)
            {
                if (iRet == 1)
                {
                    MessageBox.Show("ファイルのロードに失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (iRet == 2)
                {
                    MessageBox.Show("ファイルのロードに失敗しました。このファイルのバージョンには対応していません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    Debug.mWriteComment(Debug.enSpace.With_Error, "ExclusionDate._mImport File version error.");
                }

                return 2;
            }

            this._mSetExclusionListToControl();


            return 0;
        }

        private int _mExport()
        {
            string strFilePath = "";

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "NADEXカウント除外日リストファイル( *.nexex )|*.nexex|全てのファイル( *.* )|*.*";
            sfd.FilterIndex = 1;

            sfd.FileName = "NewFile";
            sfd.RestoreDirectory = true;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                string strFilePathNew = sfd.FileName;
                if (strFilePathNew != "")
                {
                    strFilePath = strFilePathNew;
                }
            }
            sfd.Dispose();

            if (strFilePath == "")
            {
                // canceled
                return 1;
            }

            // The title text box is read back first, so the saved file carries the title currently
            // shown.
            this._mSetNewExclusionListFromControl();
            if (this.ExclusionList.mSaveToFile(strFilePath) != 0)
            {
                MessageBox.Show("ファイルの保存に失敗しました。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 2;
            }

            return 0;
        }

        /// <summary>
        /// Returns 0 when the working list equals the snapshot and 1 otherwise.
        /// </summary>
        private int _mCheckModify()
        {
            if (this.ExclusionList.mConfirmEqual(this.ExclusionList_Old))
            {
                return 0;
            }

            return 1;
        }

        private void _mRequired_CalendarDraw()
        {
            // Refresh repaints at once, which raises pbxExclusionCal_Paint and so Cal.mDraw.
            this.pbxExclusionCal.Refresh();
            return;
        }



        /// <summary>
        /// The controls are filled before the snapshot is taken. The working list and the snapshot
        /// are copied from the same input, so the snapshot matches what the controls were loaded
        /// from.
        /// </summary>
        public int mPrepare(string strTitle, CountExclusionList InCountExclusionList)
        {
            this.Text = strTitle;

            this.ExclusionList.mCopy(InCountExclusionList);

            this._mSetExclusionListToControl();

            this.ExclusionList_Old.mCopy(InCountExclusionList);

            return 0;
        }

        /// <summary>
        /// Returns a new object rather than the working list, so the caller's result does not share
        /// a list container with the dialog.
        /// </summary>
        public CountExclusionList mGetNewExclusionList()
        {

            this._mSetNewExclusionListFromControl();
            return new CountExclusionList(this.ExclusionList);
        }



        private void btResetAll_Click(object sender, EventArgs e)
        {
            this._mResetAll();

        }

        private void btImport_Click(object sender, EventArgs e)
        {
            this._mImport();
        }

        private void btExport_Click(object sender, EventArgs e)
        {
            this._mExport();
        }

        private void pbxExclusionCal_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the left button reaches the calendar; a click and a press are forwarded
            // separately, each tagged with its kind.
            if (e.Button == MouseButtons.Left)
            {
                this.Cal.mClicked(e.X, e.Y, OriginalCalendar.CalClickKind.MouseClick);
            }
        }

        private void pbxExclusionCal_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Cal.mClicked(e.X, e.Y, OriginalCalendar.CalClickKind.MouseDown);
            }
        }

        private void pbxExclusionCal_Paint(object sender, PaintEventArgs e)
        {
            this.Cal.mDraw(e.Graphics);
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void ExclusionDate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close that leaves DialogResult as Cancel triggers the change check, and the
            // title is read back first so title edits count as changes. Any answer other than Yes
            // sets e.Cancel and keeps the dialog open.
            if (this.DialogResult == System.Windows.Forms.DialogResult.Cancel)
            {
                this._mSetNewExclusionListFromControl();
                if (this._mCheckModify() != 0)
                {
                    // check changes
                    if (MessageBox.Show("現在編集中の除外日設定は破棄されます。ウインドウを閉じますか？",
               "確認", MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2)
               != System.Windows.Forms.DialogResult.Yes)
                    {
                        e.Cancel = true;
                    }
                }
            }
            return;
        }
    }
}
