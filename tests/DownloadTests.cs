using System;
using System.IO;
using System.Windows.Forms;
using MusicSite;
using Xunit;

/// <summary>Job 5: downloading the ticked items.</summary>
public class DownloadTests
{
    [Fact]
    public void Songs_AreSavedInTheArtistsFolderWithTheInfoFile()
    {
        App.Run(app =>
        {
            FormMain main = app.Start();
            string folder = Path.Combine(app.NewPath, "小站音乐", "小雨");
            Directory.CreateDirectory(folder);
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
            // An artist with no entry of its own gets no info file.
            app.Go(0, "http://site.douban.com/nobody/");
            App.Click(main, "checkAll");
            App.Get<CheckBox>(main, "MusicInfo").Checked = true;
            App.Click(main, "download");
            app.Messages.Clear();
            app.UntilMessage("下载完毕！");
            Assert.Equal(2, Directory.GetFiles(Path.Combine(app.NewPath, "小站音乐", "无名")).Length);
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
            App.Click(main, "下载ToolStripMenuItem");
            app.UntilMessage("下载完毕！");
            string folder = Path.Combine(app.NewPath, "豆瓣相册", "阿虎的相册-旅行");
            Assert.Equal(21, Directory.GetFiles(folder).Length);
            Assert.True(File.Exists(Path.Combine(folder, "p6000119.jpg")));
            Assert.Contains("<img src=p6000101.jpg><br><br>p6000101<br><img src=p6000102.jpg><br><br>日落<br>", File.ReadAllText(Path.Combine(folder, "List.html")));
        });
    }
}
