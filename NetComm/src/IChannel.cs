namespace NetComm
{
    /// <summary>
    /// A connection that carries data: what Tcp, TcpChannel, ComPortSMS, ComPort and the Tls
    /// channels have in common (communication.IChannel has the same members with a bool Send).
    /// </summary>
    public interface IChannel
    {
        string ChannelID { get; set; }

        string ComeSource { get; set; }

        byte[] ByteData { get; set; }

        void Send(byte[] bData);

        void Close();

        int SvrNo { get; set; }

        int RtuID { get; set; }
    }
}
