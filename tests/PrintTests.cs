/*
 * Calls the print methods of the object the page binds as selbevel. Each call must make two GET
 * requests: the report template by id, then the bill data carrying that template id. Skip(3)
 * passes over the three requests made before the print calls. The report object writes print: with
 * template and data to Output, and a last argument of "true" shows the 打印预览 form instead of
 * printing.
 */
using System;
using System.Linq;
using Xunit;
using static openChrome.Tests.Ui;

namespace openChrome.Tests
{
    public class PrintTests
    {
        /// <summary>
        /// Logs in, then fetches the bound object by its page name and casts it to Print.
        /// </summary>
        static Print Selbevel(Server server)
        {
            LogIn(server);
            return (Print)Form1.browser.JavascriptObjectRepository.BoundObjects["selbevel"];
        }

        [Fact]
        public void PrintBillLoadsTheTemplateThenTheDataAndPrintsBoth()
        {
            using (Server server = new Server())
            {
                Run(new[] { "url=" + server.Url }, dir =>
                {
                    Selbevel(server).printBill("5", "B1", "in", "false");
                    Assert.Equal(new[] { "GET /data/File/getReport/5", "GET /bill/InStock/printBill/?billId=B1&billtype=in&templateId=5" }, server.Requests.Skip(3));
                    // The server answers each path with page and the path, so the printed text is
                    // the template body, a line break, then the data body.
                    Assert.Contains("print: page /data/File/getReport/5" + Environment.NewLine + "page /bill/InStock/printBill/?billId=B1&billtype=in&templateId=5", Output);
                });
            }
        }

        [Fact]
        public void EachPrintAsksItsOwnDataAndTruePreviewsInsteadOfPrinting()
        {
            using (Server server = new Server())
            {
                Run(new[] { "url=" + server.Url }, dir =>
                {
                    Print selbevel = Selbevel(server);
                    selbevel.printBill2("5", "B2", "s1", "false");
                    selbevel.printCheck("6", "C3", "false");
                    selbevel.printItem("7", "I4", "false");
                    string preview = null;
                    // The handler is set before the previewing call; it reads the preview text box
                    // and closes the form.
                    Answer(f => f.Text == "打印预览", form => { preview = form.Controls[0].Text; form.Close(); });
                    selbevel.printPay("8", "P5", "true");
                    Assert.Equal(new[]
                    {
                        "GET /data/File/getReport/5", "GET /bill/InStock/printBill2/?billId=B2&billstatusid=s1&templateId=5",
                        "GET /data/File/getReport/6", "GET /data/storeroom/printCheck?checkid=C3&templateId=6",
                        "GET /data/File/getReport/7", "GET /data/item/printItem/I4?templateId=7",
                        "GET /data/File/getReport/8", "GET /pay/bank/print/?id=P5&templateId=8",
                    }, server.Requests.Skip(3));
                    // Only the three calls given false print.
                    Assert.Equal(3, Output.Split(new[] { "print: page /data/File/getReport/" }, 0).Length - 1);
                    Assert.Equal("page /data/File/getReport/8" + Environment.NewLine + "page /pay/bank/print/?id=P5&templateId=8", preview);
                });
            }
        }
    }
}
