/*
 * Tests that drive Form1 and Form2 by clicking their buttons, then compare what the word processor
 * prints when it quits: one plain-text block per document, with body, floating pictures, page
 * header and page footer. Run.Click shows a form and performs a click. Run.Printed captures the
 * console only while the closing action runs, and that action is where Quit writes every open
 * document. Expected table rows come from the lines of Customers.csv, so the assertions follow the
 * data file.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace WPSTest.Tests
{
    public class FormTests
    {
        /// <summary>The lines of the data file that the SQL Server stand-in serves: the column
        /// names, then one customer a line.</summary>
        private static readonly string[] CustomerLines = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Customers.csv"));

        /// <summary>The table rows of the first count customers.</summary>
        private static string Customers(int count)
        {
            // Skip(1) drops the column-name line, and each customer's commas become cell
            // separators, the way Story.Render prints a row: "a,b" becomes "| a | b |\n".
            return string.Concat(CustomerLines.Skip(1).Take(count).Select(line => "| " + line.Replace(",", " | ") + " |\n"));
        }

        [Fact]
        public void Form2CreateTestReportWritesTheCustomerReport()
        {
            var form = new Form2();
            Run.Click(form, "btnCreateTestReport");

            // Only the exit click is captured, because documents are printed on Quit, so the
            // report built by the earlier click appears here.
            string printed = Run.Printed(() => Run.Click(form, "btnExit"));

            // Fields print as their codes, so the footer reads {PAGE}/{NUMPAGES}. The date is
            // today's in MM/dd/yyyy, which is the picture InsertDateTime gets after it lowercases
            // D and Y.
            Assert.Equal(
                "=== document 1 ===\n" +
                "客户报表\n\n用于演示报表导出功能\n\n" +
                "| 详细表单 |\n" +
                "| 生成日期:" + DateTime.Today.ToString("MM/dd/yyyy") + " |\n" +
                "| Name | Address | City | Country | PostalCode |\n" +
                Customers(20) +
                "\n\n——\nPowered by Jordan Lee\n" +
                "=== page header ===\n[picture ReportIco.jpg]报表导出示例\n" +
                "=== page footer ===\n第 {PAGE}/{NUMPAGES} 页\n", printed);
        }

        [Fact]
        public void Form2ReportWritesEveryCustomerWhenThereAreFewerThanTwenty()
        {
            var customers = new DataTable();
            foreach (var column in CustomerLines[0].Split(','))
                customers.Columns.Add(column);
            foreach (var line in CustomerLines.Skip(1).Take(3))
                customers.Rows.Add(line.Split(','));
            var data = new DataSet();
            data.Tables.Add(customers);
            var form = new Form2();
            // The customers the form has already read, as a table with only three.
            typeof(Form2).GetField("dsTestData", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, data);
            Run.Click(form, "btnCreateTestReport");

            string printed = Run.Printed(() => Run.Click(form, "btnExit"));

            // The table ends after the third customer and goes straight on to the closing lines,
            // so no empty rows pad it out to twenty.
            Assert.Contains("| Name | Address | City | Country | PostalCode |\n" + Customers(3) + "\n\n——\n", printed);
        }

        [Fact]
        public void Form2ExitQuitsOnlyTheLastWordProcessor()
        {
            // A form that never built a report has no word processor to quit, so it prints
            // nothing.
            Assert.Equal("", Run.Printed(() => Run.Click(new Form2(), "btnExit")));

            var form = new Form2();
            Run.Click(form, "btnCreateTestReport");
            Run.Click(form, "btnCreateTestReport");
            string printed = Run.Printed(() => Run.Click(form, "btnExit"));

            // Two reports but one printed document: exit quits only the application from the
            // latest click.
            Assert.Single(printed.Split(new[] { "=== document" }, StringSplitOptions.RemoveEmptyEntries));
            Assert.Contains("| 详细表单 |", printed);
        }

        [Fact]
        public void Form1TestReportWritesAtMostFiveCustomers()
        {
            var form = new Form1();
            Run.Click(form, "btnTestReport");

            // Closing Form1 quits its word processor, which is what prints the document.
            string printed = Run.Printed(form.Close);

            // The body's final paragraph mark gives the "\n" before the page header, right after
            // the fifth customer.
            Assert.StartsWith(
                "=== document 1 ===\n" +
                "客户报表\n\n" +
                "| 详细表单 |\n" +
                "| Name | Address | City | Country | PostalCode |\n" +
                Customers(5) + "\n=== page header ===", printed);
        }

        [Fact]
        public void Form1CreateDocumentWritesBothTablesAndThePicture()
        {
            var form = new Form1();
            Run.Click(form, "btnCreateDocument");
            Assert.True(form.WPSApp.Visible);

            string printed = Run.Printed(form.Close);

            // Merged cells show as a shorter row, two cells against three below. Rows set as
            // headings carry "(heading row)". The empty header and footer each print their single
            // paragraph mark.
            Assert.Equal(
                "=== document 1 ===\n" +
                "| 超大因扎吉 |  |  |  |  | (heading row)\n" +
                "|  |  |  |  |  | (heading row)\n" +
                "|  |  |  |  |  |\n" +
                "是的\n" +
                "|  | 什么 |\n" +
                "|  |  |  |\n" +
                "|  |  |  |\n" +
                "使用 WPS 导出报表示例\n" +
                "[floating picture redhat.jpg, behind text]\n" +
                "=== page header ===\n\n" +
                "=== page footer ===\n\n", printed);
        }

        [Fact]
        public void ClosingForm1QuitsItsWordProcessor()
        {
            var form = new Form1();
            Run.Click(form, "btnCreateDocument");
            var app = form.WPSApp;

            Run.Printed(form.Close);

            // Closing drops the form's reference, and Quit leaves the application with no active
            // document.
            Assert.Null(form.WPSApp);
            Assert.Null(app.ActiveDocument);
        }
    }
}
