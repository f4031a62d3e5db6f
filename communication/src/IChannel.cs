/*
 * Defines a communication channel contract with identifying properties, a byte buffer, sending
 * that reports success as a bool, and closing.
 */
namespace communication
{
    public interface IChannel
    {
        string ChannelID { get; set; }

        string ComeSource { get; set; }

        byte[] ByteData { get; set; }

        bool Send(byte[] bData);

        void Close();

        int SvrNo { get; set; }

        int RtuID { get; set; }
    }
}
