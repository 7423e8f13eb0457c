/*
 * Tests that drive the add-in the way a user would. Each test opens a fresh document through
 * Host.Open, which also resets the settings and server delay, then presses ribbon buttons by their
 * caption. A Dialogs instance answers whatever dialogs appear, and the test checks the resulting
 * bookmarks, messages, summaries, ini values and document custom properties. Some state lives in
 * statics that carry over from one Press to the next and from one Host.Open to the next, such as
 * SelriVikCorrect.token, correctpath and dic_path, so the tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TermCorrectWPS;
using Xunit;
using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;

namespace Tests
{
    public class ProofreadingTests
    {
        /// <summary>
        /// Marks expected on Host.Sample with the default settings, as "start:text". Paragraph 2
        /// starts at 11, after the 10 characters and newline of paragraph 1, so 再接再励 sits at 11 + 4
        /// = 15. Paragraph 3 starts at 32 and paragraph 4 at 53.
        /// </summary>
        private static readonly string[] AllMarks = { "2:按装", "15:再接再励", "26:按装", "37:发贴", "41:绝密文件", "45:,", "51:!" };

        [Fact]
        public void Login_WrongPasswordSaysWhy_RightOneKeepsTheToken()
        {
            // Opened logged out, so pressing a check button has to go through LoginForm first.
            var host = Host.Open(Host.Sample, false);
            string[] passwords = { "wrong", "demo123" };
            int tries = 0;
            using (var dialogs = new Dialogs(form =>
            {
                if (!(form is LoginForm))
                    return false;
                // The text boxes are ordered by TabIndex, which the handler takes to be user name
                // first and password second.
                var boxes = Dialogs.All(form).OfType<TextBox>().OrderBy(b => b.TabIndex).ToList();
                boxes[0].Text = "demo";
                boxes[1].Text = passwords[tries++];
                Dialogs.Click(form, "登录");
                return tries == 2;
            }))
            {
                host.Press("全文校对");
                // The message boxes are expected in this order: the notice about the account being
                // logged in elsewhere, then the failure caused by the wrong password.
                Assert.Equal(new[] { "检测到您的账号在其他地方登录", "登录失败!用户名或密码错误" }, dialogs.Messages);
            }
            Assert.Equal(2, tries);
            Assert.NotEqual("", SelriVikCorrect.token);
            Assert.Equal(SelriVikCorrect.token, SelriVikCorrectHttp.IniReadValue(Host.Dir + "UITermsetting.ini", "SelriVikCorrect", "token"));
            Assert.Equal("demo", SelriVikCorrectHttp.IniReadValue(Host.Dir + "UITermsetting.ini", "SelriVikCorrect", "username"));
            // The press that required a login leaves the document without marks.
            Assert.Empty(host.Marks());

            // The Monday notice counts as shown on the day it was shown, not a week later.
            Host.Set("updateshowtime", (SelriVikCorrectHttp.GetCurrentTimeUnix() - 7 * 86400).ToString());
            Assert.False(SelriVikCorrectHttp.hasShowedUpdate());
            Host.Set("updateshowtime", SelriVikCorrectHttp.GetCurrentTimeUnix().ToString());
            Assert.True(SelriVikCorrectHttp.hasShowedUpdate());
        }

        [Fact]
        public void WholeDocument_MarksEachErrorSavesItAndSumsUp()
        {
            var host = Host.Open(Host.Sample);
            using (var dialogs = new Dialogs())
            {
                host.Press("全文校对");
                // Only the first two label lines of the single summary are compared, with labels
                // read top to bottom.
                Assert.Equal("校对完成，共发现问题 8 处|错词 5 处，疑词 1 处，敏感词 1 处", string.Join("|", dialogs.Summaries.Single().Split('|').Take(2)));
            }
            Assert.Equal(AllMarks, host.Marks());
            Word.Document doc = host.App.ActiveDocument;
            // Every bookmark in the document is checked, not only those named TermCorrect, so any
            // other bookmark would also have to be yellow.
            foreach (Word.Bookmark mark in doc.Bookmarks)
            {
                Assert.Equal(Word.WdColorIndex.wdYellow, mark.Range.HighlightColorIndex);
            }
            Word.Bookmark sensitive = doc.Bookmarks.Cast<Word.Bookmark>().Single(b => b.Range.Text == "绝密文件");
            // The custom property named after the bookmark is a comma-separated record, followed
            // by the word and then its sentence, each set off by @#@.
            Assert.Equal("1,（涉密内容）,涉密敏感词,敏感词,敏感内容,@#@绝密文件@#@有人在论坛发贴讨论绝密文件,请立即删除!", SelriVikCorrectHttp.GetDocCustomProperty(sensitive.Name));
            // After a run that finishes, mul_line holds a single space. The cancel test shows it
            // holding a number when a run is stopped.
            Assert.Equal(" ", SelriVikCorrectHttp.GetDocCustomProperty("mul_line"));

            host = Host.Open(Host.Sample);
            // Port 1 has no server listening, so the check fails with the network message and adds
            // no marks.
            SelriVikCorrect.correctpath = "http://127.0.0.1:1";
            using (var dialogs = new Dialogs())
            {
                host.Press("全文校对");
                Assert.Equal(new[] { "无法连接到云服务,请检查网络！" }, dialogs.Messages);
            }
            Assert.Empty(host.Marks());
        }

        [Fact]
        public void ParagraphCheck_MarksOnlyTheParagraphAtTheCursor()
        {
            var host = Host.Open(Host.Sample);
            // Offset 20 falls inside paragraph 2 (11 to 31), so only that paragraph's two errors
            // are marked.
            host.Select(20, 20);
            using (new Dialogs())
            {
                host.Press("段落校对");
            }
            Assert.Equal(new[] { "15:再接再励", "26:按装" }, host.Marks());
        }

        [Fact]
        public void SelectionCheck_MarksTheSelectedParagraphWithItsPunctuation()
        {
            var host = Host.Open(Host.Sample);
            // The range 32 to 52 covers exactly paragraph 3, including the comma at 45 and the
            // exclamation mark at 51.
            host.Select(32, 52);
            using (new Dialogs())
            {
                host.Press("选中校对");
            }
            Assert.Equal(new[] { "37:发贴", "41:绝密文件", "45:,", "51:!" }, host.Marks());
        }

        [Fact]
        public void SentenceSplit_MarksFromEachSentencesStart_PunctuationOnlyWithSymcorrect()
        {
            // With splittype=2, each sentence's offsets are added to that sentence's start. In
            // 再按装一次, the sentence starts at 5, and 按装 at offset 1 gives 6. The punctuation marks
            // at 10 and 13 appear only when symcorrect is on.
            string text = "按装好了。再按装一次,好吗?\n";
            var host = Host.Open(text, true, "splittype=2", "symcorrect=0");
            using (new Dialogs())
            {
                host.Press("全文校对");
            }
            Assert.Equal(new[] { "0:按装", "6:按装" }, host.Marks());

            host = Host.Open(text, true, "splittype=2");
            using (new Dialogs())
            {
                host.Press("全文校对");
            }
            Assert.Equal(new[] { "0:按装", "6:按装", "10:,", "13:?" }, host.Marks());
        }

        [Fact]
        public void FastMode_WritesTheJsonReportBesideTheDocumentAndOnTheClipboard()
        {
            // Fast mode writes a report instead of marking the document. The report's name is the
            // document path with its extension removed plus _Json报告.Json.
            var host = Host.Open("关于按装新系统的通知\n", true, "fastmode=1", "symcorrect=0");
            using (new Dialogs())
            {
                host.Press("全文校对");
            }
            Assert.Empty(host.Marks());
            string doc = host.App.ActiveDocument.FullName;
            string report = File.ReadAllText(doc.Substring(0, doc.LastIndexOf('.')) + "_Json报告.Json");
            Assert.Contains("\"article_content\":\"关于按装新系统的通知\"", report);
            Assert.Contains("\"wrong_info\":[{\"sentence_id\":0,\"text\":\"关于按装新系统的通知\",\"offset\":2,\"error_word\":\"按装\",\"right_word\":\"安装\"", report);
            Assert.StartsWith("[{\"sentence_id\":0,", Clipboard.GetText());

            // An empty paragraph and an empty sentence still move the starts on; a document with
            // no extension, opened here after Host.Open has set up and logged in, keeps its whole name.
            string text = "关于通知\n\n好了。。再按装一次,好吗\n";
            // This Host.Open call is used only to apply the settings and log in. The document
            // actually checked is the extensionless file created next.
            Host.Open(text, true, "fastmode=1", "splittype=2");
            doc = Path.Combine(Path.GetTempPath(), "tc-" + Guid.NewGuid().ToString("N"));
            File.WriteAllText(doc, text);
            using (new Dialogs())
            {
                new WpsHost.HostForm(doc).Press("全文校对");
            }
            report = File.ReadAllText(doc + "_Json报告.Json");
            // sentence_id is the sentence's start in the document. The empty paragraph at 5 and
            // the empty sentence between the two 。 (at 9) still advance the positions, so 再 is at
            // 10 and 按装 is at offset 1.
            Assert.Contains("{\"sentence_id\":10,\"text\":\"再按装一次,好吗\",\"offset\":1,\"error_word\":\"按装\"", report);
            // Punctuation is reported against the whole paragraph, which starts at 6. The comma at
            // 15 therefore has offset 9.
            Assert.Contains("{\"sentence_id\":6,\"text\":\"好了。。再按装一次,好吗\",\"offset\":9,\"error_word\":\",\"", report);

            // An empty document produces no summary in fast mode.
            host = Host.Open("", true, "fastmode=1");
            using (var dialogs = new Dialogs())
            {
                host.Press("全文校对");
                Assert.Empty(dialogs.Summaries);
            }
        }

        [Fact]
        public void SubjectCheck_AsksForSubjectsThenChecksTheirTerms()
        {
            // correct_type=1 makes the check ask for subject areas first: a message comes up, then
            // SciSettingForm.
            var host = Host.Open(Host.Sample, true, "correct_type=1");
            using (var dialogs = new Dialogs(form =>
            {
                if (!(form is SciSettingForm))
                    return false;
                TreeView tree = Dialogs.All(form).OfType<TreeView>().Single();
                foreach (TreeNode node in tree.Nodes)
                    node.Checked = node.Tag.ToString() == "D" || node.Tag.ToString() == "R";
                Dialogs.Click(form, "确定");
                return true;
            }))
            {
                host.Press("全文校对");
                Assert.StartsWith("您还没有设置学科领域", dialogs.Messages.Single());
            }
            // The chosen tags are stored joined by ','.
            Assert.Equal("D','R", SelriVikCorrectHttp.GetDocCustomProperty("domain"));
            // The subject check adds 法人带表 at 55 but no punctuation marks, even though symcorrect
            // is left at 1.
            Assert.Equal(new[] { "2:按装", "15:再接再励", "26:按装", "37:发贴", "41:绝密文件", "55:法人带表" }, host.Marks());
        }

        [Fact]
        public void Cancel_StopsTheRun_AndTheNextRunGoesOnFromThere()
        {
            string text = string.Concat(Enumerable.Range(1, 40).Select(i => "第" + i + "段需要按装。\n"));
            var host = Host.Open(text, true, "symcorrect=0");
            // Each server reply is delayed, so the run is still going when the progress bar
            // reaches 2 and cancel is clicked.
            TermCorrectServer.Server.Delay = 100;
            using (new Dialogs(form =>
            {
                if (!(form is ProgressForm) || ((ProgressForm)form).progressBar1.Value < 2)
                    return false;
                Dialogs.Click(form, "取消");
                return true;
            }))
            {
                host.Press("全文校对");
            }
            // mul_line records a number when the run stops. The marks found so far must number at
            // least that many.
            int stopped = int.Parse(SelriVikCorrectHttp.GetDocCustomProperty("mul_line"));
            Assert.InRange(stopped, 0, 38);
            Assert.InRange(host.Marks().Count, stopped, 39);
            // Cancelling leaves none of the add-in's worker threads running.
            Assert.DoesNotContain(SelriVikCorrect.selrivikthread, t => t.IsAlive);

            using (var dialogs = new Dialogs())
            {
                host.Press("全文校对");
                // The next run offers to resume. The default reply, Yes, lets it finish, after
                // which each of the 40 paragraphs (Word counts them from 1) holds its own 按装 mark.
                Assert.StartsWith("检查到本文章上次校对没有完成", dialogs.Messages.Single());
            }
            Assert.Equal(" ", SelriVikCorrectHttp.GetDocCustomProperty("mul_line"));
            var paragraphs = host.App.ActiveDocument.Paragraphs;
            Assert.All(Enumerable.Range(1, 40), i => Assert.Contains(host.Marks(), m => m.EndsWith(":按装")
                && int.Parse(m.Split(':')[0]) >= paragraphs[i].Range.Start && int.Parse(m.Split(':')[0]) < paragraphs[i].Range.End));

            // Cancelled before any reply: the replies without errors come in and complete
            // paragraphs 2 to 16, while paragraph 1's, with an error, is dropped.
            host = Host.Open("第1段需要按装。\n" + string.Concat(Enumerable.Range(2, 19).Select(i => "第" + i + "段没有问题。\n")), true, "symcorrect=0");
            // A longer delay makes cancel land before any reply arrives.
            TermCorrectServer.Server.Delay = 300;
            using (new Dialogs(form =>
            {
                if (!(form is ProgressForm))
                    return false;
                Dialogs.Click(form, "取消");
                return true;
            }))
            {
                host.Press("全文校对");
            }
            // No marks are kept, and mul_line records 0.
            Assert.Empty(host.Marks());
            Assert.Equal("0", SelriVikCorrectHttp.GetDocCustomProperty("mul_line"));
        }

        [Fact]
        public void ClearMarks_AsksThenRemovesEveryMarkAndItsHighlight()
        {
            var host = Host.Open(Host.Sample);
            using (var dialogs = new Dialogs())
            {
                host.Press("全文校对");
                // Answering No to the confirmation leaves every mark in place. Both presses ask
                // the same question.
                dialogs.Reply = DialogResult.No;
                host.Press("清除标记");
                Assert.Equal(AllMarks, host.Marks());
                dialogs.Reply = DialogResult.Yes;
                host.Press("清除标记");
                Assert.Equal(new[] { "确定要清除全部校对标记吗？", "确定要清除全部校对标记吗？" }, dialogs.Messages);
            }
            Assert.Empty(host.Marks());
            // Clearing removes the highlight as well as the bookmark, as checked at 按装 (2 to 4).
            Assert.Equal(Word.WdColorIndex.wdNoHighlight, host.App.ActiveDocument.Range(2, 4).HighlightColorIndex);
        }

        [Fact]
        public void UserDictionary_TheNextCheckObeysRightAndWrongWords()
        {
            var host = Host.Open("关于按装新系统的通知\n", true, "symcorrect=0");
            using (var dialogs = new Dialogs())
            {
                host.Press("全文校对");
                // The cursor at 3 lies inside the 按装 mark, which is where the dictionary buttons
                // look for the word.
                host.Select(3, 3);
                host.Press("加入错词");
                host.Select(2, 4);
                host.Press("加入正词");
                host.Press("全文校对");
                // With the word entered both as a wrong word and as a right word, it is still
                // marked.
                Assert.Equal(new[] { "2:按装" }, host.Marks());
                host.Select(3, 3);
                host.Press("删除错词");
                host.Press("全文校对");
                // Once the wrong-word entry is removed, the right-word entry stops the mark.
                Assert.Empty(host.Marks());
                host.Select(2, 4);
                host.Press("删除正词");
                // The second delete finds nothing to remove and reports that the word is not in
                // the dictionary.
                host.Press("删除正词");
                host.Press("全文校对");
                Assert.Equal(new[] { "2:按装" }, host.Marks());
                // Offset 0 is on no mark, so adding a wrong word asks for the cursor to be placed
                // on a mark.
                host.Select(0, 0);
                host.Press("加入错词");
                Assert.Equal(new[] { "SUCCESS", "SUCCESS", "SUCCESS", "SUCCESS", "正词“按装”不在词库中", "请将光标放在校对标记上！" }, dialogs.Messages);
                // Pointing dic_path at a port with no server makes dictionary changes fail with
                // the network message.
                SelriVikCorrect.dic_path = "http://127.0.0.1:1";
                host.Select(2, 4);
                host.Press("加入正词");
                Assert.Equal("无法连接到云服务,请检查网络！", dialogs.Messages.Last());
            }
        }
    }
}
