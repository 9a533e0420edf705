// Replacement for KoboldCom's protocol analyzers (the library is not served here): each frames the
// bytes it is given, sets Raw to a whole frame and calls Analyze.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace KoboldCom
{
    public abstract class ProtocolAnalyzer<T> : IAnalyzer
    {
        public delegate void DataAnalyzedHandler(ProtocolAnalyzer<T> m);

        public event DataAnalyzedHandler OnDataAnalyzed;

        private readonly List<byte> buffer = new List<byte>();
        private bool valid;

        public T Data { get; set; }
        public byte[] Raw { get; set; }
        public int TimeOut { get; set; }

        /// <summary>
        /// Setting it true raises OnDataAnalyzed.
        /// </summary>
        public bool Valid
        {
            get { return valid; }
            set
            {
                valid = value;
                if (value)
                {
                    OnDataAnalyzed?.Invoke(this);
                }
            }
        }

        public abstract void Analyze();

        /// <summary>
        /// The bytes a frame starts with.
        /// </summary>
        protected abstract byte[] Start { get; }

        /// <summary>
        /// The length of the frame at the buffer's start, or 0 while it is not all there.
        /// </summary>
        protected abstract int FrameLength(List<byte> bytes);

        public void Receive(byte[] bytes)
        {
            lock (buffer)
            {
                buffer.AddRange(bytes);
                byte[] start = Start;
                while (true)
                {
                    int index = IndexOf(buffer, start, 0);
                    // Bytes before a frame are dropped; without one, only those that may begin it
                    // are kept.
                    buffer.RemoveRange(0, index < 0 ? Math.Max(0, buffer.Count - start.Length + 1) : index);
                    int length = index < 0 ? 0 : FrameLength(buffer);
                    if (length == 0)
                    {
                        return;
                    }
                    Raw = buffer.GetRange(0, length).ToArray();
                    buffer.RemoveRange(0, length);
                    Analyze();
                }
            }
        }

        /// <summary>
        /// Where pattern starts in bytes at or after from, or -1.
        /// </summary>
        protected static int IndexOf(List<byte> bytes, byte[] pattern, int from)
        {
            for (int i = from; i <= bytes.Count - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && bytes[i + j] == pattern[j])
                {
                    j++;
                }
                if (j == pattern.Length)
                {
                    return i;
                }
            }
            return -1;
        }

        public override string ToString()
        {
            return Convert.ToString(Data, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Frames text from BeginOfLine to EndOfLine, both included.
    /// </summary>
    public abstract class TextProtocolAnalyzer<T> : ProtocolAnalyzer<T>
    {
        public string BeginOfLine { get; set; } = "";
        public string EndOfLine { get; set; } = "";
        public Encoding Encoding { get; set; } = Encoding.ASCII;

        protected override byte[] Start => Encoding.GetBytes(BeginOfLine);

        protected override int FrameLength(List<byte> bytes)
        {
            byte[] end = Encoding.GetBytes(EndOfLine);
            int stop = IndexOf(bytes, end, Start.Length);
            return stop < 0 ? 0 : stop + end.Length;
        }
    }

    /// <summary>
    /// Frames Mask, then LenLength length bytes, then StaticLength data bytes.
    /// </summary>
    public abstract class HexProtocolAnalyzer<T> : ProtocolAnalyzer<T>
    {
        public byte[] Mask { get; set; }
        public byte[] CheckData { get; set; }
        public int LenLength { get; set; }
        public int StaticLength { get; set; }

        protected override byte[] Start => Mask ?? new byte[0];

        protected override int FrameLength(List<byte> bytes)
        {
            int size = Start.Length + LenLength + StaticLength;
            return bytes.Count >= size ? size : 0;
        }
    }
}
