/*
 * Loads six appSettings keys from the exe's config into the dialog's fields when it is built. On
 * 确定 it writes them back, saves the file, drops the cached settings and then has the owning main
 * window reread them. The main window must be the dialog's Owner, because the save handler casts
 * Owner to FormMain.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
namespace MusicSite
{
    /// <summary>
    /// Settings dialog. It shows the save path, the per-mode folders switch and the four folder
    /// names, and writes them to the exe's config on 确定.
    /// </summary>
    public class Set : Form
    {
        public Set()
        {
            InitializeComponent();
            Configuration cfa = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            NewPath.Text = cfa.AppSettings.Settings["NewPath"].Value;
            // SaveOnOFF "0" means one folder per mode.
            SaveOnOFF.Checked = cfa.AppSettings.Settings["SaveOnOFF"].Value == "0";
            MusicPath.Text = cfa.AppSettings.Settings["MusicPath"].Value;
            PicturePath.Text = cfa.AppSettings.Settings["PicturePath"].Value;
            NotesPath.Text = cfa.AppSettings.Settings["NotesPath"].Value;
            FMPath.Text = cfa.AppSettings.Settings["FMPath"].Value;
        }
        //确定：保存设置
        private void button1_Click(object sender, EventArgs e)
        {
            Configuration cfa = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            cfa.AppSettings.Settings["NewPath"].Value = NewPath.Text;
            // The inverse of the constructor's mapping: ticked is stored as "0" and unticked as
            // "1".
            cfa.AppSettings.Settings["SaveOnOFF"].Value = SaveOnOFF.Checked ? "0" : "1";
            cfa.AppSettings.Settings["MusicPath"].Value = MusicPath.Text;
            cfa.AppSettings.Settings["PicturePath"].Value = PicturePath.Text;
            cfa.AppSettings.Settings["NotesPath"].Value = NotesPath.Text;
            cfa.AppSettings.Settings["FMPath"].Value = FMPath.Text;
            cfa.Save();
            // Save only writes the file. RefreshSection makes later
            // ConfigurationManager.AppSettings reads reload the section instead of returning the
            // values cached before.
            ConfigurationManager.RefreshSection("appSettings");
            // Mono's RefreshSection does nothing: its config system keeps the settings it read
            // first. Dropping them makes it read the saved file again.
            FieldInfo system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            // GetField returns null where the runtime has no such static field, and the reset is
            // then skipped.
            if (system != null)
            {
                object reader = system.GetValue(null);
                reader.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(reader, null);
            }
            ((FormMain)Owner).UpConfig();
            // The dialog closes only after UpConfig on the owner has returned, so an exception
            // there leaves the dialog open.
            Close();
        }
        //取消
        private void button2_Click(object sender, EventArgs e)
        {
            // Closes without touching the config; as the CancelButton it also answers Esc.
            Close();
        }

        #region 窗体设计
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBox NewPath;
        private CheckBox SaveOnOFF;
        private TextBox MusicPath;
        private TextBox PicturePath;
        private TextBox NotesPath;
        private TextBox FMPath;
        private Button button1;
        private Button button2;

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
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.NewPath = new TextBox();
            this.SaveOnOFF = new CheckBox();
            this.MusicPath = new TextBox();
            this.PicturePath = new TextBox();
            this.NotesPath = new TextBox();
            this.FMPath = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "保存路径";
            // 
            // NewPath
            // 
            this.NewPath.Location = new Point(90, 12);
            this.NewPath.Name = "NewPath";
            this.NewPath.Size = new Size(220, 21);
            this.NewPath.TabIndex = 0;
            // 
            // SaveOnOFF
            // 
            this.SaveOnOFF.AutoSize = true;
            this.SaveOnOFF.Location = new Point(14, 42);
            this.SaveOnOFF.Name = "SaveOnOFF";
            this.SaveOnOFF.TabIndex = 1;
            this.SaveOnOFF.Text = "按下载类型分文件夹保存";
            this.SaveOnOFF.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 73);
            this.label2.Name = "label2";
            this.label2.Text = "小站音乐";
            // 
            // MusicPath
            // 
            this.MusicPath.Location = new Point(90, 70);
            this.MusicPath.Name = "MusicPath";
            this.MusicPath.Size = new Size(220, 21);
            this.MusicPath.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 100);
            this.label3.Name = "label3";
            this.label3.Text = "豆瓣相册";
            // 
            // PicturePath
            // 
            this.PicturePath.Location = new Point(90, 97);
            this.PicturePath.Name = "PicturePath";
            this.PicturePath.Size = new Size(220, 21);
            this.PicturePath.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(12, 127);
            this.label4.Name = "label4";
            this.label4.Text = "日记备份";
            // 
            // NotesPath
            // 
            this.NotesPath.Location = new Point(90, 124);
            this.NotesPath.Name = "NotesPath";
            this.NotesPath.Size = new Size(220, 21);
            this.NotesPath.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 154);
            this.label5.Name = "label5";
            this.label5.Text = "豆瓣电台";
            // 
            // FMPath
            // 
            this.FMPath.Location = new Point(90, 151);
            this.FMPath.Name = "FMPath";
            this.FMPath.Size = new Size(220, 21);
            this.FMPath.TabIndex = 5;
            // 
            // button1
            // 
            this.button1.Location = new Point(154, 186);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 6;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new Point(235, 186);
            this.button2.Name = "button2";
            this.button2.Size = new Size(75, 23);
            this.button2.TabIndex = 7;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // Set
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new Size(324, 221);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.NewPath);
            this.Controls.Add(this.SaveOnOFF);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.MusicPath);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.PicturePath);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.NotesPath);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.FMPath);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Set";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "设置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
