/*
 * Opens a client-side TLS connection to a host and port with the BouncyCastle TLS API. It builds
 * the client from the certificate paths and password in the public fields, and raises events on
 * connect, connect failure, received data and close. Connect runs the blocking TCP connect and the
 * handshake on the caller's thread. It then starts a background thread that runs Read, which loops
 * over the decrypted stream and raises ClientRecvData for each chunk. Send writes on whichever
 * thread calls it. Close shuts the protocol and raises ClientClose, and Read calls Close when the
 * stream ends or fails.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

using Org.BouncyCastle.Crypto.Tls;
using Org.BouncyCastle.Security;

namespace NetComm
{
	public class TlsClientChannel : IChannel
	{
		private ListenEvent clientRecvData;//客户端接收数据事件
		private ListenEvent clientCloseEvent;//客户端关闭事件
		private ListenEvent clientConnectEvent;//客户端连接事件
		private ListenEvent clientConnectFailEvent;//客户端连接失败事件
		
		private TlsClientProtocol mTlsClientProtocol;//tls协议对象
        private String channelID;//当前连接udid
        private String comeSource;//客户端ip地址
        private byte[] bdata;//收到的数据
        private int svrNO;//服务程序编号
        private int rtuID; //当前连接rtuid


		#region
		/// <summary>
        /// tls客户端接收数据
        /// </summary>
		public event ListenEvent ClientRecvData {
            add { clientRecvData += value; }
            remove { clientRecvData -= value; }
        }
		/// <summary>
        /// tls客户端连接close
        /// </summary>
        public event ListenEvent ClientClose {
            add { clientCloseEvent += value; }
            remove { clientCloseEvent -= value; }
        }
		/// <summary>
        /// tls客户端连接
        /// </summary>
        public event ListenEvent ClientConnect {
            add { clientConnectEvent += value; }
            remove { clientConnectEvent -= value; }
        }
		/// <summary>
        ///  tls客户端连接
        /// </summary>
        public event ListenEvent ClientConnectFail {
            add {clientConnectFailEvent+=value;}
            remove{clientConnectFailEvent-=value ;}
        }
		#endregion
		/// <summary>
		/// tls客户端pem路径
		/// </summary>
		public string str_client_pem_path = "";
		/// <summary>
		/// tls客户端key路径
		/// </summary>
		public string str_client_key_pem_path = "";
		/// <summary>
		/// tls中级pem路径
		/// </summary>
		public string str_sub_ca_pem_path = "";
		 /// <summary>
		 /// 证书密码
		 /// </summary>
		public string str_password = "";
		/// <summary>
		/// 是否连接
		/// </summary>
		public bool IsConnect=false;
	    /// <summary>
	    /// Read buffer reused on each pass of Read, so a single read returns at most 131072 bytes.
	    /// </summary>
	    private byte[] bs = new byte[131072];
        /// <summary>
        /// A single SecureRandom shared by all instances for their TLS protocol objects.
        /// </summary>
        private static readonly SecureRandom secureRandom = new SecureRandom();


        #region
        /// <summary>
        /// 客户端连接udid
        /// </summary>
        public string ChannelID {
            get {
                return channelID;
            }
            set {
                channelID = value;
            }
        }
        /// <summary>
        ///  客户端ip地址
        /// </summary>
        public string ComeSource {
            get {
                return comeSource;
            }
            set {
                comeSource = value;
            }
        }
        /// <summary>
        ///  接收的数据
        /// </summary>
        public byte[] ByteData {
            get { return bdata; }
            set { bdata = value; }
        }
        /// <summary>
        ///  服务器编号
        /// </summary>
        public int SvrNo {
            get {
                return svrNO;
            }
            set {
                svrNO = value;
            }
        }
        /// <summary>
        /// 客户端rtuID
        /// </summary>
        public int RtuID {
            get {
                return rtuID;
            }
            set {
                rtuID = value;
            }
        }
        #endregion




        public virtual void Send(byte[] data)
        {
			// Does nothing before a successful Connect. Write errors are not caught and reach the
			// caller.
			if(null!=mTlsClientProtocol){
				Stream mSourceStream = mTlsClientProtocol.Stream;
				mSourceStream.Write(data,0,data.Length);
				mSourceStream.Flush();

			}
        }

        public virtual void Close()
        {
			// Exceptions from the protocol's Close are dropped. IsConnect is left unchanged if
			// that Close throws, but ClientClose is still raised whenever a protocol object
			// exists.
			if(null!=mTlsClientProtocol)
			{
				try
				{
					
					mTlsClientProtocol.Close();
					IsConnect=false;
				}
				catch(Exception)
				{
				}

				if(clientCloseEvent!=null)
					clientCloseEvent(this,new ListenEventArgs(this));
			}
        }
		/// <summary>
		/// 启用tls 连接
		/// </summary>
		/// <param name="pHostname">ip</param>
		/// <param name="pPort">端口 </param>
		/// <param name="pClient">tls客户端 </param>
		/// <returns>tls协议对象</returns>
		internal TlsClientProtocol OpenTlsConnection(
            string pHostname,
            int pPort,
            TlsClient pClient)
        {
            try
            {
                // TcpClient(host, port) resolves the name and connects synchronously. A failure in
                // the connect or the handshake makes this method return null, which Connect
                // reports through ClientConnectFail.
                TcpClient vTcpSocket = new TcpClient(pHostname, pPort);
                TlsClientProtocol vTlsClientProtocol = new TlsClientProtocol(vTcpSocket.GetStream(), secureRandom);
                // Runs the full handshake before returning, so the returned protocol is ready to
                // read and write.
                vTlsClientProtocol.Connect(pClient);
				// The ID is set only after a completed handshake, from the prefix "tlsClient" plus
				// the OS socket handle.
				channelID= "tlsClient"+vTcpSocket.Client.Handle.ToString();
				return vTlsClientProtocol;
            }
            catch (Exception)
            {
                return null;
            }
        }
		/// <summary>
        ///  tls连接 接收数据
        /// </summary>
		private void Read()
		{
			if(null!=mTlsClientProtocol)
			{
				try
				{
					Stream mSourceStream = mTlsClientProtocol.Stream;
					StreamReader mStreamReader = new StreamReader(mSourceStream);
					int numRead;
					// An exception or a read of zero leads to Close and ClientClose, and the
					// thread ends.
					while ((numRead = mTlsClientProtocol.Stream.Read(bs, 0, bs.Length)) > 0)
					{
                        // Each chunk gets a new array sized to the bytes read, for example 500
                        // bytes copied from bs. ByteData is replaced by the next chunk, so
                        // handlers must take it before they return.
                        bdata = new byte[numRead];
                        Array.Copy(bs, 0, bdata, 0, numRead);
                        if (clientRecvData != null)
							clientRecvData(this, new ListenEventArgs(this));

					}
					Close();
				}
				catch(Exception)
				{
                    Close();

				}
			}
		}

        /// <summary>
        /// 启用tls连接
        /// </summary>
        /// <param name="ip">服务器ip地址</param>
        /// <param name="port">服务器端口</param>
        public virtual void Connect(string ip, int port)
        {
           
            // ComeSource holds the target in the form host:port.
            comeSource = ip + ":" + port;
			MockTlsClient mMockTlsClient= new MockTlsClient(null
				,str_client_pem_path
				,str_client_key_pem_path
				,str_sub_ca_pem_path
				,str_password);
			
			// Blocks until the TCP connect and the TLS handshake either succeed or fail.
			mTlsClientProtocol = OpenTlsConnection(ip,port,mMockTlsClient);
			
			if(null!=mTlsClientProtocol)
			{
				IsConnect=true;
				// ClientConnect handlers run before the reader thread starts, so no ClientRecvData
				// is raised before they return.
				if(clientConnectEvent!=null)
					clientConnectEvent(this,new ListenEventArgs(this));

				Thread lesen = new Thread(new ThreadStart(Read));
				// As a background thread, the reader does not keep the process alive when it
				// exits.
				lesen.IsBackground=true;
				lesen.Start();
			}
			else
			{
				if(clientConnectFailEvent!=null)
					clientConnectFailEvent(this,new ListenEventArgs(this));

				IsConnect=false; 
			}
        }
        public virtual void Connect(string comName)
        {
        }
    }
}
