using System;

namespace communication
{
    /// <summary>
    /// DLMS/COSEM client over HDLC (serial port or TCP), driven by Protocol.
    /// </summary>
    public class DLMS
    {
        public static TCPConnection tcp;
        public event ChangedEventHandler FrameCountAdd;
        public string strMeterComNumber = "";

        public void Setcom(string com, int parity, int dataBits, int stopBits, int baudRate, bool optical) { }
        public void SetAddr(string clientAddr, string serverAddr) { }
        public void Close_port() { }
        public void Set_IP_Port(string ip, int port, bool useTcp, string terminalAddr, byte wrapperClient) { }
        public bool Handclasp(string password, byte[] ek, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT) { throw new NotImplementedException(); }
        public bool Handclasp_gcm(byte[] ek, byte[] ak, byte[] iv, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT) { throw new NotImplementedException(); }
        public bool Handclasp_gcm_old(byte[] ek, byte[] ak, byte[] iv, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT) { throw new NotImplementedException(); }
        public byte[] Read(string password, byte[] ek, string cmd, bool FirstFrame, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT) { throw new NotImplementedException(); }
        public byte[] ReadByObject(string password, byte[] ek, string cmd, string objects, bool FirstFrame, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT) { throw new NotImplementedException(); }
        public byte[] ReadProfileData(string password, byte[] ek, string cmd, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT, ref bool haveMoreBlocks, bool readNextBlock) { throw new NotImplementedException(); }
        public bool Write(string password, byte[] ek, string cmd, bool FirstFrame, string data, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT) { throw new NotImplementedException(); }
        public bool Write(string password, byte[] ek, string cmd, bool FirstFrame, string[] data, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT) { throw new NotImplementedException(); }
        public bool Action(string password, byte[] ek, string cmd, bool FirstFrame, string data, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT) { throw new NotImplementedException(); }
        public bool ActionUpgrade(string password, byte[] ek, string cmd, bool FirstFrame, string data, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT) { throw new NotImplementedException(); }
        public string Action_STS(string password, byte[] hlsKey, string cmd, bool FirstFrame, string data, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT) { throw new NotImplementedException(); }
        public bool DISC(ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT) { throw new NotImplementedException(); }
    }

    /// <summary>
    /// The SPODES variant of the DLMS client (protocol 5).
    /// </summary>
    public class SPODES : DLMS
    {
    }
}
