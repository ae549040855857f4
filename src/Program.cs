using System;
using System.Windows.Forms;

namespace WPSTest
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Visual styles and text rendering must be set before any window is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // An argument (for example form1) opens Form1; without one the program opens Form2.
            Application.Run(args.Length > 0 ? (Form)new Form1() : new Form2());
        }
    }
}
