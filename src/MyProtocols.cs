/*
 * Supplies the analyzer collection that the KoboldCom types consume. Its only element is the text
 * analyzer built lazily by comm, and both the indexer and the enumerator expose it. The text
 * analyzer takes the first signed decimal number from a frame bounded by its begin and end
 * markers. The hex analyzer reads a big-endian 32-bit integer after the header and length bytes
 * and scales it by 0.001.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using KoboldCom;

namespace openChrome
{
    public class MyProtocols : IAnalyzerCollection
    {
        // 开发者 应在这里配置自己的协议解析器
        // 并为 IAnalyzerCollection 派生类提供成员 comm 或者其他的协议解析器
        //如果你有自定义二进制协议请自行查看 HexProtocolAnalyzer实现 

        readonly IAnalyzer[] _innerArray;
        // 这个解析器是示例解析器, 用不到请删除
        public class yaohuaProtocol : TextProtocolAnalyzer<double>
        {
            public yaohuaProtocol()
            {
                BeginOfLine = "wn"; 
                EndOfLine = "kg";

            }
            public override void Analyze()
            {
                // 文本协议给的是ASC II串 ， 你可以在raw中获得当前报文的字符
                // 使用Encoding(基类中可以获得) 可以转为string
                var str = Encoding.GetString(Raw);
                // 对报文进行拆分截取 或者截取我已经实现了字符串转double
                var match = System. Text.RegularExpressions.Regex.Match(str, @"[-+]?\d*\.?\d+");
                // If no number is found, Data and Valid are left unchanged.
                if (match.Success)
                {
                    // InvariantCulture keeps '.' as the decimal separator on any locale, e.g. the
                    // text "wn+12.5kg" yields 12.5.
                    Data = double.Parse(match.Value, System.Globalization.CultureInfo.InvariantCulture);
                    Valid = true;//Valid对类外部可见
                }

            }
        }

        public class DlbProtocol : HexProtocolAnalyzer<double>
        {
            //加入头帧后面的6个字节数据，可以在确定头帧为1 3后合并下判断
            // 编辑协议时重写这里的内容
            public DlbProtocol()
            {
                Mask = new byte[] { 0x01, 0x03, 0x04 };//数据帧头 如果不需要头帧请删掉这句或者 Mask = null; 
                TimeOut = 5; //超时时间设置
                CheckData = null; // 无校验
                LenLength = 4;  // 长度字节数 
                StaticLength = 4; // 重量字节数
            }

            // 协议频繁触发执行时间越短越好
            public override void Analyze()
            {

                // byte[]
                var offset = (Mask??new byte[]{}).Length + LenLength;
                // The offset skips the header and the LenLength count, so with the three-byte Mask
                // and LenLength 4 the value starts at Raw[7].
                byte[] valueBytes = new byte[4];//因为可配置 所以不能直接写 Raw[0] 1 2 3 去操作
                Array.Copy(Raw, offset, valueBytes, 0, 4);
                // The wire bytes are big-endian, so little-endian hosts reverse them, e.g. 00 00
                // 30 39 reads as 12345.
                if (BitConverter.IsLittleEndian)//系统类型判断
                {
                    Array.Reverse(valueBytes);
                }
                var result = BitConverter.ToInt32(valueBytes, 0);
                // For example, a raw value of 1234567 becomes 1234.567 and rounds to 1234.57.
                Data = Math.Round(result * 0.001, 2);//result*0.001 保留小数点后两位
                Valid = true;

            }
        }

        // 注册解析器 当你想要使用解析器时请将它们的实例添加到容器中
        ProtocolAnalyzer<double> _comm;
        public ProtocolAnalyzer<double> comm { 
            get {
                // The constructor reads comm, so _comm already exists once construction has
                // finished.
                if (_comm == null)
                {
                    _comm = new yaohuaProtocol();
                }
                return _comm;
            } 
        }

        public MyProtocols()
        {
            _innerArray = new IAnalyzer[]
            {
                comm
            };
        }

        /// <summary>
        /// An out-of-range index throws IndexOutOfRangeException from the array.
        /// </summary>
        public IAnalyzer this[int index] { get {return _innerArray[index]; } }

        /// <summary>
        /// Yields the analyzers in array order.
        /// </summary>
        public IEnumerator<IAnalyzer> GetEnumerator()
        {
            foreach(var item in _innerArray)
            {
                yield return item;
            }
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
