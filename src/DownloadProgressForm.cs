/*
 * Shows a fixed-size dialog with a download's name, a progress bar and a line of received size,
 * total size and speed. Callers on any thread push updates through ApplyProgress and end the
 * dialog with MarkFinished, and both hand their work to the UI thread with BeginInvoke when
 * needed. Pressing the button or closing the window raises CancelRequested at most once, unless
 * the form was already marked finished. The _finished and _cancelSignaled flags turn later updates
 * and repeated cancel signals into no-ops.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace openChrome
{
    /// <summary>
    /// 下载进度框
    /// </summary>
    internal sealed class DownloadProgressForm : Form
    {
        readonly ProgressBar _bar = new ProgressBar();
        readonly Label _lblName = new Label();
        readonly Label _lblStats = new Label();
        readonly Button _btnCancel = new Button();
        /// <summary>
        /// Set by MarkFinished before it calls Close, so OnFormClosing does not report that close
        /// as a cancel.
        /// </summary>
        bool _finished;
        bool _cancelSignaled;

        public DownloadProgressForm(string displayFileName, IWin32Window owner)
        {
            Text = "下载";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ControlBox = true;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(420, 118);
            Font = SystemFonts.MessageBoxFont;

            _lblName.AutoEllipsis = true;
            _lblName.Location = new Point(12, 10);
            _lblName.Size = new Size(396, 18);
            _lblName.Text = string.IsNullOrWhiteSpace(displayFileName) ? "正在下载…" : displayFileName;

            _bar.Location = new Point(12, 34);
            _bar.Size = new Size(396, 18);
            _bar.Minimum = 0;
            _bar.Maximum = 100;
            // Starts as marquee because the total is unknown until an update arrives with a
            // positive totalBytes.
            _bar.Style = ProgressBarStyle.Marquee;

            _lblStats.Location = new Point(12, 58);
            _lblStats.Size = new Size(300, 18);
            _lblStats.Text = "准备中…";

            _btnCancel.Text = "取消";
            _btnCancel.Location = new Point(318, 82);
            _btnCancel.Size = new Size(90, 26);
            _btnCancel.Click += (_, __) => SignalCancel();

            Controls.Add(_lblName);
            Controls.Add(_bar);
            Controls.Add(_lblStats);
            Controls.Add(_btnCancel);

            // The owner is used only to borrow its icon.
            if (owner is Form f)
                Icon = f.Icon;
        }

        public event Action CancelRequested;

        public void ApplyProgress(long receivedBytes, long totalBytes, int percentComplete, long currentSpeedBps)
        {
            // Apply checks IsDisposed again because the form can be disposed between queueing the
            // work and running it.
            if (IsDisposed)
                return;

            void Apply()
            {
                if (IsDisposed || _finished)
                    return;

                if (totalBytes > 0)
                {
                    _bar.Style = ProgressBarStyle.Continuous;
                    // A percentComplete outside 0..100 is replaced by a value derived from the
                    // byte counts, e.g. 512 of 2048 bytes gives 25.
                    int pct = percentComplete >= 0 && percentComplete <= 100
                        ? percentComplete
                        : (int)Math.Min(100L, receivedBytes * 100L / Math.Max(1L, totalBytes));
                    // Clamping keeps Value inside the bar's 0..100 range, since an out-of-range
                    // value makes ProgressBar throw ArgumentOutOfRangeException.
                    _bar.Value = Math.Min(100, Math.Max(0, pct));
                }
                else
                {
                    _bar.Style = ProgressBarStyle.Marquee;
                }

                string sizePart = totalBytes > 0
                    ? FormatSize(totalBytes)
                    : "未知";
                string curPart = FormatSize(receivedBytes);
                // The speed segment is dropped when the speed is zero or negative, e.g. "1.5 MB /
                // 10 MB · 200 KB/s".
                string speedPart = currentSpeedBps > 0 ? " · " + FormatSize(currentSpeedBps) + "/s" : "";
                _lblStats.Text = $"{curPart} / {sizePart}{speedPart}";
            }

            if (InvokeRequired)
            {
                // If the form is torn down before the work can be queued, the update is silently
                // dropped.
                try { BeginInvoke((Action)Apply); }
                catch (ObjectDisposedException) { }
            }
            else
            {
                Apply();
            }
        }

        public void MarkFinished(bool cancelled)
        {
            if (IsDisposed)
                return;

            void Apply()
            {
                if (IsDisposed)
                    return;
                // Marked first so the Close below skips the cancel signal in OnFormClosing.
                _finished = true;
                _bar.Style = ProgressBarStyle.Continuous;
                _bar.Value = cancelled ? 0 : 100;
                _lblStats.Text = cancelled ? "已取消" : "已完成";
                _btnCancel.Enabled = false;
                Close();
            }

            if (InvokeRequired)
            {
                try { BeginInvoke((Action)Apply); }
                catch (ObjectDisposedException) { }
            }
            else
            {
                Apply();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A user closing the window from the title bar counts as a cancel request.
            if (!_finished && !_cancelSignaled)
                SignalCancel();
            base.OnFormClosing(e);
        }

        private void SignalCancel()
        {
            // Guarantees at most one CancelRequested per form and none once the download is
            // finished.
            if (_finished || _cancelSignaled)
                return;
            _cancelSignaled = true;
            CancelRequested?.Invoke();
        }

        /// <summary>
        /// Divides by 1024 until the value drops below 1024 or reaches TB, e.g. 1536 gives "1.5 KB"
        /// and 1048576 gives "1 MB" because the "0.#" format drops a zero fraction.
        /// </summary>
        private static string FormatSize(long bytes)
        {
            if (bytes < 1024)
                return bytes.ToString(CultureInfo.InvariantCulture) + " B";
            double v = bytes;
            string[] units = { "KB", "MB", "GB", "TB" };
            int u = -1;
            do
            {
                v /= 1024.0;
                u++;
            } while (v >= 1024.0 && u < units.Length - 1);
            return v.ToString("0.#", CultureInfo.InvariantCulture) + " " + units[u];
        }
    }
}
