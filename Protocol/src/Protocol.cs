/*
 * Wraps three meter-protocol engines (DLMS, SPODES and IEC 62056-21) behind one object and picks
 * the engine by the protocol number given to the constructor. A caller sets the port with SetCom,
 * sets addresses with SetPara (DLMS/SPODES), fills the public properties and calls ShakingHand.
 * After that it can call Read, Write, WriteAction, ReadByObjects, ReadLoadProfile, WriteToken or
 * DlmsActionUpgrade as often as needed, and finishes with ResetMeter and CloseCom. Every engine
 * call gets the same private ErrFlag, FrameData and SendNrec fields by reference, and the engines'
 * FrameCountAdd event drains FrameData into a daily communication log. The IEC read and write
 * paths reconnect and handshake again on some error codes.
 */
using System;
using System.Text;
using System.Windows.Forms;
using IniFiles;
using System.IO;


namespace Protocol
{
    /// <summary>
    /// Holds the connection settings, credentials and last error for one meter session. Each public
    /// operation switches on MeterProtocol and sends the call to the matching engine field.
    /// </summary>
    public class Protocol
    {
        #region 變量定?
        /// <summary>
        /// MeterProtocol is compared with these values as ints. Values that no switch handles make
        /// every operation skip its work and return its default: false, an empty string or nothing.
        /// </summary>
        public enum ProtocolList { IEC62056_21L= 1, IEC62056_21S=2,DLMS=3,DLT645_1997=4,SPODES=5}
        /// <summary>
        /// Static, so one switch turns communication logging on or off for every Protocol instance
        /// at once. WriteComLog checks it before touching the file system.
        /// </summary>
        public static bool bWriteLog = false;

        /// <summary>
        /// Set from the TCPIP config key during ShakingHand. When true, CloseCom does nothing and
        /// ResetMeter disconnects the shared DLMS TCP link instead of sending a per-protocol
        /// disconnect.
        /// </summary>
        private bool _TCP = false;
        private string ComName;
        private int BaudRate;
        /// <summary>
        /// Holds a ProtocolList value cast to int. Set once in the constructor and never changed.
        /// </summary>
        private int MeterProtocol = 0;
        /// <summary>
        /// One engine is created per protocol for every instance, but only the engine that matches
        /// MeterProtocol is ever configured or called.
        /// </summary>
        private communication.DLMS dlms = new communication.DLMS();
        private communication.SPODES spodes = new communication.SPODES();
        private communication.IEC62056_21 iec = new communication.IEC62056_21();
        /// <summary>
        /// Passes the flag straight to the IEC engine. The DLMS and SPODES engines are not
        /// affected.
        /// </summary>
        public void SetDataRecord(bool n) { iec.bDataRecord = n; }
        #endregion




        #region 屬性
        /// <summary>
        /// Passed as the first-frame argument to most engine calls and set back to false after each
        /// one.
        /// </summary>
        private bool bFirstFrame = false;
        public bool RS485
        {
            get;
            set;
        }
        /// <summary>
        /// For DLMS/SPODES, ShakingHand checks its length against the chosen access level: 8
        /// characters for the password levels, 16 for the levels where it becomes the EK key bytes.
        /// A null value throws on the Length check.
        /// </summary>
        public string Password
        {
            get;
            set;
        }
        /// <summary>
        /// Used only by WriteToken, which passes it to Action_STS where other operations pass EK.
        /// </summary>
        public byte[] HLSkey
        {
            get;
            set;
        }
        /// <summary>
        /// Used only by the IEC 62056-21 paths, in place of Password.
        /// </summary>
        public string Password_IEC62056
        {
            get;
            set;
        }
        /// <summary>
        /// Filled by ShakingHand from Password in the encrypted DLMS/SPODES cases, one byte per
        /// character. Every later DLMS/SPODES call passes the same array to the engine.
        /// </summary>
        public byte[] EK
        {
            get;
            set;
        }

        /// <summary>
        /// W4.9:AK was added for GCM Decrypt.
        /// </summary>
        public byte[] AK
        {
            get;
            set;
        }

        /// <summary>
        /// Both timing values are passed unchanged to every engine call that takes them. The
        /// engines interpret them.
        /// </summary>
        public int SleeppingTime
        {
            get;
            set;
        }
        public int WaittingTime
        {
            get;
            set;
        }
        public string MeterAddr
        {
            get;
            set;
        }

        /// <summary>
        /// Command text sent to the engine. The action branches of Write and WriteAction cut it to
        /// its first 18 characters and store the result back here, so the full value is lost after
        /// one action call.
        /// </summary>
        public string MeterCmd
        {
            get;
            set;
        }

