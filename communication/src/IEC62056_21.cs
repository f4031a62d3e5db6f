/*
 * Talks to a meter over a serial port with IEC 62056-21 style frames: a "/?address!" sign-on, an
 * ACK option message that picks speed and mode, a P1 password, R, W or E commands and a B0 break.
 * Each command method builds a string frame, appends Checkout's XOR check, writes it with Send and
 * collects the reply with ReceiveData, which polls the port through Receive while two timers set
 * the shared delay_occur flag. Callers read delay_occur and checkBCC afterwards and map the
 * outcome to an ErrFlag code for MessageEr. Call Setcom first, log in through Handclasp or
 * FirstFrame, and sign off with EndFrame.
 */
using System; 
using System.Text;
using System.Threading;
using System.IO.Ports; 

namespace communication
{
    /// <summary>
    /// All conversation state lives in instance fields: the port, the timeout flag, the last check
    /// result and the negotiated speed. Each call therefore depends on what the previous call left
    /// in them.
    /// </summary>
    public class IEC62056_21
    {
        /// <summary>
        /// Control characters used in frames as one-character strings. SOH opens a command header
        /// and STX opens its data part. ETX closes the part covered by the block check. ACK starts
        /// the option message and also acknowledges.
        /// </summary>
        private const string SOH = "\u0001";
        private const string STX = "\u0002";
        private const string ETX = "\u0003";
        private const string ACK = "\u0006";

        /// <summary>
        /// One-shot speed override. When bSetRate is true, Setcom applies iBaudRate after its other
        /// settings and clears the flag, so the override affects a single Setcom call.
        /// </summary>
        private int iBaudRate = 0;
        private bool bSetRate = false;
        /// <summary>
        /// When true, FrameCountAdd is raised after every successful write in Send. The command
        /// methods raise it again after reading each reply, so one request and reply pair raises it
        /// twice.
        /// </summary>
        public bool AcitveFrameCountAddEvent = true;
        
        /// <summary>
        /// Shared timeout flag. Either timer's Elapsed handler sets it, and Receive and ReceiveData
        /// clear it before waiting. The command methods read it after ReceiveData returns, when it
        /// still holds the last Receive's outcome.
        /// </summary>
        private bool delay_occur = false;

        
        /// <summary>
        /// Result of the last ReceiveData call. It is reset to true for every reply and set false
        /// only when an STX or SOH frame's trailing check character does not match. ACK, NAK and
        /// '/' replies leave it true.
        /// </summary>
        private bool checkBCC = true;
        /// <summary>
        /// timer1 bounds the wait for a single byte in Receive. timer2 is armed by ReceiveData for
        /// its first wait and switched off once a byte arrives.
        /// </summary>
        private System.Timers.Timer timer1 = new System.Timers.Timer();
        private System.Timers.Timer timer2 = new System.Timers.Timer();
        /// <summary>
        /// The one port every method uses. Setcom configures it and Open_port opens it. EndFrame
        /// and Close_port close it, and Handclasp and ReadOut may raise its speed.
        /// </summary>
        SerialPort com = new SerialPort();

        public static string Username;   
        /// <summary>
        /// Speed taken from the meter's identification reply. It replaces the port speed only while
        /// the port still runs at 300 baud.
        /// </summary>
        private int ToBaudTate = 300;
        /// <summary>
        /// Set true when the last read block ended with EOT (0x04) instead of ETX. This tells the
        /// caller to fetch the rest with ReadFollowDatafromMeter. Each read clears it first.
        /// </summary>
        public bool bFollowData = false;
        /// <summary>
        /// Chooses the R3 and W3 command forms instead of R1 and W1 in the read and write methods.
        /// </summary>
        public bool bReadBlock = false;
        public bool bDataRecord = false;
        /// <summary>
        /// Raised with no arguments. While AcitveFrameCountAddEvent is true it needs a subscriber,
        /// because raising a null event throws. Send turns that exception into false, and the
        /// command methods' catch turns it into Er2.
        /// </summary>
        public event ChangedEventHandler FrameCountAdd;

        /// <summary>
        /// Runs on a thread-pool thread when timer1 elapses. Disabling the timer makes it fire once
        /// per arming, and setting the flag ends Receive's polling loop.
        /// </summary>
        private void OnTimedEvent(object sender, EventArgs e)
        {
            delay_occur = true;
            timer1.Enabled = false;
        }

        /// <summary>
        /// Same as OnTimedEvent, but for timer2. Both timers set the same delay_occur, so either
        /// timeout ends the current wait.
        /// </summary>
        private void OnTimedEvent2(object sender, EventArgs e)
        {

            delay_occur = true;
            timer2.Enabled = false;
        }

        //Byte to string
        private string ByteToString(byte[] abBytes)
        {
            // Uses the platform default encoding, the same one Send and the Make* methods use to
            // turn frames into bytes.
            Encoding encode = Encoding.Default;
            return encode.GetString(abBytes);

        }

        //string to byte []
        private byte[] StringToByte(string str)
        {
            Encoding encode = Encoding.Default;
            return encode.GetBytes(str);
        }

        //convert string to baudrate
        private int StrToBaud(string Baudrates)
        {
            // Maps the speed character from the meter's identification reply to a baud rate: "0"
            // gives 300, "1" gives 600, and so on up to "6", which gives 19200. Any other value,
            // including null, keeps the 300 default.
            int Baudrate = 300;
            switch (Baudrates)
            {
                case "0":
                    Baudrate = 300;
                    break;
                case "1":
                    Baudrate = 600;
                    break;
                case "2":
                    Baudrate = 1200;
                    break;
                case "3":
                    Baudrate = 2400;
                    break;
                case "4":
                    Baudrate = 4800;
                    break;
                case "5":
                    Baudrate = 9600;
                    break;
                case "6":
                    Baudrate = 19200;
                    break;
                default:
                    break;

            }
            return Baudrate;
        }

