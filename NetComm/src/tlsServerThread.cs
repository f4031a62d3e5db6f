/*
 * Serves one TLS connection over an accepted TcpClient. Run builds an EccTlsServer from the
 * certificate file names and password, performs the server handshake with TlsServerProtocol, and
 * then reads decrypted data until the stream ends. Each read lands in the public buffer bs, with
 * its length in numRead, is copied to the shared stdout stream and is announced through
 * mDataReceived, so a handler must use the bytes before the next read overwrites them. The connect
 * event fires after the handshake; the closed event comes from the protocol's close callback or
 * from a read error. Write and Close do nothing until Run has created the protocol.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Crypto.Tls;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Math;

namespace NetComm
{
    public class tlsServerThread
    {
        /// <summary>  
        /// 接收客户端数据事件  
        /// </summary>  
        public delegate void DataReceived();
        /// <summary>
        /// Subscription is lock-free. A new delegate is stored only if the field still holds the
        /// snapshot taken at the start; otherwise the loop retries with the newer value. The other
        /// two events below follow the same pattern.
        /// </summary>
        private DataReceived mDataReceivedHandler;
        public event DataReceived mDataReceived
        {
            add
            {
                DataReceived dataReceived = mDataReceivedHandler;
                DataReceived dataReceived2;
                do
                {
                    dataReceived2 = dataReceived;
                    DataReceived value2 = (DataReceived)Delegate.Combine(dataReceived2, value);
                    dataReceived = System.Threading.Interlocked.CompareExchange<DataReceived>(ref mDataReceivedHandler, value2, dataReceived2);
                }
                while (dataReceived != dataReceived2);
            }
            remove
            {
                DataReceived dataReceived = mDataReceivedHandler;
                DataReceived dataReceived2;
                do
                {
                    dataReceived2 = dataReceived;
                    DataReceived value2 = (DataReceived)Delegate.Remove(dataReceived2, value);
                    dataReceived = System.Threading.Interlocked.CompareExchange<DataReceived>(ref mDataReceivedHandler, value2, dataReceived2);
                }
                while (dataReceived != dataReceived2);
            }
        }

        /// <summary>  
        /// 与客户端连接中断事件  
        /// </summary>  
        public delegate void ClientClosed();
        private ClientClosed mClientClosedHandler;
        public event ClientClosed mClientClosed
        {
            add
            {
                ClientClosed clientClosed = mClientClosedHandler;
                ClientClosed clientClosed2;
                do
                {
                    clientClosed2 = clientClosed;
                    ClientClosed value2 = (ClientClosed)Delegate.Combine(clientClosed2, value);
                    clientClosed = System.Threading.Interlocked.CompareExchange<ClientClosed>(ref mClientClosedHandler, value2, clientClosed2);
                }
                while (clientClosed != clientClosed2);
            }
            remove
            {
                ClientClosed clientClosed = mClientClosedHandler;
                ClientClosed clientClosed2;
                do
                {
                    clientClosed2 = clientClosed;
                    ClientClosed value2 = (ClientClosed)Delegate.Remove(clientClosed2, value);
                    clientClosed = System.Threading.Interlocked.CompareExchange<ClientClosed>(ref mClientClosedHandler, value2, clientClosed2);
                }
                while (clientClosed != clientClosed2);
            }
        }

        /// <summary>  
        /// 与客户端连接建立事件  
        /// </summary>  
        public delegate void ClientConnect();
        private ClientConnect mClientConnectHandler;
        public event ClientConnect mClientConnect
        {
            add
            {
                ClientConnect clientConnect = mClientConnectHandler;
                ClientConnect clientConnect2;
                do
                {
                    clientConnect2 = clientConnect;
                    ClientConnect value2 = (ClientConnect)Delegate.Combine(clientConnect2, value);
                    clientConnect = System.Threading.Interlocked.CompareExchange<ClientConnect>(ref mClientConnectHandler, value2, clientConnect2);
                }
                while (clientConnect != clientConnect2);
            }
            remove
            {
                ClientConnect clientConnect = mClientConnectHandler;
                ClientConnect clientConnect2;
                do
                {
                    clientConnect2 = clientConnect;
                    ClientConnect value2 = (ClientConnect)Delegate.Remove(clientConnect2, value);
                    clientConnect = System.Threading.Interlocked.CompareExchange<ClientConnect>(ref mClientConnectHandler, value2, clientConnect2);
                }
                while (clientConnect != clientConnect2);
            }
        }

        /// <summary>
        /// One SecureRandom, shared by the protocols of all connections.
        /// </summary>
        public static readonly SecureRandom msSecureRandom = new SecureRandom();

        private readonly TcpClient mTcpClient;
        private readonly Stream stdout;

        private TlsServerProtocol mTlsServerProtocol;
        /// <summary>
        /// Receive buffer of 128 KiB. A single read returns at most this many bytes, and every
        /// later read overwrites it.
        /// </summary>
        public byte[] bs = new byte[131072];

        public int numRead;

        /// <summary>
        /// Defaults that Run copies into EccTlsServer. They take effect only if set before Run.
        /// </summary>
        public string str_sub_ca_pem="\\sub_ca.pem";
        public string str_server_pem="\\server.pem";
        public string str_server_key_pem="\\server_key.pem";
        public string str_password = "123456";


        internal tlsServerThread(TcpClient pTcpClient, Stream stdout)
        {
            mTcpClient = pTcpClient;
            this.stdout = stdout;
        }
        /// <summary>  
        /// 读取客户端数据  
        /// </summary>  
        private void Read()
        {
            string data;

            try
            {
                // Raised only after Accept has returned, that is once the handshake has completed.
                if (mClientConnectHandler != null) mClientConnectHandler();

                // A read of zero bytes ends the loop without raising any event; only an exception
                // raises mClientClosed here.
                while ((numRead = this.mTlsServerProtocol.Stream.Read(bs, 0, bs.Length)) > 0)
                {
                    stdout.Write(bs, 0, numRead);

                    if (mDataReceivedHandler != null) mDataReceivedHandler();
                }
                // 如果已经读到0字节，表明客户端主动关闭连接  
            }
            catch (Exception e)
            {
                data = e.Message;
                if (mClientClosedHandler != null) mClientClosedHandler();
            }
        }
        /// <summary>  
        /// 运行代理
        /// </summary>  
        public void Run()
        {
            try
            {
                EccTlsServer ecdsaServer = new EccTlsServer();
                ecdsaServer.str_sub_ca_pem = str_sub_ca_pem;
                ecdsaServer.str_server_pem = str_server_pem;
                ecdsaServer.str_server_key_pem = str_server_key_pem;
                ecdsaServer.str_password = str_password;
                // The protocol wraps the raw network stream, and Accept blocks until the handshake
                // finishes or fails.
                mTlsServerProtocol = new TlsServerProtocol(mTcpClient.GetStream(),msSecureRandom);
                // Subscribed before Accept, so forwarding is in place for the whole life of the
                // protocol.
                mTlsServerProtocol.meventClientClosed += new TlsServerProtocol.eventClientClosed(mTlsServerProtocol_meventClientClosed);
                mTlsServerProtocol.Accept(ecdsaServer);
                //如果连接了客户端，需要调用以下方法，循环读取客户端发的数据
                Read();
            }
            catch (IOException e)
            {
                // Read catches all of its own errors, so only IO failures while creating the
                // protocol or during Accept reach here. They are rethrown wrapped, with the
                // original as the inner exception.
                throw new IOException(e.Message, e);
            }
        }
        /// <summary>  
        /// 客户端关闭连接
        /// </summary>  
        private void mTlsServerProtocol_meventClientClosed()
        {
            if (mClientClosedHandler != null) mClientClosedHandler();
        }
        /// <summary>  
        /// 向客户端写入例子
        /// </summary>  
        public void Write()
        {
            // Sends a fixed UTF-8 sample string over the TLS stream.
            byte[] data = Encoding.UTF8.GetBytes("test1,test2,test3");
            if (mTlsServerProtocol != null)
            {
                Stream output = mTlsServerProtocol.Stream;
                output.Write(data, 0, data.Length);
                output.Flush();
            }
        }
        /// <summary>  
        /// 向客户端写入数据
        /// </summary>  
        public void Write(byte[] bData)
        {
            // Before Run has created the protocol, the data is silently dropped.
            if (mTlsServerProtocol != null)
            {
                Stream output = mTlsServerProtocol.Stream;
                output.Write(bData, 0, bData.Length);
                output.Flush();
            }
        }

        public void Close()
        {
            if (mTlsServerProtocol != null)
            {
                // Only the TLS protocol is closed here; this method does not close mTcpClient.
                mTlsServerProtocol.Close();
            }
        }
    }
}
