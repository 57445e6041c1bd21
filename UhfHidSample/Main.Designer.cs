namespace UhfHidSample
{
    partial class Main
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.BtInventory = new System.Windows.Forms.Button();
            this.RichTBShow = new System.Windows.Forms.RichTextBox();
            this.BtReadTid = new System.Windows.Forms.Button();
            this.BtReadUser = new System.Windows.Forms.Button();
            this.BtWriteUser = new System.Windows.Forms.Button();
            this.BtVersion = new System.Windows.Forms.Button();
            this.BtClear = new System.Windows.Forms.Button();
            this.BtSettings = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // BtInventory
            // 
            this.BtInventory.Location = new System.Drawing.Point(12, 12);
            this.BtInventory.Name = "BtInventory";
            this.BtInventory.Size = new System.Drawing.Size(75, 23);
            this.BtInventory.TabIndex = 0;
            this.BtInventory.Text = "inventory";
            this.BtInventory.UseVisualStyleBackColor = true;
            this.BtInventory.Click += new System.EventHandler(this.BtInventory_Click);
            // 
            // RichTBShow
            // 
            this.RichTBShow.Location = new System.Drawing.Point(12, 41);
            this.RichTBShow.Name = "RichTBShow";
            this.RichTBShow.Size = new System.Drawing.Size(525, 278);
            this.RichTBShow.TabIndex = 4;
            this.RichTBShow.Text = "";
            // 
            // BtReadTid
            // 
            this.BtReadTid.Location = new System.Drawing.Point(93, 12);
            this.BtReadTid.Name = "BtReadTid";
            this.BtReadTid.Size = new System.Drawing.Size(75, 23);
            this.BtReadTid.TabIndex = 1;
            this.BtReadTid.Text = "read TID";
            this.BtReadTid.UseVisualStyleBackColor = true;
            this.BtReadTid.Click += new System.EventHandler(this.BtReadTid_Click);
            // 
            // BtReadUser
            // 
            this.BtReadUser.Location = new System.Drawing.Point(174, 12);
            this.BtReadUser.Name = "BtReadUser";
            this.BtReadUser.Size = new System.Drawing.Size(75, 23);
            this.BtReadUser.TabIndex = 2;
            this.BtReadUser.Text = "read USER";
            this.BtReadUser.UseVisualStyleBackColor = true;
            this.BtReadUser.Click += new System.EventHandler(this.BtReadUser_Click);
            // 
            // BtWriteUser
            // 
            this.BtWriteUser.Location = new System.Drawing.Point(255, 12);
            this.BtWriteUser.Name = "BtWriteUser";
            this.BtWriteUser.Size = new System.Drawing.Size(75, 23);
            this.BtWriteUser.TabIndex = 3;
            this.BtWriteUser.Text = "write USER";
            this.BtWriteUser.UseVisualStyleBackColor = true;
            this.BtWriteUser.Click += new System.EventHandler(this.BtWriteUser_Click);
            // 
            // BtVersion
            // 
            this.BtVersion.Location = new System.Drawing.Point(336, 12);
            this.BtVersion.Name = "BtVersion";
            this.BtVersion.Size = new System.Drawing.Size(75, 23);
            this.BtVersion.TabIndex = 5;
            this.BtVersion.Text = "version";
            this.BtVersion.UseVisualStyleBackColor = true;
            this.BtVersion.Click += new System.EventHandler(this.BtVersion_Click);
            // 
            // BtClear
            // 
            this.BtClear.Location = new System.Drawing.Point(462, 12);
            this.BtClear.Name = "BtClear";
            this.BtClear.Size = new System.Drawing.Size(75, 23);
            this.BtClear.TabIndex = 6;
            this.BtClear.Text = "clear";
            this.BtClear.UseVisualStyleBackColor = true;
            this.BtClear.Click += new System.EventHandler(this.BtClear_Click);
            // 
            // BtSettings
            // 
            this.BtSettings.Location = new System.Drawing.Point(12, 325);
            this.BtSettings.Name = "BtSettings";
            this.BtSettings.Size = new System.Drawing.Size(75, 23);
            this.BtSettings.TabIndex = 7;
            this.BtSettings.Text = "settings";
            this.BtSettings.UseVisualStyleBackColor = true;
            this.BtSettings.Click += new System.EventHandler(this.BtSettings_Click);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(549, 360);
            this.Controls.Add(this.BtSettings);
            this.Controls.Add(this.BtClear);
            this.Controls.Add(this.BtVersion);
            this.Controls.Add(this.RichTBShow);
            this.Controls.Add(this.BtWriteUser);
            this.Controls.Add(this.BtReadUser);
            this.Controls.Add(this.BtReadTid);
            this.Controls.Add(this.BtInventory);
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "UHF HID SAMPLE EN V1.0.0";
            this.Load += new System.EventHandler(this.Main_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Main_FormClosed);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Button BtInventory;
        private System.Windows.Forms.RichTextBox RichTBShow;
        public System.Windows.Forms.Button BtReadTid;
        public System.Windows.Forms.Button BtReadUser;
        public System.Windows.Forms.Button BtWriteUser;
        private System.Windows.Forms.Button BtVersion;
        private System.Windows.Forms.Button BtClear;
        private System.Windows.Forms.Button BtSettings;
    }
}
