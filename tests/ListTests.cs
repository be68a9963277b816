/*
 * Checks the main window's lists through the App helper: each test starts the form, runs Go with a
 * mode index and an address, then reads list columns, collected message boxes and the tishi label.
 * Later tests cover the tick, invert and clear controls and the feedback menu item, whose launch
 * is seen through a log file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MusicSite;
using Xunit;

/// <summary>The lists, the selection buttons, check for updates.</summary>
public class ListTests
{
    [Fact]
    public void ArtistSongs_AreListedAndBadAddressesGetTheirMessages()
    {
        App.Run(app =>
        {
            FormMain main = app.Start();
            // Each bad address adds exactly one message, in the order they are tried, and the
            // assertion below depends on that order.
            app.Go(0, "");
            app.Go(0, "http://site.douban");
            app.Go(0, "http://www.example.com/xiaoyu/");
            Assert.Equal(new[] { "请先输入豆瓣音乐人的小站网址！", "你输入的是神马网址？！", "·不是豆瓣音乐人的小站网址\r\n·网址前需要加http://" }, app.Messages);
            app.Go(0, "http://site.douban.com/xiaoyu/");
            Assert.Equal(new[] { "春天", "夏夜", "秋风" }, app.Column(0));
            Assert.Equal("http://mr3.douban.com/site/xiaoyu/2.mp3", app.Column(1)[2]);
            Assert.Equal("该音乐人共有3首歌曲", main.tishi.Text);
        });
    }

    [Fact]
    public void AlbumPhotos_AreReadFromEveryPageWithTheirFullSizeAddresses()
    {
        App.Run(app =>
        {
            FormMain main = app.Start();
            app.Go(1, "http://www.douban.com/photos/album/60001/");
            // Index 19 is the last item, so the count and the last title together show that the
            // later pages were read.
            Assert.Equal(20, app.List.Items.Count);
            Assert.Equal("合影", app.Column(0)[19]);
            Assert.Equal("p6000101", app.Column(0)[1]);
            Assert.Equal("http://img3.douban.com/view/photo/photo/public/p6000119.jpg", app.Column(1)[19]);
            Assert.Equal("该相册共有20幅图片", main.tishi.Text);
            // A page that cannot be read gives its error and frees the buttons.
            main.siteurl.Text = "http://www.douban.com/photos/album/60009/";
            App.Click(main, "button1");
            // The failing load is waited on by polling until button1 is enabled again; only then
            // are the single 404 message and the restored 确定 caption read.
            app.Until(() => App.Get<Button>(main, "button1").Enabled);
            Assert.Contains("404", Assert.Single(app.Messages));
            Assert.Equal("确定", App.Get<Button>(main, "button1").Text);
        });
    }

    [Fact]
    public void DiaryEntries_AreReadFromEveryPage()
    {
        App.Run(app =>
        {
            FormMain main = app.Start();
            app.Go(2, "http://www.douban.com/people/ahu/notes");
            Assert.Equal("十二月", app.Column(0)[11]);
            Assert.Equal("http://www.douban.com/note/ahu/11/", app.Column(1)[11]);
            Assert.Equal("共有12篇日记", main.tishi.Text);
        });
    }

    [Fact]
    public void Selection_TicksAllInvertsAndClears()
    {
        App.Run(app =>
        {
            FormMain main = app.Start();
            // With an empty list both buttons only show the same message, one per click.
            App.Click(main, "checkAll");
            App.Click(main, "checkOut");
            Assert.Equal(new[] { "你在选什么？", "你在选什么？" }, app.Messages);
            app.Go(0, "http://site.douban.com/xiaoyu/");
            App.Click(main, "checkAll");
            Assert.Equal(3, app.List.CheckedItems.Count);
            // Unticking row 0 and then inverting leaves only that row ticked, which is why one
            // checked item named 春天 is expected.
            app.List.Items[0].Checked = false;
            App.Click(main, "checkOut");
            Assert.Equal("春天", app.List.CheckedItems[0].Text);
            Assert.Equal(1, app.List.CheckedItems.Count);
            App.Click(main, "全选ToolStripMenuItem");
            Assert.Equal(3, app.List.CheckedItems.Count);
            App.Click(main, "反选ToolStripMenuItem");
            Assert.Equal(0, app.List.CheckedItems.Count);
            App.Click(main, "cleanUp");
            Assert.Equal(0, app.List.Items.Count);
        });
    }

    [Fact]
    public void CheckForUpdates_AsksExplorerToOpenTheAuthorsPage()
    {
        App.Run(app =>
        {
            FormMain main = app.Start();
            string log = Environment.GetEnvironmentVariable("EXPLORER_LOG");
            // The log is deleted first so that a file seen later must come from this click, and
            // polling lets the write happen after Click returns.
            File.Delete(log);
            App.Click(main, "使用反馈ToolStripMenuItem");
            app.Until(() => File.Exists(log) && File.ReadAllText(log) == "explorer.exe http://www.douban.com/people/sample_author\n");
        });
    }
}
