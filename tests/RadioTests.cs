/*
 * Covers mode 3: LogIn sets a dialog callback that fills email and password and presses button1,
 * then switches to mode 3 so the login dialog appears and the liked songs fill the list. The
 * auto-download test seeds unrelated files and waits for the completion message.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MusicSite;
using Xunit;

/// <summary>The radio's login, its liked songs and the auto download.</summary>
public class RadioTests
{
    static void LogIn(App app, string password)
    {
        // The callback must be set before Mode(3), since the dialog is answered while that call
        // runs.
        app.OnDialog = f =>
        {
            f.Controls["email"].Text = "fm@example.com";
            f.Controls["password"].Text = password;
            App.Click(f, "button1");
        };
        app.Mode(3);
    }

    [Fact]
    public void Login_ListsTheLikedSongsAndAWrongPasswordGetsTheCodesMessage()
    {
        App.Run(app =>
        {
            FormMain main = app.Start();
            LogIn(app, "secret");
            Assert.Equal(new[] { "红心一", "红心二", "红心三" }, app.Column(0));
            Assert.Equal("http://mr1.douban.com/radio/10001/2.mp3", app.Column(1)[2]);
            Assert.Equal("加红心3首 | 累计收听0首 | 0首不再播放", main.siteurl.Text);
        });
        // Each scenario runs in a fresh App, so the wrong-password and not-logged-in cases start
        // from a new form.
        App.Run(app =>
        {
            FormMain main = app.Start();
            LogIn(app, "wrong");
            Assert.StartsWith("无法连接！请检查网络！", app.Messages[0]);
            Assert.Equal(0, app.List.Items.Count);
        });
        App.Run(app =>
        {
            FormMain main = app.Start();
            app.Go(3, "");
            Assert.Equal(new[] { "请先登陆！" }, app.Messages);
        });
    }

    [Fact]
    public void AutoDownload_ReloadsUntilEveryLikedSongIsSaved()
    {
        App.Run(app =>
        {
            FormMain main = app.Start();
            // Other files, beside the radio's folder and in it, are not taken for liked songs.
            string saved = Path.Combine(app.NewPath, "豆瓣电台");
            Directory.CreateDirectory(Path.Combine(saved, "我的豆瓣电台"));
            File.WriteAllText(Path.Combine(saved, "其他.txt"), "");
            File.WriteAllText(Path.Combine(saved, "我的豆瓣电台", "旧歌.mp3"), "");
            LogIn(app, "secret");
            app.List.Items[0].Checked = true;
            App.Click(main, "download");
            app.UntilMessage("下载完成！\r\n当前文件已下载到：" + saved + "\r\n");
            // Though only row 0 is ticked, four files means all three liked songs plus the seeded
            // 旧歌.mp3 end up in the folder, while the .txt beside it is not counted.
            Assert.Equal(4, Directory.GetFiles(Path.Combine(saved, "我的豆瓣电台")).Length);
        });
    }
}
