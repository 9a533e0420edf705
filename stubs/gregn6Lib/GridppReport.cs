// Stand-in for Grid++Report 6's gregn6Lib (a Windows COM report renderer and printer, not served
// here): it fetches the template and the data, shows them in a preview window, and prints them to
// standard output.
using System;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace gregn6Lib
{
    public class GridppReport
    {
        private string template = "";
        private string data = "";

        public void LoadFromURL(string url)
        {
            template = Fetch(url);
        }

        public void LoadDataFromURL(string url)
        {
            data = Fetch(url);
        }

        public void PrintPreview(bool showModal)
        {
            Form preview = new Form { Text = "打印预览", Width = 640, Height = 480 };
            preview.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = Page() });
            if (showModal)
            {
                preview.ShowDialog();
            }
            else
            {
                preview.Show();
            }
        }

        /// <summary>
        /// Standard output is the stand-in's printer.
        /// </summary>
        public void Print(bool showPrintDialog)
        {
            Console.WriteLine("print: " + Page());
        }

        private string Page()
        {
            return template + Environment.NewLine + data;
        }

        private static string Fetch(string url)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                return client.DownloadString(url);
            }
        }
    }
}
