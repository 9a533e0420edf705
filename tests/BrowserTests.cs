/*
 * Drives the login form and its embedded CefSharp browser against a local Server. Each case is
 * judged by the requests the server records, the text collected in Output and the form fields read
 * with Field. Each test runs inside Run with key=value settings such as url and LOGINTYPE, opens
 * the form with Start or LogIn, and waits with WaitFor before asserting, because page loads, posts
 * and downloads finish later. Some tests call Start again to see what a fresh form reads back from
 * the file at Ini.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CefSharp;
using Xunit;
using static openChrome.Tests.Ui;

namespace openChrome.Tests
{
    public class BrowserTests
    {
        /// <summary>
        /// Type 1 expects the login post to carry type=saas in its query, while type 2, run with
        /// redirect=/r, expects redirect=/r there instead.
        /// </summary>
        [Theory]
        [InlineData("1", true, "type=saas")]
        [InlineData("2", false, "redirect=/r")]
        public void LoginLoadsTheUrlThenPostsTheLogin(string loginType, bool remember, string flags)
        {
            using (Server server = new Server())
            {
                Run(new[] { "url=" + server.Url, "LOGINTYPE=" + loginType, loginType == "1" ? "" : "redirect=/r" }, dir =>
                {
                    Form1 form = Start();
                    // A space and an ampersand check encoding: the expected body has li%20si and
                    // p%26w.
                    Field<TextBox>(form, "txtUsercode").Text = "li si";
                    Field<TextBox>(form, "txtPass").Text = "p&w";
                    Field<CheckBox>(form, "checkBox1").Checked = remember;
                    // Remembering logs in with the button and not remembering with Return in the
                    // password box, so both triggers are covered.
                    if (remember) Click(form, "btnLogin");
                    else Key(Field<TextBox>(form, "txtPass"), "OnKeyUp", Keys.Return);
                    WaitFor(() => server.Got("POST /home/login"));
                    // The first two requests must be the page load and then the post, in that
                    // order.
                    Assert.Equal(new[] { "GET /", "POST /home/login?" + flags + " username=li%20si&password=p%26w" }, server.Requests.Take(2));
                    Assert.False(Field<GroupBox>(form, "groupBox1").Visible);
                    IniFile ini = new IniFile(Ini);
                    // Only a remembered login stores the user name, and the raw password must not
                    // appear in the file, yet a fresh form shows it again.
                    Assert.Equal(remember ? "li si" : "", ini.IniReadValue("TOUCH", "username", ""));
                    Assert.DoesNotContain("p&w", File.ReadAllText(Ini));
                    Assert.Equal(remember ? "p&w" : "", Field<TextBox>(Start(), "txtPass").Text);
                });
            }
        }

        [Fact]
        public void EveryLoadGetsThePageGlobalsAndIndexLeadsToRedirect()
        {
            using (Server server = new Server())
            {
                Run(new[] { "url=" + server.Url, "workid=w3", "machineid=m7", "redirect=/board" }, dir =>
                {
                    Start();
                    Click(Start(), "btnLogin");
                    // Splitting on a marker gives one more piece than there are matches, so a
                    // length of 4 means the browser flag script ran on three page loads; the
                    // workid and machineid globals are counted the same way, minus one.
                    WaitFor(() => Output.Split(new[] { "window.isChromiumWebBrowser = true;" }, 0).Length == 4);
                    Assert.Equal(3, Output.Split(new[] { "window.workid = 'w3';" }, 0).Length - 1);
                    Assert.Equal(3, Output.Split(new[] { "window.machineid = 'm7';" }, 0).Length - 1);
                    // The redirect target is posted to, not fetched, and the browser stays on it.
                    Assert.Equal("POST /board", server.Requests.Last());
                    Assert.Equal(server.Url + "/board", Form1.browser.Address);
                });
            }
        }

        [Fact]
        public void RegisterOpensTheRegisterPageWithoutLogin()
        {
            using (Server server = new Server())
            {
                Run(new[] { "url=" + server.Url }, dir =>
                {
                    Click(Start(), "btnReg");
                    WaitFor(() => Output.Contains("window.isChromiumWebBrowser"));
                    // The pause lets any later request arrive, so the single-request check would
                    // catch an extra call.
                    Thread.Sleep(500);
                    Assert.Equal(new[] { "GET /saas/register" }, server.Requests);
                });
            }
        }

        [Fact]
        public void RemotePrintTimerAsksThePageForTemplates()
        {
            using (Server server = new Server())
            {
                Run(new[] { "url=" + server.Url, "machineid=m7", "printtime=5" }, dir =>
                {
                    // Changing the timer to fire at once with no period triggers one remote-print
                    // tick without waiting for the printtime interval.
                    Field<System.Threading.Timer>(LogIn(server), "timer").Change(0, Timeout.Infinite);
                    WaitFor(() => Output.Contains(Script("getPrintTemplate('m7')")));
                    // A printtime of 0 read by a new form leaves it without a timer.
                    new IniFile(Ini).IniWriteValue("TOUCH", "printtime", "0");
                    Assert.Null(Field<System.Threading.Timer>(Start(), "timer"));
                });
            }
        }

        [Fact]
        public void F12OpensDevToolsAndCtrlArrowsWalkHistory()
        {
            using (Server server = new Server())
            {
                Run(new[] { "url=" + server.Url }, dir =>
                {
                    LogIn(server);
                    Control page = Form1.browser.Controls[0];
                    Key(page, "OnKeyDown", Keys.F12);
                    Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.Text == "DevTools");
                    // After login the history holds the root page and then /home/index, so back
                    // goes to the root and forward returns.
                    Key(page, "OnKeyDown", Keys.Control | Keys.Left);
                    WaitFor(() => Form1.browser.Address == server.Url + "/");
                    Key(page, "OnKeyDown", Keys.Control | Keys.Right);
                    WaitFor(() => Form1.browser.Address == server.Url + "/home/index");
                });
            }
        }

        [Fact]
        public void DownloadsAskWhereToSaveShowProgressAndSuppressSaveToDiskPopups()
        {
            using (Server server = new Server())
            {
                Run(new[] { "url=" + server.Url, "redirect=/files/a.txt" }, dir =>
                {
                    // The cef_dl_cancel_ temp files are listed before a cancelled download and
                    // compared after it, so cancelling must leave none behind.
                    string[] cancelled = Directory.GetFiles(Path.GetTempPath(), "cef_dl_cancel_*");
                    Answer(f => f.Text == "另存为", dialog => ((Button)dialog.CancelButton).PerformClick());
                    Form1 form = LogIn(server);
                    WaitFor(() => server.Ended.Contains("/files/a.txt"));
                    Assert.Equal(cancelled, Directory.GetFiles(Path.GetTempPath(), "cef_dl_cancel_*"));

                    string saved = Path.Combine(dir, "b.txt");
                    Answer(f => f.Text == "另存为", dialog =>
                    {
                        ComboBox name = Descendants(dialog).OfType<ComboBox>().First(c => c.Text.EndsWith("b.txt"));
                        name.Text = saved;
                        ((Button)dialog.AcceptButton).PerformClick();
                    });
                    form.Navigate(server.Url + "/files/b.txt", null);
                    Form progress = null;
                    // The progress form titled 下载 must appear, close itself and end showing 已完成,
                    // with the served text saved under the chosen name.
                    WaitFor(() => (progress = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "下载")) != null);
                    WaitFor(() => progress.IsDisposed);
                    Assert.Equal("已完成", ((Label)Field(progress, "_lblStats")).Text);
                    Assert.Equal("halfdone", File.ReadAllText(saved));

                    ILifeSpanHandler popups = Form1.browser.LifeSpanHandler;
                    bool noJavascriptAccess = false;
                    IWebBrowser popup;
                    // A SaveToDisk popup is reported as handled, which suppresses it, while a new
                    // foreground tab is not.
                    Assert.True(popups.OnBeforePopup(Form1.browser, null, null, server.Url, "", WindowOpenDisposition.SaveToDisk, true, null, null, null, ref noJavascriptAccess, out popup));
                    Assert.False(popups.OnBeforePopup(Form1.browser, null, null, server.Url, "", WindowOpenDisposition.NewForegroundTab, true, null, null, null, ref noJavascriptAccess, out popup));
                });
            }
        }

        /// <summary>
        /// Flattens the control tree depth first, each control followed by its descendants.
        /// </summary>
        static IEnumerable<Control> Descendants(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
    }
}
