using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

// The word processor prints to the console, so tests that read it must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WPSTest.Tests
{
    internal static class Run
    {
        /// <summary>What the word processor stand-in prints while the action runs: each document
        /// it closes, as plain text.</summary>
        public static string Printed(Action action)
        {
            var old = Console.Out;
            var printed = new StringWriter();
            Console.SetOut(printed);
            try { action(); }
            finally { Console.SetOut(old); }
            return printed.ToString();
        }

        static Run()
        {
            // The forms read their pictures from the program's folder; under the test host that
            // is the host's folder, so the pictures shipped beside the build are put there.
            foreach (var picture in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.jpg"))
                File.Copy(picture, Path.Combine(Application.StartupPath, Path.GetFileName(picture)), true);
        }

        /// <summary>Shows the form and clicks one of its buttons, as a user does.</summary>
        public static void Click(Form form, string button)
        {
            form.Show();
            ((Button)form.Controls[button]).PerformClick();
        }
    }
}
