/*
 * Runs a TCP server on IP and Port that accepts clients asynchronously, wraps each socket in a
 * TcpChannel stored in TcpClientsTable under its ChannelID, and raises events for connect,
 * received data and close. StartListen binds the socket and posts the first BeginAccept. Each
 * AcceptConn callback registers the channel, starts its receive chain and posts the next accept.
 * ReceiveData finds the channel by a key built from the socket handle, gives a copy of the bytes
 * to RecvData handlers and posts the next receive, or ends the session through CloseClient.
 * RecvLock guards changes to the table, and Stop clears IsRun to end the accept loop.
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
	public class TcpListenSvr : IListenSvr
	{
		public const int DefaultBufferSize=8192; //接收缓存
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
		/// <summary>
		/// Accept and receive callbacks run on pool threads, so AcceptConn's table write,
		/// CloseClient's removal and GetTcpConnect's copy can overlap; this lock serialises them.
		/// </summary>
		private object RecvLock=new Object();//缓冲区锁

		//TCP连接表
		public Hashtable TcpClientsTable=new Hashtable(100);//TCP连接集合，默认100个长度。
		public Hashtable TcpList=new Hashtable(100);//TCP集合列表，用来遍历集合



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
		/// <summary>
		/// 对象创建，指定端口开始服务
		/// </summary>
		public TcpListenSvr(uint port)
		{
			Port=port;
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
		
			svrSock.ReceiveBufferSize=65536;

			// IPAddress.Parse throws FormatException for a malformed IP before anything is bound.
			// Port is cast to int, and a value above 65535 makes the IPEndPoint constructor throw.
			IPEndPoint iep=new IPEndPoint(IPAddress.Parse(IP),(int)Port);
			svrSock.Bind(iep);
			// Up to 50 pending connections can queue while no accept is posted.
			svrSock.Listen(50);

			// IsRun must be true before the first accept completes, or AcceptConn returns at once
			// and the loop never continues.
			IsRun=true;
			svrSock.BeginAccept(new AsyncCallback(AcceptConn),svrSock);


		}


		/// <summary>
		/// 接收连接请求
		/// </summary>
		/// <param name="iar"></param>
		protected virtual void AcceptConn(IAsyncResult iar)
		{

			// After Stop, closing svrSock completes the pending accept. Returning here keeps the
			// loop from posting another BeginAccept on the closed socket.
			if(!IsRun)return;
			try
			{
				lock (RecvLock)
				{
					Socket sock=(Socket)iar.AsyncState;

					Socket clientSocket = sock.EndAccept(iar);

					// A ChannelID that is already in the table is overwritten by the new channel,
					// so Add never throws on a duplicate.
					TcpChannel newchannel=new TcpChannel(clientSocket);
					newchannel.SvrNo=SvrNo;//记录服务程序编号
					// Keeps only the date part. For example, a connection at 14:05 is stamped with
					// midnight of that day.
					newchannel.SendTime = DateTime.Now.Date;
					//保存到连接字典
					if (TcpClientsTable[newchannel.ChannelID] == null)
						TcpClientsTable.Add(newchannel.ChannelID, newchannel);
					else
						TcpClientsTable[newchannel.ChannelID] = newchannel;
					// The client socket is the receive state, so ReceiveData can look the channel
					// up again by its handle.
					if (newchannel != null)
						clientSocket.BeginReceive(newchannel.recvDataBuffer,0,newchannel.recvDataBuffer.Length,SocketFlags.None,new AsyncCallback(ReceiveData),clientSocket);//启动接收数据
					// ClientConn handlers run while RecvLock is held, so CloseClient's removal and
					// GetTcpConnect on other threads wait until the handlers return.
					if(listenEvent!=null)
						listenEvent(this,new ListenEventArgs(newchannel));//进行新连接上的相应

					// Each BeginAccept yields one connection, so accepting goes on only because
					// each callback posts the next one.
					svrSock.BeginAccept(new AsyncCallback(AcceptConn),svrSock);//继续接收新的连接请求
				}
			}
			catch(Exception ex)
			{
				LogExp.WriteLog(ex.ToString());
				// A failed connection is logged, and the loop still posts the next accept.
				svrSock.BeginAccept(new AsyncCallback(AcceptConn),svrSock);//继续接收新的连接请求
			}

		}

		/// <summary>
		/// 接收数据
		/// </summary>
		/// <param name="iar"></param>
        protected virtual void ReceiveData(IAsyncResult iar)
		{
			Socket sock=(Socket)iar.AsyncState;
			if(sock==null)return;
			try
			{
				int numBytes=0;
                // The key has the same form as in FindSession. A socket that is no longer in the
                // table, for example after CloseClient removed it, ends its receive chain here.
                string key = "Tcp" + sock.Handle;
                TcpChannel channel = (TcpChannel)TcpClientsTable[key];
                if (null == channel)
                    return;
				numBytes=sock.EndReceive(iar);
				// Zero bytes from EndReceive means the peer shut down its side.
				if(numBytes==0)//客户端已经关闭连接
				{
					CloseClient(channel);
					return;
				}
				// Only the bytes read are copied into a new array, for example 300 bytes, because
				// the next BeginReceive refills the channel's buffer.
				byte[] originalBytes=new byte[numBytes];
				Array.Copy(channel.recvDataBuffer,originalBytes,numBytes);
				if(recvDataEvent!=null)
				{
					TcpChannel ch=FindSession(sock);
					if(ch!=null)
					{
						ch.ByteData=originalBytes;
						try
						{
							// Handler exceptions are logged and swallowed so that the receive
							// chain continues.
							recvDataEvent(this,new ListenEventArgs(ch));
						}
						catch(Exception ex)
						{
							LogExp.WriteLog(ex.ToString());
						}
					}
				}

                if (channel != null)
                {
                    // The next receive is posted only after the handlers return, so one client's
                    // chunks are delivered in order, one at a time.
                    sock.BeginReceive(channel.recvDataBuffer, 0, channel.recvDataBuffer.Length, SocketFlags.None, new AsyncCallback(ReceiveData), sock);//继续接收数据
                }
			}
            catch (SocketException ex)
			{
				// 10054 is a connection reset by the peer; other socket errors are logged and
				// also remove the session.
				if(10054!=ex.ErrorCode)
				{
					LogExp.WriteLog(ex.ToString());
				}
				// The lookup gives null if the session is already gone, and CloseClient then
				// returns at once.
				CloseClient((TcpChannel)TcpClientsTable["Tcp"+sock.Handle]);
			}
			catch(System.ObjectDisposedException ex)
			{
				// A socket disposed by CloseClient or Stop completes its pending receive here, and
				// the chain ends without another close.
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
				// The listener closes before the clients, so no new channel is registered while
				// the table is emptied. If this throws, CloseAllClient is skipped.
				svrSock.Close();//监听端口
				CloseAllClient();//通知所有客户端断开连接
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
			// The argument must be a TcpChannel. The stored session is found by socket handle, so
			// ClientClose carries the registered object and fires only while that object is still
			// in the table; a second close raises no event.
			TcpChannel session=FindSession(((TcpChannel)channel).socket);
			if(session!=null)
			{
				lock(RecvLock)
				{
					TcpClientsTable.Remove(session.ChannelID);
				}
				if(clientCloseEvent!=null)
				{
					clientCloseEvent(this,new ListenEventArgs(session));//触发客户端断开事件
				}
			}
			try{
				// The argument is closed even if it was not registered, and errors from Close are
				// logged rather than thrown.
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
			// Closes each channel without raising ClientClose, then empties the table.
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
				// The same TcpList instance is returned on every call, so a later call clears and
				// refills the table that earlier callers hold.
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
	/// <summary>
	/// 接收函数　参数
	/// </summary>
	public class AsyncState
	{
		/// <summary>
		/// Carries the client socket and its own 5120-byte buffer as the BeginReceive state for
		/// TcpListenSvr_bak, so its receive callback needs no table lookup to reach either one.
		/// </summary>
		public Socket client=null;
		public byte[] buffer=new byte[5120];
		public AsyncState()
		{
		}
	}
}
