namespace PRIRALIO.BRADENOR
{
    /// <summary>
    /// Protocol numbers of View_MeterProtocol.MeterProtocol that ReadMeterInfo branches on
    /// (the numbering of Protocol.Protocol.ProtocolList; DLMSSC is the SPODES companion spec).
    /// </summary>
    public enum MeterProtocolType
    {
        PROTOCOL_IEC1107 = 1,
        PROTOCOL_DLMS = 3,
        PROTOCOL_DLT645_1997 = 4,
        PROTOCOL_DLMSSC = 5,
        PROTOCOL_DLT645_2007 = 6
    }
}
