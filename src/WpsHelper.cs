using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using KSO;
using WPS;

namespace WPSTest
{
    /// <summary>
    /// WpsHelper helps operate Wps by its own object model. 
    /// </summary>
	public class WpsHelper
	{
		/// <summary>
		/// Constructor. Accept a bool to control whether show WPS application window or not. 
		/// </summary>
		/// <param name="visible">Visible state</param>
		private WpsHelper(bool visible)
		{
		    // Each helper starts its own WPS application object, so every call to
		    // CreateWpsApplication opens another word processor instance.
		    WpsApp = new WPS.ApplicationClass();
			WpsApp.Visible = visible;
		}

		#region Fields & Properties

		private WPS.Application _WpsApp;

		/// <summary>
		/// WPS application object 
		/// </summary>
		public WPS.Application WpsApp
		{
			get { return _WpsApp; }
			private set { _WpsApp = value; }
		}

		/// <summary>
		/// Passed by reference for optional COM parameters so the word processor applies its own
		/// defaults.
		/// </summary>
		private object missingValue = System.Type.Missing;

		private string _defaultFontName = "宋体";

		/// <summary>
		/// Default font name. The default value is 宋体. 
		/// </summary>
		public string DefaultFontName
		{
			get { return _defaultFontName; }
			set { this._defaultFontName = value; }
		}

		private int _defaultFontSize = 12;

		/// <summary>
		/// Default font size. The default value is 12. 
		/// </summary>
		public int DefaultFontSize
		{
			get { return _defaultFontSize; }
			set { _defaultFontSize = value; }
		}

		#endregion

		
		/// <summary>
		/// Create an application. 
		/// </summary>
		/// <param name="visible">Control whether display the application window.</param>
		/// <returns>return the helper object</returns>
		public static WpsHelper CreateWpsApplication(bool visible)
		{
			// Each call makes a new helper; an earlier helper's WPS application keeps running until
			// its Dispose is called.
			return new WpsHelper(visible);
		}

		/// <summary>
		/// Create a wps document
		/// </summary>
		/// <returns>return the Wps document object</returns>
		public WPS.Document CreateDocument()
		{
			// The new document becomes the active document, which the table, cell and shape
			// methods below all reach through ActiveDocument.
			return WpsApp.Documents.Add(ref missingValue, false, 0, true);
		}

		/// <summary>
		/// Quit wps application. 
		/// </summary>
		public void Dispose()
		{
			// Quit is told not to save, so any report left open is discarded without a prompt.
			object wpsSaveChanges = false;
			if (WpsApp != null)
			{
				WpsApp.Quit(ref wpsSaveChanges, ref missingValue, ref missingValue);
				if (Marshal.IsComObject(WpsApp))
					Marshal.ReleaseComObject(WpsApp);
			}

			// Cleared so the property no longer hands out the released COM object.
			WpsApp = null;


		}

		/// <summary>
		/// Unselect
		/// </summary>
		public void UnSelection()
		{
			// Moving left by one character collapses the selection to its start, so typing
			// afterwards no longer replaces the selected text.
			WpsApp.Selection.MoveLeft(WpsUnits.wpsCharacter, 1, WpsMovementType.wpsMove);
		}

		/// <summary>
		/// Type an empty paragraph
		/// </summary>
		public void TypeParagraph()
		{
			WpsApp.Selection.TypeParagraph();
		}

		/// <summary>
		/// Type  some empty paragraphs
		/// </summary>
		/// <param name="count">Count of empty paragraphs</param>
		public void TypeParagraph(int count)
		{
			for (int i = 0; i < count; i++)
				WpsApp.Selection.TypeParagraph();
		}

		/// <summary>
		/// Set paragraph alignment style.
		/// </summary>
		/// <param name="paragraphAlignment">The WpsParagraphAlignment  style want to change. </param>
		public void ParagraphAlignment(WPS.WpsParagraphAlignment paragraphAlignment)
		{
			WpsApp.Selection.ParagraphFormat.Alignment = paragraphAlignment;
		}