        //判断校验
        private string Checkout(string SendStr)
        {
            // Builds the block check character as one character, the XOR of the frame's
            // characters. An input of length 0 or 1 gives the NUL character.
            string checkstr = null;
            int Sumint = 0;
            int iCount = 0;
            iCount = 1;
            // The loop starts at index 1, so the leading SOH is skipped while the inner STX and
            // the closing ETX are included. ReceiveData applies the same rule when checking
            // replies.
            for (; iCount < SendStr.Length; iCount++)
            {
                Sumint ^= (Int16)SendStr[iCount];
            }
            //one byte
            checkstr += ((char)Sumint).ToString();
            // Example for SOH "B0" ETX: 0x42 ^ 0x30 = 0x72, then 0x72 ^ 0x03 = 0x71, so the check
            // character is 'q'.
            return checkstr;
        }
        //DLT645_1997 main code
        private void PSTNCheckOut(ref byte[] SendStr, int iCount)
        {
            // Adds the first iCount bytes and stores the low eight bits of the sum at index
            // iCount, so the array must hold at least iCount + 1 bytes. Example: 0xF0 + 0x20 =
            // 0x110, which is stored as 0x10.
            string csum = string.Empty;
            int lb = 0;
            int k = 0;
            for (k = 0; k < iCount; k++)
            {
                lb = lb + (SendStr[k] % 256);
            }

            SendStr[iCount] = (byte)lb;
        }









        //***********************Read statement*****************
        //Send
        private bool Send(string buffer_send)
        {
            // Both timers are disabled and both port buffers emptied before writing. A stale reply
            // or leftover byte therefore cannot be taken for the answer to this frame.
            bool blnIsSuccess = false;
            try
            {
                timer1.Enabled = false;   
                timer2.Enabled = false;   
                com.DiscardOutBuffer();   
                com.DiscardInBuffer();
                byte[] buffer_send_byte =System.Text.Encoding.Default.GetBytes(buffer_send);
                com.Write(buffer_send_byte, 0, buffer_send_byte.Length);
                blnIsSuccess = true;
                // Any exception, whether from the write or from raising FrameCountAdd, lands in
                // the catch. Send then returns false, which every caller reports as Er1.
                if (AcitveFrameCountAddEvent)
                    FrameCountAdd();
            }
            catch (Exception ex)
            {
                string mm = ex.ToString();
                blnIsSuccess = false;
            }
            return blnIsSuccess;
        }
        

        

        //Receive character
        private char Receive(int delaytime)
        {
            // Waits up to delaytime milliseconds for one byte and returns it as a char, or NUL
            // when time runs out. A real 0x00 byte from the meter reads the same as a timeout.
            // delaytime must be positive: the timer's Interval rejects zero or less with an
            // exception that reaches the caller's catch.
            bool recognized=false;
            char receivechar=(char)0x00;
            timer1.Interval =(double)delaytime;
            delay_occur=false;
            timer1.Enabled = true;
            // Removing the handler before adding it keeps exactly one subscription of
            // OnTimedEvent, however many times Receive runs.
            timer1.Elapsed -= new System.Timers.ElapsedEventHandler(OnTimedEvent);
            timer1.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
            try
            {
                // Polls BytesToRead instead of blocking on ReadByte, so the timer flag can end the
                // wait. A port exception, for example on a closed port, is swallowed and leaves
                // the NUL result.
                while (!delay_occur && !recognized)
                {
                    int n = com.BytesToRead;
                    if (n > 0)
                    {
                        receivechar = (char)com.ReadByte();
                        recognized=true;
                    }
                }
            }
            catch { }
            // The timer is switched off on the way out so it does not fire during the caller's
            // next step.
            timer1.Enabled = false;
            return receivechar;
        }

        //receive data frame
        private string ReceiveData(int delaytime)
        {
            // Reads one reply, keeping its start and end characters, or returns an empty string
            // when the meter stops sending. ACK (0x06) and NAK (0x15) come back as one-character
            // strings. A reply starting with '/' is read through LF. A reply starting with STX or
            // SOH is read up to ETX or EOT plus the check character that follows.
            timer2.Enabled = false; 
            char receivechar = (char)0x00;
            string receivestr = null;
            int CheckData=0;
            timer2.Interval = (double)delaytime;
            delay_occur = false;
            timer2.Enabled = true;
            timer2.Elapsed -= new System.Timers.ElapsedEventHandler(OnTimedEvent2);
            timer2.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent2);
            
            //receive first character
            checkBCC = true;
            //if the first character is STX、ACK、NAK means authenticated data  
            int FirtCloseNum = 0;
            // Skips bytes until a start character arrives: STX, SOH, ACK, NAK or '/'. Each of
            // these waits uses delaytime. A wait that ends in NUL abandons the reply as empty.
            while ((receivechar != 0x02) && (receivechar != 0x01) && (receivechar != 0x06) && (receivechar != 0x15) && (receivechar != '/') && !delay_occur)
            {
                if (FirtCloseNum == 0)
                    receivechar = Receive(delaytime);
                else
                    receivechar = Receive(1500);
                if (receivechar == 0) //meter did not respond to the command
                    return "";
                // After each skipped byte, timer2 is switched off and the flag cleared. From then
                // on, only Receive's per-byte timer limits the wait.
                timer2.Enabled = false;
                delay_occur = false;
            }
            receivestr = receivechar.ToString();
            if ((receivechar == 0x06) || (receivechar == 0x15))
            {
                return receivechar.ToString();
            }
            if (receivechar == '/')
            {
                // An identification reply like "/XXXZ..." is read byte by byte through the line
                // feed, with 1500 ms allowed per byte. Its fifth character, index 4, is the speed
                // character the callers pass to StrToBaud.
                while (receivechar != 0x0a)
                {
                    receivechar = Receive(1500);
                    if (receivechar == 0) //meter did not respond to the command
                        return "";
                    receivestr += receivechar.ToString();
                }
            }
            else
            {
                // The running XOR starts after the start character and includes the ETX or EOT
                // that ends the loop. In an SOH-headed frame the inner STX is therefore part of
                // the check.
                while ( (receivechar != 0x03) &&
                        (receivechar != 0x04) 
                       )
                {
                    receivechar = Receive(1500);
                    if (receivechar == 0) //meter did not respond to the command
                        return "";
                    CheckData ^= receivechar;
                    receivestr += receivechar.ToString();
                }
                // The check character follows the terminator. If it times out, NUL is appended and
                // compared, so the check fails unless the XOR came to zero.
                receivechar = Receive(1500);
                receivestr += receivechar.ToString();
                if (CheckData != receivechar)
                {
                    // BCC
                    checkBCC = false;
                }
            }
            timer2.Enabled = false;
            return receivestr;
        }
        //***********************Read statement*****************direction control





