// Stand-in for the named-pipe library AppModule.NamedPipes, which has no package: the members
// Program and PipeManager call, on System.IO.Pipes. A message travels as its UTF-8 length
// (4 bytes) followed by its UTF-8 bytes.
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using AppModule.InterProcessComm;

namespace AppModule.NamedPipes
{
    /// <summary>
    /// The client end: Connect, Write one or more messages, Close.
    /// </summary>
    public class ClientPipeConnection : IInterProcessConnection
    {
        private const int CONNECT_TIMEOUT = 2000;

        private NamedPipeClientStream _stream;

        public ClientPipeConnection(string name)
            : this(name, ".")
        {
        }

        public ClientPipeConnection(string name, string server)
        {
            _stream = new NamedPipeClientStream(server, name, PipeDirection.Out);
        }

        public void Connect()
        {
            try
            {
                _stream.Connect(CONNECT_TIMEOUT);
            }
            catch (Exception e)
            {
                throw new InterProcessIOException("No pipe server answered", e);
            }
        }

        public bool TryConnect()
        {
            try
            {
                Connect();
                return true;
            }
            catch (InterProcessIOException)
            {
                return false;
            }
        }

        public void Write(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            _stream.Write(BitConverter.GetBytes(bytes.Length), 0, 4);
            _stream.Write(bytes, 0, bytes.Length);
            _stream.Flush();
        }

        public void Close()
        {
            _stream.Dispose();
        }

        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>
    /// The server end of one connection.
    /// </summary>
    public class PipeConnection
    {
        private static int _lastHandle = 0;

        private NamedPipeServerStream _stream;
        private InterProcessConnectionState _state = InterProcessConnectionState.NotSet;

        /// <summary>
        /// A number of its own for each connection, the key PipeManager keeps it under.
        /// </summary>
        public int NativeHandle { get; private set; }

        public PipeConnection(string name, uint outBuffer, uint inBuffer)
        {
            NativeHandle = Interlocked.Increment(ref _lastHandle);
            _stream = new NamedPipeServerStream(name, PipeDirection.In, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.None, (int)inBuffer, (int)outBuffer);
        }

        public InterProcessConnectionState GetState()
        {
            return _state;
        }

        public void WaitForClient()
        {
            _state = InterProcessConnectionState.WaitingForClient;
            try
            {
                _stream.WaitForConnection();
            }
            catch (Exception e)
            {
                _state = InterProcessConnectionState.Closed;
                throw new InterProcessIOException("The pipe could not wait for a client", e);
            }
            _state = InterProcessConnectionState.ConnectedToClient;
        }

        /// <summary>
        /// The next message, or null when the client has closed its end or the message is longer
        /// than maxReadBytes.
        /// </summary>
        public string Read(int maxReadBytes)
        {
            byte[] length = ReadBytes(4);
            if (length == null)
            {
                return null;
            }
            int count = BitConverter.ToInt32(length, 0);
            if (count < 0 || count > maxReadBytes)
            {
                return null;
            }
            byte[] bytes = ReadBytes(count);
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        private byte[] ReadBytes(int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = _stream.Read(buffer, read, count - read);
                if (n == 0)
                {
                    return null;
                }
                read += n;
            }
            return buffer;
        }

        public void Close()
        {
            _state = InterProcessConnectionState.Closed;
            _stream.Dispose();
        }
    }

    /// <summary>
    /// One server pipe of PipeManager: Connect waits for a client, Start reads its requests on a
    /// thread of its own and hands each to Program.PipeManager.
    /// </summary>
    public sealed class ServerNamedPipe : IDisposable
    {
        public PipeConnection PipeConnection;
        public Thread PipeThread;
        public DateTime LastAction;
        public bool Listen = true;

        private int _maxReadBytes;

        public ServerNamedPipe(string name, uint outBuffer, uint inBuffer, int maxReadBytes, bool secure)
        {
            _maxReadBytes = maxReadBytes;
            PipeConnection = new PipeConnection(name, outBuffer, inBuffer);
        }

        public void Connect()
        {
            PipeConnection.WaitForClient();
        }

        public void Start()
        {
            PipeThread = new Thread(PipeListener);
            PipeThread.IsBackground = true;
            PipeThread.Start();
        }

        private void PipeListener()
        {
            IChannelManager manager = GarraLia.Program.PipeManager;
            try
            {
                string request;
                while (Listen && (request = PipeConnection.Read(_maxReadBytes)) != null)
                {
                    LastAction = DateTime.Now;
                    manager.HandleRequest(request);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Dispose();
                // A pipe that PipeManager stopped (Listen false) has been removed by it already.
                if (Listen)
                {
                    manager.RemoveServerChannel(PipeConnection.NativeHandle);
                }
            }
        }

        public void Dispose()
        {
            PipeConnection.Close();
        }
    }
}
