namespace UHF_Reader
{
    partial class Settings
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
            this.TbShow = new System.Windows.Forms.TextBox();
            this.CbHop = new System.Windows.Forms.ComboBox();
            this.BtSetFre = new System.Windows.Forms.Button();
            this.CbFre = new System.Windows.Forms.ComboBox();
            this.TbPower = new System.Windows.Forms.TextBox();
            this.BtSetPower = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.trackBarPower = new System.Windows.Forms.TrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPower)).BeginInit();
            this.SuspendLayout();
            // 
            // TbShow
            // 
            this.TbShow.Location = new System.Drawing.Point(99, 197);
            this.TbShow.Multiline = true;
            this.TbShow.Name = "TbShow";
            this.TbShow.ReadOnly = true;
            this.TbShow.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.TbShow.Size = new System.Drawing.Size(248, 56);
            this.TbShow.TabIndex = 22;
            // 
            // CbHop
            // 
            this.CbHop.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbHop.FormattingEnabled = true;
            this.CbHop.Items.AddRange(new object[] {
            "Random",
            "Ascending",
            "Descending"});
            this.CbHop.Location = new System.Drawing.Point(99, 171);
            this.CbHop.Name = "CbHop";
            this.CbHop.Size = new System.Drawing.Size(167, 20);
            this.CbHop.TabIndex = 21;
            // 
            // BtSetFre
            // 
            this.BtSetFre.Location = new System.Drawing.Point(272, 143);
            this.BtSetFre.Name = "BtSetFre";
            this.BtSetFre.Size = new System.Drawing.Size(75, 23);
            this.BtSetFre.TabIndex = 20;
            this.BtSetFre.Text = "set freq";
            this.BtSetFre.UseVisualStyleBackColor = true;
            this.BtSetFre.Click += new System.EventHandler(this.BtSetFre_Click);
            // 
            // CbFre
            // 
            this.CbFre.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbFre.FormattingEnabled = true;
            this.CbFre.Items.AddRange(new object[] {
            "China 920-925 MHz",
            "China 840-845 MHz",
            "ETSI 865-868 MHz",
            "FCC 902-928 MHz",
            "Taiwan 922-928 MHz",
            "Korea 917-921 MHz",
            "Brazil 902-907 MHz",
            "Brazil 915-928 MHz"});
            this.CbFre.Location = new System.Drawing.Point(99, 145);
            this.CbFre.Name = "CbFre";
            this.CbFre.Size = new System.Drawing.Size(167, 20);
            this.CbFre.TabIndex = 19;
            // 
            // TbPower
            // 
            this.TbPower.Location = new System.Drawing.Point(99, 92);
            this.TbPower.Name = "TbPower";
            this.TbPower.ReadOnly = true;
            this.TbPower.Size = new System.Drawing.Size(75, 21);
            this.TbPower.TabIndex = 18;
            this.TbPower.Text = "10";
            // 
            // BtSetPower
            // 
            this.BtSetPower.Location = new System.Drawing.Point(272, 90);
            this.BtSetPower.Name = "BtSetPower";
            this.BtSetPower.Size = new System.Drawing.Size(75, 23);
            this.BtSetPower.TabIndex = 17;
            this.BtSetPower.Text = "set power";
            this.BtSetPower.UseVisualStyleBackColor = true;
            this.BtSetPower.Click += new System.EventHandler(this.BtSetPower_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(312, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 12);
            this.label2.TabIndex = 15;
            this.label2.Text = "30dBm";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(97, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 12);
            this.label1.TabIndex = 16;
            this.label1.Text = "10dBm";
            // 
            // trackBarPower
            // 
            this.trackBarPower.LargeChange = 1;
            this.trackBarPower.Location = new System.Drawing.Point(99, 11);
            this.trackBarPower.Maximum = 20;
            this.trackBarPower.Name = "trackBarPower";
            this.trackBarPower.Size = new System.Drawing.Size(248, 45);
            this.trackBarPower.TabIndex = 14;
            this.trackBarPower.Scroll += new System.EventHandler(this.trackBarPower_Scroll);
            // 
            // Settings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(445, 264);
            this.Controls.Add(this.TbShow);
            this.Controls.Add(this.CbHop);
            this.Controls.Add(this.BtSetFre);
            this.Controls.Add(this.CbFre);
            this.Controls.Add(this.TbPower);
            this.Controls.Add(this.BtSetPower);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.trackBarPower);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Settings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.Settings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPower)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        private System.Windows.Forms.TextBox TbShow;
        private System.Windows.Forms.ComboBox CbHop;
        private System.Windows.Forms.Button BtSetFre;
        private System.Windows.Forms.ComboBox CbFre;
        private System.Windows.Forms.TextBox TbPower;
        private System.Windows.Forms.Button BtSetPower;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TrackBar trackBarPower;
    }
}
