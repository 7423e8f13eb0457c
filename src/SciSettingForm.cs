/*
 * Lets the user pick up to three subject domains for the active document, either by ticking nodes
 * in a checkbox tree or through an automatic judgement that sends document sentences to a web
 * service on several threads. The tree starts with the designer's fixed nodes, which may be
 * replaced by a list fetched from the server or read from SCI.config, depending on the sci_type
 * ini value. On load, the saved "domain" document property decides which nodes are checked. On
 * confirm, the checked tags are joined and written back to that property, a static field and the
 * ini file. Automatic judgement starts worker threads that share a sentence counter, a lock and a
 * weight dictionary, then ranks the summed weights to choose the domains to check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Management;
using System.ServiceModel;
using Word = Microsoft.Office.Interop.Word;

namespace TermCorrectWPS
{
    public partial class SciSettingForm : Form
    {
        /// <summary>
        /// Domains chosen by GetSciSettingStr, joined with "|", or "不限领域" when nothing was chosen.
        /// </summary>
        private string SciSettingStr = "";
        /// <summary>
        /// Start of the automatic run; UpdateProgressFrm divides the elapsed time by the progress
        /// made to estimate the time left.
        /// </summary>
        private DateTime start_time;
        /// <summary>
        /// Summed weight per domain over all judged sentences. The workers write it only while
        /// holding lockobject.
        /// </summary>
        private Dictionary<string, double> AutoJudgedDomain2Freqs = new Dictionary<string, double>();
        private Object lockobject;
        /// <summary>
        /// Highest sentence index claimed so far by any worker; read and incremented only under the
        /// lock.
        /// </summary>
        private int mul_line;
        ProgressForm progressfrm;
        private Word.Sentences sel_sentence;
        /// <summary>
        /// Number of sentences to judge, capped at 100, which is also the progress bar maximum.
        /// </summary>
        private int judge_num;
        public SciSettingForm()
        {
            InitializeComponent();
            this.Text = SelriVikCorrect.msgboxtitle;

            // A value of "1" fetches the domain list from the server and "2" reads it from
            // SCI.config; any other value keeps the designer nodes.
            string sci_type = SelriVikCorrectHttp.IniReadValue(SelriVikCorrect.Addin_path + "UITermsetting.ini", "SelriVikCorrect", "sci_type");
            if (sci_type == "1") 
            {
                string result_sciResult = SelriVikCorrectHttp.GetGeneralContent(SelriVikCorrect.correctpath + "/do?method=get_paper_classifcation", "Get");
                System.Web.Script.Serialization.JavaScriptSerializer TempSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                List<Result.Sci_Json> Sci_Json_obj = TempSerializer.Deserialize<List<Result.Sci_Json>>(result_sciResult);

                // The designer nodes are cleared only when the new list is non-empty, so an empty
                // reply leaves the fixed list in place. Each new node's Tag holds the domain id,
                // which confirm saves and LoadDomain matches.
                if (Sci_Json_obj.Count > 0)
                    treeView1.Nodes.Clear();

                foreach (Result.Sci_Json domain in Sci_Json_obj)
                {
                    TreeNode node = new TreeNode(domain.name);
                    node.Tag = domain.id;
                    treeView1.Nodes.Add(node);
                }
            }
            else if (sci_type == "2")
            {
                string sci_str = System.IO.File.ReadAllText(SelriVikCorrect.Addin_path + "SCI.config", Encoding.Default);
                // A blank config file leaves the designer nodes untouched.
                if (sci_str.Trim() != "")
                {
                    System.Web.Script.Serialization.JavaScriptSerializer TempSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                    List<Result.Sci_Json> Sci_Json_obj = TempSerializer.Deserialize<List<Result.Sci_Json>>(sci_str);

                    if (Sci_Json_obj.Count > 0)
                        treeView1.Nodes.Clear();

                    foreach (Result.Sci_Json domain in Sci_Json_obj)
                    {
                        TreeNode node = new TreeNode(domain.name);
                        node.Tag = domain.id;
                        treeView1.Nodes.Add(node);
                    }
                }
            }
        }

        private void SciSettingForm_Load(object sender, EventArgs e)
        {
            treeView1.ExpandAll();
            // With no saved property, "不限领域" is passed on, so LoadDomain enables button1 and
            // checks only nodes whose tag text occurs in that string.
            string domains_str = SelriVikCorrectHttp.GetDocCustomProperty("domain");
            if (domains_str == "")
            {
                domains_str = "不限领域";
            }
            LoadDomain(domains_str);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            string result_domains = "";
            int count = 0;
            // Only top-level nodes are inspected, and each checked tag is followed by "|".
            // Example: with A and D checked this gives "A|D|".
            foreach (TreeNode node in treeView1.Nodes)
            {
                if (node.Checked)
                {
                    result_domains = result_domains + node.Tag.ToString() + "|";
                    count++;
                }
            }
            // A fourth check is refused here as well as in SelectNode. The form stays open and
            // nothing is saved.
            if (count > 3)
            {
                MessageBox.Show("最多只能选择3个学科！", SelriVikCorrect.msgboxtitle);
                return;
            }
            // Trace: "A|D|" becomes "A|D" and then "A','D". When nothing is checked, an empty
            // string is saved.
            result_domains = result_domains.TrimEnd('|');
            result_domains = result_domains.Replace("|", "','"); //修改学科选择:原'A','B'格式
            //保存学科
            SelriVikCorrectHttp.SaveDocCustomProperty("domain", result_domains);
            // The same value is also kept in the static domain field and written to the ini file.
            SelriVikCorrectHttp.domain = result_domains;
            SelriVikCorrectHttp.IniWriteValue(SelriVikCorrect.Addin_path + "UITermsetting.ini", "SelriVikCorrect", "domain", result_domains);
            Close();
        }
        /// <summary>
        /// Moves the progress bar one step and rewrites the label with the elapsed time, the
        /// estimated time left and the percent done. When the bar reaches its maximum it closes the
        /// progress form, which ends ShowDialog in JudgeDomainWeb_Mthread. Worker threads call it,
        /// so it runs the update on the label's own thread when InvokeRequired is set.
        /// </summary>
        private void UpdateProgressFrm()
        {
            //为了避免在focus上异步引起的错误，需要改变控件的属性时，需要使用代理执行
            if (progressfrm.label1.InvokeRequired)
            {
                Action<string> actionDelegate = (pect) =>
                {
                    TimeSpan span = DateTime.Now - start_time;
                    string strtime1 = "已用:" + span.TotalSeconds.ToString("f1") + "秒,";
                    if (progressfrm.progressBar1.Value < progressfrm.progressBar1.Maximum)
                        progressfrm.progressBar1.Value = progressfrm.progressBar1.Value + 1;
                    // Time left is the average seconds per step times the steps remaining.
                    // Example: 4 s after 8 of 20 steps gives 0.5 × 12 = 6.0 s.
                    double time_left = span.TotalSeconds / progressfrm.progressBar1.Value * (progressfrm.progressBar1.Maximum - progressfrm.progressBar1.Value);
                    string strtime2 = "剩余:" + time_left.ToString("f1") + "秒";
                    // Value*100/Maximum is computed in integers before formatting. Example: 7 of
                    // 20 gives 35, shown as "35.0".
                    string complete_str = ",已完成:" + (progressfrm.progressBar1.Value * 100 / progressfrm.progressBar1.Maximum).ToString("f1") + "%";
                    progressfrm.label1.Text = SelriVikCorrect.msgboxtitle + ":" + complete_str + strtime1 + strtime2;
                    if (progressfrm.progressBar1.Value >= progressfrm.progressBar1.Maximum) progressfrm.Close();
                };
                progressfrm.label1.Invoke(actionDelegate, "");
            }
            else
            {
                TimeSpan span = DateTime.Now - start_time;
                string strtime1 = "已用:" + span.TotalSeconds.ToString("f1") + "秒,";
                if (progressfrm.progressBar1.Value < progressfrm.progressBar1.Maximum)
                    progressfrm.progressBar1.Value = progressfrm.progressBar1.Value + 1;
                double time_left = span.TotalSeconds / progressfrm.progressBar1.Value * (progressfrm.progressBar1.Maximum - progressfrm.progressBar1.Value);
                string strtime2 = "剩余:" + time_left.ToString("f1") + "秒";
                string result_str = ",已完成:" + (progressfrm.progressBar1.Value * 100 / progressfrm.progressBar1.Maximum).ToString("f1") + "%";
                progressfrm.label1.Text = SelriVikCorrect.msgboxtitle + ":" + result_str + strtime1 + strtime2;

                if (progressfrm.progressBar1.Value >= progressfrm.progressBar1.Maximum) progressfrm.Close();
            }
        }
        /// <summary>
        /// Runs the automatic domain judgement on up to the first 100 sentences of the active
        /// document, then checks the resulting domains in the tree. It returns at once when no
        /// document is open.
        /// </summary>
        public void JudgeDomainWeb_Mthread()
        {
            mul_line = 0;
            if (SelriVikCorrect.wpsapp.Documents.Count < 1) return;
            // The selection start is saved because each worker moves the selection to the sentence
            // it judged.
            int iSelStart = SelriVikCorrect.wpsapp.Selection.Start;
            int iSelEnd = SelriVikCorrect.wpsapp.Selection.End;

            // 启动批量判断分析进度条
            start_time = DateTime.Now;  //当前时间
            sel_sentence = SelriVikCorrect.wpsapp.ActiveDocument.Sentences;
            judge_num = sel_sentence.Count;

            if(judge_num >= 100) judge_num = 100;

            // Eight workers share the mul_line counter; each runs until the counter passes
            // judge_num or thread_exit is set.
            int t_count = 8;
            // thread_exit is reset so that the workers' checks do not stop them at once, and each
            // new thread is recorded in selrivikthread.
            SelriVikCorrect.thread_exit = false;
            SelriVikCorrect.selrivikthread.Clear();

            //初始化
            AutoJudgedDomain2Freqs.Clear();
            // Results from any earlier run are discarded before the workers start adding to them.
            SciSettingStr = "";

            // The workers report to the progress form from their first request on, so it comes first.
            progressfrm = new ProgressForm(judge_num);
            Thread[] myThread = new Thread[t_count];
            for (int i = 0; i < t_count; i++)
            {
                myThread[i] = new Thread(this.JudgeDomainWeb);
                myThread[i].Start();
                SelriVikCorrect.selrivikthread.Add(myThread[i]);
            }
            // ShowDialog blocks this thread until UpdateProgressFrm closes the form at the last
            // step; the weights are read only after it returns.
            progressfrm.ShowDialog();

            GetSciSettingStr();
            LoadDomain(SciSettingStr);

            // Collapses the selection to a caret at the saved start position.
            Word.Document doc = SelriVikCorrect.wpsapp.ActiveDocument;
            object muloc = iSelStart;
            object muloc1 = iSelStart;
            doc.Range(ref muloc, ref muloc1).Select();
        }

        /// <summary>
        /// Worker loop. It claims the next sentence index under the lock and builds the request
        /// there, calls the web API outside the lock so that requests overlap, then takes the lock
        /// again to merge the returned weights. Each claimed sentence moves the progress bar once,
        /// whether its reply was usable, unusable or threw.
        /// </summary>
        private void JudgeDomainWeb()
        {
            string temp_str = "";
            int i;
            while (true)
            {
                lock (lockobject)
                {
                    temp_str = "";
                    mul_line++;
                    // i keeps this worker's own index, because other workers keep changing
                    // mul_line once the lock is released.
                    i = mul_line;
                    // Word collections are 1-based, so incrementing before use gives sentence
                    // indexes 1 to judge_num across all workers. Breaking here also releases the
                    // lock.
                    if (mul_line > judge_num || SelriVikCorrect.thread_exit) break;
                    temp_str = "judge_domains&userid=" + HttpUtility.UrlEncode(SelriVikCorrect.username) + "&text=" + HttpUtility.UrlEncode(sel_sentence[mul_line].Text.Trim());
                }

                try
                {
                    temp_str = SelriVikCorrectHttp.TrimSpecialWord(temp_str, true);

                    string result_str = SelriVikCorrectHttp.GetCorrectResult(temp_str); //在线Web API
                    // A stop requested while the request was running ends the worker before
                    // anything is merged.
                    if (SelriVikCorrect.thread_exit) break;
                    lock (lockobject)
                    {
                        //选择原始位置
                        sel_sentence[i].Select();
                        // Selects the judged sentence, then moves the selection left by one.
                        SelriVikCorrect.wpsapp.Selection.MoveLeft(Type.Missing, 1, Type.Missing);

                        // Empty replies and replies carrying the server or parameter error texts
                        // count as progress but add no weights.
                        if (result_str == null || result_str.Trim() == "" || result_str.IndexOf("server error") > 0 || result_str.IndexOf("参数错误") > 0)
                        {
                            if (SelriVikCorrect.thread_exit) break;
                            UpdateProgressFrm();
                            continue;
                        }

                        System.Web.Script.Serialization.JavaScriptSerializer TempSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                        List<Result.DomainResult> AutoJudgedDomains = TempSerializer.Deserialize<List<Result.DomainResult>>(result_str);
                        // A domain's weights add up across sentences. Example: sentence 1 returns
                        // A 0.6, and sentence 2 returns A 0.3 and B 0.5, giving A 0.9 and B 0.5.
                        foreach (Result.DomainResult n in AutoJudgedDomains)
                        {
                            if (!AutoJudgedDomain2Freqs.ContainsKey(n.domain))
                            {
                                AutoJudgedDomain2Freqs[n.domain] = n.weight;
                            }
                            else
                            {
                                AutoJudgedDomain2Freqs[n.domain] = AutoJudgedDomain2Freqs[n.domain] + n.weight;
                            }
                        }
                    }
                }
                catch (Exception ex1)
                {

                }

                if (SelriVikCorrect.thread_exit) break;
                UpdateProgressFrm();
            }
        }

        /// <summary>
        /// Sorts the domains by summed weight, highest first. It keeps the first domain and each
        /// following one while its weight is at least half that of the domain kept just before it.
        /// Example: A 10, D 6, F 2 gives "A|D", because 2 &lt; 6/2.
        /// </summary>
        private void GetSciSettingStr()
        {
            if (AutoJudgedDomain2Freqs.Count > 0)
            {
                var keys = from objDic in AutoJudgedDomain2Freqs orderby objDic.Value descending select objDic;
                double top1_freq = 0;
                foreach (KeyValuePair<string, double> kvp in keys)   //权重不低于前一学科的一半则加入设置学科
                {
                    // top1_freq is still zero on the first pass, so the highest-weighted domain is
                    // taken.
                    if (top1_freq == 0)
                    {
                        SciSettingStr = kvp.Key;
                    }
                    else
                    {
                        if (kvp.Value < top1_freq / 2) break;
                        SciSettingStr = SciSettingStr + "|" + kvp.Key;
                    }
                    // top1_freq tracks the last kept weight, so each threshold is half of the
                    // previous domain's weight, not half of the top one's.
                    top1_freq = kvp.Value;
                }
            }
            else
            {
                SciSettingStr = "不限领域";
            }
            // A top key that is an empty string would leave SciSettingStr empty; this falls back
            // to "不限领域".
            if (SciSettingStr == "") SciSettingStr = "不限领域";
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The workers lock on this object, so it must exist before JudgeDomainWeb_Mthread
            // starts them.
            lockobject = new Object();
            // sel_mode is false for the whole run and is set back to true once
            // JudgeDomainWeb_Mthread returns.
            SelriVikCorrect.sel_mode = false;
            JudgeDomainWeb_Mthread();
            SelriVikCorrect.sel_mode = true;
        }

        /// <summary>
        /// Checks and highlights each top-level node whose tag occurs in domains_str, and unchecks
        /// every other node. button1 is enabled only for a non-empty string.
        /// </summary>
        private void LoadDomain(string domains_str)
        {
            if (domains_str == "")
            {
                button1.Enabled = false;
            }
            else
            {
                button1.Enabled = true;
            }

            treeView1.ExpandAll();
            foreach (TreeNode node in treeView1.Nodes)
            {
                // Tags are matched as substrings, so both the saved A','D form and the A|D form
                // from GetSciSettingStr check the right nodes.
                if (domains_str.Contains(node.Tag.ToString()))
                {
                    node.Checked = true;
                    node.BackColor = Color.FromArgb(239, 108, 40);
                }
                else
                {
                    node.Checked = false;
                }
            }
        }
        /// <summary>
        /// Runs after each check change. It counts the checked top-level nodes; if there are more
        /// than three, it undoes the new check and warns. Otherwise it colours or clears the node
        /// and its children. Undoing the check raises AfterCheck again, and with the count back at
        /// three that pass takes the else branch.
        /// </summary>
        private void SelectNode(object sender, TreeViewEventArgs e)
        {
            int count = 0;
            foreach (TreeNode node in treeView1.Nodes)
            {
                if (node.Checked)
                {
                    count++;
                }
            }
            if (count > 3)
            {
                e.Node.Checked = false;
                MessageBox.Show("最多只能选择3个学科！", SelriVikCorrect.msgboxtitle);
                return;
            }


            if (e.Node.Checked)
            {
                button1.Enabled = true;
                e.Node.BackColor = Color.FromArgb(239, 108, 40);
                foreach (TreeNode node in e.Node.Nodes)
                {
                    node.Checked = true;
                    node.BackColor = Color.FromArgb(239, 108, 40);
                }
            }
            else
            {
                button1.Enabled = true;
                e.Node.BackColor = Color.Transparent;
                foreach (TreeNode node in e.Node.Nodes)
                {
                    node.Checked = false;
                    node.BackColor = Color.Transparent;
                }
            }
        }
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            SelectNode(sender, e);
        }

        /// <summary>
        /// Clicks left of the node's text bounds are ignored, so they are left to the tree's own
        /// handling; a click on the text flips the check state.
        /// </summary>
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.X < e.Node.Bounds.X)
            {
                return;
            }
            e.Node.Checked = !e.Node.Checked;
        }

        /// <summary>
        /// The button is also the form's CancelButton, so pressing Esc reaches this handler too.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