		/// <summary>
		/// Set alignment style.
		/// </summary>
		/// <param name="alignment">The wpsAlignment  style want to change. </param>
		public void SetAlignment(WPS.WpsParagraphAlignment alignment)
		{
			WpsApp.Selection.ParagraphFormat.Alignment = alignment;
		}

		/// <summary>
		/// Insert current date/time
		/// </summary>
		public void InsertDateTime()
		{
			// Fixed US month/day/year format; use the overload below to pick another pattern.
			WpsApp.Selection.InsertDateTime("MM/DD/YYYY", false, false, WpsDateLanguage.wpsEnglishUS, WpsCalendarTypeBi.wpsCalendarTypeBidi);
		}

		/// <summary>
		/// Insert current date/time
		/// </summary>
		public void InsertDateTime(string dateTimeFormat)
		{
			WpsApp.Selection.InsertDateTime(dateTimeFormat, false, false, WpsDateLanguage.wpsEnglishUS, WpsCalendarTypeBi.wpsCalendarTypeBidi);
		}

		/// <summary>
		/// Insert some characters before current selection.
		/// </summary>
		/// <param name="text">The characters want to insert</param>
		public void InsertTextBefore(string text)
		{
			WpsApp.Selection.InsertBefore(text);
		}

		/// <summary>
		/// Insert some characters and change font.
		/// </summary>
		/// <param name="text">The characters want to insert</param>
		/// <param name="fontName">The font name want to change to</param>
		public void InsertTextBefore(string text, string fontName)
		{
			// InsertBefore extends the selection over the new text, so the font change below
			// applies to that text.
			WpsApp.Selection.InsertBefore(text);
			SetFontName(fontName);
		}

		/// <summary>
		/// Insert some characters and change font.
		/// </summary>
		/// <param name="text">The characters want to insert</param>
		/// <param name="fontSize">The font size want to change to</param>	
		public void InsertTextBefore(string text, int fontSize)
		{
			WpsApp.Selection.InsertBefore(text);
			SetFontSize(fontSize);
		}

		/// <summary>
		/// Insert characters and change font.
		/// </summary>
		/// <param name="text">The characters want to insert</param>
		/// <param name="fontName">The font name want to change to</param>
		/// <param name="fontSize">The font size want to change to</param>
		public void InsertTextBefore(string text, string fontName, int fontSize)
		{
			// Left alignment and no new paragraph are the defaults used by the shorter overloads.
			InsertTextBefore(text, fontName, fontSize, WpsParagraphAlignment.wpsAlignParagraphLeft, false);
		}

		/// <summary>
		/// Insert characters , change font and alignment style
		/// </summary>
		/// <param name="text">The characters want to insert</param>
		/// <param name="fontName">The font name want to change to</param>
		/// <param name="fontSize">The font size want to change to</param>
		/// <param name="alignment">The alignment will be changed to</param>
		public void InsertTextBefore(string text, string fontName, int fontSize, WPS.WpsParagraphAlignment alignment)
		{
			InsertTextBefore(text, fontName, fontSize, alignment, false);
		}

		/// <summary>
		/// Insert characters , change font and alignment style
		/// </summary>
		/// <param name="text">The characters want to insert</param>
		/// <param name="fontName">The font name want to change to</param>
		/// <param name="fontSize">The font size want to change to</param>
		/// <param name="alignment">The alignment will be changed to</param>
		/// <param name="newLine">Whether to create a new paragraph</param>
		public void InsertTextBefore(string text, string fontName, int fontSize, WPS.WpsParagraphAlignment alignment, bool newLine)
		{
			// The font and alignment below act on the selection, which includes the text just
			// inserted.
			WpsApp.Selection.InsertBefore(text);
			SetFont(fontName, fontSize);
			SetAlignment(alignment);
			if (newLine)
				TypeParagraph();

		}