        /// <summary>
        /// Value to write or action argument. For DLMS/SPODES writes, '@' splits it into several
        /// values. For IEC reads, a non-empty value selects the ReadfromMeter overload that takes
        /// it.
        /// </summary>
        public string WriteData
        {
            get;
            set;
        }

        /// <summary>
        /// 1 selects a write. Any other value selects an action: Action for DLMS/SPODES,
        /// ExcuteOrder for the IEC engine in WriteAction.
        /// </summary>
        public int WriteOrAction
        {
            get;
            set;
        }

        /// <summary>
        /// Last error text for the caller. DLMS/SPODES paths copy ErrFlag as is, while IEC paths
        /// pass it through iec.MessageEr first. ResetMeter also reads it to decide whether to send
        /// a disconnect.
        /// </summary>
        public string ReturnErrorInfo { get; set; }

        /// <summary>
        /// Set by ShakingHand in the DLMS GCM branch, which picks one of two fixed 12-byte values
        /// according to bGCM_New.
        /// </summary>
        public byte[] IV
        {
            get;
            set;
        }
        #endregion

        #region 建構函數
        /// <summary>
        /// Stores only the protocol selector. The port, addresses and credentials come later from
        /// SetCom, SetPara and the properties.
        /// </summary>
        public Protocol(int meterProtocol)
        {
            MeterProtocol = meterProtocol;
        }
        #endregion

        #region 方法
        /// <summary>
        /// Remembers the port name and baud rate so the IEC retry loops can reopen the same port.
        /// Then it configures the engine for the current protocol. SPODES uses the same arguments
        /// as DLMS, and IEC uses its own argument list.
        /// </summary>
        public void SetCom(string comName, int baudRate)
        {
            this.ComName = comName;
            this.BaudRate = baudRate;
            IniFiles.IniFiles myIni = new IniFiles.IniFiles();
            myIni.IniFileName = AppDomain.CurrentDomain.BaseDirectory + "sys.cfg";
            string MeterKind = myIni.ReadStrValue("Config", "MeterKind", "");

            switch (MeterProtocol)
            {
                case (int)ProtocolList.DLMS:
                    {
                        // Each call adds another handler to the engine's event. SetCom is also
                        // called again from the IEC reconnect loops.
                        dlms.FrameCountAdd += new communication.ChangedEventHandler(dlms_FrameCountAdd);
                        // The last argument is the inverse of RS485, so turning RS485 on passes
                        // false.
                        dlms.Setcom(comName, 1, 8, 1, baudRate, !RS485);
                        break;
                    }
                case (int)ProtocolList.IEC62056_21L:
                    {
                        iec.FrameCountAdd += new communication.ChangedEventHandler(dlms_FrameCountAdd);
                        iec.Setcom(comName, baudRate, 7, 1);
                        break;
                    }
                case (int)ProtocolList.SPODES:
                    {
                        spodes.FrameCountAdd += new communication.ChangedEventHandler(dlms_FrameCountAdd);
                        spodes.Setcom(comName, 1, 8, 1, baudRate, !RS485);
                        break;
                    }
            }
        }

        /// <summary>
        /// Only DLMS and SPODES use these addresses. For IEC the meter address travels per call in
        /// MeterAddr.
        /// </summary>
        public void SetPara(string priAddr, string meterAddr, string meterNo)
        {
            switch (MeterProtocol)
            {
                case (int)ProtocolList.DLMS:
                    {
                        // "00" maps to the one-byte address "01". Any other decimal text becomes
                        // "0001" followed by four hex digits: "17" gives "00010011" and "300"
                        // gives "0001012C".
                        if (meterAddr == "00")
                            meterAddr = "01";
                        else
                        {
                            // Convert.ToUInt16 throws FormatException for non-numeric text and
                            // OverflowException above 65535. Null converts to 0 and gives
                            // "00010000".
                            UInt16 x = System.Convert.ToUInt16(meterAddr);
                            meterAddr = "0001" + x.ToString("X4");
                        }
                        dlms.SetAddr(priAddr, meterAddr);
                        dlms.strMeterComNumber = meterNo;
                        break;
                    }
                case (int)ProtocolList.SPODES:
                    {
                        if (meterAddr == "00")
                            meterAddr = "01";
                        else
                        {
                            UInt16 x = System.Convert.ToUInt16(meterAddr);
                            meterAddr = "0001" + x.ToString("X4");
                        }
                        spodes.SetAddr(priAddr, meterAddr);
                        spodes.strMeterComNumber = meterNo;
                        break;
                    }
            }
        }

