/*
 * Runs the UI tests one at a time on a single STA thread that owns every window, captures standard
 * output, and supplies an HTTP server and a serial device for the program under test to talk to. A
 * test goes through Ui.Run, which prepares touch.ini and a fresh working directory, runs the test
 * on that thread and rethrows its failure on the caller. Inside a test, WaitFor pumps messages
 * until a condition holds, and Answer and AnswerMessage answer modal windows from a timer on the
 * same thread. Server and Device are created per test and must be disposed, which restores the
 * default proxy or stops socat.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using openChrome;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace openChrome.Tests
{
    /// <summary>
    /// Every test runs on one thread that owns all the windows, with touch.ini, the working
    /// directory and standard output of its own.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Queue of test bodies; only the thread started in the static constructor takes from it,
        /// so tests never overlap.
        /// </summary>
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        static readonly StringWriter output = new StringWriter();
        /// <summary>
        /// All console writes go through this wrapper; Output and Run read and clear the buffer
        /// under a lock on it.
        /// </summary>
        static readonly TextWriter console = TextWriter.Synchronized(output);
        public static readonly string Ini = AppContext.BaseDirectory + "/touch.ini";

        static Ui()
        {
            Console.SetOut(console);
            // STA, as WinForms windows and dialogs expect; the thread runs for the whole test run
            // and, being a background thread, does not keep the process alive.
            Thread thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static string Output { get { lock (console) return output.ToString(); } }

        public static void Run(string[] ini, Action<string> test)
        {
            // Filled on the UI thread and read only after done is set.
            ExceptionDispatchInfo error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            work.Add(() =>
            {
                // A new directory per test, so files that one test leaves behind are not seen by
                // the next.
                string dir = Path.Combine(Path.GetTempPath(), "openChrome." + Guid.NewGuid().ToString("N"));
                try
                {
                    // Clears the captured output so that Output holds only what this test wrote.
                    lock (console) output.GetStringBuilder().Clear();
                    // For example, ini { "a=1" } writes the two lines "[TOUCH]" and "a=1".
                    File.WriteAllLines(Ini, new[] { "[TOUCH]" }.Concat(ini));
                    Directory.CreateDirectory(dir);
                    // Relative paths in the program, such as a serial port opened as the file
                    // COM1, now resolve inside dir.
                    Directory.SetCurrentDirectory(dir);
                    test(dir);
                }
                catch (Exception e)
                {
                    error = ExceptionDispatchInfo.Capture(e);
                }
                finally
                {
                    // Copied with ToList first, because disposing a form removes it from OpenForms
                    // during the loop.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        form.Dispose();
                    }
                    done.Set();
                }
            });
            done.Wait();
            // Rethrows on the caller's thread with the test's own stack trace, so xunit reports
            // the real failure.
            error?.Throw();
        }

        /// <summary>
        /// Pumps this thread's messages until condition holds; fails after 15 seconds.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                // Checked before each pump, so a condition already true never fails even after a
                // long step.
                Assert.True(watch.Elapsed.TotalSeconds < 15, "timed out");
                // Lets queued window messages, timers and browser callbacks run on this thread
                // while the test waits.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Answers the next window that match finds, from within its modal loop, again at each
        /// tick until that window is gone (a click may come before the window takes it).
        /// </summary>
        public static void Answer(Func<Form, bool> match, Action<Form> answer)
        {
            Form target = null;
            // A WinForms timer ticks on this thread even while a modal dialog runs its own message
            // loop, which is how a dialog shown by a click can still be answered.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The first visible match is kept; later ticks answer that same window rather than
                // searching again.
                target = target ?? Application.OpenForms.Cast<Form>().FirstOrDefault(f => match(f) && f.Visible);
                if (target == null) return;
                if (target.Visible && !target.IsDisposed) answer(target);
                else timer.Dispose();
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next message box with result and gives back its text.
        /// </summary>
        public static Func<string> AnswerMessage(DialogResult result)
        {
            string text = null;
            // Message boxes are found by the name of their runtime type, and their text is read
            // from a non-public field.
            Answer(f => f.GetType().Name == "MessageBoxForm", box =>
            {
                text = (string)Field(box, "msgbox_text");
                box.DialogResult = result;
            });
            // Returns null until the box has been answered.
            return () => text;
        }

        public static object Field(object owner, string name)
        {
            // Walks up the base types because GetField with these flags does not find private
            // fields declared in a base class; throws MissingFieldException when none has the
            // name.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null) return field.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        public static T Field<T>(Form1 form, string name) => (T)Field(form, name);

        public static void Click(Form1 form, string button) => Field<Button>(form, button).PerformClick();

        /// <summary>
        /// Raises a key event on a control as the keyboard would.
        /// </summary>
        public static void Key(Control control, string handler, Keys keys)
        {
            // handler names a non-public instance method on Control, such as OnKeyDown, which the
            // control's own overrides then receive.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyEventArgs(keys) });
        }

        public static Form1 Start()
        {
            Form1 form = new Form1();
            form.Show();
            return form;
        }

        /// <summary>
        /// Starts the login window and logs in against server, up to /home/index.
        /// </summary>
        public static Form1 LogIn(Server server)
        {
            Form1 form = Start();
            Click(form, "btnLogin");
            // Form1.browser is static; the wait ends once the login POST arrived and the browser
            // has followed the redirect that Serve sends.
            WaitFor(() => server.Got("POST /home/login") && Form1.browser.Address == server.Url + "/home/index");
            return form;
        }

        /// <summary>
        /// For example, Script("a()") is "script: a()".
        /// </summary>
        public static string Script(string script) => "script: " + script;
    }

    /// <summary>
    /// A test's own HTTP server on this machine, serving proxied requests by their path too. It
    /// keeps "METHOD path?query" of each request, then " body" where it has one, and the path of
    /// each answer it ended.
    /// </summary>
    sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>(), Ended = new ConcurrentQueue<string>();
        public readonly string Url;
        public Func<HttpListenerRequest, string> Answer = request => "page " + request.Url.PathAndQuery;
        readonly IWebProxy proxy = WebRequest.DefaultWebProxy;

        public Server(bool asProxy = false)
        {
            // Port 0 makes the system choose a free port; it is read and released, then handed to
            // the HttpListener.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Url = "http://127.0.0.1:" + port;
            // The * host matches any Host header, so requests sent through this server as a proxy
            // are answered by their path too.
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            // Requests that WebClient sends through the default proxy then come here, which is how
            // tests see outside URLs; Dispose puts back the earlier proxy.
            if (asProxy) WebRequest.DefaultWebProxy = new WebProxy(Url);
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public bool Got(string request) => Requests.Any(r => r.StartsWith(request));

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // GetContext throws once Dispose closes the listener, which ends this thread.
                try { context = listener.GetContext(); } catch (Exception) { return; }
                string path = context.Request.Url.AbsolutePath;
                // Read for every request; for a GET the body is empty and nothing is appended.
                string form = new StreamReader(context.Request.InputStream).ReadToEnd();
                // For example, a login posting "user=a" is recorded as "POST /home/login user=a".
                Requests.Enqueue(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + (form == "" ? "" : " " + form));
                HttpListenerResponse response = context.Response;
                try
                {
                    if (path == "/home/login")
                    {
                        response.Redirect(Url + "/home/index");
                        response.Close();
                        // Skips Ended, so a login never appears there.
                        continue;
                    }
                    if (path.StartsWith("/files/"))
                    {
                        // An attachment, sent in two halves so that a download takes a while.
                        response.AddHeader("Content-Disposition", "attachment; filename=\"" + path.Substring(7) + "\"");
                        // Eight bytes are promised and sent as two four-byte halves half a second
                        // apart, so the download stays open in between.
                        response.ContentLength64 = 8;
                        response.OutputStream.Write(Encoding.ASCII.GetBytes("half"), 0, 4);
                        response.OutputStream.Flush();
                        Thread.Sleep(500);
                        response.OutputStream.Write(Encoding.ASCII.GetBytes("done"), 0, 4);
                    }
                    else
                    {
                        // A null answer gives an empty body.
                        byte[] body = Encoding.UTF8.GetBytes(Answer(context.Request) ?? "");
                        response.ContentLength64 = body.Length;
                        response.OutputStream.Write(body, 0, body.Length);
                    }
                    response.Close();
                }
                catch (Exception)
                {
                }
                // Reached even when writing failed, for example when the client went away, so
                // Ended lists every non-login request that finished.
                Ended.Enqueue(path);
            }
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = proxy;
            listener.Close();
        }
    }

    /// <summary>
    /// A serial device: socat links a pseudo-terminal as name (COM1, …) in dir, and the test
    /// writes to its other end.
    /// </summary>
    sealed class Device : IDisposable
    {
        readonly Process socat;
        readonly FileStream end;

        public Device(string dir, string name)
        {
            string port = Path.Combine(dir, name), other = port + ".device";
            // The two pseudo-terminals are linked: bytes written to other are read from port.
            socat = Process.Start("socat", "pty,raw,echo=0,link=" + port + " pty,raw,echo=0,link=" + other);
            // socat creates the links asynchronously, so the test waits for both before opening
            // one.
            Ui.WaitFor(() => File.Exists(port) && File.Exists(other));
            end = new FileStream(other, FileMode.Open, FileAccess.Write);
        }

        public void Send(string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            end.Write(bytes, 0, bytes.Length);
            end.Flush();
            // Gives the reading thread time to pass the bytes on before the test checks their
            // effect.
            Thread.Sleep(150);
        }

        public void Dispose()
        {
            end.Dispose();
            socat.Kill();
        }
    }
}