		/// <summary>
		/// Insert characters after current selection
		/// </summary>
		/// <param name="text">The characters want to insert</param>
		public void InsertTextAfter(string text)
		{
			WpsApp.Selection.InsertAfter(text);
		}

		/// <summary>
		/// Set textual contents of current selection without changing 
		/// font format
		/// </summary>
		/// <param name="text">Textualstring. </param>
		public void SetText(string text)
		{
			// Replaces whatever the selection covers; with a collapsed selection it just inserts
			// at the cursor.
			WpsApp.Selection.Text = text;
		}

		/// <summary>
		/// Unset bold, italic and subscript
		/// </summary>
		public void DissableStyle()
		{
			// The Font properties take 0 or 1 rather than a bool here.
			WpsApp.Selection.Font.Bold = 0;
			WpsApp.Selection.Font.Italic = 0;
			WpsApp.Selection.Font.Subscript = 0;
		}

		/// <summary>
		/// change font size of the current selection
		/// </summary>
		/// <param name="size">the font size want to change to</param>
		public void SetFontSize(int size)
		{
			WpsApp.Selection.Font.Size = size;
		}

		/// <summary>
		/// change font name
		/// </summary>
		/// <param name="name">font name want to change to</param>
		public void SetFontName(string name)
		{
			WpsApp.Selection.Font.Name = name;
		}


		/// <summary>
		/// Change font
		/// </summary>
		/// <param name="name">font name want to change to</param>
		/// <param name="size">font size want to change to</param>
		public void SetFont(string name, int size)
		{
			SetFontName(name);
			SetFontSize(size);
		}

		/// <summary>
		/// Set font to a default value. 
		/// </summary>		
		public void SetFontDefault()
		{
			// ClearFormatting runs first, so the default name and size applied after it stay.
			WpsApp.Selection.ClearFormatting();
			SetFontDefaultName();
			SetFontDefaultSize();
		}

		/// <summary>
		/// Set text style. Include bold and italic format. 
		/// </summary>
		/// <param name="bold">wether font is bold </param>
		/// <param name="italic">wether font is italic</param>
		public void SetFontFormat(bool bold, bool italic)
		{
			WpsApp.Selection.Font.Bold = bold ? 1 : 0;
			WpsApp.Selection.Font.Italic = italic ? 1 : 0;
		}

		/// <summary>
		/// Set font color. 
		/// </summary>
		/// <param name="color">255=red,16711680=blue</param>
		public void SetFontColor(WpsColor color)
		{
			WpsApp.Selection.Font.Color = color;
		}

		/// <summary>
		/// Set font name to default value. 
		/// Firstly you need to set DefaultFontName property
		/// to set font name
		/// </summary>
		public void SetFontDefaultName()
		{
			SetFontName(DefaultFontName);
		}

		
		/// <summary>
		/// Set font size to default value. 
		/// Firstly you need to set DefaultFontSize property
		/// to set the size.
		/// </summary>		
		public void SetFontDefaultSize()
		{
			SetFontSize(DefaultFontSize);
		}

		/// <summary>
		/// Delete some characters from current point
		/// </summary>
		/// <param name="num">The count of characters want to delete</param>
		public void DeleteText(int num)
		{
			// Extends the selection over num characters to the right and then deletes them by
			// emptying the range; zero leaves the selection as it was.
			WpsApp.Selection.MoveRight(WpsUnits.wpsCharacter, num, WpsMovementType.wpsExtend);
			WpsApp.Selection.Range.Text = "";
		}

		/// <summary>
		/// Clear the before setting format, before the setting of format like 
		/// SetFont("", 9), be to use this method.
		/// </summary>
		public void ClearFormat()
		{
			WpsApp.Selection.ClearFormatting();
		}


		/// <summary>
		/// Insert a CTRL+ENTER page break
		/// </summary>
		public void InsertPageBreak()
		{
			WpsApp.Selection.InsertBreak(WpsBreakType.wpsPageBreak);
		}

