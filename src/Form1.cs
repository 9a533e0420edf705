/*
 * Runs a WinForms login screen that, once the user logs in, gives the window over to an embedded
 * Chromium page and feeds that page from up to three serial devices and a timer. Settings live in
 * touch.ini. The constructor reads them, opens the scanner, scale and meter ports named there and
 * starts the timers. btnLogin_Click or btnReg_Click builds the browser through InitBrowser, after
 * which Browser_FrameLoadEnd posts the saved login on the first load and sets window values on
 * each main-frame load. Device handlers return early until the static browser is initialized, then
 * call page functions with ExecuteScriptAsync.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;
using CefSharp;
using CefSharp.WinForms;
using System.Collections.Specialized;
using System.Text;
using System.Text.RegularExpressions;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;

using KoboldCom;

namespace openChrome
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Shared by instance and static members. Settings are read through it each time they are
        /// needed rather than cached, so values saved by setBut_Click reach later reads such as the
        /// login URL.
        /// </summary>
        private static IniFile ini = new IniFile(AppContext.BaseDirectory + "/touch.ini");

        /// <summary>
        /// Static so the static timer callback can reach it; null until InitBrowser runs, which
        /// each device handler checks first.
        /// </summary>
        public static ChromiumWebBrowser browser;
        /// <summary>
        /// One communicator per serial device: this one for the BARCODECOM port, chenCator for
        /// chencom and mabiaoCator for mabiaocom. Each is opened at most once, in the constructor.
        /// </summary>
        private Communicator communicator = new Communicator(new KoboldCom.SerialPort(), new MyProtocols());
        private Communicator chenCator = new Communicator(new KoboldCom.SerialPort(), new MyProtocols());
        private Communicator mabiaoCator = new Communicator(new KoboldCom.SerialPort(), new MyProtocols());

        /// <summary>
        /// Counts FrameLoadEnd events. The login POST is sent only while it is 0, and btnReg_Click
        /// sets it to 1 so the register page gets no login.
        /// </summary>
        private int loadNum = 0;
        private long chencount = 0;
        /// <summary>
        /// Scale text not yet consumed by a complete wn...kg frame.
        /// </summary>
        private StringBuilder builder = new StringBuilder();
        /// <summary>
        /// Scanner text after the last line break, kept until the rest of that code arrives.
        /// </summary>
        private StringBuilder barcodeBuilder = new StringBuilder();
        private string oldData = "";
        /// <summary>
        /// Last weight parsed from the scale; it is sent again unchanged when a chunk holds no new
        /// frame, and is empty before the first frame.
        /// </summary>
        private string data = "";
        /// <summary>
        /// Counts meter chunks so only one in twelve reaches the page.
        /// </summary>
        private long mabiaocount = 0;
        private static bool _isTimetoExec = false;
        /// <summary>
        /// Held in fields so the timers stay referenced for the form's life; an unreferenced
        /// System.Threading.Timer can be collected and stop firing.
        /// </summary>
        private System.Threading.Timer timer;
        private System.Threading.Timer timer2;

        public Form1()
        {
            this.InitializeComponent();

            //设置标题和账号记忆功能
            groupBox1.Text = ini.IniReadValue("TOUCH", "appname", "示例纺织ERP") + ">>>登录";
            txtUsercode.KeyUp += txtKeyUp;
            txtPass.KeyUp += txtKeyUp;
            txtUsercode.Text = ini.IniReadValue("TOUCH", "username", "");
            string password = ini.IniReadValue("TOUCH", "password", "");
            try
            {
                // CurrentUser scope decrypts only for the Windows user that saved the value; for
                // any other user, or text that is not Base64, the catch below runs and the stored
                // text is shown as it is.
                txtPass.Text = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(password), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                // A password saved before it was encrypted is read as it stands; the next login
                // with 记住登录名和密码 saves it encrypted.
                txtPass.Text = password;
            }

            // The stored text must be True or False in any case, as checkBox1_CheckedChanged
            // writes it; other text makes Convert.ToBoolean throw.
            checkBox1.Checked = System.Convert.ToBoolean(ini.IniReadValue("TOUCH", "isChecked", "false"));
            setPanel.Visible = false;
            BARCODECOM.Text = ini.IniReadValue("TOUCH", "BARCODECOM", "COM1");
            chencomset.Text = ini.IniReadValue("TOUCH", "chencom", "COM2");
            mabiaocomset.Text = ini.IniReadValue("TOUCH", "mabiaocom", "COM3");

            machineid.Text = ini.IniReadValue("TOUCH", "machineid", "print1");
            printtime.Text = ini.IniReadValue("TOUCH", "printtime", "10");
            redirect.Text = ini.IniReadValue("TOUCH", "redirect", "");
            url.Text = ini.IniReadValue("TOUCH", "url", "http://t4.erp-server.example:7001");

            this.button1.Visible = false;
            this.btnReg.Visible = false;
            // btnReg takes button1's place, since only one of the two is shown: LOGINTYPE 1 shows
            // btnReg and any other value shows button1.
            btnReg.Top = button1.Top;
            if (ini.IniReadValue("TOUCH", "LOGINTYPE", "1") == "1")
            {
                this.btnReg.Visible = true;
            }
            else
            {
                this.button1.Visible = true;
            }
            //设置告示栏
            panneMsg.Visible = false;
            // A non-empty reply from the remote notice service is shown in panneMsg; an empty one
            // keeps the panel hidden.
            string strMsg = ini.readurl("http://crm.erp-vendor.example/auth.php?login=note&nType=SAASNOTE");
            if (strMsg != "")
            {
                labMsg.Text = strMsg;
                panneMsg.Visible = true;
            }


            //设置扫描枪
            if (ini.IniReadValue("TOUCH", "BARCODECOM", "") != "")
            {
                SerialPortSetting serialPortSetting = new SerialPortSetting();
                serialPortSetting.Baudrate = int.Parse(ini.IniReadValue("TOUCH", "BARCODEInputSet", "9600"));
                // The port number is the first run of digits in the setting, so COM3 gives 3; a
                // value with no digit gives an empty match and int.Parse throws.
                serialPortSetting.Port = int.Parse(System.Text.RegularExpressions.Regex.Match(ini.IniReadValue("TOUCH", "BARCODECOM", "COM1"), "\\d+").Value);

                // The handler is attached only when the port opens; a port that fails to open
                // stays silent.
                if (communicator.Com.Open(serialPortSetting))
                {
                    groupBox1.Text = serialPortSetting.Port.ToString() + "已经连接";
                    //通讯响应事件
                    communicator.OnRawDataReceived += new Communicator.RawDataReceivedHandler(Communicator_OnRawDataReceived);
                }
            }

            //设置电子秤和计米表的串口
            if (ini.IniReadValue("TOUCH", "chencom", "") != "")
            {
                SerialPortSetting serialPortSetting = new SerialPortSetting();
                serialPortSetting.Baudrate = int.Parse(ini.IniReadValue("TOUCH", "chencomInputSet", "9600"));
                serialPortSetting.Port = int.Parse(System.Text.RegularExpressions.Regex.Match(ini.IniReadValue("TOUCH", "chencom", "COM2"), "\\d+").Value);

                if (chenCator.Com.Open(serialPortSetting))
                {
                    // This replaces the scanner's text, while the meter port below prefixes its
                    // number to whatever is there: scanner 1, scale 2 and meter 3 give 3,2已经连接.
                    groupBox1.Text = serialPortSetting.Port.ToString() + "已经连接";
                    //通讯响应事件
                    chenCator.OnRawDataReceived += new Communicator.RawDataReceivedHandler(Chencom_OnRawDataReceived);
                    ((MyProtocols)chenCator.Analyzers).comm.OnDataAnalyzed += chen_OnDataAnalyzed;
                }
            }
            // The meter port is opened in the same way, from mabiaocom and mabiaocomInputSet.
            if (ini.IniReadValue("TOUCH", "mabiaocom", "") != "")
            {
                SerialPortSetting serialPortSetting = new SerialPortSetting();
                serialPortSetting.Baudrate = int.Parse(ini.IniReadValue("TOUCH", "mabiaocomInputSet", "9600"));
                serialPortSetting.Port = int.Parse(System.Text.RegularExpressions.Regex.Match(ini.IniReadValue("TOUCH", "mabiaocom", "COM3"), "\\d+").Value);

                if (mabiaoCator.Com.Open(serialPortSetting))
                {
                    groupBox1.Text = serialPortSetting.Port.ToString() + "," + groupBox1.Text;
                    //通讯响应事件
                    mabiaoCator.OnRawDataReceived += new Communicator.RawDataReceivedHandler(mabiaocom_OnRawDataReceived);
                }
            }

            //检查是否启动计时器
            string time = ini.IniReadValue("TOUCH", "printtime", "3");
            // A missing or non-numeric printtime falls back to 3 minutes, and 0 turns the print
            // timer off. For example, 10 gives a period of 600000 ms.
            int t = int.TryParse(time, out t) ? t : 3;
            if (t != 0)
            {
                // Due time 0 runs the first tick at once, before any login, where OnTimerElapsed
                // returns because browser is still null.
                timer = new System.Threading.Timer(OnTimerElapsed, null, 0, 1000 * 60 * t); // 每 t 分钟触发一次事件
            }
            timer2 = new System.Threading.Timer(OnTimerElapsed2, null, 0, 1000); // 每秒钟触发一次事件
        }

        private static void OnTimerElapsed2(object state)
        {
            _isTimetoExec = false;
        }
        /// <summary>
        /// Sends the scale's weight reading to the server's setMabiao2 endpoint. Failures are only
        /// written to the console. A new HttpClient is made per call.
        /// </summary>
        private async void chen_OnDataAnalyzed(ProtocolAnalyzer<double> m)
        {
            _isTimetoExec = true;
            try
            {
                HttpClient client = new HttpClient();
                string url = ini.IniReadValue("TOUCH", "url", "") + "/touch/setMabiao2?u=" + ini.IniReadValue("TOUCH", "machineid", "print1") + "&data=" + m?.ToString();
                await client.GetAsync(url);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

        }
        private void Chencom_OnRawDataReceived(byte[] bytes)
        {
            // Data arriving before the browser is ready is dropped, not buffered.
            if (browser == null || !browser.IsBrowserInitialized) return;
            builder.Append(communicator.Com.Encoding.GetString(bytes));

            // Example: with buffer wn1.20kgwn1.25kgwn1 the right-to-left search finds wn1.25kg,
            // data becomes 1.25 and the buffer keeps wn1.
            string pattern = @"wn(\d+\.\d+)kg";
            string inputString = builder.ToString();

            // The newest frame gives the weight.
            Match match = Regex.Match(inputString, pattern, RegexOptions.RightToLeft);
            if (match.Success)
            {
                // 获得匹配到的数字
                data = match.Groups[1].Value;

                // After a match the buffer keeps only what follows it, the start of the next frame.
                // Data with no match keeps growing the buffer.
                builder.Remove(0, match.Index + match.Length);
            }

            if (!oldData.Equals(data) || true)
            {
                // The script call is queued with Task.Run so this handler returns without waiting.
                // It sends data, the last weight found, so a chunk with no frame repeats the
                // previous value.
                Task.Run(() =>
                {

                    browser.ExecuteScriptAsync("setChenText('" + data + "','" + ini.IniReadValue("TOUCH", "machineid", "print1") + "')");
                });
            }
            oldData = data;

        }
        private void mabiaocom_OnRawDataReceived(byte[] bytes)
        {
            // Trace: the first eleven chunks only count up, from 0 to 11, and return; the twelfth
            // finds 11 greater than 10, resets to 0 and is sent. So one chunk in twelve reaches
            // the page.
            if (mabiaocount > 10)
            {
                mabiaocount = 0;
            }
            else
            {
                mabiaocount++;
                return;
            }
            if (browser == null || !browser.IsBrowserInitialized) return;
            try
            {
                // Line breaks are removed and the text escaped before it goes into the page's
                // setMabiaoText call along with the machine id.
                browser.ExecuteScriptAsync("setMabiaoText('" + EscapeJs(Regex.Replace(communicator.Com.Encoding.GetString(bytes), @"\r\n?|\n", "")) + "','" + ini.IniReadValue("TOUCH", "machineid", "print1") + "')");
            }catch(Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            

        }
        /// <summary>
        /// Each scanned code goes to the page's itemPrint with -1 as its first argument once its
        /// line break has come, so a code split over several chunks arrives whole.
        /// </summary>
        private void Communicator_OnRawDataReceived(byte[] bytes)
        {
            if (browser == null || !browser.IsBrowserInitialized) return;
            barcodeBuilder.Append(communicator.Com.Encoding.GetString(bytes));
            // The text after the last line break waits for the next chunk.
            string[] codes = Regex.Split(barcodeBuilder.ToString(), @"\r\n?|\n");
            // Example: a buffer of AB\r\nC splits into AB and C; AB is sent to the page and C is
            // kept for the next chunk.
            barcodeBuilder.Clear().Append(codes[codes.Length - 1]);
            for (int i = 0; i < codes.Length - 1; i++)
            {
                // Empty where a line break's \r and \n came in two chunks.
                if (codes[i] != "")
                {
                    browser.ExecuteScriptAsync("itemPrint(-1,'" + EscapeJs(codes[i]) + "')");
                }
            }
        }
        /// <summary>
        /// 转义要放入 JavaScript 单引号字符串的文本
        /// </summary>
        private static string EscapeJs(string str)
        {
            // A null string yields an empty argument rather than an exception.
            if (str == null) return "";
            // Backslashes are doubled first so the backslash added before each quote is not
            // doubled again: a'b becomes a\'b and c\d becomes c\\d.
            return str.Replace("\\", "\\\\").Replace("'", "\\'");
        }
        private static void OnTimerElapsed(object state)
        {
            if (browser == null) return;
            // Each tick starts a new thread that calls the page's getPrintTemplate with this
            // machine id; exceptions are printed, not thrown.
            Thread thread = new Thread(() =>
            {
                try
                {
                    // 调用页面的 JavaScript 函数
                    browser.ExecuteScriptAsync("getPrintTemplate('" + ini.IniReadValue("TOUCH", "machineid", "print1") + "')");

                }
                catch (Exception ex)
                {
                    Console.WriteLine("发生异常：" + ex.Message);
                }
            });

            // 启动新线程
            thread.Start();

        }
        /// <summary>
        /// 初始化浏览器
        /// </summary>
        /// <param name="url"></param>
        public void InitBrowser(string url = "")
        {

            // Cache and log files go under the current directory; ClearCefSharpCache deletes the
            // same Cache path.
            CefSettings settings = new CefSettings()
            {
                CachePath = Directory.GetCurrentDirectory() + "\\Cache",
                AcceptLanguageList = "zh_CN",
                LogFile = Directory.GetCurrentDirectory() + "\\Debug.log",
                LogSeverity = LogSeverity.Verbose,
            };
            // Cef.Initialize may run only once per process. Both callers hide groupBox1, which
            // holds their buttons, so neither can reach this twice.
            Cef.Initialize(settings);

            if (url == "") {
                // With no URL given, the browser opens the ini url.
                url = ini.IniReadValue("TOUCH", "url", "");
            }

            browser = new ChromiumWebBrowser(url);
            // The nested handlers add the F12 and Ctrl+arrow keys, stop SaveToDisk popups and show
            // a Save As dialog with a progress window for downloads.
            browser.KeyboardHandler = new BrowserKeyboardHandler();

            browser.LifeSpanHandler = new DownloadLifeSpanHandler();
            browser.DownloadHandler = new SaveAsDownloadHandler();

            // These flags must be set before Register so the "selbevel" object is bound to the
            // page.
            CefSharpSettings.WcfEnabled = true;
            browser.JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;
            try
            {
                // If registration throws, the error is printed and the browser is still shown
                // without the selbevel object.
                browser.JavascriptObjectRepository.Register("selbevel", new Print(), true);
            } catch (Exception ex)
            {
                Console.WriteLine("注册对象时出现异常：" + ex.Message);
            }
            this.Controls.Add(browser);
            browser.Dock = DockStyle.Fill;
            browser.FrameLoadEnd += Browser_FrameLoadEnd;

            this.WindowState = FormWindowState.Maximized;
        }

        private void Browser_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            // On the first load, the page at the ini url, the saved login is posted to
            // /home/login. Example: LOGINTYPE 1 and redirect /board give the query
            // type=saas&redirect=/board.
            if (loadNum == 0)
            {
                string typeFlags = "";
                if (ini.IniReadValue("TOUCH", "LOGINTYPE", "1") == "1")
                {
                    typeFlags = "&type=saas";
                }
                if (ini.IniReadValue("TOUCH", "redirect", "") != "")
                {
                    typeFlags+= "&redirect="+ ini.IniReadValue("TOUCH", "redirect", "");
                }
                // Credentials travel URL-encoded in the POST body, so no address holds them; the
                // flags stay in the query string.
                Navigate(ini.IniReadValue("TOUCH", "url", "") + "/home/login?" + typeFlags.TrimStart('&'), Encoding.UTF8.GetBytes("username=" + Uri.EscapeDataString(txtUsercode.Text) + "&password=" + Uri.EscapeDataString(txtPass.Text)));
            }
            loadNum++;
            // This runs on every main-frame load, so the window values are set again after each
            // navigation.
            if (e.Frame.IsMain)
            {
                //注入js
                string str = @"
                            (function() {
                                window.isChromiumWebBrowser = true;
                                window.workid = '{workid}';
                                window.machineid = '{machineid}';
                            })();
                            ";
                str = str.Replace("{workid}", ini.IniReadValue("TOUCH", "workid", "0"));
                str = str.Replace("{machineid}", ini.IniReadValue("TOUCH", "machineid", "print1"));

                browser.ExecuteScriptAsync(str);

                //登陆完成进入看板
                if(ini.IniReadValue("TOUCH", "redirect", "") != "" && e.Url.IndexOf("/home/index")>0)
                {
                    Navigate(ini.IniReadValue("TOUCH", "url", "") + ini.IniReadValue("TOUCH", "redirect", ""), null);
                }

                Console.WriteLine("hello,i am here ");
            }
        }





        private void txtKeyUp(Object sender,KeyEventArgs e)
        {
            // Releasing Return in either text box acts as a click on the login button, in
            // whichever mode that button is in.
            if(e.KeyCode == Keys.Control||e.KeyCode == Keys.Return)
            {
                btnLogin_Click(sender, e);
            }
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            if (this.btnLogin.Text == "获取帐套信息")
            {
                // The reply is read as server url|app name|number, with the login name and
                // password escaped into the query.
                string webPageContent = ini.readurl("http://crm.erp-vendor.example/auth.php?login=weblogin&u=" + Uri.EscapeDataString(this.txtUsercode.Text) + "&p=" + Uri.EscapeDataString(this.txtPass.Text));
                string[] arr = webPageContent.Split('|');
                // A reply without exactly three parts is shown in full as an error.
                if (arr.Length == 3)
                {
                    groupBox1.Text = arr[1] + ">>>登录";
                    ini.IniWriteValue("TOUCH", "APPNAME", arr[1]);

                    // arr[2] must be an integer, or Convert.ToInt32 throws. A negative value means
                    // expired and stops before the url is saved, though the app name above is
                    // already saved.
                    if (System.Convert.ToInt32(arr[2]) < 0)
                    {
                        MessageBox.Show("已经到期了，不能登录");
                        return;
                    }
                    ini.IniWriteValue("TOUCH", "url", arr[0]);
                    this.txtUsercode.Text = "";
                    this.txtPass.Text = "";
                    // With the new url stored and both boxes cleared for the new account, the
                    // button is switched back to login mode.
                    this.button1_Click(sender, e);
                }
                else
                {
                    MessageBox.Show("获取帐套信息错误" + webPageContent);
                }
            }
            else
            {
                // The login box is hidden before the browser is built; the browser then fills the
                // form.
                groupBox1.Hide();
                panneMsg.Visible = false;
                this.InitBrowser();
                // loadNum is reset so the next FrameLoadEnd posts the login.
                loadNum = 0;
               
                //记住密码
                if (checkBox1.Checked)
                {
                    ini.IniWriteValue("TOUCH", "username", txtUsercode.Text);
                    // The password is saved encrypted for this Windows user, never as plain text.
                    ini.IniWriteValue("TOUCH", "password", Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(txtPass.Text), null, DataProtectionScope.CurrentUser)));
                }
            }
        }

        /// <summary>
        /// The request is sent as POST, with postDataBytes, where given, as its form body.
        /// </summary>
        public void Navigate(string url, byte[] postDataBytes)
        {
            // The request is built on the main frame and always sent as POST, even with no body.
            var frame = browser.GetMainFrame();
            var request = frame.CreateRequest(true);
            request.Url = url;
            request.Method = "POST";
            
            request.InitializePostData();
            var postDataElement = request.PostData.CreatePostDataElement();
            // With a null body the element is made but not added, so the request carries no body
            // and a text/html Content-Type.
            if (postDataBytes != null)
            {
                postDataElement.Bytes = postDataBytes;
                request.PostData.AddElement(postDataElement);
            }
            NameValueCollection HeaderCollect = new NameValueCollection();
            HeaderCollect.Add("Content-Type", postDataBytes == null ? "text/html;charset=UTF-8" : "application/x-www-form-urlencoded");

            request.Headers = HeaderCollect;

            frame.LoadRequest(request);
        }

        /// <summary>
        /// 打开设置改变服务器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Toggles the login button between logging in and fetching the account info that sets
            // the server url.
            if (this.btnLogin.Text == "登录")
            {
                this.btnLogin.Text = "获取帐套信息";
                button1.Text = "取消";
            }
            else
            {
                this.btnLogin.Text = "登录";
                button1.Text = "改变服务器";
                
            }
        }

        private void btnReg_Click(object sender, EventArgs e)
        {

            groupBox1.Hide();
            panneMsg.Visible = false;
            // The registration page opens directly; loadNum set to 1 below skips the login POST.
            this.InitBrowser(ini.IniReadValue("TOUCH", "url", "") + "/saas/register");
            loadNum = 1;
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)//窗口关闭前的事件
        {
            DialogResult dr = MessageBox.Show("确定要退出系统嘛？", "提示：", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
            if (dr == DialogResult.OK)
            {
                // Environment.Exit ends the process at once; Cancel keeps the window open.
                Environment.Exit(0);
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // The choice is saved on every change, not only at login.
            ini.IniWriteValue("TOUCH", "isChecked", System.Convert.ToString(checkBox1.Checked));
        }

        private void setBut_Click(object sender, EventArgs e)
        {
            // The values are written at once, but ports and the print interval are read only in
            // the constructor, so those take effect at the next start; url and redirect are read
            // again at login.
            ini.IniWriteValue("TOUCH", "BARCODECOM", BARCODECOM.Text);
            ini.IniWriteValue("TOUCH", "chencom", chencomset.Text);
            ini.IniWriteValue("TOUCH", "mabiaocom", mabiaocomset.Text);
            ini.IniWriteValue("TOUCH", "machineid", machineid.Text);
            ini.IniWriteValue("TOUCH", "printtime", printtime.Text);
            ini.IniWriteValue("TOUCH", "redirect", redirect.Text);
            ini.IniWriteValue("TOUCH", "url", url.Text);
            setPanel.Visible = false;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            setPanel.Visible = true;
        }
        public void ClearCefSharpCache()
        {
            string cachePath = Directory.GetCurrentDirectory() + "\\Cache"; // CEF 缓存路径

            try
            {
                if (Directory.Exists(cachePath))
                {

                    // The Cache folder is deleted with all its contents. Files held by a running
                    // browser make Delete throw, which the catch reports.
                    Directory.Delete(cachePath, true);

                    MessageBox.Show("清除缓存成功！", "提示");
                    setPanel.Visible = false;
                }
                else
                {
                    MessageBox.Show("没有缓存cache目录！", "提示");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("清除缓存失败！" + ex.Message, "提示");
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            ClearCefSharpCache();
        }
        private void send(double data) {
            // Builds the same setMabiao2 request as chen_OnDataAnalyzed, but formats the reading
            // with the invariant culture, so 1.5 is sent as 1.5 whatever the system's decimal
            // separator. The request is started and not awaited.
            HttpClient client = new HttpClient();
            string url = ini.IniReadValue("TOUCH", "url", "") + "/touch/setMabiao2?u=" + ini.IniReadValue("TOUCH", "machineid", "print1") + "&data=" + data.ToString(System.Globalization.CultureInfo.InvariantCulture);
            client.GetAsync(url);
        }
    }
}
