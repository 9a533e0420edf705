/*
 * Starts the Windows Forms app as a single instance, using a named mutex to decide whether this
 * process runs the main form or hands focus to the copy already running. The first process holds
 * the mutex while its form runs. A later process tries to restore that process's main window and
 * bring it to the front, and retries for about two seconds before showing a notice.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace openChrome
{
    static class Program
    {
        private const string SingleInstanceMutexName = "ELVORAMutexName";
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        const int SW_RESTORE = 9;
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool createdNew;
            // Because initial ownership is requested, createdNew is true only for the process that
            // creates the mutex.
            var m = new Mutex(true, SingleInstanceMutexName, out createdNew);
            if (!createdNew)
            {
                // 如果已经有程序实例存在，则激活已有的实例
                ActivateExistingInstance();
               
            }
            else
            {
                // 这里是正常的程序启动代码
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                try
                {
                    Application.Run(new Form1());
                }
                finally
                {
                    // Releasing the mutex in finally frees the name even if the form throws, so a
                    // new instance can start afterwards.
                    m.ReleaseMutex();
                    m.Dispose();
                }
            }
        }

        private static void ActivateExistingInstance()
        {
            Process currentProcess = Process.GetCurrentProcess();

            // 多次尝试激活已有实例
            for (int i = 0; i < 10; i++)
            {
                foreach (var process in Process.GetProcessesByName(currentProcess.ProcessName))
                {
                    if (process.Id != currentProcess.Id) // 不是当前进程
                    {
                        IntPtr mainWindowHandle = process.MainWindowHandle;
                        // A zero handle means the other process has no main window yet, so the
                        // loop waits and looks again.
                        if (mainWindowHandle != IntPtr.Zero)
                        {
                            ShowWindowAsync(mainWindowHandle, SW_RESTORE); // 恢复窗口
                            SetForegroundWindow(mainWindowHandle); // 置于前台
                            return; // 成功激活，退出函数
                        }
                    }
                }
                // Ten passes with a 200 ms wait give the running copy about two seconds to show
                // its window.
                Thread.Sleep(200); // 等待一段时间后重试
            }
            MessageBox.Show("程序已在运行。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }


        static void StartExe(string filePath) {
            // 获取所有名为 grwebapp6.exe 的进程
            Process[] processes = Process.GetProcessesByName("grwebapp6");

            // 遍历并强制关闭这些进程
            foreach (Process process in processes)
            {
                // Ends every process with that name, so only the one started below is left
                // running.
                process.Kill();
                
            }

            // 启动新的 grwebapp6.exe 进程
            Process newProcess = new Process();
            newProcess.StartInfo.UseShellExecute = true; // 使用操作系统的 shell 来启动进程
            // With shell execute, the file name is looked up in this working directory, a report
            // folder next to the application directory.
            newProcess.StartInfo.WorkingDirectory = AppContext.BaseDirectory + "/../report";
            newProcess.StartInfo.FileName= "grwebapp6.exe";
            newProcess.Start();
        }
    }
}
