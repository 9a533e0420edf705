/*
 * Feeds text through Device objects on named COM ports, then checks what reaches the page through
 * Script calls and the server through its requests. LoggedInWith links one device under a settings
 * key, logs in, and runs the body while the device is still open, disposing it afterwards. The
 * last test drives the scale protocol parser directly through a Communicator, with no form.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Windows.Forms;
using KoboldCom;
using Xunit;
using static openChrome.Tests.Ui;

namespace openChrome.Tests
{
    public class DeviceTests
    {
        /// <summary>
        /// Logs in with a device linked as COM1 under the port key, then runs test.
        /// </summary>
        static void LoggedInWith(string portKey, Action<Server, Device> test)
        {
            using (Server server = new Server())
            {
                Run(new[] { "url=" + server.Url, portKey + "=COM1", "machineid=m7" }, dir =>
                {
                    using (Device device = new Device(dir, "COM1"))
                    {
                        LogIn(server);
                        test(server, device);
                    }
                });
            }
        }

        [Fact]
        public void ScannedCodeReachesThePageEscapedWithoutLineBreaks()
        {
            LoggedInWith("BARCODECOM", (server, scanner) =>
            {
                // A code split over two sends, with a quote and a CR LF, must reach itemPrint
                // joined, with the quote escaped and the line break dropped; two pieces from the
                // split mean exactly one call.
                scanner.Send("AB'");
                scanner.Send("C\r\n");
                WaitFor(() => Output.Contains(Script("itemPrint(-1,'AB\\'C')")));
                Assert.Equal(2, Output.Split(new[] { "itemPrint" }, 0).Length);
            });
        }

        [Fact]
        public void ScaleReadingReachesThePageAndTheServer()
        {
            // A culture whose decimal separator is a comma reads the frame's dot all the same.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            try
            {
                LoggedInWith("chencom", (server, scale) =>
                {
                    // The frame wn12.50kg arrives in two parts: the page gets the text 12.50,
                    // while the server gets the number 12.5 with a dot despite the comma culture.
                    scale.Send("wn12.");
                    scale.Send("50kg");
                    WaitFor(() => Output.Contains(Script("setChenText('12.50','m7')")) && server.Got("GET /touch/setMabiao2?u=m7&data=12.5"));
                });
            }
            finally
            {
                // Reset so that threads started by later tests do not begin in de-DE.
                CultureInfo.DefaultThreadCurrentCulture = null;
            }
        }

        [Fact]
        public void OnlyTheTwelfthMeterChunkReachesThePage()
        {
            LoggedInWith("mabiaocom", (server, meter) =>
            {
                // Twelve chunks, L1 to L12, are sent, and only L12 may reach setMabiaoText, as the
                // single call count checks.
                for (int i = 1; i <= 12; i++)
                {
                    meter.Send("L" + i + "\r\n");
                }
                WaitFor(() => Output.Contains(Script("setMabiaoText('L12','m7')")));
                Assert.Equal(2, Output.Split(new[] { "setMabiaoText" }, 0).Length);
            });
        }

        [Fact]
        public void TitleShowsTheConnectedPorts()
        {
            Run(new[] { "BARCODECOM=COM1", "chencom=COM2", "mabiaocom=COM3" }, dir =>
            {
                using (new Device(dir, "COM1"))
                using (new Device(dir, "COM2"))
                using (new Device(dir, "COM3"))
                {
                    Assert.Equal("3,2已经连接", Field<GroupBox>(Start(), "groupBox1").Text);
                }
            });
        }

        [Fact]
        public void ProtocolsReadScaleFramesSplitOrAfterNoise()
        {
            Run(new string[0], dir =>
            {
                using (Device scale = new Device(dir, "COM4"))
                {
                    Communicator communicator = new Communicator(new KoboldCom.SerialPort(), new MyProtocols());
                    Assert.True(communicator.Com.Open(new SerialPortSetting { Port = 4, Baudrate = 9600 }));
                    ConcurrentQueue<double> readings = new ConcurrentQueue<double>();
                    ((MyProtocols)communicator.Analyzers).comm.OnDataAnalyzed += m => readings.Enqueue(m.Data);
                    // The sends are a whole frame, noise ahead of a frame split in three, and a
                    // trailing wn with no end. Exactly 12.5 and 13.25 must come out, so noise is
                    // skipped, the parts are joined and no reading comes from the unfinished
                    // frame.
                    scale.Send("wn12.5kg");
                    scale.Send("noise w");
                    scale.Send("n13.");
                    scale.Send("25kgwn");
                    WaitFor(() => readings.Count == 2);
                    Assert.Equal(new[] { 12.5, 13.25 }, readings);
                }
                // The Dlb protocol is checked on a fixed raw frame with no port, and Analyze sets
                // Data from Raw.
                MyProtocols.DlbProtocol dlb = new MyProtocols.DlbProtocol { Raw = new byte[] { 1, 3, 4, 0, 0, 0, 4, 0, 0, 0x30, 0x3A } };
                dlb.Analyze();
                Assert.Equal(12.35, dlb.Data);
            });
        }
    }
}
