namespace NetComm
{
    /// <summary>
    /// A listening service: what TcpListenSvr, TcpListenSvr_bak, TlsServer and ComPortSMS have in common.
    /// </summary>
    public interface IListenSvr
    {
        int SvrNo { get; set; }

        event ListenEvent ClientConn;

        event ListenEvent ClientClose;

        event ListenEvent RecvData;

        void StartListen();

        void Stop();

        void CloseClient(IChannel channel);

        void CloseAllClient();

        void ReceiveData(IChannel channel);
    }
}
