// The example host that plays WPS Writer: opens a text document in the stand-in object model,
// connects the add-in as WPS does, shows one button per ribbon button and the document with its
// marks in red, and after each click prints the document to standard output.
// Run: mono WpsHost.exe <document.txt>
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Extensibility;
using TermCorrectWPS;
using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;

namespace WpsHost
{
    public class HostForm : Form
    {
        public readonly Word.Application App = new Word.Application();
        public readonly SelriVikCorrect AddIn = new SelriVikCorrect();
        private readonly Dictionary<string, Action> actions = new Dictionary<string, Action>();
        private readonly RichTextBox page = new RichTextBox { Dock = DockStyle.Fill, HideSelection = false, Font = new Font(FontFamily.GenericSansSerif, 12) };
        private readonly FlowLayoutPanel ribbon = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };

        public HostForm(string path)
        {
            Text = "WPS 文字 - " + Path.GetFileName(path);
            ClientSize = new Size(900, 560);
            Controls.Add(page);
            Controls.Add(ribbon);
            App.Documents.Open(path);
            Array custom = new object[0];
            AddIn.OnConnection(App, ext_ConnectMode.ext_cm_Startup, this, ref custom);
            XElement ui = XElement.Parse(AddIn.GetCustomUI("Microsoft.Word.Document"));
            foreach (XElement b in ui.Descendants().Where(e => e.Name.LocalName == "button"))
            {
                string label = (string)b.Attribute("label");
                RibbonControl control = new RibbonControl((string)b.Attribute("id"));
                actions[label] = () => Call((string)b.Attribute("onAction"), control);
                Button button = new Button { Text = label, AutoSize = true };
                button.Click += (s, e) =>
                {
                    App.ActiveDocument.Range(page.SelectionStart, page.SelectionStart + page.SelectionLength).Select();
                    Press(label);
                };
                ribbon.Controls.Add(button);
            }
            Call((string)ui.Attribute("onLoad"), new RibbonUI());
            ShowDocument();
        }

        /// <summary>Does what a click on the ribbon button of that label does, then shows and prints the document.</summary>
        public void Press(string label)
        {
            actions[label]();
            ShowDocument();
            Console.WriteLine(Print());
        }

        /// <summary>The document's text, each bookmark as name=text and each custom property as name=value.</summary>
        private string Print()
        {
            Word.Document doc = App.ActiveDocument;
            StringBuilder s = new StringBuilder("==== " + doc.Name + " ====\n" + doc.Content.Text.Replace('\r', '\n'));
            foreach (Word.Bookmark b in doc.Bookmarks)
                s.Append("书签 " + b.Name + "=" + b.Range.Text.Replace('\r', '\n') + "\n");
            foreach (Office.DocumentProperty p in (Office.DocumentProperties)doc.CustomDocumentProperties)
                s.Append("属性 " + p.Name + "=" + p.Value + "\n");
            return s.ToString();
        }

        private void Call(string method, object argument)
        {
            AddIn.GetType().GetMethod(method).Invoke(AddIn, new[] { argument });
        }

        private void ShowDocument()
        {
            Word.Document doc = App.ActiveDocument;
            page.Text = doc.Content.Text.Replace('\r', '\n');
            page.SelectAll();
            page.SelectionColor = page.ForeColor;
            for (int i = 0; i < page.TextLength; i++)
            {
                if (doc.Range(i, i + 1).HighlightColorIndex != Word.WdColorIndex.wdNoHighlight)
                {
                    page.Select(i, 1);
                    // Mono's RichTextBox draws no back colour, so marks show in red.
                    page.SelectionColor = Color.Red;
                }
            }
            page.Select(App.Selection.Start, App.Selection.End - App.Selection.Start);
        }

        [STAThread]
        public static void Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            Application.Run(new HostForm(args[0]));
        }

        private class RibbonControl : Office.IRibbonControl
        {
            public RibbonControl(string id)
            {
                Id = id;
            }

            public string Id { get; }
        }

        private class RibbonUI : Office.IRibbonUI
        {
            public void Invalidate()
            {
            }
        }
    }
}