        /*********************** Aim **********************/
        //ata command: communication type(R.W.,E)+channel        +command type+command
        /// <summary>
        /// R,国标有效数据
        /// </summary>
        public byte[] MakeCommandFrame(string CommandType,string Channel,string CommandID,string Data)
        {
            // Only R, W and E are accepted; any other command type returns null. Example: "R",
            // "1", "1.8.0" and "" give SOH, "R1", STX, "1.8.0()", ETX and the check character.
            if ((CommandType!="R")&&(CommandType!="W")&&(CommandType!="E"))
            {
                return null;
            }
            string buffer_send = string.Empty;
            buffer_send += SOH;
            buffer_send = buffer_send + CommandType + Channel;
            buffer_send += STX;
            buffer_send += CommandID;
            buffer_send += "(";
            buffer_send += Data;
            buffer_send += ")";
            buffer_send += ETX;
            buffer_send += Checkout(buffer_send);
            
            return  System.Text.Encoding.Default.GetBytes(buffer_send);
        }


        public string ParaseFrame(byte[] byte_Frame)
        {
            try
            {
                string Frame = System.Text.Encoding.Default.GetString(byte_Frame);
                // Returns the text between the first '(' and the first ')'. For
                // "1.8.0(00123.4*kWh)", '(' is at 5 and ')' at 17, giving Substring(6, 11) =
                // "00123.4*kWh". Without '(' the start is 0 and the text before ')' is returned.
                // Without ')' the length goes negative and the catch returns an empty string, as
                // it does for null input.
                Frame = Frame.Substring(Frame.IndexOf("(") + 1, Frame.IndexOf(")") - Frame.IndexOf("(") - 1);
                return Frame;
            }
            catch (Exception)
            {
                return "";
            }

        }
        //Make wizard frame: / meter no and ! ?
        public byte[] MakeHandclasp(string MeterNO)
        {
            // Builds the sign-on request "/?" + MeterNO + "!" followed by CR LF. An empty MeterNO
            // gives "/?!" and CR LF. Handclasp and ReadOut build the same frame inline.
            string buffer_send = string.Empty;
            buffer_send += "/";
            buffer_send += "?";
            buffer_send += MeterNO;
            buffer_send += "!";
            buffer_send += "\r";
            buffer_send += "\n";
            return System.Text.Encoding.Default.GetBytes(buffer_send);
        }
        //make speed frame
        public byte[] MakeBaudrateFrame(string BaudrateZ)
        {
            // Builds ACK, '0', the speed character, '1', CR LF. The final '1' selects programming
            // mode, while ReadOut sends '0' there to ask for a data readout.
            string buffer_send = string.Empty;
            buffer_send += ACK;
            buffer_send += "0"; //不进行波特率转换
            buffer_send += BaudrateZ;
            buffer_send += "1";
            buffer_send += "\r";
            buffer_send += "\n";
            return System.Text.Encoding.Default.GetBytes(buffer_send);

        }
        //make speed frame
        public byte[] MakeBaudrateFrame(int BaudrateZ)
        {
            // Same frame built from a number. ToString writes every digit, so the value must be a
            // single digit: 5 gives ACK "051" CR LF, while 9600 gives "9600" inside the frame.
            string buffer_send = string.Empty;
            buffer_send += ACK;
            buffer_send += "0"; //不进行波特率转换
            buffer_send += BaudrateZ.ToString();
            buffer_send += "1";
            buffer_send += "\r";
            buffer_send += "\n";
            return System.Text.Encoding.Default.GetBytes(buffer_send);
        }
        //dlt645-2007 auth frame
        public byte[] MakePasswordFrame(string PassWord)
        {
            // Builds the P1 password command with the password in parentheses and its check
            // character, the same frame Handclasp sends inline.
            string buffer_send = string.Empty;
            buffer_send += SOH;
            buffer_send += "P1";
            buffer_send += STX;
            buffer_send += "(";
            buffer_send += PassWord;
            buffer_send += ")";
            buffer_send += ETX;
            buffer_send += Checkout(buffer_send);
            return System.Text.Encoding.Default.GetBytes(buffer_send);
        }
        //dlt645-2007 end frame
        public byte[] MakeEndFrame()
        {
            // Builds the B0 break command. It carries no STX or data, so its check character is
            // 0x71 ('q'), as worked out in Checkout.
            string buffer_send = string.Empty;
            buffer_send += SOH;
            buffer_send += "B0";
            buffer_send += ETX;
            buffer_send += Checkout(buffer_send);
            return System.Text.Encoding.Default.GetBytes(buffer_send);
        }
        /*********************** Terminate  **********************/

        ////////////// Begin for communication platform

        //置通讯口
        public void Setcom(string comname,int parity,int databits,int stopbits)
        {
            try
            {
                com.RtsEnable = true;
                com.DtrEnable = true;
                com.PortName = comname;
                // The parity argument also sets the speed. 1 means no parity at 9600 baud, and 3
                // means even parity at 300 baud. 2, 4 and 5 change only the parity. Any other
                // value sets even parity and uses the number itself as the baud rate, so
                // Setcom(name, 300, 7, 1) gives 7 data bits, even parity and 300 baud.
                switch (parity)
                {
                    case 1:
                        com.Parity = Parity.None;
                        com.BaudRate = 9600;
                        break;
                    case 2:
                        com.Parity = Parity.Odd;
                        break;
                    case 3:
                        com.Parity = Parity.Even;
                        com.BaudRate = 300;
                        break;
                    case 4:
                        com.Parity = Parity.Mark;
                        break;
                    case 5:
                        com.Parity = Parity.Space;
                        break;
                    default:
                        com.Parity = Parity.Even;
                        com.BaudRate = parity;
                        break;
                }
                com.DataBits = databits;
                // Only 1 and 2 change the stop bits; other values keep the previous setting.
                switch (stopbits)
                {
                    case 1:
                        com.StopBits = StopBits.One;
                        break;
                    case 2:
                        com.StopBits = StopBits.Two;
                        break;
                }
                // A pending override replaces whatever speed the parity switch chose.
                if (bSetRate)
                {
                    com.BaudRate = iBaudRate;
                    bSetRate = false;
                }
            }
            catch (Exception ex)
            {
                // Any rejected setting ends here and closes the port. Examples are changing
                // PortName while the port is open, or a baud rate of 0 coming from a parity
                // argument of 0.
                com.Close();
            }
        
            
        }




