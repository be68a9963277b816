/*
 * Takes an account and a password and passes them to the main window through FormMain's static
 * fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace MusicSite
{
    /// <summary>
    /// Radio login dialog. 登录 hands the account and password to the main window, which logs in
    /// and lists the liked songs.
    /// </summary>
    public class login : Form
    {
        public login()
        {
            InitializeComponent();
        }
        //登录
        private void button1_Click(object sender, EventArgs e)
        {
            // The static fields are set before GetRadioList and UpLiked are called on the main
            // window, so those calls can use them. The dialog closes first, and both calls then
            // run inside this click handler on the UI thread.
            FormMain.user_name = email.Text;
            FormMain.password = password.Text;
            Close();
            FormMain.FormMainTemp.GetRadioList();
            FormMain.FormMainTemp.UpLiked();
        }

        #region 窗体设计
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private TextBox email;
        private TextBox password;
        private Button button1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.email = new TextBox();
            this.password = new TextBox();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "帐号";
            // 
            // email
            // 
            this.email.Location = new Point(60, 12);
            this.email.Name = "email";
            this.email.Size = new Size(180, 21);
            this.email.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 42);
            this.label2.Name = "label2";
            this.label2.Text = "密码";
            // 
            // password
            // 
            this.password.Location = new Point(60, 39);
            this.password.Name = "password";
            this.password.PasswordChar = '*';
            this.password.Size = new Size(180, 21);
            this.password.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new Point(165, 70);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "登录";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // login
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(254, 105);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.email);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.password);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "login";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "登录豆瓣电台";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
