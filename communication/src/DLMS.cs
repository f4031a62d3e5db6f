/*
 * Implements a DLMS/COSEM client. Each public request (Read, ReadByObject, ReadProfileData, Write,
 * Action, DISC) may first associate through Handclasp or Handclasp_gcm, then opens the serial or
 * TCP link and builds its APDU as hex for Transfer. Transfer ciphers the APDU when bCipher is set,
 * adds the LLC header, cuts it into HDLC I-frames with Frame, and rebuilds the reply with Receive
 * and Info before unciphering it. Instance fields carry the HDLC sequence numbers, the last GET
 * block number, the keys, both system titles and the frame counter from one call to the next.
 * Block reads therefore continue on the same instance, and ciphered calls follow a successful
 * Handclasp_gcm. Every public request except DISC catches what is thrown, reports it in ErrFlag
 * and returns false or null.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net;
using System.Security.Cryptography;
using System.Threading;

namespace communication
{
    /// <summary>
    /// DLMS/COSEM client over HDLC (serial port or TCP), driven by Protocol.
    /// Frames: 7E, format A0/A8 (segmented) + length, server and client address, control, HCS,
    /// LLC E6 E6 00 + APDU, FCS, 7E. Information fields are cut at 128 bytes each way. GET answers
    /// larger than the PDU size come in blocks. After Handclasp_gcm every APDU is ciphered (glo-).
    /// Errors go to ErrFlag as text ("No response!", "Temporary failure!", an exception's Message).
    /// </summary>
    public class DLMS
    {
        /// <summary>
        /// Static, so every DLMS and SPODES instance shares one TCP connection; Open_port replaces
        /// it when the address or port stored by Set_IP_Port changes.
        /// </summary>
        public static TCPConnection tcp;
        // Set_IP_Port is called on DLMS and SPODES alike, and ResetMeter disconnects through DLMS,
        // so the TCP choice is kept beside the static connection.
        private static bool bTcp = false;
        /// <summary>
        /// Compared by Open_port with the live connection's address and port to decide whether to
        /// reconnect.
        /// </summary>
        private static string tcpIP = "127.0.0.1";
        private static int tcpPort = 0;
        /// <summary>
        /// Raised once after every frame sent and once after every frame received.
        /// </summary>
        public event ChangedEventHandler FrameCountAdd;
        public string strMeterComNumber = "";

        /// <summary>
        /// Largest information field put in one outgoing frame; longer LLC+APDU data is split
        /// across several I-frames in Transfer.
        /// </summary>
        private const int MaxInfo = 128;
        /// <summary>
        /// Appended as the last two bytes of the initiate request: 0x0200 = 512 bytes.
        /// </summary>
        private const string MaxPdu = "0200";
        SerialPort com = new SerialPort();
        /// <summary>
        /// Default address byte, the same byte SetAddr("16", …) produces: (16 &lt;&lt; 1) | 1 =
        /// 0x21.
        /// </summary>
        private byte clientAddr = 0x21;
        /// <summary>
        /// One-byte form of the server address, the same one SetAddr gives for "01": (1 &lt;&lt; 1)
        /// | 1 = 0x03.
        /// </summary>
        private byte[] serverAddr = { 0x03 };
        /// <summary>
        /// HDLC send and receive sequence numbers, each kept modulo 8 and reset to 0 by Associate.
        /// </summary>
        private byte ns, nr;
        /// <summary>
        /// Block number from the last block answer in Get; the get-next request sent by ReadAll and
        /// ReadProfileData asks for the next block with it.
        /// </summary>
        private uint blockNo;
        // Ciphering state kept from Handclasp_gcm: later calls get only EK.
        private bool bCipher = false;
        /// <summary>
        /// Security control byte from Handclasp_gcm; its 0x20 bit selects encryption in Protect and
        /// Gcm, otherwise only the 12-byte tag is added.
        /// </summary>
        private byte sc;
        private byte[] ekey, akey, sysTitle, serverTitle;
        /// <summary>
        /// Invocation counter. Counter hands out the current value and then increments it, so each
        /// ciphered APDU consumes one number.
        /// </summary>
        private uint fc;

        /// <summary>
        /// Only configures the port; it is opened lazily by Open_port. Parity 1 means none and any
        /// other value even; stop bits 2 means two and any other value one.
        /// </summary>
        public void Setcom(string com, int parity, int dataBits, int stopBits, int baudRate, bool optical)
        {
            this.com.RtsEnable = true;
            this.com.DtrEnable = true;
            this.com.PortName = com;
            this.com.Parity = parity == 1 ? Parity.None : Parity.Even;
            this.com.DataBits = dataBits;
            this.com.StopBits = stopBits == 2 ? StopBits.Two : StopBits.One;
            this.com.BaudRate = baudRate;
        }

        /// <summary>clientAddr: decimal SAP ("17"); serverAddr: hex, "01" or upper(4)+lower(4).</summary>
        public void SetAddr(string clientAddr, string serverAddr)
        {
            // SAP to address byte: shift left and set the end-of-address bit. Example "16" → 32 |
            // 1 = 0x21.
            this.clientAddr = (byte)((Convert.ToInt32(clientAddr) << 1) | 1);
            // Up to two hex digits give a one-byte address; anything longer is read as 8 hex
            // digits (upper 4, lower 4), and a length of 3 to 7 throws on Substring.
            if (serverAddr.Length <= 2)
                this.serverAddr = new byte[] { (byte)((Convert.ToInt32(serverAddr, 16) << 1) | 1) };
            else
            {
                int u = Convert.ToInt32(serverAddr.Substring(0, 4), 16), l = Convert.ToInt32(serverAddr.Substring(4, 4), 16);
                // Each half is split into two 7-bit bytes shifted left, and only the last byte has
                // the end bit set. Example "00010011": u = 1, l = 0x11 → 00 02 00 23.
                this.serverAddr = new byte[] { (byte)((u >> 7) << 1), (byte)((u & 0x7F) << 1), (byte)((l >> 7) << 1), (byte)(((l & 0x7F) << 1) | 1) };
            }
        }

        public void Close_port()
        {
            // Closes the serial port only; the static TCP connection is left as it is.
            com.Close();
        }

        /// <summary>
        /// Only records the choice; the connection is made or replaced on the next Open_port.
        /// Because these fields are static, the choice applies to every instance.
        /// </summary>
        public void Set_IP_Port(string ip, int port, bool useTcp, string terminalAddr, byte wrapperClient)
        {
            bTcp = useTcp;
            tcpIP = ip;
            tcpPort = port;
        }

        /// <summary>
        /// A non-empty password takes priority over ek. With both absent, the association runs with
        /// mechanism 0 and no authentication value. Ciphering stays off after this method.
        /// </summary>
        public bool Handclasp(string password, byte[] ek, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {
            try
            {
                // LLS with a password, else HLS (mechanism 2: AES of the challenge with EK), else none.
                int mech = password != "" ? 1 : ek != null ? 2 : 0;
                // For HLS the client's 16-byte random challenge (CtoS) goes into the AARQ, and the
                // server's later reply must prove it was encrypted with EK.
                byte[] ctos = mech == 2 ? Challenge() : null;
                byte[] aare = Associate(mech, mech == 1 ? System.Text.Encoding.ASCII.GetBytes(password) : ctos, null, ref ShowTXT, ref SendNrec, SleepT, WaitT);
                if (mech == 2)
                {
                    // Step 3 of HLS: the server's challenge from the AARE is AES-ECB encrypted
                    // with EK and sent as a 16-byte octet string (09 10). Step 4: the meter
                    // returns its own encryption of CtoS.
                    byte[] reply = ActionData("000F0000280000FF01", "0910" + Hex(AesEcb(ek, StoC(aare))), ref ShowTXT, ref SendNrec, SleepT, WaitT);
                    // Compares the return data byte for byte with the locally computed 09 10 +
                    // AES(EK, CtoS), so any tag or length difference also fails.
                    if (Hex(reply) != "0910" + Hex(AesEcb(ek, ctos)))
                        throw new Exception("Authentication failure!");
                }
                ErrFlag = "";
                return true;
            }
            catch (Exception ex)
            {
                ErrFlag = ex.Message;
                return false;
            }
        }

        /// <summary>HLS-GCM (mechanism 5). ak = security control byte + AK; iv = system title + frame counter.</summary>
        public bool Handclasp_gcm(byte[] ek, byte[] ak, byte[] iv, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {
            try
            {
                // ak must hold at least 17 bytes and iv at least 12, or Array.Copy or indexing
                // throws and the handshake returns false.
                sc = ak[0];
                akey = new byte[16];
                Array.Copy(ak, 1, akey, 0, 16);
                ekey = ek;
                sysTitle = new byte[8];
                Array.Copy(iv, sysTitle, 8);
                // The last four iv bytes are the counter, big-endian. Example: 00 00 00 05 → fc =
                // 5, so the initiate request uses 5 and the f(StoC) below uses 6.
                fc = (uint)(iv[8] << 24 | iv[9] << 16 | iv[10] << 8 | iv[11]);
                byte[] ctos = Challenge();
                // Protect consumes one counter value here, before bCipher is turned on.
                byte[] aare = Associate(5, ctos, Protect(FromHex(InitiateRequest())), ref ShowTXT, ref SendNrec, SleepT, WaitT);
                // Set only after a successful AARE, so ActionData below is sent as a glo-ciphered
                // APDU.
                bCipher = true;
                byte[] fcb = Counter();
                byte[] stoc = StoC(aare);
                // f(StoC) = SC || FC || GMAC tag over the server challenge. Its 1 + 4 + 12 = 17
                // bytes are why the octet string header is 09 11.
                byte[] f = Concat(new byte[] { sc }, fcb, Gcm(sysTitle, fcb, stoc, new byte[0]));
                byte[] reply = ActionData("000F0000280000FF01", "0911" + Hex(f), ref ShowTXT, ref SendNrec, SleepT, WaitT);
                // The reply is expected as 09 11, the server SC, its 4-byte counter at offset 3
                // and a 12-byte tag at offset 7, 19 bytes in all.
                byte[] sfc = Sub(reply, 3, 4);
                // The server's tag must be the GMAC of the client's CtoS under the server system
                // title and the server counter.
                if (reply.Length != 19 || Hex(Sub(reply, 7, 12)) != Hex(Gcm(serverTitle, sfc, ctos, new byte[0])))
                    throw new Exception("Authentication failure!");
                ErrFlag = "";
                return true;
            }
            catch (Exception ex)
            {
                // Ciphering is dropped on any failure, so later calls go out unprotected rather
                // than with a half-set key state.
                bCipher = false;
                ErrFlag = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Delegates unchanged to Handclasp_gcm.
        /// </summary>
        public bool Handclasp_gcm_old(byte[] ek, byte[] ak, byte[] iv, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {
            return Handclasp_gcm(ek, ak, iv, ref ErrFlag, ref ShowTXT, ref SendNrec, SleepT, WaitT);
        }

        /// <summary>cmd: class(2) + LN(6) + attribute(1) + access selection (00, or 01 + selector + parameters).</summary>
        public byte[] Read(string password, byte[] ek, string cmd, bool FirstFrame, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {
            // The prefix is a get-request-normal with its invoke-id byte; ReadAll then gathers any
            // following blocks.
            return ReadAll("C001C1" + cmd, password, ek, FirstFrame, ref ErrFlag, ref ShowTXT, ref SendNrec, SleepT, WaitT);
        }

        /// <summary>Get-with-list of cmd followed by the descriptors in objects (20 hex each); returns count + results.</summary>
        public byte[] ReadByObject(string password, byte[] ek, string cmd, string objects, bool FirstFrame, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {
            // Each descriptor is 20 hex digits (class 2, LN 6, attribute 1, access selection 1
            // byte). Example: cmd plus two objects = 60 digits → count 03, written as one byte.
            string list = cmd + objects.Replace(",", "").Replace(" ", "");
            return ReadAll("C003C1" + (list.Length / 20).ToString("X2") + list, password, ek, FirstFrame, ref ErrFlag, ref ShowTXT, ref SendNrec, SleepT, WaitT);
        }

        /// <summary>One block a call: the first with cmd (selective access), the next ones with get-next.</summary>
        public byte[] ReadProfileData(string password, byte[] ek, string cmd, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT, ref bool haveMoreBlocks, bool readNextBlock)
        {
            // Makes no association of its own: the caller drives the loop with haveMoreBlocks and
            // readNextBlock, and the get-next form relies on blockNo left by the previous call on
            // this instance.
            try
            {
                Open_port();
                byte[] data = Get(readNextBlock ? "C002C1" + blockNo.ToString("X8") : "C001C1" + cmd, out haveMoreBlocks, ref ShowTXT, ref SendNrec, SleepT, WaitT);
                ErrFlag = "";
                return data;
            }
            catch (Exception ex)
            {
                // Cleared on failure so a caller looping on haveMoreBlocks stops.
                haveMoreBlocks = false;
                ErrFlag = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Wraps the single string so the set-request-normal branch of the array overload is used.
        /// </summary>
        public bool Write(string password, byte[] ek, string cmd, bool FirstFrame, string data, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {
            return Write(password, ek, cmd, FirstFrame, new string[] { data }, ref ErrFlag, ref ShowTXT, ref SendNrec, SleepT, WaitT);
        }

        /// <summary>One piece: set-request-normal. Several: set-request with data blocks, one piece each.</summary>
        public bool Write(string password, byte[] ek, string cmd, bool FirstFrame, string[] data, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {
            // With several pieces, the first block uses the set-request-with-first-datablock form
            // carrying cmd, and later blocks carry no descriptor.
            try
            {
                if (FirstFrame && !Handclasp(password, ek, ref ErrFlag, ref ShowTXT, ref SendNrec, SleepT, WaitT))
                    return false;
                Open_port();
                for (int i = 0; i < data.Length; i++)
                {
                    // Block numbers start at 1 and only the final block has the last-block flag
                    // 01. Example: three pieces → blocks 1, 2, 3 with flags 00, 00, 01; each
                    // piece's byte length goes through Length.
                    string apdu = data.Length == 1 ? "C101C1" + cmd + data[0]
                        : (i == 0 ? "C102C1" + cmd : "C103C1") + (i == data.Length - 1 ? "01" : "00") + (i + 1).ToString("X8") + Length(data[i].Length / 2) + data[i];
                    byte[] r = Transfer(FromHex(apdu), ref ShowTXT, ref SendNrec, SleepT, WaitT);
                    // Any reply other than a set response is reported with code 250, which
                    // ResultText turns into "Other reason!".
                    if (r[0] != 0xC5 || (r[1] != 0x02 && r[3] != 0))
                        throw new Exception(ResultText(r[0] == 0xC5 ? r[3] : 250));
                }
                ErrFlag = "";
                return true;
            }
            catch (Exception ex)
            {
                ErrFlag = ex.Message;
                return false;
            }
        }

        /// <summary>cmd: class(2) + LN(6) + method(1); data: the A-XDR parameter, or "" for none.</summary>
        public bool Action(string password, byte[] ek, string cmd, bool FirstFrame, string data, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {
            // An empty hex string ("" for no return data) still counts as success; only null means
            // failure.
            return Action_STS(password, ek, cmd, FirstFrame, data, ref ErrFlag, ref ShowTXT, ref SendNrec, SleepT, WaitT) != null;
        }

        /// <summary>cmd already ends with 01 (parameters present); data: the image block structure.</summary>
        public bool ActionUpgrade(string password, byte[] ek, string cmd, bool FirstFrame, string data, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {
            // Keeps the first 18 hex digits (class, LN, method = 9 bytes) because ActionData
            // appends the 01 parameter flag itself.
            return Action(password, ek, cmd.Substring(0, 18), FirstFrame, data, ref ErrFlag, ref ShowTXT, ref SendNrec, SleepT, WaitT);
        }

        /// <summary>An action that returns its return data as hex ("" when none); null on failure.</summary>
        public string Action_STS(string password, byte[] hlsKey, string cmd, bool FirstFrame, string data, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {
            try
            {
                if (FirstFrame && !Handclasp(password, hlsKey, ref ErrFlag, ref ShowTXT, ref SendNrec, SleepT, WaitT))
                    return null;
                Open_port();
                // The return data arrives as tag + value bytes and is handed back as hex.
                string r = Hex(ActionData(cmd, data, ref ShowTXT, ref SendNrec, SleepT, WaitT));
                ErrFlag = "";
                return r;
            }
            catch (Exception ex)
            {
                ErrFlag = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Ciphering is switched off before the DISC frame so later calls start from a plain state.
        /// Success means the meter answered with UA (0x73); every error gives false without
        /// ErrFlag.
        /// </summary>
        public bool DISC(ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {
            try
            {
                Open_port();
                bCipher = false;
                Send(Frame(0x53, new byte[0], false), ref ShowTXT, ref SendNrec);
                Thread.Sleep(SleepT);
                byte ctl;
                bool seg;
                Info(Receive(ref ShowTXT, ref SendNrec, WaitT), out ctl, out seg);
                return ctl == 0x73;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The first Get may return a whole normal answer (more = false) or the first raw block;
        /// following blocks are requested with the block number Get stored and their raw data
        /// appended in order.
        /// </summary>
        private byte[] ReadAll(string apdu, string password, byte[] ek, bool FirstFrame, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {
            try
            {
                if (FirstFrame && !Handclasp(password, ek, ref ErrFlag, ref ShowTXT, ref SendNrec, SleepT, WaitT))
                    return null;
                Open_port();
                bool more;
                List<byte> all = new List<byte>(Get(apdu, out more, ref ShowTXT, ref SendNrec, SleepT, WaitT));
                while (more)
                    all.AddRange(Get("C002C1" + blockNo.ToString("X8"), out more, ref ShowTXT, ref SendNrec, SleepT, WaitT));
                ErrFlag = "";
                return all.ToArray();
            }
            catch (Exception ex)
            {
                ErrFlag = ex.Message;
                return null;
            }
        }

        /// <summary>Sends a GET and returns the Data (normal), the raw block (with-datablock) or the list.</summary>
        private byte[] Get(string apdu, out bool more, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {
            // Reply layout used below: r[1] is the response type (01 normal, 02 with datablock, 03
            // with list), r[2] the invoke id, then the type-specific body.
            byte[] r = Transfer(FromHex(apdu), ref ShowTXT, ref SendNrec, SleepT, WaitT);
            more = false;
            if (r[0] != 0xC4)
                throw new Exception(ResultText(250));
            if (r[1] == 0x01)
            {
                // In a normal response r[3] = 0 means Data follows from r[4]; otherwise r[4] is
                // the data-access-result code.
                if (r[3] != 0)
                    throw new Exception(ResultText(r[4]));
                return Sub(r, 4, r.Length - 4);
            }
            // With-list answers are returned from the count byte on, so the caller parses count +
            // results itself.
            if (r[1] == 0x03)
                return Sub(r, 3, r.Length - 3);
            // Datablock layout: last-block flag at r[3], block number at r[4..7], 00 at r[8] for
            // raw data whose BER length starts at r[9].
            blockNo = (uint)(r[4] << 24 | r[5] << 16 | r[6] << 8 | r[7]);
            if (r[8] != 0)
                throw new Exception(ResultText(r[9]));
            // more is true while the last-block flag is 0, which keeps ReadAll's loop asking for
            // the next block.
            more = r[3] == 0;
            int p = 9, n = ReadLength(r, ref p);
            return Sub(r, p, n);
        }

        /// <summary>Sends an ACTION and returns its return data (tag + value), or none.</summary>
        private byte[] ActionData(string cmd, string data, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {
            // 00 means no parameter, and 01 + data means an encoded parameter follows.
            byte[] r = Transfer(FromHex("C301C1" + cmd + (data == "" ? "00" : "01" + data)), ref ShowTXT, ref SendNrec, SleepT, WaitT);
            if (r[0] != 0xC7 || r[3] != 0)
                throw new Exception(ResultText(r[0] == 0xC7 ? r[3] : 250));
            // Return data is taken only when its optional flag r[4] is 1 and its choice r[5] is 0
            // (data); otherwise an empty array is returned.
            return r.Length > 6 && r[4] == 1 && r[5] == 0 ? Sub(r, 6, r.Length - 6) : new byte[0];
        }

        /// <summary>SNRM/UA, then AARQ/AARE; returns the AARE or throws the reason of a refusal.</summary>
        private byte[] Associate(int mech, byte[] auth, byte[] userInfo, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {
            // Each association starts from a fresh link: ciphering off and both HDLC sequence
            // numbers back to 0 before the SNRM.
            Open_port();
            bCipher = false;
            ns = nr = 0;
            Send(Frame(0x93, new byte[0], false), ref ShowTXT, ref SendNrec);
            Thread.Sleep(SleepT);
            byte ctl;
            bool seg;
            Info(Receive(ref ShowTXT, ref SendNrec, WaitT), out ctl, out seg);
            if (ctl != 0x73)
                throw new Exception("Data frame error!");
            // The last byte of the application context name is 03 for mechanism 5 and 01 for the
            // rest.
            string a = "A1090607608574050801" + (mech == 5 ? "03" : "01");
            if (mech == 5)
                a += "A60A0408" + Hex(sysTitle);
            // Every length in the AARQ is written as a single byte. Example: password "12345678" →
            // 80 08 + 8 bytes, wrapped as AC 0A.
            if (mech != 0)
                a += "8A0207808B07608574050802" + mech.ToString("X2") + "AC" + (auth.Length + 2).ToString("X2") + "80" + auth.Length.ToString("X2") + Hex(auth);
            string ui = userInfo == null ? InitiateRequest() : Hex(userInfo);
            // The initiate request (plain or glo-ciphered) goes inside an octet string (04) inside
            // the BE user-information element.
            a += "BE" + (ui.Length / 2 + 2).ToString("X2") + "04" + (ui.Length / 2).ToString("X2") + ui;
            byte[] aare = Transfer(FromHex("60" + (a.Length / 2).ToString("X2") + a), ref ShowTXT, ref SendNrec, SleepT, WaitT);
            // A2 is the association result, A3 the diagnostic, A4 the responding AP title; Tlv
            // finds only top-level elements with one-byte lengths.
            byte[] result = Tlv(aare, 0xA2), diag = Tlv(aare, 0xA3), title = Tlv(aare, 0xA4);
            if (aare[0] != 0x61 || result == null)
                throw new Exception("Data frame error!");
            // result[2] is the value byte of the result integer. On rejection the last diagnostic
            // byte picks the text; with no diagnostic, 1 is used, which maps to "Association
            // rejected!".
            if (result[2] != 0)
                throw new Exception(AssociationText(diag == null ? 1 : diag[diag.Length - 1]));
            if (title != null)
                serverTitle = Sub(title, 2, title.Length - 2);
            return aare;
        }

        private string InitiateRequest()
        {
            return "01000000065F1F0400007E1F" + MaxPdu;
        }

        private byte[] StoC(byte[] aare)
        {
            // AA holds the server challenge as 80 + length + StoC; the two header bytes are
            // dropped. If the AARE has no AA element, Tlv returns null and Sub throws.
            byte[] v = Tlv(aare, 0xAA);
            return Sub(v, 2, v.Length - 2);
        }

        /// <summary>The value of the first BER element with this tag inside the AARE.</summary>
        private static byte[] Tlv(byte[] b, byte tag)
        {
            // Starts after the AARE tag and its one-byte length and jumps element by element using
            // each one-byte length; a tag nested inside another element is never matched.
            for (int p = 2; p + 1 < b.Length; p += 2 + b[p + 1])
                if (b[p] == tag)
                    return Sub(b, p + 2, b[p + 1]);
            return null;
        }

        /// <summary>Sends one APDU (segmented to 128-byte information fields) and returns the reply APDU.</summary>
        private byte[] Transfer(byte[] apdu, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {
            // Ciphering wraps the whole APDU before LLC and HDLC framing, so segmentation applies
            // to the ciphered bytes.
            if (bCipher)
                apdu = Protect(apdu);
            // E6 E6 00 is the LLC header in front of the APDU; the reply's own three-byte LLC
            // header is removed at the end.
            byte[] info = Concat(new byte[] { 0xE6, 0xE6, 0x00 }, apdu), f = null;
            byte ctl;
            bool seg;
            for (int p = 0; p < info.Length; p += MaxInfo)
            {
                bool more = info.Length - p > MaxInfo;
                // Control = N(R) in bits 5-7, poll bit 0x10, N(S) in bits 1-3. All but the last
                // segment carry the segmentation bit, and the frame received after each segment is
                // overwritten, so only the reply to the last segment is parsed.
                Send(Frame((byte)(nr << 5 | 0x10 | ns << 1), Sub(info, p, Math.Min(MaxInfo, info.Length - p)), more), ref ShowTXT, ref SendNrec);
                ns = (byte)((ns + 1) & 7);
                Thread.Sleep(SleepT);
                f = Receive(ref ShowTXT, ref SendNrec, WaitT);
            }
            List<byte> data = new List<byte>();
            while (true)
            {
                byte[] part = Info(f, out ctl, out seg);
                // A set low bit means the reply is not an I-frame.
                if ((ctl & 1) != 0)
                    throw new Exception("Data frame error!");
                // The next expected sequence number is the received N(S) + 1 modulo 8. Example:
                // ctl 0x30 → (0x18 + 1) & 7 = 1.
                nr = (byte)(((ctl >> 1) + 1) & 7);
                data.AddRange(part);
                if (!seg)
                    break;
                // For a segmented reply an RR frame (low nibble 1) with the updated N(R) asks the
                // meter for the next segment.
                Send(Frame((byte)(nr << 5 | 0x11), new byte[0], false), ref ShowTXT, ref SendNrec);
                f = Receive(ref ShowTXT, ref SendNrec, WaitT);
            }
            // The three LLC bytes come only at the start of the first segment, so removing them
            // once from the joined data is enough.
            byte[] r = data.GetRange(3, data.Count - 3).ToArray();
            return bCipher ? Unprotect(r) : r;
        }

        private byte[] Frame(byte ctl, byte[] info, bool segment)
        {
            List<byte> f = new List<byte>();
            // Counts format (2), addresses, control and FCS, plus HCS and info when info is
            // present. Example: one-byte server address and no info → 7, so the frame is 9 bytes
            // with its flags.
            int len = 6 + serverAddr.Length + (info.Length > 0 ? info.Length + 2 : 0);
            // A0 is the frame format; 0x08 marks a segment, and the low 3 bits hold bits 8-10 of
            // the 11-bit length.
            f.Add((byte)(0xA0 | (segment ? 0x08 : 0) | len >> 8));
            f.Add((byte)len);
            f.AddRange(serverAddr);
            f.Add(clientAddr);
            f.Add(ctl);
            if (info.Length > 0)
            {
                // The HCS covers format, addresses and control. It is computed before the opening
                // flag is inserted, so the flag is never part of a checksum.
                AddFcs(f);
                f.AddRange(info);
            }
            // The FCS covers everything from the format byte through the info field.
            AddFcs(f);
            f.Insert(0, 0x7E);
            f.Add(0x7E);
            return f.ToArray();
        }

        private static void AddFcs(List<byte> f)
        {
            ushort fcs = Fcs(f.ToArray(), 0, f.Count);
            // Low byte first, as the HDLC check sequence is sent.
            f.Add((byte)fcs);
            f.Add((byte)(fcs >> 8));
        }

        /// <summary>CRC-16/X.25 of HDLC (HCS and FCS), sent low byte first.</summary>
        private static ushort Fcs(byte[] b, int off, int len)
        {
            // Reflected polynomial 0x8408, start value 0xFFFF, and the result complemented.
            int crc = 0xFFFF;
            for (int i = off; i < off + len; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0x8408 : crc >> 1;
            }
            return (ushort)~crc;
        }

        /// <summary>Checks a received frame and returns its information field, control byte and segmentation bit.</summary>
        private static byte[] Info(byte[] f, out byte ctl, out bool seg)
        {
            // Starts after the flag and two format bytes and skips each address by looking for its
            // byte with the end bit set, so addresses of any length are handled.
            int p = 3;
            while ((f[p] & 1) == 0) p++;
            p++;
            while ((f[p] & 1) == 0) p++;
            p++;
            ctl = f[p];
            seg = (f[1] & 0x08) != 0;
            // The FCS over format through info (the final checksum and both flags excluded) must
            // match the low-byte-first value before the closing flag. The HCS is not checked
            // separately.
            if (Fcs(f, 1, f.Length - 4) != (f[f.Length - 3] | f[f.Length - 2] << 8))
                throw new Exception("Data frame error!");
            // Info starts after control and HCS (p + 3) and ends before FCS and flag. Example: the
            // 9-byte UA frame has p = 5 and 7 > 8 is false, so the info is empty.
            return f.Length - 2 > p + 3 ? Sub(f, p + 3, f.Length - p - 6) : new byte[0];
        }

        private void Open_port()
        {
            if (bTcp)
            {
                // Reconnects when there is no connection, it has dropped, or Set_IP_Port has named
                // another address or port since it was made.
                if (tcp == null || !tcp.bConnectionStatus || tcp._port != tcpPort || tcp.IpAddress.ToString() != tcpIP)
                {
                    if (tcp != null)
                        tcp.DisConnect();
                    tcp = new TCPConnection(IPAddress.Parse(tcpIP), tcpPort);
                    if (tcp.Connect() == null)
                        throw new Exception("No response!");
                }
            }
            else if (!com.IsOpen)
                com.Open();
        }

        private void Send(byte[] frame, ref string ShowTXT, ref bool SendNrec)
        {
            ShowTXT = Hex(frame, " ");
            SendNrec = true;
            if (bTcp)
                tcp.GetTcpCliennt().GetStream().Write(frame, 0, frame.Length);
            else
            {
                // Bytes left in the serial input are thrown away so they can't be read as the
                // reply to this frame.
                com.DiscardInBuffer();
                com.Write(frame, 0, frame.Length);
            }
            if (FrameCountAdd != null)
                FrameCountAdd();
        }

        /// <summary>Waits WaitT ms for the first byte, then reads one whole frame (1 s between bytes).</summary>
        private byte[] Receive(ref string ShowTXT, ref bool SendNrec, int WaitT)
        {
            List<byte> f = new List<byte>();
            int wait = WaitT;
            // The loop ends once the byte count reaches the frame length field plus the two flags;
            // the length needs bytes 1 and 2, hence the Count < 3 check.
            while (f.Count < 3 || f.Count < (((f[1] & 0x07) << 8) | f[2]) + 2)
            {
                DateTime end = DateTime.Now.AddMilliseconds(wait);
                while ((bTcp ? tcp.GetTcpCliennt().Available : com.BytesToRead) == 0 && DateTime.Now < end)
                    Thread.Sleep(1);
                if ((bTcp ? tcp.GetTcpCliennt().Available : com.BytesToRead) == 0)
                    break;
                byte b = (byte)(bTcp ? tcp.GetTcpCliennt().GetStream().ReadByte() : com.ReadByte());
                // After the first byte only 1 s is allowed between bytes, whatever WaitT was.
                wait = 1000;
                // Bytes before an opening 7E are dropped, and so is a second 7E right after it, so
                // back-to-back flags don't shift the frame.
                if ((f.Count == 0 && b != 0x7E) || (f.Count == 1 && b == 0x7E))
                    continue;
                f.Add(b);
            }
            SendNrec = false;
            ShowTXT = Hex(f.ToArray(), " ");
            if (FrameCountAdd != null)
                FrameCountAdd();
            // A timeout or a short frame both end here as "No response!", after ShowTXT has shown
            // whatever arrived.
            if (f.Count < 3 || f.Count < (((f[1] & 0x07) << 8) | f[2]) + 2)
                throw new Exception("No response!");
            return f.ToArray();
        }

        /// <summary>glo-ciphering of an APDU: glo tag, length, SC, FC, (ciphered) APDU, 12-byte tag.</summary>
        private byte[] Protect(byte[] apdu)
        {
            byte[] fcb = Counter();
            // With encryption the body is ciphertext + tag. With authentication only, the APDU is
            // sent in clear followed by a tag computed with the APDU as extra authenticated data.
            byte[] body = (sc & 0x20) != 0 ? Gcm(sysTitle, fcb, new byte[0], apdu) : Concat(apdu, Gcm(sysTitle, fcb, apdu, new byte[0]));
            // The glo tag is the plain tag + 8; an initiate request (01) maps to 0x21 instead.
            byte tag = (byte)(apdu[0] == 0x01 ? 0x21 : apdu[0] + 8);
            // The length covers SC (1) + counter (4) + body.
            return Concat(new byte[] { tag }, FromHex(Length(body.Length + 5)), new byte[] { sc }, fcb, body);
        }

        private byte[] Unprotect(byte[] r)
        {
            // Reads past the glo tag and its BER length; n covers SC, counter and body.
            int p = 1, n = ReadLength(r, ref p);
            byte rsc = r[p];
            byte[] fcb = Sub(r, p + 1, 4), body = Sub(r, p + 5, n - 5), plain = Sub(body, 0, body.Length - 12);
            if ((rsc & 0x20) != 0)
                plain = Sub(Gcm(serverTitle, fcb, new byte[0], plain), 0, plain.Length);
            // The full protected body is rebuilt from the recovered plaintext under the server
            // title and counter and must match byte for byte, which checks the tag.
            byte[] check = (rsc & 0x20) != 0 ? Gcm(serverTitle, fcb, new byte[0], plain) : Concat(plain, Gcm(serverTitle, fcb, plain, new byte[0]));
            if (Hex(check) != Hex(body))
                throw new Exception("Decryption failed!");
            return plain;
        }

        private byte[] Counter()
        {
            uint v = fc++;
            return new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        }

        /// <summary>AES-GCM through Encrpty: msg ciphered with AAD = SC || AK || aad; returns cipher + 12-byte tag.</summary>
        private byte[] Gcm(byte[] title, byte[] fcb, byte[] aad, byte[] msg)
        {
            // The IV is the 8-byte title followed by the 4-byte counter; keys, data and SC are
            // passed as hex, and the hex result holds the ciphertext and the 12-byte tag.
            string r = new Encrpty.Encrpty().Encrpty_AES128(Hex(msg), Hex(akey) + Hex(aad), Hex(ekey), Hex(title) + Hex(fcb), sc.ToString("X2"));
            return FromHex(r);
        }

        private static byte[] AesEcb(byte[] key, byte[] data)
        {
            using (Aes aes = System.Security.Cryptography.Aes.Create())
            {
                aes.Mode = CipherMode.ECB;
                // Input that is not a multiple of 16 bytes is zero-filled to the next block, so a
                // 16-byte challenge encrypts to exactly 16 bytes.
                aes.Padding = PaddingMode.Zeros;
                aes.Key = key;
                return aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
            }
        }

        private static byte[] Challenge()
        {
            byte[] c = new byte[16];
            // 16 random bytes from the system cryptographic generator.
            new RNGCryptoServiceProvider().GetBytes(c);
            return c;
        }

        /// <summary>
        /// Code 250 comes from callers that received an unexpected reply tag and reaches the
        /// default text.
        /// </summary>
        private static string ResultText(int r)
        {
            switch (r)
            {
                case 1: return "Hardware fault!";
                case 2: return "Temporary failure!";
                case 3: return "Read write denied!";
                case 4: return "Object undefined!";
                case 9: return "Object class inconsistent!";
                case 11: return "Object unavailable!";
                case 12: return "Type unmatched!";
                case 13: return "Scope of access violated!";
                default: return "Other reason!";
            }
        }

        /// <summary>
        /// Any unlisted diagnostic, including the 1 that Associate uses when none is sent, gives
        /// the generic rejection text.
        /// </summary>
        private static string AssociationText(int diag)
        {
            switch (diag)
            {
                case 2: return "Application context name not supported!";
                case 11: return "Authentication mechanism name not recognised!";
                case 13: return "Authentication failure!";
                case 14: return "Authentication required!";
                default: return "Association rejected!";
            }
        }

        private static string Length(int n)
        {
            // BER length as hex. Examples: 100 → "64", 200 → "81C8", 300 → "82012C"; values of
            // 65536 and above don't fit the four-digit form.
            return n < 0x80 ? n.ToString("X2") : n < 0x100 ? "81" + n.ToString("X2") : "82" + n.ToString("X4");
        }

        private static int ReadLength(byte[] b, ref int p)
        {
            // Reads a BER length and leaves p on the first value byte. Example: 82 01 2C → 300
            // with p advanced by 3.
            int n = b[p++];
            if (n < 0x80)
                return n;
            int v = 0;
            for (int k = n & 0x7F; k > 0; k--)
                v = v << 8 | b[p++];
            return v;
        }

        private static byte[] Sub(byte[] b, int off, int len)
        {
            byte[] r = new byte[len];
            // Throws when off + len runs past the array; the callers' framing errors surface this
            // way.
            Array.Copy(b, off, r, 0, len);
            return r;
        }

        private static byte[] Concat(params byte[][] parts)
        {
            List<byte> r = new List<byte>();
            foreach (byte[] p in parts)
                r.AddRange(p);
            return r.ToArray();
        }

        private static string Hex(byte[] b, string sep = "")
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            foreach (byte x in b)
                s.Append(x.ToString("X2")).Append(sep);
            return s.ToString();
        }

        private static byte[] FromHex(string h)
        {
            // Reads two digits per byte; a trailing odd digit is ignored, and a non-hex digit
            // throws.
            byte[] r = new byte[h.Length / 2];
            for (int i = 0; i < r.Length; i++)
                r[i] = Convert.ToByte(h.Substring(2 * i, 2), 16);
            return r;
        }
    }

    /// <summary>
    /// The SPODES variant of the DLMS client (protocol 5): the same link; Protocol hands it
    /// PriAddr 32/19 with the LLS password and 48 with EK (HLS).
    /// </summary>
    public class SPODES : DLMS
    {
    }
}
