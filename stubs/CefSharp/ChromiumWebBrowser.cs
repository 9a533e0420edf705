// Stand-in for CefSharp.WinForms' ChromiumWebBrowser: no renderer and no script engine. It fetches
// pages over HTTP, shows their text, writes scripts to standard output, and calls this program's
// handlers where CEF would.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mime;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    /// <summary>
    /// True once the window handle exists; in CefSharp it turns true only after CEF has created its
    /// browser, which comes later.
    /// </summary>
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        private readonly TextBox view = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
        private readonly List<string> history = new List<string>();
        private readonly string address;
        private readonly Browser browser;
        private readonly Frame mainFrame;
        private int current = -1;
        private bool started;

        public ChromiumWebBrowser(string address)
        {
            this.address = address;
            browser = new Browser(this);
            mainFrame = new Frame(this);
            view.KeyDown += View_KeyDown;
            Controls.Add(view);
        }

        public IKeyboardHandler KeyboardHandler { get; set; }
        public ILifeSpanHandler LifeSpanHandler { get; set; }
        public IDownloadHandler DownloadHandler { get; set; }
        public JavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();
        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        /// <summary>
        /// The address of the page shown, after redirects.
        /// </summary>
        public string Address { get; private set; }

        public bool IsBrowserInitialized => IsHandleCreated;
        public bool CanGoBack => current > 0;
        public bool CanGoForward => current < history.Count - 1;

        /// <summary>
        /// Back and Forward skip the CanGoBack and CanGoForward checks, so past either end of the
        /// history the index leaves the list and it throws, where CefSharp ignores the call.
        /// </summary>
        public void Back()
        {
            Load(history[--current], "GET", null, null, false);
        }

        public void Forward()
        {
            Load(history[++current], "GET", null, null, false);
        }

        public IFrame GetMainFrame()
        {
            return mainFrame;
        }

        /// <summary>
        /// There is no script engine: the script goes to standard output.
        /// </summary>
        public void ExecuteScriptAsync(string script)
        {
            Console.WriteLine("script: " + script);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // As with CEF, the first load starts from the message loop, not inside the call that
            // created the handle, and only once: a handle can be created again.
            if (!started)
            {
                started = true;
                BeginInvoke(new Action(() => Load(address, "GET", null, null, true)));
            }
        }

        private void View_KeyDown(object sender, KeyEventArgs e)
        {
            CefEventFlags modifiers = (e.Control ? CefEventFlags.ControlDown : 0) | (e.Shift ? CefEventFlags.ShiftDown : 0) | (e.Alt ? CefEventFlags.AltDown : 0);
            bool isKeyboardShortcut = false;
            // Only key-downs reach the handler, with the Windows key code also passed as the
            // native code and isSystemKey always false, where CEF passes the platform's own code
            // and marks Alt combinations as system keys.
            e.Handled = KeyboardHandler != null && KeyboardHandler.OnPreKeyEvent(this, browser, KeyType.RawKeyDown, (int)e.KeyCode, (int)e.KeyCode, modifiers, false, ref isKeyboardShortcut);
        }

        /// <summary>
        /// Loads on a worker thread and ends with FrameLoadEnd on that thread, for a failed page
        /// too. A POST sends body. A response sent as an attachment is a download instead.
        /// </summary>
        private void Load(string url, string method, NameValueCollection headers, byte[] body, bool addToHistory)
        {
            new Thread(() =>
            {
                string finalUrl = url;
                string text;
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                    request.Method = method;
                    foreach (string key in headers ?? new NameValueCollection())
                    {
                        if (key == "Content-Type")
                        {
                            request.ContentType = headers[key];
                        }
                        else
                        {
                            request.Headers[key] = headers[key];
                        }
                    }
                    if (method == "POST")
                    {
                        request.ContentLength = body.Length;
                        using (Stream stream = request.GetRequestStream())
                        {
                            stream.Write(body, 0, body.Length);
                        }
                    }
                    HttpWebResponse response;
                    try
                    {
                        response = (HttpWebResponse)request.GetResponse();
                    }
                    catch (WebException ex) when (ex.Response != null)
                    {
                        response = (HttpWebResponse)ex.Response;
                    }
                    using (response)
                    {
                        string disposition = response.Headers["Content-Disposition"];
                        if (disposition != null && disposition.StartsWith("attachment", StringComparison.OrdinalIgnoreCase))
                        {
                            Download(url, response, new ContentDisposition(disposition).FileName);
                            return;
                        }
                        finalUrl = response.ResponseUri.ToString();
                        using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                        {
                            text = reader.ReadToEnd();
                        }
                    }
                }
                catch (Exception ex)
                {
                    text = ex.Message;
                }
                if (addToHistory)
                {
                    lock (history)
                    {
                        history.RemoveRange(current + 1, history.Count - current - 1);
                        history.Add(finalUrl);
                        current = history.Count - 1;
                    }
                }
                Address = finalUrl;
                try
                {
                    BeginInvoke(new Action(() => view.Text = text));
                }
                catch (InvalidOperationException)
                {
                    // The window was closed while the page loaded.
                }
                FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(mainFrame, finalUrl));
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Asks the DownloadHandler where to save, then writes the body there in chunks, with an
        /// update before the first and after each; a cancelled download's file is deleted.
        /// </summary>
        private void Download(string url, HttpWebResponse response, string fileName)
        {
            DownloadItem item = new DownloadItem { Url = response.ResponseUri.ToString(), OriginalUrl = url, SuggestedFileName = fileName, TotalBytes = response.ContentLength };
            BeforeDownloadCallback before = new BeforeDownloadCallback();
            if (DownloadHandler == null || !DownloadHandler.OnBeforeDownload(this, browser, item, before) || before.Path == null)
            {
                return;
            }
            item.FullPath = before.Path;
            DateTime start = DateTime.Now;
            using (Stream input = response.GetResponseStream())
            using (FileStream output = File.Create(item.FullPath))
            {
                byte[] buffer = new byte[8192];
                int count = 0;
                do
                {
                    output.Write(buffer, 0, count);
                    item.ReceivedBytes += count;
                    item.PercentComplete = item.TotalBytes > 0 ? (int)(item.ReceivedBytes * 100 / item.TotalBytes) : -1;
                    item.CurrentSpeed = (long)(item.ReceivedBytes / Math.Max(0.001, (DateTime.Now - start).TotalSeconds));
                    DownloadHandler.OnDownloadUpdated(this, browser, item, new DownloadItemCallback(item));
                }
                while (!item.IsCancelled && (count = input.Read(buffer, 0, buffer.Length)) > 0);
            }
            if (item.IsCancelled)
            {
                File.Delete(item.FullPath);
            }
            else
            {
                item.IsComplete = true;
            }
            DownloadHandler.OnDownloadUpdated(this, browser, item, new DownloadItemCallback(item));
        }

        /// <summary>
        /// The only browser: the stand-in opens no popups.
        /// </summary>
        private sealed class Browser : IBrowser, IBrowserHost
        {
            private readonly ChromiumWebBrowser owner;

            public Browser(ChromiumWebBrowser owner)
            {
                this.owner = owner;
            }

            public bool IsPopup => false;

            public IBrowserHost GetHost()
            {
                return this;
            }

            /// <summary>
            /// Never reached: this browser is not a popup, and its form closes it.
            /// </summary>
            public void CloseBrowser(bool forceClose)
            {
            }

            public void ShowDevTools()
            {
                // A plain window with the address and the page's text stands in for Chromium's
                // DevTools.
                Form devTools = new Form { Text = "DevTools", Width = 640, Height = 480 };
                devTools.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = owner.Address + Environment.NewLine + owner.view.Text });
                devTools.Show();
            }
        }

        private sealed class Frame : IFrame
        {
            private readonly ChromiumWebBrowser owner;

            public Frame(ChromiumWebBrowser owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// This frame is the only one, so handlers that check IsMain always pass; CEF also
            /// raises FrameLoadEnd for each subframe.
            /// </summary>
            public bool IsMain => true;

            public IRequest CreateRequest(bool initializePostData)
            {
                Request request = new Request();
                if (initializePostData)
                {
                    request.InitializePostData();
                }
                return request;
            }

            public void LoadRequest(IRequest request)
            {
                owner.Load(request.Url, request.Method, request.Headers, ((Request)request).Body, true);
            }
        }

        private sealed class Request : IRequest, IPostData
        {
            public string Url { get; set; }
            public string Method { get; set; } = "GET";
            /// <summary>
            /// The getter hands out this same collection, so edits to it take effect without
            /// setting it back; CefSharp returns a copy that has to be reassigned.
            /// </summary>
            public NameValueCollection Headers { get; set; } = new NameValueCollection();
            public IPostData PostData { get; private set; }

            /// <summary>
            /// The added elements' bytes, one after another.
            /// </summary>
            public byte[] Body { get; private set; } = new byte[0];

            /// <summary>
            /// The request is its own post data.
            /// </summary>
            public void InitializePostData()
            {
                PostData = this;
            }

            public IPostDataElement CreatePostDataElement()
            {
                return new PostDataElement();
            }

            public bool AddElement(IPostDataElement element)
            {
                Body = Body.Concat(element.Bytes).ToArray();
                return true;
            }
        }

        private sealed class PostDataElement : IPostDataElement
        {
            public byte[] Bytes { get; set; }
        }

        private sealed class BeforeDownloadCallback : IBeforeDownloadCallback
        {
            public string Path { get; private set; }
            public bool IsDisposed { get; private set; }

            /// <summary>
            /// showDialog is ignored and no save dialog appears; CEF shows one when it is true.
            /// </summary>
            public void Continue(string downloadPath, bool showDialog)
            {
                Path = downloadPath;
            }

            public void Dispose()
            {
                IsDisposed = true;
            }
        }

        private sealed class DownloadItemCallback : IDownloadItemCallback
        {
            private readonly DownloadItem item;

            public DownloadItemCallback(DownloadItem item)
            {
                this.item = item;
            }

            public bool IsDisposed { get; private set; }

            public void Cancel()
            {
                item.IsCancelled = true;
            }

            public void Dispose()
            {
                IsDisposed = true;
            }
        }
    }
}
