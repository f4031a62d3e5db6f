/*
 * Represents one accepted TLS client on the server side. It wraps a tlsServerThread built from the
 * TcpClient, a stdout stream and the certificate paths and password, and turns that object's
 * callbacks into this channel's ClientConnect, RecvData and ClientClose events. The constructor
 * wires the callbacks and derives the channel ID and remote address, and Run then hands control to
 * the wrapped object. Incoming data is copied out of mtlsServerThread.bs, up to numRead bytes,
 * before RecvData is raised. Send serialises writes on oLock.
 */
using System;
using System.Net.Sockets;
using System.IO;


namespace NetComm
{
	/// <summary>
	/// Tls服务通道对象
	/// </summary>
	public class TlsServerChannel : IChannel
	{
		#region 变量
		/// <summary>
		/// 锁对象
		/// </summary>
		public object oLock=new object();
		/// <summary>
		/// 是否连接
		/// </summary>
		public bool isConnect=false;	
		private	ListenEvent dataReceived;//数据接收事件
		/// <summary>
		/// 服务端 tls 线程对象
		/// </summary>
		public tlsServerThread mtlsServerThread;
		private ListenEvent      clientCloseEvent;//客户端关闭事件
		private ListenEvent       clientConnectEvent;//客户端连接事件
		/// <summary>
		/// 连接建立时间
		/// </summary>	
		public DateTime  SendTime;

        private string comeSource = "未知";//tls客户ip地址
        private String channelID = "";//tls客户端连接udid
        private byte[] byteData = null;//接收到的数据
        private int svrNo = 0;//服务器编号
        private int rtuID = -1;//客户端rtuID
		#endregion
		#region 事件
		/// <summary>
		/// tls服务端客户端接收数据
		/// </summary>	
		public event ListenEvent RecvData 
		{
			add{dataReceived+=value;}
			remove{dataReceived-=value;}
			
		}
		/// <summary>
		/// tls服务端客户端关闭
		/// </summary>	
		public event ListenEvent  ClientClose 
		{
			add{clientCloseEvent+=value;}
			remove{clientCloseEvent-=value;}
			
		}
		/// <summary>
		/// tls服务端客户端连接
		/// </summary>	
		public event ListenEvent  ClientConnect 
		{
			add{clientConnectEvent+=value;}
			remove{clientConnectEvent-=value;}
			
		}
		#endregion



		#region 主要方法
		/// <summary>
		/// 构造函数，初始化tls线程
		/// </summary>
		/// <param name="pTcpClient"></param>
		/// <param name="stdout"></param>
		public TlsServerChannel(TcpClient pTcpClient, Stream stdout,string sub_ca_pem,string server_pem,string server_key_pem,string password)
		{
			try
			{			
				// If any step throws, the error is logged and the channel is left partly set up.
				// If the failure happens on this line, mtlsServerThread stays null, and Run and
				// Send then do nothing.
				mtlsServerThread=new tlsServerThread(pTcpClient,stdout);
				mtlsServerThread.str_sub_ca_pem=sub_ca_pem;
				mtlsServerThread.str_server_pem=server_pem;
				mtlsServerThread.str_server_key_pem=server_key_pem;
				mtlsServerThread.str_password=password;

				mtlsServerThread.mDataReceived+=
					new tlsServerThread.DataReceived(mServerThread_mDataReceived);
				mtlsServerThread.mClientClosed+=
					new tlsServerThread.ClientClosed(mServerThread_mClientClosed);
				mtlsServerThread.mClientConnect+=new tlsServerThread.ClientConnect(mtlsServerThread_mClientConnect);
				// ChannelID is "tls" plus the OS socket handle. comeSource becomes the remote
				// endpoint's text in the form address:port.
				channelID="tls"+pTcpClient.Client.Handle.ToString();
				comeSource=pTcpClient.Client.RemoteEndPoint.ToString();

			}
			catch(Exception ex)
			{
				LogExp.WriteLog(ex.ToString());
			}
			
		}

		/// <summary>
		/// tls客户端连接
		/// </summary>
		private void mtlsServerThread_mClientConnect()
		{

			// Passes the wrapped object's connect callback on as ClientConnect, with this channel
			// as the argument.
			if(clientConnectEvent !=null)
				clientConnectEvent(this,new ListenEventArgs(this));

		}
		/// <summary>
		/// 默认构造函数
		/// </summary>
		public TlsServerChannel()
		{

		}


		/// <summary>
		/// tls客户端关闭
		/// </summary>
		private void mServerThread_mClientClosed()
		{

			if(clientCloseEvent !=null)
				clientCloseEvent(this,new ListenEventArgs(this));

		}

		private void mServerThread_mDataReceived()
		{
		    // Copies the first numRead bytes of mtlsServerThread.bs, for example 200, into a new
		    // array, so ByteData does not share storage with that buffer.
		    byteData = new byte[mtlsServerThread.numRead];
            Array.Copy(mtlsServerThread.bs, 0, byteData, 0, byteData.Length);

			// RecvData runs on whatever thread raises mDataReceived, and ByteData holds only the
			// latest chunk.
			if(dataReceived !=null)
				dataReceived(this,new ListenEventArgs(this));

		}
		/// <summary>
		/// 启动线程监听
		/// </summary>
		public void Run()
		{
			// mtlsServerThread is null only when the constructor failed early or the parameterless
			// constructor was used.
			if(mtlsServerThread!=null)
				mtlsServerThread.Run();
		}
		/// <summary>
		/// tls服务端发送数据
		/// </summary>
		/// <param name="bData">数据</param>
        public void Send(Byte[] bData) {
            // The when filter lets only IOException and ObjectDisposedException through, and any
            // other exception is swallowed here.
            try {
                // Sends from several threads are serialised on oLock; a closed or dropped
                // connection goes to the caller as the stream's exception.
                lock (oLock) {
                    if (mtlsServerThread != null) {
                        mtlsServerThread.Write(bData);
                    }
                }
            } catch (Exception ex) when (!(ex is IOException || ex is ObjectDisposedException)) {
            }
        }

		/// <summary>
		/// tls服务端关闭
		/// </summary>
		public void Close()
		{
			try
			{
				// If mtlsServerThread is null or its Close throws, ClientClose is skipped and the
				// error dropped. isConnect is cleared in every case.
				mtlsServerThread.Close();
				if(clientCloseEvent!=null)
					clientCloseEvent(this,new ListenEventArgs(this));

			}
			catch(Exception)
			{
			}
			isConnect=false;
		}
		#endregion
		#region 属性
		/// <summary>
		/// 连接
		/// </summary>
		public bool IsConnect
		{
			get{return isConnect;}
			set{isConnect=value;}
		}

        public object Clone() {
            return null;
        }


        #region
        /// <summary>
        /// 客户端ip地址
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
        ///  客户端连接udid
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
        /// 客户端接收到的数据
        /// </summary>
        public byte[] ByteData {
            get {
                return byteData;
            }
            set {
                byteData = value;
            }
        }

        /// <summary>
        /// 服务器编号
        /// </summary>
        public int SvrNo {
            get {
                return svrNo;
            }
            set {
                svrNo = value;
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

        /// <summary>
        /// tls客户端连接udid
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            // Returns ChannelID, so logging or formatting a channel shows its ID.
            return channelID;
        }
        #endregion
	
	}
}
