/*
 * Opens the 脱水机 dialog from the menu, feeds it a topic address and then a people address, and
 * checks the filtered text and the single message for the wrong address.
 */
using System;
using System.Windows.Forms;
using MusicSite;
using Xunit;

/// <summary>脱水机.</summary>
public class FilterTests
{
    [Fact]
    public void Filter_KeepsTheAuthorsPostsFromEveryPage()
    {
        App.Run(app =>
        {
            FormMain main = app.Start();
            string result = null;
            app.OnDialog = f =>
            {
                f.Controls["siteurl"].Text = "http://www.douban.com/group/topic/30001/";
                App.Click(f, "button1");
                // Captured before the second address runs, so only the topic's output is asserted.
                result = f.Controls["result"].Text;
                f.Controls["siteurl"].Text = "http://www.douban.com/people/ahu/";
                App.Click(f, "button1");
                f.Close();
            };
            App.Click(main, "脱水机ToolStripMenuItem1");
            Assert.Equal("出发了\n第一站 <成都>\n\n第二站\n重庆\n\n第三站 西安\n\n到家了 <完>", result);
            Assert.Equal(new[] { "·不是豆瓣小组话题网址\r\n·网址前需要加http://" }, app.Messages);
        });
    }
}
