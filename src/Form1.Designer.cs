namespace openChrome
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button2 = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.btnReg = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.btnLogin = new System.Windows.Forms.Button();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.txtUsercode = new System.Windows.Forms.TextBox();
            this.panneMsg = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.labMsg = new System.Windows.Forms.Label();
            this.setPanel = new System.Windows.Forms.Panel();
            this.redirect = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.mabiaocomset = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.chencomset = new System.Windows.Forms.ComboBox();
            this.button3 = new System.Windows.Forms.Button();
            this.setBut = new System.Windows.Forms.Button();
            this.machineid = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.printtime = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.setlab1 = new System.Windows.Forms.Label();
            this.BARCODECOM = new System.Windows.Forms.ComboBox();
            this.url = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.panneMsg.SuspendLayout();
            this.setPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Controls.Add(this.checkBox1);
            this.groupBox1.Controls.Add(this.btnReg);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.btnLogin);
            this.groupBox1.Controls.Add(this.txtPass);
            this.groupBox1.Controls.Add(this.txtUsercode);
            this.groupBox1.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBox1.Location = new System.Drawing.Point(321, 159);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(396, 249);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "登录";
            //
            // button2
            //
            this.button2.Font = new System.Drawing.Font("宋体", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button2.Location = new System.Drawing.Point(361, -9);
            this.button2.Margin = new System.Windows.Forms.Padding(4);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(45, 51);
            this.button2.TabIndex = 9;
            this.button2.Text = "*";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            //
            // checkBox1
            //
            this.checkBox1.AutoSize = true;
            this.checkBox1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkBox1.Location = new System.Drawing.Point(16, 208);
            this.checkBox1.Margin = new System.Windows.Forms.Padding(4);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(191, 24);
            this.checkBox1.TabIndex = 7;
            this.checkBox1.Text = "记住登录名和密码";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            //
            // btnReg
            //
            this.btnReg.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReg.Location = new System.Drawing.Point(221, 204);
            this.btnReg.Margin = new System.Windows.Forms.Padding(4);
            this.btnReg.Name = "btnReg";
            this.btnReg.Size = new System.Drawing.Size(153, 29);
            this.btnReg.TabIndex = 6;
            this.btnReg.Text = "注册新帐号";
            this.btnReg.UseVisualStyleBackColor = true;
            this.btnReg.Click += new System.EventHandler(this.btnReg_Click);
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(24, 109);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 19);
            this.label2.TabIndex = 5;
            this.label2.Text = "密  码";
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(21, 59);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 19);
            this.label1.TabIndex = 4;
            this.label1.Text = "登录名";
            //
            // button1
            //
            this.button1.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button1.Location = new System.Drawing.Point(231, 166);
            this.button1.Margin = new System.Windows.Forms.Padding(4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(144, 29);
            this.button1.TabIndex = 3;
            this.button1.Text = "改变服务器";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            //
            // btnLogin
            //
            this.btnLogin.Font = new System.Drawing.Font("宋体", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnLogin.Location = new System.Drawing.Point(25, 154);
            this.btnLogin.Margin = new System.Windows.Forms.Padding(4);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(197, 49);
            this.btnLogin.TabIndex = 2;
            this.btnLogin.Text = "登录";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            //
            // txtPass
            //
            this.txtPass.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtPass.Location = new System.Drawing.Point(103, 104);
            this.txtPass.Margin = new System.Windows.Forms.Padding(4);
            this.txtPass.Name = "txtPass";
            this.txtPass.PasswordChar = '*';
            this.txtPass.Size = new System.Drawing.Size(271, 30);
            this.txtPass.TabIndex = 1;
            //
            // txtUsercode
            //
            this.txtUsercode.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtUsercode.Location = new System.Drawing.Point(103, 54);
            this.txtUsercode.Margin = new System.Windows.Forms.Padding(4);
            this.txtUsercode.Name = "txtUsercode";
            this.txtUsercode.Size = new System.Drawing.Size(271, 30);
            this.txtUsercode.TabIndex = 0;
            //
            // panneMsg
            //
            this.panneMsg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panneMsg.Controls.Add(this.panel1);
            this.panneMsg.Controls.Add(this.label3);
            this.panneMsg.Controls.Add(this.labMsg);
            this.panneMsg.Location = new System.Drawing.Point(736, 350);
            this.panneMsg.Margin = new System.Windows.Forms.Padding(4);
            this.panneMsg.Name = "panneMsg";
            this.panneMsg.Size = new System.Drawing.Size(353, 216);
            this.panneMsg.TabIndex = 2;
            //
            // panel1
            //
            this.panel1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.ForeColor = System.Drawing.Color.Maroon;
            this.panel1.Location = new System.Drawing.Point(49, 38);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(266, 12);
            this.panel1.TabIndex = 3;
            //
            // label3
            //
            this.label3.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(44, 10);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(271, 24);
            this.label3.TabIndex = 3;
            this.label3.Text = "公   告";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // labMsg
            //
            this.labMsg.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labMsg.Location = new System.Drawing.Point(17, 61);
            this.labMsg.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labMsg.Name = "labMsg";
            this.labMsg.Size = new System.Drawing.Size(319, 145);
            this.labMsg.TabIndex = 2;
            this.labMsg.Text = "label3";
            //
            // setPanel
            //
            this.setPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.setPanel.Controls.Add(this.url);
            this.setPanel.Controls.Add(this.label9);
            this.setPanel.Controls.Add(this.redirect);
            this.setPanel.Controls.Add(this.label8);
            this.setPanel.Controls.Add(this.label7);
            this.setPanel.Controls.Add(this.mabiaocomset);
            this.setPanel.Controls.Add(this.label6);
            this.setPanel.Controls.Add(this.chencomset);
            this.setPanel.Controls.Add(this.button3);
            this.setPanel.Controls.Add(this.setBut);
            this.setPanel.Controls.Add(this.machineid);
            this.setPanel.Controls.Add(this.label5);
            this.setPanel.Controls.Add(this.printtime);
            this.setPanel.Controls.Add(this.label4);
            this.setPanel.Controls.Add(this.setlab1);
            this.setPanel.Controls.Add(this.BARCODECOM);
            this.setPanel.Location = new System.Drawing.Point(736, 15);
            this.setPanel.Margin = new System.Windows.Forms.Padding(4);
            this.setPanel.Name = "setPanel";
            this.setPanel.Size = new System.Drawing.Size(363, 312);
            this.setPanel.TabIndex = 3;
            //
            // redirect
            //
            this.redirect.Location = new System.Drawing.Point(216, 180);
            this.redirect.Margin = new System.Windows.Forms.Padding(4);
            this.redirect.Name = "redirect";
            this.redirect.Size = new System.Drawing.Size(132, 25);
            this.redirect.TabIndex = 14;
            //
            // label8
            //
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(17, 184);
            this.label8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(82, 15);
            this.label8.TabIndex = 13;
            this.label8.Text = "重定向页面";
            //
            // label7
            //
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(20, 84);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(91, 15);
            this.label7.TabIndex = 11;
            this.label7.Text = "计米表COM口";
            //
            // mabiaocomset
            //
            this.mabiaocomset.FormattingEnabled = true;
            this.mabiaocomset.Items.AddRange(new object[] {
            "COM1",
            "COM2",
            "COM3",
            "COM4",
            "COM5"});
            this.mabiaocomset.Location = new System.Drawing.Point(219, 80);
            this.mabiaocomset.Margin = new System.Windows.Forms.Padding(4);
            this.mabiaocomset.Name = "mabiaocomset";
            this.mabiaocomset.Size = new System.Drawing.Size(129, 23);
            this.mabiaocomset.TabIndex = 10;
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(20, 51);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(91, 15);
            this.label6.TabIndex = 9;
            this.label6.Text = "电子秤COM口";
            //
            // chencomset
            //
            this.chencomset.FormattingEnabled = true;
            this.chencomset.Items.AddRange(new object[] {
            "COM1",
            "COM2",
            "COM3",
            "COM4",
            "COM5"});
            this.chencomset.Location = new System.Drawing.Point(219, 48);
            this.chencomset.Margin = new System.Windows.Forms.Padding(4);
            this.chencomset.Name = "chencomset";
            this.chencomset.Size = new System.Drawing.Size(129, 23);
            this.chencomset.TabIndex = 8;
            //
            // button3
            //
            this.button3.Location = new System.Drawing.Point(252, 275);
            this.button3.Margin = new System.Windows.Forms.Padding(4);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(100, 29);
            this.button3.TabIndex = 7;
            this.button3.Text = "清除缓存";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            //
            // setBut
            //
            this.setBut.Location = new System.Drawing.Point(15, 278);
            this.setBut.Margin = new System.Windows.Forms.Padding(4);
            this.setBut.Name = "setBut";
            this.setBut.Size = new System.Drawing.Size(100, 29);
            this.setBut.TabIndex = 6;
            this.setBut.Text = "保存";
            this.setBut.UseVisualStyleBackColor = true;
            this.setBut.Click += new System.EventHandler(this.setBut_Click);
            //
            // machineid
            //
            this.machineid.Location = new System.Drawing.Point(216, 146);
            this.machineid.Margin = new System.Windows.Forms.Padding(4);
            this.machineid.Name = "machineid";
            this.machineid.Size = new System.Drawing.Size(132, 25);
            this.machineid.TabIndex = 5;
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(17, 146);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(97, 15);
            this.label5.TabIndex = 4;
            this.label5.Text = "打印机器编号";
            //
            // printtime
            //
            this.printtime.Location = new System.Drawing.Point(216, 112);
            this.printtime.Margin = new System.Windows.Forms.Padding(4);
            this.printtime.Name = "printtime";
            this.printtime.Size = new System.Drawing.Size(132, 25);
            this.printtime.TabIndex = 3;
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(17, 112);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(143, 15);
            this.label4.TabIndex = 2;
            this.label4.Text = "远程打印时间(分钟)";
            //
            // setlab1
            //
            this.setlab1.AutoSize = true;
            this.setlab1.Location = new System.Drawing.Point(20, 19);
            this.setlab1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.setlab1.Name = "setlab1";
            this.setlab1.Size = new System.Drawing.Size(91, 15);
            this.setlab1.TabIndex = 1;
            this.setlab1.Text = "扫描枪COM口";
            //
            // BARCODECOM
            //
            this.BARCODECOM.FormattingEnabled = true;
            this.BARCODECOM.Items.AddRange(new object[] {
            "COM1",
            "COM2",
            "COM3",
            "COM4",
            "COM5"});
            this.BARCODECOM.Location = new System.Drawing.Point(219, 15);
            this.BARCODECOM.Margin = new System.Windows.Forms.Padding(4);
            this.BARCODECOM.Name = "BARCODECOM";
            this.BARCODECOM.Size = new System.Drawing.Size(129, 23);
            this.BARCODECOM.TabIndex = 0;
            //
            // url
            //
            this.url.Location = new System.Drawing.Point(65, 213);
            this.url.Margin = new System.Windows.Forms.Padding(4);
            this.url.Name = "url";
            this.url.Size = new System.Drawing.Size(281, 25);
            this.url.TabIndex = 16;
            //
            // label9
            //
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(15, 217);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(37, 15);
            this.label9.TabIndex = 15;
            this.label9.Text = "网址";
            //
            // Form1
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1112, 581);
            this.Controls.Add(this.setPanel);
            this.Controls.Add(this.panneMsg);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "Form1";
            this.Text = "示例纺织软件V57.1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panneMsg.ResumeLayout(false);
            this.setPanel.ResumeLayout(false);
            this.setPanel.PerformLayout();
            this.ResumeLayout(false);
        }



        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.TextBox txtPass;
        private System.Windows.Forms.TextBox txtUsercode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnReg;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Panel panneMsg;
        private System.Windows.Forms.Label labMsg;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel setPanel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label setlab1;
        private System.Windows.Forms.ComboBox BARCODECOM;
        private System.Windows.Forms.TextBox printtime;
        private System.Windows.Forms.TextBox machineid;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button setBut;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox mabiaocomset;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox chencomset;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox redirect;
        private System.Windows.Forms.TextBox url;
        private System.Windows.Forms.Label label9;
    }
}