        //Open communication
        public void Open_port()
        {
            // Opens only a closed port, and a failure to open is swallowed. The failure then shows
            // up when Send's buffer calls or write throw and the caller reports Er1.
            if (!com.IsOpen )
            {
                try
                {
                    com.Open();     
                }
                catch (Exception ex)
                {
                }
            }
        
        }

        //关闭通讯
        public void Close_port()
        {
           com.Close();
        }




        //21 Established End sign
        public void EndFrame(ref string ShowTXT,ref bool SendNrec)
        {
            
            // Sends the B0 break (SOH, "B0", ETX, 'q') and marks the frame as outgoing. It closes
            // the port whether or not the write succeeded.
            string buffer_send = null;
            buffer_send += SOH;
            buffer_send += "B0";
            buffer_send += ETX;
            buffer_send += Checkout(buffer_send);
            ShowTXT = StringToHexString(buffer_send, Encoding.ASCII);
            SendNrec = true;
            bool b1=Send(buffer_send);
            // The pause lets the five bytes leave the port before Close. At 300 baud and 10 bits
            // per character they need about 167 ms.
            System.Threading.Thread.Sleep(200);
            com.Close();
        }
        //Handclasp
        public bool Handclasp(string PassWord,string MeterNO,ref string ErrFlag,ref string ShowTXT, ref bool SendNrec,int SleepT,int WaitT)
        {
            // Runs the full log-in in order: the sign-on request, the identification reply, and an
            // option message asking for programming mode at the meter's speed. Then come the
            // meter's framed reply, the P1 password and its acknowledgement. It returns true with
            // an empty ErrFlag only when the last reply starts with ACK.
            try
            {
                Open_port();
                string buffer_send = null;
                string buffer_receive = null;
                bool bb = false;
                
                buffer_send += "/";
                buffer_send += "?";
                buffer_send += MeterNO;
                buffer_send += "!";
                buffer_send += "\r";
                buffer_send += "\n";
                ShowTXT = StringToHexString(buffer_send, Encoding.ASCII);
                ShowTXT = StringToHexString(buffer_send, Encoding.ASCII);
                SendNrec = true;
                bb = Send(buffer_send); //Send hand shark
                if (!bb) { ErrFlag = "Er1"; return false; }

                // SleepT is the pause between writing a request and starting to listen. WaitT
                // limits the wait for the first byte of each reply.
                System.Threading.Thread.Sleep(SleepT);

                buffer_receive = ReceiveData(WaitT);
                SendNrec = false;
                ShowTXT = StringToHexString(buffer_receive, Encoding.ASCII);
                if (AcitveFrameCountAddEvent)
                    FrameCountAdd();

                // An empty reply means the meter did not answer, which gives Er2. A non-empty
                // reply with the timeout flag still set gives Er6. The other command methods
                // repeat this test.
                if (delay_occur || buffer_receive == "") //overtime
                {

                    if (buffer_receive.Trim() == "")
                    {
                        ErrFlag = "Er2"; return false;//failed
                    }
                    ErrFlag = "Er6"; return false;//overtime
                }

                // The speed character sits at index 4 of the identification reply. A reply shorter
                // than five characters makes Substring throw, which the catch reports as Er2. The
                // same character is echoed in the option message that follows.
                ToBaudTate = StrToBaud(buffer_receive.Substring(4, 1));
                buffer_send = null; //confirm speed frame
                buffer_send += ACK;
                buffer_send += "0"; //Don't transform speed
                buffer_send += buffer_receive.Substring(4, 1); //confirm speed
                buffer_send += "1";
                buffer_send += "\r";
                buffer_send += "\n";
                ShowTXT = StringToHexString(buffer_send, Encoding.ASCII);
                SendNrec = true;
                bb = Send(buffer_send);

                if (!bb) { ErrFlag = "Er1"; return false; }

                //Delay
                System.Threading.Thread.Sleep(250);
                // The 250 ms pause lets the six-byte option message finish at the old speed before
                // the port changes; at 300 baud and 10 bits per character it needs 200 ms. The
                // speed is raised only from 300, so a port opened at another rate keeps it.
                if (com.BaudRate == 300)
                {
                    com.BaudRate = ToBaudTate;
                }


                //Delay
                buffer_receive = ReceiveData(WaitT);

                SendNrec = false;
                ShowTXT = StringToHexString(buffer_receive, Encoding.ASCII);
                if (AcitveFrameCountAddEvent)
                    FrameCountAdd();
                //over time, communication failed, or received char is 06 (it means there is no <STR>
                if (delay_occur || buffer_receive == "") //overtime
                {
                    if (buffer_receive.Trim() == "")
                    {
                        ErrFlag = "Er2"; return false;//failed
                    }
                    ErrFlag = "Er6"; return false;//overtime
                }

                // The reply to the option message must pass its check before the password goes
                // out.
                if (!checkBCC)//BCC error
                {
                    ErrFlag = "Er5"; return false;
                }


                buffer_send = null;
                buffer_send += SOH;
                buffer_send += "P1";                 //pass 2007 temp for P1
                buffer_send += STX;
                buffer_send += "(";
                buffer_send += PassWord;
                buffer_send += ")";
                buffer_send += ETX;
                buffer_send += Checkout(buffer_send);
                ShowTXT = StringToHexString(buffer_send, Encoding.ASCII);
                SendNrec = true;
                bb = Send(buffer_send);
                buffer_send = null;
                if (!bb) { ErrFlag = "Er1"; return false; }
                //delay
                System.Threading.Thread.Sleep(SleepT);

                buffer_receive = ReceiveData(WaitT);
                SendNrec = false;
                ShowTXT = StringToHexString(buffer_receive, Encoding.ASCII);
                if (AcitveFrameCountAddEvent)
                    FrameCountAdd();
                //password wrong
                if (buffer_receive.ToLower().Contains("password not right"))
                {
                    ErrFlag = "Er3"; return false;
                }
                // Both rejection texts are matched after lower-casing, so any capitalisation
                // counts. They are tested before the first character, so a text rejection reports
                // Er3 rather than Er6.
                if (buffer_receive.ToLower().Contains("wrong password"))
                {
                    ErrFlag = "Er3"; return false;
                }
                // An empty reply makes this index throw, which ends in the catch as Er2. NAK gives
                // Er8, and any other first character except ACK gives Er6.
                if (buffer_receive[0] != 0x06)
                {
                    if (buffer_receive[0] == 0x15)
                        ErrFlag = "Er8";
                    else
                        ErrFlag = "Er6";

                    return false;//overtime
                }
                ErrFlag = "";
                return true;
            }
            catch
            {
                ErrFlag = "Er2";
                return false;
            }
            finally
            {
            }
        }


