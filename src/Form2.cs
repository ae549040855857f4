/*
 * Builds a sample customer report in WPS from a database table and quits WPS on exit. The first
 * report click loads the Customers rows once into dsTestData. Each click then starts a new WPS
 * application through WpsHelper and builds a document by moving the shared selection one step at a
 * time. The document gets a title, a formatted note, a table with a caption, date, header and up
 * to 20 customer rows, a closing line, and a page header and footer. Each call works where the
 * previous call left the cursor, so reordering steps moves content.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace WPSTest
{
    public partial class Form2 : Form
    {
        /// <summary>
        /// Holds only the helper from the latest report click; the exit button quits WPS through
        /// it.
        /// </summary>
        private WpsHelper wpsHelper;
        /// <summary>
        /// Filled on the first click and reused by later clicks without querying again.
        /// </summary>
        DataSet dsTestData;

        public Form2()
        {
            InitializeComponent();       
        }

        /// <summary>
        /// 获取测试数据
        /// </summary>
        /// <returns></returns>
        private DataSet GetTestData()
        {
            DataSet ds = new DataSet();
            string sqlstr = "SELECT * FROM [Customers] ";
            System.Data.SqlClient.SqlConnection cn = new System.Data.SqlClient.SqlConnection();
            cn.ConnectionString = Properties.Settings.Default.EntLibQuickStartsConnectionString;
            System.Data.SqlClient.SqlCommand cm = new System.Data.SqlClient.SqlCommand(sqlstr, cn);
            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(cm);
            // Fill opens the closed connection itself and closes it again; the query's rows land
            // in the first table of ds.
            da.Fill(ds);

            return ds;
        }

        /// <summary>
        /// 生成测试报表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCreateTestReport_Click(object sender, EventArgs e)
        {
            if (dsTestData == null)
            {
                dsTestData = GetTestData();
            }

            // Each click opens a separate WPS application.
            wpsHelper = WpsHelper.CreateWpsApplication(true);

            #region 测试报表1
            wpsHelper.CreateDocument();//新建文档
            wpsHelper.InsertTextBefore("客户报表", "华文细黑", 20, WPS.WpsParagraphAlignment.wpsAlignParagraphCenter);
            wpsHelper.MoveToLineEnd();
            wpsHelper.TypeParagraph(2);
            wpsHelper.SetFontDefault();
            wpsHelper.InsertTextBefore("用于演示报表导出功能");
            wpsHelper.SetFontColor(WPS.WpsColor.wpsColorRed);
            wpsHelper.SetFontFormat(false, true);
            wpsHelper.SetAlignment(WPS.WpsParagraphAlignment.wpsAlignParagraphRight);
            wpsHelper.MoveToLineEnd();
            wpsHelper.TypeParagraph(2);
            wpsHelper.ClearFormat();
            wpsHelper.SetAlignment(WPS.WpsParagraphAlignment.wpsAlignParagraphLeft);

            // All later table calls find this table as index 1 through the active document.
            wpsHelper.InsertTable(2, 5);    //新建一个2行5列的表格
            // Start and end row are both 1, so the merge spans the whole first row with no
            // downward extension.
            wpsHelper.MergeCells(1, 1, 1, 1, 5);    //合并表格
            wpsHelper.SetCellText(1, 1, 1, "详细表单");
            wpsHelper.SetFontFormat(true, false);
            wpsHelper.InsertRows(1);
            wpsHelper.SetRowFont(1, 2);

            wpsHelper.UnSelection();    //取消选定
            wpsHelper.SetText("生成日期:");
            wpsHelper.MoveToLineEnd();
            wpsHelper.InsertDateTime(); //当前时间
            // Selects characters 1 to 4 in row 2, cell 1, which is the label typed just before, so
            // only it turns bold.
            wpsHelper.SelectCellInnerText(1, 2, 1, 1, 4);
            wpsHelper.SetFontFormat(true, false);

            wpsHelper.MoveToRow(1, 2);
            wpsHelper.SetRowInnerText(1, 3, new string[] { "Name", "Address", "City", "Country", "PostalCode" });
            wpsHelper.SetRowFont(1, 3, true, false);

            // Rows 1 to 3 hold the caption, date and column headers, so data row i goes to table
            // row 4 + i; for example, i = 0 goes to row 4.
            int startRow = 4;
            //填充数据
            for (int i = 0; i < 20 && i < dsTestData.Tables[0].Rows.Count; i++)
            {
                // Each pass adds one row after the current last cell, so the table grows by one
                // row per record. An empty result adds none, and every record needs at least five
                // columns.
                wpsHelper.MoveToTableEndCell(1);
                wpsHelper.InsertRows(1);
                wpsHelper.SetRowFont(1, startRow + i);
                wpsHelper.SetRowInnerText(1, startRow + i, new string[] { 
                    dsTestData.Tables[0].Rows[i][0].ToString(), 
                    dsTestData.Tables[0].Rows[i][1].ToString(),
                    dsTestData.Tables[0].Rows[i][2].ToString(),
                    dsTestData.Tables[0].Rows[i][3].ToString(),
                    dsTestData.Tables[0].Rows[i][4].ToString(),
                });
            }

            // Leaves the table so the closing text follows it in the body.
            wpsHelper.MoveToStoryEnd();

            wpsHelper.TypeParagraph(2);
            wpsHelper.InsertTextBefore("——");
            wpsHelper.MoveToLineEnd();
            wpsHelper.TypeParagraph();
            wpsHelper.InsertTextBefore("Powered by Jordan Lee");
            wpsHelper.SetFontFormat(true, true);

            wpsHelper.CurrentPageHeader();  //页眉内容            
            wpsHelper.AddPicture(System.IO.Path.Combine(Application.StartupPath, "ReportIco.jpg"));
            wpsHelper.MoveToLineEnd();
            wpsHelper.InsertTextBefore("报表导出示例");
            
            wpsHelper.CurrentPageFooter();  //页脚内容
            wpsHelper.InsertTextBefore("第 ");
            // Each MoveToLineEnd puts the cursor after the text just inserted, so the footer reads
            // label, page number, slash, page count.
            wpsHelper.MoveToLineEnd();
            wpsHelper.AddFieldPage();
            wpsHelper.InsertTextBefore("/");
            wpsHelper.MoveToLineEnd();
            wpsHelper.AddFieldNumPages();
            wpsHelper.InsertTextBefore(" 页");

            #endregion
        }

        /// <summary>
        /// 退出应用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Stays null if no report was ever created.
            if (wpsHelper != null)
            {
                wpsHelper.Dispose();
            }

            Application.Exit();
        }

    }
}
