/*
 * Runs a proofreading pass over the active document by sending its paragraphs, sentences or lines
 * to a remote correction service from worker threads, then records each reported error either as a
 * highlighted document bookmark or as an entry in a JSON report. CorrectPassage reads settings
 * from INI files and document properties, picks the units to check, resets the shared static
 * counters and cursors, starts the workers and blocks on the progress dialog. Each worker claims
 * the next unit index under lockobject, sends it through one of the GetCorrectResult overloads,
 * and hands replies that contain errors to MarkCorrectResult or to its own fast-mode bookkeeping.
 * After the dialog closes, results and a resume point are saved as custom document properties, or
 * written as a JSON file in fast mode. The remaining methods cover login and token checks,
 * dictionary uploads to the same servers, gzip and MD5 helpers, INI access, file encoding
 * detection and URL collection.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;
using System.IO.Compression;

using System.Net;



using System.Net.NetworkInformation;
using System.Management;
namespace TermCorrectWPS
{
    partial class SelriVikCorrectHttp
    {
        /// <summary>
        /// Incremented once for every request a worker sends, main and punctuation workers alike;
        /// reset at the start of each run.
        /// </summary>
        public static int count_juzi = 0;
        public static int count_zishu = 0;
        /// <summary>
        /// Counts every reply entry with a non-blank error_word, including entries below the 0.6
        /// confidence cut that get no mark and no stored record.
        /// </summary>
        public static int count_err = 0;
        public static int count_jingao = 0;
        /// <summary>
        /// Set by UpdateProgressFrm when the progress bar reaches its maximum; CorrectPassage reads
        /// it afterwards to decide whether a resume point has to be saved.
        /// </summary>
        public static bool is_complete = false;
        public static int word_count = 0;
        public static string time_start = "";
        public static string userid = "";
        public static bool login_first = true;
        /// <summary>
        /// Per-run tallies of the three kinds the workers assign, 错词, 疑词 and 敏感词 in that order of
        /// fields; CorrectPassage zeroes all three before starting the threads.
        /// </summary>
        public static int wrongword;
        public static int alertword;
        public static int specialword;
        /// <summary>
        /// Request timeout in seconds, read from UITermsetting.ini by CorrectPassage with 20 as the
        /// fallback, and multiplied by 1000 by both GetCorrectResult overloads.
        /// </summary>
        public static int timeout;
        private static bool mColorConfigFlag = false;
        /// <summary>
        /// Shared cursor of the main workers: each worker increments it under lockobject and takes
        /// the new value as its 1-based unit index. CorrectPassage seeds it with 0 or with a stored
        /// resume point, so the first unit processed is one past that value.
        /// </summary>
        private static int mul_line;
        /// <summary>
        /// Comma-terminated list of unit indexes, for example "3,1,2,", appended by the workers as
        /// units finish or report errors; CorrectPassage scans it after the run to find the first
        /// unfinished unit.
        /// </summary>
        private static string completes = "";
        // Set when a correction request fails, so that the run says so instead of finding nothing.
        private static bool request_failed;
        /// <summary>
        /// 1 makes units paragraphs (or '\r'-separated lines in fast mode); any other value makes
        /// them sentences.
        /// </summary>
        public static int split_type;
        /// <summary>
        /// 1 sends proofreading requests as gzip-compressed POST bodies; any other value sends them
        /// as GET query strings.
        /// </summary>
        public static int send_type;
        public static WdColorIndex mBackColor = WdColorIndex.wdBlack;
        public static WdColorIndex mFrontColor = WdColorIndex.wdBlack;
        /// <summary>
        /// Cursor of the punctuation workers over correct_paragraph, claimed and incremented under
        /// lockobject just like mul_line; reset to 0 per run.
        /// </summary>
        private static int sym_mul_line;
        /// <summary>
        /// Start of the current run, used by UpdateProgressFrm for elapsed and remaining time.
        /// </summary>
        private static DateTime start_time;
        public static ProgressForm progressfrm;
        public static int debugFlagSave = 0;
        /// <summary>
        /// "1" selects fast mode, where units come from a text snapshot and results go to a JSON
        /// report instead of document bookmarks.
        /// </summary>
        public static string fastmode = "";
        /// <summary>
        /// Keys are the matched text plus "_" plus its position, values the position; filled by
        /// GetAllHttpList and searched by GetSelectHttpUrl.
        /// </summary>
        public static Dictionary<string, int> http_list = new Dictionary<string, int>();
        public static bool thread_pause = false;
        public static string domain = "";
        public static string colormode = "0";
        /// <summary>
        /// Live Word collections that the bookmark-mode workers index by mul_line; CorrectPassage
        /// sets sel_paragraphs and sel_sentences back to null after the run.
        /// </summary>
        static Paragraphs sel_paragraphs;
        static Paragraphs sel_paragraphs2;
        static Sentences sel_sentences;
        /// <summary>
        /// Number of units the main workers iterate; a claimed index greater than this ends a
        /// worker.
        /// </summary>
        private static int correct_sentences_num;
        /// <summary>
        /// Number of lines the punctuation workers iterate through sym_mul_line.
        /// </summary>
        private static int sym_correct_sentences_num;
        /// <summary>
        /// Replaced by a new object at the start of every run, so it has to be assigned before any
        /// worker thread starts; all workers and MarkCorrectResult lock on it.
        /// </summary>
        private static object lockobject;
        /// <summary>
        /// Maps each stored reply, with unit start and text spliced in, to that unit's start
        /// offset; SaveJsonReport orders the entries by this value.
        /// </summary>
        public static Dictionary<string, int> correct_result_json_str;
        /// <summary>
        /// Maps a bookmark name, or a generated TermCorrect key in fast mode, to a comma-joined
        /// error record; in bookmark mode CorrectPassage saves every entry as a custom document
        /// property.
        /// </summary>
        public static Dictionary<string, string> correct_result;
        /// <summary>
        /// Fast-mode units built by GetAllSentences; workers read entry index-1 for a claimed
        /// index.
        /// </summary>
        public static List<Result.WpsSentence> correct_sentence = new List<Result.WpsSentence>();
        /// <summary>
        /// Line units built by GetAllParagraph for the punctuation workers.
        /// </summary>
        public static List<Result.WpsSentence> correct_paragraph = new List<Result.WpsSentence>();
        /// <summary>
        /// Timestamped trace of fast-mode worker steps, started with the thread count for each run.
        /// </summary>
        public static string correct_log = "";
        
        /// <summary>
        /// Writes key=value under [section] of the INI file at path through the Win32 profile API;
        /// the return value of the call is not checked.
        /// </summary>
        public static void IniWriteValue(string path, string section, string key, string iValue)
        {
            // 段落
            // 键
            // 值
            // 路径
            SelriVikCorrectHttp.WritePrivateProfileString(section, key, iValue, path);
        }
        /// <summary>
        /// Reads a value from the INI file at path; a missing key or file yields the empty default,
        /// so callers compare the trimmed result against "".
        /// </summary>
        public static string IniReadValue(string path, string section, string key)
        {
            // The buffer holds 255 characters including the terminator, so longer values come back
            // cut to 254 characters.
            StringBuilder temp = new StringBuilder(255);
            // 段落
            // 键
            // 默认值
            // 存储的结构
            // 字符串指针
            // 路径
            SelriVikCorrectHttp.GetPrivateProfileString(section, key, "", temp, 255, path);
            return temp.ToString().Trim();
        }
        /// <summary>
        /// Win32 profile functions used by the two INI helpers above.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string defVal, StringBuilder retVal, int size, string filePath);
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        /// <summary>
        /// Cookie header captured after a SendSms request and replayed on a later SmsVerification
        /// request.
        /// </summary>
        static string cookiesstr = "";
        public static bool isMonday()
        {
            // DayOfWeek.ToString() gives the enum name regardless of the UI culture, so the
            // comparison with "Monday" works on any locale.
            if (System.DateTime.Now.DayOfWeek.ToString().Trim() == "Monday")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Sends a request to the login server and returns the body as UTF-8 text, or "" on any
        /// error or when the 2.5-second timeout expires; callers treat "" as a lost connection.
        /// </summary>
        public static string GetGeneralContent(string param_str, string type_str = "Get")
        {
            string str_result = string.Empty;
            try
            {
                System.Net.CookieContainer cookieContainer = new System.Net.CookieContainer();
         
                // The SMS verification request has to carry the session cookies saved from the
                // preceding SendSms reply, so they are loaded into this request's container first.
                if (param_str.Contains("SmsVerification"))
                {
                    Uri uri = new Uri(SelriVikCorrect.loginpath);
                    cookieContainer.SetCookies(uri, SelriVikCorrectHttp.cookiesstr);
                }
                string weburl="";
                // A param_str containing "http" anywhere is used as the whole URL; otherwise it is
                // a relative command under the login server's shuyutong path, or under the
                // dictionary server for token-based word requests.
                if (!param_str.Contains("http"))
                {
                    weburl = SelriVikCorrect.loginpath+"/shuyutong/";
                    if (param_str.ToLower().Contains("wordsbytoken?"))
                    {
                        weburl = SelriVikCorrect.dic_path + "/shuyutong/";
                    }
                }
                System.Net.HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(weburl + param_str);
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.Method = type_str;
                httpWebRequest.CookieContainer = cookieContainer;
                httpWebRequest.Timeout = 2500;
                System.Net.HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                System.IO.StreamReader streamReader = new System.IO.StreamReader(httpWebResponse.GetResponseStream(), System.Text.Encoding.GetEncoding("utf-8"));
                str_result = streamReader.ReadToEnd();
                // Keeps the cookies the server set on the SendSms reply so the later
                // SmsVerification call can send them back.
                if (param_str.Contains("SendSms"))
                {
                    cookiesstr = httpWebRequest.CookieContainer.GetCookieHeader(httpWebRequest.RequestUri);
                }
                streamReader.Close();
                streamReader.Dispose();
                httpWebResponse.Close();
                
            }
            catch 
            {
                str_result = "";      
            }
            return str_result;
        }
        /// <summary>
        /// Runs GetGeneralContent on a new thread and returns at once; the reply is discarded and
        /// the thread is not tracked anywhere.
        /// </summary>
        public static void SendCorrectInformation(string post_data)
        {
            System.Threading.Thread thread = new System.Threading.Thread(delegate ()
            {
                SelriVikCorrectHttp.GetGeneralContent(post_data, "Get");
            });
            thread.Start();
        }
        /// <summary>
        /// POSTs a request to server_url + "/do" and returns the body on status 200, otherwise "";
        /// any exception sets request_failed, which CorrectPassage reports once after the progress
        /// dialog closes.
        /// </summary>
        public static string GetCorrectResult(string server_url, string post_data, bool gzip = false)
        {
            string str_result = "";
            // Turns a query string into a JSON-like object. Example: "proofread&text=ab" becomes
            // method=proofread&text=ab, then method:"proofread",text:"ab, then
            // {method:"proofread",text:"ab"}. Keys stay unquoted, and the text values were
            // URL-encoded by the callers, so any = or & inside them arrives as %3D or %26 and is
            // not rewritten.
            post_data = "method=" + post_data;
            post_data = post_data.Replace("=", ":\"").Replace("&", "\",");
            post_data = "{" + post_data + "\"}";
            try
            {
                System.Net.HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(server_url + "/do");
                // timeout holds seconds; it keeps its static default of 0 until CorrectPassage has
                // read the setting.
                httpWebRequest.Timeout = timeout * 1000; 
                httpWebRequest.KeepAlive = true;
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                byte[] buffer = System.Text.Encoding.UTF8.GetBytes(post_data);
                // gzip编码
                if (gzip)
                {
                    httpWebRequest.Headers.Add("Content-Encoding", "gzip");
                    httpWebRequest.ContentType = "x-application/x-gzip";
                    buffer = Compress(buffer);
                }
                httpWebRequest.ContentLength = buffer.Length;
                System.IO.Stream stream_requeststream = httpWebRequest.GetRequestStream();
                stream_requeststream.Write(buffer, 0, buffer.Length);
                stream_requeststream.Close();
                System.Net.HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                // A status other than 200 that does not throw still leaves the result as "".
                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    System.IO.StreamReader streamReader_ResponseStream = new System.IO.StreamReader(httpWebResponse.GetResponseStream());
                    str_result = streamReader_ResponseStream.ReadToEnd();
                }
                httpWebResponse.Close();                      
            }
            catch (Exception)
            {
                // request_failed is never reset here; only CorrectPassage clears it at the start
                // of a run.
                request_failed = true;
            }
            return str_result;
        }

        public static string GetReference(string url_str)
        {
            string str_result = string.Empty;
            try
            {
                System.Net.HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url_str);
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.Method = "GET";
                httpWebRequest.Timeout = 2500;
                System.Net.HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                System.IO.StreamReader streamReader = new System.IO.StreamReader(httpWebResponse.GetResponseStream(), System.Text.Encoding.GetEncoding("utf-8"));
                str_result = Regex.Unescape(streamReader.ReadToEnd());
                streamReader.Close();
                streamReader.Dispose();
                httpWebResponse.Close();

            }
            catch
            {
                str_result = "";
            }
            return str_result;
        }
        /// <summary>
        /// GET variant of the correction request: param_str is appended to correctpath +
        /// "/do?method=" unless it contains "http". The body is returned after Regex.Unescape; on
        /// any failure the result stays "" and request_failed is set.
        /// </summary>
        public static string GetCorrectResult(string param_str)
        {
            string result = string.Empty;     
            WebResponse myResponse = null;
            StreamReader sr = null;
            try
            {
                // 服务端网址
                string serverpath = "";
                // 外部网址
                if (!param_str.Contains("http"))
                {
                    serverpath = SelriVikCorrect.correctpath + "/do?method=";
                }                
                WebRequest request = WebRequest.Create(serverpath + param_str);
                request.ContentType = "application/x-www-form-urlencoded";
                request.Method = "GET";
                request.Timeout = timeout * 1000;
                myResponse = request.GetResponse();
                sr = new StreamReader(myResponse.GetResponseStream(), System.Text.Encoding.GetEncoding("utf-8"));
                result = Regex.Unescape(sr.ReadToEnd());
                sr.Close();
                sr.Dispose();
                myResponse.Close();
            }
            catch
            {
                request_failed = true;
            }
            finally
            {
                if (myResponse != null)
                {
                    myResponse.Close();
                }
                if (sr != null)
                {
                    sr.Close();
                }
            }
            return result;
        }   
        /// <summary>
        /// MD5 of the text encoded in the system default code page, formatted from bytes 4 through
        /// 11 of the hash, so the result is 16 lowercase hex digits; null if hashing fails.
        /// </summary>
        private static string GetMd5Str16(string ConvertString)
        {
            try
            {
                using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
                {
                    return BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.Default.GetBytes(ConvertString)), 4, 8).Replace("-", "").ToLower();
                }
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Builds the machine key that Login passes to CheckLogin as authedkey: the processor ID
        /// from WMI appended after the MAC address of each qualifying adapter, lower-cased, hashed
        /// with GetMD5 and cut to its first 16 hex digits. Any exception returns the text "NULL"
        /// instead.
        /// </summary>
        public static string GetCPUSerialNumber()
        {
            try
            {
                ManagementObjectSearcher mos = new ManagementObjectSearcher("Select * From Win32_Processor");
                string str = "";
                // With more than one processor entry the loop keeps the last ProcessorId.
                foreach (ManagementObject mo in mos.Get())
                {
                    str = mo["ProcessorId"].ToString().Trim();
                }
                NetworkInterface[] CardInfo = NetworkInterface.GetAllNetworkInterfaces();
                string strmacaddr = "";
                if (CardInfo != null)
                {
                    //按网卡逐个输出网卡支持的功能          
                    foreach (NetworkInterface NetCard in CardInfo)
                    {

                        IPInterfaceProperties IPproperties = NetCard.GetIPProperties(); //IP配置信息
                        PhysicalAddress pas = NetCard.GetPhysicalAddress(); //网卡硬件地址
                        if (pas != null)
                        {
                            string tmpMacString = pas.ToString();
                            // PhysicalAddress.ToString gives hex digits without separators; an
                            // address shorter than seven digits, such as the empty one of a
                            // loopback interface, or one whose first three bytes are zero is
                            // skipped.
                            if (tmpMacString.Length >= 7 && (tmpMacString.Substring(0, 6) != "000000"))
                            {
                                // Only adapters whose description contains pci or ethernet, or
                                // that are Wi-Fi, contribute. Example: two qualifying adapters
                                // with addresses M1 and M2 and processor ID P give M1PM2P before
                                // lower-casing.
                                if (NetCard.Description.ToLower().IndexOf("pci") > -1 || NetCard.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 || NetCard.Description.ToLower().IndexOf("ethernet") > -1)
                                {
                                    strmacaddr = strmacaddr + pas.ToString() + str;
                                }

                            }
                        }

                    }
                }
                strmacaddr = strmacaddr.ToLower();
                // When no adapter qualifies, the hash is of the empty string, so every such
                // machine produces the same 16 digits.
                return GetMD5(strmacaddr).Substring(0, 16);
            }
            catch (Exception)
            {
                return "NULL";
            }

        }
        /// <summary>
        /// Seconds since the Unix epoch, computed as local now minus the epoch converted to local
        /// time; the fractional part is truncated.
        /// </summary>
        public static long GetCurrentTimeUnix()
        {
            TimeSpan ts = (DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)));
            return (long)ts.TotalSeconds;
        }
        /// <summary>
        /// Sends username, password, a Unix timestamp and the machine key as URL-encoded query
        /// parameters to the login path read from Termsetting.ini. On ret_code 0 it stores the
        /// returned token and returns true with a fixed success message. Otherwise msg carries the
        /// server's message, or "" when the request or parsing failed, which is how Login tells a
        /// rejection from a lost connection.
        /// </summary>
        public static bool CheckLogin(string username, string pwd, string authedkey,out string msg)
        {
            string result = string.Empty;
            string errwords = "";
            WebResponse myResponse = null;
            StreamReader sr = null;
            try
            {
                long timestamp = GetCurrentTimeUnix();
                
                // The login URL comes from Termsetting.ini, while the other requests use
                // SelriVikCorrect.loginpath.
                string weburl = SelriVikCorrectHttp.IniReadValue(SelriVikCorrect.Addin_path + "Termsetting.ini", "SelriVikCorrect", "loginpath");

                WebRequest request = WebRequest.Create(weburl + "/shuyutong/plugInLoginVerification?type=wps&userid=" + HttpUtility.UrlEncode(username)+"&pwd="+HttpUtility.UrlEncode(pwd)+"&call_time="+timestamp+"&authedkey="+HttpUtility.UrlEncode(authedkey));
                request.ContentType = "application/x-www-form-urlencoded";
                request.Method = "GET";
                request.Timeout = 30000;
                myResponse = request.GetResponse();
                sr = new StreamReader(myResponse.GetResponseStream(), System.Text.Encoding.GetEncoding("utf-8"));
                result = Regex.Unescape(sr.ReadToEnd());
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                Result.LoginCheckResult resultArray = serializer.Deserialize<Result.LoginCheckResult>(result);
                // ret_code is converted with Convert.ToInt32; text that is not a number throws,
                // lands in the empty catch and ends with false and an empty msg.
                if (Convert.ToInt32(resultArray.ret_code)==0)
                {
                    msg = "登录成功";
                    SelriVikCorrect.token = resultArray.token;
                    return true;
                }
                else
                {
                    // An empty msg from the server here is indistinguishable from a failed request
                    // once it reaches Login.
                    errwords = resultArray.msg;
                }
                // The success path returns before these lines; the finally block closes the
                // response and reader on every path.
                sr.Close();
                sr.Dispose();
                myResponse.Close();
            }
            catch
            {

            }
            finally
            {
                if (myResponse != null)
                {
                    myResponse.Close();
                }
                if (sr != null)
                {
                    sr.Close();
                }
            }
            msg = errwords;
            return false;
        }

        /// <summary>
        /// GETs url with "&amp;token=" and the current token appended, so url must already contain
        /// a query string; 15-second timeout, the body is returned as is, and "" on any failure.
        /// </summary>
        public static string FCGETRequest(string url)
        {
            string result = "";
            WebResponse myResponse = null;
            StreamReader sr = null;
            try
            {
                WebRequest request = WebRequest.Create(url + "&token=" + SelriVikCorrect.token);
                request.ContentType = "application/x-www-form-urlencoded";
                request.Method = "GET";
                request.Timeout = 15000;
                myResponse = request.GetResponse();
                sr = new StreamReader(myResponse.GetResponseStream(), System.Text.Encoding.GetEncoding("utf-8"));
                result = sr.ReadToEnd();
                sr.Close();
                sr.Dispose();
                myResponse.Close();
            }
            catch
            {

            }
            finally
            {
                if (myResponse != null)
                {
                    myResponse.Close();
                }
                if (sr != null)
                {
                    sr.Close();
                }
            }
            return result;
        }
        /// <summary>
        /// On Mondays, once per day, fetches the update notes from the dictionary server, shows
        /// them in one message box and stores the display time in UITermsetting.ini so
        /// hasShowedUpdate suppresses further showings that day.
        /// </summary>
        public static void ShowUpdateMonday()
        {
            if (SelriVikCorrectHttp.isMonday()&&(!hasShowedUpdate()))
            {
              
                string result = SelriVikCorrectHttp.FCGETRequest(SelriVikCorrect.dic_path + "/shuyutong/updateTips?time=" +SelriVikCorrectHttp.GetCurrentTimeUnix());
                //展示本周更新
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                List<Result.MondayUpdateResult> resultlist = serializer.Deserialize<List<Result.MondayUpdateResult>>(result);
                // An empty list or no list ends the method without storing the time, so the notes
                // are tried again at the next login.
                if (resultlist == null || resultlist.Count == 0)
                {
                    return;
                }
                string msgstr = "更新内容一览";
                for (int i = 0; i < resultlist.Count; i++)
                {
                    Result.MondayUpdateResult res = resultlist[i];
                    msgstr = msgstr + "\n";
                    msgstr = msgstr + "更新时间： " + res.time + "\n";
                    msgstr = msgstr + "更新事项： " + res.title + "\n";
                    msgstr = msgstr + "更新内容： " + res.detail + "\n";
                }            
                System.Windows.Forms.MessageBox.Show(msgstr, SelriVikCorrect.msgboxtitle);
                SelriVikCorrectHttp.IniWriteValue(SelriVikCorrect.Addin_path + "UITermsetting.ini", "SelriVikCorrect", "updateshowtime", SelriVikCorrectHttp.GetCurrentTimeUnix()+"");
            }
        }
        /// <summary>
        /// True when the stored display time falls on the current day.
        /// </summary>
        public static bool hasShowedUpdate()
        {
            string tmpstr = SelriVikCorrectHttp.IniReadValue(SelriVikCorrect.Addin_path + "UITermsetting.ini", "SelriVikCorrect", "updateshowtime").Trim();
            if (tmpstr.Trim() == "")
            {
                return false;
            }
            // Integer division by 86400 turns both timestamps into day numbers counted from the
            // epoch. Example: 950400 and 1030000 both give day 11, so the notes count as shown;
            // 1040000 gives day 12 and they do not.
            long updatecurrenttime = Convert.ToInt64(tmpstr)/ 86400;
            long currenttime = SelriVikCorrectHttp.GetCurrentTimeUnix()/ 86400;
            return updatecurrenttime == currenttime;
        }
        
        /// <summary>
        /// Asks the login server whether the stored token is still accepted; ret_code "0" means
        /// yes. Any other answer, or no answer, shows a message, clears the token in memory and
        /// blanks the username, pwd and token entries in UITermsetting.ini, so the next check needs
        /// a fresh login.
        /// </summary>
        public static bool IsTokenValid()
        {
            string result = SelriVikCorrectHttp.GetGeneralContent("plugInTokenVerification?token=" + SelriVikCorrect.token, "Get");
            if (result != "")
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                Result.LoginResult resultArray = serializer.Deserialize<Result.LoginResult>(result);
                if (resultArray.ret_code == "0")
                {                 
                    return true;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("检测到您的账号在其他地方登录", SelriVikCorrect.msgboxtitle);                  
                    SelriVikCorrect.token = "";
                    SelriVikCorrectHttp.IniWriteValue(SelriVikCorrect.Addin_path + "UITermsetting.ini", "SelriVikCorrect", "username", "");
                    SelriVikCorrectHttp.IniWriteValue(SelriVikCorrect.Addin_path + "UITermsetting.ini", "SelriVikCorrect", "pwd", "");
                    SelriVikCorrectHttp.IniWriteValue(SelriVikCorrect.Addin_path + "UITermsetting.ini", "SelriVikCorrect", "token", "");
                    return false;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("无法连接到云服务,请检查网络！", SelriVikCorrect.msgboxtitle);                
                SelriVikCorrect.token = "";
                SelriVikCorrectHttp.IniWriteValue(SelriVikCorrect.Addin_path + "UITermsetting.ini", "SelriVikCorrect", "username", "");
                SelriVikCorrectHttp.IniWriteValue(SelriVikCorrect.Addin_path + "UITermsetting.ini", "SelriVikCorrect", "pwd", "");
                SelriVikCorrectHttp.IniWriteValue(SelriVikCorrect.Addin_path + "UITermsetting.ini", "SelriVikCorrect", "token", "");
                return false;
            }
        }
        /// <summary>
        /// Two paths: with a username, a full credential check through CheckLogin, which on success
        /// also shows the Monday notes and keeps the user and password in memory; without one, a
        /// check of the saved token. The msgbox flag silences only the connection and token
        /// messages, while a rejection of the credentials is always shown.
        /// </summary>
        public static bool Login(string username, string pwd, bool msgbox)
        {
            string cpunum = GetCPUSerialNumber();
            if (username != "")
            {
                string msg="";
                if (CheckLogin(username, pwd, cpunum, out msg))
                {
                    ShowUpdateMonday();
                    userid = username;
                    SelriVikCorrect.pwd = pwd;
                    return true;
                }
                else if (msg.Trim()!="")
                {
                    System.Windows.Forms.MessageBox.Show("登录失败!"+msg, SelriVikCorrect.msgboxtitle);                    
                    SelriVikCorrect.token = "";
                    userid = "";
                    return false;
                }
                else if (msgbox)
                {
                    System.Windows.Forms.MessageBox.Show("无法连接到云服务,请检查网络！", SelriVikCorrect.msgboxtitle);                    
                    SelriVikCorrect.token = "";
                    userid = "";
                    return false;
                }
            }
            // 使用token登录
            else if (SelriVikCorrect.token != "")
            {
                string result = SelriVikCorrectHttp.GetGeneralContent("plugInTokenVerification?token=" + SelriVikCorrect.token, "Get");
                if (result != "")
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    Result.LoginResult resultArray = serializer.Deserialize<Result.LoginResult>(result);
                    if (resultArray.ret_code=="0")
                    {
                        return true;
                    }
                    else
                    {
                        if (msgbox)
                        {
                            System.Windows.Forms.MessageBox.Show(resultArray.msg, SelriVikCorrect.msgboxtitle);                           
                        }
                        SelriVikCorrect.token = "";
                        return false;
                    }
                }
                else
                {
                    if (msgbox)
                    {
                        System.Windows.Forms.MessageBox.Show("无法连接到云服务,请检查网络！", SelriVikCorrect.msgboxtitle);
                    }
                    SelriVikCorrect.token = "";
                    return false;
                }

            }
            else
            {
                SelriVikCorrect.token = "";
            }
            return false;
        }
        /// <summary>
        /// 去掉特殊字符
        /// \n为10。\t为9。\r为13。disable ctl chars: \b（Backspace）\a（Bell）\f（FF）\v（VT）
        /// 
        /// </summary>
        /// <param name="in_str"></param>
        /// <returns></returns>
        public static string TrimSpecialWord(string in_str, bool trim_line=true)
        {
            
            in_str = in_str.Replace("\x07", "");
            in_str = in_str.Replace("\x08", "");
            in_str = in_str.Replace("\x0C", "");
            in_str = in_str.Replace("\n", "");
            if (trim_line)
            {
                in_str = in_str.Replace("\r", "");
            }           
            in_str = in_str.Replace("\t", "");
            in_str = in_str.Replace("\x0B", "");
            return in_str;
        }
        /// <summary>
        /// Reads a custom property of doc, or of the active document when doc is null; returns ""
        /// when no document is open or when reading the property throws, for example because it
        /// does not exist.
        /// </summary>
        public static string GetDocCustomProperty(string Propertyname,Word.Document doc=null)
        {
            if (doc == null)
            {
                if (SelriVikCorrect.wpsapp.Documents.Count > 0)
                {
                    doc = SelriVikCorrect.wpsapp.ActiveDocument;
                }
                else
                {
                    return "";
                }
            }
            try
            {
                Office.DocumentProperties docProperties = (Office.DocumentProperties)doc.CustomDocumentProperties;
                return docProperties[Propertyname].Value;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// True when the active document has no bookmark whose name contains TermCorrect, that is
        /// when no marks from a bookmark-mode run remain.
        /// </summary>
        public static bool IsFastCorrectMode()
        {

            foreach (Word.Bookmark bm in SelriVikCorrect.wpsapp.ActiveDocument.Bookmarks)
            {

                if (bm.Name.Contains("TermCorrect"))
                {
                    return false;
                }

            }
            return true;
        }
        /// <summary>
        /// Creates or updates a string custom property on the active document. When the property
        /// reads as blank it first tries Add, and if Add throws it assigns Value on the existing
        /// entry instead. CorrectPassage stores " " to clear mul_line, which reads back as blank
        /// after Trim.
        /// </summary>
        public static void SaveDocCustomProperty(string PropertyName, string PropertyValue)
        {
            if (SelriVikCorrect.wpsapp.Documents.Count < 1)
            {
                return;
            }
            Office.DocumentProperties docProperties = (Office.DocumentProperties)SelriVikCorrect.wpsapp.ActiveDocument.CustomDocumentProperties;
            if (GetDocCustomProperty(PropertyName).Trim() == "")
            {
                try
                {
                    docProperties.Add(PropertyName, false, Office.MsoDocProperties.msoPropertyTypeString, PropertyValue, System.Reflection.Missing.Value);
                }
                catch
                {
                    docProperties[PropertyName].Value = PropertyValue;
                }

            }
            else
            {
                docProperties[PropertyName].Value = PropertyValue;
            }
        }

        /// <summary>
        /// Runs one proofreading pass; correcttype 0 checks the whole document, 1 the range of the
        /// selection and 2 the selection's paragraphs or sentences. The method blocks on the
        /// progress dialog while the worker threads run, then saves results, a resume point and
        /// statistics.
        /// </summary>
        public static void CorrectPassage(int correcttype)
        {

            // With a stale token the run stops before any state is touched: the login dialog is
            // shown and the ribbon is invalidated so its controls are queried again.
            if (!IsTokenValid())
            {

                LoginForm frm = new LoginForm();
                frm.ShowDialog();



                SelriVikCorrect.WPSRibbon.Invalidate();
                return;
            }
            // Per-run counters and shared cursors are reset; request_failed must be cleared before
            // the workers start, since any failed request of this run sets it.
            count_err = 0;
            count_jingao = 0;
            count_juzi = 0;
            count_zishu = 0;
            completes = "";
            request_failed = false;
            sym_mul_line = 0;
            fastmode = SelriVikCorrectHttp.IniReadValue(SelriVikCorrect.Addin_path + "UITermsetting.ini", "SelriVikCorrect", "fastmode").Trim();
            DateTime dt = DateTime.Now;
            System.TimeSpan ts = dt.ToUniversalTime() - new DateTime(1970, 1, 1);
            time_start = ts.TotalMilliseconds.ToString();
            // checklevel must be an integer in UITermsetting.ini, since Convert.ToInt32 throws on
            // the empty string a missing key yields; level 4 makes the workers send strict_degree
            // h instead of l.
            SelriVikCorrect.checklevel = Convert.ToInt32(SelriVikCorrectHttp.IniReadValue(SelriVikCorrect.Addin_path  + "UITermsetting.ini", "SelriVikCorrect", "checklevel"));
            // Without an open document the run ends here, after the counters were already reset.
            if (SelriVikCorrect.wpsapp.Documents.Count < 1)
            {
                return;
            }
            
            // Fallbacks when the settings are missing or not numbers: 20-second timeout, paragraph
            // units and gzip POST requests.
            if (!int.TryParse(SelriVikCorrectHttp.IniReadValue(SelriVikCorrect.Addin_path + "UITermsetting.ini", "SelriVikCorrect", "timeout"),out timeout))
            {
                timeout = 20;
            }
            if (!int.TryParse(SelriVikCorrectHttp.IniReadValue(SelriVikCorrect.Addin_path + "UITermsetting.ini", "SelriVikCorrect", "splittype"), out split_type))
            {
                split_type = 1;
            }
            if (!int.TryParse(SelriVikCorrectHttp.IniReadValue(SelriVikCorrect.Addin_path + "UITermsetting.ini", "SelriVikCorrect", "sendtype"), out send_type))
            {
                send_type = 1;
            }

            
            // Cleared for the duration of the run and set back to true at its end.
            SelriVikCorrect.sel_mode = false;


            // A fresh lock object per run; every worker started below locks on it, so it must
            // exist before the threads start.
            lockobject=new object();
        
            //批量labelindex
            String mul_line_str = SelriVikCorrectHttp.GetDocCustomProperty("mul_line");
            // A stored value equal to 不限领域 is treated as no resume point.
            if (mul_line_str == "不限领域")
            {
                mul_line_str = "";
            }
            SelriVikCorrectHttp.SaveDocCustomProperty("TermCorrect", "true");
            // Resume is offered only for whole-document runs with a stored point; Yes continues
            // after that index, No restarts at 0. A stored " " trims to empty and so counts as no
            // point.
            if (correcttype == 0 && mul_line_str.Trim() != "")
            {
                if (System.Windows.Forms.MessageBox.Show("检查到本文章上次校对没有完成，是否继续上次校对？" + System.Environment.NewLine + "点击\"是\"继续上次校对。" + System.Environment.NewLine + "点击\"否\"重新开始校对", SelriVikCorrect.msgboxtitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    mul_line = int.Parse(mul_line_str);
                }
                else
                {
                    mul_line = 0;
                }

            }
            else
            {
                mul_line = 0;       
            }

            ////保存当前光标位置
            int select_start = SelriVikCorrect.wpsapp.Selection.Start;
            int select_end = SelriVikCorrect.wpsapp.Selection.End;
            start_time = System.DateTime.Now;
            /////发送校对参数
           
            string url_str = "client_stat&data={\"user_code\":\"" + SelriVikCorrect.username + "\",\"start_time\":\"" + start_time + "\",\"words_count\":\"";
            domain = SelriVikCorrectHttp.GetDocCustomProperty("domain");
            //学科校对
            if (SelriVikCorrect.correct_type=="1")
            {
                if (domain == "" || domain == "不限领域")
                {
                    System.Windows.Forms.MessageBox.Show("您还没有设置学科领域，这将降低检测效果。" + Environment.NewLine + "请先选择本篇文章的学科领域！", SelriVikCorrect.msgboxtitle);
                    SciSettingForm sci_frm = new SciSettingForm();
                    sci_frm.ShowDialog();
                    if (domain == "" || domain == "不限领域")
                    {
                        if (SelriVikCorrect.correct_type == "1")
                        {
                            System.Windows.Forms.MessageBox.Show("您还没有设置学科领域，本次校对将取消！", SelriVikCorrect.msgboxtitle);
                            return;
                        }
                    }
                }
               
            }
            if (domain == "")
            {
                domain = "不限领域";
            }
            // A fresh run clears earlier marks; a resumed run keeps the marks of the part already
            // done.
            if (mul_line == 0)
            {
                SelriVikCorrect.ClearAllMarks(false);
            }
            if (SelriVikCorrect.errortabfrm != null && SelriVikCorrect.errortabfrm.Visible)
            {
                SelriVikCorrect.errortabfrm.Close();
            }
            
            word_count = 0;
            wrongword = 0;
            alertword = 0;
            specialword = 0;
            is_complete = false;
            // Fast mode takes a text snapshot of the units; word_count becomes the offset just
            // past the end of the last unit. Example: a last unit starting at 120 with 15
            // characters gives 135. No units ends the run before any thread or dialog is started.
            if (fastmode == "1")
            {
                GetAllSentences(correcttype, split_type);
                correct_sentences_num = correct_sentence.Count;
                if (correct_sentences_num == 0)
                {
                    return;
                }
                Result.WpsSentence tmp=correct_sentence.Last();
                word_count = tmp.start + tmp.text.Length;
            }
            else
              {
                // Bookmark mode indexes live Word collections, which are 1-based, so a claimed
                // mul_line is used directly as the index.
                if (split_type == 1)
                {
                    switch (correcttype)
                    {
                        //全文校对
                        case 0:
                            sel_paragraphs = SelriVikCorrect.wpsapp.ActiveDocument.Paragraphs;
                            sel_paragraphs2 = SelriVikCorrect.wpsapp.ActiveDocument.Paragraphs;
                            correct_sentences_num = sel_paragraphs.Count;
                            sym_correct_sentences_num = correct_sentences_num;
                            word_count = SelriVikCorrect.wpsapp.ActiveDocument.Content.ComputeStatistics(WdStatistic.wdStatisticWords);
                            break;
                        //段落校对
                        case 1:
                            object s1 = SelriVikCorrect.wpsapp.Selection.Start;
                            object s2 = SelriVikCorrect.wpsapp.Selection.End;
                            sel_paragraphs = SelriVikCorrect.wpsapp.ActiveDocument.Range(ref s1, ref s2).Paragraphs;


                            sel_paragraphs2 = SelriVikCorrect.wpsapp.ActiveDocument.Range(ref s1, ref s2).Paragraphs;
                            correct_sentences_num = sel_paragraphs.Count;
                            sym_correct_sentences_num = correct_sentences_num;
                            word_count = SelriVikCorrect.wpsapp.Selection.Paragraphs[1].Range.ComputeStatistics(WdStatistic.wdStatisticWords);
                            break;
                        //选中段落校对
                        case 2:
                            sel_paragraphs = SelriVikCorrect.wpsapp.Selection.Paragraphs;
                            correct_sentences_num = sel_paragraphs.Count;
                            word_count = SelriVikCorrect.wpsapp.Selection.Range.ComputeStatistics(WdStatistic.wdStatisticWords);
                            break;
                    }
                }                
                else
                {
                    switch (correcttype)
                    {
                        //全文校对
                        case 0:
                            sel_sentences = SelriVikCorrect.wpsapp.ActiveDocument.Sentences;
                            sel_paragraphs2 = SelriVikCorrect.wpsapp.ActiveDocument.Paragraphs;
                            correct_sentences_num = sel_sentences.Count;
                            sym_correct_sentences_num = sel_paragraphs2.Count;
                            word_count = SelriVikCorrect.wpsapp.ActiveDocument.Content.ComputeStatistics(WdStatistic.wdStatisticWords);
                            break;
                        //段落校对
                        case 1:
                            object s1 = SelriVikCorrect.wpsapp.Selection.Start;
                            object s2 = SelriVikCorrect.wpsapp.Selection.End;
                            sel_sentences = SelriVikCorrect.wpsapp.ActiveDocument.Range(ref s1, ref s2).Sentences;
                            sel_paragraphs2 = SelriVikCorrect.wpsapp.ActiveDocument.Range(ref s1, ref s2).Paragraphs;

                            correct_sentences_num = sel_sentences.Count;
                            sym_correct_sentences_num = sel_paragraphs2.Count;
                            word_count = SelriVikCorrect.wpsapp.Selection.Sentences[1].ComputeStatistics(WdStatistic.wdStatisticWords);
                            break;
                        //选中段落校对
                        case 2:
                            sel_sentences = SelriVikCorrect.wpsapp.Selection.Sentences;
                            correct_sentences_num = sel_sentences.Count;
                            word_count = SelriVikCorrect.wpsapp.Selection.Range.ComputeStatistics(WdStatistic.wdStatisticWords);
                            break;
                    }
                }
            }
            //删除控件
            
            foreach (ContentControl control in SelriVikCorrect.wpsapp.ActiveDocument.ContentControls)
            {
                control.Delete(false);
            }
     
           
  
                
                
            url_str = url_str + word_count.ToString() + "\",\"used_second\":\"";
                       

            // 16 workers process the main units and 5 more array slots are kept for the
            // punctuation workers.
            int thread_num = 16;
            colormode= SelriVikCorrectHttp.IniReadValue(SelriVikCorrect.Addin_path + "UITermsetting.ini", "SelriVikCorrect", "ColorMode");

            
           
            Thread[] threads = new Thread[thread_num+5];
            mColorConfigFlag = false;
            // Punctuation checking runs only when symcorrect is "1" and the run is not in subject
            // mode. The count passed to ProgressForm covers both unit lists minus the resume
            // point; example: 40 units, 10 lines and a resume point of 12 give 38.
            if (SelriVikCorrect.correct_type != "1" && SelriVikCorrectHttp.IniReadValue(SelriVikCorrect.Addin_path + "UITermsetting.ini", "SelriVikCorrect", "symcorrect") == "1")
            {
                ////标点错误
                GetAllParagraph(correcttype);
                sym_correct_sentences_num = correct_paragraph.Count;
                progressfrm = new ProgressForm(correct_sentences_num+ sym_correct_sentences_num - mul_line);
            }
            else
            {
                progressfrm = new ProgressForm(correct_sentences_num - mul_line);
            }
            // Statistics shown by the completion dialog are reset for this run.
            ProComplete.errortypeList = new List<string>();
            ProComplete.useSecond = 0;
            ProComplete.errorCounter = 0;
            SelriVikCorrect.wpsapp.ActiveWindow.View.ShowRevisionsAndComments = false;
            SelriVikCorrect.selrivikthread.Clear();
            // First unit index this run processes; the resume scan after the run starts here.
            int start_line = mul_line + 1;
            if (correct_result == null)
            {
                correct_result = new Dictionary<string, string>();
            }
            if (correct_result_json_str == null)
            {
                correct_result_json_str = new Dictionary<string, int>();
            }
            // Both result maps are created on first use and emptied at the start of every run.
            correct_result.Clear();
            correct_result_json_str.Clear();
            // Every worker checks thread_exit to stop early, so it must be false before they start
            // or they would stop at once.
            SelriVikCorrect.thread_exit = false;
            correct_log = "校对线程数：" + thread_num;
            for (int l = 0; l < thread_num; l++)
            {
                if (fastmode=="1")
                {
                    threads[l] = new Thread(SelriVikCorrectPassageFastByHttp);
                }
                else
                {
                    threads[l] = new Thread(SelriVikCorrectPassageByHttp);
                }
                // Thread names ID0 to ID15 appear in correct_log entries of the fast-mode workers.
                threads[l].Name = "ID" + l;
                threads[l].Start();
                SelriVikCorrect.selrivikthread.Add(threads[l]);
               
             
            }
            ////字符符号
            if (SelriVikCorrectHttp.IniReadValue(SelriVikCorrect.Addin_path + "UITermsetting.ini", "SelriVikCorrect", "symcorrect") == "1" && SelriVikCorrect.correct_type != "1")
                {
                
                for (int l = thread_num; l < thread_num+5; l++)
                {
                    if (fastmode=="1")
                    {
                        threads[l] = new Thread(SelriVikCorrectPassageSymFastByHttp);
                    }
                    else
                    {
                        threads[l] = new Thread(SelriVikCorrectPassageSymByHttp);
                    }
                    threads[l].Start();
                    SelriVikCorrect.selrivikthread.Add(threads[l]);
                    
                }
                
            }
            // Blocks until the dialog closes; UpdateProgressFrm closes it and sets is_complete
            // once the bar reaches its maximum.
            progressfrm.ShowDialog();
            // One message covers any number of failed requests during the run.
            if (request_failed)
            {
                System.Windows.Forms.MessageBox.Show("无法连接到云服务,请检查网络！", SelriVikCorrect.msgboxtitle);
            }
            // Export mode 3 also collects the URLs that match the review pattern.
            if (SelriVikCorrectHttp.IniReadValue(SelriVikCorrect.Addin_path + "UITermsetting.ini", "SelriVikCorrect", "export_mode") == "3")
            {
                GetAllHttpList();
                
            }
            // In bookmark mode each record is saved as a custom property named after its bookmark,
            // so the error data stays in the document.
            if (fastmode != "1")
            {
                foreach (var item in correct_result)
                {
                    SaveDocCustomProperty(item.Key, item.Value);
                }
            }
            ProComplete frm_procomplete = new ProComplete();
            debugFlagSave = 1;
            frm_procomplete.ShowDialog();
            
            // For an unfinished whole-document run, stores the index before the first unit from
            // start_line upward that is missing from completes. Example: start_line 1 and
            // completes "1,2,4,3,6," find 1 to 4 and miss 5, so 4 is stored and the next resume
            // claims 5 first. If every index below correct_sentences_num is listed, mul_line_tm
            // keeps that count and the property is blanked.
            if (!is_complete && correcttype == 0)
            {
                int mul_line_tm = correct_sentences_num;
                for (int i = start_line; i < correct_sentences_num; i++)
                {
                    // The leading comma makes the match exact: ",21," contains "1," but not ",1,",
                    // so unit 1 is not taken as done because unit 21 is.
                    if (!("," + completes).Contains("," + i.ToString() + ","))
                    {
                        mul_line_tm = i - 1;
                        break;
                    }
                }
          
                if (mul_line_tm < correct_sentences_num)
                {
                    SelriVikCorrectHttp.SaveDocCustomProperty("mul_line", mul_line_tm.ToString());
                }
                else
                {
                    SelriVikCorrectHttp.SaveDocCustomProperty("mul_line", " ");
                }
             

            }
            else
            {
                SelriVikCorrectHttp.SaveDocCustomProperty("mul_line", " ");
            }
            // In fast mode a JSON report is written only when at least one reply with errors was
            // stored.
            if (correct_result_json_str.Count > 0 && fastmode == "1")
            {
                SaveJsonReport();
            }
            GetGeneralContent(url_str + ProComplete.useSecond + "\"}","Get");
            Word.Document doc = SelriVikCorrect.wpsapp.ActiveDocument;
            // Both ends use select_start, so the caret returns to where the selection began,
            // collapsed.
            object obj1 = select_start; object obj2 = select_start;
            doc.Range(ref obj1, ref obj2).Select();    
            // The live collections are released so the next run starts without them.
            sel_paragraphs = null;
            sel_sentences = null;
            SelriVikCorrect.sel_mode = true;
   
        }

        /// <summary>
        /// Fast-mode worker: claims the next index of correct_sentence, sends its text as a subject
        /// correct or a general proofread request, and for a reply containing error_word stores the
        /// reply with the unit's start and text spliced in, then adds a record per error to
        /// correct_result without touching the document. It returns when the claimed index passes
        /// correct_sentences_num or thread_exit is set.
        /// </summary>
        private static void SelriVikCorrectPassageFastByHttp()
        {
            string fanganword = "";
            string result;
            int current_mul_line = 0;
            string tmpstr;
            JavaScriptSerializer serializer =new JavaScriptSerializer();
            while (true)
            {
                try
                {
                    lock (lockobject)
                    {
                        fanganword = "";
                        // Increment and read happen under the same lock, so no two workers claim
                        // the same index; indexes are 1-based and the list lookup subtracts 1.
                        mul_line++;
                        if (mul_line > correct_sentences_num || SelriVikCorrect.thread_exit)
                        {
                            break;
                        }
                        current_mul_line = mul_line;
                    }
                    tmpstr = System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:fff");
                    correct_log += Environment.NewLine + tmpstr + "第" + current_mul_line + "句子开始准备（线程" + Thread.CurrentThread.Name + "）:" + HttpUtility.UrlDecode(fanganword);

                    // Strictness is l unless the check level setting is 4.
                    string current_strict_degree = "l";
                    if (SelriVikCorrect.checklevel == 4)
                    {
                        current_strict_degree = "h";
                    }
                    string psg_str = correct_sentence[current_mul_line-1].text;
                    //////发送学科校对
                    if (SelriVikCorrect.correct_type == "1")
                    {
                        // The subject request fixes strict_degree to h, limits error_types to 7001
                        // and 7002, wraps the domain as ['domain'] and adds the stored password as
                        // ukey.
                        fanganword = "correct&userid=" + HttpUtility.UrlEncode(SelriVikCorrect.username) + "&text=" + HttpUtility.UrlEncode(TrimSpecialWord(psg_str, true)) + "&domains=" + HttpUtility.UrlEncode("['" + domain + "']") + "&strict_degree=h&error_types="+ HttpUtility.UrlEncode("[7001|7002]") + "&ukey=" + HttpUtility.UrlEncode(SelriVikCorrect.pwd) +"&token=" + SelriVikCorrect.token;
                    }
                    else
                    {
                        fanganword = "proofread&userid=" + HttpUtility.UrlEncode(SelriVikCorrect.username) + "&text=" + HttpUtility.UrlEncode(TrimSpecialWord(psg_str, true)) + "&domains=ALL&strict_degree=" + current_strict_degree + "&token=" + SelriVikCorrect.token;
                    }
                   
                    userid = SelriVikCorrect.username;

                    count_juzi += 1;

                    tmpstr = System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:fff");
                    correct_log = correct_log + Environment.NewLine + tmpstr + "第" + current_mul_line + "句子开始发送请求:" + psg_str;
                    /////获取文本查错后的数据
                    

                    if (send_type == 1)
                    {
                        result = GetCorrectResult(SelriVikCorrect.correctpath, fanganword, true);
                    }
                    else
                    {
                        result = GetCorrectResult(fanganword);
                    }

                    tmpstr = System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:fff");
                    correct_log = correct_log + Environment.NewLine + tmpstr + "第" + current_mul_line + "句子得到返回结果:" + psg_str;
                    // No errors or a failed request: the unit is marked complete and the progress
                    // bar advances here, since continue skips the update at the end of the loop.
                    if (result == "" || result == null || !result.Contains("error_word"))
                    {
                        lock (lockobject)
                        {
                            completes = completes + current_mul_line + ",";
                        }
                        UpdateProgressFrm();
                        continue;
                    }
                 
                    // Splices the unit's start and text in before every "offset" key. Example:
                    // unit start 40, text ab and reply [{"error_word":"x","offset":3}] give
                    // [{"error_word":"x","sentence_id":40,"text":"ab","offset":3}]. Straight
                    // double quotes in the text become “ so the JSON string stays closed.
                    string tmp1 = result.Replace("offset", "sentence_id\":" + correct_sentence[current_mul_line-1].start.ToString() + ",\"text\":\"" + psg_str.Replace("\"", "“") + "\",\"offset");
                  
                    lock (lockobject)
                    {
                        correct_result_json_str.Add(tmp1, correct_sentence[current_mul_line - 1].start);
                    }
                    // Checked before taking the lock and again inside it, since another thread can
                    // set thread_exit while this one waits.
                    if (SelriVikCorrect.thread_exit)
                    {
                        break;
                    }
                    lock (lockobject)
                    {
                        if (SelriVikCorrect.thread_exit)
                        {
                            break;
                        }
                        List < Result.CorrectResult > words_result = serializer.Deserialize<List<Result.CorrectResult>>(result);
                        foreach(Result.CorrectResult info in words_result)
                         

                        {
                            // Returning from inside the lock releases it; a worker stopped
                            // mid-list does not advance the progress bar.
                            if (SelriVikCorrect.thread_exit)
                            {
                                return;
                            }       
                            if (info.error_word.Trim() == "")
                            { }
                            else
                            {
                                count_err = count_err + 1;
                                // The unit index is appended once per error, so completes can list
                                // a unit several times; the resume scan only checks whether an
                                // index is present.
                                completes = completes + current_mul_line + ",";

                                ProComplete.errorCounter++;
                                string newGUID_str = System.Guid.NewGuid().ToString();
                                // A type containing 敏感词 wins regardless of confidence; otherwise
                                // confidence above 0.85 gives 错词 and above 0.6 up to 0.85 gives
                                // 疑词. Example: confidence "0.7" is stored as 疑词; "0.5" is counted
                                // but stored nowhere.
                                if (info.type.Contains("敏感词"))
                                {
                                    // Key is TermCorrect plus a GUID plus the unit start; the
                                    // value is "1,right,type,kind,classify," followed by the error
                                    // word and the unit text, each introduced by @#@.
                                    correct_result.Add("TermCorrect" + newGUID_str + correct_sentence[current_mul_line - 1].start.ToString(), "1," + info.right_word + "," + info.type+",敏感词,"+info.error_classify+ ",@#@" + info.error_word + "@#@" + psg_str);
                                    specialword++;
                                    UpdateProgressErrorTypeList("敏感词");
                                }
                                else if (float.Parse(info.confidence) > 0.85)
                                {
                                    correct_result.Add("TermCorrect" + newGUID_str + correct_sentence[current_mul_line - 1].start.ToString(), "1," + info.right_word + "," + info.type + ",错词," + info.error_classify + ",@#@" + info.error_word + "@#@" + psg_str);
                                    UpdateProgressErrorTypeList("错词");
                                    wrongword++;

                                }
                                else if (float.Parse(info.confidence) <= 0.85 && float.Parse(info.confidence) > 0.6)
                                {
                                    correct_result.Add("TermCorrect" + newGUID_str + correct_sentence[current_mul_line - 1].start.ToString(), "1," + info.right_word + "," + info.type + ",疑词," + info.error_classify + ",@#@" + info.error_word + "@#@" + psg_str);
                                    alertword++;
                                    UpdateProgressErrorTypeList("疑词");
                                }
                            }
                            
                        }
                        tmpstr = System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:fff");
                        correct_log = correct_log + Environment.NewLine + tmpstr + "第" + current_mul_line + "句子标记完成:" + psg_str;
                    }         
                           
                       
                
                }
                catch (Exception ex)
                {
                    lock (lockobject)
                    {
                        completes = completes + current_mul_line + ",";
                    }
                  
                }
                UpdateProgressFrm();
            }
        }
      


        /// <summary>
        /// Fast-mode punctuation worker: the same loop as the fast worker, but it claims lines of
        /// correct_paragraph through sym_mul_line, always sends a sym request as a gzip POST, and
        /// builds the request inside the lock. A reply without errors advances the progress bar
        /// without adding the index to completes.
        /// </summary>
        public static void SelriVikCorrectPassageSymFastByHttp()
        {

            
            string fanganword = "";
            string result;
            int current_mul_line = 0;
            string tmpstr;
            string psg_str;
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            while (true)
            {
                try
                {
                    lock (lockobject)
                    {
                        fanganword = "";
                        sym_mul_line++;
                        if (sym_mul_line > sym_correct_sentences_num || SelriVikCorrect.thread_exit)
                        {
                            break;
                        }
                        current_mul_line = sym_mul_line;
                        string current_strict_degree = "l";
                        if (SelriVikCorrect.checklevel == 4)
                        {
                            current_strict_degree = "h";
                        }
                        psg_str = correct_paragraph[current_mul_line - 1].text;

                        fanganword = "sym&userid=" + HttpUtility.UrlEncode(SelriVikCorrect.username) + "&text=" + HttpUtility.UrlEncode(TrimSpecialWord(psg_str, true)) + "&domains=ALL&strict_degree=" + current_strict_degree + "&token=" + SelriVikCorrect.token;

                        userid = SelriVikCorrect.username;
                    }


                    count_juzi += 1;

                    tmpstr = System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:fff");
                    correct_log = correct_log + Environment.NewLine + tmpstr + "第" + current_mul_line + "句标点开始发送请求:" + psg_str;
     
                    result = GetCorrectResult(SelriVikCorrect.correctpath, fanganword, true);
          
                    tmpstr = System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:fff");
                    correct_log = correct_log + Environment.NewLine + tmpstr + "第" + current_mul_line + "句标点返回结果:" + psg_str;

                    // Unlike the main worker, a line without errors is not added to completes.
                    if (result == "" || result == null || !result.Contains("error_word"))
                    {
                        UpdateProgressFrm();
                        continue;
                    }
                    string tmp1 = result.Replace("offset", "sentence_id\":" + correct_paragraph[current_mul_line - 1].start.ToString() + ",\"text\":\"" + psg_str.Replace("\"", "“") + "\",\"offset");
                    lock (lockobject)
                    {
                        correct_result_json_str.Add(tmp1, correct_paragraph[current_mul_line - 1].start);
                    }
                    if (SelriVikCorrect.thread_exit)
                    {
                        break;
                    }
                    lock (lockobject)
                    {
                        if (SelriVikCorrect.thread_exit)
                        {
                            break;
                        }
                        List<Result.CorrectResult> words_result = serializer.Deserialize<List<Result.CorrectResult>>(result);
                        foreach(Result.CorrectResult info in words_result)

                      
                        {
                            if (SelriVikCorrect.thread_exit)
                            {
                                return;
                            }

                            
                            if (info.error_word.Trim() == "")
                            { }
                            else
                            {
                                count_err = count_err + 1;
                                completes = completes + current_mul_line + ",";



                                ProComplete.errorCounter++;
                                string newGUID_str = System.Guid.NewGuid().ToString();
                                if (info.type.Contains("敏感词"))
                                {
                                    correct_result.Add("TermCorrect" + newGUID_str + correct_paragraph[current_mul_line - 1].start.ToString(), "1," + info.right_word + "," + info.type + ",敏感词," + info.error_classify + ",@#@" + info.error_word + "@#@" + psg_str);
                                    specialword++;
                                    UpdateProgressErrorTypeList("敏感词");
                                }
                                else if (float.Parse(info.confidence) > 0.85)
                                {
                                    correct_result.Add("TermCorrect" + newGUID_str + correct_paragraph[current_mul_line - 1].start.ToString(), "1," + info.right_word + "," + info.type + ",错词," + info.error_classify + ",@#@" + info.error_word + "@#@" + psg_str);
                                    UpdateProgressErrorTypeList("错词");
                                    wrongword++;

                                }
                                else if (float.Parse(info.confidence) <= 0.85 && float.Parse(info.confidence) > 0.6)
                                {
                                    correct_result.Add("TermCorrect" + newGUID_str + correct_paragraph[current_mul_line - 1].start.ToString(), "1," + info.right_word + "," + info.type + ",疑词," + info.error_classify + ",@#@" + info.error_word + "@#@" + psg_str);
                                    alertword++;
                                    UpdateProgressErrorTypeList("疑词");
                                }
                            }

                        }
                        tmpstr = System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss:fff");
                        correct_log = correct_log + Environment.NewLine + tmpstr + "第" + current_mul_line + "句标点标记完成:" + psg_str;
                    }



                }
                catch (Exception ex)
                {
                    lock (lockobject)
                    {
                        completes = completes + current_mul_line + ",";
                    }

                }
                UpdateProgressFrm();
            }
        }
        /// <summary>
        /// Bookmark-mode worker: reads each unit's text and start from the live paragraph or
        /// sentence collection under the lock, strips control characters, sends the request, and
        /// passes replies with errors to MarkCorrectResult, which bookmarks them in the document.
        /// It stops at the end of the units, when thread_exit is set, or when MarkCorrectResult
        /// reports a cancel.
        /// </summary>
        private static void SelriVikCorrectPassageByHttp()
        {
            string fanganword = "";
            string result;
            int current_mul_line = 0;
            string psg_str;
            int psg_start;
            while (true)
            {
                try
                {
                    lock (lockobject)
                    {
                        fanganword = "";
                        mul_line++;
                        if (mul_line > correct_sentences_num || SelriVikCorrect.thread_exit)
                        {
                            break;
                        }
                        current_mul_line = mul_line;
                        // Reading the Word objects inside the lock keeps document access
                        // serialized with MarkCorrectResult, which holds the same lock while it
                        // moves the selection.
                        Word.Range psg_range = split_type == 1 ? sel_paragraphs[current_mul_line].Range : sel_sentences[current_mul_line];
                        // The service sees the stripped text, so the offsets it reports count only
                        // the characters that remain.
                        psg_str = TrimSpecialWord(psg_range.Text, true);
                        psg_start = psg_range.Start;
                    }

                    string current_strict_degree = "l";
                    if (SelriVikCorrect.checklevel == 4)
                    {
                        current_strict_degree = "h";
                    }
                    //////发送学科校对
                    if (SelriVikCorrect.correct_type == "1")
                    {
                        fanganword = "correct&userid=" + HttpUtility.UrlEncode(SelriVikCorrect.username) + "&text=" + HttpUtility.UrlEncode(psg_str) + "&domains=" + HttpUtility.UrlEncode("['" + domain + "']") + "&strict_degree=h&error_types="+ HttpUtility.UrlEncode("[7001|7002]") + "&ukey=" + HttpUtility.UrlEncode(SelriVikCorrect.pwd) +"&token=" + SelriVikCorrect.token;
                    }
                    else
                    {
                        fanganword = "proofread&userid=" + HttpUtility.UrlEncode(SelriVikCorrect.username) + "&text=" + HttpUtility.UrlEncode(psg_str) + "&domains=ALL&strict_degree=" + current_strict_degree + "&token=" + SelriVikCorrect.token;
                    }
                    userid = SelriVikCorrect.username;
                    count_juzi += 1;

                    if (send_type == 1)
                    {
                        result = GetCorrectResult(SelriVikCorrect.correctpath, fanganword, true);
                    }
                    else
                    {
                        result = GetCorrectResult(fanganword);
                    }
                    if (result == "" || result == null || !result.Contains("error_word"))
                    {
                        lock (lockobject)
                        {
                            completes = completes + current_mul_line + ",";
                        }
                        UpdateProgressFrm();
                        continue;
                    }
                    // MarkCorrectResult returns false only when the run is cancelled; break then
                    // leaves without a progress update.
                    if (SelriVikCorrect.thread_exit || !MarkCorrectResult(result, psg_start, psg_str, current_mul_line))
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    lock (lockobject)
                    {
                        completes = completes + current_mul_line + ",";
                    }
                }
                UpdateProgressFrm();
            }
        }

        /// <summary>
        /// Bookmark-mode punctuation worker: takes lines and their start offsets from the
        /// correct_paragraph snapshot, sends a sym request as a gzip POST, and marks errors through
        /// MarkCorrectResult. The unit text passed on for the records is the unstripped line.
        /// </summary>
        public static void SelriVikCorrectPassageSymByHttp()
        {
            string fanganword = "";
            string result;
            int current_mul_line = 0;
            string psg_str;
            int psg_start;
            while (true)
            {
                try
                {
                    lock (lockobject)
                    {
                        fanganword = "";
                        sym_mul_line++;
                        if (sym_mul_line > sym_correct_sentences_num || SelriVikCorrect.thread_exit)
                        {
                            break;
                        }
                        current_mul_line = sym_mul_line;
                        string current_strict_degree = "l";
                        if (SelriVikCorrect.checklevel == 4)
                        {
                            current_strict_degree = "h";
                        }
                        psg_str = correct_paragraph[current_mul_line - 1].text;
                        psg_start = correct_paragraph[current_mul_line - 1].start;

                        fanganword = "sym&userid=" + HttpUtility.UrlEncode(SelriVikCorrect.username) + "&text=" + HttpUtility.UrlEncode(TrimSpecialWord(psg_str, true)) + "&domains=ALL&strict_degree=" + current_strict_degree + "&token=" + SelriVikCorrect.token;

                        userid = SelriVikCorrect.username;
                    }
                    count_juzi += 1;

                    result = GetCorrectResult(SelriVikCorrect.correctpath, fanganword, true);

                    if (result == "" || result == null || !result.Contains("error_word"))
                    {
                        UpdateProgressFrm();
                        continue;
                    }
                    if (SelriVikCorrect.thread_exit || !MarkCorrectResult(result, psg_start, psg_str, current_mul_line))
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    lock (lockobject)
                    {
                        completes = completes + current_mul_line + ",";
                    }
                }
                UpdateProgressFrm();
            }
        }

        /// <summary>
        /// Marks each error of a reply in the document, from the start of its unit: a bookmark
        /// highlighted yellow, whose name and value go into correct_result. False when the run is
        /// cancelled.
        /// </summary>
        private static bool MarkCorrectResult(string result, int psg_start, string psg_str, int current_mul_line)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // The whole reply is marked under lockobject because all workers share the one
            // application selection; without the lock they would move each other's selection
            // between Select and Find.
            lock (lockobject)
            {
                if (SelriVikCorrect.thread_exit)
                {
                    return false;
                }
                // A reply that is not a JSON array of results throws out of here into the worker's
                // catch, which marks the unit complete.
                foreach (Result.CorrectResult info in serializer.Deserialize<List<Result.CorrectResult>>(result))
                {
                    if (SelriVikCorrect.thread_exit)
                    {
                        return false;
                    }
                    if (info.error_word.Trim() == "")
                    {
                        continue;
                    }
                    count_err = count_err + 1;
                    completes = completes + current_mul_line + ",";
                    ProComplete.errorCounter++;
                    string kind;
                    // Same thresholds as the fast workers; an error at or below 0.6 is counted but
                    // gets no mark and no entry in the type list.
                    if (info.type.Contains("敏感词"))
                    {
                        kind = "敏感词";
                        specialword++;
                    }
                    else if (float.Parse(info.confidence) > 0.85)
                    {
                        kind = "错词";
                        wrongword++;
                    }
                    else if (float.Parse(info.confidence) > 0.6)
                    {
                        kind = "疑词";
                        alertword++;
                    }
                    else
                    {
                        continue;
                    }
                    UpdateProgressErrorTypeList(kind);
                    // Collapses the selection at the unit's start, so the offset applied by
                    // SelectErrorWordsByText counts from there.
                    object unit_start = psg_start;
                    SelriVikCorrect.wpsapp.ActiveDocument.Range(ref unit_start, ref unit_start).Select();
                    // A word that cannot be found is counted but gets no bookmark or record.
                    if (!SelectErrorWordsByText(info.error_word, info.offset))
                    {
                        continue;
                    }
                    // Names begin with TermCorrect, which GetSelriVikBookMarkName and
                    // IsFastCorrectMode look for; the GUID makes each name distinct.
                    string name = "TermCorrect" + System.Guid.NewGuid().ToString() + SelriVikCorrect.wpsapp.Selection.Start.ToString();
                    object mark = SelriVikCorrect.wpsapp.Selection.Range;
                    SelriVikCorrect.wpsapp.ActiveDocument.Bookmarks.Add(name, ref mark);
                    SelriVikCorrect.wpsapp.Selection.Range.HighlightColorIndex = WdColorIndex.wdYellow;
                    correct_result.Add(name, "1," + info.right_word + "," + info.type + "," + kind + "," + info.error_classify + ",@#@" + info.error_word + "@#@" + psg_str);
                }
            }
            return true;
        }
        /// <summary>
        /// Moves the selection right by offset characters, then runs Find forward for error_word; a
        /// successful Find selects the match. Example: a unit at 100 with offset 5 starts the
        /// search at 105. Wrap is wdFindContinue, so a word missing after that point is searched
        /// again from the document start and a match elsewhere can be selected.
        /// </summary>
        public static bool SelectErrorWordsByText(string error_word, int offset)
        {
           
            // An offset of 0 or less leaves the search starting at the unit's start.
            if (offset> 0)
            {
                
                SelriVikCorrect.wpsapp.Selection.MoveRight(Type.Missing, offset, Type.Missing);
            }


            SelriVikCorrect.wpsapp.Selection.Find.ClearFormatting();
            SelriVikCorrect.wpsapp.Selection.Find.Text = error_word;
            SelriVikCorrect.wpsapp.Selection.Find.Forward = true;
            SelriVikCorrect.wpsapp.Selection.Find.Wrap = Word.WdFindWrap.wdFindContinue;
            SelriVikCorrect.wpsapp.Selection.Find.Execute(Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);


            if (SelriVikCorrect.wpsapp.Selection.Find.Found)
            {
                
                return true;
            }
            return false;

        }

        /// <summary>
        /// Adds each error kind to the completion dialog's list once; the workers call it while
        /// holding lockobject, so the check and the add do not interleave between threads.
        /// </summary>
        private static void UpdateProgressErrorTypeList(string errorType)
        {
            if (!ProComplete.errortypeList.Contains(errorType))
            {
                ProComplete.errortypeList.Add(errorType);
            }
        }
        /// <summary>
        /// Advances the progress bar by one step and refreshes elapsed and remaining time. Called
        /// from worker threads, it marshals to the form's thread with Invoke, which blocks the
        /// worker until the update has run. Reaching the maximum closes the dialog, which ends
        /// ShowDialog in CorrectPassage, and sets is_complete.
        /// </summary>
        private static void UpdateProgressFrm()
        {
            if (progressfrm.label1.InvokeRequired)
            {
                progressfrm.label1.Invoke((Action<String>)
                    ((pect) =>
                    {
                        System.TimeSpan ts = System.DateTime.Now - start_time;
                        string res = "已用" + ts.TotalSeconds.ToString("f1") + "秒  " ;
                        ProComplete.useSecond = (int)ts.TotalSeconds;
                        // The bar never goes past its maximum, even when more steps are reported
                        // than it counts.
                        if (progressfrm.progressBar1.Value < progressfrm.progressBar1.Maximum)
                        {
                            progressfrm.progressBar1.Value = progressfrm.progressBar1.Value + 1;
                        }
                        if (progressfrm.progressBar1.Value == progressfrm.progressBar1.Maximum)
                        {
                            progressfrm.Close();
                            is_complete = true;
                        }
                        // Seconds per step times the units left over both lists. Example: 30
                        // seconds elapsed at value 10 with 40 units and 10 lines gives 3 × 40 =
                        // 120 seconds.
                        double dtime = ts.TotalSeconds / progressfrm.progressBar1.Value * (correct_sentences_num+ sym_correct_sentences_num- progressfrm.progressBar1.Value);
                        string str_temp = "剩余" + dtime.ToString("f1") + "秒";
                        progressfrm.label1.Text = res + str_temp;
                        progressfrm.label2.Text = res;
                    }
                    ), new object[] { "" });
            }
            else
            {
                // Path taken when already on the form's thread. Example: maximum 50, value 20 and
                // 40 seconds elapsed give 2 seconds per step, 60 seconds remaining and 40.0% done.
                System.TimeSpan ts = System.DateTime.Now - start_time;
                string res = "已用:" + ts.TotalSeconds.ToString("f1") + "秒," ;
                ProComplete.useSecond = (int)ts.TotalSeconds;
                if (progressfrm.progressBar1.Value < progressfrm.progressBar1.Maximum)
                {
                    progressfrm.progressBar1.Value = progressfrm.progressBar1.Value + 1;
                }
                if (progressfrm.progressBar1.Value == progressfrm.progressBar1.Maximum)
                {
                    progressfrm.Close();
                    is_complete = true;
                }
                double dtime = (ts.TotalSeconds / progressfrm.progressBar1.Value) * (progressfrm.progressBar1.Maximum - progressfrm.progressBar1.Value);
                string str_temp = "剩余:" + dtime.ToString("f1") + "秒" ;

                string str_temp1 = ",已完成:" + (progressfrm.progressBar1.Value * 100.0 / progressfrm.progressBar1.Maximum).ToString("f1") + "%";
                progressfrm.label1.Text = SelriVikCorrect.msgboxtitle+":"+ str_temp1 + res  + str_temp  ;
            }
        }

        /// <summary>
        /// Returns the name of the first TermCorrect bookmark among the selection's bookmarks that
        /// spans the whole selection, or "" when there is none or no document is open.
        /// </summary>
        public static  string GetSelriVikBookMarkName(Selection sel)
        {
            if (SelriVikCorrect.wpsapp.Documents.Count < 1)
            {
                return "";
            }
            foreach (Bookmark bookmark in sel.Bookmarks)
                {
                    if (bookmark.Name.Contains("TermCorrect") && sel.Start >= bookmark.Start && sel.End <= bookmark.End)
                    {
                        return bookmark.Name;
                    }
                }
            
            return "";
        }
        
        /// <summary>
        /// Uploads a right word with its context to the dictionary server through FCGETRequest;
        /// true only when the reply's msg trims to SUCCESS. A reply without msg reports the
        /// connection message through outmsg.
        /// </summary>
        public static bool AddRightWordEx1(string rightword, string context_str, bool show_msgbox, out string outmsg)
        {
            rightword = HttpUtility.UrlEncode(rightword);
            context_str = HttpUtility.UrlEncode(context_str);
            string addr = FCGETRequest(SelriVikCorrect.dic_path + "/shuyutong/uploadDict_rightWordsByToken?user_code=" + SelriVikCorrectHttp.userid + "&right_word=" + rightword + "&context=" + context_str+"&token="+SelriVikCorrect.token);
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            Result.DictResult resultarray = serializer.Deserialize<Result.DictResult>(addr);
            outmsg = resultarray.msg ?? "无法连接到云服务,请检查网络！";
            if (outmsg.Trim()== "SUCCESS")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Deletes a right word with its context from the dictionary server; same reply handling as
        /// AddRightWordEx1.
        /// </summary>
        public static bool RemoveRightWordEx1(string rightword, string context_str, bool show_msgbox, out string outmsg)
        {
            rightword = HttpUtility.UrlEncode(rightword);
            context_str = HttpUtility.UrlEncode(context_str);
            string addr = FCGETRequest(SelriVikCorrect.dic_path + "/shuyutong/deleteDict_rightWordsByToken?user_code=" + SelriVikCorrectHttp.userid + "&right_word=" + rightword + "&context=" + context_str + "&token=" + SelriVikCorrect.token);
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            Result.DictResult resultarray = serializer.Deserialize<Result.DictResult>(addr);
            outmsg = resultarray.msg ?? "无法连接到云服务,请检查网络！";
            if (outmsg.Trim() == "SUCCESS")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uploads a wrong word with its correction and context; same reply handling as
        /// AddRightWordEx1.
        /// </summary>
        public static bool AddWrongWordEx1(string wrongword, string rightword, string context_str, bool show_msgbox, out string outmsg)
        {
            rightword = HttpUtility.UrlEncode(rightword);
            context_str = HttpUtility.UrlEncode(context_str);
            wrongword = HttpUtility.UrlEncode(wrongword);
            string addr = FCGETRequest(SelriVikCorrect.dic_path + "/shuyutong/uploadDict_wrongWordsByToken?user_code=" + SelriVikCorrectHttp.userid + "&wrong_word=" + wrongword + "&right_word=" + rightword + "&context=" + context_str + "&token=" + SelriVikCorrect.token);
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            Result.DictResult resultarray = serializer.Deserialize<Result.DictResult>(addr);
            outmsg = resultarray.msg ?? "无法连接到云服务,请检查网络！";
            if (outmsg.Trim() == "SUCCESS")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Deletes a wrong word entry with its correction and context; same reply handling as
        /// AddRightWordEx1.
        /// </summary>
        public static bool RemoveWrongWordEx1(string wrongword, string rightword, string context_str, bool show_msgbox, out string outmsg)
        {
            rightword = HttpUtility.UrlEncode(rightword);
            context_str = HttpUtility.UrlEncode(context_str);
            wrongword = HttpUtility.UrlEncode(wrongword);
            string addr = FCGETRequest(SelriVikCorrect.dic_path + "/shuyutong/deleteDict_wrongWordsByToken?user_code=" + SelriVikCorrectHttp.userid + "&wrong_word=" + wrongword + "&right_word=" + rightword + "&context=" + context_str + "&token=" + SelriVikCorrect.token);
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            Result.DictResult resultarray = serializer.Deserialize<Result.DictResult>(addr);
            outmsg = resultarray.msg ?? "无法连接到云服务,请检查网络！";
            if (outmsg.Trim() == "SUCCESS")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Variant of AddRightWord without message boxes: registers the word on the login server,
        /// with JSON inside the query, and on the correction service through add_right_word. The
        /// result is true only when the first reply's return_code is "0" and the second reply
        /// passes its check.
        /// </summary>
        public static bool AddRightWordEx(string rightword, string context_str, bool show_msgbox) 
        {
            Boolean is_ok = true;
            context_str = TrimSpecialWord(context_str);
            string addr = SelriVikCorrectHttp.GetGeneralContent("uploadDict_rightWords&data={\"user_code\":\"" + SelriVikCorrect.username + "\",\"right_word\":\"" + rightword + "\",\"context\":\"" + context_str + "\"}", "Get");
            // The single & evaluates both operands; with two bools the result equals that of &&.
            if (addr.Trim() == "" & show_msgbox)
            {
                is_ok = false;
            }
            else
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer(); 
                Result.ReturnResult resultarray= serializer.Deserialize<Result.ReturnResult>(addr);
                if (resultarray.return_code == "0")
                {
                    is_ok = true;
                }
                else 
                {
                    is_ok = false;
                }
            }
            string addr_s = GetCorrectResult("add_right_word&userid=" + HttpUtility.UrlEncode(SelriVikCorrect.username) + "&right_word=" + HttpUtility.UrlEncode(rightword) + "&sentence=" + HttpUtility.UrlEncode(context_str));
            // A reply with "server error" after its first character counts as a failure.
            if (addr_s == null || addr_s.Trim() == "" || addr_s.IndexOf("server error") > 0)
                is_ok = false;
            else
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer(); 
                Result.ReturnResult resultarray= serializer.Deserialize<Result.ReturnResult>(addr_s);
                // Success is judged on the raw text containing ": 0,", a zero written after a
                // colon and a space and followed by another field; the deserialized object is not
                // consulted.
                if (!addr_s.Contains(": 0,")) is_ok = false;
            }
            return is_ok;
            
        }
        /// <summary>
        /// Registers a right word on both servers like AddRightWordEx, showing a message box for
        /// each failure when show_msgbox is set. If the first reply cannot be parsed, the empty
        /// catch leaves is_ok at its initial true and only the second call decides.
        /// </summary>
        public static bool AddRightWord(string rightword, string context_str, bool show_msgbox)
        {
            Boolean is_ok = true;
            context_str = TrimSpecialWord(context_str);
            
            string addr = SelriVikCorrectHttp.GetGeneralContent("uploadDict_rightWords&data={\"user_code\":\"" + SelriVikCorrect.username + "\",\"right_word\":\"" + rightword + "\",\"context\":\"" + context_str + "\"}", "Get");
            if (addr.Trim() == "" & show_msgbox)
            {
                System.Windows.Forms.MessageBox.Show("添加失败！", SelriVikCorrect.msgboxtitle);
                is_ok = false;
            }
            else
            {
                try
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    Result.ReturnResult resultarray = serializer.Deserialize<Result.ReturnResult>(addr);
                    if (resultarray.return_code== "0")
                    {
                        is_ok = true;
                    }
                    else 
                    {
                        is_ok = false;
                        if (show_msgbox)
                        {
                            System.Windows.Forms.MessageBox.Show(resultarray.return_msg, SelriVikCorrect.msgboxtitle);
                        }  
                    }
                }
                catch(Exception)
                {
                }
            }
            


            string addr_s = GetCorrectResult("add_right_word&userid=" + HttpUtility.UrlEncode(SelriVikCorrect.username) + "&right_word=" + HttpUtility.UrlEncode(rightword) + "&sentence=" + HttpUtility.UrlEncode(context_str));
            if (addr_s == null || addr_s.Trim() == "" || addr_s.IndexOf("server error") > 0)
                is_ok = false;
            else
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                Result.ReturnResult resultarray = serializer.Deserialize<Result.ReturnResult>(addr_s); 
                if (!addr_s.Contains(": 0,"))
                {
                    is_ok = false;
                    if (show_msgbox)
                    {
                        System.Windows.Forms.MessageBox.Show("增加失败！", SelriVikCorrect.msgboxtitle);
                    }                    
                }
            }
            return is_ok;
        }
        /// <summary>
        /// Registers a wrong word with its correction on both servers, with the same message and
        /// parsing behavior as AddRightWord.
        /// </summary>
        public static bool AddWrongWord(string wrongword, string rightword, string context_str, bool show_msgbox)
        {
            Boolean is_ok = true;
            context_str = TrimSpecialWord(context_str);



            string addr = SelriVikCorrectHttp.GetGeneralContent("uploadDict_wrongWords&data={\"user_code\":\"" + SelriVikCorrect.username + "\",\"wrong_word\":\"" + wrongword + "\",\"right_word\":\"" + rightword + "\",\"context\":\"" + context_str + "\"}", "Get");
            if (addr.Trim() == "" & show_msgbox)
            {
                System.Windows.Forms.MessageBox.Show("添加失败！", SelriVikCorrect.msgboxtitle);
                is_ok = false;
            }
            else
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                try
                {
                    Result.ReturnResult resultarray = serializer.Deserialize<Result.ReturnResult>(addr);
                    if (resultarray.return_code == "0")
                    {
                        is_ok = true;
                    }
                    else
                    {
                        is_ok = false;
                        if (show_msgbox)
                        {
                            System.Windows.Forms.MessageBox.Show(resultarray.return_msg, SelriVikCorrect.msgboxtitle);
                        }

                    }
                }
                catch (Exception)
                {
                }
            }

            string addr_s = GetCorrectResult("add_wrong_word&userid=" + HttpUtility.UrlEncode(SelriVikCorrect.username) + "&wrong_word=" + HttpUtility.UrlEncode(wrongword) + "&right_word=" + HttpUtility.UrlEncode(rightword) + "&sentence=" + HttpUtility.UrlEncode(context_str));
            if (addr_s == null || addr_s.Trim() == "" || addr_s.IndexOf("server error") > 0)
                is_ok = false;
            else
            {
                if (!addr_s.Contains(": 0,"))
                {
                    is_ok = false;
                    if (show_msgbox)
                    {
                        System.Windows.Forms.MessageBox.Show("增加失败！", SelriVikCorrect.msgboxtitle);
                    }
                }
            }
            return is_ok;
        }

        /// <summary>
        /// Variant of AddWrongWord without message boxes; true only when the first reply's
        /// return_code is "0" and the second reply contains ": 0,".
        /// </summary>
        public static bool AddWrongWordEx(string wrongword, string rightword, string context_str, bool show_msgbox)
        {
            Boolean is_ok = true;
            context_str = TrimSpecialWord(context_str);
            string addr = SelriVikCorrectHttp.GetGeneralContent("uploadDict_wrongWords&data={\"user_code\":\"" + SelriVikCorrect.username + "\",\"wrong_word\":\"" + wrongword + "\",\"right_word\":\"" + rightword + "\",\"context\":\"" + context_str + "\"}", "Get");
            if (addr.Trim() == "" & show_msgbox)
            {
                is_ok = false;
            }
            else
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                if (serializer.Deserialize<Result.ReturnResult>(addr).return_code == "0")
                {
                    is_ok = true;
                }
                else
                {
                    is_ok = false;
                }
            }
            string addr_s = GetCorrectResult("add_wrong_word&userid=" + HttpUtility.UrlEncode(SelriVikCorrect.username) + "&wrong_word=" + HttpUtility.UrlEncode(wrongword) + "&right_word=" + HttpUtility.UrlEncode(rightword) + "&sentence=" + HttpUtility.UrlEncode(context_str));
            if (addr_s == null || addr_s.Trim() == "" || addr_s.IndexOf("server error") > 0)
                is_ok = false;
            else
            {
                if (!addr_s.Contains(": 0,"))
                    is_ok = false;
            }

            return is_ok;

        }
        

        /// <summary>
        /// md5加密
        /// </summary>
        /// <param name="myString"></param>
        /// <returns></returns>
        public static string GetMD5(string myString)
        {
            // Hashes the UTF-8 bytes and writes each byte as two lowercase hex digits, giving 32
            // characters; an empty string hashes zero bytes.
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] fromData = System.Text.Encoding.UTF8.GetBytes(myString);
            byte[] targetData = md5.ComputeHash(fromData);
            string byte2String = null;
            for (int i = 0; i < targetData.Length; i++)
            {
                byte2String += targetData[i].ToString("x2");
            }
            return byte2String;
        }
        /// <summary>
        /// GZip压缩
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string CompressString(string str)
        {
            return Convert.ToBase64String(
            Compress(Encoding.GetEncoding("UTF-8").GetBytes(str)));
        }
        /// <summary>
        /// GZip解压缩
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string DecompressString(string str)
        {

            try
            {
                byte[] bytearr = Decompress(Convert.FromBase64String(str));

                return Encoding.GetEncoding("UTF-8").GetString(bytearr);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, SelriVikCorrect.msgboxtitle);
                return "";
            }

        }
        /// <summary>
        /// GZip压缩
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        static byte[] Compress(byte[] data)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                GZipStream zipStream = new GZipStream(ms, CompressionMode.Compress, true);
                zipStream.Write(data, 0, data.Length);
                zipStream.Close();
                byte[] buffer = new byte[ms.Length];
                ms.Position = 0;
                ms.Read(buffer, 0, buffer.Length);
                ms.Close();
                return buffer;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, SelriVikCorrect.msgboxtitle);
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// GZip解压
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        static byte[] Decompress(byte[] data)
        {
            try
            {
                MemoryStream ms = new MemoryStream(data);
                GZipStream zipStream = new GZipStream(ms, CompressionMode.Decompress, true);
                MemoryStream msreader = new MemoryStream();
                byte[] buffer = new byte[0x1000];
                while (true)
                {
                    int reader = zipStream.Read(buffer, 0, buffer.Length);
                    if (reader <= 0)
                    {
                        break;
                    }
                    msreader.Write(buffer, 0, reader);
                }
                zipStream.Close();
                ms.Close();
                msreader.Position = 0;
                buffer = msreader.ToArray();
                msreader.Close();
                return buffer;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, SelriVikCorrect.msgboxtitle);
                throw new Exception(ex.Message);
            }
        }
        //替换特殊字符
        public static string ReplaceSpecialWord(string instr)
        {
            instr = instr.Replace(":", "");
            instr = instr.Replace(":", "");
            instr = instr.Replace("｛", "");
            instr = instr.Replace(":", "");

            instr = instr.Replace("、", "");
            instr = instr.Replace("?", "");
            instr = instr.Replace("?", "");
            instr = instr.Replace("。", "");
            instr = instr.Replace("，", "");
            instr = instr.Replace("《", "");
            instr = instr.Replace("》", "");
            instr = instr.Replace("“", "");
            instr = instr.Replace("”：", "");
            instr = instr.Replace("‘", "");
            instr = instr.Replace("’", "");
            instr = instr.Replace(";", "");
            instr = instr.Replace("；", "");
            instr = instr.Replace("【", "");
            instr = instr.Replace("】", "");
            instr = instr.Replace("|", "");
            instr = instr.Replace("｛", "");
            instr = instr.Replace("｝", "");
            instr = instr.Replace("+", "");
            instr = instr.Replace("-", "");
            instr = instr.Replace("*", "");
            instr = instr.Replace("/", "");
            instr = instr.Replace("=", "");
            instr = instr.Replace("-", "");
            instr = instr.Replace("——", "");
            instr = instr.Replace("&", "");
            instr = instr.Replace("…", "");
            instr = instr.Replace("%", "");
            instr = instr.Replace("￥", "");
            instr = instr.Replace("#", "");
            instr = instr.Replace("@", "");
            instr = instr.Replace("！：", "");
            instr = instr.Replace("~", "");
            instr = instr.Replace("•", "");
            instr = instr.Replace(">", "");
            instr = instr.Replace(".", "");
            instr = instr.Replace("<", "");
            instr = instr.Replace(",", "");
            instr = instr.Replace("’", "");
            instr = instr.Replace(";", "");
            instr = instr.Replace("<", "");
            instr = instr.Replace(",", "");
            instr = instr.Replace("’", "");
            instr = instr.Replace("\\", "");
            instr = instr.Replace("|", "");
            instr = instr.Replace("｝", "");

            instr = instr.Replace("[", "");
            instr = instr.Replace("]", "");
            instr = instr.Replace("{", "");
            instr = instr.Replace("^", "");

            instr = instr.Replace("`", "");


            return instr;
        }

        /// <summary>
        /// 根据文档的编码方式读取文件
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static Encoding GetFileEncodeType(string filename)
        {
            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {

                // The UTF-16 checks compare three bytes, the two BOM bytes plus one fixed third
                // byte.
                byte[] Unicode = new byte[] { 0xFF, 0xFE, 0x41 };
                byte[] UnicodeBIG = new byte[] { 0xFE, 0xFF, 0x00 };
                byte[] UTF8 = new byte[] { 0xEF, 0xBB, 0xBF }; //带BOM
                Encoding reVal = Encoding.Default;
                BinaryReader r = new BinaryReader(fs);
                int i;
                // A length beyond int range fails TryParse and leaves i at 0, so nothing is read
                // and the empty array passes the UTF-8 test.
                int.TryParse(fs.Length.ToString(), out i);
                byte[] ss = r.ReadBytes(i);
                if (IsUTF8Bytes(ss) || (ss[0] == UTF8[0] && ss[1] == UTF8[1] && ss[2] == UTF8[2]))
                {
                    reVal = Encoding.UTF8;
                }
                else if (ss[0] == UnicodeBIG[0] && ss[1] == UnicodeBIG[1] && ss[2] == UnicodeBIG[2])
                {
                    reVal = Encoding.BigEndianUnicode;
                }
                else if (ss[0] == Unicode[0] && ss[1] == Unicode[1] && ss[2] == Unicode[2])
                {
                    reVal = Encoding.Unicode;
                }
                r.Close();

                return reVal;
            }
        }

        /// <summary>
        /// Checks UTF-8 structure: a lead byte at or above 0x80 is shifted left to count its
        /// leading 1 bits, which gives the sequence length; it must be 2 to 6, and each following
        /// byte must match 10xxxxxx. Example: 0xE4 (1110 0100) shifts to 1100 1000 and 1001 0000
        /// before a 0 bit, so the counter reaches 3 and two continuation bytes must follow. A lone
        /// 0x80 leaves the counter at 1 and fails.
        /// </summary>
        private static bool IsUTF8Bytes(byte[] data)
        {
            int charByteCounter = 1;　 //计算当前正分析的字符应还有的字节数
            byte curByte; //当前分析的字节.
            for (int i = 0; i < data.Length; i++)
            {
                curByte = data[i];
                if (charByteCounter == 1)
                {
                    if (curByte >= 0x80)
                    {
                        //判断当前
                        while (((curByte <<= 1) & 0x80) != 0)
                        {
                            charByteCounter++;
                        }
                        //标记位首位若为非0 则至少以2个1开始 如:110XXXXX...........1111110X　
                        if (charByteCounter == 1 || charByteCounter > 6)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    //若是UTF-8 此时第一位必须为1
                    if ((curByte & 0xC0) != 0x80)
                    {
                        return false;
                    }
                    charByteCounter--;
                }
            }
            // The data ended inside a multi-byte sequence, which is reported by throwing rather
            // than by returning false.
            if (charByteCounter > 1)
            {
                throw new Exception("非预期的byte格式");
            }
            return true;
        }

        //获取运营url链接
        public static void GetAllHttpList(string content_str="")
        {
            http_list.Clear();

            string check_str = SelriVikCorrectHttp.IniReadValue(SelriVikCorrect.Addin_path + "UITermsetting.ini", "SelriVikCorrect", "review");
            if (check_str.Trim() == "")
            {
                return;
            }
            if (content_str != "")
            {
                check_str = check_str.Replace(".", "").Replace("*", ".*?");
                MatchCollection mc = Regex.Matches(content_str, check_str);
                for (int i = 0; i < mc.Count; i++)
                {
                    string res = mc[i].Value;
                    http_list.Add(res + "_" + mc[i].Index, mc[i].Index);
                }
                return;
            }
            if (fastmode == "1")
            {
                check_str = check_str.Replace(".", "").Replace("*", ".*?");
                MatchCollection mc = Regex.Matches(SelriVikCorrect.wpsapp.ActiveDocument.Content.Text, check_str);
                for (int i = 0; i < mc.Count; i++)
                {
                    string res = mc[i].Value;
                    http_list.Add(res + "_" + mc[i].Index, mc[i].Index);
                }
                return;
            }
           
            SelriVikCorrect.sel_mode = false;
            object end = 1;
            object start = 1;
            // Collapses the selection at position 1 so the search starts near the beginning of the
            // document.
            SelriVikCorrect.wpsapp.ActiveDocument.Range(ref end, ref start).Select();
         
            SelriVikCorrect.wpsapp.Selection.Find.ClearFormatting();
            SelriVikCorrect.wpsapp.Selection.Find.Text = check_str;
            SelriVikCorrect.wpsapp.Selection.Find.Forward = true;
            // wdFindStop makes Execute return false at the document end, which ends the loop.
            SelriVikCorrect.wpsapp.Selection.Find.Wrap = Word.WdFindWrap.wdFindStop;
            SelriVikCorrect.wpsapp.Selection.Find.MatchCase = true;
            SelriVikCorrect.wpsapp.Selection.Find.MatchByte = true;
            SelriVikCorrect.wpsapp.Selection.Find.MatchWildcards = true;

            while (SelriVikCorrect.wpsapp.Selection.Find.Execute(Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing))
            {
                string tmp = SelriVikCorrect.wpsapp.Selection.Text;
                // Moving right collapses the selection past the match, so the next Find starts
                // after it; the recorded position is the selection start after this move.
                SelriVikCorrect.wpsapp.Selection.MoveRight(Type.Missing, 1, Type.Missing);
                // The guard skips a text and position pair that was already recorded.
                if (!http_list.ContainsKey(tmp + "_" + SelriVikCorrect.wpsapp.Selection.Start.ToString()))
                {
                    http_list.Add(tmp + "_" + SelriVikCorrect.wpsapp.Selection.Start.ToString(), SelriVikCorrect.wpsapp.Selection.Start);
                }
     
                
            }
            // The selection goes back to position 1 and sel_mode is restored after the search.
            SelriVikCorrect.wpsapp.ActiveDocument.Range(ref end, ref start).Select();
            SelriVikCorrect.sel_mode = true;
        }
        /// <summary>
        /// Returns the text of the first entry, in dictionary enumeration order, whose position is
        /// greater than sel_start, with its "_position" suffix removed; example: key "abc_57" with
        /// value 57 gives "abc". Returns "" when no entry qualifies.
        /// </summary>
        public static string GetSelectHttpUrl(int sel_start)
        {
            foreach (KeyValuePair<string,int> mc in http_list)
            {
                if (mc.Value > sel_start)
                {
                    return mc.Key.Replace("_" + mc.Value.ToString(),"");
                }
            }

            return "";

        }


        /// <summary>
        /// Builds the fast-mode units from the document text (sel_type 0) or from the selection
        /// text with the selection's start as the base offset. Control characters other than '\r'
        /// are stripped, then the text is split on '\r' only (split_type 1) or also on 。？！?!, and
        /// every non-blank piece is stored with its start.
        /// </summary>
        public static void GetAllSentences(int sel_type,int split_type)
        {
            correct_sentence.Clear();
            string tmps = "";
            int sp = 0;
            if (sel_type == 0)
            {
                tmps = SelriVikCorrect.wpsapp.ActiveDocument.Content.Text;
       
            }
            else
            {
                tmps = SelriVikCorrect.wpsapp.Selection.Text;
                sp = SelriVikCorrect.wpsapp.Selection.Start;
            }

            

            tmps= SelriVikCorrectHttp.TrimSpecialWord(tmps,false);
            string[] res_list;
            if (split_type==1)
            {
                res_list = tmps.Split(new char[] { '\r' });
            }
            else
            {
                res_list = tmps.Split(new char[] { '。', '？', '！', '?', '!','\r' });
            }
            foreach (string res in res_list)
            {
      
                if (res.Trim() != "")
                {
                    Result.WpsSentence item = new Result.WpsSentence();

                    item.text = res;
                    item.start = sp;
                    correct_sentence.Add(item);
                }
                // Each piece advances the offset by its length plus one for the delimiter Split
                // consumed, blank pieces included. Example: "ab。cd\r" from offset 0 gives "ab" at
                // 0 and "cd" at 3, then an empty tail that is skipped.
                sp = sp + res.Length + 1;
            }
           
        }
        //根据换行
        public static void GetAllParagraph(int sel_type)
        {
            correct_paragraph.Clear();
            string tmps = "";
            int sp = 0;
            if (sel_type == 0)
            {
                tmps = SelriVikCorrect.wpsapp.ActiveDocument.Content.Text;

            }
            else
            {
                tmps = SelriVikCorrect.wpsapp.Selection.Text;
                sp = SelriVikCorrect.wpsapp.Selection.Start;
            }
            string[] res_list = tmps.Split(new char[] { '\r' });
            foreach (string res in res_list)
            {

                if (res.Trim() != "")
                {
                    Result.WpsSentence item = new Result.WpsSentence();

                    item.text = res;
                    item.start = sp;
                    correct_paragraph.Add(item);                   
                }
                sp = sp + res.Length + 1;
            }
        }




        /// <summary>
        /// Writes the fast-mode results: stored replies are ordered by unit start, stripped of
        /// every [ and ], including any inside the unit text, and joined with commas into one array
        /// that goes to the clipboard and into a file next to the document named after it with
        /// _Json报告.Json appended.
        /// </summary>
        public static void SaveJsonReport()
        {
            string tmpstr = "";
            foreach (KeyValuePair<string, int> objDic in correct_result_json_str.OrderBy(objDic => objDic.Value))
            {
                if (objDic.Key != null && objDic.Key.Contains("error_word"))
                {
                    tmpstr += objDic.Key.Replace("[", "").Replace("]", "") + "," + Environment.NewLine;
                }
            }

            // Drops the trailing comma that remains once TrimEnd removes the last newline.
            // CorrectPassage calls this only after at least one reply was stored, and every stored
            // reply contains error_word, so tmpstr is not empty here.
            tmpstr = tmpstr.TrimEnd().Substring(0, tmpstr.TrimEnd().Length - 1);
            Clipboard.SetText("[" + tmpstr + "]");
            
            string chinesename = SelriVikCorrect.wpsapp.ActiveDocument.Name;
            if (chinesename.Trim()=="")
            {
                chinesename = "未命名文本";
            }
            // The report's id is the document name up to its first dot, or a fixed label for an
            // empty name.
            chinesename = chinesename.Split(new char[] {'.' })[0];

            FileStream fs1 = new FileStream(Path.ChangeExtension(SelriVikCorrect.wpsapp.ActiveDocument.FullName, null) + "_Json报告.Json", FileMode.Create, FileAccess.Write);
            // The file is written in the system default code page.
            StreamWriter sw = new StreamWriter(fs1, System.Text.Encoding.Default);
            // article_content is the document text with control characters removed and straight
            // quotes turned into “; wrong_info passes tmpstr through TrimSpecialWord again, which
            // removes the line breaks between entries.
            sw.WriteLine("{\"id\":\"" + chinesename + "\"," + Environment.NewLine + "\"article_content\":\"" + TrimSpecialWord(SelriVikCorrect.wpsapp.ActiveDocument.Content.Text).Replace("\"","“") + "\"," + Environment.NewLine + "\"wrong_info\":[" + TrimSpecialWord(tmpstr) + "]}");
            sw.Close();
            fs1.Close();
        }
    }
}