		/// <summary>
		/// Move to current page's header
		/// </summary>
		public void CurrentPageHeader()
		{
			// Header, footer and main-body switching act on the active window's pane, so the
			// document has to be shown in an active window.
			WpsApp.ActiveWindow.ActivePane.View.SeekView = WpsSeekView.wpsSeekCurrentPageHeader;
		}

		/// <summary>
		/// Move to current page's  footer
		/// </summary>
		public void CurrentPageFooter()
		{
			WpsApp.ActiveWindow.ActivePane.View.SeekView = WpsSeekView.wpsSeekCurrentPageFooter;
		}

		/// <summary>
		/// Move to main body
		/// </summary>
		public void MainDocument()
		{
			WpsApp.ActiveWindow.ActivePane.View.SeekView = WpsSeekView.wpsSeekMainDocument;
		}

		/// <summary>
		/// Insert page numbers
		/// </summary>
		public void AddFieldPage()
		{
            // Inserts a field at the cursor instead of fixed text, so each page shows its own
            // number when rendered.
            WpsApp.Selection.Fields.Add(WpsApp.Selection.Range, WpsFieldType.wpsFieldPage, "", false); 			
		}
		
		/// <summary>
		/// Insert page count
		/// </summary>
		public void AddFieldNumPages()
		{
			WpsApp.Selection.Fields.Add(WpsApp.Selection.Range, WpsFieldType.wpsFieldNumPages, "", false); 			
		}

		/// <summary>
		/// Move to the end character of a story, such as Main body story, Header story or Footer story.
		/// </summary>
		/// <returns></returns>
		public int MoveToStoryEnd()
		{            
			// EndKey returns how far the selection moved; zero means it was already at the end.
			return WpsApp.Selection.EndKey(WpsUnits.wpsStory, WpsMovementType.wpsMove);
		}

		/// <summary>
		/// Move to the end character of current line 
		/// </summary>
		/// <returns></returns>
		public int MoveToLineEnd()
		{
			return WpsApp.Selection.EndKey(WpsUnits.wpsLine, WpsMovementType.wpsMove);
		}

		/// <summary>
		/// Move to the end character of current line and include existing text
		/// </summary>
		/// <returns></returns>
		public int MoveToLineEndEx()
		{
			return WpsApp.Selection.EndKey(WpsUnits.wpsLine,  WpsMovementType.wpsExtend);
		}

		/// <summary>
		/// Move to the front character of current line  
		/// </summary>
		/// <returns></returns>
		public int MoveToLineHome()
		{
			return WpsApp.Selection.HomeKey(WpsUnits.wpsLine, WpsMovementType.wpsMove);  
		}

		/// <summary>
		/// Move to the front character of current story
		/// </summary>
		/// <returns></returns>
		public int MoveToStoryHome()
		{
			return WpsApp.Selection.HomeKey(WpsUnits.wpsStory, WpsMovementType.wpsMove);
		}

		/// <summary>
		/// Move up the current point some lines
		/// </summary>
		/// <param name="count">Count of lines want to move up</param>
		/// <returns></returns>
		public int MoveToBeforeLine(int count)
		{			
			return WpsApp.Selection.MoveUp(WpsUnits.wpsLine, count, WpsMovementType.wpsMove);
		}

		/// <summary>
		/// Move down the current point some lines
		/// </summary>
		/// <param name="count">Count of lines want to move down</param>
		/// <returns></returns>
		public int MoveToAfterLine(int count)
		{
			return   WpsApp.Selection.MoveDown(WpsUnits.wpsLine, count, WpsMovementType.wpsMove);
		}

		/// <summary>
		/// Move up the current point some paragraphs
		/// </summary>
		/// <param name="count">Count of paragraphs want to move up</param>
		/// <returns></returns>
		public int MoveToBeforeParagraph(int count)
		{
			return WpsApp.Selection.MoveUp(WpsUnits.wpsParagraph, count, WpsMovementType.wpsMove);
		}

