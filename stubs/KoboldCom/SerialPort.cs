// Replacement for KoboldCom's serial port (the library is not served here): opens "COM" + Port and
// hands each chunk that arrives to its Communicator.
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace KoboldCom
{
    public class SerialPortSetting
    {
        public int Port { get; set; }
        public int Baudrate { get; set; }
    }

    public class SerialPort
    {
        public Encoding Encoding { get; set; } = Encoding.ASCII;

        internal event Action<byte[]> DataReceived;

        /// <summary>
        /// Opens the port at its baud rate; where that is refused (Mono on a pseudo-terminal,
        /// which has no modem lines), the same name is opened as a file. False when neither opens.
        /// </summary>
        public bool Open(SerialPortSetting setting)
        {
            string name = "COM" + setting.Port;
            Stream stream;
            try
            {
                System.IO.Ports.SerialPort port = new System.IO.Ports.SerialPort(name, setting.Baudrate);
                port.Open();
                stream = port.BaseStream;
            }
            catch (Exception)
            {
                try
                {
                    stream = new FileStream(name, FileMode.Open, FileAccess.Read);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            new Thread(() => Read(stream)) { IsBackground = true }.Start();
            return true;
        }

        /// <summary>
        /// Hands on each chunk until the port closes.
        /// </summary>
        private void Read(Stream stream)
        {
            byte[] buffer = new byte[4096];
            int count;
            try
            {
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    byte[] chunk = new byte[count];
                    Array.Copy(buffer, chunk, count);
                    DataReceived?.Invoke(chunk);
                }
            }
            catch (IOException)
            {
            }
        }
    }
}
