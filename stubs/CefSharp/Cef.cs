// Stand-in for CefSharp (not served here; CEF needs Windows): Cef, its settings and the types that
// this program's browser code names. No renderer and no script engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace CefSharp
{
    public static class Cef
    {
        /// <summary>
        /// Runs the tasks given to it; there is no separate CEF UI thread here.
        /// </summary>
        public static TaskFactory UIThreadTaskFactory { get; } = new TaskFactory();

        /// <summary>
        /// Creates the cache folder, as CEF does on start.
        /// </summary>
        public static bool Initialize(CefSettings settings)
        {
            Directory.CreateDirectory(settings.CachePath);
            return true;
        }
    }

    public class CefSettings
    {
        public string CachePath { get; set; }
        public string AcceptLanguageList { get; set; }
        public string LogFile { get; set; }
        public LogSeverity LogSeverity { get; set; }
    }

    public enum LogSeverity
    {
        Verbose,
    }

    public static class CefSharpSettings
    {
        public static bool WcfEnabled { get; set; }
    }

    public class JavascriptObjectRepository
    {
        public JavascriptBindingSettings Settings { get; } = new JavascriptBindingSettings();

        /// <summary>
        /// The registered objects by name, as the pages reach them (selbevel.printBill(…)).
        /// </summary>
        public Dictionary<string, object> BoundObjects { get; } = new Dictionary<string, object>();

        public void Register(string name, object objectToBind, bool isAsync)
        {
            BoundObjects.Add(name, objectToBind);
        }
    }

    public class JavascriptBindingSettings
    {
        public bool LegacyBindingEnabled { get; set; }
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IFrame frame, string url)
        {
            Frame = frame;
            Url = url;
        }

        public IFrame Frame { get; }
        public string Url { get; }
    }

    public enum KeyType
    {
        RawKeyDown,
    }

    [Flags]
    public enum CefEventFlags
    {
        None = 0,
        ShiftDown = 1 << 1,
        ControlDown = 1 << 2,
        AltDown = 1 << 3,
    }

    public enum WindowOpenDisposition
    {
        NewForegroundTab,
        SaveToDisk,
    }
}
