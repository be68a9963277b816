/*
 * Checks start-up and the small windows: app.Start runs the form and its version check, settings
 * are read back through App.Setting, and dialogs are answered through OnDialog. The version test
 * edits the SITE_DATA file and the default proxy and restores both in finally blocks, so later
 * tests see the original values.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using MusicSite;
using Xunit;

/// <summary>Start, settings, about, tray.</summary>
public class StartTests
{
    [Fact]
    public void Start_ReadsSettingsBeforeTheFirstModeAndStaysQuietOnTheSameVersion()
    {
        App.Run(app =>
        {
            FormMain main = app.Start();
            Assert.Equal(main.version, main.Text.Substring(0, main.version.Length));
            // By default SavePath is NewPath joined with the first mode's 小站音乐 folder.
            Assert.Equal(Path.Combine(app.NewPath, "小站音乐"), main.SavePath);
            Assert.Empty(app.Messages);
        });
    }

    [Fact]
    public void FirstUse_AsksOpensSettingsAndWritesFirstUse()
    {
        App.Run(app =>
        {
            string shown = null;
            app.OnDialog = f => { shown = f.Text; f.Close(); };
            // Starting with "0" makes the first-use question appear; the test expects it, the 设置
            // dialog, and FirstUse written back as 1.
            app.Start("0");
            Assert.Equal("您是首次使用本软件，是否先设置保存路径？\r\n您也可以稍候在“设置”中进行修改", app.Messages[0]);
            Assert.Equal("设置", shown);
            Assert.Equal("1", App.Setting("FirstUse"));
        });
    }

    [Fact]
    public void VersionCheck_AsksOnAnotherNumberAndComplainsWhenTheSiteIsUnreachable()
    {
        string data = Environment.GetEnvironmentVariable("SITE_DATA");
        string saved = File.ReadAllText(data);
        try
        {
            // Replacing the version number in the served data makes the site report another one,
            // so Start asks to update, and Cancel declines it.
            File.WriteAllText(data, saved.Replace("20140318", "20150101"));
            App.Run(app =>
            {
                app.Answer = DialogResult.Cancel;
                app.Start();
                Assert.Equal(new[] { "当前软件有新版本(20150101)，是否更新？" }, app.Messages);
            });
        }
        finally
        {
            File.WriteAllText(data, saved);
        }
        IWebProxy proxy = WebRequest.DefaultWebProxy;
        // Routing every request through a proxy on local port 9 makes the version check fail,
        // giving the single unreachable-site message.
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
        try
        {
            App.Run(app =>
            {
                app.Start();
                Assert.Equal(new[] { "豆娘貌似又开小差了……" }, app.Messages);
            });
        }
        finally
        {
            WebRequest.DefaultWebProxy = proxy;
        }
    }

    [Fact]
    public void Settings_AreSavedAndUsedByTheMainWindow()
    {
        App.Run(app =>
        {
            FormMain main = app.Start();
            string other = Path.Combine(app.NewPath, "其他");
            app.OnDialog = f =>
            {
                // The dialog opens with the current NewPath filled in.
                Assert.Equal(app.NewPath, f.Controls["NewPath"].Text);
                f.Controls["NewPath"].Text = other;
                f.Controls["PicturePath"].Text = "照片";
                App.Click(f, "button1");
            };
            App.Click(main, "设置ToolStripMenuItem2");
            Assert.Equal(other, App.Setting("NewPath"));
            Assert.Equal("照片", App.Setting("PicturePath"));
            Assert.Equal(other, main.SavePath);
            // Switching to mode 1 appends PicturePath to NewPath, shown by the 照片 subfolder.
            app.Mode(1);
            Assert.Equal(Path.Combine(other, "照片"), main.SavePath);
            // With the per-mode folders switched off, the save path stays NewPath.
            app.OnDialog = f => { ((CheckBox)f.Controls["SaveOnOFF"]).Checked = false; App.Click(f, "button1"); };
            App.Click(main, "设置ToolStripMenuItem2");
            // Unticked is stored as "1".
            Assert.Equal("1", App.Setting("SaveOnOFF"));
            app.Mode(2);
            Assert.Equal(other, main.SavePath);
        });
    }

    [Fact]
    public void About_ShowsTheVersion()
    {
        App.Run(app =>
        {
            FormMain main = app.Start();
            string shown = null;
            // The About dialog's label1 holds the version, and button1 closes it.
            app.OnDialog = f => { shown = f.Controls["label1"].Text; App.Click(f, "button1"); };
            App.Click(main, "关于ToolStripMenuItem");
            Assert.Equal(main.version, shown);
        });
    }

    [Fact]
    public void Tray_HidesAndRestoresTheWindow()
    {
        App.Run(app =>
        {
            FormMain main = app.Start();
            NotifyIcon tray = App.Get<NotifyIcon>(main, "notifyIcon1");
            App.Click(main, "最小化ToolStripMenuItem");
            Assert.False(main.Visible);
            Assert.True(tray.Visible);
            Assert.Equal("程序最小化，仍继续运行......\r\n双击托盘图标还原窗口.", tray.BalloonTipText);
            // NotifyIcon offers no public way to raise a double click, so its non-public
            // OnMouseDoubleClick is called through reflection with a two-click left-button event.
            typeof(NotifyIcon).GetMethod("OnMouseDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(tray, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
            Assert.True(main.Visible);
            Assert.False(tray.Visible);
        });
    }
}
