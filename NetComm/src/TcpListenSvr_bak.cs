/*
 * Runs a TCP server on every local interface at Port that accepts clients asynchronously, records
 * each one as a TcpChannel in TcpClientsTable under its ChannelID, and raises events for connect,
 * received data and close. Each accepted socket gets an AsyncState that holds the socket and a
 * 5120-byte buffer. That state travels with every BeginReceive, so each ReceiveData callback reads
 * from that buffer and posts the next receive. Received chunks go to RecvData handlers on a clone
 * of the stored channel. RecvLock guards changes to the table, and Stop clears IsRun to end the
 * accept loop.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;

namespace NetComm
{
	/// <summary>
	/// TCP监听服务
	/// </summary>
	public class TcpListenSvr_bak : IListenSvr
	{
		/// <summary>
		/// Sets the listening socket's receive buffer size and the size of recvDataBuffer. Accepted
		/// connections read through their AsyncState's 5120-byte buffer instead.
		/// </summary>
		public const int DefaultBufferSize = 65536; //接收缓存
		public string ConnectString="";//连接字符串
		public string IP="127.0.0.1";//绑定地址
		public uint Port=6666;//侦听端口
		public bool IsRun=false;//运行标志

		public Socket svrSock;//监听套接字
		public byte[] recvDataBuffer;//接收缓冲区

		private ListenEvent listenEvent;//客户端请求
		private ListenEvent clientCloseEvent;//客户端关闭事件
		private ListenEvent serverFullEvent;//满负荷事件
		private ListenEvent recvDataEvent;//接收数据事件
		private object RecvLock=new Object();//缓冲区锁

		//TCP连接表
		public Hashtable TcpClientsTable=new Hashtable(100);//TCP连接集合，默认100个长度。
		public Hashtable TcpList=new Hashtable(100);//TCP集合列表，用来遍历集合
		
		public byte[] testData = new byte[1400];
		#region 属性设置
        /// <summary>
        /// 服务编号
        /// </summary>
		private int svrNo = 0;
		/// <summary>
		/// 设置或获取服务程序编号
		/// </summary>
		public int SvrNo
		{
			get{
				return svrNo;
			}
			set{
				svrNo=value;
			}
		}

		/// <summary>
		/// 获取服务器监听套接字
		/// </summary>
		public Socket ServerSocket
		{
			get{return svrSock;}
		}
		#endregion

		#region 主要方法
		/// <summary>
		/// 开始服务
		/// </summary>
		public void StartListen()
		{
			TcpClientsTable=new Hashtable();//初始化
			recvDataBuffer=new byte[DefaultBufferSize];

			svrSock=new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
		
			svrSock.ReceiveBufferSize=DefaultBufferSize;

			// IPAddress.Any accepts on every interface, so the IP field plays no part here. A Port
			// above 65535 makes IPEndPoint throw.
			IPEndPoint iep=new IPEndPoint(IPAddress.Any,(int)Port);
			svrSock.Bind(iep);
			svrSock.Listen(50);

			// Set before the first BeginAccept so that AcceptConn does not return at once.
			IsRun=true;
			svrSock.BeginAccept(new AsyncCallback(AcceptConn),svrSock);


		}


		/// <summary>
		/// 接收连接请求
		/// </summary>
		/// <param name="iar"></param>
		protected virtual void AcceptConn(IAsyncResult iar)
		{

			// Once Stop has cleared IsRun, the accept completed by closing svrSock ends the loop
			// here.
			if(!IsRun)return;
			try
			{
				// The table is updated under RecvLock, as in CloseClient and GetTcpConnect.
				Socket sock=(Socket)iar.AsyncState;

                Socket clientSocket = sock.EndAccept(iar);

				TcpChannel newchannel=new TcpChannel(clientSocket);
				newchannel.SvrNo=SvrNo;//记录服务程序编号
                // Keeps only the date part, so the time of day is dropped.
                newchannel.SendTime = DateTime.Now.Date;
                //保存到连接字典
                lock (RecvLock)
                {
                // A ChannelID already present is replaced by the newer channel instead of making
                // Add throw.
                if (TcpClientsTable[newchannel.ChannelID] == null)
                    TcpClientsTable.Add(newchannel.ChannelID, newchannel);
                else
                    TcpClientsTable[newchannel.ChannelID]=newchannel;
                }

				// Each connection gets its own AsyncState, so concurrent clients never share a
				// receive buffer.
				AsyncState client=new AsyncState();
				client.client=clientSocket;
				// The receive starts before ClientConn handlers run, so RecvData can fire while
				// they are still executing.
				clientSocket.BeginReceive(client.buffer,0,client.buffer.Length,SocketFlags.None,new AsyncCallback(ReceiveData),client);//启动接收数据
                if (listenEvent != null)
					listenEvent(this,new ListenEventArgs(newchannel));//进行新连接上的相应

                // One BeginAccept yields one connection, so the loop goes on only because each
                // callback posts the next one.
                svrSock.BeginAccept(new AsyncCallback(AcceptConn), svrSock);//继续接收新的连接请求
                return;
			}
			catch(Exception ex)
			{
                LogExp.WriteLog(ex.ToString());

                // An accept failure is logged, and accepting continues.
                svrSock.BeginAccept(new AsyncCallback(AcceptConn), svrSock);//继续接收新的连接请求
			}

		}

		/// <summary>
		/// 接收数据
		/// </summary>
		/// <param name="iar"></param>
        protected virtual void ReceiveData(IAsyncResult iar)
		{
           
			// The state carries the socket itself, so a socket that is missing from the table
			// still has its receive handled.
			AsyncState state=(AsyncState)iar.AsyncState;
			Socket sock=state.client;
			if(sock==null)return;
			try
			{
				int numBytes=0;
				numBytes=sock.EndReceive(iar);
				if(numBytes==0)//客户端已经关闭连接
				{
					// A new TcpChannel around the same socket is enough for CloseClient, which
					// finds the stored session by handle.
					CloseClient(new TcpChannel(sock));
					return;
				}
				// Only numBytes are copied, for example 300 of the 5120 bytes, because the next
				// receive reuses the state buffer.
				byte[] originalBytes=new byte[numBytes];
				Array.Copy(state.buffer,originalBytes,numBytes);
				if(recvDataEvent!=null)
				{
					TcpChannel ch=FindSession(sock);
					if(ch!=null)
					{
						ch.ByteData=originalBytes;

                        // Handlers get the object returned by the channel's Clone, with SvrNo and
                        // ByteData set on it. The stored channel also keeps the latest chunk in
                        // its ByteData.
                        TcpChannel chClone = (TcpChannel)((ICloneable)ch).Clone();
                        chClone.SvrNo = SvrNo;
                        chClone.ByteData = originalBytes;
                        try
                        {
                            // Handler exceptions are logged so that the receive chain continues.
                            recvDataEvent(this, new ListenEventArgs(chClone));
                        }
                        catch (Exception ex)
                        {
                            LogExp.WriteLog(ex.ToString());
                        }
                  
                    }
				}

				// The next receive is posted with the same state after the handlers return, so one
				// client's chunks arrive in order.
				sock.BeginReceive(state.buffer,0,state.buffer.Length,SocketFlags.None,new AsyncCallback(ReceiveData),state);//继续接收数据
                           
			}
			catch(SocketException ex)
			{
				// 10054 is a connection reset by the peer; any socket error ends the receive
				// chain and removes the session.
				if(10054!=ex.ErrorCode)
				{
					LogExp.WriteLog(ex.ToString());
				}
				CloseClient(new TcpChannel(sock));
			}
			catch(System.ObjectDisposedException ex)
			{
				// A socket that is already disposed ends its receive chain here with no close
				// call.
				LogExp.WriteLog(ex.ToString());
			}
		}

		/// <summary>
		/// 取得通道消息
		/// </summary>
		/// <param name="client"></param>
		/// <returns></returns>
		private TcpChannel FindSession(Socket client)
		{
            string ChannelID = "Tcp" + client.Handle.ToString();
			return (TcpChannel)TcpClientsTable[ChannelID];
		}

		/// <summary>
		/// 停止服务
		/// </summary>
		public void Stop()
		{
			IsRun=false;
			try
			{
				// Clients are closed before the listener. If closing a client throws, svrSock
				// stays open.
				CloseAllClient();//通知所有客户端断开连接
				svrSock.Close();//监听端口
			}
			catch(Exception ex)
			{
				LogExp.WriteLog(ex.ToString());
			}
		}

		/// <summary>
		/// 关闭会话
		/// </summary>
		public void CloseSession()
		{
		}
		/// <summary>
		/// 关闭和客户端的会话
		/// </summary>
		/// <param name="client"></param>
		public void CloseClient(IChannel channel)
		{
			if(channel==null)return ;
			// The argument must be a TcpChannel. The session is found by socket handle, so
			// ClientClose fires once per registered session and carries the stored object, not the
			// argument.
			TcpChannel session=FindSession(((TcpChannel)channel).socket);
			if(session!=null)
			{
                lock (RecvLock)
                {
                    TcpClientsTable.Remove(session.ChannelID);
                }
				if(clientCloseEvent!=null)
				{
					clientCloseEvent(this,new ListenEventArgs(session));//触发客户端断开事件
				}
			}
			try{
				// The argument is always closed, whether or not it was registered, and errors are
				// logged.
				channel.Close();
			}
			catch(Exception ex)
			{
				LogExp.WriteLog(ex.ToString());
			}
		}
		/// <summary>
		/// 关闭所有服务端和客户端的会话
		/// </summary>
		public void CloseAllClient()
		{			
			// Channels closed here raise no ClientClose.
			foreach(IChannel client in TcpClientsTable.Values)
			{
				client.Close();
			}
			TcpClientsTable.Clear();//清空连接池
		}
		/// <summary>
		/// 服务接收数据
		/// </summary>
		/// <param name="channel"></param>
		public void ReceiveData(IChannel channel)//抽象类必须什么都不干
		{
		}

		/// <summary>
		/// 返回TCP连接清单
		/// </summary>
		/// <returns></returns>
		public Hashtable GetTcpConnect()
		{
			lock(RecvLock)
			{
				// TcpList is one shared instance, cleared and refilled on each call, so earlier
				// callers see the new contents.
				TcpList.Clear();
				foreach(DictionaryEntry DE in TcpClientsTable)
				{
					TcpChannel t=(TcpChannel)DE.Value;
					if(t!=null)
						TcpList.Add(t.ChannelID,t);
				}
			}
			return TcpList;
		}
		#endregion

		#region 事件定义
		/// <summary>
		/// 有新客户端连上事件，参数返回CientChannel对象
		/// </summary>
		public event ListenEvent  ClientConn  
		{
			add{listenEvent+=value;}
			remove{listenEvent-=value;}
			
		}
		/// <summary>
		/// 客户端断开事件，参数返回CientChannel对象
		/// </summary>	
		public event ListenEvent  ClientClose 
		{
			add{clientCloseEvent+=value;}
			remove{clientCloseEvent-=value;}
			
		}
		/// <summary>
		/// 服务器满连接事件，参数返回CientChannel对象
		/// </summary>	
		public event ListenEvent  ServerFull
		{
			add{serverFullEvent+=value;}
			remove{serverFullEvent-=value;}
			
		}
		/// <summary>
		/// 服务器接收数据事件，参数返回CientChannel对象
		/// </summary>	
		public event ListenEvent  RecvData
		{
			add{recvDataEvent+=value;}
			remove{recvDataEvent-=value;}
			
		}
		#endregion

	}
}
