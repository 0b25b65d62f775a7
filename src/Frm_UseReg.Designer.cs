namespace Common
{
    partial class Frm_UseReg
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm_UseReg));
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_Ok = new DevComponents.DotNetBar.ButtonX();
            this.lb_Version = new System.Windows.Forms.Label();
            this.lb_Link = new System.Windows.Forms.LinkLabel();
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.label4 = new System.Windows.Forms.Label();
            this.panel_RegYes = new System.Windows.Forms.Panel();
            this.panel_RegNo = new System.Windows.Forms.Panel();
            this.lb_加密锁ok = new System.Windows.Forms.Label();
            this.panel_用户名注册码 = new System.Windows.Forms.Panel();
            this.txt_RegCode = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_UseCode = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.label1 = new System.Windows.Forms.Label();
            this.lb_注册说明 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel_用户名注册码.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("黑体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(249, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 20);
            this.label3.TabIndex = 0;
            this.label3.Text = "软件注册";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.label3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(597, 42);
            this.panel1.TabIndex = 2;
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Ok.Location = new System.Drawing.Point(368, 189);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(103, 30);
            this.btn_Ok.TabIndex = 0;
            this.btn_Ok.Text = "注册";
            this.btn_Ok.Visible = false;
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // lb_Version
            // 
            this.lb_Version.AutoSize = true;
            this.lb_Version.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lb_Version.Location = new System.Drawing.Point(45, 182);
            this.lb_Version.Name = "lb_Version";
            this.lb_Version.Size = new System.Drawing.Size(49, 14);
            this.lb_Version.TabIndex = 5;
            this.lb_Version.Text = "未注册";
            // 
            // lb_Link
            // 
            this.lb_Link.AutoSize = true;
            this.lb_Link.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_Link.Location = new System.Drawing.Point(6, 204);
            this.lb_Link.Name = "lb_Link";
            this.lb_Link.Size = new System.Drawing.Size(128, 15);
            this.lb_Link.TabIndex = 6;
            this.lb_Link.TabStop = true;
            this.lb_Link.Text = "[网上注册正式版]";
            this.lb_Link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(477, 189);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(103, 30);
            this.btn_Cancel.TabIndex = 7;
            this.btn_Cancel.Text = "关闭";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(72, 241);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(449, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "注册为正式版后，您可以长期无限制使用软件。对付费用户提供网上升级和维护服务";
            // 
            // panel_RegYes
            // 
            this.panel_RegYes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel_RegYes.BackgroundImage")));
            this.panel_RegYes.Location = new System.Drawing.Point(3, 48);
            this.panel_RegYes.Name = "panel_RegYes";
            this.panel_RegYes.Size = new System.Drawing.Size(128, 128);
            this.panel_RegYes.TabIndex = 9;
            // 
            // panel_RegNo
            // 
            this.panel_RegNo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel_RegNo.BackgroundImage")));
            this.panel_RegNo.Location = new System.Drawing.Point(3, 48);
            this.panel_RegNo.Name = "panel_RegNo";
            this.panel_RegNo.Size = new System.Drawing.Size(128, 128);
            this.panel_RegNo.TabIndex = 10;
            // 
            // lb_加密锁ok
            // 
            this.lb_加密锁ok.AutoSize = true;
            this.lb_加密锁ok.Location = new System.Drawing.Point(149, 75);
            this.lb_加密锁ok.Name = "lb_加密锁ok";
            this.lb_加密锁ok.Size = new System.Drawing.Size(273, 14);
            this.lb_加密锁ok.TabIndex = 13;
            this.lb_加密锁ok.Text = "加密锁验证成功，您的软件可以长期使用！";
            this.lb_加密锁ok.Visible = false;
            // 
            // panel_用户名注册码
            // 
            this.panel_用户名注册码.Controls.Add(this.txt_RegCode);
            this.panel_用户名注册码.Controls.Add(this.label2);
            this.panel_用户名注册码.Controls.Add(this.txt_UseCode);
            this.panel_用户名注册码.Controls.Add(this.label1);
            this.panel_用户名注册码.Location = new System.Drawing.Point(456, 75);
            this.panel_用户名注册码.Name = "panel_用户名注册码";
            this.panel_用户名注册码.Size = new System.Drawing.Size(129, 13);
            this.panel_用户名注册码.TabIndex = 14;
            this.panel_用户名注册码.Visible = false;
            // 
            // txt_RegCode
            // 
            this.txt_RegCode.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.txt_RegCode.Border.Class = "TextBoxBorder";
            this.txt_RegCode.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_RegCode.Location = new System.Drawing.Point(73, 37);
            this.txt_RegCode.Name = "txt_RegCode";
            this.txt_RegCode.Size = new System.Drawing.Size(259, 24);
            this.txt_RegCode.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 14);
            this.label2.TabIndex = 0;
            this.label2.Text = "注册码";
            // 
            // txt_UseCode
            // 
            this.txt_UseCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            // 
            // 
            // 
            this.txt_UseCode.Border.Class = "TextBoxBorder";
            this.txt_UseCode.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_UseCode.Location = new System.Drawing.Point(73, 3);
            this.txt_UseCode.Name = "txt_UseCode";
            this.txt_UseCode.ReadOnly = true;
            this.txt_UseCode.Size = new System.Drawing.Size(259, 24);
            this.txt_UseCode.TabIndex = 2;
            this.txt_UseCode.Text = "111222333444555-12345";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "用户号码";
            // 
            // lb_注册说明
            // 
            this.lb_注册说明.AutoSize = true;
            this.lb_注册说明.ForeColor = System.Drawing.Color.DimGray;
            this.lb_注册说明.Location = new System.Drawing.Point(167, 121);
            this.lb_注册说明.Name = "lb_注册说明";
            this.lb_注册说明.Size = new System.Drawing.Size(322, 14);
            this.lb_注册说明.TabIndex = 15;
            this.lb_注册说明.Text = "您购买正版后，将加密锁插到USB口后登录软件即可";
            // 
            // Frm_UseReg
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(597, 256);
            this.Controls.Add(this.lb_注册说明);
            this.Controls.Add(this.panel_用户名注册码);
            this.Controls.Add(this.lb_加密锁ok);
            this.Controls.Add(this.panel_RegNo);
            this.Controls.Add(this.panel_RegYes);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.lb_Link);
            this.Controls.Add(this.lb_Version);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_UseReg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "软件注册";
            this.Load += new System.EventHandler(this.Frm_UseReg_Load);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Frm_UseReg_MouseDoubleClick);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel_用户名注册码.ResumeLayout(false);
            this.panel_用户名注册码.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.ButtonX btn_Ok;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel_RegYes;
        private System.Windows.Forms.Panel panel_RegNo;
        private System.Windows.Forms.Label lb_加密锁ok;
        private System.Windows.Forms.Panel panel_用户名注册码;
        private DevComponents.DotNetBar.Controls.TextBoxX txt_RegCode;
        private System.Windows.Forms.Label label2;
        private DevComponents.DotNetBar.Controls.TextBoxX txt_UseCode;
        private System.Windows.Forms.Label label1;
        private DevComponents.DotNetBar.ButtonX btn_Cancel;
        public System.Windows.Forms.Label lb_Version;
        public System.Windows.Forms.LinkLabel lb_Link;
        private System.Windows.Forms.Label lb_注册说明;
    }
}