		/// <summary>
		/// Move down the current point some paragraphs
		/// </summary>
		/// <param name="count">Count of paragraphs want to move down</param>
		/// <returns></returns>
		public int MoveToAfterParagraph(int count)
		{
			return WpsApp.Selection.MoveDown(WpsUnits.wpsParagraph, count, WpsMovementType.wpsMove);
		}

		/// <summary>
		/// Insert table in the current selection
		/// </summary>
		/// <param name="range">Range want to insert. </param>
		/// <param name="rows">Rows count of table. </param>
		/// <param name="columns">Columns count of table.</param>
		/// <returns>return the new table</returns>
		public WPS.Table InsertTable(WPS.Range range, int rows, int columns)
		{
			// missingValue lets the word processor pick the default table behaviour and autofit.
			return WpsApp.Selection.Tables.Add(range, rows, columns, ref missingValue, ref missingValue);
		}

		/// <summary>
		/// Insert table at the current selection
		/// </summary>
		/// <param name="rows">Rows count of table</param>
		/// <param name="columns">Columns count of table</param>
		public WPS.Table InsertTable(int rows, int columns)
		{
			return InsertTable(WpsApp.Selection.Range, rows, columns);
		}
		
       

		/// <summary>
		/// 移动到指定表格第一个单元格
		/// </summary>
		/// <param name="table"></param>
		public void MoveToTable(int table)
		{
			WpsApp.ActiveDocument.Tables.Item(table).Cell(1,1).Range.Select();
		}
		
		/// <summary>
		/// 移动到指定表格指定单元格，表格对象为ActiveDocument's
		/// </summary>
		/// <param name="ntable">索引号为1的就是第一个表格</param>
		/// <param name="nRow">指定单元格</param>
		/// <param name="nColumn">指定单元格列</param>
		public void MoveToCell(int  ntable, int nRow, int nColumn)
		{
			WpsApp.ActiveDocument.Tables.Item(ntable).Cell(nRow, nColumn).Range.Select();
		}

		/// <summary>
		/// 移动到指定表格指定单元格
		/// </summary>
		/// <param name="table"></param>
		/// <param name="nRow">行索引号，是从1开始</param>
		/// <param name="nColumn">列索引号，是从1开始</param>
		public void MoveToCell(WPS.Table table, int nRow, int nColumn)
		{			
			// Row and column indexes start at 1.
			table.Cell(nRow, nColumn).Range.Select();
		}

		/// <summary>
		/// 移动到指定表格的指定行
		/// </summary>
		/// <param name="table"></param>
		/// <param name="nRow">行索引，从1开始</param>
		public void MoveToRow(WPS.Table table, int nRow)
		{			
			table.Rows.Item(nRow).Range.Select();
		}

		/// <summary>
		/// 移动到指定表格的指定行
		/// </summary>
		/// <param name="tableIndex">表格索引，从1开始</param>
		/// <param name="nRow">行索引，从1开始</param>
		public void MoveToRow(int  tableIndex, int nRow)
		{
			WPS.Table  table = WpsApp.ActiveDocument.Tables.Item(tableIndex);
			MoveToRow(table, nRow);
		}

		/// <summary>
		/// 向右移动表格cell
		/// </summary>
		/// <param name="count">cell数</param>
		public void MoveToRightCell(int count)
		{
			WpsApp.Selection.MoveRight(WpsUnits.wpsCell,count,WpsMovementType.wpsMove);  
		}

		/// <summary>
		/// 向左移动表格cell
		/// </summary>
		/// <param name="count">cell数</param>
		public void MoveToLeftCell(int count)
		{
			WpsApp.Selection.MoveLeft(WpsUnits.wpsCell, count, WpsMovementType.wpsMove);  
		}

		/// <summary>
		/// 向下移动表格cell
		/// </summary>
		/// <param name="count">每个cell算一个</param>
		public void MoveToDownCell(int count)
		{
			// Moves by table rows, so one step is one cell however many lines the cell holds.
			WpsApp.Selection.MoveDown(WpsUnits.wpsRow,count,WpsMovementType.wpsMove);  
		}

