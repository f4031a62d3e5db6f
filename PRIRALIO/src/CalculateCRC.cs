namespace PRIRALIO
{
    /// <summary>
    /// FCS-16 of RFC 1662 (HDLC frame check sequence); callers start with 0xFFFF and complement
    /// the result.
    /// </summary>
    public class CalculateCRC
    {
        public ushort chksum_calculate(int fcs, byte[] buf, int len)
        {
            for (int i = 0; i < len; i++)
            {
                fcs ^= buf[i];
                for (int bit = 0; bit < 8; bit++)
                    fcs = (fcs & 1) != 0 ? (fcs >> 1) ^ 0x8408 : fcs >> 1;
            }
            return (ushort)fcs;
        }
    }
}
