/*
 * Wraps one TcpClient for a fixed address and port. Connect creates and stores a new client,
 * bConnectionStatus reports its Connected flag, and DisConnect closes and clears it.
 */
using System;
using System.Net;
using System.Net.Sockets;


namespace communication
{
    public class TCPConnection
    {
        public int _port;

        public bool bConnectionStatus
        {
            get
            {
                // The field is null before any Connect and after DisConnect, so the status then
                // reads false.
                if (_tcpc == null)
                    return false;
                return _tcpc.Connected;
            }
        }
        public IPAddress IpAddress = null;
        private TcpClient _tcpc = null;


        public TCPConnection(IPAddress ip, int port)
        {
            IpAddress = ip;
            _port = port;
        }

        public TcpClient GetTcpCliennt()
        {

            return _tcpc;
        }
        /// <summary>
        /// 尝试建立当前实例制定的ip以及端口的连接
        /// 如果成功:返回非null的tcpclient值
        /// 如果失败:返回null
        /// </summary>
        /// <returns></returns>
        public TcpClient Connect()
        {
            try
            {
                _tcpc = new TcpClient();
                _tcpc.Connect(IpAddress, _port);
            }
            catch (Exception)
            {
                // The new, unconnected client stays stored, so bConnectionStatus reads false.
                return null;
            }
            return _tcpc;
        }
        public void DisConnect()
        {
            if (_tcpc != null)
            {
                _tcpc.Close();
                // Clearing the field makes later status checks return false without touching the
                // closed client.
                _tcpc = null;
            }

        }
    }
}