        /// <summary>
        /// With TCP active the link belongs to the shared DLMS TCP object, so the serial port is
        /// left alone. _TCP is false until ShakingHand has read the config.
        /// </summary>
        public void CloseCom()
        {
            if (_TCP)
                return;
            switch (MeterProtocol)
            {
                case (int)ProtocolList.DLMS:
                    {
                        dlms.Close_port();
                        break;
                    }
                case (int)ProtocolList.IEC62056_21L:
                    {
                        iec.Close_port();
                        break;
                    }
                case (int)ProtocolList.SPODES:
                    {
                        spodes.Close_port();
                        break;
                    }
            }
        }
        
        public void SetIECReadBlock(bool b)
        {
            iec.bReadBlock = b;
        }

        /// <summary>
        /// Opens the logical session. DLMS and SPODES read the connection and access-level settings
        /// from sys.cfg and pick a handshake by PriAddr. IEC tries the engine handshake up to three
        /// times. On failure, errCode and ReturnErrorInfo get the error. The IEC retry loops pass
        /// ErrFlag itself as errCode, so both names refer to the same string.
        /// </summary>
        public bool ShakingHand(ref string errCode)
        {
            this.ReturnErrorInfo = string.Empty;
            IniFiles.IniFiles myIni = new IniFiles.IniFiles();
            myIni.IniFileName = AppDomain.CurrentDomain.BaseDirectory + "sys.cfg";
            bool bReturn = false;
            string priAddr = "";
            string aMIServerIP = "";
            string terminalAddr = "";
            int aMIPort = 0;
            string[] SerialErr;
            switch (MeterProtocol)
            {
                case (int)ProtocolList.DLMS:

                    // When the key is missing, DLMS falls back to access level "17" and SPODES to
                    // "32". The AMIPort and TCPIP values throw if the file holds text that cannot
                    // be converted.
                    priAddr = myIni.ReadStrValue("Config", "PriAddr", "17");
                    aMIServerIP = myIni.ReadStrValue("Config", "AMIServerIP", "127.0.0.1");
                    aMIPort = System.Convert.ToInt32(myIni.ReadStrValue("Config", "AMIPort", "0"));
                    terminalAddr = myIni.ReadStrValue("Config", "TerminalCode", "0").PadLeft(8, '0');
                    // This must be read before any later CloseCom or ResetMeter call, because both
                    // branch on _TCP.
                    _TCP = System.Convert.ToBoolean(myIni.ReadStrValue("Config", "TCPIP", "false"));

                    //W4.9:PriAdd == 18,GCM encrypt；17, 19, 32  LLS；0, 16, 48  High level key exchange; 
                    dlms.Set_IP_Port(aMIServerIP, aMIPort, _TCP, terminalAddr, (Byte)17);
                    // The length checks run before any bytes are built, so a wrong Password
                    // returns false at once and EK, AK and IV keep their earlier values.
                    if (priAddr == "18")
                    {
                        if (Password.Length != 16)
                        {
                            errCode = "EK length not right.";
                            this.ReturnErrorInfo = errCode;
                            return false;
                        }

                        // Each character's code becomes one byte. For example, "A" gives 0x41.
                        // Characters above 0xFF are truncated by the byte cast.
                        EK = new byte[16];
                        // AK has 17 bytes: byte 0 is a prefix chosen below by bGCM_New, and bytes
                        // 1 to 16 come from the PasswordAK config text, converted the same way as
                        // EK.
                        AK = new byte[17];
                        for (int i = 0; i < 16; i++)
                            EK[i] = (byte)System.Convert.ToChar(Password.Substring(i, 1));

                        // A missing key falls back to a 16-character default, so the length check
                        // fails only when the configured value has some other length.
                        string passwordAK = myIni.ReadStrValue("Config", "PasswordAK", "0000000000000000");
                        if (passwordAK.Length != 16)
                        {
                            errCode = "AK length not right.";
                            this.ReturnErrorInfo = errCode;
                            return false;
                        }
                        for (int i = 0; i < 16; i++)
                            AK[i + 1] = (byte)System.Convert.ToChar(passwordAK.Substring(i, 1));

                        // bGCM_New selects both the AK prefix byte and the IV, and whether
                        // Handclasp_gcm or Handclasp_gcm_old runs.
                        if (this.bGCM_New)
                        {
                            AK[0] = 0x30;  //W4.9:PriAdd == 48.
                            IV = new byte[] { 0x4D, 0x4D, 0x4D, 0x00, 0x00, 0xBC, 0x61, 0x4E, 0x00, 0x00, 0x00, 0x01 };
                            bReturn = dlms.Handclasp_gcm(EK, AK, IV, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                        }
                        else
                        {
                            AK[0] = 0x10;  //W4.9:PriAdd == 16.
                            IV = new byte[] { 0x45, 0x46, 0x52, 0x00, 0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01 };
                            bReturn = dlms.Handclasp_gcm_old(EK, AK, IV, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                        }
                    }
                    else if (priAddr == "17" || priAddr == "19" || priAddr == "32")
                    {
                        // The password access levels need exactly 8 characters. The existing EK
                        // array is passed along unchanged.
                        if (Password.Length != 8)
                        {
                            errCode = "Password length not right.";
                            this.ReturnErrorInfo = errCode;
                            return false;
                        }
                        bReturn = dlms.Handclasp(Password, EK, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                    }
                    else
                    {
                        // Any other PriAddr value does the handshake with no password and no key.
                        bReturn = dlms.Handclasp("", null, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                    }
                    if (!bReturn)
                    {
                        errCode = this.ErrFlag;
                        this.ReturnErrorInfo = this.ErrFlag;
                    }
                    break;
                case (int)ProtocolList.IEC62056_21L:
                    // One slot per attempt, so the error from each try is kept separately.
                    SerialErr = new string[] { "", "", "" };
                    int j = 0;
                    while (j < 3)
                    {
                        bReturn = iec.Handclasp(this.Password_IEC62056, this.MeterAddr, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                        SerialErr[j] = this.ErrFlag;
                        //connect OK or modem module Er3, exit.
                        if (bReturn || (this.ErrFlag == "Er3"))
                            break;
                        j++;
                    }
                    // After three failures, the first attempt's error is reported rather than the
                    // last, and MessageEr turns it into display text.
                    if (!bReturn)
                    {
                        this.ErrFlag = SerialErr[0];
                        errCode = this.ErrFlag;
                        this.ReturnErrorInfo = this.iec.MessageEr(this.ErrFlag);
                    }
                    break;
                case (int)ProtocolList.SPODES: //spodes, same with dlms but add old and new gcms
                    {

                        // Unlike DLMS, SPODES has no AK/IV branch: access level "48" uses only the
                        // 16-byte EK key.
                        priAddr = myIni.ReadStrValue("Config", "PriAddr", "32");
                        aMIServerIP = myIni.ReadStrValue("Config", "AMIServerIP", "127.0.0.1");
                        aMIPort = System.Convert.ToInt32(myIni.ReadStrValue("Config", "AMIPort", "0"));
                        terminalAddr = myIni.ReadStrValue("Config", "TerminalCode", "0").PadLeft(8, '0');
                        _TCP = System.Convert.ToBoolean(myIni.ReadStrValue("Config", "TCPIP", "false"));

                        spodes.Set_IP_Port(aMIServerIP, aMIPort, _TCP, terminalAddr, (Byte)17);
                        if (priAddr == "48") //W4.9#0xX0 where X is an even number -> Master keys are used.EK  use it.
                        {
                            if (Password.Length != 16)
                            {
                                errCode = "EK length not right.";
                                this.ReturnErrorInfo = errCode;
                                return false;
                            }

                            EK = new byte[16];
                            for (int i = 0; i < 16; i++)
                                EK[i] = (byte)System.Convert.ToChar(Password.Substring(i, 1));

                            // An empty password with EK set is what selects the key-based
                            // handshake in the SPODES engine.
                            bReturn = spodes.Handclasp("", EK, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                        }
                        else if (priAddr == "32" || priAddr == "19")
                        {
                            if (Password.Length != 8)
                            {
                                errCode = "Password length not right.";
                                this.ReturnErrorInfo = errCode;
                                return false;
                            }
                            bReturn = spodes.Handclasp(Password, EK, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                        }
                        else
                        {
                            bReturn = spodes.Handclasp("", null, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                        }
                        if (!bReturn)
                        {
                            errCode = this.ErrFlag;
                            this.ReturnErrorInfo = this.ErrFlag;
                        }
                        break;
                    }
            }
            return bReturn;
        }

        /// <summary>
        /// Runs one upgrade action step on DLMS or SPODES. For any other protocol it returns false
        /// and leaves ReturnErrorInfo unchanged.
        /// </summary>
        public bool DlmsActionUpgrade()
        {
            bool bReturn = false;
            switch (MeterProtocol)
            {
                case (int)ProtocolList.DLMS:
                    {
                        bReturn = dlms.ActionUpgrade(this.Password, EK, this.MeterCmd, bFirstFrame, this.WriteData, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                        bFirstFrame = false;
                        this.ReturnErrorInfo = this.ErrFlag;
                        break;
                    }

                case (int)ProtocolList.SPODES:
                    {
                        bReturn = spodes.ActionUpgrade(this.Password, EK, this.MeterCmd, bFirstFrame, this.WriteData, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                        bFirstFrame = false;
                        this.ReturnErrorInfo = this.ErrFlag;
                        break;
                    }
            }
            return bReturn;
        }

        /// <summary>
        /// Sends WriteData as a token through the engine's Action_STS call and returns the engine's
        /// reply string. It uses HLSkey instead of EK and always passes false as the first-frame
        /// flag. IEC and other protocols return "".
        /// </summary>
        public string WriteToken()
        {
            string strReturn = "";
            switch (MeterProtocol)
            {
                case (int)ProtocolList.DLMS:
                    {
                        strReturn = dlms.Action_STS(this.Password, this.HLSkey, this.MeterCmd, false, this.WriteData, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                        this.ReturnErrorInfo = this.ErrFlag;
                        break;
                    }
                case (int)ProtocolList.SPODES:
                    {
                        strReturn = spodes.Action_STS(this.Password, this.HLSkey, this.MeterCmd, false, this.WriteData, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                        this.ReturnErrorInfo = this.ErrFlag;
                        break;
                    }
            }
            return strReturn;
        }

        /// <summary>
        /// Runs one write or action. IEC writes also get a reconnect-and-retry loop.
        /// ReturnErrorInfo is updated in every handled branch.
        /// </summary>
        public bool Write()
        {
            bool bReturn = false;
            switch (MeterProtocol)
            {
                case (int)ProtocolList.DLMS:
                    {
                        // In the action branch, MeterCmd is cut to 18 characters before Action is
                        // called. Substring throws ArgumentOutOfRangeException if MeterCmd is
                        // shorter than that.
                        if (this.WriteOrAction == 1)
                        {
                            // "5@7@9" gives three values and uses the array overload of Write.
                            // Text with no '@' gives one element and is sent as the original
                            // string.
                            string[] strArray = this.WriteData.Split(new char[] { '@' });
                            if (strArray.Length == 1)
                                bReturn = dlms.Write(this.Password, EK, this.MeterCmd, bFirstFrame, this.WriteData, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                            else
                                bReturn = dlms.Write(this.Password, EK, this.MeterCmd, bFirstFrame, strArray, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                            bFirstFrame = false;
                        }
                        else
                        {
                            //For activate network and last 4 byte's are FFFFFFFF
                            this.MeterCmd = this.MeterCmd.Substring(0, 18);
                            bReturn = dlms.Action(this.Password, EK, this.MeterCmd, bFirstFrame, this.WriteData, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                            bFirstFrame = false;
                        }
                        this.ReturnErrorInfo = this.ErrFlag;
                        break;
                    }
                case (int)ProtocolList.IEC62056_21L:
                    // Counts reconnects, not attempts. With wr reaching 3, there are at most four
                    // WriteToMeter calls.
                    int wr = 0;
                    while (true)
                    {
                        bReturn = iec.WriteToMeter(this.Password_IEC62056, this.MeterCmd, this.MeterAddr, this.WriteData, bFirstFrame, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                        bFirstFrame = false;
                        // Only error codes Er8 and Er2 lead to a retry. Success or any other code
                        // ends the loop at once.
                        if (wr >= 3 || (this.ErrFlag.Trim() != "Er8" && this.ErrFlag.Trim() != "Er2"))
                            break;
                        // Reconnects from scratch: closes and reopens the saved port, then
                        // handshakes again. If the handshake fails, ErrFlag now holds the
                        // handshake error and the loop stops.
                        this.CloseCom();
                        this.SetCom(this.ComName, this.BaudRate);
                        if (!this.ShakingHand(ref this.ErrFlag))
                            break;
                        wr++;
                    }
                    // Built after the loop, so it reflects the last write or the failed handshake.
                    this.ReturnErrorInfo = iec.MessageEr(this.ErrFlag);
                    break;
                case (int)ProtocolList.SPODES:
                    {
                        if (this.WriteOrAction == 1)
                        {
                            string[] strArray = this.WriteData.Split(new char[] { '@' });
                            if (strArray.Length == 1)
                                bReturn = spodes.Write(this.Password, EK, this.MeterCmd, bFirstFrame, this.WriteData, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                            else
                                bReturn = spodes.Write(this.Password, EK, this.MeterCmd, bFirstFrame, strArray, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                            bFirstFrame = false;
                        }
                        else
                        {
                            this.MeterCmd = this.MeterCmd.Substring(0, 18);
                            bReturn = spodes.Action(this.Password, EK, this.MeterCmd, bFirstFrame, this.WriteData, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                            bFirstFrame = false;
                        }
                        this.ReturnErrorInfo = this.ErrFlag;
                        break;
                    }
            }
            return bReturn;
        }

        /// <summary>
        /// Same DLMS/SPODES write/action split as Write, but the IEC branch makes a single attempt
        /// with no reconnect. For IEC actions it calls ExcuteOrder instead of WriteToMeter.
        /// </summary>
        public bool WriteAction()
        {
            bool bReturn = false;
            switch (MeterProtocol)
            {
                case (int)ProtocolList.DLMS:
                    {
                        if (this.WriteOrAction == 1)
                        {
                            string[] strArray = this.WriteData.Split(new char[] { '@' });
                            if (strArray.Length == 1)
                                bReturn = dlms.Write(this.Password, EK, this.MeterCmd, bFirstFrame, this.WriteData, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                            else
                                bReturn = dlms.Write(this.Password, EK, this.MeterCmd, bFirstFrame, strArray, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                            bFirstFrame = false;
                        }
                        else
                        {
                            this.MeterCmd = this.MeterCmd.Substring(0, 18);
                            bReturn = dlms.Action(this.Password, EK, this.MeterCmd, bFirstFrame, this.WriteData, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                            bFirstFrame = false;
                        }
                        // Unlike Write, the DLMS and SPODES branches here do not copy ErrFlag into
                        // ReturnErrorInfo.
                        break;
                    }
                case (int)ProtocolList.SPODES:
                    {
                        if (this.WriteOrAction == 1)
                        {
                            string[] strArray = this.WriteData.Split(new char[] { '@' });
                            if (strArray.Length == 1)
                                bReturn = spodes.Write(this.Password, EK, this.MeterCmd, bFirstFrame, this.WriteData, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                            else
                                bReturn = spodes.Write(this.Password, EK, this.MeterCmd, bFirstFrame, strArray, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                            bFirstFrame = false;
                        }
                        else
                        {
                            this.MeterCmd = this.MeterCmd.Substring(0, 18);
                            bReturn = spodes.Action(this.Password, EK, this.MeterCmd, bFirstFrame, this.WriteData, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                            bFirstFrame = false;
                        }
                        break;
                    }

                case (int)ProtocolList.IEC62056_21L:
                    // Only the IEC write path updates ReturnErrorInfo. After ExcuteOrder it keeps
                    // its earlier value.
                    if (this.WriteOrAction == 1)
                    {
                        bReturn = iec.WriteToMeter(this.Password_IEC62056, this.MeterCmd, this.MeterAddr, this.WriteData, bFirstFrame, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                        bFirstFrame = false;
                        this.ReturnErrorInfo = iec.MessageEr(this.ErrFlag);
                    }
                    else
                    {
                        bReturn = iec.ExcuteOrder(this.Password_IEC62056, this.MeterCmd, this.MeterAddr, this.WriteData, bFirstFrame, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                        bFirstFrame = false;
                    }
                    break;
            }
            return bReturn;
        }

        /// <summary>
        /// Reads MeterCmd and returns the reply as text. DLMS and SPODES reply bytes become
        /// uppercase hex. IEC returns the engine's string directly. A null reply gives "".
        /// </summary>
        public string Read()
        {
            string strReturn = "";
            switch (MeterProtocol)
            {
                case (int)ProtocolList.DLMS:
                    {
                        byte[] datas = dlms.Read(this.Password, EK, this.MeterCmd, bFirstFrame, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                        bFirstFrame = false;
                        this.ReturnErrorInfo = this.ErrFlag;
                        // A null reply returns "" at once, but ReturnErrorInfo has already been
                        // set from ErrFlag.
                        if (datas == null)
                            return strReturn;
                        // Two hex digits per byte. For example, {0x0A, 0xFF} becomes "0AFF".
                        for (int i = 0; i < datas.Length; i++)
                            strReturn += datas[i].ToString("X2");
                        break;
                    }
                case (int)ProtocolList.SPODES:
                    {
                        byte[] datas = spodes.Read(this.Password, EK, this.MeterCmd, bFirstFrame, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                        bFirstFrame = false;
                        this.ReturnErrorInfo = this.ErrFlag;
                        if (datas == null)
                            return strReturn;
                        for (int i = 0; i < datas.Length; i++)
                            strReturn += datas[i].ToString("X2");
                        break;
                    }
                case (int)ProtocolList.IEC62056_21L:
                    // The IEC path forces bFirstFrame false before any engine call.
                    string[] SerialErr = new string[] { "", "", "" };
                    bFirstFrame = false;
                    string temp = "";
                    // bFollowData is copied from the engine after each IEC read. When the previous
                    // read left more data pending, this call fetches that data instead of sending
                    // MeterCmd again.
                    if (bFollowData)
                    {
                        int j = 0;
                        while (j < 3)
                        {
                            temp = iec.ReadFollowDatafromMeter(ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                            SerialErr[j] = this.ErrFlag;
                            // A null or empty result counts as a failed try, so at most three
                            // follow-data requests are made and the last result is kept.
                            if (temp == "" || temp == null)
                            { }
                            else
                                break;
                            j++;
                        }
                    }
                    else
                    {
                        int wr = 0;
                        while (true)
                        {
                            // The loop below uses the same Er8/Er2 reconnect rule and the same
                            // limit of three reconnects as the IEC branch of Write.
                            if (this.WriteData != "")
                                temp = iec.ReadfromMeter(this.Password_IEC62056, this.MeterCmd, this.MeterAddr, this.WriteData, bFirstFrame, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                            else
                                temp = iec.ReadfromMeter(this.Password_IEC62056, this.MeterCmd, this.MeterAddr, bFirstFrame, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                            if (wr >= 3 || (this.ErrFlag.Trim() != "Er8" && this.ErrFlag.Trim() != "Er2"))
                                break;
                            this.CloseCom();
                            this.SetCom(this.ComName, this.BaudRate);
                            if (!this.ShakingHand(ref this.ErrFlag))
                                break;
                            wr++;
                        }
                    }
                    //W4.9
                    this.bFollowData = iec.bFollowData;
                    this.ReturnErrorInfo = iec.MessageEr(this.ErrFlag);
                    // A null IEC result returns "" after bFollowData and ReturnErrorInfo have been
                    // updated.
                    if (temp == null)
                        return strReturn;
                    strReturn = temp;
                    break;
            }
            return strReturn;
        }

        /// <summary>
        /// Like Read, but also passes strObjects to the engine's ReadByObject. Only DLMS and SPODES
        /// are handled, and the reply bytes are returned as uppercase hex.
        /// </summary>
        public string ReadByObjects(string strObjects)
        {
            string strReturn = "";
            switch (MeterProtocol)
            {
                case (int)ProtocolList.DLMS:
                    {

                        byte[] datas = dlms.ReadByObject(this.Password, EK, this.MeterCmd, strObjects, bFirstFrame, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                        bFirstFrame = false;
                        this.ReturnErrorInfo = this.ErrFlag;
                        if (datas == null)
                            return strReturn;
                        for (int i = 0; i < datas.Length; i++)
                            strReturn += datas[i].ToString("X2");
                        break;
                    }
                case (int)ProtocolList.SPODES:
                    {

                        byte[] datas = spodes.ReadByObject(this.Password, EK, this.MeterCmd, strObjects, bFirstFrame, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                        bFirstFrame = false;
                        this.ReturnErrorInfo = this.ErrFlag;
                        if (datas == null)
                            return strReturn;
                        for (int i = 0; i < datas.Length; i++)
                            strReturn += datas[i].ToString("X2");
                        break;
                    }
            }
            return strReturn;
        }

        /// <summary>
        /// Reads profile data through the engine. bReadBlock is passed in and bHaveBlock is passed
        /// by reference, so the engine's value reaches the caller. Unlike Read, it neither passes
        /// nor clears bFirstFrame.
        /// </summary>
        public string ReadLoadProfile(ref bool bHaveBlock, bool bReadBlock)
        {
            string strReturn = "";
            switch (MeterProtocol)
            {
                case (int)ProtocolList.DLMS:
                    {

                        byte[] datas = dlms.ReadProfileData(this.Password, EK, this.MeterCmd, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime, ref bHaveBlock, bReadBlock);
                        this.ReturnErrorInfo = this.ErrFlag;
                        if (datas == null)
                            return strReturn;
                        for (int i = 0; i < datas.Length; i++)
                            strReturn += datas[i].ToString("X2");
                        break;
                    }
                case (int)ProtocolList.SPODES:
                    {

                        byte[] datas = spodes.ReadProfileData(this.Password, EK, this.MeterCmd, ref this.ErrFlag, ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime, ref bHaveBlock, bReadBlock);
                        this.ReturnErrorInfo = this.ErrFlag;
                        if (datas == null)
                            return strReturn;
                        for (int i = 0; i < datas.Length; i++)
                            strReturn += datas[i].ToString("X2");
                        break;
                    }
            }
            return strReturn;
        }

        /// <summary>
        /// Only the IEC 62056-21 engine supports this readout. It is called with an empty second
        /// argument and its string is returned unchanged. Every other protocol returns "".
        /// </summary>
        public string DataReadoutMode()
        {
            string strReturn = "";
            switch (MeterProtocol)
            {
                case (int)ProtocolList.IEC62056_21L:
                    strReturn = iec.ReadOut(ref this.ErrFlag, "", ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                    this.ReturnErrorInfo = this.ErrFlag;
                    break;
            }
            return strReturn;
        }
        #endregion

        #region 事件
        /// <summary>
        /// Chooses the newer or older GCM handshake in the DLMS branch of ShakingHand. Nothing
        /// shown here changes it.
        /// </summary>
        private bool bGCM_New = true; //W4.9
        /// <summary>
        /// These three fields are passed by reference into every engine call, so the engines write
        /// the last error, the pending frame text and its send/receive direction straight into
        /// them.
        /// </summary>
        private string ErrFlag = "";
        private string FrameData = "";
        private bool SendNrec = false;
        /// <summary>
        /// Public and copied from the IEC engine after each IEC Read. Read checks it to decide
        /// whether to fetch follow-on data.
        /// </summary>
        public bool bFollowData = false; //W4.9
        /// <summary>
        /// Ends the session. Over TCP it sends DISC through the DLMS engine and drops the shared
        /// connection whatever the protocol. Over serial it sends the protocol's own closing frame.
        /// Exceptions thrown inside the try end up in ReturnErrorInfo instead of reaching the
        /// caller.
        /// </summary>
        public void ResetMeter()
        {
            // If the last error text contains "no response" in any letter case, nothing is sent,
            // because the meter did not answer before.
            if (this.ReturnErrorInfo.ToLower().Contains("no response"))
                return;
            try
            {
                if (_TCP)
                {
                    // The TCP connection is a static member of the DLMS engine class, so it is
                    // checked for null before the disconnect.
                    if (communication.DLMS.tcp != null)
                    {
                        dlms.DISC(ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                        communication.DLMS.tcp.DisConnect();
                    }
                        
                    return;
                }
                else
                {
                    switch (MeterProtocol)
                    {
                        case (int)ProtocolList.DLMS:
                            {
                                dlms.DISC(ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                                break;
                            }
                        case (int)ProtocolList.IEC62056_21L:
                            // IEC sends its end frame only and does not get the timing values that
                            // the DISC calls get.
                            iec.EndFrame(ref this.FrameData, ref this.SendNrec);
                            break;
                        case (int)ProtocolList.SPODES:
                            {
                                spodes.DISC(ref this.FrameData, ref this.SendNrec, this.SleeppingTime, this.WaittingTime);
                                break;
                            }
                    }
                }
            }
            catch (Exception e)
            {
                // Only the exception message is kept. The stack trace is dropped and the port
                // stays in whatever state the failed call left it.
                this.ReturnErrorInfo = e.Message;
            }
        }

        /// <summary>
        /// Handles FrameCountAdd for all three engines. FrameData is shared by reference, so when
        /// an engine raises the event, the field already holds the frame it just wrote. Clearing it
        /// afterwards means each frame is logged once.
        /// </summary>
        private void dlms_FrameCountAdd()
        {
            if (FrameData.Length > 0) WriteComLog(SendNrec, FrameData);
            FrameData = string.Empty;
        }

        #region  :w?通媼?
        /// <summary>
        /// Uses the application base directory from AppDomain setup information, which is where the
        /// Logs folder is created.
        /// </summary>
        private string GetAppPath()
        {
            return AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
        }
        /// <summary>
        /// Appends one timestamped frame line to a log file per calendar day. Send lines are tagged
        /// "S:" and receive lines "R:".
        /// </summary>
        private void WriteComLog(bool send, string frameData)
        {
            if (!bWriteLog)
                return;
            string LogFilePath = GetAppPath() + "\\Logs";
            // The date in the file name starts a new file each day. For example, a frame written
            // on 5 March 2024 goes to ComLog_2024_03_05.log.
            string LogFile = LogFilePath + "\\ComLog_" + DateTime.Now.ToString("yyyy_MM_dd") + ".log";
            frameData = frameData.ToUpper();
            string frameLog = "";
            if (!System.IO.Directory.Exists(LogFilePath))
            {
                System.IO.Directory.CreateDirectory(LogFilePath);
            }

            // Creates the file empty on first use. The append writer below then adds to it.
            if (!File.Exists(LogFile))
            {
                StreamWriter Sw = File.CreateText(LogFile);
                Sw.Close();
            }

            // The file is opened and closed for each frame. The finally block closes it even if
            // WriteLine throws.
            StreamWriter writer = new StreamWriter(LogFile, true, Encoding.ASCII);
            try
            {
                if (send)
                    frameLog = "[" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.ffff") + "]S: " + frameData.Trim();
                else
                    frameLog = "[" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.ffff") + "]R: " + frameData.Trim();
                writer.WriteLine(frameLog);
                // A blank line follows each received frame, so each request/response pair stands
                // apart in the log.
                if (!send)
                    writer.WriteLine("");
            }
            finally
            {
                writer.Close();
            }
        }
        #endregion
        #endregion
    }
}
