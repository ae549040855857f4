using Xunit;

namespace WPSTest.Tests
{
    public class FormTests
    {
        [Fact]
        public void Form1CreateDocumentWritesBothTablesAndThePicture()
        {
            var form = new Form1();
            Run.Click(form, "btnCreateDocument");
            Assert.True(form.WPSApp.Visible);

            string printed = Run.Printed(form.Close);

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

            Assert.Null(form.WPSApp);
            Assert.Null(app.ActiveDocument);
        }
    }
}
