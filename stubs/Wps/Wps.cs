// Stand-in for the WPS word processor's automation objects (namespaces WPS and KSO).
// The word processor is a host program these machines lack, so this plain library takes the place
// of its COM interop assemblies. It holds only the types and members that the program calls and
// keeps a plain document, so that what the program does can be seen and checked: three stories
// (body, page header, page footer), each text with paragraph marks, where a table counts a mark at
// the end of each cell and one at the end of each row. There is no layout, no page and no
// per-character formatting: fonts and alignment are plain values on the selection. Quit prints
// every document to standard output as plain text, which is how a run shows what the word
// processor would have displayed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace KSO
{
    public enum KsoTriState { ksoCTrue = 1, msoCTrue = ksoCTrue }

    public enum KsoZOrderCmd { ksoSendBehindText = 1, msoSendBehindText = ksoSendBehindText }
}

namespace WPS
{
    public enum WpsUnits { wpsCharacter, wpsLine, wpsParagraph, wpsCell, wpsRow, wpsStory }

    public enum WpsMovementType { wpsMove, wpsExtend }

    public enum WpsParagraphAlignment { wpsAlignParagraphLeft, wpsAlignParagraphCenter, wpsAlignParagraphRight }

    public enum WpsBreakType { wpsPageBreak }

    public enum WpsSeekView { wpsSeekMainDocument, wpsSeekCurrentPageHeader, wpsSeekCurrentPageFooter }

    public enum WpsFieldType { wpsFieldPage, wpsFieldNumPages }

    public enum WpsDateLanguage { wpsEnglishUS }

    public enum WpsCalendarTypeBi { wpsCalendarTypeBidi }

    public enum WpsColor { wpsColorRed = 255 }

    public class Application
    {
        internal readonly List<Document> OpenDocuments = new List<Document>();

        public bool Visible { get; set; }

        public Documents Documents { get { return new Documents(this); } }

        public Document ActiveDocument { get; internal set; }

        public Selection Selection { get { return ActiveDocument.Selection; } }

        public Window ActiveWindow { get { return new Window(ActiveDocument); } }

