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
        /// Where the first frame, or the part of one, starts in the buffer; length is the whole
        /// frame's length, or 0 while it is not all there.
        /// </summary>
        protected abstract int FindFrame(List<byte> bytes, out int length);

        public void Receive(byte[] bytes)
        {
            lock (buffer)
            {
                buffer.AddRange(bytes);
                while (true)
                {
                    int length;
                    buffer.RemoveRange(0, FindFrame(buffer, out length));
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

        protected override int FindFrame(List<byte> bytes, out int length)
        {
            byte[] begin = Encoding.GetBytes(BeginOfLine);
            byte[] end = Encoding.GetBytes(EndOfLine);
            int start = IndexOf(bytes, begin, 0);
            int stop = start < 0 ? -1 : IndexOf(bytes, end, start + begin.Length);
            length = stop < 0 ? 0 : stop + end.Length - start;
            // Without a beginning, only the bytes that may start one are kept.
            return start < 0 ? Math.Max(0, bytes.Count - begin.Length + 1) : start;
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

        protected override int FindFrame(List<byte> bytes, out int length)
        {
            byte[] mask = Mask ?? new byte[0];
            int start = IndexOf(bytes, mask, 0);
            int size = mask.Length + LenLength + StaticLength;
            length = start >= 0 && bytes.Count - start >= size ? size : 0;
            return start < 0 ? Math.Max(0, bytes.Count - mask.Length + 1) : start;
        }
    }
}
