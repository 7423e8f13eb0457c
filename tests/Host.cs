using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TermCorrectWPS;
using WpsHost;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Opens a document in the example host with the add-in connected to the stand-in server,
    /// which it starts on a port of its own.
    /// </summary>
    public static class Host
    {
        public static readonly string Dir = Path.GetDirectoryName(typeof(Host).Assembly.Location) + Path.DirectorySeparatorChar;
        public const string Sample = "关于按装新系统的通知\n各部门要再接再励，做为骨干完成按装工作。\n有人在论坛发贴讨论绝密文件,请立即删除!\n公司法人带表已签字，请各部门配合。\n";
        private static bool started;

        public static void Set(string key, string value)
        {
            SelriVikCorrectHttp.IniWriteValue(Dir + "UITermsetting.ini", "SelriVikCorrect", key, value);
        }

        /// <summary>The host on a new document of that text; logged in unless loggedIn is false.</summary>
        public static HostForm Open(string text, bool loggedIn = true, params string[] settings)
        {
            if (!started)
            {
                TermCorrectServer.Server.Start(18039);
                foreach (string key in new[] { "loginpath", "dic_path", "correctpath" })
                    SelriVikCorrectHttp.IniWriteValue(Dir + "Termsetting.ini", "SelriVikCorrect", key, "http://127.0.0.1:18039");
                started = true;
            }
            TermCorrectServer.Server.Delay = 0;
            foreach (string setting in "fastmode=0 splittype=1 sendtype=1 symcorrect=1 checklevel=1 timeout=20 correct_type=0 sci_type=0 token=".Split(' ').Concat(settings))
                Set(setting.Split('=')[0], setting.Split('=')[1]);
            if (loggedIn)
            {
                SelriVikCorrect.Addin_path = Dir;
                string msg;
                Assert.True(SelriVikCorrectHttp.CheckLogin("demo", "demo123", "", out msg));
                Set("token", SelriVikCorrect.token);
            }
            string path = Path.Combine(Path.GetTempPath(), "tc-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(path, text);
            return new HostForm(path);
        }

        /// <summary>Each proofreading mark as "start:text", in document order.</summary>
        public static List<string> Marks(this HostForm host)
        {
            return host.App.ActiveDocument.Bookmarks.Cast<Word.Bookmark>().Where(b => b.Name.Contains("TermCorrect"))
                .Select(b => b.Start + ":" + b.Range.Text).ToList();
        }

        public static void Select(this HostForm host, int start, int end)
        {
            host.App.ActiveDocument.Range(start, end).Select();
        }

        /// <summary>Starts typing on the display as the keyboard does, over the form: xdotool's commands, one a line.</summary>
        public static Process Type(Form form, string keys)
        {
            Point centre = form.PointToScreen(new Point(form.ClientSize.Width / 2, form.ClientSize.Height / 2));
            Process xdotool = Process.Start(new ProcessStartInfo("xdotool", "-") { UseShellExecute = false, RedirectStandardInput = true });
            xdotool.StandardInput.Write("mousemove " + centre.X + " " + centre.Y + "\n" + keys + "\n");
            xdotool.StandardInput.Close();
            return xdotool;
        }
    }

    /// <summary>
    /// Plays the user's part in the add-in's dialogs while a test runs: each message box is
    /// written down and answered with reply, each summary written down and closed, and any other
    /// form handed to answer until it says it is done.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public readonly List<string> Summaries = new List<string>();
        public DialogResult Reply = DialogResult.Yes;
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 30 };
        private readonly HashSet<Form> done = new HashSet<Form>();

        public Dialogs(Func<Form, bool> answer = null)
        {
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !(f is HostForm) && !done.Contains(f));
                FieldInfo text = top == null ? null : top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (top == null)
                    return;
                if (text != null)
                {
                    Messages.Add((string)text.GetValue(top));
                    done.Add(top);
                    top.DialogResult = Reply;
                }
                else if (top is ProComplete)
                {
                    Summaries.Add(string.Join("|", top.Controls.OfType<Label>().OrderBy(l => l.Top).Select(l => l.Text)));
                    done.Add(top);
                    Click(top, "确定");
                }
                else if (answer != null && answer(top))
                {
                    done.Add(top);
                }
            };
            timer.Start();
        }

        public static void Click(Form form, string text)
        {
            // Later, so that a dialog the click opens is answered by the next tick.
            Button button = All(form).OfType<Button>().First(b => b.Text.Replace(" ", "") == text);
            form.BeginInvoke((Action)button.PerformClick);
        }

        public static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
