using System;
using System.IO;
using System.Windows.Forms;
using MusicSite;
using Xunit;

/// <summary>Downloading the ticked items.</summary>
public class DownloadTests
{
    [Fact]
    public void Songs_AreSavedInTheArtistsFolderWithTheInfoFile()
    {
        App.Run(app =>
        {
            FormMain main = app.Start();
            string folder = Path.Combine(app.NewPath, "小站音乐", "小雨");
            // A song that is gone ends the run with the code's own message; the program goes on.
            app.Go(0, "http://site.douban.com/xiaoyu/");
            app.List.Items[0].SubItems[1].Text = "http://mr3.douban.com/site/xiaoyu/9.mp3";
            App.Click(main, "checkAll");
            App.Click(main, "download");
            app.Until(() => App.Get<Button>(main, "download").Text == "下载", false);
            Assert.StartsWith("无法连接！请检查网络！", app.Messages[0]);
            Assert.Empty(Directory.GetFiles(folder));
            File.WriteAllText(Path.Combine(folder, "夏夜.mp3"), "old");
            app.Go(0, "http://site.douban.com/xiaoyu/");
            App.Click(main, "checkAll");
            App.Get<CheckBox>(main, "MusicInfo").Checked = true;
            App.Click(main, "download");
            app.UntilMessage("下载完毕！");
            Assert.Equal(0, app.List.Items.Count);
            Assert.True(new FileInfo(Path.Combine(folder, "春天.mp3")).Length > 2048);
            Assert.Equal("old", File.ReadAllText(Path.Combine(folder, "夏夜.mp3")));
            Assert.True(File.Exists(Path.Combine(folder, "秋风.mp3")));
            Assert.Equal("小雨独立音乐人，来自成都。\n", File.ReadAllText(Path.Combine(folder, "小站信息.txt")));
            // An artist with no entry of its own gets no info file. Its songs come slowly, with no
            // length: 停止 in the middle of one leaves no part of it, and the next run saves it whole.
            app.Go(0, "http://site.douban.com/nobody/");
            App.Click(main, "checkAll");
            App.Click(main, "download");
            string song = Path.Combine(app.NewPath, "小站音乐", "无名", "歌一.mp3");
            app.Until(() => File.Exists(song), false);
            App.Click(main, "download");
            app.Until(() => App.Get<Button>(main, "download").Text == "下载", false);
            Assert.False(File.Exists(song));
            App.Get<CheckBox>(main, "MusicInfo").Checked = true;
            App.Click(main, "download");
            app.Messages.Clear();
            app.UntilMessage("下载完毕！");
            Assert.Equal(2, Directory.GetFiles(Path.Combine(app.NewPath, "小站音乐", "无名")).Length);
            Assert.True(new FileInfo(song).Length > 2048);
        });
    }

    [Fact]
    public void Photos_FromTheRightClickMenu_AreSavedWithTheirIndex()
    {
        App.Run(app =>
        {
            FormMain main = app.Start();
            app.Go(1, "http://www.douban.com/photos/album/60001/");
            App.Click(main, "checkAll");
            // A highlighted row, left unticked, does not keep the run from ending.
            app.List.Items[0].Checked = false;
            app.List.Items[0].Selected = true;
            App.Click(main, "下载ToolStripMenuItem");
            app.UntilMessage("下载完毕！");
            string folder = Path.Combine(app.NewPath, "豆瓣相册", "阿虎的相册-旅行");
            Assert.Equal(20, Directory.GetFiles(folder).Length);
            Assert.True(File.Exists(Path.Combine(folder, "p6000119.jpg")));
            Assert.Contains("<img src=p6000101.jpg><br><br>p6000101<br><img src=p6000102.jpg><br><br>日落<br>", File.ReadAllText(Path.Combine(folder, "List.html")));
        });
    }
}
