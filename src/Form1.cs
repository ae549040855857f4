/*
 * Drives a WPS word-processor instance through COM from two buttons. One button builds a demo
 * document with text, an image and tables; the other fills a report table from a SQL Server query.
 * Every helper works on the shared WPSApp field, and most of them act on its current Selection, so
 * each call depends on where the previous call left the cursor and the order of calls matters.
 * Most table helpers come in pairs: one takes a Table object, the other takes a 1-based index into
 * the active document's Tables and forwards to the first. Each click assigns a new WPS application
 * to WPSApp, and closing the form quits only the instance WPSApp refers to at that moment.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using WPS;

namespace WPSTest
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        private void btnCreateDocument_Click(object sender, EventArgs e)
        {
            object missing = System.Reflection.Missing.Value;

            //create new instance of WPS
            WPSApp = new WPS.Application();
            WPSApp.Visible = true;

            //create new empty document
            // Missing.Value omits the optional template argument, so the default template is used.
            WPSApp.Documents.Add(ref missing, false, 0, true);

            // The font is set on the selection before the heading text is inserted at it.
            SetFont("华文细黑", 20);
            WPSApp.Selection.InsertAfter("使用 WPS 导出报表示例");
            // Moving to the start of the line means "是的" lands ahead of the heading that was just
            // inserted; the cursor is then sent to the line end.
            MoveToLineHome();
            WPSApp.Selection.InsertAfter("是的");
            MoveToLineEnd();

            // The image is read from the executable's folder and placed at 25,25 with a 25 by 25
            // size by the one-argument overload.
            InsertImage(System.Windows.Forms.Application.StartupPath + @"\redhat.jpg"); 
            // Range(0,0) puts a 3x5 table at the very start of the document. Range(20,20) is a
            // character offset, so where the second table lands depends on the text before it.
            // Tables are numbered by their position, so the indices 1 and 2 used below follow from
            // these placements.
            InsertTable(WPSApp.ActiveDocument.Range(0, 0), 3, 5);
            InsertTable(WPSApp.ActiveDocument.Range(20, 20), 3, 3);
            MoveToCell(1, 2, 2);
            MoveToDownCell(1);
            // Arguments are table 2, from row 1 column 2 to row 1 column 3; traced through
            // MergeTableCells this extends right by 1 character and down by 0 lines, then merges.
            MergeCells(2, 1, 2, 1, 3);

            // Replaces the text of whatever is selected after the merge.
            WPSApp.Selection.Range.Text = "这是什么";

            // Table 2, row 1, column 2, characters 1 to 2: the cursor moves right by 0, then the
            // selection extends over 2 characters. UnSelection then steps left one character
            // without extending, and DeleteText clears the next two characters.
            SelectCellInnerText(2, 1, 2, 1, 2);
            UnSelection();
            DeleteText(2);


            // Selects cell (1,1) of table 1 so the next line overwrites that cell's text.
            MoveToTable(1);
            WPSApp.Selection.Range.Text = "超大因扎吉";

            // Marks the first two rows of table 1 as heading rows.
            SetRepeatTitle(1, 2);
        }

        

        private void btnTestReport_Click(object sender, EventArgs e)
        {
            BuilderReport();
        }

        private void BuilderReport()
        {
            DataSet dataSet = new DataSet();
            string strSql = "SELECT * FROM [Customers] ";
            SqlConnection conn = new SqlConnection();
            // The connection string comes from application settings. Fill opens and closes the
            // connection itself when it is closed.
            conn.ConnectionString = Properties.Settings.Default.EntLibQuickStartsConnectionString;
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = strSql;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(dataSet);


            object missing = System.Reflection.Missing.Value;

            //create new instance of WPS
            WPSApp = new WPS.Application();
            WPSApp.Visible = true;         

            //create new empty document
            WPSApp.Documents.Add(ref missing, false, 0, true);
            
            // The title is centred and followed by a paragraph break; the TypeParagraph below adds
            // a second break.
            InsertTextBefore("客户报表", "华文细黑", 20, WpsParagraphAlignment.wpsAlignParagraphCenter, true);

            TypeParagraph();

            // Resets the font to 宋体 12 so the table does not take on the 20-point title font.
            SetFontDefault();
            Table table1 = InsertTable(2, 5);
            // The header row of table 1 is merged across all five columns, which leaves row 1 with
            // a single cell; that is why the title text goes to cell (1,1).
            MergeCells(1, 1, 1, 1, 5);
            SetCellText(table1, 1, 1, "详细表单");
            SetCellText(table1, 2, 1, "Name");
            SetCellText(table1, 2, 2, "Address");
            SetCellText(table1, 2, 3, "City");
            SetCellText(table1, 2, 4, "Country");
            SetCellText(table1, 2, 5, "PostalCode");

            // Copies at most five records. With fewer rows the loop stops early, and with zero
            // rows only the two header rows remain.
            for (int i = 0; i < 5 && i < dataSet.Tables[0].Rows.Count; i++)
            {
                // Each pass selects the last cell and adds one row, so the table grows by one row
                // per record. Row 3 + i addresses the new row: i = 0 gives row 3.
                MoveToTableEndCell(1);
                InsertRows(1);
                int table = 1;
                int row = 3 + i;
                // Columns are read by ordinal 0 to 4, so the query result needs at least five
                // columns.
                string[] a = new string[]{dataSet.Tables[0].Rows[i][0].ToString(),dataSet.Tables[0].Rows[i][1].ToString(),dataSet.Tables[0].Rows[i][2].ToString()
                ,dataSet.Tables[0].Rows[i][3].ToString(),dataSet.Tables[0].Rows[i][4].ToString()};
                SetRowInnerText(table, row, a);
            }
        }

        private void UnSelection()
        {
            // Moves one character left without extending the selection.
            WPSApp.Selection.MoveLeft(WpsUnits.wpsCharacter, 1, WpsMovementType.wpsMove);
        }

        private void TypeParagraph()
        {
            // Going to the line end first makes the paragraph break follow the whole line rather
            // than split it at the cursor.
            MoveToLineEnd();
            WPSApp.Selection.TypeParagraph();
        }

        private void ParagraphAlignment(WpsParagraphAlignment paragraphAlignment)
        {
            WPSApp.Selection.ParagraphFormat.Alignment = paragraphAlignment;
        }

        private void SetAlignment(WpsParagraphAlignment alignment)
        {
            WPSApp.Selection.ParagraphFormat.Alignment = alignment;
        }

        private void InsertTextBefore(string text)
        {
            WPSApp.Selection.InsertBefore(text);
        }

        private void InsertTextBefore(string text, string fontName)
        {
            WPSApp.Selection.InsertBefore(text);
            SetFontName(fontName);
        }

        private void InsertTextBefore(string text, int fontSize)
        {
            WPSApp.Selection.InsertBefore(text);
            SetFontSize(fontSize);
        }

        private void InsertTextBefore(string text, string fontName, int fontSize)
        {
            InsertTextBefore(text, fontName, fontSize, WpsParagraphAlignment.wpsAlignParagraphLeft, false);
        }

        private void InsertTextBefore(string text, string fontName, int fontSize, WpsParagraphAlignment alignment)
        {
            InsertTextBefore(text, fontName, fontSize, alignment, false);
        }

        /// <summary>
        /// Text is inserted first, then font and alignment are applied to the selection, and an
        /// optional paragraph break comes last.
        /// </summary>
        private void InsertTextBefore(string text, string fontName, int fontSize, WpsParagraphAlignment alignment, bool newLine)
        {
            WPSApp.Selection.InsertBefore(text);
            SetFont(fontName, fontSize);
            SetAlignment(alignment);
            if(newLine)
            {
                TypeParagraph();
            }
        }

        private void InsertTextAfter(string text)
        {
            WPSApp.Selection.InsertAfter(text);
        }


        private void SetText(string text)
        {
            WPSApp.Selection.Text = text;
        }

        private void DissableStyle()
        {
            // A value of 0 switches off bold, italic and subscript on the selection.
            WPSApp.Selection.Font.Bold=0;
            WPSApp.Selection.Font.Italic = 0;
            WPSApp.Selection.Font.Subscript = 0;
        }

        private void SetFontSize(int size)
        {
            WPSApp.Selection.Font.Size=size;
        }

        private void SetFontName(string name)
        {
            WPSApp.Selection.Font.Name=name;
        }

        private void SetFont(string name,int size)
        {
            SetFontName(name);
            SetFontSize(size);
        }

        private void SetFontDefault()
        {
            SetFontName("宋体");
            SetFontSize(12);
        }

        private void DeleteText(int num)
        {
            // Extends the selection num characters to the right of the cursor and clears it; num =
            // 2 removes two characters.
            WPSApp.Selection.MoveRight(WpsUnits.wpsCharacter, num, WpsMovementType.wpsExtend);
            WPSApp.Selection.Range.Text = "";
        }


        private void InsertPageBreak()
        {
            WPSApp.Selection.InsertBreak(WpsBreakType.wpsPageBreak);
        }

        //MoveTo
        private int MoveToStoryEnd()
        {
            // Each MoveTo helper returns the int result of the underlying Selection call
            // unchanged.
            return WPSApp.Selection.EndKey(WpsUnits.wpsStory, WpsMovementType.wpsMove);
        }

        private int MoveToLineEnd()
        {
            return WPSApp.Selection.EndKey(WpsUnits.wpsLine, WpsMovementType.wpsMove);
        }

        private int MoveToLineEndEx()
        {
            return WPSApp.Selection.EndKey(WpsUnits.wpsLine, WpsMovementType.wpsExtend);
        }

        private int MoveToLineHome()
        {
            return WPSApp.Selection.HomeKey(WpsUnits.wpsLine, WpsMovementType.wpsMove);
        }

        private int MoveToStoryHome()
        {
            return WPSApp.Selection.HomeKey(WpsUnits.wpsStory, WpsMovementType.wpsMove);
        }

        private int MoveToBeforeLine(int count)
        {
            return WPSApp.Selection.MoveUp(WpsUnits.wpsLine, count, WpsMovementType.wpsMove);
        }

        private int MoveToAfterLine(int count)
        {
            return WPSApp.Selection.MoveDown(WpsUnits.wpsLine, count, WpsMovementType.wpsMove);
        }

        private int MoveToBeforeParagraph(int count)
        {
            return WPSApp.Selection.MoveUp(WpsUnits.wpsParagraph, count, WpsMovementType.wpsMove);
        }

        private int MoveToAfterParagraph(int count)
        {
            return WPSApp.Selection.MoveDown(WpsUnits.wpsParagraph, count, WpsMovementType.wpsMove);
        }

        private Table InsertTable(Range range, int rows, int columns)
        {
            object missing = System.Reflection.Missing.Value;
            // The two trailing optional arguments are passed as Missing so their defaults apply;
            // the table is created over the given range.
            return WPSApp.Selection.Tables.Add(range, rows, columns, ref missing, ref missing);
        }

        private Table InsertTable(int rows, int columns)
        {
            // Creates the table at the current selection's range.
            return InsertTable(WPSApp.Selection.Range, rows, columns);
        }

        private void MoveToTable(int table)
        {
            WPSApp.ActiveDocument.Tables.Item(table).Cell(1, 1).Range.Select();
        }

        private void MoveToCell(int ntable, int nRow, int nColumn)
        {
            WPSApp.ActiveDocument.Tables.Item(ntable).Cell(nRow, nColumn).Range.Select();
        }

        private void MoveToCell(Table table, int nRow, int nColumn)
        {
            table.Cell(nRow, nColumn).Range.Select();
        }

        private void MoveToRow(Table table, int nRow)
        {
            table.Rows.Item(nRow).Range.Select();
        }

        private void MoveToRow(int tableIndex, int nRow)
        {
            Table table = WPSApp.ActiveDocument.Tables.Item(tableIndex);
            MoveToRow(table, nRow);
        }

        private void MoveToRightCell(int count)
        {
            WPSApp.Selection.MoveRight(WpsUnits.wpsCell, count, WpsMovementType.wpsMove);
        }

        private void MoveToLeftCell(int count)
        {
            WPSApp.Selection.MoveLeft(WpsUnits.wpsCell, count, WpsMovementType.wpsMove);
        }

        private void MoveToDownCell(int count)
        {
            // Counts lines, while MoveToUpCell counts rows.
            WPSApp.Selection.MoveDown(WpsUnits.wpsLine, count, WpsMovementType.wpsMove);
        }

        private void MoveToUpCell(int count)
        {
            WPSApp.Selection.MoveUp(WpsUnits.wpsRow, count, WpsMovementType.wpsMove);
        }
        
        private string GetCellText(int tableIndex, int introw, int intcol)
        {
           // Returns the cell text only when Range.Text is a string, and an empty string
           // otherwise; the table and cell are looked up twice.
           if(WPSApp.ActiveDocument.Tables.Item(tableIndex).Cell(introw,intcol).Range.Text is string)
           {
               return WPSApp.ActiveDocument.Tables.Item(tableIndex).Cell(introw, intcol).Range.Text;
           }
           return string.Empty;
        }

        private void SetCellText(int tableIndex, int row, int col, string text)
        {
            WPSApp.ActiveDocument.Tables.Item(tableIndex).Cell(row, col).Range.Text = text;
        }
        private void SetCellText(Table table, int row, int col, string text)
        {
            table.Cell(row, col).Range.Text = text;
        }

        private void MergeTableCells(Table table, int startRIdx, int startCIdx, int endRIdx, int endCIdx)
        {
            MoveToCell(table, startRIdx, startCIdx);
            // Starting from the first cell, extends right by endCIdx - startCIdx characters and
            // down by endRIdx - startRIdx lines, then merges the selected cells. For (1,1) to
            // (1,5) that is 4 steps right and 0 down.
            WPSApp.Selection.MoveRight(WpsUnits.wpsCharacter, endCIdx - startCIdx, WpsMovementType.wpsExtend);
            WPSApp.Selection.MoveDown(WpsUnits.wpsLine, endRIdx - startRIdx, WpsMovementType.wpsExtend);
            WPSApp.Selection.Cells.Merge();
        }

        private void MergeCells(int tableIndex, int startRIdx, int startCIdx, int endRIdx, int endCIdx)
        {
            Table table = WPSApp.ActiveDocument.Tables.Item(tableIndex);
            MergeTableCells(table, startRIdx, startCIdx, endRIdx, endCIdx);
        }

        private void SelectCellInnerText(Table table, int nRow, int Column, int txtStartIdx, int txtEndIdx)
        {
            MoveToCell(table, nRow, Column);

            // The character counts below start from the position this step leaves.
            WPSApp.Selection.MoveLeft(WpsUnits.wpsCharacter, 1, WpsMovementType.wpsMove);
            // Skips the first txtStartIdx - 1 characters, then extends over txtStartIdx through
            // txtEndIdx; for (2, 3) it moves 1 and then selects 2 characters.
            WPSApp.Selection.MoveRight(WpsUnits.wpsCharacter, txtStartIdx - 1, WpsMovementType.wpsMove);
            WPSApp.Selection.MoveRight(WpsUnits.wpsCharacter, txtEndIdx - txtStartIdx + 1, WpsMovementType.wpsExtend);
        }

        private void SelectCellInnerText(int tableIndex, int nRow, int Column, int txtStartIdx, int txtEndIdx)
        {
            Table table = WPSApp.ActiveDocument.Tables.Item(tableIndex);
            SelectCellInnerText(table, nRow, Column, txtStartIdx, txtEndIdx);
        }

        private void SetRepeatTitle(int tableIndex, int firstTableRows)
        {
             MoveToCell(tableIndex, 1, 1);

             // Extends right by column count minus one and down by firstTableRows minus one; with
             // 5 columns and 2 rows that is 4 right and 1 down, covering the first two rows.
             WPSApp.Selection.MoveRight(WpsUnits.wpsCharacter, WPSApp.ActiveDocument.Tables.Item(tableIndex).Columns.Count-1, WpsMovementType.wpsExtend);
             WPSApp.Selection.MoveDown(WpsUnits.wpsLine, firstTableRows - 1, WpsMovementType.wpsExtend);

             // HeadingFormat = 1 marks the selected rows as heading rows.
             WPSApp.Selection.Rows.HeadingFormat = 1;

             // Moves the cursor to the end of the document afterwards.
             MoveToStoryEnd();
        }

        private void InsertRows(int numOfRows)
        {
            // The count is boxed because InsertRows takes its argument by ref.
            object rows = numOfRows;
            WPSApp.Selection.InsertRows(ref rows);
        }

        private void MoveToTableEndCell(Table table)
        {
            // The last cell is at (Rows.Count, Columns.Count).
            MoveToCell(table, table.Rows.Count, table.Columns.Count);
        }

        private void MoveToTableEndCell(int tableIndex)
        {
            Table table = WPSApp.ActiveDocument.Tables.Item(tableIndex);
            MoveToTableEndCell(table);
        }
        
        private void SetRowInnerText(Table table, int row, string[] text)
        {
            // Cell columns are 1-based and the array is 0-based: column i receives text[i - 1], so
            // column 1 gets text[0].
            for (int i = 1; i <= text.Length; i++)
            {
                MoveToCell(table, row, i);
                SetText(text[i - 1]);
            }
        }

        private void SetRowInnerText(int tableIndex, int row, string[] text)
        {
            Table table = WPSApp.ActiveDocument.Tables.Item(tableIndex);
            SetRowInnerText(table, row, text);
        }

        private void InsertImage(string fileName, int lleft,int ltop,int lwidth,int lheight)
        {
            // The ints are boxed because AddPicture takes them by ref; the remaining optional
            // arguments are passed as Missing.
            object left = lleft;
            object top = ltop;
            object width = lwidth;
            object height = lheight;
            object missing = System.Reflection.Missing.Value; ;

            WPS.Shape shape = WPSApp.ActiveDocument.Shapes.AddPicture(fileName, ref left, ref top, ref width, ref height, ref missing, ref missing, ref missing);
            // The new picture is selected and then sent behind the text.
            shape.Select(KSO.KsoTriState.ksoCTrue);
            shape.ZOrder(KSO.KsoZOrderCmd.ksoSendBehindText);
        }

        private void InsertImage(string fileName)
        {
            InsertImage(fileName, 25, 25, 25, 25);
        }
        //CloseWPS
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            //close all
            object missing = System.Reflection.Missing.Value;
            // Passing false to Quit closes WPS without saving changes.
            object saveChanges = false;

            //close WPS
            if (WPSApp != null)
            {
                WPSApp.Quit(ref saveChanges, ref missing, ref missing);
                // Releases the COM reference after quitting.
                if (Marshal.IsComObject(WPSApp))
                    Marshal.ReleaseComObject(WPSApp);
            }

            // Clearing the field means a later close will not call Quit on the same instance
            // again.
            WPSApp = null;
        }
    }
}
