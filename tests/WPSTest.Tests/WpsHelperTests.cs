/*
 * Exercises WpsHelper against a scripted word processor by driving its editing, formatting, table,
 * header/footer and picture calls, then comparing the printed document text. Each test builds its
 * own helper and ends by disposing it through Run.Printed, whose returned printout is the only
 * view of the final document. Tests never share a helper, so the cursor state each one sets up
 * stays local to it.
 */
using System;
using System.IO;
using WPS;
using Xunit;

namespace WPSTest.Tests
{
    public class WpsHelperTests
    {
        /// <summary>
        /// Starts a hidden application (false) and opens one document; it is the common setup for
        /// every test except the visibility test.
        /// </summary>
        private static WpsHelper NewDocument()
        {
            var wps = WpsHelper.CreateWpsApplication(false);
            wps.CreateDocument();
            return wps;
        }

        /// <summary>Quits the helper's word processor and returns the body story it printed.</summary>
        private static string Body(WpsHelper wps)
        {
            // Cuts the printout at the page header marker so header and footer text never reaches
            // the assertions, then strips the first document heading. If the marker were absent,
            // IndexOf would return -1 and Substring would throw.
            string printed = Run.Printed(wps.Dispose);
            return printed.Substring(0, printed.IndexOf("=== page header ===")).Replace("=== document 1 ===\n", "");
        }

        [Fact]
        public void CreatesAVisibleWordProcessorAndQuitsIt()
        {
            var wps = WpsHelper.CreateWpsApplication(true);
            var app = wps.WpsApp;
            // Passing true must make the application visible, and CreateDocument must return the
            // very object the application reports as active.
            Assert.True(app.Visible);
            Assert.Same(wps.CreateDocument(), app.ActiveDocument);
            wps.InsertTextBefore("文档");

            // Dispose runs inside Run.Printed so the document is captured as it closes; afterwards
            // both the active document and WpsApp read null.
            string printed = Run.Printed(wps.Dispose);

            Assert.StartsWith("=== document 1 ===\n文档\n", printed);
            Assert.Null(app.ActiveDocument);
            Assert.Null(wps.WpsApp);
        }

        [Fact]
        public void DisposingTwiceDoesNotThrow()
        {
            var wps = NewDocument();
            // The first Dispose goes through Run.Printed to capture its output; the second direct
            // call must return quietly on an already released helper.
            Run.Printed(wps.Dispose);
            wps.Dispose();
        }

        [Fact]
        public void WritesText()
        {
            var wps = NewDocument();
            // The calls after this one cover each InsertTextBefore overload, from text alone up to
            // font, size, alignment and bold.
            wps.InsertTextBefore("标题", "黑体", 16, WpsParagraphAlignment.wpsAlignParagraphCenter, true);
            wps.InsertTextBefore("a");
            wps.InsertTextBefore("b", "宋体");
            wps.InsertTextBefore("c", 9);
            wps.InsertTextBefore("d", "宋体", 9);
            wps.InsertTextBefore("e", "宋体", 9, WpsParagraphAlignment.wpsAlignParagraphRight);
            wps.InsertTextAfter("X");
            wps.SetText("Y");
            wps.UnSelection();
            wps.DeleteText(2);
            wps.MoveToLineEnd();
            wps.TypeParagraph(2);
            wps.InsertPageBreak();
            wps.InsertDateTime();
            wps.TypeParagraph();
            wps.InsertDateTime("yyyy-MM-dd");

            // The expected text shows that InsertDateTime without a format writes MM/dd/yyyy,
            // while the second call uses the format it is given.
            Assert.Equal("标题\necba\n\n[page break]\n" + DateTime.Today.ToString("MM/dd/yyyy") + "\n" + DateTime.Today.ToString("yyyy-MM-dd") + "\n", Body(wps));
        }

