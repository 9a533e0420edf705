// Stand-in for CefSharp: the browser, frame, request and handler interfaces that this program's
// code calls, with only the members it uses.
using System;
using System.Collections.Specialized;

namespace CefSharp
{
    public interface IChromiumWebBrowserBase
    {
        bool IsBrowserInitialized { get; }
        bool CanGoBack { get; }
        bool CanGoForward { get; }
        void Back();
        void Forward();
    }

    public interface IWebBrowser : IChromiumWebBrowserBase
    {
    }

    public interface IBrowser
    {
        bool IsPopup { get; }
        IBrowserHost GetHost();
        void CloseBrowser(bool forceClose);
    }

    public interface IBrowserHost
    {
        void ShowDevTools();
    }

    public interface IFrame
    {
        bool IsMain { get; }
        IRequest CreateRequest(bool initializePostData);
        void LoadRequest(IRequest request);
    }

    public interface IRequest
    {
        string Url { get; set; }
        string Method { get; set; }
        NameValueCollection Headers { get; set; }
        IPostData PostData { get; }
        void InitializePostData();
    }

    public interface IPostData
    {
        IPostDataElement CreatePostDataElement();
        bool AddElement(IPostDataElement element);
    }

    public interface IPostDataElement
    {
        byte[] Bytes { get; set; }
    }

    public interface IPopupFeatures
    {
    }

    public interface IWindowInfo
    {
    }

    public interface IBrowserSettings
    {
    }

    public interface IKeyboardHandler
    {
        bool OnPreKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut);
    }

    public interface ILifeSpanHandler
    {
        bool OnBeforePopup(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser);
    }

    public interface IDownloadHandler
    {
        bool OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback);
        void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback);
    }

    public interface IBeforeDownloadCallback : IDisposable
    {
        bool IsDisposed { get; }
        void Continue(string downloadPath, bool showDialog);
    }

    /// <summary>
    /// Only Cancel is offered; CefSharp's callback also has Pause and Resume.
    /// </summary>
    public interface IDownloadItemCallback : IDisposable
    {
        bool IsDisposed { get; }
        void Cancel();
    }

    public class DownloadItem
    {
        public string Url { get; set; }
        public string OriginalUrl { get; set; }
        public string SuggestedFileName { get; set; }
        public string FullPath { get; set; }
        public long TotalBytes { get; set; }
        public long ReceivedBytes { get; set; }
        public int PercentComplete { get; set; }
        public long CurrentSpeed { get; set; }
        public bool IsComplete { get; set; }
        public bool IsCancelled { get; set; }
    }
}
