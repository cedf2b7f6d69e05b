// Stand-in for the program's missing core framework.
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;

namespace Brivelin.CyUtil.IO
{
    /// <summary>A named pipe through which another application hands over text (a server end that receives).</summary>
    public class ManagedPipe : IDisposable
    {
        public enum ManagedPipeType
        {
            Inbound,
            Outbound,
        }

        public enum BlockingMode
        {
            Wait,
            NoWait,
        }

        private readonly string m_name;
        private readonly ManagedPipeType m_type;
        private readonly int m_bufferSize;
        private NamedPipeServerStream m_stream;

        public ManagedPipe(string name, ManagedPipeType type, BlockingMode blockingMode, int bufferSize)
        {
            m_name = name;
            m_type = type;
            m_bufferSize = bufferSize;
        }

        public void Open()
        {
            m_stream = new NamedPipeServerStream(m_name, m_type == ManagedPipeType.Inbound ? PipeDirection.In : PipeDirection.Out, 1,
                                                 PipeTransmissionMode.Byte, PipeOptions.None, m_bufferSize, m_bufferSize);
        }

        public void WaitForClientToConnect()
        {
            m_stream.WaitForConnection();
        }

        /// <summary>Reads what the client sent until it closes its end; null when nothing came.</summary>
        public string Receive()
        {
            using (var reader = new StreamReader(m_stream, Encoding.UTF8, false, m_bufferSize, true))
            {
                string text = reader.ReadToEnd();
                return text.Length > 0 ? text : null;
            }
        }

        public void DisconnectClient()
        {
            m_stream.Disconnect();
        }

        public void Dispose()
        {
            if (m_stream != null)
            {
                m_stream.Dispose();
            }
        }
    }
}
