using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using MusicSite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Test helper: runs the program's main window as Program.Main makes it, on the tests' one UI
/// thread, with the config reset and NewPath in a fresh folder. A watcher thread reads and answers
/// every dialog that the program opens: message boxes with Answer, the program's own dialogs
/// through OnDialog.
/// </summary>
public class App : IDisposable
{
    public readonly List<string> Messages = new List<string>();
    public DialogResult Answer = DialogResult.OK;
    public Action<Form> OnDialog = f => f.Close();
    public readonly string NewPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    public FormMain Main;
    readonly Thread watcher;
    volatile bool stop;

    // One UI thread for every test, as in the program: Mono's WinForms posts the background
    // worker's completion to the first thread that made a window.
    static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

    static App()
    {
        Thread ui = new Thread(() => { foreach (Action test in work.GetConsumingEnumerable()) test(); }) { IsBackground = true };
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
    }

    public static void Run(Action<App> test)
    {
        Exception error = null;
        ManualResetEventSlim done = new ManualResetEventSlim();
        work.Add(() =>
        {
            try { using (App app = new App()) test(app); }
            catch (Exception e) { error = e; }
            done.Set();
        });
        Assert.True(done.Wait(TimeSpan.FromSeconds(120)), "the test did not end");
        if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
    }

    App()
    {
        watcher = new Thread(Watch) { IsBackground = true };
        watcher.Start();
    }

    /// <summary>Writes the program's own config with these settings and opens the main window.</summary>
    public FormMain Start(string firstUse = "1")
    {
        string config = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
        File.Copy(Path.Combine(Path.GetDirectoryName(config), "MusicSite.exe.config"), config, true);
        Configuration cfa = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        cfa.AppSettings.Settings["FirstUse"].Value = firstUse;
        cfa.AppSettings.Settings["NewPath"].Value = NewPath;
        cfa.Save();
        // As at a new start: Mono's config system forgets what it read before.
        object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        system.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(system, null);
        FormMain.FormMainTemp = new FormMain();
        Main = FormMain.FormMainTemp;
        Main.Show();
        return Main;
    }

    public static string Setting(string key)
    {
        return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings[key].Value;
    }

    public static T Get<T>(object owner, string field)
    {
        return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }

    /// <summary>Clicks a button or a menu item of a form by its field name.</summary>
    public static void Click(object owner, string field)
    {
        object control = Get<object>(owner, field);
        if (control is Button) ((Button)control).PerformClick();
        else ((ToolStripItem)control).PerformClick();
    }

    public void Mode(int index)
    {
        Get<ComboBox>(Main, "comboBox1").SelectedIndex = index;
    }

    /// <summary>
    /// Lists a page by 确定. The album and diary modes read on the background worker: the UI
    /// thread waits for it without pumping, since under Mono a control written from another
    /// thread races the window's painting.
    /// </summary>
    public void Go(int mode, string url)
    {
        Mode(mode);
        Main.siteurl.Text = url;
        ManualResetEventSlim read = new ManualResetEventSlim(mode == 0 || mode == 3);
        Get<System.ComponentModel.BackgroundWorker>(Main, "backgroundWorker1").DoWork += (s, e) => read.Set();
        Click(Main, "button1");
        read.Wait(TimeSpan.FromSeconds(60));
        Until(() => Get<Button>(Main, "button1").Enabled);
    }

    public ListView List { get { return Get<ListView>(Main, "listView1"); } }

    public List<string> Column(int column)
    {
        List<string> texts = new List<string>();
        foreach (ListViewItem item in List.Items) texts.Add(item.SubItems[column].Text);
        return texts;
    }

    /// <summary>
    /// Pumps the UI thread until the condition holds; with pump false it only waits, as for the
    /// download thread.
    /// </summary>
    public void Until(Func<bool> condition, bool pump = true)
    {
        DateTime end = DateTime.Now.AddSeconds(60);
        while (!condition())
        {
            if (DateTime.Now > end) lock (Messages) throw new TimeoutException(string.Join(" | ", Messages));
            if (pump) Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    /// <summary>
    /// Waits, without pumping the UI thread, until the download thread has shown this message
    /// and its message box has closed.
    /// </summary>
    public void UntilMessage(string text)
    {
        DateTime end = DateTime.Now.AddSeconds(60);
        while (true)
        {
            lock (Messages)
            {
                if (Messages.Contains(text) && Application.OpenForms.Count == 1) break;
                if (DateTime.Now > end) throw new TimeoutException(string.Join(" | ", Messages));
            }
            Thread.Sleep(20);
        }
        Thread.Sleep(100);
    }

    void Watch()
    {
        HashSet<Form> seen = new HashSet<Form>();
        while (!stop)
        {
            Thread.Sleep(50);
            Form[] forms;
            try { forms = new Form[Application.OpenForms.Count]; ((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0); }
            catch (Exception) { continue; }
            foreach (Form form in forms)
            {
                if (form == null || !form.Modal || !form.IsHandleCreated || !form.Visible) continue;
                Form dialog = form;
                FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                // A message box is answered until it closes; the program's own dialogs are handed
                // to OnDialog once.
                if (text == null) lock (Messages) if (!seen.Add(dialog)) continue;
                dialog.BeginInvoke((MethodInvoker)delegate
                {
                    if (text == null)
                    {
                        OnDialog(dialog);
                        return;
                    }
                    lock (Messages) if (seen.Add(dialog)) Messages.Add((string)text.GetValue(dialog));
                    dialog.DialogResult = Answer;
                });
            }
        }
    }

    public void Dispose()
    {
        stop = true;
        watcher.Join();
        if (Main != null) Main.Dispose();
        // libgdiplus is not thread-safe: fonts are finalized here, while nothing draws.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        if (Directory.Exists(NewPath)) Directory.Delete(NewPath, true);
    }
}
