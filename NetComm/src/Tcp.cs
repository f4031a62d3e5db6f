/*
 * Runs one asynchronous IPv4 TCP client connection and reports its life through events. Connect
 * creates the socket and a TcpChannel and begins connecting. The Connected callback stores the
 * socket, raises ClinetConnect or ClinetConnectFail, and starts a receive loop in which RecvData
 * copies each chunk into a new array, hands it to ClientRecvData through the shared TcpChannel and
 * re-arms itself. Send starts an asynchronous write, and Close, a zero-byte read or most socket
 * errors raise ClientClose. IsConnect and the one receive buffer are shared by callbacks that run
 * on the threads of the asynchronous socket operations.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics;
using NetComm;

namespace NetComm
{
    public class Tcp : IChannel
    {
        /// <summary>
        /// Each receive asks for at most this many bytes; TCP keeps no message boundaries, so one
        /// event may carry part of a sent message or several messages.
        /// </summary>
        public const int DefaultBufferSize = 65536;  //缓冲区的值
        public event ListenEvent ClientRecvData;        //Tcp事件
        public event ListenEvent ClientClose;           //客户端断开
        public event ListenEvent ClinetConnect;         //成功连接到服务端
        public event ListenEvent ClinetConnectFail;         //连接到服务器端失败
        /// <summary>
        /// Set true only after EndConnect succeeds; Close checks it and does nothing when it is
        /// false.
        /// </summary>
        public bool IsConnect = false;              //Tcp是否连接着
        public ArrayList MsgList = new ArrayList();
        /// <summary>
        /// One buffer serves every receive; RecvData copies each chunk out before re-arming, so
        /// handlers get their own array.
        /// </summary>
        public byte[] recvDataBuffer = new byte[DefaultBufferSize];  //接收数据的字节
        private Socket tcpSocket = null;  //Tcp Socket
        private TcpChannel tcpChannel;      //Tcp信道

        //创建一个Tcp连接
        public virtual void Connect(string ip, ushort port)
        {
            // Reconnecting closes the current socket first, which raises ClientClose.
            if (IsConnect)         //Tcp正连接着就断开
            {
                Close();
            }
            Socket tcpsocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);  //创建Tcp Socket
            // IPAddress.Parse throws on text that is not an address, and the socket accepts only
            // IPv4.
            IPEndPoint remoteEP = new IPEndPoint(IPAddress.Parse(ip), port);  //服务端地址和端口

            tcpChannel = new TcpChannel(tcpsocket);  
            // Channel names are built from the OS socket handle.
            tcpChannel.ChannelID = "Tcp" + tcpsocket.Handle.ToString();                           //信道
            // The result arrives in Connected; tcpSocket keeps its previous value until then.
            tcpsocket.BeginConnect(remoteEP, new AsyncCallback(Connected), tcpsocket);//异步连接
        }

        //异步连接操作
        protected virtual void Connected(IAsyncResult iar)  
        {
          
            tcpSocket = (Socket)iar.AsyncState;
            
            try
            {
                // EndConnect throws if the attempt failed; the failure event then receives the
                // channel created in Connect.
                tcpSocket.EndConnect(iar);
             
            }

            catch (Exception)    //连接服务器端失败
            {
              
                if (ClinetConnectFail != null)
                    ClinetConnectFail(this, new ListenEventArgs(tcpChannel));
                IsConnect = false;
                return;
            }
          
            IsConnect = true;
            // The Tcp object's own ChannelID gets the same name as its TcpChannel.
            channelID = "Tcp" + tcpSocket.Handle.ToString();  //连接的信道名

            if (ClinetConnect != null)         //连接到服务器端了
            {
                ClinetConnect(this, new ListenEventArgs(tcpChannel));
            }
            tcpSocket.BeginReceive(recvDataBuffer, 0, DefaultBufferSize, SocketFlags.None, new AsyncCallback(RecvData), tcpSocket);//开始异步接收同端口的数据
        }

      

        //异步接收操作
        protected virtual void RecvData(IAsyncResult iar)
        {
            Socket remote = (Socket)iar.AsyncState;
            try
            {
                // A zero-byte read means an orderly shutdown by the peer; the socket is closed,
                // ClientClose is raised and receiving stops.
                int recv = remote.EndReceive(iar);

                if (recv == 0)//对方已断开
                {
                    Close();
                    return;
                }

                byte[] received = new byte[recv];
                for (int i = 0; i < recv; i++)
                    received[i] = recvDataBuffer[i];


                if (ClientRecvData != null)
                {
                    // The same TcpChannel is reused for every event, so a handler that keeps it
                    // will see ByteData replaced by the next chunk.
                    tcpChannel.ByteData = received;
                    // Other exceptions from a handler are logged and receiving continues; socket
                    // and disposal exceptions fall through to the outer catches.
                    try
                    {
                        ClientRecvData(this, new ListenEventArgs(tcpChannel));//触发响应程序
                    }
                    catch (Exception ex) when (!(ex is SocketException || ex is ObjectDisposedException))
                    {
                        LogExp.WriteLog(ex.ToString());
                    }
                }

                // Re-arms on the same buffer; the loop ends only through an exception or a
                // zero-byte read.
                tcpSocket.BeginReceive(recvDataBuffer, 0, DefaultBufferSize, SocketFlags.None, new AsyncCallback(RecvData), tcpSocket);//继续开始异步接收同端口数据
            }
            catch (SocketException e)   //socket错误 //10054代表是断开错误
            {
                // 10054 is the Winsock code for a connection reset by the peer. Only this case
                // clears IsConnect; other socket errors raise ClientClose and leave IsConnect set.
                if (10054 == e.ErrorCode)
                {
                    if (ClientClose != null)     //触发断开事件
                    {
                        ClientClose(this, new ListenEventArgs(tcpChannel));
                    }
                    IsConnect = false; //断开了
                }
                else
                {
                    if (ClientClose != null)     //触发断开事件
                    {
                        ClientClose(this, new ListenEventArgs(tcpChannel));
                    }
                }
            }
            catch (System.ObjectDisposedException)
            {
                // Reached when the socket has been closed, for example by Close, while a receive
                // was pending.
                IsConnect = false;
            }
        }
        
        public virtual void Send(byte[] data)  //发送数据
        {
           
            // An empty array sends nothing. Exceptions from BeginSend, including the null
            // tcpSocket before any connection completes, are swallowed.
            if (data.Length == 0)   //数据长度为0就返回
            {
                return;
            }

            try
            {                
                    tcpSocket.BeginSend(data, 0, data.Length, SocketFlags.None, new AsyncCallback(SendDataEnd), tcpSocket); //发送数据
            }
            
            catch (Exception)
            {
            }
        }

        protected virtual void SendDataEnd(IAsyncResult iar)    //发送数据完成
        {

            Socket remote = (Socket)iar.AsyncState;

            try
            {
                int sent = remote.EndSend(iar);
                // The count is checked only in debug builds, and failures of EndSend are ignored.
                Debug.Assert(sent != 0);
            }
            catch (Exception)
            {
               
            }
        }


        public virtual void Close()      //断开连接
        {
            // Closing twice, or before a connection, does nothing and raises no event.
            if (!IsConnect)
            {
                return;
            }
            try
            {
                tcpSocket.Close();

                if (ClientClose != null)     //触发断开事件
                {
                    ClientClose(this, new ListenEventArgs(tcpChannel));
                }
            }
            catch (Exception)
            {
            }
            // IsConnect is cleared even when closing or a ClientClose handler throws.
            IsConnect = false;
            
        }

        //IChannel接口
        public string ChannelID
        {
            get
            {
                return this.channelID;
            }
            set
            {
                this.channelID = value;
            }
        }

        public string ComeSource
        {
            get
            {
                return this.comeSource;
            }
            set
            {
                this.comeSource = value;
            }
        }

        public byte[] ByteData
        {
            get
            {
                return this.bdata;
            }
            set
            {
                this.bdata = value;
            }
        }

        public int SvrNo
        {
            get
            {
                return this.svrNO;
            }
            set
            {
                this.svrNO = value;
            }
        }

        public int RtuID
        {
            get
            {
                return this.rtuID;
            }
            set
            {
                this.rtuID = value;
            }
        }

        private string channelID;
        private string comeSource;
        private byte[] bdata;
        private int svrNO;
        private int rtuID;
    }
}
