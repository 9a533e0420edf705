/*
 * Keeps popups whose disposition is SaveToDisk from opening a window by returning true, which
 * leaves the download to the download handler. Every other popup returns false and opens as
 * CefSharp normally does, with newBrowser null.
 */
using CefSharp;
using CefSharp.Handler;

namespace openChrome
{
    public partial class Form1
    {
        /// <summary>
        /// A Download LifeSpanHandler
        /// </summary>
        private sealed class DownloadLifeSpanHandler : LifeSpanHandler
        {
            protected override bool OnBeforePopup(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser)
            {
                newBrowser = null;
                if (targetDisposition == WindowOpenDisposition.SaveToDisk)
                {
                    return true;
                }

                return false;
            }
        }
    }
}