		/// <summary>
		/// 向上移动表格cell
		/// </summary>
		/// <param name="count">每个cell算一个</param>
		public void MoveToUpCell(int count)
		{
			// Like MoveToDownCell, this moves by table rows.
			WpsApp.Selection.MoveUp(WpsUnits.wpsRow,count,WpsMovementType.wpsMove);  
		}

		/// <summary>
		/// Get chars in indicated cell
		/// </summary>
		/// <param name="tableIndex">Table index</param>
		/// <param name="introw">Row index</param>
		/// <param name="intcol">Column index</param>
		/// <returns>return the context of indicated cell</returns>
		public string GetCellText(int tableIndex, int introw, int intcol)
		{
			// Reads the cell twice across COM; the text it returns still carries the word
			// processor's end-of-cell marker characters.
			if (WpsApp.ActiveDocument.Tables.Item(tableIndex).Cell(introw, intcol).Range.Text == null)
			{
				return string.Empty;
			}

			else
			{
				return WpsApp.ActiveDocument.Tables.Item(tableIndex).Cell(introw, intcol).Range.Text;
			}

		}

		/// <summary>
		/// Set chars to indicator of cell
		/// </summary>
		/// <param name="tableIndex">Table index</param>
		/// <param name="row">Row index</param>
		/// <param name="col">Column index</param>
		/// <param name="text">Context</param>
		public void SetCellText(int tableIndex, int row, int col, string text)
		{
			WpsApp.ActiveDocument.Tables.Item(tableIndex).Cell(row, col).Range.Text = text;
		}


		/// <summary>
		/// 设置指定cell文本
		/// </summary>
		/// <param name="table">表格</param>
		/// <param name="row">行索引</param>
		/// <param name="col">列索引</param>
		/// <param name="text">字符串</param>
		public void SetCellText(WPS.Table table, int row, int col, string text)
		{
			table.Cell(row, col).Range.Text = text;
		}
		
		/// <summary>
		/// 合并单元格。
		/// 执行这个方法之前可以设置当前选中单元格以改变字体样式等。
		/// </summary>
		/// <param name="table">表对象</param>
		/// <param name="startRIdx">开始行</param>
		/// <param name="startCIdx">开始列</param>
		/// <param name="endRIdx">结束行</param>
		/// <param name="endCIdx">结束列</param>
		public void MergeTableCells(WPS.Table table, int startRIdx, int startCIdx, int endRIdx, int endCIdx)
		{
			// Extends from the start cell to the end of the cell in column endCIdx and down by the
			// row span. For example, merging (1,1) to (1,5) extends to the end of (1,5) and down by 0.
			MoveToCell(table, startRIdx, startCIdx);				
			// Ends the selection at that cell's end, so the span holds whatever text the crossed
			// cells have.
			WpsApp.Selection.End = table.Cell(startRIdx, endCIdx).Range.End;
			WpsApp.Selection.MoveDown(WpsUnits.wpsLine, endRIdx - startRIdx, WpsMovementType.wpsExtend);
			WpsApp.Selection.Cells.Merge(); 
		}

		/// <summary>
		/// 合并单元格
		/// </summary>
		/// <param name="tableIndex"></param>
		/// <param name="startRIdx"></param>
		/// <param name="startCIdx"></param>
		/// <param name="endRIdx"></param>
		/// <param name="endCIdx"></param>
		public void MergeCells(int tableIndex, int startRIdx, int startCIdx, int endRIdx, int endCIdx)
		{
			WPS.Table table = WpsApp.ActiveDocument.Tables.Item(tableIndex);
			MergeTableCells(table, startRIdx, startCIdx, endRIdx, endCIdx);
		}

