namespace WPSTest
{
    partial class Form1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCreateDocument = new System.Windows.Forms.Button();
            this.btnTestReport = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnCreateDocument
            // 
            this.btnCreateDocument.Location = new System.Drawing.Point(185, 12);
            this.btnCreateDocument.Name = "btnCreateDocument";
            this.btnCreateDocument.Size = new System.Drawing.Size(139, 23);
            this.btnCreateDocument.TabIndex = 0;
            this.btnCreateDocument.Text = "生成测试文档";
            this.btnCreateDocument.UseVisualStyleBackColor = true;
            this.btnCreateDocument.Click += new System.EventHandler(this.btnCreateDocument_Click);
            // 
            // btnTestReport
            // 
            this.btnTestReport.Location = new System.Drawing.Point(185, 41);
            this.btnTestReport.Name = "btnTestReport";
            this.btnTestReport.Size = new System.Drawing.Size(139, 23);
            this.btnTestReport.TabIndex = 1;
            this.btnTestReport.Text = "生成测试报表";
            this.btnTestReport.UseVisualStyleBackColor = true;
            this.btnTestReport.Click += new System.EventHandler(this.btnTestReport_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(336, 266);
            this.Controls.Add(this.btnTestReport);
            this.Controls.Add(this.btnCreateDocument);
            this.Name = "Form1";
            this.Text = "WPS 二次开发测试";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.Button btnCreateDocument;
        public WPS.Application WPSApp;
        private System.Windows.Forms.Button btnTestReport;

        #endregion



    }
}
