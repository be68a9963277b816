/*
 * Lists and downloads material from a music and social site in four modes, chosen by comboBox1's
 * index. Mode 0 scrapes song names and rawUrl values from one site page. Modes 1 and 2 page
 * through a photo album or diary list with start= offsets on backgroundWorker1. Mode 3 logs into
 * the radio API and reads liked songs as JSON in GetRadioList. Each listing fills listView1 with
 * rows of name, URL and file name, while Unit and Format hold the counter word and file extension.
 * Pressing 下载 makes DownBtn start a thread running NewDowloadThread, which takes a folder name
 * from PageHtml and calls DownFile for each ticked row; the string StartEnd is the stop flag they
 * share.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml;
namespace MusicSite
{
    public class FormMain : Form
    {
        /// <summary>
        /// Full-size photo address built for each album match in backgroundWorker1_DoWork from the
        /// thumbnail address.
        /// </summary>
        public String PhotoUrl = "";
        /// <summary>
        /// Last page fetched by a listing. NewDowloadThread reads its &lt;title&gt; to name the
        /// download folder, so it must hold a page from the current listing before downloads start.
        /// </summary>
        public String PageHtml = "";
        public String bb = "";
        /// <summary>
        /// Highest start= offset the album or diary loop will request. backgroundWorker1_DoWork
        /// resets it to 0 before reading the pager, so the initial 2000 is never used by a listing.
        /// </summary>
        public int count = 2000;
        public String DownNum = "1";
        public int SleepTime = 3000;
        /// <summary>
        /// Shown as the window title and used as the prefix of each mode's title.
        /// </summary>
        public string version = "豆瓣匠 V1.3.5";
        /// <summary>
        /// Compared with the last eight characters of the remote entry's content in
        /// VersionChecking. Any difference, higher or lower, brings up the update prompt.
        /// </summary>
        public int OldVersionNum=20140318;
        /// <summary>
        /// The start= offset of the page being fetched in backgroundWorker1_DoWork, stepped by the
        /// page size.
        /// </summary>
        public int i = 0;
        /// <summary>
        /// Count of rows DownFile has finished in this run. It feeds the 已下载 figure in the status
        /// text, and the radio auto loop treats 0 as a pass that saved nothing.
        /// </summary>
        public int num = 0;
        /// <summary>
        /// Running total for GetFileNum. The recursion adds to this field instead of summing return
        /// values, so every caller sets it to 0 first.
        /// </summary>
        private int fileNum=0;
        /// <summary>
        /// Accumulated &lt;img&gt; and title lines for the album log. button1_Click empties it, so
        /// List.html covers only the rows downloaded since the last listing.
        /// </summary>
        public string WriteHtml = "";
        /// <summary>
        /// Folder under SavePath that receives the current run's files. It comes from the page
        /// title, or is fixed for the radio.
        /// </summary>
        public string SongDirectory = "";
        /// <summary>
        /// "start" while a download run is going and "end" once 停止 is pressed. DownFile checks it
        /// after each chunk, and NewDowloadThread checks it after each row.
        /// </summary>
        public string StartEnd = "end";
        public string MyMessageBox = "";
        /// <summary>
        /// Extension appended to every saved file name, set per mode before listing.
        /// </summary>
        public string Format = "";
        /// <summary>
        /// Counter word used in the status texts, e.g. 首 for songs or 张 for photos.
        /// </summary>
        public string Unit = "";
        /// <summary>
        /// Extra line added to the radio completion message. It is set when the artist info file
        /// could not be built.
        /// </summary>
        public string AddMessage = "";
        /// <summary>
        /// "0" in the config means the program has not run before, and the constructor then offers
        /// the settings dialog.
        /// </summary>
        public string FirstUse = "";
        /// <summary>
        /// Base save folder from the NewPath setting. The mode handler appends a mode sub-folder
        /// when SaveOnOFF is "0".
        /// </summary>
        public string SavePath = "";
        public string SaveOnOFF = "";
        public string MusicPath = "";
        public string PicturePath = "";
        public string NotesPath = "";
        public string FMPath = "";
        /// <summary>
        /// Total shown at the start of each download status line, built in download_Click from all
        /// rows, not only ticked ones.
        /// </summary>
        public string AllText = "";
        public static FormMain FormMainTemp;
        //电台登录信息
        public static string user_id;
        private string err;
        public static string token;
        public static string expire;
        private string r;
        /// <summary>
        /// Login name and password read by GetRadioList. Null values are sent as empty strings.
        /// </summary>
        public static string user_name;
        public static string password;
        private string email;
        private string retoken;
        /// <summary>
        /// Number of liked songs from the last GetRadioList. NewDowloadThread compares it with the
        /// file count of the radio folder to decide whether auto download is done.
        /// </summary>
        public static int liked;
        public static int played;
        public static int banned;
        /// <summary>
        /// Raw JSON text of the login reply and of the liked-song list, kept after parsing.
        /// </summary>
        private string jsonString;
        private string jsonStringS;
        /// <summary>
        /// Builds the form, loads the settings, sets up the list columns and handles first use
        /// before the update check. Returning on a declined first-use prompt skips VersionChecking
        /// for that launch.
        /// </summary>
        public FormMain()
        {
            InitializeComponent();
            InitializeBackgoundWorker();
            CheckForIllegalCrossThreadCalls = false;//关闭对错误的线程调用方式的捕获（捕获并非阻止，而是阻止后输出log）
            notifyIcon1.Visible = false;            
            //读取配置文件
            UpConfig();
            // UpConfig must run before this line. Setting the index fires
            // comboBox1_SelectedIndexChanged, which reads MusicPath and may rebuild SavePath from
            // it.
            comboBox1.SelectedIndex = 0;            
            listView1.CheckBoxes = true;
            listView1.View = View.Details;
            listView1.GridLines = true;
            listView1.Columns.Add("名称", 160, HorizontalAlignment.Left);
            listView1.Columns.Add("地址", 300, HorizontalAlignment.Left);
            listView1.Columns.Add("说明", 0, HorizontalAlignment.Left);
            Text = version;
            //首次使用               
            if (FirstUse == "0")
            {
                System.Windows.Forms.DialogResult result = MessageBox.Show("您是首次使用本软件，是否先设置保存路径？\r\n您也可以稍候在“设置”中进行修改", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                //如果结果是OK
                if (result == System.Windows.Forms.DialogResult.OK)
                {                    
                    // The settings dialog opens modally with this form as owner, so the next lines
                    // run only after it closes.
                    Set s = new Set();                    
                    s.Owner = this;
                    s.ShowDialog();
                    // FirstUse is written as "1" to the exe config only, so the prompt does not
                    // come back on later launches. The in-memory FirstUse field keeps "0" for this
                    // session.
                    Configuration cfa = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                    cfa.AppSettings.Settings["FirstUse"].Value = "1";
                    cfa.Save();                    
                }
                else
                {
                    // Declining still marks first use as done, then returns so no version check
                    // runs on this launch.
                    Configuration cfa = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                    cfa.AppSettings.Settings["FirstUse"].Value = "1";
                    cfa.Save();
                    return;
                }
            }
            // Runs on the UI thread during construction, so a slow reply delays the window's first
            // display.
            VersionChecking();
        }
        public void UpConfig()
        {
            // Each value is null if its key is absent from appSettings. Later string comparisons,
            // such as FirstUse == "0", are then false.
            FirstUse = ConfigurationSettings.AppSettings["FirstUse"];
            SavePath = ConfigurationSettings.AppSettings["NewPath"];
            SaveOnOFF = ConfigurationSettings.AppSettings["SaveOnOFF"];
            MusicPath = ConfigurationSettings.AppSettings["MusicPath"];
            PicturePath = ConfigurationSettings.AppSettings["PicturePath"];
            NotesPath = ConfigurationSettings.AppSettings["NotesPath"];
            FMPath = ConfigurationSettings.AppSettings["FMPath"];
        }
        //获取文件数目
        public int GetFileNum(string srcPath)
        {
            // Counts files under srcPath, recursing into sub-folders. For a folder with 3 files
            // and a sub-folder holding 2, fileNum ends 5 higher. A missing folder or access error
            // shows the exception and returns the count reached so far.
            try
            {
                string[] fileLists = Directory.GetFileSystemEntries(srcPath);
                foreach (string file in fileLists)
                {
                    if (Directory.Exists(file))
                    {
                        GetFileNum(file);
                    }
                    else
                    {
                        fileNum++;//获取文件总数
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            // Returns the shared field, so the top-level call reports the total of all levels.
            return fileNum;
        }

        //版本检算
        private void VersionChecking()
        {
            // Reads an Atom entry and compares the tail of its content with OldVersionNum. Network
            // or parse errors, including content shorter than eight characters or a non-numeric
            // tail, land in the catch and show a notice.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load("http://api.douban.com/people/sample_author");
                XmlNamespaceManager xmlspace = new XmlNamespaceManager(doc.NameTable);
                xmlspace.AddNamespace("db", "http://www.w3.org/2005/Atom");
                XmlElement root = doc.DocumentElement;
                // The db prefix is bound to the Atom namespace so that the XPath can select the
                // root entry element.
                XmlNodeList nodelist = root.SelectNodes("/db:entry", xmlspace);
                foreach (XmlNode x in nodelist)
                {
                    foreach (XmlNode itr in x.ChildNodes)
                    {
                        String name = itr.Name;
                        switch (name)
                        {
                            case "content":
                                String version = itr.InnerText;
                                // Takes the last eight characters. For content ending in
                                // "…12345678" that is 12345678, which Convert.ToInt32 turns into a
                                // number.
                                String newversion = version.Substring(version.Length - 8);
                                if (Convert.ToInt32(newversion) != OldVersionNum)
                                {
                                    DialogResult result = MessageBox.Show("当前软件有新版本(" + newversion + ")，是否更新？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                                    if (result == DialogResult.OK)
                                    {
                                        // Accepting the update opens a page through explorer.exe
                                        // and ends the whole process at once.
                                        System.Diagnostics.Process.Start("explorer.exe", "http://weibo.com/sample_author");
                                        Environment.Exit(0);
                                    }
                                    else
                                    {
                                        // Declining leaves the method after the first differing
                                        // content node.
                                        return;
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show("豆娘貌似又开小差了……", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        //第二线程设定
        private void InitializeBackgoundWorker()
        {
            //开启报告进度更新功能
            backgroundWorker1.WorkerReportsProgress = true;
            //开启报告中断功能
            backgroundWorker1.WorkerSupportsCancellation = true;
            //订阅线程工作事件，线程的主要工作在该时间中完成
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            //订阅ProgressChanged事件
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
            // 订阅RunWorkerComleted事件
            //在该事件中，判断线程是出现异常，被取消，还是正常结束
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
        }
        //点“确定”后，按下载类型分析网址并列出条目
        private void button1_Click(object sender, EventArgs e)
        {            
            // Clears the rows, the download counter and the album log so that a new listing starts
            // fresh.
            listView1.Items.Clear();
            num = 0;
            WriteHtml = "";
            //根据下载类型添加分析条件
            if (comboBox1.SelectedIndex == 0)
            {
                // Unit and Format are set before validation, so they match the chosen mode even
                // when the address is rejected.
                Unit = "首";
                Format = ".mp3";
                if (siteurl.Text == "")
                {
                    MessageBox.Show("请先输入豆瓣音乐人的小站网址！");
                    return;
                }
                // Addresses under 22 characters are rejected first. The prefix check below rejects
                // any other host.
                if (siteurl.Text.Length < 22)
                {
                    MessageBox.Show("你输入的是神马网址？！");
                    return;
                }
                if (!siteurl.Text.StartsWith("http://site.douban.com/", StringComparison.Ordinal))
                {
                    MessageBox.Show("·不是豆瓣音乐人的小站网址\r\n·网址前需要加http://");
                    return;
                }
                try
                {
                    String ListUrl = siteurl.Text;
                    WebClient Listclient = new WebClient();
                    // Mode 0 fetches its page synchronously on the UI thread. Any failure is
                    // caught below and shown with the exception text.
                    Stream Listfoo = Listclient.OpenRead(ListUrl);
                    StreamReader Listreader = new StreamReader(Listfoo, Encoding.GetEncoding("utf-8"));
                    PageHtml = Listreader.ReadToEnd();
                    // Embedded JSON escapes slashes as \/. Turning them into / makes the captured
                    // URLs usable and lets the regex match plain text.
                    PageHtml = PageHtml.Replace("\\/", "/");
                    Listfoo.Close();
                    // Group 1 is the name and group 2 the rawUrl that follows it, up to the next
                    // "id" key. For text like "name":"Song A","url":…,"rawUrl":"…/a.mp3","id" the
                    // row becomes (Song A, …/a.mp3, Song A).
                    MatchCollection matchsong = Regex.Matches(PageHtml, "name\":\"(?<txt3>.*?)\",\"url.*?rawUrl\":\"(?<txt4>.*?)\",\"id", RegexOptions.IgnoreCase);
                    foreach (Match matchname in matchsong)
                    {
                        // The third column is the file name DownFile uses, so songs are saved
                        // under their titles.
                        listView1.Items.Add(new ListViewItem(new String[] { matchname.Groups[1].ToString(), matchname.Groups[2].ToString(), matchname.Groups[1].ToString() }));
                    }
                    // Rows are appended to the list just cleared, so this count is the number of
                    // songs on the page.
                    tishi.Text = "该音乐人共有" + listView1.Items.Count + "首歌曲";
                }
                catch (Exception ex)
                {
                    MessageBox.Show("无法连接！请检查网络！\r\n详细信息：\r\n" + ex);
                }             
            }
            if (comboBox1.SelectedIndex == 1)
            {
                Unit = "张";
                Format = ".jpg";
                if (siteurl.Text == "")
                {
                    MessageBox.Show("请先输入相册网址！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (siteurl.Text.Length < 22)
                {
                    MessageBox.Show("你输入的是神马网址？！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Both StartsWith calls are evaluated with &, and the address is rejected only
                // when neither prefix matches.
                if (!siteurl.Text.StartsWith("http://www.douban.com/photos/", StringComparison.Ordinal) & !siteurl.Text.StartsWith("http://site.douban.com/widget/", StringComparison.Ordinal))
                {
                    MessageBox.Show("·不是相册网址\r\n·网址前需要加http://", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                try
                {
                    // The buttons stay disabled until backgroundWorker1_RunWorkerCompleted
                    // re-enables them, so a second listing cannot start while one runs.
                    button1.Enabled = false;
                    button1.Text = "加载中";                   
                    download.Enabled = false;
                    // RunWorkerAsync throws InvalidOperationException if the worker is still busy.
                    // That case is caught below.
                    backgroundWorker1.RunWorkerAsync();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("无法连接！请检查网络！\r\n详细信息：\r\n" + ex, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }                
            }
            if (comboBox1.SelectedIndex == 2)
            {
                Unit = "篇";
                Format = ".html";
                if (siteurl.Text == "")
                {
                    MessageBox.Show("请先输入日记网址！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (siteurl.Text.Length < 22)
                {
                    MessageBox.Show("你输入的是神马网址？！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (!siteurl.Text.StartsWith("http://www.douban.com/people/", StringComparison.Ordinal) & !siteurl.Text.StartsWith("http://site.douban.com/widget/", StringComparison.Ordinal))
                {
                    MessageBox.Show("·不是日记网址\r\n·网址前需要加http://", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                try
                {
                    button1.Enabled = false;
                    button1.Text = "加载中";
                    download.Enabled = false;
                    backgroundWorker1.RunWorkerAsync();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("无法连接！请检查网络！\r\n详细信息：\r\n" + ex, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }                
            }
            // In radio mode this button only clears the token and asks for a login; listing
            // happens in GetRadioList.
            if (comboBox1.SelectedIndex == 3)
            {
                token = "";
                MessageBox.Show("请先登陆！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }            
        }
        //获取豆瓣电台红心歌曲列表
        public void GetRadioList()
        {
            // Radio songs use the song unit and .mp3, even though the list request asks for the
            // aac format.
            Unit = "首";
            Format = ".mp3";
            Text = version + "- 豆瓣电台下载(" + user_name + ")";
            button1.Enabled = false;
            siteurl.Enabled = false;
            num = 0;
            // Cleared so that a failed login leaves no earlier reply behind.
            jsonString = "";
            try
            {
                // The login request sends the escaped name and password as query values. The reply
                // is JSON that is read into GetUserInfo.
                string UrlLogin = "https://www.douban.com/j/app/login?email=" + Uri.EscapeDataString(user_name ?? "") + "&password=" + Uri.EscapeDataString(password ?? "") + "&app_name=radio_android&version=606&client=s:mobile|y:android 2.3.5|f:606|m:Douban|d:-1629744272|e:hkcsl_cht_htc_desire_s";
                WebClient LoginClient = new WebClient();
                Stream LoginStream = LoginClient.OpenRead(UrlLogin);
                StreamReader LoginReader = new StreamReader(LoginStream, Encoding.GetEncoding("utf-8"));
                jsonString = LoginReader.ReadToEnd();
                LoginStream.Close();
                // Only token, user_id and expire from this reply are used, and only to build the
                // list request below.
                DataContractJsonSerializer LoginJsonInfo = new DataContractJsonSerializer(typeof(GetUserInfo)); MemoryStream LoginmStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonString)); GetUserInfo LoginReply = (GetUserInfo)LoginJsonInfo.ReadObject(LoginmStream);
                // Asks for up to 1000 liked songs, passing the session values from the login
                // reply.
                string play_list = "https://www.douban.com/j/app/radio/liked_songs?count=1000&token=" + LoginReply.token + "&exclude=&version=606&client=s:mobile|y:android 2.3.5|f:606|m:Douban|d:-1629744272|e:hkcsl_cht_htc_desire_s&app_name=radio_android&from=android_606_Douban&user_id=" + LoginReply.user_id + "&expire=" + LoginReply.expire + "&formats=aac";
                 WebClient play_listclient = new WebClient();
                Stream play_listStream = play_listclient.OpenRead(play_list);
                StreamReader play_listreader = new StreamReader(play_listStream, Encoding.GetEncoding("utf-8"));
                jsonStringS = play_listreader.ReadToEnd();
                play_listStream.Close();
                DataContractJsonSerializer play_listInfo = new DataContractJsonSerializer(typeof(PlayList));
                MemoryStream play_listmStream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStringS));
                PlayList play_listJsonInfo = (PlayList)play_listInfo.ReadObject(play_listmStream);                
                // If the reply has no songs array, songs is null and .Count throws. The catch
                // below then reports a connection problem.
                liked = play_listJsonInfo.songs.Count;
                foreach (PlayList.Song song in play_listJsonInfo.songs)
                    {
                    // Rows are appended without clearing the list. The title is both the display
                    // name and the file name, and url is the download address.
                    listView1.Items.Add(new ListViewItem(new String[] { song.title.ToString(), song.url.ToString(),song.title.ToString()}));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("无法连接！请检查网络！\r\n详细信息：\r\n" + ex);
            }
        }             
        //多线程的ProgressChanged事件
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }
        //线程工作：抓取相册或日记列表
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // pageSize is the page stride for the "start=" query, with 18 photos or 10 diary
            // entries per page. Other modes leave it 0, and only modes 1 and 2 start this worker.
            int pageSize=0;
            // Only modes 1 and 2 start this worker. The page stride is 18 photos or 10 diary
            // entries.
            if (comboBox1.SelectedIndex == 1)
            {
                pageSize=18;
            }
            if (comboBox1.SelectedIndex == 2)
            {
                pageSize=10;
            }
            // Resets the page bound, offset and bar before reading the first page. Exceptions here
            // are not caught and reach RunWorkerCompleted as e.Error.
            count = 0;
            i = 0;
            ProgressBar.Value = 0;
            String sHTML;
            //获得起始页
            string findurl = siteurl.Text;
            WebClient myclient = new WebClient();
            Stream fs = myclient.OpenRead(findurl);
            StreamReader reader = new StreamReader(fs, Encoding.GetEncoding("utf-8"));
            sHTML = reader.ReadToEnd();
            sHTML = sHTML.Replace("\\/", "/");
            fs.Close();
            // Matches pager links ending in a number. Each match overwrites count, so the last
            // link's number wins. For an album whose last pager link reads 5, count becomes 5*18 =
            // 90.
            MatchCollection matches = Regex.Matches(sHTML, "start=(?<txt66>.*?)*>(?<txt77>[\\d]*)</a>", RegexOptions.IgnoreCase);
            foreach (Match match in matches)
            {
                String Endpage = match.Groups[2].ToString();
                Endpage = Endpage.Replace("\"", "");
                count = Convert.ToInt32(Endpage)* pageSize;               
            }
            //取得页数后，退到第一页去爬
            i = 0;
            // Offsets run from 0 to count inclusive in steps of pageSize. With count 90 and stride
            // 18, the pages fetched are start=0, 18, 36, 54, 72 and 90.
            while (i <= count)
            {
                // 中断判断，支持中断功能
                if (backgroundWorker1.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                if (count > 0)
                {
                    // Progress percentage from the offset, e.g. i 36 of count 90 gives 40%.
                    int x = i * 100 / count;
                    ProgressBar.Value = x;
                    Jindu.Text = x + "%";
                }
                else
                {
                    // With no pager links count is 0. Setting it to 1 avoids dividing by zero. The
                    // single page is fetched with start=0, and the next step of pageSize pushes i
                    // past count.
                    count = 1;
                    int x = 100;
                    ProgressBar.Value = i * 100 / count;
                    Jindu.Text = x + "%";
                }
                // The entered address is reused with ?start=i appended for every page, including
                // the first.
                string url = siteurl.Text;
                url = url + "?start=" + i;
                WebClient client = new WebClient();
                // Overwrites PageHtml each round, so after the loop it holds the last page
                // fetched, which NewDowloadThread uses for the folder name.
                Stream foo = client.OpenRead(url);
                StreamReader reader1 = new StreamReader(foo, Encoding.GetEncoding("utf-8"));
                PageHtml = reader1.ReadToEnd();
                PageHtml = PageHtml.Replace("\\/", "/");
                foo.Close();
                if (comboBox1.SelectedIndex == 1)
                {
                // Captures the title attribute (txt2), the thumbnail address up to thumb/public/
                // (txt4) and the image id (txt5).
                MatchCollection matchName = Regex.Matches(PageHtml, "photolst_photo\"\\stitle=(?<txt2>[\\s\\S\\r+]*?)>[\\s\\S]*?src=(?<txt4>.*?)thumb/public/(?<txt5>.*?).jpg", RegexOptions.IgnoreCase);
                    foreach (Match match in matchName)
                    {
                        // Swaps the thumbnail path for the full-size one: a thumbnail at
                        // X/thumb/public/p1.jpg gives X/photo/public/p1.jpg, with quotes then
                        // stripped.
                        PhotoUrl = match.Groups["txt4"].ToString() + "photo/public/" + match.Groups["txt5"].ToString() + ".jpg";
                        PhotoUrl = PhotoUrl.Replace("\"", "");
                        String newname = match.Groups["txt2"].ToString();
                        newname = newname.Replace("\"", "");
                        newname = newname.Replace("\r\n", "").Trim();
                        // The third column is always the id, so photos are saved as id.jpg
                        // whatever their title. A blank title shows the id as the name.
                        if (newname != "")
                        {
                            listView1.Items.Add(new ListViewItem(new String[] { newname, PhotoUrl, match.Groups["txt5"].ToString() }));
                        }
                        else
                        {
                            listView1.Items.Add(new ListViewItem(new String[] { match.Groups["txt5"].ToString(), PhotoUrl, match.Groups["txt5"].ToString() }));
                        }
                        if (match.Success)
                        {
                            // Page number counted from 0, e.g. offset 36 with stride 18 shows 第2页.
                            tishi.Text = "抓取第" + (i / pageSize) + "页";
                        }
                        else
                        {
                            MessageBox.Show("无法连接！请检查网络！\r\n详细信息：\r\n", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            backgroundWorker1.CancelAsync();
                            break;
                        }
                    }
                    // Updated after every page, so the total grows as the loop goes on.
                    tishi.Text = "该相册共有" + listView1.Items.Count + "幅图片";
                    Jindu.Text = "";
                }
                if (comboBox1.SelectedIndex == 2)
                {
                    // Captures the entry title (txt4) and its link (txt2). The title is both the
                    // display name and the file name, and the link is saved as .html.
                    MatchCollection matchName = Regex.Matches(PageHtml, "class=\"ll\"[\\s\\S\\r+]title=\"(?<txt4>.*?)\"[\\s\\S\\r+]href=\"(?<txt2>.*?)\">", RegexOptions.IgnoreCase);
                    foreach (Match match in matchName)
                    {
                        listView1.Items.Add(new ListViewItem(new String[] { match.Groups["txt4"].ToString(), match.Groups["txt2"].ToString(), match.Groups["txt4"].ToString() }));
                        if (match.Success)
                        {
                            tishi.Text = "抓取第" + (i / pageSize) + "页";
                        }
                        else
                        {
                            MessageBox.Show("无法连接！请检查网络！\r\n详细信息：\r\n", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            backgroundWorker1.CancelAsync();
                            break;
                        }
                    }
                    tishi.Text = "共有" + listView1.Items.Count + "篇日记";
                    Jindu.Text = "";
                }
                // Advances to the next page. Because count was set to at least 1 above, a zero
                // page size would never leave this loop.
                i = i +pageSize;                
            }
        }
        //线程结束
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Error carries any exception that escaped DoWork, such as a failed request.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (e.Cancelled)
            {
                MessageBox.Show("取消操作！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // Runs whether the worker failed, was cancelled or finished, so the listing buttons
            // always come back.
            button1.Enabled = true;
            button1.Text = "确定";
            download.Enabled = true;
            ProgressBar.Value = 0;
        }
        //全选
        private void checkAll_Click(object sender, EventArgs e)
        {
           }
        //清空
        private void cleanUp_Click(object sender, EventArgs e)
        {
            
        }
        //反选
        private void checkOut_Click(object sender, EventArgs e)
        {
           }
        private void siteurl_TextChanged(object sender, EventArgs e)
        {

        }
        private void siteurl_Click(object sender, EventArgs e)
        {

        }
        private void textBox3_TextChanged(object sender, EventArgs e)
        {

        }
        private void progressBar1_Click(object sender, EventArgs e)
        {

        }
        //全选按钮
        private void checkAll_Click_1(object sender, EventArgs e)
        {
            // With an empty list this warns and returns without changing anything.
            if (listView1.Items.Count <= 0)
            {
                MessageBox.Show("你在选什么？");
                return;
            }
            foreach (ListViewItem item in listView1.Items)
            {
                if (item.Checked == false)
                    item.Checked = true;
            }
        }
        //反选按钮
        private void checkOut_Click_1(object sender, EventArgs e)
        {
            if (listView1.Items.Count <= 0)
            {
                MessageBox.Show("你在选什么？");
                return;
            }
            foreach (ListViewItem item in listView1.Items)
            {
                // Flips each row, so ticked rows become unticked and the other way round.
                item.Checked = !item.Checked;
            }
        }
        //清空按钮
        private void cleanUp_Click_1(object sender, EventArgs e)
        {
            // Removing the rows also drops their ticks, so 下载 then reports that nothing is
            // selected.
            listView1.Items.Clear();
        }
        //下载新的方法
        private void DownFile(String URL, String Filename, ProgressBar Prog)
        {
            // An existing file is skipped without counting it in num. Two rows whose cleaned names
            // match therefore save only the first.
            if (File.Exists(Filename))
            {
                return;
            }
            // GetResponse throws on an HTTP error status. The exception leaves DownFile and
            // reaches the catch in DownBtn's thread.
            HttpWebRequest Myrq = (HttpWebRequest)HttpWebRequest.Create(URL);
            HttpWebResponse myrp = (HttpWebResponse)Myrq.GetResponse();
            long totalBytes = myrp.ContentLength;
            // An unknown length (-1) leaves the bar's maximum as it was.
            if (totalBytes > 0)
                Prog.Maximum = (int)totalBytes;
            Stream st = myrp.GetResponseStream();
            Stream so = new FileStream(Filename, FileMode.Create);
            long totalDownloadedByte = 0;
            // Copies 1 KB at a time and updates the status and bar after each chunk.
            byte[] by = new byte[1024];
            // Starts at 1 so that if the first Read throws, the finally block still sees a
            // non-zero size and deletes the empty file.
            int osize = 1;
            try
            {
                osize = st.Read(by, 0, by.Length);
                while (osize > 0)
                {
                    totalDownloadedByte = osize + totalDownloadedByte;
                            ConfigurationManager.RefreshSection("appSettings");
                            // Shows the total, rows still ticked, files done and KB of this file,
                            // e.g. 共20首 | 剩余5首 | 已下载3首 | 当前已下载：512 KB.
                            tishi.Text = AllText + " | 剩余" + listView1.CheckedItems.Count + Unit + " | 已下载" + num + Unit + " | 当前已下载：" + (totalDownloadedByte / 1024) + " KB";                        
                    so.Write(by, 0, osize); 
                    // Clamped because an unknown length leaves Maximum at an older value, and a
                    // Value above Maximum throws ArgumentOutOfRangeException.
                    Prog.Value = (int)Math.Min(totalDownloadedByte, Prog.Maximum);
                    osize = st.Read(by, 0, by.Length);
                    // The stop flag is tested after the next chunk is read. A stop therefore
                    // leaves osize above 0, and the finally block deletes the file.
                    if (StartEnd == "end")
                    {
                        tishi.Text = "状态";
                        break;
                    }
                }
            }
            finally
            {
                so.Close();
                st.Close();
                // A copy that was stopped or failed before its end leaves no part of the file, so
                // the next run does not skip it.
                if (osize > 0)
                {
                    File.Delete(Filename);
                }
            }
            // Reached only when no exception escaped the copy. Files skipped as existing return
            // earlier and are not counted.
            num = num + 1;
        }
        /// <summary>
        /// Turns &amp;lt;, &amp;gt; and &amp;nbsp; into their characters and &lt;br&gt; into a
        /// newline, leaving every other entity as it is. Null becomes "". For example
        /// "A&amp;nbsp;&amp;lt;B&amp;gt;" becomes "A &lt;B&gt;".
        /// </summary>
        public static String htmltotext(String chr)
        {
            if (chr == null)
            {
                return "";
            }
            chr = chr.Replace("&lt;", "<");
            chr = chr.Replace("&gt;", ">");
            chr = chr.Replace("<br>", "\n");
            chr = chr.Replace("&nbsp;", " ");
            return chr;
        }

        #region 多线程开关

        /// <summary>
        /// Runs on the thread started by DownBtn. It creates the target folder, downloads each
        /// ticked row in turn, writes the album and artist logs, removes each finished row, and at
        /// the end either finishes the run or, for radio auto mode, reloads the list and starts
        /// another pass.
        /// </summary>
        private void NewDowloadThread()
        {
            ConfigurationManager.RefreshSection("appSettings");
            // Every mode except the radio names its folder from the current page's title.
            if (comboBox1.SelectedIndex != 3)
            {
                // PageHtml holds the last page fetched, and its <title> names the folder. If there
                // are several matches, the last one wins.
                MatchCollection Titles = Regex.Matches(PageHtml, "<title>(?<Name>[\\s\\S]*?)</title>", RegexOptions.IgnoreCase);
                foreach (Match match in Titles)
                {
                    SongDirectory = match.Groups["Name"].ToString();
                    SongDirectory = SongDirectory.Trim();
                    // Drops the site suffixes from the title so that only the owner's name is
                    // left.
                    SongDirectory = SongDirectory.Replace("的小站", "");
                    SongDirectory = SongDirectory.Replace("（豆瓣音乐人 ）", "");
                    SongDirectory = htmltotext(SongDirectory);
                    SongDirectory = SongDirectory.Replace("\n", "");
                    // Removes characters that are not allowed in file names; for example "A/B: C"
                    // becomes "AB C".
                    string strIllegalChars = "\\:|\\;|\\/|\\\\|\\||\\,|\\*|\\?|\\\"|\\<|\\>";
                    Regex regFileName = new Regex(strIllegalChars);
                    SongDirectory = regFileName.Replace(SongDirectory, "");
                    // Creating a folder that already exists is not an error, so a repeated run
                    // reuses it.
                    Directory.CreateDirectory(SavePath + Path.DirectorySeparatorChar + SongDirectory);
                }
            }
            else
            {
                // Radio downloads always go to one fixed folder under SavePath.
                SongDirectory = "我的豆瓣电台";
                Directory.CreateDirectory(SavePath + Path.DirectorySeparatorChar + SongDirectory);
            }
            foreach (ListViewItem item in listView1.CheckedItems)
            {
                //方法一：文件名中非法字符替换
                string strName = item.SubItems[2].Text;
                // Column 2 gives the file name and column 1 the address. The same characters are
                // removed as from the folder name, so "a?b" is saved as "ab" plus Format.
                string strIllegalChars = "\\:|\\;|\\/|\\\\|\\||\\,|\\*|\\?|\\\"|\\<|\\>";
                Regex regFileName = new Regex(strIllegalChars);
                string strSongName = regFileName.Replace(strName, "");
                String DownLoadSongURL = item.SubItems[1].Text;
                //判断是那种情况，开始下载
                DownFile(DownLoadSongURL, SavePath + Path.DirectorySeparatorChar + SongDirectory + Path.DirectorySeparatorChar + strSongName + Format, ProgressBar);
                //记录日志
                if (comboBox1.SelectedIndex == 1)
                {
                    // Appends this photo to the log, e.g. id p1 and title T add "<img
                    // src=p1.jpg><br><br>T<br>". The src matches the saved name because both use
                    // column 2.
                    WriteHtml = WriteHtml + "<img src=" + item.SubItems[2].Text + Format + "><br><br>" + item.SubItems[0].Text + "<br>";

                    // List.html is rewritten in full after every photo, so it always lists all
                    // photos saved since the listing.
                    StreamWriter AddHtml = System.IO.File.CreateText(SavePath + Path.DirectorySeparatorChar + SongDirectory + Path.DirectorySeparatorChar + "List.html");
                    AddHtml.WriteLine(WriteHtml);
                    AddHtml.Close();
                }
                //如果下载歌曲的时候还选了生成文件，则下载结束的时候生成目录文件
                if (comboBox1.SelectedIndex == 0 && MusicInfo.CheckState == CheckState.Checked)
                {
                    try
                    {
                        // Builds the artist API address from the site address: the site host is
                        // replaced by the API people path and the last slash is removed, so an
                        // address ending in name/ ends in name.
                        String ApiUrl = siteurl.Text;
                        ApiUrl = ApiUrl.Replace("site.douban.com", "api.douban.com/people");
                        ApiUrl = ApiUrl.Remove(ApiUrl.LastIndexOf("/"), 1);
                        XmlDocument doc = new XmlDocument();
                        doc.Load(ApiUrl);
                        XmlNamespaceManager xmlspace = new XmlNamespaceManager(doc.NameTable);
                        xmlspace.AddNamespace("db", "http://www.w3.org/2005/Atom");
                        XmlElement root = doc.DocumentElement;
                        XmlNodeList nodelist = root.SelectNodes("/db:entry", xmlspace);
                        String InfoText = "";
                        foreach (XmlNode x in nodelist)
                        {
                            foreach (XmlNode itr in x.ChildNodes)
                            {
                                String name = itr.Name;
                                switch (name)
                                {
                                    case "title":
                                        InfoText = InfoText + itr.InnerText;
                                        break;
                                    case "author":
                                        break;
                                    // Title and content text are joined with no separator between
                                    // them.
                                    case "content":
                                        InfoText = InfoText + itr.InnerText;
                                        break;
                                }
                                // The info file is rewritten after every child node and for every
                                // downloaded song, each time with the text gathered so far.
                                StreamWriter writeConfigInfo = System.IO.File.CreateText(SavePath + Path.DirectorySeparatorChar + SongDirectory + Path.DirectorySeparatorChar + "小站信息.txt");
                                AddMessage = "";
                                writeConfigInfo.WriteLine(InfoText);
                                writeConfigInfo.Close();
                            }
                        }
                    }
                    catch
                    {
                        // Any failure to load or write the info makes the completion message add
                        // this note, and the download loop goes on.
                        AddMessage = "该音乐人在豆瓣并未注册，忽略生成信息文件操作！";
                    }
                }
                // After a stop, the row just handled stays in the list and ticked, the button
                // returns to 下载 and the loop ends.
                if (StartEnd == "end")
                {
                    StartEnd = "start";
                    download.Text = "下载";
                    break;                   
                }
                else
                {
                    // Removes the finished row, so the remaining-count in the status shrinks and
                    // the row is not downloaded again.
                    listView1.Items.RemoveAt(item.Index);
                }
            }
            // The run ends here once no ticked item is left. A stopped run keeps its ticked items.
            if (listView1.CheckedItems.Count == 0)
            {
                // Reached when every ticked row was processed. A stopped run normally still has
                // ticked rows and skips this block.
                MyMessageBox = "请选择要下载的文件！" + listView1.CheckedItems.Count;
                //电台自动连续下载
                if (comboBox1.SelectedIndex == 3 && MusicInfo.CheckState == CheckState.Checked)
                {
                    // The label is reset to 下载 before DownBtn may be called below, so that call
                    // takes the start branch and launches a new pass.
                    download.Text = "下载";
                    ProgressBar.Value = 0;
                    tishi.Text = "完成";
                    StartEnd = "end";
                    button1.Enabled = true;
                    siteurl.Enabled = true;
                    checkAll.Enabled = true;
                    checkOut.Enabled = true;
                    cleanUp.Enabled = true;
                    comboBox1.Enabled = true;
                    backgroundWorker1.CancelAsync();
                    fileNum = 0;
                    // The files of the radio's folder are counted against the liked total. If they
                    // match, or a pass over the whole list saved nothing new, auto download is
                    // complete. Otherwise the list is reloaded, everything is ticked, and DownBtn
                    // starts another pass.
                    GetFileNum(SavePath + Path.DirectorySeparatorChar + SongDirectory);
                    // Example: 120 liked songs and 120 files in the folder ends the loop. A pass
                    // that saved nothing with no rows left also ends it.
                    if (fileNum == liked || (num == 0 && listView1.Items.Count == 0))
                    {
                        MyMessageBox = "下载完成！\r\n当前文件已下载到：" + SavePath + "\r\n" + AddMessage;
                        MessageBox.Show(MyMessageBox);
                        MusicInfo.CheckState = CheckState.Unchecked;
                        backgroundWorker1.CancelAsync();
                    }
                    else
                    {
                        // Fetches the liked list again into the list, then counts the folder
                        // afresh for the status line.
                        GetRadioList();
                        fileNum = 0;
                        GetFileNum(SavePath + Path.DirectorySeparatorChar + SongDirectory);
                        tishi.Text = "您的电台目前有" + listView1.Items.Count + "首歌曲,目录中已下载" + fileNum + "首";
                        // Ticks every row. Rows already saved are skipped quickly by DownFile's
                        // exists check.
                        foreach (ListViewItem i in listView1.Items)
                        {
                            if (i.Checked == false)
                                i.Checked = true;
                        }
                        // Starts a new download thread for the next pass; this thread then
                        // returns.
                        DownBtn();
                    }
                }
                else
                {
                    // Non-radio runs, and radio runs without auto mode, untick any rows left,
                    // restore the controls and report completion.
                    foreach (ListViewItem i in listView1.Items)
                    {
                        i.Checked = false;
                    }
                    download.Text = "下载";
                    ProgressBar.Value = 0;
                    tishi.Text = "完成";
                    StartEnd = "end";
                    button1.Enabled = true;
                    siteurl.Enabled = true;
                    checkAll.Enabled = true;
                    checkOut.Enabled = true;
                    cleanUp.Enabled = true;
                    comboBox1.Enabled = true;
                    backgroundWorker1.CancelAsync();
                    MyMessageBox = "下载完毕！";
                    MessageBox.Show(MyMessageBox);
                }
            }
        }

        //开关点击方法
        private void DownBtn()
        {
            //判断是下载还是停止
            if (download.Text == "下载")
            {
                // The flag is set before the thread starts, so DownFile does not stop at once on
                // an old "end".
                StartEnd = "start";
                // Downloads run on their own thread, separate from backgroundWorker1. A failure
                // there is shown and ends the run as 停止 does.
                Thread el = new Thread(new ThreadStart(delegate
                {
                    try
                    {
                        NewDowloadThread();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("无法连接！请检查网络！\r\n详细信息：\r\n" + ex);
                        // download.Text is still 停止 here, so DownBtn takes the stop branch and
                        // re-enables the controls before the label is reset.
                        DownBtn();
                        download.Text = "下载";
                    }
                }));
                // Listing and selection controls are disabled while the thread runs, so the rows
                // are not changed under it.
                el.Start();
                button1.Enabled = false;
                siteurl.Enabled = false;
                checkAll.Enabled = false;
                checkOut.Enabled = false;
                cleanUp.Enabled = false;
                comboBox1.Enabled = false;
                // The label selects the branch on the next click, so the same button stops the
                // run.
                download.Text = "停止";
            }
            else
            {
            if (download.Text == "停止")
            {
                    // Controls come back at once, while the download thread may still be finishing
                    // its current chunk.
                    button1.Enabled = true;
                    siteurl.Enabled = true;
                    checkAll.Enabled = true;
                    checkOut.Enabled = true;
                    cleanUp.Enabled = true;
                    comboBox1.Enabled = true;
                    // Unticking auto mode keeps the radio branch of NewDowloadThread from starting
                    // another pass.
                    MusicInfo.CheckState = CheckState.Unchecked;
                    // DownFile and NewDowloadThread read this flag and end their loops.
                    StartEnd = "end";
                }
            }
        }
        #endregion


        //下载点击方法
        private void download_Click(object sender, EventArgs e)
        {
            //未选中文件时提示
            if (listView1.CheckedItems.Count == 0)
            {
                MyMessageBox = "请选择要下载的文件！" + listView1.CheckedItems.Count;
                MessageBox.Show(MyMessageBox);
                return;
            }
            //获取并显示总歌曲数目
            int SongNumTotal = listView1.Items.Count;
            // The total counts every row, ticked or not; for example 20 rows with 5 ticked shows
            // 共20首.
            AllText = "共"+SongNumTotal + Unit;
            DownBtn();//开关方法
        }
        //右键菜单全选
        private void 全选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same as the 全选 button, but with no warning on an empty list.
            foreach (ListViewItem i in listView1.Items)
            {
                if (i.Checked == false)
                    i.Checked = true;
            }
        }
        //右键菜单反选
        private void 反选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same as the 反选 button, but with no warning on an empty list.
            foreach (ListViewItem i in listView1.Items)
            {
                    i.Checked = !i.Checked;
            }
        }
        #region 最小化
        //最小化
        private void Robotmin()
        {
            // Hides the window and shows the tray icon instead; double-clicking the icon restores
            // the window.
            notifyIcon1.Visible = true;
            this.Hide();
            notifyIcon1.Text = "豆瓣匠";
            notifyIcon1.BalloonTipTitle = "豆瓣匠";
            notifyIcon1.BalloonTipText = "程序最小化，仍继续运行......\r\n双击托盘图标还原窗口.";
            // The balloon tip is asked to stay for 10000 ms.
            notifyIcon1.ShowBalloonTip(10000);
        }
        #endregion
        //更新电台统计显示
        public void UpLiked()
        {
            // Shows the radio counts in the address box: liked comes from GetRadioList, played and
            // banned from the static fields.
            siteurl.Text = "加红心" + liked + "首 | 累计收听" + played + "首 | " + banned + "首不再播放";
        }
        #region 重复歌曲删除方法
        //重复歌曲删除方法
        private void DelMulItems()
        {
            // 按字典顺序进行排序 或者可以通过代码直接对item进行按选项排序
            listView1.Sorting = SortOrder.Ascending;
            listView1.Sort();

            // Sorting first puts rows with equal column 0 text next to each other, so only
            // neighbours need comparing.
            for (int i = 0; i < listView1.Items.Count - 1; i++)
            {
                if (listView1.Items[i].Text == listView1.Items[i + 1].Text)
                {
                    listView1.Items[i].Remove();
                    // Steps back so that the row that moved into index i is compared again. For A,
                    // A, A, B, two removals leave A, B.
                    i--;
                }
            }
        }
        #endregion
        private void 关于ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            about g = new about();
            g.ShowDialog();
        }
        private void 选项ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Set s = new Set();
            s.ShowDialog();
        }
        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ends the message loop on the UI thread.
            Application.ExitThread();
        }
        private void 最小化ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Robotmin();
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.Show();
            notifyIcon1.Visible = false;
            this.ShowInTaskbar = true;
        }
        //帮助
        private void 帮助ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        //检查更新
        private void 检查更新ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        //使用反馈
        private void 使用反馈ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the feedback page through explorer.exe; the registry value read here is not
            // used for that.
            Microsoft.Win32.RegistryKey KEY = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("http\\shell\\open\\command\\");
            string Browserpathname = KEY.GetValue("").ToString();
            System.Diagnostics.Process.Start("explorer.exe", "http://www.douban.com/people/sample_author");
        }

        private void 下载ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            download_Click(sender, e);
        }
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        { 
            // Switching modes clears the address and re-enables listing. SavePath is rebuilt as
            // NewPath plus the mode folder only when SaveOnOFF is "0", and otherwise keeps its
            // earlier value.
            if (comboBox1.SelectedIndex == 0)
            {
                siteurl.Text = "";
                button1.Enabled = true;
                siteurl.Enabled = true;
                this.MusicInfo.Visible = true;
                this.MusicInfo.Text = "生成音乐人信息文件";
                this.Text = version + "- 小站音乐下载";
                SaveOnOFF = ConfigurationSettings.AppSettings["SaveOnOFF"];
                if (SaveOnOFF == "0")
                {
                    SavePath = ConfigurationSettings.AppSettings["NewPath"];
                    // Example: NewPath D:\Down with MusicPath Music gives D:\Down\Music.
                    SavePath = SavePath + Path.DirectorySeparatorChar +  MusicPath;
                }                 
            }
            else
            {
               // The checkbox is used by modes 0 and 3 only, so it is hidden for albums and
               // diaries.
               this.MusicInfo.Visible = false;
            }
            if (comboBox1.SelectedIndex == 1)
            {
                this.Text = version + "- 豆瓣相册下载";
                siteurl.Text = "";
                button1.Enabled = true;
                siteurl.Enabled = true;
                SaveOnOFF = ConfigurationSettings.AppSettings["SaveOnOFF"];
                if (SaveOnOFF == "0")
                {
                    SavePath = ConfigurationSettings.AppSettings["NewPath"];
                    SavePath = SavePath + Path.DirectorySeparatorChar + PicturePath;
                }                 
            }
            if (comboBox1.SelectedIndex == 2)
            {
                this.Text = version + "- 日记备份";
                siteurl.Text = "";
                button1.Enabled = true;
                siteurl.Enabled = true;
                SaveOnOFF = ConfigurationSettings.AppSettings["SaveOnOFF"];
                if (SaveOnOFF == "0")
                {
                    SavePath = ConfigurationSettings.AppSettings["NewPath"];
                    SavePath = SavePath + Path.DirectorySeparatorChar + NotesPath;
                }                 
            }
            if (comboBox1.SelectedIndex == 3)
            {
                this.MusicInfo.Visible = true;
                this.MusicInfo.Text = "自动连续下载";
                siteurl.Text = "";
                // In radio mode the checkbox means continuous download and starts ticked.
                this.MusicInfo.CheckState = CheckState.Checked;
                this.Text = version + "- 豆瓣电台";
                SaveOnOFF = ConfigurationSettings.AppSettings["SaveOnOFF"];
                if (SaveOnOFF == "0")
                {
                    SavePath = ConfigurationSettings.AppSettings["NewPath"];
                    SavePath = SavePath + Path.DirectorySeparatorChar + FMPath;
                }
                // Opens the login dialog modally, with this form as owner, each time radio mode is
                // chosen.
                login a = new login();
                a.Owner = this;//a的父窗口为主窗体
                a.ShowDialog();
            }
        }

        private void 登陆ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the same login dialog from the menu.
            login a = new login();
            a.Owner = this;//a的父窗口为主窗体
            a.ShowDialog();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Reloads the radio list. Rows are appended to any rows already there.
            GetRadioList();
        }
        //脱水机
        private void 脱水机ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Opens the Filter dialog modally, with this form as owner.
            Filter f = new Filter();
            f.Owner = this;//f的父窗口为主窗体
            f.ShowDialog();
        }
        #region 设置菜单
        private void 设置ToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            Set s = new Set();
            s.Owner = this;//s的父窗口为主窗体
            s.ShowDialog();
        }
        #endregion
        #region 关于应用
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Microsoft.Win32.RegistryKey KEY = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("http\\shell\\open\\command\\");
            string Browserpathname = KEY.GetValue("").ToString();
            // Cuts the last five characters off the default browser command; for a command ending
            // in a space and "%1" this leaves the quoted browser path, which is started with the
            // share page.
            System.Diagnostics.Process.Start(Browserpathname.Substring(0, Browserpathname.Length - 5),
                "http://shuo.douban.com/!service/share?image=&href=http%3A%2F%2Fwww.douban.com%2Fnote%2F229664273%2F&name=%E8%B1%86%E7%93%A3%E5%8C%A0+-+%E8%B1%86%E7%93%A3%E8%B5%84%E6%BA%90%E4%B8%8B%E8%BD%BD%E5%B7%A5%E5%85%B7");
        }
        #endregion

        #region 窗体设计
        private System.ComponentModel.IContainer components = null;
        private Button button1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem 设置ToolStripMenuItem;
        private ToolStripMenuItem 帮助ToolStripMenuItem;
        private ToolStripMenuItem 关于ToolStripMenuItem;
        private ListView listView1;
        private Button checkAll;
        private Button checkOut;
        private Button cleanUp;
        private Button download;
        private ProgressBar ProgressBar;
        private Label bfb;
        private Label SongName;
        private StatusStrip statusStrip1;
        private ContextMenuStrip RightMenu;
        private ToolStripMenuItem 下载ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem 全选ToolStripMenuItem;
        private ToolStripMenuItem 反选ToolStripMenuItem;
        private ToolStripMenuItem 使用反馈ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem 退出ToolStripMenuItem;
        private ToolStripMenuItem 最小化ToolStripMenuItem;
        private NotifyIcon notifyIcon1;
        private ComboBox comboBox1;
        private BackgroundWorker backgroundWorker1;
        private ToolStripStatusLabel Jindu;
        private CheckBox MusicInfo;
        public TextBox siteurl;
        public ToolStripStatusLabel tishi;
        private ToolTip toolTip1;
        private ToolStripMenuItem 工具TToolStripMenuItem;
        private ToolStripMenuItem 设置ToolStripMenuItem1;
        private ToolStripMenuItem 脱水机ToolStripMenuItem1;
        private ToolStripMenuItem 设置ToolStripMenuItem2;

        /// <summary>
        /// Disposes the designer's component container, which holds the context menu, tray icon and
        /// tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires the controls. The order of comboBox1's four items fixes the mode
        /// indexes 0 to 3 that every handler tests, and backgroundWorker1's handlers are attached
        /// later in InitializeBackgoundWorker.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.button1 = new Button();
            this.siteurl = new TextBox();
            this.menuStrip1 = new MenuStrip();
            this.设置ToolStripMenuItem = new ToolStripMenuItem();
            this.最小化ToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.退出ToolStripMenuItem = new ToolStripMenuItem();
            this.工具TToolStripMenuItem = new ToolStripMenuItem();
            this.脱水机ToolStripMenuItem1 = new ToolStripMenuItem();
            this.设置ToolStripMenuItem1 = new ToolStripMenuItem();
            this.设置ToolStripMenuItem2 = new ToolStripMenuItem();
            this.帮助ToolStripMenuItem = new ToolStripMenuItem();
            this.使用反馈ToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.关于ToolStripMenuItem = new ToolStripMenuItem();
            this.listView1 = new ListView();
            this.RightMenu = new ContextMenuStrip(this.components);
            this.下载ToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.全选ToolStripMenuItem = new ToolStripMenuItem();
            this.反选ToolStripMenuItem = new ToolStripMenuItem();
            this.checkAll = new Button();
            this.checkOut = new Button();
            this.cleanUp = new Button();
            this.download = new Button();
            this.ProgressBar = new ProgressBar();
            this.bfb = new Label();
            this.SongName = new Label();
            this.statusStrip1 = new StatusStrip();
            this.Jindu = new ToolStripStatusLabel();
            this.tishi = new ToolStripStatusLabel();
            this.notifyIcon1 = new NotifyIcon(this.components);
            this.comboBox1 = new ComboBox();
            this.backgroundWorker1 = new BackgroundWorker();
            this.MusicInfo = new CheckBox();
            this.toolTip1 = new ToolTip(this.components);
            this.menuStrip1.SuspendLayout();
            this.RightMenu.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new Point(426, 36);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // siteurl
            // 
            this.siteurl.Location = new Point(116, 38);
            this.siteurl.Name = "siteurl";
            this.siteurl.Size = new Size(304, 21);
            this.siteurl.TabIndex = 4;
            this.siteurl.TextChanged += new EventHandler(this.siteurl_TextChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = SystemColors.GradientInactiveCaption;
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.设置ToolStripMenuItem,
            this.工具TToolStripMenuItem,
            this.设置ToolStripMenuItem1,
            this.帮助ToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(518, 25);
            this.menuStrip1.TabIndex = 7;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 设置ToolStripMenuItem
            // 
            this.设置ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.最小化ToolStripMenuItem,
            this.toolStripSeparator4,
            this.退出ToolStripMenuItem});
            this.设置ToolStripMenuItem.Name = "设置ToolStripMenuItem";
            this.设置ToolStripMenuItem.Size = new Size(58, 21);
            this.设置ToolStripMenuItem.Text = "文件(F)";
            // 
            // 最小化ToolStripMenuItem
            // 
            this.最小化ToolStripMenuItem.Image = global::MusicSite.Properties.Resources.mainmenu_yulebtn20_yule;
            this.最小化ToolStripMenuItem.Name = "最小化ToolStripMenuItem";
            this.最小化ToolStripMenuItem.Size = new Size(112, 22);
            this.最小化ToolStripMenuItem.Text = "最小化";
            this.最小化ToolStripMenuItem.Click += new EventHandler(this.最小化ToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(109, 6);
            // 
            // 退出ToolStripMenuItem
            // 
            this.退出ToolStripMenuItem.Image = global::MusicSite.Properties.Resources.aio_toobar_exit;
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            this.退出ToolStripMenuItem.Size = new Size(112, 22);
            this.退出ToolStripMenuItem.Text = "退出";
            this.退出ToolStripMenuItem.Click += new EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // 工具TToolStripMenuItem
            // 
            this.工具TToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.脱水机ToolStripMenuItem1});
            this.工具TToolStripMenuItem.Name = "工具TToolStripMenuItem";
            this.工具TToolStripMenuItem.Size = new Size(59, 21);
            this.工具TToolStripMenuItem.Text = "工具(T)";
            // 
            // 脱水机ToolStripMenuItem1
            // 
            this.脱水机ToolStripMenuItem1.Image = global::MusicSite.Properties.Resources.aio_quickbar_register;
            this.脱水机ToolStripMenuItem1.Name = "脱水机ToolStripMenuItem1";
            this.脱水机ToolStripMenuItem1.Size = new Size(160, 22);
            this.脱水机ToolStripMenuItem1.Text = "脱水机";
            this.脱水机ToolStripMenuItem1.Click += new EventHandler(this.脱水机ToolStripMenuItem1_Click);
            // 
            // 设置ToolStripMenuItem1
            // 
            this.设置ToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
            this.设置ToolStripMenuItem2});
            this.设置ToolStripMenuItem1.Name = "设置ToolStripMenuItem1";
            this.设置ToolStripMenuItem1.Size = new Size(59, 21);
            this.设置ToolStripMenuItem1.Text = "设置(S)";
            // 
            // 设置ToolStripMenuItem2
            // 
            this.设置ToolStripMenuItem2.Image = global::MusicSite.Properties.Resources._237;
            this.设置ToolStripMenuItem2.Name = "设置ToolStripMenuItem2";
            this.设置ToolStripMenuItem2.Size = new Size(100, 22);
            this.设置ToolStripMenuItem2.Text = "设置";
            this.设置ToolStripMenuItem2.Click += new EventHandler(this.设置ToolStripMenuItem2_Click);
            // 
            // 帮助ToolStripMenuItem
            // 
            this.帮助ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.使用反馈ToolStripMenuItem,
            this.toolStripSeparator3,
            this.关于ToolStripMenuItem});
            this.帮助ToolStripMenuItem.Name = "帮助ToolStripMenuItem";
            this.帮助ToolStripMenuItem.Size = new Size(61, 21);
            this.帮助ToolStripMenuItem.Text = "帮助(H)";
            this.帮助ToolStripMenuItem.Click += new EventHandler(this.帮助ToolStripMenuItem_Click);
            // 
            // 使用反馈ToolStripMenuItem
            // 
            this.使用反馈ToolStripMenuItem.Image = global::MusicSite.Properties.Resources.Helps;
            this.使用反馈ToolStripMenuItem.Name = "使用反馈ToolStripMenuItem";
            this.使用反馈ToolStripMenuItem.Size = new Size(124, 22);
            this.使用反馈ToolStripMenuItem.Text = "检查更新";
            this.使用反馈ToolStripMenuItem.Click += new EventHandler(this.使用反馈ToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(121, 6);
            // 
            // 关于ToolStripMenuItem
            // 
            this.关于ToolStripMenuItem.Image = global::MusicSite.Properties.Resources._195;
            this.关于ToolStripMenuItem.Name = "关于ToolStripMenuItem";
            this.关于ToolStripMenuItem.Size = new Size(124, 22);
            this.关于ToolStripMenuItem.Text = "关于";
            this.关于ToolStripMenuItem.Click += new EventHandler(this.关于ToolStripMenuItem_Click);
            // 
            // listView1
            // 
            this.listView1.ContextMenuStrip = this.RightMenu;
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new Point(19, 65);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(482, 292);
            this.listView1.TabIndex = 9;
            this.listView1.UseCompatibleStateImageBehavior = false;
            // 
            // RightMenu
            // 
            this.RightMenu.Items.AddRange(new ToolStripItem[] {
            this.下载ToolStripMenuItem,
            this.toolStripSeparator1,
            this.全选ToolStripMenuItem,
            this.反选ToolStripMenuItem});
            this.RightMenu.Name = "RightMenu";
            this.RightMenu.Size = new Size(101, 76);
            // 
            // 下载ToolStripMenuItem
            // 
            this.下载ToolStripMenuItem.Name = "下载ToolStripMenuItem";
            this.下载ToolStripMenuItem.Size = new Size(100, 22);
            this.下载ToolStripMenuItem.Text = "下载";
            this.下载ToolStripMenuItem.Click += new EventHandler(this.下载ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(97, 6);
            // 
            // 全选ToolStripMenuItem
            // 
            this.全选ToolStripMenuItem.Name = "全选ToolStripMenuItem";
            this.全选ToolStripMenuItem.Size = new Size(100, 22);
            this.全选ToolStripMenuItem.Text = "全选";
            this.全选ToolStripMenuItem.Click += new EventHandler(this.全选ToolStripMenuItem_Click);
            // 
            // 反选ToolStripMenuItem
            // 
            this.反选ToolStripMenuItem.Name = "反选ToolStripMenuItem";
            this.反选ToolStripMenuItem.Size = new Size(100, 22);
            this.反选ToolStripMenuItem.Text = "反选";
            this.反选ToolStripMenuItem.Click += new EventHandler(this.反选ToolStripMenuItem_Click);
            // 
            // checkAll
            // 
            this.checkAll.Location = new Point(19, 379);
            this.checkAll.Name = "checkAll";
            this.checkAll.Size = new Size(55, 23);
            this.checkAll.TabIndex = 10;
            this.checkAll.Text = "全选";
            this.checkAll.UseVisualStyleBackColor = true;
            this.checkAll.Click += new EventHandler(this.checkAll_Click_1);
            // 
            // checkOut
            // 
            this.checkOut.Location = new Point(80, 379);
            this.checkOut.Name = "checkOut";
            this.checkOut.Size = new Size(56, 23);
            this.checkOut.TabIndex = 12;
            this.checkOut.Text = "反选";
            this.checkOut.UseVisualStyleBackColor = true;
            this.checkOut.Click += new EventHandler(this.checkOut_Click_1);
            // 
            // cleanUp
            // 
            this.cleanUp.Location = new Point(142, 379);
            this.cleanUp.Name = "cleanUp";
            this.cleanUp.Size = new Size(55, 23);
            this.cleanUp.TabIndex = 11;
            this.cleanUp.Text = "清空";
            this.cleanUp.UseVisualStyleBackColor = true;
            this.cleanUp.Click += new EventHandler(this.cleanUp_Click_1);
            // 
            // download
            // 
            this.download.Location = new Point(426, 379);
            this.download.Name = "download";
            this.download.Size = new Size(75, 23);
            this.download.TabIndex = 13;
            this.download.Text = "下载";
            this.download.UseVisualStyleBackColor = true;
            this.download.Click += new EventHandler(this.download_Click);
            // 
            // ProgressBar
            // 
            this.ProgressBar.Location = new Point(19, 361);
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new Size(482, 10);
            this.ProgressBar.TabIndex = 14;
            // 
            // bfb
            // 
            this.bfb.AutoSize = true;
            this.bfb.Location = new Point(334, 384);
            this.bfb.Name = "bfb";
            this.bfb.Size = new Size(0, 12);
            this.bfb.TabIndex = 15;
            // 
            // SongName
            // 
            this.SongName.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.SongName.AutoSize = true;
            this.SongName.Location = new Point(221, 407);
            this.SongName.Name = "SongName";
            this.SongName.Size = new Size(0, 12);
            this.SongName.TabIndex = 16;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.Jindu,
            this.tishi});
            this.statusStrip1.Location = new Point(0, 417);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(518, 22);
            this.statusStrip1.TabIndex = 17;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // Jindu
            // 
            this.Jindu.Name = "Jindu";
            this.Jindu.Size = new Size(32, 17);
            this.Jindu.Text = "进度";
            // 
            // tishi
            // 
            this.tishi.Name = "tishi";
            this.tishi.Size = new Size(32, 17);
            this.tishi.Text = "状态";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Icon = ((Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseDoubleClick += new MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // comboBox1
            // 
            this.comboBox1.CausesValidation = false;
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.FlatStyle = FlatStyle.System;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "小站音乐",
            "相册地址",
            "日记备份",
            "豆瓣电台"});
            this.comboBox1.Location = new Point(19, 39);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(91, 20);
            this.comboBox1.TabIndex = 18;
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            // 
            // MusicInfo
            // 
            this.MusicInfo.AutoSize = true;
            this.MusicInfo.Location = new Point(288, 383);
            this.MusicInfo.Name = "MusicInfo";
            this.MusicInfo.Size = new Size(132, 16);
            this.MusicInfo.TabIndex = 19;
            this.MusicInfo.Tag = "";
            this.MusicInfo.Text = "生成音乐人信息文件";
            this.MusicInfo.UseVisualStyleBackColor = true;
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(518, 439);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.MusicInfo);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.SongName);
            this.Controls.Add(this.bfb);
            this.Controls.Add(this.ProgressBar);
            this.Controls.Add(this.download);
            this.Controls.Add(this.checkOut);
            this.Controls.Add(this.cleanUp);
            this.Controls.Add(this.checkAll);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.siteurl);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "豆瓣匠";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.RightMenu.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Target of the login reply JSON. Only token, user_id and expire are read, and missing
        /// keys stay null.
        /// </summary>
        [DataContract] //为需要序列化的类定义开启序列化      
        public class GetUserInfo
        {
            [DataMember]
            public string user_id { get; set; }
            [DataMember]
            public string err { get; set; }
            [DataMember]
            public string token { get; set; }
            [DataMember]
            public string expire { get; set; }
            [DataMember]
            public string r { get; set; }
            [DataMember]
            public string user_name { get; set; }
            [DataMember]
            public string email { get; set; }
        }
        #region 播放列表
        /// <summary>
        /// Target of the liked-song JSON. GetRadioList reads songs, and a reply without it leaves
        /// the list null.
        /// </summary>
        [DataContract]
        public class PlayList
        {
            [DataMember]
            public int r { get; set; }
            [DataMember]
            public List<Song> songs { get; set; }

            /// <summary>
            /// One liked song. The list uses only title, for the display and file name, and url,
            /// for the download.
            /// </summary>
            public class Song
            {
                [DataMember]
                public string album { get; set; }
                [DataMember]
                public string picture { get; set; }
                [DataMember]
                public string ssid { get; set; }
                [DataMember]
                public string artist { get; set; }
                [DataMember]
                public string url { get; set; }
                [DataMember]
                public string company { get; set; }
                [DataMember]
                public string title { get; set; }
                [DataMember]
                public double rating_avg { get; set; }
                [DataMember]
                public int length { get; set; }
                [DataMember]
                public string source_url { get; set; }
                [DataMember]
                public string subtype { get; set; }
                [DataMember]
                public string public_time { get; set; }
                [DataMember]
                public string sid { get; set; }
                [DataMember]
                public string aid { get; set; }
                [DataMember]
                public string albumtitle { get; set; }
                [DataMember]
                public bool like { get; set; }
            }
        }
        #endregion
    }
}
