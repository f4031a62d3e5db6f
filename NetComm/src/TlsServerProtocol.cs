using System.IO;
using Org.BouncyCastle.Security;

namespace NetComm
{
    /// <summary>
    /// BouncyCastle's TlsServerProtocol with the event tlsServerThread subscribes to (the code was
    /// written against a patched copy of BouncyCastle): meventClientClosed is raised once when the
    /// client ends the session with a close_notify alert.
    /// </summary>
    public class TlsServerProtocol : Org.BouncyCastle.Crypto.Tls.TlsServerProtocol
    {
        public delegate void eventClientClosed();

        public event eventClientClosed meventClientClosed;

        public TlsServerProtocol(Stream stream, SecureRandom secureRandom)
            : base(stream, secureRandom)
        {
        }

        protected override void HandleClose(bool user_canceled)
        {
            bool wasClosed = IsClosed;
            base.HandleClose(user_canceled);
            if (!user_canceled && !wasClosed && meventClientClosed != null)
                meventClientClosed();
        }
    }
}
