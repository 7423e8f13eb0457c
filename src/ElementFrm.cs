/*
 * Shows a property-grid form for eleven official-document elements, grouped into header, body and
 * footer categories, and writes the edited values into the active document. The constructor builds
 * the Element list, fills each Value from the document custom property named by its Id, and hands
 * the collection to the grid. Confirming saves every value back under the same Id, then composes
 * the texts and puts each into the bookmark of the matching name through SetBookMarkText. Cancel
 * closes without writing anything.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace TermCorrectWPS
{
    public partial class ElementFrm : Form
    {

        public ElementFrm()
        {
            InitializeComponent();
            propertyGrid1.SetParent(this);
            // The count 11 must match the elements set up below; adding a field means changing it.
            Element[] el = new Element[11];
            for (int i = 0; i < el.Length; i++)
            {
                el[i] = new Element();
            }
            #region 初始化页面

            el[0].Category = "1-版头";
            el[0].Name = "份号";
            el[0].Description = "请输入份号，一般用6位阿拉伯数字组成，如：000001";
            el[0].Id = "num";
            el[0].ProType = typeof(string);
            

            el[1].Category = "1-版头";
            el[1].Name = "密级和保密期限";
            el[1].Description = "请输入密级和保密期限，如：机密20年";
            el[1].Id = "secret";
            // Element 1 gets a DropDownItem over a list of fixed choices instead of a ProType; the
            // leading empty string offers a blank choice.
            string[] s1 = { "", "秘密★10年", "机密★20年", "绝密★50年" };
            
            el[1].Converter = new DropDownItem(s1);
            
            el[2].Category = "1-版头";
            el[2].Name = "紧急程度";
            el[2].Description = "请输入紧急程度，如：特急";
            el[2].Id = "urgency";
            string[] s2 = { "", "常规", "一般", "紧急", "特急" };
            el[2].Converter = new DropDownItem(s2);

            el[3].Category = "1-版头";
            el[3].Name = "发文机关";
            el[3].Description = "请输入发文机关，如：xxx公司文件";
            el[3].Id = "send_dep";
            el[3].ProType = typeof(string);

            el[4].Category = "1-版头";
            el[4].Name = "发文字号";
            el[4].Description = "请输入发文字号，如：国务院〔2013〕10号";
            el[4].Id = "send_num";
            string[] s4 = new string[] {"xxx〔xxx〕x号" };
            el[4].Converter = new DropDownItem(s4);

            el[5].Category = "1-版头";
            el[5].Name = "签发人";
            el[5].Description = "请输入签发人，多个间用\"，\"分隔，如：张三，李四";
            el[5].Id = "signature";
            el[5].ProType = typeof(string);

            el[6].Category = "2-主体";
            el[6].Name = "标题";
            el[6].Description = "请输入标题，如：关于XXX的通知";
            el[6].Id = "title";
            string[] s6 = new string[]{"关于XXX的通知"};
            el[6].Converter = new DropDownItem(s6);

            el[7].Category = "2-主体";
            el[7].Name = "主送机关";
            el[7].Description = "请输入主送机关，如：XXX公司";
            el[7].Id = "main_dep";
            el[7].ProType = typeof(string);

            el[8].Category = "3-版记";
            el[8].Name = "抄送机关";
            el[8].Description = "请输入抄送机关，多个间用\"，\"分隔,如：XX公司,XXX公司";
            el[8].Id = "copy_dep";
            el[8].ProType = typeof(string);

            el[9].Category = "3-版记";
            el[9].Name = "印发机关";
            el[9].Description = "请输入印发机关，如：XX公司";
            el[9].Id = "print_dep";
            el[9].ProType = typeof(string);

            el[10].Category = "3-版记";
            el[10].Name = "印发日期";
            el[10].Description = "请输入印发日期，如：2016年8月31日";
            el[10].Id = "print_date";
            // The only suggested date is today's, with the month and day written without leading
            // zeros.
            string[] s10 =  {DateTime.Now.ToString("yyyy年M月d日")};
            el[10].Converter = new DropDownItem(s10);
            #endregion

            var ec = new Elements();
            for (int i = 0; i < el.Length; i++)
            {
                el[i].ReadOnly = false;
                // The value loaded here is trimmed, which also removes the trailing space that
                // button1_Click adds when saving.
                el[i].Value = SelriVikCorrectHttp.GetDocCustomProperty(el[i].Id, null).Trim();
                ec.Add(el[i]);
            }
            // The grid holds these same Element objects, and button1_Click reads the edited values
            // back from SelectedObject.
            propertyGrid1.SelectedObject = ec;
            propertyGrid1.Refresh();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The form is hidden while the document is updated and is closed only after every
            // bookmark has been written.
            this.Hide();
            Elements ec  = (Elements)propertyGrid1.SelectedObject ;

            foreach (Element item in ec)
            {
                
                
                // Each element is stored back as a custom property under its Id, so the next time
                // the form opens it starts from these values.
                SelriVikCorrectHttp.SaveDocCustomProperty(item.Id, item.Value.ToString() + " ");
            }

            string num = ((string)ec.Find(e1 => e1.Id == "num").Value).Trim();


            //设置文档头部
            string secret = ec.Find(e2 => e2.Id == "secret").Value.ToString().Trim();
            string urgency = ec.Find(e3 => e3.Id == "urgency").Value.ToString().Trim();
            
            string send_dep = ((string)ec.Find(e4 => e4.Id == "send_dep").Value).Trim();
            string send_num = ((string)ec.Find(e5 => e5.Id == "send_num").Value).Trim();
            string signature = ((string)ec.Find(e6 => e6.Id == "signature").Value).Trim().Replace(",", "，");
            string title = ((string)ec.Find(e7 => e7.Id == "title").Value).Trim();
            string main_dep = ((string)ec.Find(e8 => e8.Id == "main_dep").Value).Trim();
            // Half-width commas become full-width ones and the text is wrapped, so "A,B" becomes
            // "抄送：A，B。"; an empty field stays empty.
            string copy_dep = ((string)ec.Find(e9 => e9.Id == "copy_dep").Value).Trim().Replace(",", "，");
            string print_dep = ((string)ec.Find(e10 => e10.Id == "print_dep").Value).Trim();
            string print_date = ((string)ec.Find(e11 => e11.Id == "print_date").Value).Trim();
            // Number, secret level and urgency are joined with line breaks only between non-empty
            // parts. For example, num "000001", secret "" and urgency "特急" give "000001" and then
            // "000001\r\n特急".
            string header = num;
            
            if (num != "" && secret != "")
                header += "\r\n" + secret;
            else
                header += secret;
            // A line break goes before the urgency only if something was already written before
            // it; otherwise an empty or lone urgency is appended as it is.
            if ((num != "" || secret != "") && urgency != "")
                header += "\r\n" + urgency;
            else
                header += urgency;
            SetBookMarkText("header", header);
            SetBookMarkText("send_dep", send_dep);
            SetSignature(signature, send_num);
            SetBookMarkText("title", title);
            SetBookMarkText("main_dep",main_dep);
            // Unlike the other fields, the copy-to text gets its prefix and full stop here rather
            // than in a helper.
            SetBookMarkText("copy_dep", copy_dep == "" ? "" : "抄送：" + copy_dep + "。");
            SetPrintInformation(print_dep,print_date);
            Word.Document doc = SelriVikCorrect.wpsapp.ActiveDocument;
            // Leaves the cursor collapsed at a point near the start of the document.
            doc.Range(1, 1).Select();
            Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Writes text into the document's bookmark of that name and keeps the bookmark over it;
        /// a document without that bookmark is left alone.
        /// </summary>
        private void SetBookMarkText(string name, string text)
        {
            Word.Document doc = SelriVikCorrect.wpsapp.ActiveDocument;
            if (!doc.Bookmarks.Exists(name))
            {
                return;
            }
            // The bookmark's range is read before the text is replaced, so the new text lands
            // exactly where the old bookmarked text was.
            Word.Range range = doc.Bookmarks[name].Range;
            range.Text = text;
            // Assigning Text can remove the bookmark. Adding it again over the new range lets a
            // later run find and replace the same text.
            object mark = range;
            doc.Bookmarks.Add(name, ref mark);
        }

        private void SetSignature(string signature, string send_num)
        {
            SetBookMarkText("send_num", send_num);
            // An empty signer leaves the bookmark empty instead of writing a bare "签发人：" label.
            SetBookMarkText("signature", signature == "" ? "" : "签发人：" + signature);
        }

        private void SetPrintInformation(string print_dep, string print_date)
        {
            SetBookMarkText("print_dep", print_dep);
            // The suffix is always appended, so an empty date still writes "印发".
            SetBookMarkText("print_date", print_date + "印发");
        }
    }
}