		/// <summary>
		/// 选中cell内部文本
		/// </summary>
		/// <param name="table">表格</param>
		/// <param name="nRow">行号</param>
		/// <param name="Column">列号</param>
		/// <param name="txtStartIdx">文本开始位置</param>
		/// <param name="txtEndIdx">文本结束位置</param>
		public void SelectCellInnerText(WPS.Table table, int nRow, int Column, int txtStartIdx, int txtEndIdx)
		{
			// Selecting a cell range and moving left one character leaves the cursor at the start
			// of the cell's text.
			MoveToCell(table,nRow, Column);			
			WpsApp.Selection.MoveLeft(WpsUnits.wpsCharacter, 1, WpsMovementType.wpsMove);			
			// Skips the first txtStartIdx - 1 characters, then extends txtEndIdx - txtStartIdx + 1
			// more. For example, 1 to 4 selects the first four characters and 2 to 3 the second and
			// third.
			WpsApp.Selection.MoveRight(WpsUnits.wpsCharacter, txtStartIdx - 1, WpsMovementType.wpsMove);
			WpsApp.Selection.MoveRight(WpsUnits.wpsCharacter, txtEndIdx - txtStartIdx + 1, WpsMovementType.wpsExtend);			
		}

		/// <summary>
		/// 选中cell内部文本
		/// </summary>
		/// <param name="tableIndex">表格索引</param>
		/// <param name="nRow">行号</param>
		/// <param name="Column">列号</param>
		/// <param name="txtStartIdx">文本开始位置</param>
		/// <param name="txtEndIdx">文本结束位置</param>
		public void SelectCellInnerText(int tableIndex, int nRow, int Column, int txtStartIdx, int txtEndIdx)
		{
			WPS.Table table = WpsApp.ActiveDocument.Tables.Item(tableIndex);
			SelectCellInnerText(table, nRow, Column, txtStartIdx, txtEndIdx);
		}


		/// <summary>
		/// Repeat title row on every page. 
		/// </summary>
		/// <param name="tableIndex">Deference table index</param>
		/// <param name="firstTableRows">Rows of first page rows.</param>
		public void SetRepeatTitle(int tableIndex, int firstTableRows)
		{
			MoveToCell(tableIndex, 1, 1);
			// Spans every column of the table, then the first firstTableRows rows, and marks those
			// rows as a heading that repeats on each page.
			WpsApp.Selection.MoveRight(WpsUnits.wpsCharacter, WpsApp.ActiveDocument.Tables.Item(tableIndex).Columns.Count - 1, WpsMovementType.wpsExtend);  
			WpsApp.Selection.MoveDown(WpsUnits.wpsLine, firstTableRows - 1, WpsMovementType.wpsExtend);  
			WpsApp.Selection.Rows.HeadingFormat = 1;
			// Leaves the cursor at the story end so later typing does not overwrite the heading
			// rows.
			MoveToStoryEnd();			
		}

		/// <summary>
		/// Insert a new row
		/// </summary>
		/// <param name="numOfRows">Rows count </param>
		public void InsertRows(int numOfRows)
		{
			// InsertRows takes the count by reference as an object.
			object obj= numOfRows;
			WpsApp.Selection.InsertRows(ref obj);
		}


		/// <summary>
		/// 移动到指定表格的最后一个单元格
		/// </summary>
		/// <param name="table"></param>
		public void MoveToTableEndCell(WPS.Table table)
		{		 
			// The last cell of a regular table; merged cells can shift which cell lies at this
			// index.
			MoveToCell(table, table.Rows.Count, table.Columns.Count);
		}

		/// <summary>
		/// 移动到指定表格的最后一个单元格
		/// </summary>
		/// <param name="tableIndex"></param>
		public void MoveToTableEndCell(int tableIndex)
		{
			WPS.Table table = WpsApp.ActiveDocument.Tables.Item(tableIndex);
			MoveToTableEndCell(table);
		}

