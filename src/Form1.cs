/*
 * Runs the program as a notification-area icon. At start-up it loads the saved parameters and
 * three exclusion-date lists, then starts a day counter with them. A timer polls the counter's
 * status and shows a balloon when the status changes. The tray menu opens a settings dialog; an
 * accepted result is copied into the shared parameter object, saved, and used to rebuild the
 * counter from freshly loaded lists. mPrepare must run once after construction before the timer
 * does anything, and exit stops the timer, releases the counter and parameters, and ends the
 * message loop.
 */
namespace MelriTix
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Lorrabex.Tools;

    public class Form1 : Form
    {
        /// <summary>
        /// インスタンス変数。無事故無災害日数パラメータ。
        /// </summary>
        private AnzenParameter  apAnzenParams = null;

        /// <summary>
        /// インスタンス変数。無事故無災害日数計算インスタンス
        /// </summary>
        private AnzenCounter    acAnzenCounter = null;

        /// <summary>
        /// インスタンス変数。日数計算インスタンスのステータス
        /// </summary>
        private int iCurrentAnzenCounterStatus = 0;

        /// <summary>
        /// インスタンス変数。設定ウィンドウが開いているとき、これがtrueになる。
        /// </summary>
        private bool bSettingWindowShowing = false;
        
        /// <summary>
        /// Owns the tray icon, context menu and timer created in InitializeComponent, so Dispose
        /// releases all three through it.
        /// </summary>
        private IContainer   components;
        private NotifyIcon          niNotifyIcon;
        private ContextMenuStrip    cmsContextMenu;
        private ToolStripMenuItem   tsmiSetAnzenParameter;
        private ToolStripSeparator  toolStripSeparator1;
        private ToolStripMenuItem   tsmiExit;
        private Timer               timerTimer;

        /// <summary>
        /// 
        /// コンストラクタ
        /// 
        /// </summary>
        public Form1()
        {
            // Creates the tray icon, menu and timer; the icon is already visible here, showing
            // placeholder text until mPrepare sets it.
            this.InitializeComponent();
            _mInitialize();
        }

        /// <summary>
        /// 
        /// インスタンス変数初期化
        /// 
        /// </summary>
        private void _mInitialize()
        {
            apAnzenParams = null;
            acAnzenCounter = null;
            iCurrentAnzenCounterStatus = 0;
            bSettingWindowShowing = false;
        }

        /// <summary>
        /// Disposes the counter before the parameters and nulls each reference, so a second call,
        /// as happens when exit and Dispose both run it, skips what was already released.
        /// </summary>
        private void _mFinalize()
        {
            if (acAnzenCounter != null)
            {
                acAnzenCounter.Dispose();
                acAnzenCounter = null;
            }

            if (apAnzenParams != null)
            {
                apAnzenParams.Dispose();
                apAnzenParams = null;
            }
        }

        /// <summary>
        /// Maps each of the three exclusion sets to a fixed XML file under the application data
        /// folder, e.g. Set_B gives the data folder plus \ExclusionSetB.xml; start-up and the
        /// settings dialog use this same mapping, so both read the same files.
        /// </summary>
        private string _mGetExclusionListFilePath(CountExclusionDateSet set)
        {
            string  strDir = AppFilePath.mGetApplicationDataPath();

            if   (set == CountExclusionDateSet.Set_A)
            {
                return strDir + "\\ExclusionSetA.xml";
            }
            else if (set == CountExclusionDateSet.Set_B)
            {
                return strDir + "\\ExclusionSetB.xml";
            }
            else if (set == CountExclusionDateSet.Set_C)
            {
                return strDir + "\\ExclusionSetC.xml";
            }
                
            // Any other set value is logged and yields an empty path.
            Debug.mWriteComment(Debug.enSpace.Form, "Form1._mGetExclusionListFilePath CountExclusionDateSet is error-> " + set.ToString());
            return "";
        }

        /// <summary>
        /// 
        /// 「起動」のための処理実施。チェックと必要なインスタンス生成、開始処理実施。
        /// 
        /// [関数引数]
        ///        なし
        /// 
        /// [戻り値]
        ///        0        成功
        ///        1        失敗
        /// 
        /// [その他]
        /// 
        /// </summary>
        public int mPrepare()
        {
            // The application name becomes the tray tooltip and, through niNotifyIcon.Text, the
            // title of every later balloon.
            niNotifyIcon.Text = VersionInfo.mGetAppName();

            apAnzenParams = new AnzenParameter();

            // A non-zero load result aborts start-up before any counter exists, so the timer is
            // never enabled and no tick ever runs.
            if   (apAnzenParams.mLoadFromFile() != 0)
            {
                MessageBox.Show("設定ファイルの読み込みに失敗しました。", "エラー");
                return 1;
            }

            // The three list loads are not checked; each list object is handed to the counter as
            // loaded.
            CountExclusionList cel1 = new CountExclusionList();
            cel1.mLoadFromFile(_mGetExclusionListFilePath(CountExclusionDateSet.Set_A));
            CountExclusionList cel2 = new CountExclusionList();
            cel2.mLoadFromFile(_mGetExclusionListFilePath(CountExclusionDateSet.Set_B));
            CountExclusionList cel3 = new CountExclusionList();
            cel3.mLoadFromFile(_mGetExclusionListFilePath(CountExclusionDateSet.Set_C));

            acAnzenCounter = new AnzenCounter();

            if (acAnzenCounter.mPrepareAndStart(apAnzenParams, cel1, cel2, cel3) != 0)
            {
                MessageBox.Show("日数カウントの開始に失敗しました。", "エラー");
                return 1;
            }
            
            // Polling starts only after both the parameter load and the counter start returned 0.
            timerTimer.Enabled = true;
            
            return 0;
        }

        /// <summary>
        /// 
        /// インターバルタイマ時間経過してからの処理
        /// 
        /// </summary>
        private void timerTimer_Tick(object sender, EventArgs e)
        {
            // Turning the timer off for the body and back on at the end restarts the 1200 ms
            // interval from when the handler finishes.
            timerTimer.Enabled = false;

            if (acAnzenCounter != null)
            {
                int iStatus = acAnzenCounter.mGetStatus();

                // Only a change triggers a balloon, and the stored status starts at 0: statuses 0,
                // 1, 1, 0 give no balloon, a failure warning, nothing, then a success notice.
                if   (iStatus != iCurrentAnzenCounterStatus)
                {
                    if   (iStatus == 0)
                    {
                        niNotifyIcon.ShowBalloonTip(20000, niNotifyIcon.Text, "CSVファイルの書き込みに成功しました", ToolTipIcon.Info);
                    }
                    else if (iStatus == 1)
                    {
                        niNotifyIcon.ShowBalloonTip(20000, niNotifyIcon.Text, "CSVファイルの書き込みに失敗しました", ToolTipIcon.Warning);
                    }
                    
                    // Values other than 0 and 1 show no balloon but are still recorded, so a later
                    // return to 0 or 1 counts as a change.
                    iCurrentAnzenCounterStatus = iStatus;
                }
            }
            
            timerTimer.Enabled = true;
        }

        /// <summary>
        /// 
        /// コンテキストメニュー「無事故無災害日数の設定をおこないます」選択後
        /// 
        /// </summary>
        private void tsmiSetAnzenParameter_Click(object sender, EventArgs e)
        {
            // The flag makes a second menu click while the dialog is open return at once instead
            // of opening another dialog.
            if (bSettingWindowShowing == true)
            {
                return;
            }

            bSettingWindowShowing = true;

            W_Dialog_SetAnzenParameter  dlg = new W_Dialog_SetAnzenParameter();
            dlg.mPrepare(_mGetExclusionListFilePath(CountExclusionDateSet.Set_A), _mGetExclusionListFilePath(CountExclusionDateSet.Set_B), _mGetExclusionListFilePath(CountExclusionDateSet.Set_C), apAnzenParams);

            // Only OK changes anything; any other result just disposes the dialog and clears the
            // flag.
            if   (dlg.ShowDialog() == DialogResult.OK)
            {
                AnzenParameter apBuffer = dlg.mGetAnzenParameter();
                // Copying into the existing object keeps this form's parameter instance, the one
                // passed to the new counter and freed by _mFinalize, and saving it makes the
                // change survive a restart.
                apAnzenParams.mCopy(apBuffer);
                apAnzenParams.mSaveToFile();
                
                // The counter is rebuilt only if start-up created one, with lists re-read from the
                // same files whose paths the dialog was given.
                if (acAnzenCounter != null)
                {
                    CountExclusionList cel1 = new CountExclusionList();
                    cel1.mLoadFromFile(_mGetExclusionListFilePath(CountExclusionDateSet.Set_A));
                    CountExclusionList cel2= new CountExclusionList();
                    cel2.mLoadFromFile(_mGetExclusionListFilePath(CountExclusionDateSet.Set_B));
                    CountExclusionList cel3 = new CountExclusionList();
                    cel3.mLoadFromFile(_mGetExclusionListFilePath(CountExclusionDateSet.Set_C));
                    
                    // The old counter is disposed before its replacement starts with the updated
                    // parameters.
                    acAnzenCounter.Dispose();
                    acAnzenCounter = new AnzenCounter();

                    acAnzenCounter.mPrepareAndStart(apAnzenParams, cel1, cel2, cel3);
                }
            }
            
            dlg.Dispose();
            dlg = null;
            
            bSettingWindowShowing = false;
        }

        /// <summary>
        /// 
        /// コンテキストメニュー「終了する」選択後
        /// 
        /// </summary>
        private void tsmiExit_Click(object sender, EventArgs e)
        {
            // Hiding the icon first takes it out of the notification area before the process ends.
            niNotifyIcon.Visible = false;
            // Stopping the timer keeps ticks from polling the counter while it is being released.
            timerTimer.Enabled = false;
            
            if (acAnzenCounter != null)
            {
                acAnzenCounter.Dispose();
                acAnzenCounter = null;
            }

            this._mFinalize();

            // Ends the Application.Run loop started in Main.
            Application.Exit();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Runs regardless of disposing, and its null checks make it do nothing if exit already
            // released everything.
            _mFinalize();
            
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.niNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmsContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiSetAnzenParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.timerTimer = new System.Windows.Forms.Timer(this.components);
            this.cmsContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // niNotifyIcon
            // 
            this.niNotifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.niNotifyIcon.ContextMenuStrip = this.cmsContextMenu;
            this.niNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("niNotifyIcon.Icon")));
            this.niNotifyIcon.Text = "_";
            this.niNotifyIcon.Visible = true;
            // 
            // cmsContextMenu
            // 
            this.cmsContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSetAnzenParameter,
            this.toolStripSeparator1,
            this.tsmiExit});
            this.cmsContextMenu.Name = "cmsContextMenu";
            this.cmsContextMenu.Size = new System.Drawing.Size(214, 54);
            // 
            // tsmiSetAnzenParameter
            // 
            this.tsmiSetAnzenParameter.Name = "tsmiSetAnzenParameter";
            this.tsmiSetAnzenParameter.Size = new System.Drawing.Size(213, 22);
            this.tsmiSetAnzenParameter.Text = "無事故無災害日数の設定...";
            this.tsmiSetAnzenParameter.Click += new System.EventHandler(this.tsmiSetAnzenParameter_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(210, 6);
            // 
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Size = new System.Drawing.Size(213, 22);
            this.tsmiExit.Text = "終了";
            this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
            // 
            // timerTimer
            // 
            this.timerTimer.Interval = 1200;
            this.timerTimer.Tick += new System.EventHandler(this.timerTimer_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Name = "Form1";
            this.ShowInTaskbar = false;
            this.Text = "Form1";
            this.cmsContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
