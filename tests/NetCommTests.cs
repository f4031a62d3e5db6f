/*
 * Runs NetComm's TCP, TLS, serial and SMS channels against live local endpoints and checks what
 * arrives on each side. Most TCP and TLS tests start a server with Echo as its RecvData handler,
 * connect a client on a fixed loopback port, and wait on ManualResetEvents, at most five seconds
 * each, for events the library raises from its own threads. The serial tests link two
 * pseudo-terminals, write bytes at the far end and check what the port hands over. Tests that open
 * sockets, servers, ports or processes release them in a finally block.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using NetComm;
using Org.BouncyCastle.Asn1.TeleTrust;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Utilities.Encoders;
using Xunit;

namespace Tests
{
    /// <summary>
    /// NetComm's channels over 127.0.0.1 and a pty. The ComPort test opens a pty made by socat with
    /// Mono's SerialPort, so the tests run with LD_PRELOAD=libptyshim.so (stubs/ptyshim).
    /// </summary>
    public class NetCommTests
    {
        /// <summary>
        /// Shared RecvData handler for the TCP and TLS servers: it decodes the received bytes as
        /// ASCII and sends them back on the same channel prefixed with "echo ", so a client that
        /// sends "ping" expects "echo ping".
        /// </summary>
        static void Echo(object sender, ListenEventArgs e)
        {
            e.Channel.Send(Encoding.ASCII.GetBytes("echo " + Encoding.ASCII.GetString(e.Channel.ByteData)));
        }

        static string Certs([CallerFilePath] string here = "")
        {
            // CallerFilePath fills here with this source file's path at compile time, so the
            // certificate folder is found relative to the source tree whatever the working
            // directory of the test run.
            return Path.Combine(Path.GetDirectoryName(here), "..", "examples", "NetCommExample", "certs");
        }

        [Fact]
        public void TcpClientExchangesWithTcpListenSvr()
        {
            TcpListenSvr server = new TcpListenSvr(15111);
            server.RecvData += Echo;
            server.StartListen();
            Tcp client = new Tcp();
            string reply = null;
            ManualResetEvent connected = new ManualResetEvent(false), got = new ManualResetEvent(false);
            // Handlers are attached before Connect so an event raised at once is not missed; each
            // WaitOne is bounded at 5 s, so a missing event fails the assertion instead of hanging
            // the run.
            client.ClinetConnect += (s, e) => connected.Set();
            client.ClientRecvData += (s, e) => { reply = Encoding.ASCII.GetString(e.Channel.ByteData); got.Set(); };
            try
            {
                client.Connect("127.0.0.1", 15111);
                Assert.True(connected.WaitOne(5000));
                client.Send(Encoding.ASCII.GetBytes("ping"));
                Assert.True(got.WaitOne(5000));
                Assert.Equal("echo ping", reply);
                // The server closing the connection ends the client's session.
                ManualResetEvent closed = new ManualResetEvent(false);
                // Attached only after the exchange, so the close seen here is the one caused by
                // server.Stop.
                client.ClientClose += (s, e) => closed.Set();
                server.Stop();
                Assert.True(closed.WaitOne(5000));
            }
            finally
            {
                // server.Stop is called here as well as in the try, so the listener is released
                // even when an assertion throws before reaching it.
                client.Close();
                server.Stop();
            }
        }

        [Fact]
        public void TcpChannelSendReportsAConnectionResetByThePeer()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 15113);
            listener.Start();
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                socket.Connect(IPAddress.Loopback, 15113);
                // TcpChannel wraps the already connected client socket directly, with no listener
                // of the library involved.
                TcpChannel channel = new TcpChannel(socket);
                // The far end drops the connection with a reset.
                using (Socket peer = listener.AcceptSocket())
                    peer.LingerState = new LingerOption(true, 0);
                // A linger time of zero makes the peer's close send a reset instead of the normal
                // shutdown; the pause gives the reset time to reach the client socket, so the next
                // Send meets a reset connection and throws.
                Thread.Sleep(200);
                Assert.Throws<SocketException>(() => channel.Send(Encoding.ASCII.GetBytes("ping")));
            }
            finally
            {
                socket.Close();
                listener.Stop();
            }
        }

        [Fact]
        public void TlsClientExchangesWithTlsServerAndCloses()
        {
            TlsServer server = new TlsServer(IPAddress.Loopback, 15112);
            server.str_sub_ca_pem_path = Path.Combine(Certs(), "sub_ca.pem");
            server.str_server_pem_path = Path.Combine(Certs(), "server.pem");
            server.str_server_key_pem_path = Path.Combine(Certs(), "server_key.pem");
            ManualResetEvent closed = new ManualResetEvent(false), got = new ManualResetEvent(false);
            IChannel channel = null;
            // ClientConn hands over the server's own channel for this client, kept for the send
            // made after the client has closed.
            server.ClientConn += (s, e) => channel = e.Channel;
            server.RecvData += Echo;
            server.ClientClose += (s, e) => closed.Set();
            server.StartListen();
            TlsClientChannel client = new TlsClientChannel();
            client.str_client_pem_path = Path.Combine(Certs(), "client.pem");
            client.str_client_key_pem_path = Path.Combine(Certs(), "client_key.pem");
            client.str_sub_ca_pem_path = Path.Combine(Certs(), "sub_ca.pem");
            string reply = null;
            bool connected = false;
            client.ClientConnect += (s, e) => connected = true;
            client.ClientRecvData += (s, e) => { reply = Encoding.ASCII.GetString(e.Channel.ByteData); got.Set(); };
            try
            {
                // Connect is tried up to 20 times, 250 ms apart, about 5 s in all, stopping as
                // soon as ClientConnect has set connected.
                for (int i = 0; i < 20 && !connected; i++)
                {
                    client.Connect("127.0.0.1", 15112);
                    if (!connected) Thread.Sleep(250);
                }
                Assert.True(connected);
                Assert.True(client.IsConnect);
                client.Send(Encoding.ASCII.GetBytes("ping"));
                Assert.True(got.WaitOne(5000));
                Assert.Equal("echo ping", reply);
                // The server sees the client's close_notify (and closing its channel must not recurse).
                client.Close();
                Assert.True(closed.WaitOne(5000));
                // and drops the closed channel from its table.
                for (int i = 0; i < 50 && server.TlsClientsTable.Count > 0; i++)
                    Thread.Sleep(100);
                // The loop above polls for up to 50 × 100 ms, about 5 s, so the count is checked
                // only after it has reached zero or that wait has run out.
                Assert.Equal(0, server.TlsClientsTable.Count);
                // The client has gone: a send on its channel fails, and says so.
                Assert.ThrowsAny<IOException>(() => channel.Send(Encoding.ASCII.GetBytes("ping")));
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void TlsServerVerifiesASignatureWithThePublicKeyPassedIn()
        {
            X9ECParameters curve = TeleTrusTNamedCurves.GetByName("brainpoolP256r1");
            ECDomainParameters domain = new ECDomainParameters(curve.Curve, curve.G, curve.N, curve.H);
            BigInteger d = new BigInteger("5F3A9C1E7B2D4F6081A3C5E7092B4D6F", 16);
            // q is the public point d·G; Normalize puts it in affine form so its x and y can be
            // read, and ToString(16) writes them without leading zeros, so each string may be
            // shorter than 64 digits.
            ECPoint q = domain.G.Multiply(d).Normalize();
            string x = q.AffineXCoord.ToBigInteger().ToString(16), y = q.AffineYCoord.ToBigInteger().ToString(16);
            string hash = "1BD4ED430B0F384B4E8D458EFF1A8A553286D7AC21CB2F6806172EF5F94A06AD";
            ECDsaSigner signer = new ECDsaSigner();
            signer.Init(true, new ECPrivateKeyParameters(d, domain));
            // The signer takes the hash bytes decoded from hex, not the text, and returns r and s,
            // which VerifySignature then receives as hex strings like the key coordinates.
            BigInteger[] rs = signer.GenerateSignature(Hex.Decode(hash));
            TlsServer server = new TlsServer();
            Assert.True(server.VerifySignature(x, y, hash, rs[0].ToString(16), rs[1].ToString(16)));
            // The same signature does not hold for another message.
            Assert.False(server.VerifySignature(x, y, "2" + hash.Substring(1), rs[0].ToString(16), rs[1].ToString(16)));
        }

        [Fact]
        public void TlsServerWakeUpReportsAKeyFileThatCannotBeRead()
        {
            TlsServer server = new TlsServer();
            // ThrowsAny accepts IOException and any type derived from it, such as
            // FileNotFoundException, so the test does not fix which of them WakeUp raises.
            Assert.ThrowsAny<IOException>(() => server.WakeUp(Path.Combine(Certs(), "no_such_key.pem"), "1ABC0112345678", ""));
        }

        [Fact]
        public void ComPortRaisesRecvDataWithTheBytesReceived()
        {
            // The folder name carries the process id, so concurrent test runs on one machine do
            // not share pty links.
            string dir = Path.Combine(Path.GetTempPath(), "netcomm" + Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(dir);
            string port = Path.Combine(dir, "com"), far = Path.Combine(dir, "far");
            // socat joins two raw pseudo-terminals with echo off, so bytes written to far arrive
            // unchanged at port; the links exist only once socat is running, hence the wait of up
            // to 50 × 100 ms below.
            Process socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + port + " pty,raw,echo=0,link=" + far) { UseShellExecute = false });
            ComPort com = null;
            try
            {
                for (int i = 0; i < 50 && !(File.Exists(port) && File.Exists(far)); i++)
                    Thread.Sleep(100);
                byte[] received = null;
                ManualResetEvent got = new ManualResetEvent(false);
                com = new ComPort(port, 8, StopBits.One, 9600, Parity.None);
                com.RecvData += (s, e) => { received = e.Channel.ByteData; got.Set(); };
                com.StartListen();
                byte[] frame = { 0x7E, 0xA0, 0x07, 0xE6, 0xE7, 0x00, 0xC2, 0x7E };
                using (FileStream meter = new FileStream(far, FileMode.Open, FileAccess.Write))
                    meter.Write(frame, 0, frame.Length);
                Assert.True(got.WaitOne(5000));
                // The whole frame must arrive in a single RecvData, byte for byte.
                Assert.Equal(frame, received);
            }
            finally
            {
                if (com != null) com.Close();
                // socat is killed and then awaited, so the process does not outlive the test.
                socat.Kill();
                socat.WaitForExit();
            }
        }

        [Fact]
        public void ComPortSMSDecodesTheTimeOfAMessageReadInAnyCulture()
        {
            Pty pty = new Pty();
            string port = pty.Dir + "/com", far = pty.Dir + "/meter";
            ComPortSMS modem = null;
            // The current culture is saved here and restored in finally, because the test changes
            // it on this thread and later tests may run on the same thread.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                modem = new ComPortSMS(port);
                modem.StartListen();
                Assert.True(modem.IsOpen);
                // Message 1 from +70000000010, sent 2024-05-12 16:34:56, 7-bit text "hello".
                string reply = "AT+CMGR=1\r\r\n+CMGR: 0,,24\r\n"
                    + "07917000000000F1040B917000000010F1000042502161436500" + "05E8329BFD06\r\n\r\nOK\r\n";
                using (FileStream modemEnd = new FileStream(far, FileMode.Open, FileAccess.ReadWrite))
                {
                    byte[] bytes = Encoding.ASCII.GetBytes(reply);
                    modemEnd.Write(bytes, 0, bytes.Length);
                    modemEnd.Flush();
                    // Bytes written at the far end reach the port asynchronously; the poll waits
                    // up to 5 s until all of them are readable, so DataEvent parses the whole
                    // answer at once.
                    for (int i = 0; i < 50 && modem.Port.BytesToRead < bytes.Length; i++)
                        Thread.Sleep(100);
                    // A machine set to Arabic (Saudi Arabia), whose calendar is not the Gregorian one.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("ar-SA");
                    // Mono's SerialPort raises no DataReceived: hand the answer over as the example does.
                    modem.DataEvent(modem.Port, null);
                }
                Assert.Equal(1, modem.SMSList.Count);
                SMSInfo sms = (SMSInfo)modem.SMSList[0];
                Assert.Equal("hello", sms.Message);
                // The DateTime constructor takes Gregorian year, month and day whatever the
                // current culture, so this holds only if RcvTime was decoded in the Gregorian
                // calendar and not in the calendar of ar-SA.
                Assert.Equal(new DateTime(2024, 5, 12, 16, 34, 56), sms.RcvTime);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                if (modem != null) modem.Close();
                pty.Dispose();
            }
        }
    }
}
