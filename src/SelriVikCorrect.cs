/*
 * Connects the proofreading add-in to the WPS host and routes ribbon clicks to the proofreading,
 * word-list and form code. OnConnection must run first: it keeps the host's Application in wpsapp
 * and loads server paths and account settings from two ini files beside the assembly, and the
 * other classes read these statics. GetCustomUI hands over the embedded ribbon XML, OnLoad keeps
 * the ribbon, OnAction switches on the clicked control's Id, and ClearAllMarks strips the marking
 * bookmarks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Extensibility;
using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;

namespace TermCorrectWPS
{
    /// <summary>
    /// The add-in that WPS loads: keeps the host's Application and the settings, gives the ribbon
    /// and answers its buttons.
    /// </summary>
    public class SelriVikCorrect : IDTExtensibility2, Office.IRibbonExtensibility
    {
        public const string msgboxtitle = "术语校对";
        /// <summary>
        /// Null until OnConnection runs; the ribbon actions and ClearAllMarks read the document
        /// through it.
        /// </summary>
        public static Word.Application wpsapp;
        public static string Addin_path = "";
        public static string loginpath = "";
        public static string dic_path = "";
        public static string correctpath = "";
        public static string token = "";
        public static string username = "";
        public static string pwd = "";
        // "1" means subject proofreading.
        public static string correct_type = "";
        public static int checklevel;
        // True when no run is going on.
        public static bool sel_mode = true;
        /// <summary>
        /// Set to true by the progress form's cancel button, which then waits until every thread in
        /// selrivikthread has ended.
        /// </summary>
        public static bool thread_exit = false;
        public static List<Thread> selrivikthread = new List<Thread>();
        public static Form errortabfrm;
        public static Office.IRibbonUI WPSRibbon;

        public void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom)
        {
            wpsapp = (Word.Application)Application;
            // The directory of this assembly with a separator added; for an assembly at
            // /opt/addin/TermCorrectWPS.dll this yields /opt/addin/.
            Addin_path = Path.GetDirectoryName(typeof(SelriVikCorrect).Assembly.Location) + Path.DirectorySeparatorChar;
            string setting = Addin_path + "Termsetting.ini";
            loginpath = SelriVikCorrectHttp.IniReadValue(setting, "SelriVikCorrect", "loginpath");
            dic_path = SelriVikCorrectHttp.IniReadValue(setting, "SelriVikCorrect", "dic_path");
            correctpath = SelriVikCorrectHttp.IniReadValue(setting, "SelriVikCorrect", "correctpath");
            // Account values live in a separate file, the one LoginForm rewrites after a
            // successful login.
            string uisetting = Addin_path + "UITermsetting.ini";
            username = SelriVikCorrectHttp.IniReadValue(uisetting, "SelriVikCorrect", "username");
            pwd = SelriVikCorrectHttp.IniReadValue(uisetting, "SelriVikCorrect", "pwd");
            token = SelriVikCorrectHttp.IniReadValue(uisetting, "SelriVikCorrect", "token");
            correct_type = SelriVikCorrectHttp.IniReadValue(uisetting, "SelriVikCorrect", "correct_type");
        }

        public void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
        {
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnStartupComplete(ref Array custom)
        {
        }

        public void OnBeginShutdown(ref Array custom)
        {
        }

        public string GetCustomUI(string RibbonID)
        {
            // RibbonID is not consulted, so every ribbon gets the same XML; a wrong resource name
            // gives a null stream and the reader throws.
            using (StreamReader reader = new StreamReader(typeof(SelriVikCorrect).Assembly.GetManifestResourceStream("TermCorrectWPS.Ribbon.xml")))
            {
                return reader.ReadToEnd();
            }
        }

        public void OnLoad(Office.IRibbonUI ribbonUI)
        {
            WPSRibbon = ribbonUI;
        }

        public void OnAction(Office.IRibbonControl control)
        {
            string msg;
            // Ids must match the button ids in Ribbon.xml; an unknown id falls through and does
            // nothing.
            switch (control.Id)
            {
                case "CorrectAll":
                    // The argument picks the scope: 0 the whole document, 1 the current paragraph,
                    // 2 the selection.
                    SelriVikCorrectHttp.CorrectPassage(0);
                    break;
                case "CorrectParagraph":
                    SelriVikCorrectHttp.CorrectPassage(1);
                    break;
                case "CorrectSelection":
                    SelriVikCorrectHttp.CorrectPassage(2);
                    break;
                case "SciSetting":
                    new SciSettingForm().ShowDialog();
                    break;
                case "Element":
                    new ElementFrm().ShowDialog();
                    break;
                case "ClearMarks":
                    ClearAllMarks(true);
                    break;
                case "AddRightWord":
                case "RemoveRightWord":
                    Word.Selection sel = wpsapp.Selection;
                    // Paragraphs is 1-based, so this is the first paragraph the selection touches,
                    // sent as the word's context.
                    string context = sel.Paragraphs[1].Range.Text;
                    if (control.Id == "AddRightWord")
                        SelriVikCorrectHttp.AddRightWordEx1(sel.Text, context, true, out msg);
                    else
                        SelriVikCorrectHttp.RemoveRightWordEx1(sel.Text, context, true, out msg);
                    MessageBox.Show(msg, msgboxtitle);
                    break;
                case "AddWrongWord":
                case "RemoveWrongWord":
                    string name = SelriVikCorrectHttp.GetSelriVikBookMarkName(wpsapp.Selection);
                    // An empty name means the selection is not on a proofreading mark.
                    if (name == "")
                    {
                        MessageBox.Show("请将光标放在校对标记上！", msgboxtitle);
                        return;
                    }
                    // The mark's property holds "1,right word,type,kind,classify,@#@error word@#@sentence".
                    string[] mark = SelriVikCorrectHttp.GetDocCustomProperty(name).Split(new[] { "@#@" }, StringSplitOptions.None);
                    // For 1,A,t,k,c,@#@B@#@S the split gives 1,A,t,k,c, then B then S, so
                    // right_word is A, the wrong word mark[1] is B and the sentence mark[2] is S.
                    string right_word = mark[0].Split(',')[1];
                    if (control.Id == "AddWrongWord")
                        SelriVikCorrectHttp.AddWrongWordEx1(mark[1], right_word, mark[2], true, out msg);
                    else
                        SelriVikCorrectHttp.RemoveWrongWordEx1(mark[1], right_word, mark[2], true, out msg);
                    MessageBox.Show(msg, msgboxtitle);
                    break;
            }
        }

        /// <summary>
        /// Removes every proofreading mark and its highlight; asks first when ask is true.
        /// </summary>
        public static void ClearAllMarks(bool ask)
        {
            if (wpsapp.Documents.Count < 1)
            {
                return;
            }
            if (ask && MessageBox.Show("确定要清除全部校对标记吗？", msgboxtitle, MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            // Copies the bookmarks into a list first so that deleting them does not change the
            // collection being walked.
            foreach (Word.Bookmark bm in wpsapp.ActiveDocument.Bookmarks.Cast<Word.Bookmark>().ToList())
            {
                // Matches TermCorrect anywhere in the name; other bookmarks are left alone.
                if (bm.Name.Contains("TermCorrect"))
                {
                    // The highlight is cleared through the bookmark's range before Delete, which
                    // removes only the bookmark and leaves the text in place.
                    bm.Range.HighlightColorIndex = Word.WdColorIndex.wdNoHighlight;
                    bm.Delete();
                }
            }
        }
    }
}