		/// <summary>
		/// Set textual of all cells in indicated row
		/// </summary>
		/// <param name="table">Indicated table</param>
		/// <param name="row">Row index</param>
		/// <param name="text">Chars</param>
		public void SetRowInnerText(WPS.Table table, int row, string[] text)
		{
			// Cells are 1-based while the array is 0-based, so cell i takes text[i-1]. A longer
			// array than the row has columns fails at the first missing cell.
			for(int i=1;i<=text.Length;i++)			
			{
				MoveToCell(table, row, i);
				SetText(text[i-1]);
			}
		}

		
		/// <summary>
		/// Set textual of all cells in indicated row
		/// </summary>
		/// <param name="tableIndex">Indicated table's index</param>
		/// <param name="row">Row index</param>
		/// <param name="text">Chars</param>
		public void SetRowInnerText(int tableIndex, int row, string[] text)
		{
			WPS.Table table = WpsApp.ActiveDocument.Tables.Item(tableIndex);
			SetRowInnerText(table, row, text);
		}

		/// <summary>
		/// Set the font of indicated row
		/// </summary>
		/// <param name="tableIndex">Index of indicated table</param>
		/// <param name="rowIndex">Index of the given row</param>
		public void SetRowFont(int tableIndex, int rowIndex)
		{
			WPS.Table table = WpsApp.ActiveDocument.Tables.Item(tableIndex);

			table.Rows.Item(rowIndex).Select();
			WpsApp.Selection.ClearFormatting(); 
		}

		
		/// <summary>
		/// Set the bold and italic styles of indicated row's font
		/// </summary>
		/// <param name="tableIndex">Index of indicated table</param>
		/// <param name="rowIndex">Index of the given row</param>
		/// <param name="bold">Wether the font is bold</param>
		/// <param name="italic">Wether the font is italic</param>
		public void SetRowFont(int tableIndex, int rowIndex, bool bold, bool italic)
		{
			// A standalone font object is built here, so only the bold and italic values it sets
			// are meant to be carried over to the row.
			WPS.Font font = new WPS.FontClass();
			font.Bold = bold ? 1 : 0;
			font.Italic = italic ? 1 : 0;
			SetRowFont(tableIndex, rowIndex, font);
		}

		/// <summary>
		/// Set the font of indicated row.
		/// </summary>
		/// <param name="tableIndex">Index of indicated table</param>
		/// <param name="rowIndex">Index of the given row</param>
		/// <param name="font">Target font</param>
		public void SetRowFont(int tableIndex, int rowIndex, WPS.Font font)
		{
			WPS.Table table = WpsApp.ActiveDocument.Tables.Item(tableIndex);

			table.Rows.Item(rowIndex).Select();
			// Assigns the whole font object to the selection, replacing the row's font settings at
			// once.
			WpsApp.Selection.Font = font ; 
		}

		/// <summary>
		/// 插入图片
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="lleft"></param>
		/// <param name="ltop"></param>
		/// <param name="lwidth"></param>
		/// <param name="lheight"></param>
		public void InsertImage(string fileName, int lleft, int ltop,int lwidth, int	lheight)
		{
			object left = lleft;
			object top = ltop;
			object width = lwidth;
			object height = lheight;
			// Adds a floating shape to the document at the given position and size rather than
			// inline at the cursor.
			WPS.Shape shape = WpsApp.ActiveDocument.Shapes.AddPicture(fileName,ref	left,ref	top,ref	width,ref	height,ref missingValue,ref missingValue,ref missingValue);
			shape.Select(KSO.KsoTriState.msoCTrue);
			// The picture is sent behind the text so it does not push or cover the report body.
			shape.ZOrder(KsoZOrderCmd.msoSendBehindText);
		}

		/// <summary>
		/// 插入图片
		/// </summary>
		/// <param name="fileName">文件路径</param>
		public void InsertImage(string fileName)
		{
			// Places a 25 by 25 picture at position (25, 25).
			InsertImage(fileName, 25, 25, 25, 25);
		}

        /// <summary>
        /// 插入图片
        /// </summary>
        /// <param name="fileName"></param>
        public void AddPicture(string fileName)
        {
            // Adds an inline picture at the cursor, so in the header it flows with the text typed
            // after it.
            WpsApp.Selection.InlineShapes.AddPicture(fileName, ref missingValue, ref missingValue, ref missingValue);
        }
		
	}
}