        [Fact]
        public void FormatsTheSelection()
        {
            var wps = NewDocument();
            var font = wps.WpsApp.Selection.Font;
            wps.InsertTextBefore("x");
            wps.SetFont("黑体", 16);
            wps.SetFontFormat(true, true);
            wps.SetFontColor(WpsColor.wpsColorRed);
            wps.SetAlignment(WpsParagraphAlignment.wpsAlignParagraphCenter);
            Assert.Equal(new object[] { "黑体", 16f, 1, 1, WpsColor.wpsColorRed }, new object[] { font.Name, font.Size, font.Bold, font.Italic, font.Color });

            wps.DissableStyle();
            Assert.Equal(new[] { 0, 0, 0 }, new[] { font.Bold, font.Italic, font.Subscript });

            wps.DefaultFontName = "楷体";
            wps.DefaultFontSize = 14;
            wps.SetFontDefaultName();
            wps.SetFontDefaultSize();
            Assert.Equal("楷体 14", font.Name + " " + font.Size);

            // ClearFormat drops the defaults set just above and returns to 宋体 at 10.5.
            wps.ClearFormat();
            font = wps.WpsApp.Selection.Font;
            Assert.Equal("宋体 10.5", font.Name + " " + font.Size);
            wps.ParagraphAlignment(WpsParagraphAlignment.wpsAlignParagraphRight);
            Assert.Equal(WpsParagraphAlignment.wpsAlignParagraphRight, wps.WpsApp.Selection.ParagraphFormat.Alignment);

            wps.InsertTable(2, 2);
            wps.SetRowFont(1, 1);
            wps.SetFontName("黑体");
            wps.SetRowFont(1, 1, true, false);
            font = wps.WpsApp.Selection.Font;
            Assert.Equal("黑体 1 0", font.Name + " " + font.Bold + " " + font.Italic);
            wps.SetRowFont(1, 2, new FontClass { Italic = 1 });
            Assert.Equal(1, wps.WpsApp.Selection.Font.Italic);
            // SetRowFont without a FontClass resets italic that the previous call turned on.
            wps.SetRowFont(1, 2);
            Assert.Equal(0, wps.WpsApp.Selection.Font.Italic);
        }

        [Fact]
        public void SetFontDefaultKeepsTheDefaultFont()
        {
            var wps = NewDocument();
            wps.DefaultFontName = "楷体";
            wps.SetFontDefault();
            var font = wps.WpsApp.Selection.Font;
            Assert.Equal("楷体 12", font.Name + " " + font.Size);
        }

        [Fact]
        public void MovesTheCursor()
        {
            var wps = NewDocument();
            wps.InsertTextBefore("一");
            wps.MoveToLineEnd();
            wps.TypeParagraph();
            wps.InsertTextBefore("二");
            wps.MoveToLineEnd();
            wps.TypeParagraph();
            wps.InsertTextBefore("三");

            // The returned counts are pinned here exactly as the helper reports them for these
            // three paragraphs.
            Assert.Equal(4, wps.MoveToStoryHome());
            Assert.Equal(5, wps.MoveToStoryEnd());
            wps.MoveToBeforeLine(1);
            wps.InsertTextBefore("A");
            wps.MoveToLineEnd();
            wps.InsertTextBefore("B");
            wps.MoveToBeforeParagraph(1);
            wps.InsertTextBefore("C");
            Assert.Equal(2, wps.MoveToAfterParagraph(2));
            wps.InsertTextBefore("D");
            Assert.Equal(0, wps.MoveToAfterLine(1));
            wps.MoveToLineHome();
            wps.InsertTextBefore("E");
            wps.MoveToLineEndEx();
            wps.SetText("F");

            // "C" lands at the start of paragraph one, and "F" replaces the whole third line after
            // MoveToLineEndEx.
            Assert.Equal("C一\nA二B\nF\n", Body(wps));
        }

