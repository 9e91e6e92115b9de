// Stand-in for the hosts' start: see MainWindow.xaml.cs.
using System;
using System.Globalization;
using System.Windows;

namespace Host
{
    public static class Program
    {
        /// <param name="args">The numeric culture id of the DTM UI's language, such as 1031; the
        /// current UI culture's when none is given.</param>
        [STAThread]
        public static void Main(string[] args)
        {
            string languageId = args.Length > 0 ? args[0] : CultureInfo.CurrentUICulture.LCID.ToString();
            new Application().Run(new MainWindow(languageId));
        }
    }
}
