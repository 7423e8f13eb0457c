/*
 * Tests the add-in's dialogs from the outside. Each test opens a document in Host, presses a
 * ribbon button, and passes Dialogs a handler that is called with each form as it shows; the
 * handler reads or fills the form's controls and returns true once it has clicked a button. The
 * first test checks the subject tree of SciSettingForm for each sci_type source and the limit of
 * three subjects. The second fills the document-element form, partly through a separate typing
 * process, then checks the bookmarks and document properties it writes, and checks that Cancel
 * leaves them as they were. The third checks how ColorComboBox turns its entries into colours.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TermCorrectWPS;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace Tests
{
    public class FormTests
    {
        [Fact]
        public void SubjectSetting_ListsFromDesignerServerOrConfig_AndKeepsAtMostThree()
        {
            // Set on the handler's first call for each source, before any box is checked. count is
            // checked inside the loop, but names is read after it, so names holds the last
            // source's list.
            int count = 0;
            string[] names = null;
            foreach (string source in new[] { "0", "2", "1" })
            {
                // Cleared for each source, so the handler's first call reads the new tree and a
                // later call clicks 确定.
                names = null;
                var host = Host.Open(Host.Sample, true, "sci_type=" + source);
                using (var dialogs = new Dialogs(form =>
                {
                    if (!(form is SciSettingForm))
                        return false;
                    TreeView tree = Dialogs.All(form).OfType<TreeView>().Single();
                    if (names != null)
                    {
                        Dialogs.Click(form, "确定");
                        return true;
                    }
                    count = tree.Nodes.Count;
                    names = tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                    // Later, as the fourth check's message box has to be answered by the next tick.
                    form.BeginInvoke((MethodInvoker)(() =>
                    {
                        foreach (TreeNode node in tree.Nodes)
                            node.Checked = true;
                    }));
                    return false;
                }))
                {
                    host.Press("学科设置");
                    Assert.Equal("最多只能选择3个学科！", dialogs.Messages.First());
                }
                Assert.Equal(source == "0" ? 22 : source == "2" ? 4 : 5, count);
            }
            // This is the list from the last pass, which used source "1".
            Assert.Equal("政治、法律", names[1]);
            // Only three codes are saved after the limit is hit, joined by quote, comma, quote.
            Assert.Equal("A','D','F", SelriVikCorrectHttp.GetDocCustomProperty("domain"));
        }

        [Fact]
        public void Elements_FillTheTemplatesBookmarks_ComeBack_AndCancelDropsEdits()
        {
            var host = Host.Open(File.ReadAllText(Host.Dir + "公文模板.txt"));
            string[] values = { "secret=机密★20年", "send_dep=XX公司文件", "signature=张三,李四",
                "title=关于XXX的通知", "main_dep=各部门", "print_dep=XX公司办公室", "print_date=2026年12月13日" };
            // Typed as on the keyboard: 份号, Tab to 发文字号 below it and Shift+Tab back; then Tab
            // down to the last row, 抄送机关, and past it to the buttons.
            string[] keys = { "type 000002\nkey Tab\ntype \"No 7\"\nkey shift+Tab", "key --repeat 10 Tab\ntype A,B\nkey Tab" };
            var focused = new List<string>();
            Process typing = null;
            int ticks = 0;
            using (new Dialogs(form =>
            {
                if (!(form is ElementFrm))
                    return false;
                TabbedPropertyGrid grid = Dialogs.All(form).OfType<TabbedPropertyGrid>().Single();
                // First call only: sets seven elements directly on the grid's object, then focuses
                // the grid's one edit box so that the first key script types into the 份号 row.
                if (typing == null)
                {
                    Elements elements = (Elements)grid.SelectedObject;
                    Assert.Equal(11, elements.Count);
                    foreach (string value in values)
                        elements.Find(e => e.Id == value.Split('=')[0]).Value = value.Split('=')[1];
                    Dialogs.All(grid).OfType<TextBox>().Single().Focus();
                }
                else if (!typing.HasExited || ++ticks % 10 != 0)
                    return false;
                else
                    focused.Add(form.ActiveControl == grid ? grid.SelectedGridItem.Label : form.ActiveControl.Text);
                // Both scripts have run: confirm and stop handling this form.
                if (focused.Count == keys.Length)
                {
                    Dialogs.Click(form, "确定");
                    return true;
                }
                // The number of focus records so far is the index of the next script to run.
                typing = Host.Type(form, keys[focused.Count]);
                return false;
            }))
            {
                host.Press("公文要素");
            }
            // Shift+Tab returns focus to the 份号 row. Tabbing past the last row leaves the grid for
            // the button, whose text holds two spaces.
            Assert.Equal(new[] { "份号", "确  定" }, focused);
            Word.Bookmarks marks = host.App.ActiveDocument.Bookmarks;
            // The form rewrites what it is given. 份号 and the secret level share the header, commas
            // become full-width, and text such as 签发人：, 抄送： and 印发 is added around the values.
            Assert.Equal("000002\r\n机密★20年", marks["header"].Range.Text);
            Assert.Equal("No 7", marks["send_num"].Range.Text);
            Assert.Equal("签发人：张三，李四", marks["signature"].Range.Text);
            Assert.Equal("关于XXX的通知", marks["title"].Range.Text);
            Assert.Equal("抄送：A，B。", marks["copy_dep"].Range.Text);
            Assert.Equal("XX公司办公室", marks["print_dep"].Range.Text);
            Assert.Equal("2026年12月13日印发", marks["print_date"].Range.Text);
            Assert.StartsWith("000002\r\n机密★20年\rXX公司文件\rNo 7        签发人：张三，李四\r\r关于XXX的通知\r各部门：\r", host.App.ActiveDocument.Content.Text);
            // The stored property keeps a trailing space, as the title's does below.
            Assert.Equal("000002 ", SelriVikCorrectHttp.GetDocCustomProperty("num"));

            using (new Dialogs(form =>
            {
                if (!(form is ElementFrm))
                    return false;
                Elements elements = (Elements)Dialogs.All(form).OfType<TabbedPropertyGrid>().Single().SelectedObject;
                // The reopened form shows the signature as it was entered, with the ASCII comma,
                // not as the bookmark now shows it.
                Assert.Equal("张三,李四", elements.Find(e => e.Id == "signature").Value);
                elements.Find(e => e.Id == "title").Value = "改过的标题";
                Dialogs.Click(form, "取消");
                return true;
            }))
            {
                host.Press("公文要素");
            }
            // Cancel leaves both the bookmark and the stored property unchanged.
            Assert.Equal("关于XXX的通知", marks["title"].Range.Text);
            Assert.Equal("关于XXX的通知 ", SelriVikCorrectHttp.GetDocCustomProperty("title"));
        }

        [Fact]
        public void ColorComboBox_ReadsNamesAndRgb_AndReusesRedForMissingParts()
        {
            var box = new ColorComboBox();
            box.Items.AddRange(new object[] { "Red", "0,128,255", "128," });
            box.SelectedIndex = 0;
            Assert.Equal(Color.Red.ToArgb(), box.SelectedColor.ToArgb());
            box.SelectedIndex = 1;
            Assert.Equal(Color.FromArgb(0, 128, 255), box.SelectedColor);
            box.SelectedIndex = 2;
            Assert.Equal(Color.FromArgb(128, 128, 128), box.SelectedColor);
        }
    }
}
