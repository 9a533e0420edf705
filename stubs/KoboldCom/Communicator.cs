// Replacement for KoboldCom's Communicator (the library is not served here): raises each chunk
// from its port and lets each analyzer frame the bytes gathered so far.
using System.Collections.Generic;

namespace KoboldCom
{
    public class Communicator
    {
        public delegate void RawDataReceivedHandler(byte[] bytes);

        public event RawDataReceivedHandler OnRawDataReceived;

        public Communicator(SerialPort com, IAnalyzerCollection analyzers)
        {
            Com = com;
            Analyzers = analyzers;
            com.DataReceived += bytes =>
            {
                OnRawDataReceived?.Invoke(bytes);
                foreach (IAnalyzer analyzer in Analyzers)
                {
                    analyzer.Receive(bytes);
                }
            };
        }

        public SerialPort Com { get; }
        public IAnalyzerCollection Analyzers { get; }
    }

    public interface IAnalyzer
    {
        /// <summary>
        /// Adds a chunk to the analyzer's buffer and analyzes each whole frame in it.
        /// </summary>
        void Receive(byte[] bytes);
    }

    public interface IAnalyzerCollection : IEnumerable<IAnalyzer>
    {
        IAnalyzer this[int index] { get; }
    }
}
