// Stand-in for the WPS Writer host's Word object model (Microsoft.Office.Interop.Word), which no
// registry serves here and whose host can't run: only the members the add-in calls, over one
// in-memory text document. Each paragraph ends in "\r"; positions are character offsets, as in Word.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Word
{
    public enum WdColorIndex { wdNoHighlight = 0, wdBlack = 1, wdYellow = 7 }
    public enum WdStatistic { wdStatisticWords = 0 }
    public enum WdFindWrap { wdFindStop = 0, wdFindContinue = 1 }

    public class Application
    {
        public Documents Documents { get; } = new Documents();
        public Document ActiveDocument { get { return Documents.Active; } }
        public Selection Selection { get { return ActiveDocument.Selection; } }
        public Window ActiveWindow { get; } = new Window();
    }

    public class Window
    {
        public View View { get; } = new View();
    }

    public class View
    {
        public bool ShowRevisionsAndComments { get; set; } = true;
    }

    public class Documents
    {
        private readonly List<Document> open = new List<Document>();
        public int Count { get { return open.Count; } }
        internal Document Active { get { return open.Last(); } }

        /// <summary>Reads a UTF-8 text file, one paragraph a line; "{{name}}" becomes an empty bookmark called name.</summary>
        public Document Open(string FileName)
        {
            Document doc = new Document(FileName);
            List<Bookmark> marks = new List<Bookmark>();
            foreach (string line in File.ReadAllLines(FileName, Encoding.UTF8))
            {
                foreach (string part in Regex.Split(line, @"(\{\{\w+\}\})"))
                {
                    Match m = Regex.Match(part, @"^\{\{(\w+)\}\}$");
                    if (m.Success)
                        marks.Add(new Bookmark(doc, m.Groups[1].Value, doc.Length, doc.Length));
                    else
                        doc.Insert(part);
                }
                doc.Insert("\r");
            }
            doc.Marks.AddRange(marks);
            open.Add(doc);
            return doc;
        }
    }

    public class Document
    {
        private readonly StringBuilder text = new StringBuilder();
        private readonly List<WdColorIndex> highlight = new List<WdColorIndex>();
        internal readonly List<Bookmark> Marks = new List<Bookmark>();
        internal readonly Selection Selection;

        internal Document(string path)
        {
            FullName = Path.GetFullPath(path);
            Selection = new Selection(this);
        }

        public string Name { get { return Path.GetFileName(FullName); } }
        public string FullName { get; }
        public object CustomDocumentProperties { get; } = new Core.DocumentProperties();
        /// <summary>Plain-text documents hold no content controls.</summary>
        public ContentControl[] ContentControls { get { return new ContentControl[0]; } }
        public Bookmarks Bookmarks { get { return new Bookmarks(this, b => true); } }
        public Range Content { get { return new Range(this, 0, Length); } }
        public Paragraphs Paragraphs { get { return Content.Paragraphs; } }
        public Sentences Sentences { get { return Content.Sentences; } }
        internal int Length { get { return text.Length; } }

        public Range Range(ref object Start, ref object End)
        {
            return Range(Start, End);
        }

        public Range Range(object Start, object End)
        {
            return new Range(this, Start is int s ? s : 0, End is int e ? e : Length);
        }

        internal void Insert(string s)
        {
            Replace(Length, Length, s);
        }

        internal string Get(int start, int end)
        {
            return text.ToString(start, end - start);
        }

        internal WdColorIndex HighlightAt(int pos)
        {
            return pos < highlight.Count ? highlight[pos] : WdColorIndex.wdNoHighlight;
        }

        internal void SetHighlight(int start, int end, WdColorIndex color)
        {
            for (int i = start; i < end; i++)
                highlight[i] = color;
        }

        /// <summary>Replaces [start, end) with s; bookmarks after it shift, one that holds it grows or shrinks.</summary>
        internal void Replace(int start, int end, string s)
        {
            text.Remove(start, end - start).Insert(start, s);
            highlight.RemoveRange(start, end - start);
            highlight.InsertRange(start, Enumerable.Repeat(WdColorIndex.wdNoHighlight, s.Length));
            int delta = s.Length - (end - start);
            foreach (Bookmark b in Marks)
            {
                b.Start = b.Start >= end ? b.Start + delta : Math.Min(b.Start, start);
                b.End = b.End > end || (b.End == end && start < end) ? b.End + delta : b.End > start ? start + s.Length : b.End;
                b.End = Math.Max(b.Start, b.End);
            }
        }

        /// <summary>Units of the document as [start, end) pairs: paragraphs end after "\r", sentences also after 。？！?!</summary>
        internal List<int[]> Units(bool sentences)
        {
            List<int[]> units = new List<int[]>();
            int from = 0;
            for (int i = 0; i < text.Length; i++)
            {
                bool stop = text[i] == '\r';
                if (sentences && "。？！?!".IndexOf(text[i]) >= 0)
                {
                    while (i + 1 < text.Length && "。？！?!\r".IndexOf(text[i + 1]) >= 0 && text[i] != '\r')
                        i++;
                    stop = true;
                }
                if (stop)
                {
                    units.Add(new[] { from, i + 1 });
                    from = i + 1;
                }
            }
            return units;
        }
    }

    public class Range
    {
        internal readonly Document Doc;

        internal Range(Document doc, int start, int end)
        {
            Doc = doc;
            Start = start;
            End = end;
        }

        public int Start { get; set; }
        public int End { get; set; }

        public string Text
        {
            get { return Doc.Get(Start, End); }
            set
            {
                Doc.Replace(Start, End, value);
                End = Start + value.Length;
            }
        }

        public Paragraphs Paragraphs { get { return new Paragraphs(Overlapping(false)); } }
        public Sentences Sentences { get { return new Sentences(Overlapping(true)); } }

        /// <summary>The colour of the range's first character.</summary>
        public WdColorIndex HighlightColorIndex
        {
            // In Word, a range whose characters have different highlights gives wdUndefined. Here
            // only the first character is read, so a mixed range reports the first character's
            // colour.
            get { return Doc.HighlightAt(Start); }
            set { Doc.SetHighlight(Start, End, value); }
        }

        public void Select()
        {
            Doc.Selection.Start = Start;
            Doc.Selection.End = End;
        }

        /// <summary>Words as Word counts them in Chinese text: each CJK character, and each run of other non-space characters.</summary>
        public int ComputeStatistics(WdStatistic Statistic)
        {
            // Statistic is ignored, so every call counts words. Word returns whichever count the
            // argument names, such as characters or paragraphs.
            return Regex.Matches(Text, @"[\u3000-\u303f\u4e00-\u9fff\uff00-\uffef]|[^\s\u3000-\u303f\u4e00-\u9fff\uff00-\uffef]+").Count;
        }

        /// <summary>The whole units that the range touches; an empty range touches the one it stands in.</summary>
        private List<Range> Overlapping(bool sentences)
        {
            return Doc.Units(sentences)
                .Where(u => Start == End ? u[0] <= Start && Start < u[1] : u[0] < End && u[1] > Start)
                .Select(u => new Range(Doc, u[0], u[1])).ToList();
        }
    }

    public class Selection : Range
    {
        internal Selection(Document doc) : base(doc, 0, 0)
        {
            Find = new Find(this);
        }

        public Range Range { get { return new Range(Doc, Start, End); } }
        public Find Find { get; }
        public Bookmarks Bookmarks { get { return new Bookmarks(Doc, b => b.Start <= End && b.End >= Start); } }

        /// <summary>
        /// Unit and Extend are ignored. The stub always moves by characters and always collapses
        /// the selection, where Word moves by the unit given, such as words or lines, and with
        /// wdExtend widens the selection instead.
        /// </summary>
        public int MoveLeft(object Unit, object Count, object Extend)
        {
            return Move(Count, -1);
        }

        public int MoveRight(object Unit, object Count, object Extend)
        {
            return Move(Count, 1);
        }

        /// <summary>Moves by characters; a selection that isn't empty collapses first, which counts as one move, as in Word.</summary>
        private int Move(object count, int direction)
        {
            int n = count is int c ? c : 1;
            int pos = direction > 0 ? End : Start;
            int steps = Start != End ? n - 1 : n;
            pos = Math.Max(0, Math.Min(Doc.Length, pos + direction * steps));
            Start = End = pos;
            // Returns the count asked for even when the move stopped at either end of the
            // document. Word returns the number of units actually moved.
            return n;
        }
    }

    public class Find
    {
        private readonly Selection selection;

        internal Find(Selection selection)
        {
            this.selection = selection;
        }

        public string Text { get; set; } = "";
        public bool Forward { get; set; } = true;
        public WdFindWrap Wrap { get; set; }
        public bool MatchCase { get; set; }
        public bool MatchByte { get; set; }
        public bool MatchWildcards { get; set; }
        public bool Found { get; private set; }

        /// <summary>The stand-in keeps no formatting to search for.</summary>
        public void ClearFormatting()
        {
        }

        /// <summary>Searches forward from the selection for Text, selects the hit, and wraps to the start with wdFindContinue.</summary>
        public bool Execute(object FindText, object MatchCase, object MatchWholeWord, object MatchWildcards,
            object MatchSoundsLike, object MatchAllWordForms, object Forward, object Wrap, object Format,
            object ReplaceWith, object Replace, object MatchKana, object MatchDiacritics,
            object MatchAlefHamza, object MatchControl)
        {
            // Every argument of Execute is ignored, FindText and ReplaceWith among them, and the
            // Forward, MatchByte and MatchWildcards properties are never read. So the search
            // always runs forward as a plain match and replaces nothing. In Word, the arguments
            // override the properties, and a search can run backward, use wildcards and replace.
            string all = selection.Doc.Content.Text;
            StringComparison how = this.MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            int from = selection.Start == selection.End ? selection.Start : selection.End;
            int hit = Text == "" ? -1 : all.IndexOf(Text, from, how);
            if (hit < 0 && this.Wrap == WdFindWrap.wdFindContinue && Text != "")
                hit = all.IndexOf(Text, 0, how);
            Found = hit >= 0;
            if (Found)
            {
                selection.Start = hit;
                selection.End = hit + Text.Length;
            }
            return Found;
        }
    }

    public class Paragraph
    {
        public Range Range { get; internal set; }
    }

    public class Paragraphs
    {
        private readonly List<Range> items;

        internal Paragraphs(List<Range> items)
        {
            this.items = items;
        }

        public int Count { get { return items.Count; } }
        public Paragraph this[int Index] { get { return new Paragraph { Range = items[Index - 1] }; } }
    }

    public class Sentences
    {
        private readonly List<Range> items;

        internal Sentences(List<Range> items)
        {
            this.items = items;
        }

        public int Count { get { return items.Count; } }
        public Range this[int Index] { get { return items[Index - 1]; } }
    }

    public class Bookmark
    {
        private readonly Document doc;

        internal Bookmark(Document doc, string name, int start, int end)
        {
            this.doc = doc;
            Name = name;
            Start = start;
            End = end;
        }

        public string Name { get; }
        public int Start { get; internal set; }
        public int End { get; internal set; }
        public Range Range { get { return new Range(doc, Start, End); } }

        public void Delete()
        {
            doc.Marks.Remove(this);
        }
    }

    /// <summary>The bookmarks of the document or selection, in document order; enumerating takes a copy.</summary>
    public class Bookmarks : IEnumerable
    {
        private readonly Document doc;
        private readonly Func<Bookmark, bool> filter;

        internal Bookmarks(Document doc, Func<Bookmark, bool> filter)
        {
            this.doc = doc;
            this.filter = filter;
        }

        public Bookmark this[object Index]
        {
            get { return List().First(b => b.Name == (string)Index); }
        }

        public bool Exists(string Name)
        {
            return List().Any(b => b.Name == Name);
        }

        /// <summary>Adds a bookmark over Range; one of the same name moves there.</summary>
        public Bookmark Add(string Name, ref object Range)
        {
            Range r = (Range)Range;
            doc.Marks.RemoveAll(b => b.Name == Name);
            Bookmark mark = new Bookmark(doc, Name, r.Start, r.End);
            doc.Marks.Add(mark);
            return mark;
        }

        public IEnumerator GetEnumerator()
        {
            return List().GetEnumerator();
        }

        private List<Bookmark> List()
        {
            return doc.Marks.Where(filter).OrderBy(b => b.Start).ToList();
        }
    }

    public class ContentControl
    {
        /// <summary>
        /// Does nothing. In Word this removes the control, and its contents too when DeleteContents
        /// is true.
        /// </summary>
        public void Delete(bool DeleteContents)
        {
        }
    }
}
