namespace MelriTix
{
    partial class ExclusionDate
    {
        private System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            this.ehElemHostCal = new System.Windows.Forms.Integration.ElementHost();
            this.btImport = new System.Windows.Forms.Button();
            this.lbCalendarTitle = new System.Windows.Forms.Label();
            this.tbCalendarTitle = new System.Windows.Forms.TextBox();
            this.btExport = new System.Windows.Forms.Button();
            this.btResetAll = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.pbxExclusionCal = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbxExclusionCal)).BeginInit();
            this.SuspendLayout();
            // 
            // ehElemHostCal
            // 
            this.ehElemHostCal.Location = new System.Drawing.Point(388, 86);
            this.ehElemHostCal.Name = "ehElemHostCal";
            this.ehElemHostCal.Size = new System.Drawing.Size(480, 300);
            this.ehElemHostCal.TabIndex = 3;
            this.ehElemHostCal.Text = "elementHost1";
            this.ehElemHostCal.Child = null;
            // 
            // btImport
            // 
            this.btImport.Location = new System.Drawing.Point(12, 392);
            this.btImport.Name = "btImport";
            this.btImport.Size = new System.Drawing.Size(134, 23);
            this.btImport.TabIndex = 10;
            this.btImport.Text = "インポート(&I)";
            this.btImport.UseVisualStyleBackColor = true;
            this.btImport.Click += new System.EventHandler(this.btImport_Click);
            // 
            // lbCalendarTitle
            // 
            this.lbCalendarTitle.AutoSize = true;
            this.lbCalendarTitle.Location = new System.Drawing.Point(13, 13);
            this.lbCalendarTitle.Name = "lbCalendarTitle";
            this.lbCalendarTitle.Size = new System.Drawing.Size(29, 12);
            this.lbCalendarTitle.TabIndex = 1;
            this.lbCalendarTitle.Text = "説明";
            // 
            // tbCalendarTitle
            // 
            this.tbCalendarTitle.Location = new System.Drawing.Point(57, 10);
            this.tbCalendarTitle.Name = "tbCalendarTitle";
            this.tbCalendarTitle.Size = new System.Drawing.Size(255, 19);
            this.tbCalendarTitle.TabIndex = 2;
            // 
            // btExport
            // 
            this.btExport.Location = new System.Drawing.Point(152, 392);
            this.btExport.Name = "btExport";
            this.btExport.Size = new System.Drawing.Size(134, 23);
            this.btExport.TabIndex = 11;
            this.btExport.Text = "エクスポート(&E)";
            this.btExport.UseVisualStyleBackColor = true;
            this.btExport.Click += new System.EventHandler(this.btExport_Click);
            // 
            // btResetAll
            // 
            this.btResetAll.Location = new System.Drawing.Point(358, 8);
            this.btResetAll.Name = "btResetAll";
            this.btResetAll.Size = new System.Drawing.Size(134, 23);
            this.btResetAll.TabIndex = 12;
            this.btResetAll.Text = "全てリセット(&R)";
            this.btResetAll.UseVisualStyleBackColor = true;
            this.btResetAll.Click += new System.EventHandler(this.btResetAll_Click);
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(304, 392);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(91, 23);
            this.btOK.TabIndex = 13;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(401, 392);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(91, 23);
            this.btCancel.TabIndex = 14;
            this.btCancel.Text = "キャンセル";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // pbxExclusionCal
            // 
            this.pbxExclusionCal.Location = new System.Drawing.Point(15, 52);
            this.pbxExclusionCal.Name = "pbxExclusionCal";
            this.pbxExclusionCal.Size = new System.Drawing.Size(477, 319);
            this.pbxExclusionCal.TabIndex = 15;
            this.pbxExclusionCal.TabStop = false;
            this.pbxExclusionCal.Paint += new System.Windows.Forms.PaintEventHandler(this.pbxExclusionCal_Paint);
            this.pbxExclusionCal.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pbxExclusionCal_MouseClick);
            this.pbxExclusionCal.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbxExclusionCal_MouseDown);
            // 
            // ExclusionDate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(504, 427);
            this.Controls.Add(this.pbxExclusionCal);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btResetAll);
            this.Controls.Add(this.btExport);
            this.Controls.Add(this.tbCalendarTitle);
            this.Controls.Add(this.lbCalendarTitle);
            this.Controls.Add(this.btImport);
            this.Controls.Add(this.ehElemHostCal);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExclusionDate";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "カウント除外日の設定（_）";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExclusionDate_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pbxExclusionCal)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Integration.ElementHost ehElemHostCal;
        private System.Windows.Forms.Button btImport;
        private System.Windows.Forms.Label lbCalendarTitle;
        private System.Windows.Forms.TextBox tbCalendarTitle;
        private System.Windows.Forms.Button btExport;
        private System.Windows.Forms.Button btResetAll;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.PictureBox pbxExclusionCal;
    }
}
