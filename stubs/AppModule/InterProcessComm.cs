// Stand-in for the named-pipe library AppModule.InterProcessComm, which has no package: the
// interfaces and types that Program and PipeManager use.
using System;
using System.IO;

namespace AppModule.InterProcessComm
{
    /// <summary>
    /// The owner of the server pipes: a pipe hands it each request it reads and leaves through
    /// RemoveServerChannel when its client is done.
    /// </summary>
    public interface IChannelManager
    {
        string HandleRequest(string request);
        void RemoveServerChannel(object param);
    }

    public interface IInterProcessConnection : IDisposable
    {
        void Connect();
        void Write(string text);
        void Close();
    }

    public enum InterProcessConnectionState
    {
        NotSet,
        WaitingForClient,
        ConnectedToClient,
        Closed
    }

    public class InterProcessIOException : IOException
    {
        public InterProcessIOException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
