namespace NetComm
{
    /// <summary>
    /// SMS data coding of SMSInfo.CodeType, as PDUSMS encodes it: DCS 00, 04 and 08.
    /// </summary>
    public enum EncodingType
    {
        SevenBit,
        EightBit,
        Unicode
    }
}
