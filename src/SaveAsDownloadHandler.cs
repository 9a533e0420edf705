/*
 * Lets the user choose where each download is saved and shows its progress in a
 * DownloadProgressForm. OnBeforeDownload shows a Save As dialog on the form's UI thread, starts
 * the download to the chosen path and opens the progress window through OpenProgressUi. If the
 * dialog is cancelled, the download is started to a throwaway temp path, and OnDownloadUpdated
 * cancels it on its first update. One download at a time is tracked in _active, guarded by
 * _sessionLock because the CEF UI thread and the form's UI thread both touch it. OnDownloadUpdated
 * matches each update to that session, feeds the form and clears the session when the download
 * ends.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Windows.Forms;
using CefSharp;
using CefSharp.Handler;

namespace openChrome
{
    public partial class Form1
    {
        /// <summary>
        /// 点击下载后弹出「另存为」；确认后打开进度窗。
        /// </summary>
        private sealed class SaveAsDownloadHandler : DownloadHandler
        {
            /// <summary>
            /// One tracked download: its save path, its URL for matching before a path is known,
            /// its progress window and the latest callback, which the cancel button uses.
            /// </summary>
            private sealed class DownloadSession
            {
                public string DestinationPath;
                public string OriginalUrl = string.Empty;
                public DownloadProgressForm Form;
                public IDownloadItemCallback LatestCallback;
            }

            private readonly object _sessionLock = new object();
            private DownloadSession _active;

            protected override bool OnBeforeDownload(
                IWebBrowser chromiumWebBrowser,
                IBrowser browser,
                DownloadItem downloadItem,
                IBeforeDownloadCallback callback)
            {
                // A disposed callback can't be continued, so the download is claimed as handled
                // and left alone.
                if (callback.IsDisposed)
                {
                    return true;
                }

                // The hosting form owns the dialog. It is null when the browser is not a WinForms
                // control or has no form yet, and then no progress window is shown.
                var owner = (chromiumWebBrowser as Control)?.FindForm();

                string chosenPath = null;

                // The dialog must run on the owner's UI thread. Invoke blocks until the user
                // closes it, so chosenPath is set before it is read below.
                if (owner != null && owner.InvokeRequired)
                {
                    owner.Invoke(new Action(() =>
                    {
                        using (var dlg = new SaveFileDialog())
                        {
                            dlg.Title = "另存为";
                            dlg.OverwritePrompt = true;
                            dlg.RestoreDirectory = true;
                            dlg.FileName = SanitizeSuggestedFileName(downloadItem);
                            var r = owner != null ? dlg.ShowDialog(owner) : dlg.ShowDialog();
                            if (r == DialogResult.OK)
                            {
                                chosenPath = dlg.FileName;
                            }
                        }
                    }));
                }
                else
                {
                    using (var dlg = new SaveFileDialog())
                    {
                        dlg.Title = "另存为";
                        dlg.OverwritePrompt = true;
                        dlg.RestoreDirectory = true;
                        dlg.FileName = SanitizeSuggestedFileName(downloadItem);
                        var r = owner != null ? dlg.ShowDialog(owner) : dlg.ShowDialog();
                        if (r == DialogResult.OK)
                        {
                            chosenPath = dlg.FileName;
                        }
                    }
                }

                using (callback)
                {
                    if (string.IsNullOrEmpty(chosenPath))
                    {
                        // Continue is called even on cancel, with a unique temp name recorded in
                        // CancelAfterStart, which OnDownloadUpdated uses to cancel the download.
                        var dummy = Path.Combine(Path.GetTempPath(), "cef_dl_cancel_" + Guid.NewGuid().ToString("N"));
                        CancelAfterStart[dummy] = 0;
                        callback.Continue(dummy, showDialog: false);
                    }
                    else
                    {
                        callback.Continue(chosenPath, showDialog: false);
                        OpenProgressUi(owner, chosenPath, downloadItem.OriginalUrl ?? string.Empty);
                    }
                }

                return true;
            }

            private void OpenProgressUi(
                Form owner,
                string destinationPath,
                string originalUrl)
            {
                // With no owner form the download still runs, without a progress window.
                if (owner == null)
                {
                    return;
                }

                // Runs on the owner's UI thread, so the form is created and shown there.
                void applySession()
                {
                    DownloadSession prev;
                    DownloadSession session;

                    lock (_sessionLock)
                    {
                        prev = _active;
                        // The new session replaces any active one at once, so updates for the
                        // earlier download stop matching.
                        _active = new DownloadSession
                        {
                            DestinationPath = destinationPath,
                            OriginalUrl = originalUrl ?? string.Empty
                        };
                    }

                    // The earlier window is marked finished as cancelled; errors from a window
                    // closing meanwhile are ignored.
                    if (prev?.Form != null && !prev.Form.IsDisposed)
                    {
                        try
                        {
                            prev.Form.MarkFinished(true);
                        }
                        catch
                        {
                        }
                    }

                    // Read back under the lock, since another download may already have replaced
                    // this session.
                    lock (_sessionLock)
                    {
                        session = _active;
                    }

                    var fileName = Path.GetFileName(destinationPath);
                    var form = new DownloadProgressForm(fileName, owner);

                    form.CancelRequested += () =>
                    {
                        // Cancel runs on the CEF UI thread. The callback is taken and cleared
                        // under the lock, and only while this session is still active, so a second
                        // click or a newer download finds nothing to cancel.
                        Cef.UIThreadTaskFactory.StartNew(() =>
                        {
                            IDownloadItemCallback cb = null;
                            lock (_sessionLock)
                            {
                                if (ReferenceEquals(_active, session))
                                {
                                    cb = session.LatestCallback;
                                    session.LatestCallback = null;
                                }
                            }

                            if (cb != null && !cb.IsDisposed)
                            {
                                using (cb)
                                {
                                    cb.Cancel();
                                }
                            }
                        });
                    };

                    lock (_sessionLock)
                    {
                        // If a newer session took over while this form was built, the form is
                        // disposed without being shown.
                        if (!ReferenceEquals(_active, session))
                        {
                            form.Dispose();
                            return;
                        }

                        session.Form = form;
                    }

                    form.Show(owner);
                }

                if (owner.InvokeRequired)
                {
                    owner.Invoke(new Action(applySession));
                }
                else
                {
                    applySession();
                }
            }

            protected override void OnDownloadUpdated(
                IWebBrowser chromiumWebBrowser,
                IBrowser browser,
                DownloadItem downloadItem,
                IDownloadItemCallback callback)
            {
                var fp = downloadItem.FullPath;
                // TryRemove cancels each recorded temp path once, ignoring case as the dictionary
                // does.
                if (!string.IsNullOrEmpty(fp) && CancelAfterStart.TryRemove(fp, out _))
                {
                    if (!callback.IsDisposed)
                    {
                        using (callback)
                        {
                            callback.Cancel();
                        }
                    }

                    return;
                }

                DownloadSession m = null;

                lock (_sessionLock)
                {
                    m = _active;
                    if (m != null)
                    {
                        // Matches by path, ignoring case, or, while CEF has set no path yet, by
                        // original URL. Example: an empty FullPath with the same OriginalUrl
                        // matches, but a FullPath naming another file does not.
                        var pathMatch = !string.IsNullOrEmpty(downloadItem.FullPath) &&
                                        string.Equals(downloadItem.FullPath, m.DestinationPath,
                                            StringComparison.OrdinalIgnoreCase);
                        var urlMatch = string.IsNullOrEmpty(downloadItem.FullPath) &&
                                       string.Equals(downloadItem.OriginalUrl ?? string.Empty, m.OriginalUrl,
                                           StringComparison.OrdinalIgnoreCase);
                        if (!pathMatch && !urlMatch)
                        {
                            m = null;
                        }
                        else if (!callback.IsDisposed)
                        {
                            // Each update replaces the stored callback with the newest one.
                            m.LatestCallback = callback;
                        }
                    }
                }

                if (m != null)
                {
                    var form = m.Form;
                    if (form != null && !form.IsDisposed)
                    {
                        form.ApplyProgress(
                            downloadItem.ReceivedBytes,
                            downloadItem.TotalBytes,
                            downloadItem.PercentComplete,
                            downloadItem.CurrentSpeed);
                    }

                    // A finished or cancelled download closes the session, but only if no newer
                    // one has replaced it.
                    if (downloadItem.IsComplete || downloadItem.IsCancelled)
                    {
                        if (form != null && !form.IsDisposed)
                        {
                            form.MarkFinished(downloadItem.IsCancelled);
                        }

                        lock (_sessionLock)
                        {
                            if (ReferenceEquals(_active, m))
                            {
                                _active = null;
                            }
                        }
                    }
                }

                // A download from a popup browser closes that popup once it completes or is
                // cancelled; errors from closing are ignored.
                if ((downloadItem.IsComplete || downloadItem.IsCancelled) && browser.IsPopup)
                {
                    try
                    {
                        browser.CloseBrowser(forceClose: false);
                    }
                    catch
                    {
                    }
                }
            }

            /// <summary>
            /// Prefills the dialog with CEF's suggested name reduced to its last path part, else
            /// the last part of the URL, else download. Each character invalid in a file name then
            /// becomes _, so a*b.pdf becomes a_b.pdf.
            /// </summary>
            private static string SanitizeSuggestedFileName(DownloadItem downloadItem)
            {
                var suggested = downloadItem.SuggestedFileName;
                if (string.IsNullOrWhiteSpace(suggested))
                {
                    try
                    {
                        suggested = Path.GetFileName(downloadItem.Url);
                    }
                    catch
                    {
                        suggested = null;
                    }
                }
                else
                {
                    suggested = Path.GetFileName(suggested);
                }

                if (string.IsNullOrWhiteSpace(suggested))
                {
                    suggested = "download";
                }

                foreach (var c in Path.GetInvalidFileNameChars())
                {
                    suggested = suggested.Replace(c, '_');
                }

                return suggested;
            }

            /// <summary>
            /// 保存对话框取消后开始的下载，在下载更新时取消
            /// </summary>
            private static readonly ConcurrentDictionary<string, byte> CancelAfterStart =
                new ConcurrentDictionary<string, byte>(StringComparer.OrdinalIgnoreCase);
        }
    }
}
