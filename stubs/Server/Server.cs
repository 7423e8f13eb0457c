// Stand-in for the sign-in (loginpath), dictionary (dic_path) and correction (correctpath) servers
// that the add-in talks to and that can't be had here: one small HTTP program on 127.0.0.1 that
// does the work from each request and from its data files (data/: accounts.txt, words.txt,
// notes.json, subjects.json). Run: mono Server.exe <port> [delay_ms]; delay_ms is added to each
// correction request, as a remote server's latency, so that a run lasts long enough to cancel.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;

namespace TermCorrectServer
{
    public static class Server
    {
        /// <summary>Milliseconds added to each proofread, correct and sym request.</summary>
        public static int Delay;
        private static readonly string data = Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "data");
        private static readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
        private static readonly Dictionary<string, HashSet<string>> rightWords = new Dictionary<string, HashSet<string>>();
        private static readonly Dictionary<string, Dictionary<string, string>> wrongWords = new Dictionary<string, Dictionary<string, string>>();
        private static readonly JavaScriptSerializer json = new JavaScriptSerializer();

        public static void Main(string[] args)
        {
            Delay = args.Length > 1 ? int.Parse(args[1]) : 0;
            Start(int.Parse(args[0]));
            Console.WriteLine("stand-in server on 127.0.0.1:" + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static void Start(int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => Answer(context));
                }
            }) { IsBackground = true }.Start();
        }

        private static void Answer(HttpListenerContext context)
        {
            string reply;
            try
            {
                reply = Route(context.Request.Url.AbsolutePath, Query(context.Request));
            }
            catch (Exception ex)
            {
                reply = null;
                Console.Error.WriteLine(ex);
            }
            if (reply == null)
                context.Response.StatusCode = 404;
            byte[] body = Encoding.UTF8.GetBytes(reply ?? "not found");
            context.Response.ContentType = "application/json; charset=utf-8";
            try
            {
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception ex) when (ex is IOException || ex is HttpListenerException)
            {
                // The client has gone.
            }
        }

        /// <summary>The URL's query, and for a POST the add-in's {key:"value",…} body with URL-encoded values, gzip-compressed or not.</summary>
        private static NameValueCollection Query(HttpListenerRequest request)
        {
            string raw = request.RawUrl;
            NameValueCollection all = HttpUtility.ParseQueryString(raw.Contains("?") ? raw.Substring(raw.IndexOf('?') + 1) : "", Encoding.UTF8);
            // A key given twice (the dictionary calls send the token twice) counts once.
            NameValueCollection q = new NameValueCollection();
            foreach (string key in all.AllKeys.Where(k => k != null))
                q[key] = all.GetValues(key)[0];
            if (request.HttpMethod == "POST")
            {
                Stream body = request.InputStream;
                if (request.Headers["Content-Encoding"] == "gzip")
                    body = new GZipStream(body, CompressionMode.Decompress);
                string text = new StreamReader(body, Encoding.UTF8).ReadToEnd();
                foreach (Match m in Regex.Matches(text, "(\\w+):\"([^\"]*)\""))
                    q[m.Groups[1].Value] = HttpUtility.UrlDecode(m.Groups[2].Value, Encoding.UTF8);
            }
            return q;
        }

        private static string Route(string path, NameValueCollection q)
        {
            string user;
            lock (tokens)
                tokens.TryGetValue(q["token"] ?? "", out user);
            switch (path)
            {
                case "/shuyutong/plugInLoginVerification":
                    return Login(q["userid"], q["pwd"]);
                case "/shuyutong/plugInTokenVerification":
                    return user != null
                        ? json.Serialize(new { ret_code = "0", token = q["token"], msg = "", username = user })
                        : json.Serialize(new { ret_code = "1", token = "", msg = "登录已失效，请重新登录" });
                case "/shuyutong/updateTips":
                    return File.ReadAllText(Path.Combine(data, "notes.json"));
                case "/shuyutong/uploadDict_rightWordsByToken":
                case "/shuyutong/deleteDict_rightWordsByToken":
                case "/shuyutong/uploadDict_wrongWordsByToken":
                case "/shuyutong/deleteDict_wrongWordsByToken":
                    return json.Serialize(new { msg = user == null ? "登录已失效，请重新登录" : Dictionary(path, user, q) });
                case "/do":
                    return Do(q, user);
            }
            return null;
        }

        private static string Login(string userid, string pwd)
        {
            bool known = File.ReadAllLines(Path.Combine(data, "accounts.txt"), Encoding.UTF8)
                .Any(line => line == userid + "\t" + pwd);
            if (!known)
                return json.Serialize(new { ret_code = "1", token = "", msg = "用户名或密码错误" });
            string token = Guid.NewGuid().ToString("N");
            lock (tokens)
                tokens[token] = userid;
            return json.Serialize(new { ret_code = "0", token = token, msg = "" });
        }

        /// <summary>Adds or deletes a word of the user's dictionary; "SUCCESS", or why not.</summary>
        private static string Dictionary(string path, string user, NameValueCollection q)
        {
            lock (tokens)
            {
                if (!rightWords.ContainsKey(user))
                {
                    rightWords[user] = new HashSet<string>();
                    wrongWords[user] = new Dictionary<string, string>();
                }
                string right = q["right_word"] ?? "", wrong = q["wrong_word"] ?? "";
                if (path.EndsWith("uploadDict_rightWordsByToken"))
                    rightWords[user].Add(right);
                else if (path.EndsWith("uploadDict_wrongWordsByToken"))
                    wrongWords[user][wrong] = right;
                else if (path.EndsWith("deleteDict_rightWordsByToken") && !rightWords[user].Remove(right))
                    return "正词“" + right + "”不在词库中";
                else if (path.EndsWith("deleteDict_wrongWordsByToken") && !wrongWords[user].Remove(wrong))
                    return "错词“" + wrong + "”不在词库中";
                return "SUCCESS";
            }
        }

        private static string Do(NameValueCollection q, string user)
        {
            string method = q["method"], text = q["text"] ?? "";
            if (method == "get_paper_classifcation")
                return File.ReadAllText(Path.Combine(data, "subjects.json"), Encoding.UTF8);
            if (method != "proofread" && method != "correct" && method != "sym")
                return null;
            Thread.Sleep(Delay);
            List<string[]> entries = new List<string[]>();
            if (method == "sym")
            {
                foreach (char c in ",;:?!")
                    entries.Add(new[] { c.ToString(), ((char)(c + 0xFEE0)).ToString(), "标点错误", "0.9", "标点错误", "" });
            }
            else
            {
                List<string> domains = method == "correct"
                    ? Regex.Matches(q["domains"] ?? "", "'([^']*)'").Cast<Match>().Select(m => m.Groups[1].Value).ToList()
                    : new List<string>();
                lock (tokens)
                {
                    HashSet<string> right = user != null && rightWords.ContainsKey(user) ? rightWords[user] : new HashSet<string>();
                    Dictionary<string, string> wrong = user != null && wrongWords.ContainsKey(user) ? wrongWords[user] : new Dictionary<string, string>();
                    entries.AddRange(wrong.Select(w => new[] { w.Key, w.Value, "用户错词", "0.95", "用户词库", "" }));
                    entries.AddRange(File.ReadAllLines(Path.Combine(data, "words.txt"), Encoding.UTF8)
                        .Select(line => (line + "\t").Split('\t'))
                        .Where(e => !right.Contains(e[0]) && !wrong.ContainsKey(e[0]) && (e[5] == "" || domains.Contains(e[5]))));
                }
            }
            List<Dictionary<string, object>> hits = new List<Dictionary<string, object>>();
            foreach (string[] e in entries)
            {
                for (int i = text.IndexOf(e[0], StringComparison.Ordinal); i >= 0; i = text.IndexOf(e[0], i + 1, StringComparison.Ordinal))
                {
                    if (method == "sym" && (i == 0 || text[i - 1] < '\u4e00' || text[i - 1] > '\u9fff'))
                        continue;
                    hits.Add(new Dictionary<string, object> { { "offset", i }, { "error_word", e[0] }, { "right_word", e[1] },
                        { "type", e[2] }, { "confidence", e[3] }, { "error_classify", e[4] } });
                }
            }
            return json.Serialize(hits.OrderBy(h => (int)h["offset"]));
        }
    }
}
