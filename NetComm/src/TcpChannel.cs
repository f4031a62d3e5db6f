/*
 * Wraps one TCP socket as a message channel, either around an already accepted socket or by
 * connecting out to IP and Port. Connect starts an asynchronous connect, and Connected finishes
 * it, raises the connect event and posts the first receive into recvDataBuffer. ReceiveData copies
 * each chunk, passes it to RecvData subscribers on a cloned channel, then posts the next receive,
 * so receiving runs as a loop until the peer closes or the socket fails. Send writes synchronously
 * under oLock, and Close closes the socket and raises ClientClose.
 */
namespace NetComm
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;

    /// <summary>
    /// Implements ICloneable so that each received chunk can travel on its own channel object,
    /// which shares this socket but carries its own ByteData.
    /// </summary>
    public class TcpChannel : IChannel, ICloneable
    {
        /// <summary>
        /// 接收数据事件
        /// </summary>
        public event ListenEvent RecvData;

        /// <summary>
        /// 客户端关闭事件 
        /// </summary>
        public event ListenEvent ClientClose;

        /// <summary>
        /// 客户端连接
        /// </summary>
        public event ListenEvent ClinetConnect;

        /// <summary>
        /// 客户端连接失败
        /// </summary>
        public event ListenEvent ClinetConnectFail;

        public Socket socket = null;    //关联的socket连接
        public object oLock = new Object();
        /// <summary>
        /// Every receive on this channel reuses this one buffer. The next receive is posted only
        /// after the previous one completes, and ReceiveData copies the bytes out before that
        /// happens.
        /// </summary>
        public byte[] recvDataBuffer = new byte[DefaultBufferSize];  //用于接收的Buffer
        public DateTime SendTime;
        public bool isConnect = false;
        public string IP="127.0.0.1";
        public uint Port=6666;

        private string comeSource = "未知";  //数据来源
        private string channelID = "";            //数据通道标识
        private byte[] byteData = null;                //返回数据
        private int svrNo = 0;
        private int rtuID = -1;    //RTUID

        /// <summary>
        /// Static and mutable, and it is read when the buffer field is initialized. A change
        /// therefore only affects channels created afterwards. Connected posts its receive with
        /// this value while ReceiveData uses recvDataBuffer.Length, so the two must agree.
        /// </summary>
        public static int DefaultBufferSize = 10240;

        public bool IsConnect
        {
            get { return isConnect; }
            set { isConnect = value; }
        }

        public TcpChannel(Socket _socket)
        {
            socket = _socket;
            // The handle number gives each open socket its own ID, such as "Tcp1234".
            channelID = "Tcp" + _socket.Handle;
            try
            {
                // If RemoteEndPoint throws, the error is logged and comeSource keeps its default.
                comeSource = socket.RemoteEndPoint.ToString();
            }
            catch (Exception ex)
            {
                LogExp.WriteLog(ex.ToString());

            }
        }

        /// <summary>
        /// Only stores the target. Nothing connects until Connect is called.
        /// </summary>
        public TcpChannel(string ip, uint port)
        {
            IP = ip;
            Port = port;
        }

        public TcpChannel()
        {

        }


        public void Connect()
        {
            this.socket = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // IP must be a literal address. Otherwise IPAddress.Parse throws here, in the caller
            // of Connect, and not in Connected.
            IPEndPoint ie = new IPEndPoint(IPAddress.Parse(this.IP), (int)this.Port);
            // Returns at once. Connected reports the outcome through ClinetConnect or
            // ClinetConnectFail.
            socket.BeginConnect(ie, new AsyncCallback(Connected), socket);
        }

        protected virtual void Connected(IAsyncResult iar)
        {
            try
            {
                socket = (Socket)iar.AsyncState;
                socket.EndConnect(iar);
                channelID = "Tcp" + socket.Handle.ToString();
                comeSource = socket.RemoteEndPoint.ToString();
                this.IsConnect = true;
                // Subscribers hear of the connection before the first receive is posted.
                if (ClinetConnect != null)
                    ClinetConnect(this, new ListenEventArgs(this));
                socket.BeginReceive(this.recvDataBuffer, 0, DefaultBufferSize, SocketFlags.None, new AsyncCallback(ReceiveData), socket);

            }
            catch (Exception ex)
            {
                // Any failure in the steps above raises this event, including a refused
                // EndConnect. The catch also covers exceptions thrown by a ClinetConnect handler.
                if (ClinetConnectFail != null)
                    ClinetConnectFail(this, new ListenEventArgs(this));
                LogExp.WriteLog(ex.ToString());

            }
        }

        protected virtual void ReceiveData(IAsyncResult iar)
        {
            Socket remote = (Socket)iar.AsyncState;
            try
            {
                int recv = 0;
                recv = remote.EndReceive(iar);
                // A zero-byte read means the peer closed. The channel is closed, which raises
                // ClientClose, and no further receive is posted.
                if (recv == 0)
                {
                    Close();
                    return;
                }
                // Copies exactly the bytes received before the shared buffer is reused. For
                // example, recv = 300 gives a 300-byte array.
                byte[] recvData = new byte[recv];
                Array.Copy(recvDataBuffer, recvData, recv);

                //set deal eventargs data
                TcpChannel objTmp = (TcpChannel)Clone();
                if (objTmp != null)
                {
                    objTmp.ByteData = recvData;
                    objTmp.SvrNo = SvrNo;
                    objTmp.ByteData = recvData;
                    if (RecvData != null)
                    {
                        try
                        {
                            // The sender is this channel and the argument wraps the clone. A
                            // handler exception is logged and the loop goes on, unless it is a
                            // SocketException or ObjectDisposedException, which reaches the outer
                            // catches and ends the loop.
                            RecvData(this, new ListenEventArgs(objTmp));
                        }
                        catch (Exception ex) when (!(ex is SocketException || ex is ObjectDisposedException))
                        {
                            LogExp.WriteLog(ex.ToString());
                        }
                    }

                }

                Thread.Sleep(10);
                if (remote != null)
                    remote.BeginReceive(this.recvDataBuffer, 0, recvDataBuffer.Length, SocketFlags.None, new AsyncCallback(ReceiveData), remote);
            }
            catch (SocketException se)
            {
                this.IsConnect = false;
                // Only error code 10054 raises ClientClose. Other socket errors just clear
                // IsConnect. No receive is posted again in either case.
                if (10054 == se.ErrorCode)
                {
                    this.IsConnect = false;
                    if (ClientClose != null)
                        ClientClose(this, new ListenEventArgs(this));
                }
            }
            catch (ObjectDisposedException)
            {
                this.IsConnect = false;
                if (ClientClose != null)
                    ClientClose(this, new ListenEventArgs(this));
            }
        }
        public void Send(byte[] bData)
        {
            try
            {
                // The lock keeps concurrent Send calls from interleaving bytes. SendTime is
                // updated only after a send on a connected socket returns. A dropped or reset
                // connection goes to the caller as the socket's exception.
                lock (oLock)
                {
                    if (this.socket != null && this.socket.Connected)
                    {
                        this.socket.Send(bData);
                        SendTime = DateTime.Now;
                    }


                }
            }
            catch(Exception ex) when (!(ex is SocketException || ex is ObjectDisposedException))
            {
            }
          
        }

        protected virtual void SendDataEnd(IAsyncResult iar)
        {
            // Replaces this.socket with the socket passed as the async state. The byte count is
            // not checked, and errors are only logged.
            socket = (Socket)iar.AsyncState;
            try
            {

                int bytes = socket.EndSend(iar);

            }
            catch (Exception ex)
            {
                LogExp.WriteLog(ex.ToString());

            }
        }

        public void Close()
        {
            try
            {
                // If the channel never had a socket, this throws. The error is logged, ClientClose
                // is not raised, and isConnect is still cleared below.
                this.socket.Close();
                if (ClientClose != null)
                    ClientClose(this, new ListenEventArgs(this));

            }
            catch (Exception ex)
            {
                LogExp.WriteLog(ex.ToString());

            }
            // This sits outside the try, so the flag is cleared even when closing fails.
            isConnect = false;
        }

        /// <summary>
        /// 实现克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {

            // Shallow copy: the socket reference is shared, so closing either object closes both.
            // Event subscribers, SvrNo and the connection flag are not copied.
            TcpChannel newChannel = new TcpChannel();
            newChannel.socket = this.socket;
            newChannel.ChannelID = this.ChannelID;
            newChannel.ByteData = this.ByteData;
            newChannel.ComeSource = this.ComeSource;
            newChannel.rtuID = this.RtuID;

            return newChannel;

        }

        /// <summary>
        /// 数据来源
        /// </summary>
        public string ComeSource
        {
            set
            {
                comeSource = value;
            }
            get
            {
                return comeSource;
            }
        }

        /// <summary>
        /// 数据通道标识
        /// </summary>
        public string ChannelID
        {
            set
            {
                channelID = value;
            }

            get
            {
                return channelID;
            }
        }

        /// <summary>
        /// 返回数据。
        /// </summary>
        public byte[] ByteData
        {
            get
            {
                return byteData;
            }
            set
            {
                byteData = value;
            }
        }

        /// <summary>
        /// 服务代理号
        /// </summary>
        public int SvrNo
        {
            set
            {
                svrNo = value;
            }

            get
            {

                return svrNo;
            }
        }

        /// <summary>
        /// 设备终端ID
        /// </summary>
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

        /// <summary>
        /// Empty for a channel built with the parameterless or ip/port constructor until Connected
        /// succeeds.
        /// </summary>
        public override string ToString()
        {
            return this.channelID;
        }
    }
}