        //read parameters
        public string ReadOut(ref string ErrFlag,string MeterNO,ref string ShowTXT, ref bool SendNrec,int SleepT,int WaitT)
        {
            // Signs on and asks for a data readout instead of programming mode, and sends no
            // password. It returns the text from just after the first STX through the first '!',
            // or null with ErrFlag set. The port is left open.
            try
            {
                Open_port();
                int frst = 0, scd = 0;
                string buffer_send = null;
                string buffer_receive = null;
                bool bb = false;

                //ask for reading frame /?Note! + turn 
                buffer_send += "/";
                buffer_send += "?";
                buffer_send += MeterNO;
                buffer_send += "!";
                buffer_send += "\r";
                buffer_send += "\n";
                com.ReadTimeout = 100;
                
                SendNrec = true;
                ShowTXT = StringToHexString(buffer_send, Encoding.ASCII);
                bb = Send(buffer_send);
                if (!bb) { ErrFlag = "Er1"; return null; }
                //Delay
                System.Threading.Thread.Sleep(SleepT);
                buffer_receive = ReceiveData(WaitT);
                SendNrec = false;
                ShowTXT = StringToHexString(buffer_receive, Encoding.ASCII);
                
                if (AcitveFrameCountAddEvent)
                    FrameCountAdd();
                // Unlike Handclasp, a reply flagged by the timeout is still accepted when it
                // contains "HX". Only an empty reply, or one without that text, fails here with
                // Er2.
                if (delay_occur || buffer_receive == "")
                {
                    if (buffer_receive.Trim() == "")
                    {
                        ErrFlag = "Er2"; return null;//failed
                    }
                    else
                    {
                        if (!buffer_receive.Contains("HX"))
                        {
                            ErrFlag = "Er2"; return null;//failed
                        }
                    }
                }
                ToBaudTate=StrToBaud(buffer_receive.Substring(4, 1));
                //confirm speed frame
                buffer_send = null;
                buffer_send += ACK;
                buffer_send += "0"; //Don't transfor speed
                buffer_send += buffer_receive.Substring(4, 1); //confirm speed
                // The trailing '0' asks for data readout mode, in which the meter answers the
                // option message with its data block.
                buffer_send += "0";
                buffer_send += "\r";
                buffer_send += "\n";
                SendNrec = true;
                ShowTXT = StringToHexString(buffer_send, Encoding.ASCII);
                bb = Send(buffer_send);
                if (!bb) { ErrFlag = "Er1"; return null; }
                //Delay
                System.Threading.Thread.Sleep(300);

                // This pause is 300 ms, covering the six-byte option message at 300 baud (about
                // 200 ms) before the speed is raised.
                if (com.BaudRate == 300)
                {
                    com.BaudRate = ToBaudTate;
                }
                buffer_receive = ReceiveData(WaitT);

                SendNrec = false;
                ShowTXT = StringToHexString(buffer_receive, Encoding.ASCII);
                if (AcitveFrameCountAddEvent)
                    FrameCountAdd();
                //over time, Don't receive data
                if (delay_occur || buffer_receive == "")
                {
                    if (buffer_receive.Trim() == "")
                    {
                        ErrFlag = "Er2"; return null;//failed
                    }
                    ErrFlag = "Er6"; return null;//overtime
                }
                if (!checkBCC)//BCC error
                {
                    ErrFlag = "Er5"; return null;
                }
                ErrFlag = "";

                // Substring(frst + 1, scd - frst) keeps characters frst + 1 through scd, so the
                // '!' is included: STX at 0 and '!' at 20 give Substring(1, 20). Without a '!' the
                // length goes negative, and the catch returns null with Er2.
                frst = buffer_receive.IndexOf((char)0x02);
                scd = buffer_receive.IndexOf("!");
                buffer_receive = buffer_receive.Substring(frst + 1, scd - frst);
                return buffer_receive;
            }
            catch
            {
                ErrFlag = "Er2";
                return null;

            }
            finally
            {
            }
        }
        //读跟随上报数据
        public string ReadFollowDatafromMeter( ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {
            try
            {
                // Asks for the next block of a partial reply by sending a bare ACK, with no log-in
                // and no port opening. It therefore belongs after a read that left bFollowData
                // true. The reply passes the same checks as ReadfromMeter, and the text inside its
                // parentheses is returned.
                bFollowData = false;


                string buffer_send = null;
                string buffer_receive = null;
                bool bb = false;


                //确认帧

                buffer_send = null;
                buffer_send += ACK;

                SendNrec = true;
                ShowTXT = StringToHexString(buffer_send, Encoding.ASCII);
                bb = Send(buffer_send);
                if (!bb) { ErrFlag = "Er1"; return null; }
                System.Threading.Thread.Sleep(SleepT);
                buffer_receive = ReceiveData(WaitT);
                SendNrec = false;
                ShowTXT = StringToHexString(buffer_receive, Encoding.ASCII);
                if (AcitveFrameCountAddEvent)
                    FrameCountAdd();

                if (buffer_receive.ToLower().Contains("not enough access level"))
                {
                    ErrFlag = "Er: Not enough access level!"; return null;
                }
                if (buffer_receive.ToLower().Contains("invalid data"))
                {
                    ErrFlag = "Er: Invalid data!"; return null;
                }

                if (delay_occur || buffer_receive == "") //over time
                {

                    if (buffer_receive == "")
                    {
                        ErrFlag = "Er2"; //failed
                    }
                    else
                        ErrFlag = "Er6"; //overtime

                    return null;

                }

                if (buffer_receive[0] == 0x15)
                {
                    ErrFlag = "Er8";
                    return null;
                }

                // A "not support" reply returns the marker string "ER:NOT SUPPORT" and leaves
                // ErrFlag as the caller passed it.
                if (buffer_receive.ToLower().Contains("not support"))//Not supported
                {
                    return "ER:NOT SUPPORT";
                }

                if (!checkBCC) //BCC error
                {
                    ErrFlag = "Er5"; return null;
                }

                ErrFlag = "";
                // The last character is the check character, so Length - 2 is the terminator, and
                // EOT there means more blocks follow. A one-character reply such as a lone ACK
                // gives index -1, which throws and ends as Er2.
                if (buffer_receive[buffer_receive.Length - 2] == 0x04)
                    bFollowData = true;
                buffer_receive = buffer_receive.Substring(buffer_receive.IndexOf("(") + 1, buffer_receive.IndexOf(")") - buffer_receive.IndexOf("(") - 1);
                return buffer_receive;
            }
            catch
            {
                ErrFlag = "Er2";
                return null;

            }
            finally
            {
            }


        }
        //read meter
        public string ReadfromMeter(string PassWord, string IDcode, string MeterNO, bool FirstFrame, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {

            try
            {
                // Logs in first when FirstFrame is true; otherwise it only opens the port if
                // needed. It then sends an R1 or R3 request for IDcode with empty parentheses and
                // returns the text inside the reply's parentheses. The finally block waits 100 ms
                // after every outcome, spacing this read from the next command.
                bFollowData = false;
                string buffer_send = null;
                string buffer_receive = null;
                bool bb = false;
                if (FirstFrame)
                {
                    if (!Handclasp(PassWord, MeterNO, ref ErrFlag, ref ShowTXT, ref SendNrec, SleepT, WaitT))
                    {
                        return null;
                    }
                }
                else
                {
                    Open_port();
                }
                // Makes up to four requests. After an empty reply, the session restarts with
                // EndFrame, a one-second pause, the port reset to 300 baud and a new Handclasp,
                // and the request is sent again. After a NAK the request is only resent. Any other
                // reply ends the loop.
                for (int i = 0; i < 4; i++)
                {
                    buffer_send = null;
                    if (i > 0)
                    {
                        if (buffer_receive == "")
                        {
                            EndFrame(ref ShowTXT, ref SendNrec);
                            System.Threading.Thread.Sleep(1000);
                            // EndFrame has closed the port, and Handclasp reopens it. Resetting to
                            // 300 baud makes Handclasp sign on at that speed and switch up again.
                            com.BaudRate = 300;
                            if (!Handclasp(PassWord, MeterNO, ref ErrFlag, ref ShowTXT, ref SendNrec, SleepT, WaitT))
                            {
                                return null;
                            }
                        }
                    }
                    if (i == 0 || buffer_receive == "" || buffer_receive[0] == 0x15)
                    {
                        buffer_send += SOH;
                        if (bReadBlock)
                            buffer_send += "R3";
                        else
                            buffer_send += "R1";
                        buffer_send += STX;
                        buffer_send += IDcode;
                        buffer_send += "()";
                        buffer_send += ETX;
                        buffer_send += Checkout(buffer_send);
                        SendNrec = true;
                        ShowTXT = StringToHexString(buffer_send, Encoding.ASCII);
                        bb = Send(buffer_send);

                        if (!bb) { ErrFlag = "Er1"; return null; }
                        System.Threading.Thread.Sleep(SleepT);
                        buffer_receive = ReceiveData(WaitT);
                        SendNrec = false;
                        ShowTXT = StringToHexString(buffer_receive, Encoding.ASCII);
                        if (AcitveFrameCountAddEvent)
                            FrameCountAdd();
                    }
                    else
                        break;
                }
                // Error texts from the meter are matched after lower-casing and before the timeout
                // and NAK tests, so they take precedence over the generic codes.
                if (buffer_receive.ToLower().Contains("not enough access level"))
                {
                    ErrFlag = "Er: Not enough access level!"; return null;
                }
                if (buffer_receive.ToLower().Contains("invalid data"))
                {
                    ErrFlag = "Er: Invalid data!"; return null;
                }

                if (delay_occur || buffer_receive == "") //over time
                {

                    if (buffer_receive.Trim() == "")
                    {
                        ErrFlag = "Er2"; //failed
                    }
                    else
                        ErrFlag = "Er6"; //overtime

                    return null;

                }

                // The timeout test above returns on an empty reply, so at least one character is
                // present here.
                if (buffer_receive[0] == 0x15)
                {
                    ErrFlag = "Er8";
                    return null;
                }

                if (buffer_receive.ToLower().Contains("not support"))//Not supported
                {
                    return "ER:NOT SUPPORT";
                }

                if (!checkBCC) //BCC error
                {
                    ErrFlag = "Er5"; return null;
                }

                ErrFlag = "";
                if (buffer_receive[buffer_receive.Length - 2] == 0x04)
                    bFollowData = true;
                buffer_receive = buffer_receive.Substring(buffer_receive.IndexOf("(") + 1, buffer_receive.IndexOf(")") - buffer_receive.IndexOf("(") - 1);

                return buffer_receive;
            }
            catch
            {
                ErrFlag = "Er2";
                return null;

            }
            finally
            {
                System.Threading.Thread.Sleep(100);
            }
        }

        //dlt645-1997
        public string ReadfromMeter(string PassWord, string IDcode, string MeterNO, string ReadIDdata, bool FirstFrame, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {

            try
            {
                // Works like the other ReadfromMeter, but sends ReadIDdata inside the parentheses
                // and makes a single attempt with no retry.
                bFollowData = false;
                string buffer_send = null;
                string buffer_receive = null;
                bool bb = false;
                if (FirstFrame)
                {
                    if (!Handclasp(PassWord, MeterNO, ref ErrFlag, ref ShowTXT, ref SendNrec, SleepT, WaitT))
                    {
                        return null;
                    }
                }
                else
                {
                    Open_port();
                }

                //读数据
                buffer_send += SOH;
                if(bReadBlock)
                    buffer_send += "R3";
                else
                    buffer_send += "R1";
                buffer_send += STX;
                buffer_send += IDcode;
                buffer_send += "(";
                buffer_send += ReadIDdata;
                buffer_send += ")";
                buffer_send += ETX;
                buffer_send += Checkout(buffer_send);
                SendNrec = true;
                ShowTXT = StringToHexString(buffer_send, Encoding.ASCII);
                bb = Send(buffer_send);

                if (!bb) { ErrFlag = "Er1"; return null; }
                System.Threading.Thread.Sleep(SleepT);
                buffer_receive = ReceiveData(WaitT);
                SendNrec = false;
                ShowTXT = StringToHexString(buffer_receive, Encoding.ASCII);
                if (AcitveFrameCountAddEvent)
                    FrameCountAdd();

                if (buffer_receive.ToLower().Contains("not enough access level"))
                {
                    ErrFlag = "Er: Not enough access level!"; return null;
                }
                if (buffer_receive.ToLower().Contains("invalid data"))
                {
                    ErrFlag = "Er: Invalid data!"; return null;
                }

                if (delay_occur || buffer_receive == "") //over time
                {
                    
                    if (buffer_receive.Trim() == "")
                    {
                        ErrFlag = "Er2"; //failed
                    }
                    else
                        ErrFlag = "Er6"; //overtime

                    return null;
                    
                }

                if (buffer_receive[0] == 0x15)
                {
                    ErrFlag = "Er8";
                    return null;
                }

                if (buffer_receive.ToLower().Contains("not support"))//Not supported
                {
                    return "ER:NOT SUPPORT";
                }

                if (!checkBCC) //BCC error
                {
                    ErrFlag = "Er5"; return null;
                }

                ErrFlag = "";
                if (buffer_receive[buffer_receive.Length - 2] == 0x04)
                    bFollowData = true;
                buffer_receive = buffer_receive.Substring(buffer_receive.IndexOf("(") + 1, buffer_receive.IndexOf(")")- buffer_receive.IndexOf("(")-1);
                return buffer_receive;
            }
            catch
            {
                ErrFlag = "Er2";
                return null;

            }
            finally
            {
                System.Threading.Thread.Sleep(100);
                
            }
        }

        //dlt645-1997,write meter
        public bool WriteToMeter(string PassWord, string IDcode, string MeterNO, string DataW,bool FirstFrame, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {

            try
            {
                // Sends a W1 or W3 command carrying DataW for IDcode. It returns true only when
                // the reply starts with ACK, which ReceiveData returns as that one character.
                string buffer_send = null;
                string buffer_receive = null;
                bool bb = false;
                if (FirstFrame)
                {
                    if (!Handclasp(PassWord, MeterNO, ref ErrFlag, ref ShowTXT, ref SendNrec, SleepT, WaitT))
                    {
                        return false;
                    }
                }
                else
                {
                    Open_port();
                }
                // Makes up to three sends, repeating the command only after a NAK. After an empty
                // reply, buffer_receive[0] throws on the next pass and the catch reports Er2.
                // After any other reply the loop stops.
                for (int i = 0; i < 3; i++)
                {
                    buffer_send = "";
                    if (i == 0 || buffer_receive[0] == 0x15)
                    {
                        buffer_send += SOH;
                        if (bReadBlock)
                            buffer_send += "W3";
                        else
                            buffer_send += "W1";
                        buffer_send += STX;
                        buffer_send += IDcode;
                        buffer_send += "(";
                        buffer_send += DataW;
                        buffer_send += ")";
                        buffer_send += ETX;
                        buffer_send += Checkout(buffer_send);
                        SendNrec = true;
                        ShowTXT = StringToHexString(buffer_send, Encoding.ASCII);
                        bb = Send(buffer_send);

                        if (!bb) { ErrFlag = "Er1"; return false; }
                        System.Threading.Thread.Sleep(SleepT);
                        buffer_receive = ReceiveData(WaitT);
                        SendNrec = false;
                        ShowTXT = StringToHexString(buffer_receive, Encoding.ASCII);
                        if (AcitveFrameCountAddEvent)
                            FrameCountAdd();
                    }
                    else
                        break;
                }
                // These texts are matched case-sensitively in upper case, unlike the lower-cased
                // checks in the other methods.
                if (buffer_receive.Contains("ER:NOT ENOUGH ACCESS LEVEL"))
                {
                    ErrFlag = "Er: Not enough access level!"; return false;
                }
                if (buffer_receive.Contains("ER:INVALID DATA"))
                {
                    ErrFlag = "Er: Invalid data!"; return false;
                }

                if (delay_occur || buffer_receive == "") //over time
                {
                    if (buffer_receive.Trim() == "")
                    {
                        ErrFlag = "Er2"; //failed
                    }
                    else
                        ErrFlag = "Er6"; //overtime
                    return false;

                }

                if (buffer_receive[0] == 0x15) //规约报错
                {
                    ErrFlag = "Er8";
                    return false;
                }
                // Any first character other than ACK, not only NAK, is reported as Er8.
                if (buffer_receive[0] != 0x06)//规约报错
                {
                    ErrFlag = "Er8";
                    return false;
                }


                if (buffer_receive.ToLower().Contains("not support"))//Not supported
                {
                    ErrFlag = "Er: Not support"; return false;
                }

                if (!checkBCC) //BCC error
                {
                    ErrFlag = "Er5"; return false;
                }

                ErrFlag = "";
                return true;

            }
            catch
            {
                ErrFlag = "Er2";
                return false;

            }
            finally
            {
            }
        }

        //dlt645-1997,write meter
        public bool WriteTimeToMeter(string PassWord, string IDcode, string MeterNO, string DataW,bool FirstFrame, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT,bool AccordPC)
        {

            try
            {
                // Writes a value like WriteToMeter but in one attempt. When AccordPC is true it
                // replaces DataW with the computer's local time.
                string buffer_send = null;
                string buffer_receive = null;
                bool bb = false;
                if (FirstFrame)
                {
                    if (!Handclasp(PassWord, MeterNO, ref ErrFlag, ref ShowTXT, ref SendNrec, SleepT, WaitT))
                    {
                        return false;
                    }
                }
                else
                {
                    Open_port();
                }

                buffer_send += SOH;
                if (bReadBlock)
                    buffer_send += "W3";
                else
                    buffer_send += "W1";
                buffer_send += STX;
                buffer_send += IDcode;
                buffer_send += "(";
                if (AccordPC)
                {
                    // 'w' is not a date format specifier, so "ww" passes through literally. It is
                    // then replaced by "0" plus the weekday number, with Sunday as 0. A Wednesday
                    // at 14:05:09 gives yyMMdd, then "03", then "140509".
                    DataW = System.DateTime.Now.ToString("yyMMddwwHHmmss");
                    string Week = "0"+ System.DateTime.Now.DayOfWeek.ToString("d");
                    DataW = DataW.Replace("ww", Week);
                }
                buffer_send += DataW;
                buffer_send += ")";
                buffer_send += ETX;
                buffer_send += Checkout(buffer_send);
                SendNrec = true;
                ShowTXT = StringToHexString(buffer_send, Encoding.ASCII);
                bb = Send(buffer_send);

                if (!bb) { ErrFlag = "Er1"; return false; }
                System.Threading.Thread.Sleep(SleepT);
                buffer_receive = ReceiveData(WaitT);
                SendNrec = false;
                ShowTXT = StringToHexString(buffer_receive, Encoding.ASCII);
                if (AcitveFrameCountAddEvent)
                    FrameCountAdd();

                if (buffer_receive.ToLower().Contains("not enough access level"))
                {
                    ErrFlag = "Er: Not enough access level!"; return false;
                }
                if (buffer_receive.ToLower().Contains("invalid data"))
                {
                    ErrFlag = "Er: Invalid data!"; return false;
                }

                if (delay_occur || buffer_receive == "") //over time
                {
                    if (buffer_receive.Trim() == "")
                    {
                        ErrFlag = "Er2"; //failed
                    }
                    else
                        ErrFlag = "Er6"; //overtime
                    return false;

                }

                if (buffer_receive[0] == 0x15)
                {
                    ErrFlag = "Er8";
                    return false;
                }


                if (buffer_receive.ToLower().Contains("not support"))//Not supported
                {
                    ErrFlag = "Er: Not support"; return false;
                }

                if (!checkBCC) //BCC error
                {
                    ErrFlag = "Er5"; return false;
                }

                // Only an acknowledgement means the time was written.
                if (buffer_receive[0] != 0x06)
                {
                    ErrFlag = "Er8";
                    return false;
                }

                ErrFlag = "";
                return true;

            }
            catch
            {
                ErrFlag = "Er2";
                return false;

            }
            finally
            {
            }
        }
        //dlt645-1997,write meter
        public bool ExcuteOrder(string PassWord, string IDcode, string MeterNO, string Writeda,bool FirstFrame, ref string ErrFlag, ref string ShowTXT, ref bool SendNrec, int SleepT, int WaitT)
        {

            try
            {
                // Sends an E2 command with Writeda in parentheses, in one attempt, and succeeds
                // only on an ACK reply. Its error tests run in the same order as in
                // WriteTimeToMeter.
                string buffer_send = null;
                string buffer_receive = null;
                bool bb = false;
                if (FirstFrame)
                {
                    if (!Handclasp(PassWord, MeterNO, ref ErrFlag, ref ShowTXT, ref SendNrec, SleepT, WaitT))
                    {
                        return false;
                    }
                }
                else
                {
                    Open_port();
                }



                buffer_send += SOH;
                buffer_send += "E2";
                buffer_send += STX;
                buffer_send += IDcode;
                buffer_send += "(";
                buffer_send += Writeda;
                buffer_send += ")";
                buffer_send += ETX;
                buffer_send += Checkout(buffer_send);
                SendNrec = true;

                ShowTXT = StringToHexString(buffer_send, Encoding.ASCII);
                bb = Send(buffer_send);

                if (!bb) { ErrFlag = "Er1"; return false; }
                System.Threading.Thread.Sleep(SleepT);
                buffer_receive = ReceiveData(WaitT);
                SendNrec = false;
                ShowTXT = StringToHexString(buffer_receive, Encoding.ASCII);
                if (AcitveFrameCountAddEvent)
                    FrameCountAdd();

                if (buffer_receive.ToLower().Contains("not enough access level"))
                {
                    ErrFlag = "Er: Not enough access level!"; return false;
                }
                if (buffer_receive.ToLower().Contains("invalid data"))
                {
                    ErrFlag = "Er: Invalid data!"; return false;
                }

                if (delay_occur || buffer_receive == "") //over time
                {
                    if (buffer_receive.Trim() == "")
                    {
                        ErrFlag = "Er2"; //failed
                    }
                    else
                        ErrFlag = "Er6"; //overtime
                    return false;

                }

                if (buffer_receive[0] == 0x15 )
                {
                    ErrFlag = "Er8"; 
                    return false;
                }


                // Here the unsupported text matches only when ETX follows it directly.
                if (buffer_receive.ToLower().Contains("not support" + (char)0x03))//Not supported
                {
                    ErrFlag = "Er: Not support"; return false;
                }

                if (!checkBCC) //BCC error
                {
                    ErrFlag = "Er5"; return false;
                }

                // Only an acknowledgement means the command was carried out.
                if (buffer_receive[0] != 0x06)
                {
                    ErrFlag = "Er8";
                    return false;
                }

                ErrFlag = "";
                return true;

            }
            catch
            {
                ErrFlag = "Er2";
                return false;

            }
            finally
            {
            }
        }

        /*---Is communication failed--- */
        public string MessageEr(string ErrFlag)
        {
            // Turns an ErrFlag code into a message, comparing codes after trimming. Texts
            // containing "not support" pass through unchanged and an empty flag stays empty.
            // Anything else, including the access-level and invalid-data texts, becomes
            // "Communication failed!". ErrFlag must not be null, because Trim is called on it
            // first.
            string str="";
            if (ErrFlag.Trim() == "Er1")
                str = "Failed!";
            else if (ErrFlag.Trim() == "Er2")
                str = "No response!";
            else if (ErrFlag.Trim() == "Er3")
                str = "Password error!";
            else if (ErrFlag.Trim() == "Er4")
                str = "ID code error!";
            else if (ErrFlag.Trim() == "Er5")
                str = "Checkout error!";
            else if (ErrFlag.Trim() == "Er6")
                str = "Over time!";
            else if (ErrFlag.Trim() == "Er7")
                str = "not enough right,failed!";
            else if (ErrFlag.Trim() == "Er8")
                str = "Data frame error!";
            else if (ErrFlag.Trim().ToLower().Contains("not support"))//Not supported
                str = ErrFlag;
            else if (ErrFlag == "")
                str = ErrFlag;
            else
                str = "Communication failed!";
                return str;
        }
        /// <summary>
        /// String to character string hexadecima
        /// </summary>
        /// <param name="s"> asciicode characters string </param>
        /// <param name="encode"> asciicode encoding </param>
        /// <returns> character string </returns>
        public string StringToHexString(string s, Encoding encode)
        {
            // Writes each byte as two lower-case hex digits followed by a space, so "/?!" gives
            // "2f 3f 21 " and an empty string gives an empty result. Every call site passes ASCII,
            // which turns characters outside ASCII into '?' (3f). The shown hex can then differ
            // from the bytes Send wrote with the default encoding.
            byte[] b = encode.GetBytes(s);
            string hexstr = string.Empty;
            for (int i = 0; i < b.Length; i++)
            {
                hexstr += Convert.ToString(b[i], 16).PadLeft(2, '0') + " ";
            }
            return hexstr;
        }
    }
}
