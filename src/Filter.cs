/*
 * Turns a group topic URL into one plain text. The 确定 handler checks the URL, reads the first page
 * and takes the page count from its pager, then walks every page in steps of 100 replies, adding
 * each reply whose author link equals the topic author's. GetPage does every fetch on the UI
 * thread, so the window waits until the last page is read. Any failure, in fetching or in parsing,
 * ends the run in one message box and keeps the text built so far.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
namespace MusicSite
{
    /// <summary>
    /// 脱水机: boils a group topic down to its author's own posts. Every page of the topic is read,
    /// and the opening post and the author's replies are shown in page order.
    /// </summary>
    public class Filter : Form
    {
        public Filter()
        {
            InitializeComponent();
        }
        //读取网页
        private String GetPage(String url)
        {
            // Reads the whole response as UTF-8, whatever the server declares, and closes the
            // stream before returning the text.
            WebClient client = new WebClient();
            Stream foo = client.OpenRead(url);
            StreamReader reader = new StreamReader(foo, Encoding.GetEncoding("utf-8"));
            String html = reader.ReadToEnd();
            foo.Close();
            return html;
        }
        //点“确定”后脱水
        private void button1_Click(object sender, EventArgs e)
        {
            if (siteurl.Text == "")
            {
                MessageBox.Show("请先输入豆瓣小组话题网址！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (!siteurl.Text.StartsWith("http://www.douban.com/group/topic/", StringComparison.Ordinal))
            {
                MessageBox.Show("·不是豆瓣小组话题网址\r\n·网址前需要加http://", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                // Cleared first so that text from an earlier topic never mixes with this one.
                result.Text = "";
                String sHTML = GetPage(siteurl.Text);
                // The last pager link holds the highest page number, as in FormMain's DoWork.
                int count = 0;
                foreach (Match match in Regex.Matches(sHTML, "start=(?<txt66>.*?)*>(?<txt77>[\\d]*)</a>", RegexOptions.IgnoreCase))
                {
                    // Each match overwrites count, so the last pager link wins. A last link of 5
                    // gives (5 - 1) * 100 = 400, and the loop below reads starts 0, 100, 200, 300
                    // and 400. With no match, count stays 0 and only the first page is read.
                    count = (Convert.ToInt32(match.Groups[2].ToString()) - 1) * 100;
                }
                String author = Regex.Match(sHTML, "class=\"from\">来自: <a href=\"(?<txt1>.*?)\"").Groups["txt1"].ToString();
                String text = Regex.Match(sHTML, "class=\"topic-content\"><p>(?<txt2>[\\s\\S]*?)</p>").Groups["txt2"].ToString();
                result.Text = FormMain.htmltotext(text);
                for (int i = 0; i <= count; i = i + 100)
                {
                    // Start 0 reuses the page already fetched instead of requesting it a second
                    // time.
                    String page = i == 0 ? sHTML : GetPage(siteurl.Text + "?start=" + i);
                    foreach (Match reply in Regex.Matches(page, "<h4><a href=\"(?<txt1>.*?)\"[\\s\\S]*?<p>(?<txt2>[\\s\\S]*?)</p>"))
                    {
                        // Only the topic author's own replies are kept.
                        if (reply.Groups["txt1"].ToString() == author)
                        {
                            result.Text = result.Text + "\n\n" + FormMain.htmltotext(reply.Groups["txt2"].ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("无法连接！请检查网络！\r\n详细信息：\r\n" + ex);
            }
        }

        #region 窗体设计
        private System.ComponentModel.IContainer components = null;
        private TextBox siteurl;
        private Button button1;
        private RichTextBox result;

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
            this.siteurl = new TextBox();
            this.button1 = new Button();
            this.result = new RichTextBox();
            this.SuspendLayout();
            // 
            // siteurl
            // 
            this.siteurl.Location = new Point(12, 12);
            this.siteurl.Name = "siteurl";
            this.siteurl.Size = new Size(408, 21);
            this.siteurl.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new Point(426, 11);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // result
            // 
            this.result.Location = new Point(12, 40);
            this.result.Name = "result";
            this.result.ReadOnly = true;
            this.result.Size = new Size(489, 360);
            this.result.TabIndex = 2;
            // 
            // Filter
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(513, 412);
            this.Controls.Add(this.siteurl);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.result);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Filter";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "脱水机";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