        /// <summary>Closes every document, printing each as plain text. The stand-in has nowhere
        /// to save to, so no document is saved.</summary>
        public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument)
        {
            for (int i = 0; i < OpenDocuments.Count; i++)
                Console.Write(OpenDocuments[i].Render(i + 1));
            Console.Out.Flush();
            OpenDocuments.Clear();
            ActiveDocument = null;
        }
    }

    public class ApplicationClass : Application { }

    public class Documents
    {
        private readonly Application app;

        internal Documents(Application app) { this.app = app; }

        public Document Add(ref object template, bool newTemplate, int documentType, bool visible)
        {
            var doc = new Document();
            app.OpenDocuments.Add(doc);
            app.ActiveDocument = doc;
            return doc;
        }
    }

    public class _Document
    {
        internal readonly Story Body, Header, Footer;
        internal readonly List<Shape> FloatingShapes = new List<Shape>();
        internal readonly Selection Selection;

        internal _Document()
        {
            Body = new Story(this);
            Header = new Story(this);
            Footer = new Story(this);
            Selection = new Selection(Body);
        }

        public Tables Tables { get { return new Tables(Body); } }

        public Shapes Shapes { get { return new Shapes(this); } }

        public Range Range(int start, int end) { return new Range(Body, start, end); }

        internal string Render(int number)
        {
            var text = new StringBuilder();
            text.AppendFormat("=== document {0} ===\n", number).Append(Body.Render());
            foreach (var shape in FloatingShapes)
                text.AppendFormat("[floating picture {0}{1}]\n", shape.Name, shape.Order == KSO.KsoZOrderCmd.ksoSendBehindText ? ", behind text" : "");
            text.Append("=== page header ===\n").Append(Header.Render());
            text.Append("=== page footer ===\n").Append(Footer.Render());
            return text.ToString();
        }
    }

    public class Document : _Document { }

    public class Window
    {
        private readonly _Document doc;

        internal Window(_Document doc) { this.doc = doc; }

        public Pane ActivePane { get { return new Pane(doc); } }
    }

    public class Pane
    {
        private readonly _Document doc;

        internal Pane(_Document doc) { this.doc = doc; }

        public View View { get { return new View(doc); } }
    }

    public class View
    {
        private readonly _Document doc;

        internal View(_Document doc) { this.doc = doc; }

        /// <summary>Moves the cursor to the start of the header, footer or body story.</summary>
        public WpsSeekView SeekView
        {
            set { new Range(value == WpsSeekView.wpsSeekCurrentPageHeader ? doc.Header : value == WpsSeekView.wpsSeekCurrentPageFooter ? doc.Footer : doc.Body, 0, 0).Select(); }
        }
    }

    /// <summary>One character of a story. A cell mark ends a cell's text (Cell set), a row mark
    /// ends a row (Row set); a picture or field is one character shown as Obj.</summary>
    internal class El
    {
        public const char Mark = '\a';
        public char Ch;
        public string Obj;
        public Cell Cell;
        public Row Row;

        public bool IsCellMark { get { return Ch == Mark && Cell != null; } }

        public string Show() { return Obj ?? (Ch == Mark ? "\r\a" : Ch.ToString()); }
    }

    internal class Story
    {
        internal readonly List<El> Els = new List<El> { new El { Ch = '\r' } };
        internal readonly _Document Doc;

        internal Story(_Document doc) { Doc = doc; }

        internal bool Breaks(int i) { return "\r\a\f".IndexOf(Els[i].Ch) >= 0; }

        internal int LineStart(int p)
        {
            while (p > 0 && !Breaks(p - 1)) p--;
            return p;
        }

        internal int LineEnd(int p)
        {
            while (p < Els.Count - 1 && !Breaks(p)) p++;
            return p;
        }

        internal Cell CellAt(int p) { return p < Els.Count ? Els[p].Cell : null; }

        internal List<Table> Tables() { return Els.Where(e => e.Row != null).Select(e => e.Row.Table).Distinct().ToList(); }

        /// <summary>Inserts text, or one picture or field shown as obj, into the cell (or body)
        /// that holds position pos, and returns how many characters went in.</summary>
        internal int Insert(int pos, string text, string obj = null)
        {
            var cell = Els[pos].Cell;
            var items = obj != null ? new List<El> { new El { Ch = '\u0001', Obj = obj, Cell = cell } }
                                    : text.Select(c => new El { Ch = c, Cell = cell }).ToList();
            Insert(pos, items);
            return items.Count;
        }

        internal void Insert(int pos, List<El> items)
        {
            Els.InsertRange(pos, items);
            var sel = Doc.Selection;
            if (sel.Story != this) return;
            if (sel.Start > pos) sel.Start += items.Count;
            if (sel.End > pos) sel.End += items.Count;
        }

        internal void RemoveAt(int i)
        {
            Els.RemoveAt(i);
            var sel = Doc.Selection;
            if (sel.Story != this) return;
            if (sel.Start > i) sel.Start--;
            if (sel.End > i) sel.End--;
        }

        /// <summary>Removes the text of [start, end); cell and row marks and the story's last
        /// paragraph mark stay.</summary>
        internal void Clear(int start, int end)
        {
            for (int i = Math.Min(end, Els.Count - 1) - 1; i >= start; i--)
                if (Els[i].Ch != El.Mark) RemoveAt(i);
        }

        internal string Render()
        {
            var text = new StringBuilder();
            var cell = new StringBuilder();
            var cells = new List<string>();
            foreach (var e in Els)
            {
                if (e.Row != null)
                {
                    text.Append("| ").Append(string.Join(" | ", cells)).Append(e.Row.Heading ? " | (heading row)\n" : " |\n");
                    cells.Clear();
                }
                else if (e.IsCellMark)
                {
                    cells.Add(cell.ToString());
                    cell.Clear();
                }
                else if (e.Cell != null)
                    cell.Append(e.Ch == '\r' ? " " : e.Show());
                else
                    text.Append(e.Ch == '\r' ? "\n" : e.Ch == '\f' ? "[page break]\n" : e.Show());
            }
            return text.ToString();
        }
    }

    public class Range
    {
        internal readonly Story Story;
        internal int Start;
        /// <summary>The position just past the range's last character.</summary>
        public int End;

        internal Range(Story story, int start, int end)
        {
            Story = story;
            Start = start;
            End = end;
        }

        /// <summary>The characters of the range; a cell or row mark reads as "\r\a". Setting it
        /// replaces the text but never removes a mark.</summary>
        public string Text
        {
            get { return string.Concat(Story.Els.Skip(Start).Take(End - Start).Select(e => e.Show())); }
            set
            {
                Story.Clear(Start, End);
                End = Start + Story.Insert(Start, value);
            }
        }

        public void Select()
        {
            var sel = Story.Doc.Selection;
            sel.Story = Story;
            sel.Start = Start;
            sel.End = End;
        }
    }

    public class Selection
    {
        internal Story Story;
        internal int Start;
        /// <summary>The position just past the selection; setting it extends or shrinks the
        /// selection.</summary>
        public int End;
        private Font font = Font.Normal();

        internal Selection(Story story) { Story = story; }

        public Font Font
        {
            get { return font; }
            set { font.TakeOver(value); }
        }

        public ParagraphFormat ParagraphFormat { get; } = new ParagraphFormat();

        public Range Range { get { return new Range(Story, Start, End); } }

        public string Text
        {
            get { return Range.Text; }
            set
            {
                var range = Range;
                range.Text = value;
                range.Select();
            }
        }

        public Tables Tables { get { return new Tables(Story); } }

        public Cells Cells { get { return new Cells(this); } }

        public Rows Rows { get { return new Rows(Touched().Select(e => e.Cell != null ? e.Cell.Row : e.Row).Where(r => r != null).Distinct().ToList()); } }

        public Fields Fields { get { return new Fields(Story.Doc); } }

        public InlineShapes InlineShapes { get { return new InlineShapes(this); } }

        /// <summary>The last selected position, or the cursor when nothing is selected.</summary>
        private int LastTouched { get { return End > Start ? End - 1 : End; } }

        private IEnumerable<El> Touched() { return Story.Els.Skip(Start).Take(Math.Max(End, Start + 1) - Start); }

        internal List<Cell> TouchedCells() { return Touched().Select(e => e.Cell).Where(c => c != null).Distinct().ToList(); }

        internal void CollapseAt(int pos) { Start = End = pos; }

        private void Type(string text) { CollapseAt(End + Story.Insert(End, text)); }

        public void InsertBefore(string text) { End = Start + Story.Insert(Start, text); }

        public void InsertAfter(string text)
        {
            Start = End;
            End = Start + Story.Insert(Start, text);
        }

        public void TypeParagraph() { Type("\r"); }

        public void InsertBreak(WpsBreakType type) { Type("\f"); }

        /// <summary>Types today's date in a date picture such as MM/DD/YYYY.</summary>
        public void InsertDateTime(string dateTimeFormat, bool insertAsField, bool insertAsFullWidth, WpsDateLanguage dateLanguage, WpsCalendarTypeBi calendarType)
        {
            Type(DateTime.Today.ToString(dateTimeFormat.Replace('D', 'd').Replace('Y', 'y'), CultureInfo.InvariantCulture));
        }

        public void ClearFormatting()
        {
            font = Font.Normal();
            ParagraphFormat.Alignment = WpsParagraphAlignment.wpsAlignParagraphLeft;
        }

        /// <summary>Every move returns how far it went. With text selected, a move by one
        /// character first collapses the selection to its start (left) or end (right).</summary>
        public int MoveLeft(WpsUnits unit, int count, WpsMovementType extend) { return MoveSideways(unit, -count, extend); }

        public int MoveRight(WpsUnits unit, int count, WpsMovementType extend) { return MoveSideways(unit, count, extend); }

        private int MoveSideways(WpsUnits unit, int count, WpsMovementType extend)
        {
            if (unit == WpsUnits.wpsCell)
            {
                var cell = Story.CellAt(Start);
                if (cell == null) return 0;
                var cells = cell.Row.Table.RowList.SelectMany(r => r.Cells).ToList();
                int from = cells.IndexOf(cell), to = Math.Max(0, Math.Min(cells.Count - 1, from + count));
                cells[to].Range.Select();
                return Math.Abs(to - from);
            }
            if (extend == WpsMovementType.wpsExtend)
                return MoveEnd(Math.Max(Start, Math.Min(Story.Els.Count, End + count)));
            int moved = 0;
            if (Start != End && count != 0)
            {
                CollapseAt(count < 0 ? Start : End);
                count -= Math.Sign(count);
                moved = 1;
            }
            int target = Math.Max(0, Math.Min(Story.Els.Count - 1, Start + count));
            moved += Math.Abs(target - Start);
            CollapseAt(target);
            return moved;
        }

        /// <summary>Moves by line, paragraph or row. With no layout a line is a paragraph; in a
        /// table a line or row step goes to the same column of the row above or below.</summary>
        public int MoveUp(WpsUnits unit, int count, WpsMovementType extend) { return MoveVertically(unit, -count, extend); }

        public int MoveDown(WpsUnits unit, int count, WpsMovementType extend) { return MoveVertically(unit, count, extend); }

        private int MoveVertically(WpsUnits unit, int count, WpsMovementType extend)
        {
            bool extending = extend == WpsMovementType.wpsExtend;
            int from = count < 0 && !extending ? Start : LastTouched;
            var cell = Story.CellAt(from);
            if (cell != null && unit != WpsUnits.wpsParagraph)
            {
                var rows = cell.Row.Table.RowList;
                int row = rows.IndexOf(cell.Row), to = Math.Max(0, Math.Min(rows.Count - 1, row + count));
                var cells = rows[to].Cells;
                var range = cells[Math.Min(cell.Row.Cells.IndexOf(cell), cells.Count - 1)].Range;
                if (extending) End = range.End;
                else CollapseAt(range.Start);
                return Math.Abs(to - row);
            }
            int pos = count < 0 ? Start : End, moved = 0;
            for (; moved < Math.Abs(count); moved++)
            {
                int next = count > 0 ? Story.LineEnd(pos) + 1 : Story.LineStart(pos) > 0 ? Story.LineStart(Story.LineStart(pos) - 1) : -1;
                if (next < 0 || next > Story.Els.Count - 1) break;
                pos = next;
            }
            if (extending) MoveEnd(pos);
            else CollapseAt(pos);
            return moved;
        }

        public int HomeKey(WpsUnits unit, WpsMovementType extend)
        {
            int target = unit == WpsUnits.wpsStory ? 0 : Story.LineStart(Start), moved = Start - target;
            Start = target;
            if (extend == WpsMovementType.wpsMove) End = target;
            return moved;
        }

        public int EndKey(WpsUnits unit, WpsMovementType extend)
        {
            int moved = MoveEnd(unit == WpsUnits.wpsStory ? Story.Els.Count - 1 : Story.LineEnd(LastTouched));
            if (extend == WpsMovementType.wpsMove) Start = End;
            return moved;
        }

        private int MoveEnd(int target)
        {
            int moved = Math.Abs(target - End);
            End = target;
            return moved;
        }

        /// <summary>Adds rows below the selection's row, each with as many cells as that row,
        /// and selects them.</summary>
        public void InsertRows(ref object numRows)
        {
            var cell = Story.CellAt(Start);
            var row = cell != null ? cell.Row : Story.Els[Start].Row;
            int pos = Story.Els.FindIndex(e => e.Row == row) + 1, cellCount = row.Cells.Count;
            var items = new List<El>();
            for (int i = 0; i < Convert.ToInt32(numRows); i++)
                items.AddRange(Table.NewRow(row.Table, cellCount));
            Story.Insert(pos, items);
            Start = pos;
            End = pos + items.Count;
        }
    }

    public class ParagraphFormat
    {
        public WpsParagraphAlignment Alignment { get; set; }
    }

    /// <summary>Font values; a value that was never set stays unset, so assigning a font to the
    /// selection takes over only what was set on it.</summary>
    public class Font
    {
        private string name;
        private float? size;
        private int? bold, italic, subscript;
        private WpsColor? color;

        public string Name { get { return name; } set { name = value; } }

        public float Size { get { return size ?? 0; } set { size = value; } }

        public int Bold { get { return bold ?? 0; } set { bold = value; } }

        public int Italic { get { return italic ?? 0; } set { italic = value; } }

        public int Subscript { get { return subscript ?? 0; } set { subscript = value; } }

        public WpsColor Color { get { return color ?? 0; } set { color = value; } }

        /// <summary>The document's normal font: 宋体, 10.5 points, nothing bold, italic or coloured.</summary>
        internal static Font Normal() { return new Font { Name = "宋体", Size = 10.5f, Bold = 0, Italic = 0, Subscript = 0 }; }

        internal void TakeOver(Font other)
        {
            name = other.name ?? name;
            size = other.size ?? size;
            bold = other.bold ?? bold;
            italic = other.italic ?? italic;
            subscript = other.subscript ?? subscript;
            color = other.color ?? color;
        }
    }

    public class FontClass : Font { }

    public class Tables
    {
        private readonly Story story;

        internal Tables(Story story) { this.story = story; }

        /// <summary>Tables in document order, counted from 1.</summary>
        public Table Item(int index) { return story.Tables()[index - 1]; }

        /// <summary>Puts a table of empty cells at the range's start, splitting the paragraph
        /// when that lies inside one.</summary>
        public Table Add(Range range, int numRows, int numColumns, ref object defaultTableBehavior, ref object autoFitBehavior)
        {
            var st = range.Story;
            int pos = range.Start;
            if (pos > 0 && !st.Breaks(pos - 1))
                pos += st.Insert(pos, "\r");
            var table = new Table(st);
            var items = new List<El>();
            for (int i = 0; i < numRows; i++)
                items.AddRange(Table.NewRow(table, numColumns));
            st.Insert(pos, items);
            return table;
        }
    }

    public class Table
    {
        internal readonly Story Story;

        internal Table(Story story) { Story = story; }

        internal static IEnumerable<El> NewRow(Table table, int cells)
        {
            var row = new Row(table);
            for (int i = 0; i < cells; i++)
                yield return new El { Ch = El.Mark, Cell = new Cell(row) };
            yield return new El { Ch = El.Mark, Row = row };
        }

        internal List<Row> RowList { get { return Story.Els.Where(e => e.Row != null && e.Row.Table == this).Select(e => e.Row).ToList(); } }

        public Rows Rows { get { return new Rows(RowList); } }

        /// <summary>The widest row's number of cells.</summary>
        public Columns Columns { get { return new Columns(RowList.Max(r => r.Cells.Count)); } }

        public Cell Cell(int row, int column) { return RowList[row - 1].Cells[column - 1]; }
    }

    public class Row
    {
        internal readonly Table Table;
        internal bool Heading;

        internal Row(Table table) { Table = table; }

        internal List<Cell> Cells { get { return Table.Story.Els.Where(e => e.IsCellMark && e.Cell.Row == this).Select(e => e.Cell).ToList(); } }

        /// <summary>The row's cells and its row mark.</summary>
        public Range Range { get { return new Range(Table.Story, Cells[0].Range.Start, Table.Story.Els.FindIndex(e => e.Row == this) + 1); } }

        public void Select() { Range.Select(); }
    }

    public class Rows
    {
        private readonly List<Row> rows;

        internal Rows(List<Row> rows) { this.rows = rows; }

        public int Count { get { return rows.Count; } }

        public Row Item(int index) { return rows[index - 1]; }

        /// <summary>1 when the rows repeat as headings at the top of each page.</summary>
        public int HeadingFormat
        {
            set { rows.ForEach(r => r.Heading = value != 0); }
        }
    }

    public class Columns
    {
        internal Columns(int count) { Count = count; }

        public int Count { get; }
    }

    public class Cell
    {
        internal readonly Row Row;

        internal Cell(Row row) { Row = row; }

        /// <summary>The cell's text and its end-of-cell mark.</summary>
        public Range Range
        {
            get
            {
                var els = Row.Table.Story.Els;
                return new Range(Row.Table.Story, els.FindIndex(e => e.Cell == this), els.FindLastIndex(e => e.Cell == this) + 1);
            }
        }
    }

    public class Cells
    {
        private readonly Selection selection;

        internal Cells(Selection selection) { this.selection = selection; }

        /// <summary>Merges the cells that the selection touches, row by row, into one cell that
        /// holds their texts, and selects it.</summary>
        public void Merge()
        {
            var story = selection.Story;
            var groups = selection.TouchedCells().GroupBy(c => c.Row).ToList();
            foreach (var cells in groups)
            {
                var first = cells.First();
                foreach (var cell in cells.Take(cells.Count() - 1))
                    story.RemoveAt(story.Els.FindIndex(e => e.IsCellMark && e.Cell == cell));
                foreach (var el in story.Els.Where(e => cells.Contains(e.Cell)))
                    el.Cell = first;
            }
            groups[0].First().Range.Select();
        }
    }

    public class Fields
    {
        private readonly _Document doc;

        internal Fields(_Document doc) { this.doc = doc; }

        /// <summary>Puts a field in place of the range, shown as its code such as {PAGE}, and
        /// leaves the cursor after it.</summary>
        public void Add(Range range, WpsFieldType type, string text, bool preserveFormatting)
        {
            range.Story.Clear(range.Start, range.End);
            range.Story.Insert(range.Start, null, "{" + type.ToString().Substring("wpsField".Length).ToUpperInvariant() + "}");
            new Range(range.Story, range.Start + 1, range.Start + 1).Select();
        }
    }

    public class InlineShapes
    {
        private readonly Selection selection;

        internal InlineShapes(Selection selection) { this.selection = selection; }

        /// <summary>Puts a picture at the cursor and the cursor after it.</summary>
        public void AddPicture(string fileName, ref object linkToFile, ref object saveWithDocument, ref object range)
        {
            string name = Shape.NameOf(fileName);
            selection.CollapseAt(selection.Start + selection.Story.Insert(selection.Start, null, "[picture " + name + "]"));
        }
    }

    public class Shapes
    {
        private readonly _Document doc;

        internal Shapes(_Document doc) { this.doc = doc; }

        /// <summary>Adds a floating picture to the document.</summary>
        public Shape AddPicture(string fileName, ref object left, ref object top, ref object width, ref object height, ref object linkToFile, ref object saveWithDocument, ref object anchor)
        {
            var shape = new Shape { Name = Shape.NameOf(fileName) };
            doc.FloatingShapes.Add(shape);
            return shape;
        }
    }

    public class Shape
    {
        internal string Name;
        internal bool Selected;
        internal KSO.KsoZOrderCmd? Order;

        /// <summary>The picture file's name; a file that does not exist is refused.</summary>
        internal static string NameOf(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("The picture file does not exist.", fileName);
            return fileName.Substring(fileName.LastIndexOfAny(new[] { '/', '\\' }) + 1);
        }

        public void Select(KSO.KsoTriState replace) { Selected = true; }

        public void ZOrder(KSO.KsoZOrderCmd zOrderCmd) { Order = zOrderCmd; }
    }
}
