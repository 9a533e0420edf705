/*
 * Gives the embedded browser keyboard shortcuts: F12 opens the developer tools, and Ctrl+Left or
 * Ctrl+Right step back or forward through history. Each key reaches this handler before the page
 * does; returning true keeps the key from the page, and returning false passes it on.
 */
using System.Windows.Forms;
using CefSharp;
using CefSharp.Handler;

namespace openChrome
{
    public partial class Form1
    {
        private sealed class BrowserKeyboardHandler : KeyboardHandler
        {
            /// <summary>
            /// F12开调试窗口、Ctrl+Left or Ctrl+Right 前进 返回 历史页面
            /// </summary>
            /// <param name="chromiumWebBrowser"></param>
            /// <param name="browser"></param>
            /// <param name="type"></param>
            /// <param name="windowsKeyCode"></param>
            /// <param name="nativeKeyCode"></param>
            /// <param name="modifiers"></param>
            /// <param name="isSystemKey"></param>
            /// <param name="isKeyboardShortcut"></param>
            /// <returns></returns>
            protected override bool OnPreKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut)
            {
                // Only RawKeyDown is acted on, so the KeyUp and Char events of the same press pass
                // through. Before the browser is initialized, every key passes.
                if (type != KeyType.RawKeyDown || !chromiumWebBrowser.IsBrowserInitialized)
                {
                    return false;
                }
                switch (windowsKeyCode)
                {
                    // F12 is matched on its key code alone, so it opens the tools with or without
                    // Ctrl, Shift or Alt held.
                    case (int)Keys.F12:
                        browser.GetHost().ShowDevTools();
                        return true;

                    default:
                        // Without Ctrl, every key other than F12 goes to the page.
                        if ((modifiers & CefEventFlags.ControlDown) == 0)
                        {
                            return false;
                        }
                        // With Ctrl, Left and Right go back and forward in history. Any other
                        // key is passed on to the page.
                        if (windowsKeyCode == (int)Keys.Left)
                        {
                            // At the start of history there is nothing to go back to, so the key
                            // is returned to the page rather than swallowed.
                            if (chromiumWebBrowser.CanGoBack)
                            {
                                chromiumWebBrowser.Back();
                                return true;
                            }
                            return false;
                        }
                        else
                        {
                            if (windowsKeyCode != (int)Keys.Right)
                            {
                                return false;
                            }
                            // Likewise at the end of history Ctrl+Right falls through to the page.
                            if (chromiumWebBrowser.CanGoForward)
                            {
                                chromiumWebBrowser.Forward();
                                return true;
                            }
                            return false;
                        }
                }
            }
        }
    }
}