        [Fact]
        public void WritesTables()
        {
            var wps = NewDocument();
            var table = wps.InsertTable(3, 3);
            wps.SetCellText(1, 1, 1, "a");
            wps.SetCellText(table, 1, 2, "b");
            wps.MoveToTable(1);
            // From cell (1,1), moving right two cells reaches (1,3) for "c", down reaches (2,3)
            // for "d", and left reaches (2,2) for "e".
            wps.MoveToRightCell(2);
            wps.SetText("c");
            wps.MoveToDownCell(1);
            wps.SetText("d");
            wps.MoveToLeftCell(1);
            wps.SetText("e");
            wps.MoveToUpCell(1);
            wps.MoveToLineEnd();
            wps.InsertTextAfter("!");
            wps.MoveToCell(1, 2, 1);
            wps.SetText("f");
            wps.SetRowInnerText(1, 3, new[] { "x", "y", "z" });
            wps.MoveToTableEndCell(1);
            wps.InsertRows(1);
            wps.SetRowInnerText(table, 4, new[] { "g", "h", "i" });
            wps.MoveToTableEndCell(table);
            wps.InsertRows(1);
            wps.MoveToCell(table, 5, 1);
            wps.SetText("j");
            // Arguments are table, start row, start column, end row, end column, so row 3 cells 1
            // and 2 become one cell "xy", which then gets "<" in front.
            wps.MergeCells(1, 3, 1, 3, 2);
            wps.MoveToRow(1, 3);
            wps.InsertTextBefore("<");
            wps.MoveToRow(table, 2);
            wps.InsertTextBefore(">");
            // Row 2 cells 2 and 3, holding "e" and "d", merge into "ed"; character 1 of it is then
            // replaced to give "Ed".
            wps.MergeTableCells(table, 2, 2, 2, 3);
            wps.SelectCellInnerText(1, 2, 2, 1, 1);
            wps.SetText("E");
            wps.SelectCellInnerText(table, 4, 1, 1, 1);
            wps.SetText("G");
            // Marking row 1 as a repeated title row is what adds "(heading row)" to the first
            // table line.
            wps.SetRepeatTitle(1, 1);

            // GetCellText returns the cell's raw range text, which ends with the cell end mark
            // "\r\a".
            Assert.Equal("a\r\a", wps.GetCellText(1, 1, 1));
            Assert.Equal("b!\r\a", wps.GetCellText(1, 1, 2));
            Assert.Equal(
                "| a | b! | c | (heading row)\n" +
                "| >f | Ed |\n" +
                "| <xy | z |\n" +
                "| G | h | i |\n" +
                "| j |  |  |\n\n", Body(wps));
        }

        [Fact]
        public void MergeCellsSpansCellsThatHoldText()
        {
            var wps = NewDocument();
            wps.InsertTable(1, 3);
            wps.SetCellText(1, 1, 2, "abc");
            // Merging all three cells of row 1 keeps "abc" from cell 2 as the single cell's text.
            wps.MergeCells(1, 1, 1, 1, 3);
            Assert.Equal("| abc |\n\n", Body(wps));
        }

        [Fact]
        public void SelectCellInnerTextSelectsFromStartToEnd()
        {
            var wps = NewDocument();
            wps.InsertTable(1, 1);
            wps.SetCellText(1, 1, 1, "abcd");
            // Character positions are 1-based and inclusive, so 2 to 3 selects "bc" in "abcd",
            // which is replaced to give "aXd".
            wps.SelectCellInnerText(1, 1, 1, 2, 3);
            wps.SetText("X");
            Assert.Equal("aXd\r\a", wps.GetCellText(1, 1, 1));
        }

        [Fact]
        public void WritesHeaderFooterAndPageFields()
        {
            var wps = NewDocument();
            wps.InsertTextBefore("正文");
            wps.CurrentPageHeader();
            wps.InsertTextBefore("页眉");
            wps.CurrentPageFooter();
            wps.AddFieldPage();
            wps.InsertTextBefore("/");
            wps.MoveToLineEnd();
            wps.AddFieldNumPages();
            // MainDocument puts the cursor back at the start of the body, so "首" goes before "正文".
            wps.MainDocument();
            wps.InsertTextBefore("首");

            // The PAGE and NUMPAGES fields print as braces in the footer, with the typed "/"
            // between them.
            Assert.EndsWith("首正文\n=== page header ===\n页眉\n=== page footer ===\n{PAGE}/{NUMPAGES}\n", Run.Printed(wps.Dispose));
        }

        [Fact]
        public void InsertsPictures()
        {
            string picture = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReportIco.jpg");
            var wps = NewDocument();
            wps.InsertImage(picture);
            wps.InsertImage(picture, 10, 10, 50, 50);
            wps.InsertTextBefore("a");
            wps.MoveToLineEnd();
            wps.AddPicture(picture);
            wps.InsertTextBefore("b");

            // Both InsertImage calls print as floating pictures behind the text, after the body
            // line, while AddPicture sits inline between "a" and "b".
            Assert.Equal("a[picture ReportIco.jpg]b\n[floating picture ReportIco.jpg, behind text]\n[floating picture ReportIco.jpg, behind text]\n", Body(wps));
        }

        [Fact]
        public void FieldsAndPicturesGoIntoTheirOwnHelpersDocument()
        {
            string picture = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReportIco.jpg");
            var first = NewDocument();
            var second = NewDocument();
            first.AddFieldPage();
            first.AddFieldNumPages();
            first.AddPicture(picture);

            // The fields and picture added through the first helper appear only in its own
            // printout; the second helper's document stays a single empty paragraph.
            Assert.Equal("{PAGE}{NUMPAGES}[picture ReportIco.jpg]\n", Body(first));
            Assert.Equal("\n", Body(second));
        }
    }
}
