/*
 * Shows the counts of one proofreading run in four labels and closes on OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TermCorrectWPS
{
    /// <summary>
    /// The summary shown after each run; the run and its workers fill the static counters.
    /// </summary>
    public partial class ProComplete : Form
    {
        public static List<string> errortypeList = new List<string>();
        public static int useSecond;
        public static int errorCounter;

        public ProComplete()
        {
            InitializeComponent();
            this.Text = SelriVikCorrect.msgboxtitle;
            // The labels are filled once here, so the counters must be set before the form is
            // constructed.
            label1.Text = "校对完成，共发现问题 " + errorCounter + " 处";
            label2.Text = "错词 " + SelriVikCorrectHttp.wrongword + " 处，疑词 " + SelriVikCorrectHttp.alertword + " 处，敏感词 " + SelriVikCorrectHttp.specialword + " 处";
            // Types are joined with 、, so a list of 错词 and 敏感词 reads 错词、敏感词; an empty list shows
            // 无.
            label3.Text = "问题类型：" + (errortypeList.Count > 0 ? string.Join("、", errortypeList) : "无");
            label4.Text = "用时 " + useSecond + " 秒";
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
