/*
 * Drives a GSM modem on a serial port: it sends AT commands and PDU-encoded SMS, and parses the
 * modem's replies in the port's DataReceived handler. DataEvent gathers incoming bytes in ReadBuff
 * under readLock, decodes them as UTF-8 into strMsgRcv and logs them into MsgList under oLock. It
 * then looks for new-message notices (a +CMTI line or the echoed CNMI reply) and answers them with
 * AT+CMGR. A CMGR reply is turned by PDUSMS into SMSInfo entries in SMSList, and the storage
 * location is then deleted with AT+CMGD. Every Send overload opens the port itself through
 * StartListen when IsOpen is false, and ClientConn and ClientClose are raised when the port opens
 * and closes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Security.Cryptography;
using System.IO.Ports;
using System.Threading;
using Microsoft.Win32;

namespace NetComm
{
    /// <summary>
    /// SMS类
    /// </summary>
    public class ComPortSMS : IChannel, ICloneable, IListenSvr
    {   
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ComPortSMS()
        {
            // Default settings are 115200 baud on Com1, 8 data bits, no parity, one stop bit, with
            // DTR and RTS on. Every constructor hooks DataEvent to DataReceived, so modem replies
            // are handled on the serial port's event thread.
            Port.BaudRate = 115200;
            Port.StopBits = StopBits.One;
            Port.PortName = "Com1";
            Port.Parity = Parity.None;
            Port.DataBits = 8;
            Port.DtrEnable = true;
            Port.RtsEnable = true;
            Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(DataEvent);
        }

        /// <summary>
        /// 带参数构造函数
        /// </summary>
        /// <param name="ComName"></param>
        public ComPortSMS(string ComName)
        {
            // This overload uses 9600 baud; the other settings match the default constructor.
            Port.BaudRate = 9600;
            Port.StopBits = StopBits.One;
            Port.PortName = ComName;
            Port.Parity = Parity.None;
            Port.DataBits = 8;
            Port.DtrEnable = true;
            Port.RtsEnable = true;
            
            Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(DataEvent);
        }

        /// <summary>
        /// 带参数构造函数
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="dataBit"></param>
        /// <param name="stopBit"></param>
        /// <param name="bordRate"></param>
        /// <param name="parity"></param>
        public ComPortSMS(string portName, int dataBit, StopBits stopBit, int bordRate, System.IO.Ports.Parity parity,bool Dtr,bool Rts)
        {
            Port.BaudRate =bordRate;
            Port.StopBits = stopBit;
            Port.PortName = portName;
            Port.Parity = parity;
            Port.DataBits = dataBit;
            Port.DtrEnable = true;
            Port.RtsEnable = true;
            // These assignments overwrite the two above, so DTR and RTS end up as the caller
            // passed them.
            Port.DtrEnable = Dtr;
            Port.RtsEnable = Rts;

            
            Port.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(DataEvent);
        }
        #endregion

        #region 变量
        /// <summary>
        /// Public and shared: Clone hands this same SerialPort instance to the copy.
        /// </summary>
        public SerialPort Port = new SerialPort();
        //串口是否已打开
        public bool IsOpen =false;
        public int Interval =200;
        // 共享变量
        public byte[] ReadBuff = new byte[10240];
        //终结符
        private char c = (char)(0x1a);
        /// <summary>
        /// Next free position in ReadBuff; DataEvent resets it to 0 after copying each burst out.
        /// </summary>
        public int ReadIndex=0;
        /// <summary>
        /// Guards MsgList and also serializes the multi-step command sequences in Send(SMSInfo),
        /// ReadSMS and ReadSMS_UnRead.
        /// </summary>
        public object oLock = new object();
        /// <summary>
        /// Serializes DataEvent calls so two DataReceived callbacks never write into ReadBuff at
        /// the same time.
        /// </summary>
        private readonly object readLock = new object();

        // 接收到的消息
        private string strMsgRcv = "";
        // 消息记录队列
        public ArrayList MsgList=new ArrayList();
        /// <summary>
        /// Holds SMSInfo objects decoded from CMGR replies, in arrival order.
        /// </summary>
        public ArrayList SMSList = new ArrayList();

        private string channelID = "Com1";
        private string comeSource = "未知";
        private byte[] byteData = null;
        private int svrNo = 0;
        private int rtuID = -1;

        private PDUSMS pduSms=new PDUSMS();

        // 事件定义
        private event ListenEvent eventClientConn = null;	// 有客户端连接
        private event ListenEvent eventClientClose = null;	// 客户端关闭
        private event ListenEvent eventServerFull = null;	// 服务器满
        private event ListenEvent eventRecvData = null;		// 服务器接收到数据
        #endregion

        #region 方法
        /// <summary>
        /// 打开串口
        /// </summary>
        public void StartListen()
        {
            // Reopening an open port goes through Close first, so ClientClose fires before
            // ClientConn; errors from Close are ignored.
            if (IsOpen)//如果打开状态，则先关闭一下
            {
                try
                {
                    this.Close();
                }
                catch (System.Exception)
                {               	
                }
            }
            try
            {
                Port.Open();
                // ClientConn fires before IsOpen becomes true and before ChannelID is updated. If
                // Port.Open throws, neither happens and IsOpen stays false.
                if (eventClientConn != null)
                    eventClientConn(this, new ListenEventArgs(this));
                IsOpen = true;
                // ChannelID follows the name of the port that was actually opened.
                ChannelID = Port.PortName;
            }
            catch (System.Exception)
            {
                
               
            } 
            
        }

        /// <summary>
        /// 串口接用事件
        /// </summary>
        /// <param name="send"></param>
        /// <param name="e"></param>
        public void DataEvent(object send, SerialDataReceivedEventArgs e)
        {
            int n;
            lock (readLock)
            {
            // 指示是在接收数据
            while (Port.BytesToRead > 0 && ReadIndex < ReadBuff.Length)
            {
                // Reads while data is waiting and the buffer has room. The 200 ms pause after each
                // read lets the modem finish a multi-line reply so it is handled in one pass. At
                // most 10240 bytes are taken; anything beyond that stays in the port for the next
                // event.
                n = Port.Read(ReadBuff, ReadIndex, Math.Min(Port.BytesToRead, ReadBuff.Length - ReadIndex));
                ReadIndex += n;
                System.Threading.Thread.Sleep(200);
            }
            // 将接收的数据保存到ByteData中
            ByteData = new byte[ReadIndex];
            for (int j = 0; j < ReadIndex; j++)
                ByteData[j] = ReadBuff[j];
            // The buffer is reused from the start for the next burst.
            ReadIndex = 0;
            //处理接收到的短信
            strMsgRcv = System.Text.Encoding.UTF8.GetString(ByteData);
            // 将接收到的数据插入消息队列
            // 加锁，准备操作共享内存
            lock (oLock)
            {
                // The count in the log label is the character count of the decoded string, not the
                // byte count.
                MsgList.Add(DateTime.Now.ToString("HH:mm:ss ffff") +
                    "[发送" + strMsgRcv.Length + "字节] \r\n" +
                    strMsgRcv + "\r\n");
            }

            string[] strRtn;
            string strTemp;
            int nTempLocation,i;
            SMSInfo sms;

            // Line feeds are dropped and the text is split on CR. For example,
            // "AT+CNMI=1,1,2\r\r\nOK\r\n+CMTI: \"SM\",3\r\n" becomes ["AT+CNMI=1,1,2", "", "OK",
            // "+CMTI: \"SM\",3", ""].
            strRtn = strMsgRcv.Replace ("\n" ,"").Split ('\r');

            // Handles the echo of SetReport's command arriving together with a notice; element 3
            // is expected to hold the +CMTI line, as in the example above.
            if (strRtn.Length > 3 && strRtn[0] == "AT+CNMI=1,1,2")
            {
                strTemp =strRtn[3];
                if (strTemp.Split(',').Length ==2)
                {
                    nTempLocation=0;

                    // "+CMTI: \"SM\",3" splits into two parts, and "3" becomes AT+CMGR=3. The
                    // modem's answer arrives in a later DataEvent call, which waits on readLock
                    // until this one returns.
                    if (Int32.TryParse(strTemp.Split(',')[1],out nTempLocation))
                    {
                        Send ("AT+CMGR=" + nTempLocation.ToString () + "\r");
                    }
                }
            }
            else if (strRtn.Length > 1 && strRtn[0].Contains("+CMTI:"))
            {
                // The loop runs exactly once and only checks the first line for the notice.
                for(i=0;i<1 ;i++)
                {
                    strTemp=strRtn[0];
                    if (strTemp.Split (',').Length==2)
                    {
                        nTempLocation=0;
                        if (Int32.TryParse (strTemp.Split(',')[1],out nTempLocation))
                        {
                            Send ("AT+CMGR=" + nTempLocation.ToString() + "\r");
                        }
                    }
                }
            }
            else if (strMsgRcv .Contains ("CMGR"))
            {

                // Lines shorter than 50 characters (the echo, the +CMGR header, OK) are skipped;
                // longer lines are treated as PDU hex and decoded.
                for (i = 0; i < strRtn .Length ; i++)
                {
                    if (strRtn [i].Length <50) continue ;
                    
                    sms=new SMSInfo ();
                    sms.MessageResult =strRtn [i];

                    pduSms.ConvertToMsg (sms);

                    SMSList.Add (sms);

                    // Deletes the storage location named in the echoed AT+CMGR command, or location 1 if there is none.
                    if (!strRtn[0].StartsWith("AT+CMGR=") || !Int32.TryParse(strRtn[0].Substring(8), out nTempLocation))
                        nTempLocation = 1;
                    // One delete is sent per decoded line. A reply with two long lines therefore
                    // deletes the same location twice.
                    Send ("AT+CMGD=" + nTempLocation.ToString() + "\r");

                }
            }
            }
           

        }

        /// <summary>
        /// 发送字符串
        /// </summary>
        /// <param name="data"></param>
        public void Send(byte[] bData)
        {
            // Bytes are sent as uppercase hex text, so {0x1A, 0x05} goes out as "1A05" followed by
            // Port.NewLine. Unlike Send(string), nothing is logged to MsgList, and all errors are
            // swallowed.
            string data = ByteToString(bData);
            try
            {
                if (!IsOpen)
                    StartListen();
                Port.WriteLine(data);
                System.Threading.Thread.Sleep(200);

            }
            catch (System.Exception)
            {
            }
        }

       /// <summary>
        /// 发送字符串
       /// </summary>
       /// <param name="str"></param>
        /// <returns></returns>
        public void Send(string str)
        {
            try
            {
                if (!IsOpen)
                    StartListen();

                // WriteLine appends Port.NewLine after the "\r" that callers already put at the
                // end of AT commands.
                Port.WriteLine(str);

                MsgList.Add(DateTime.Now.ToString("HH:mm:ss ffff") +
                "[发送" + str.Length + "字节] \r\n" +
                str + "\r\n");


                // The fixed 200 ms pause spaces out consecutive commands to the modem.
                System.Threading.Thread.Sleep(200);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="smsInfo"></param>
        /// <returns></returns>
        public void Send(SMSInfo smsInfo)
        {
            // ConvertToPDU fills MessageResult and nLength, which the CMGS steps below use.
            pduSms.ConvertToPDU(smsInfo);

            bool blSend = false;

            // The whole exchange runs under oLock so the read methods cannot slip commands in
            // between. Monitor locks are reentrant, so the nested Send calls do not block on it.
            lock (oLock)
            {
                try
                {
                    strMsgRcv = "";
                    if (!IsOpen)
                        StartListen();
                    Send("AT+CMGF=0\r"); //采用PDU模式发送模式发送
                    System.Threading.Thread.Sleep(2000);

                    strMsgRcv = "";

                    // The length is padded to at least two digits, so 7 is sent as "AT+CMGS=07".
                    // The 2 s pause gives the modem time to show its input prompt.
                    Send("AT+CMGS=" + smsInfo.nLength.ToString ().PadLeft (2,'0') + "\r");

                    System.Threading.Thread.Sleep(2000);

                    // The PDU text ends with character c (0x1A, Ctrl-Z), which tells the modem to
                    // send the message.
                    Send(smsInfo.MessageResult + c.ToString());

                    strMsgRcv = "";
                    
                    blSend = true;

                    System.Threading.Thread.Sleep(5000);
                    strMsgRcv = "";
                }
                catch (System.Exception)
                {
                 
                }
            }
        }


        public void ClearMsg()
        {
            // 加锁，准备操作共享内存
            //这个信息记录的清除，在发送或是异步接收的时候，都不能直接对list的元素进行操作，这样可以确保不在读和写的时候，清除掉列表，不会造成错误
            lock (oLock)
            {
                MsgList.Clear();
            }

        }
        /// <summary>
        /// 取消用于处理接收到的数据事件
        /// </summary>
        /// <returns></returns>
        public void CancelEvent()
        {
            // This drops every RecvData subscriber at once, not just one.
            eventRecvData = null;
        }

        /// <summary>
        /// 按存储的位置读取短讯
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        public string ReadSMS(int nCount)
        {
            SMSInfo sms = new SMSInfo ();

            string str;

            lock (oLock)
            {
                strMsgRcv = "";
                str = "";

                // Only requests the message at location nCount and waits 1 s; the method always
                // returns an empty string. DataEvent handles the reply and adds any decoded
                // message to SMSList.
                Send("AT+CMGR=" + nCount.ToString() + "\r");
                System.Threading.Thread.Sleep(1000);
            }
            return "";
        }

        /// <summary>
        /// 按类型读取短消息
        /// </summary>
        /// <param name="nType"></param>
        /// <returns></returns>
        public string ReadSMS_UnRead(int nType )
        { 
            SMSInfo sms = new SMSInfo();

            string str;
            string[] strArr;
            lock (oLock)
            {
                strMsgRcv = "";
                str = "";

                // nType is passed through as the CMGL status argument without any check.
                Send("AT+CMGL=" + nType + "\r");//读取所有未读的短消息   
                // Waits 5 s for DataEvent to place the reply in strMsgRcv.
                System.Threading.Thread.Sleep(5000);
                str = strMsgRcv.Replace("\n", "");
                strArr = str.Split('\r');
                // After splitting, element 3 is the first PDU line, as in ["AT+CMGL=0", "",
                // "+CMGL: 1,...", "0891...", ...]. Only this first message is decoded; without it,
                // the Message of an unconverted SMSInfo is returned.
                if (strArr.Length >= 4 && strArr[3].Length > 10)
                {
                    sms.MessageResult = strArr[3];

                    pduSms.ConvertToMsg(sms);
                    Console.WriteLine(sms.Message);
                }
                
            }
            return sms.Message;
        }

        public void SetReport()
        {
            //发送命令：打开本地提醒功能
            //可能性很多，非常不容易确定
            //cnmi的参数1，2,3，一定不要采用
            Send("AT+CNMI=1,1,2\r");
            System.Threading.Thread.Sleep(2000);
            strMsgRcv = "";
        }

        /// <summary>
        /// 关闭串口
        /// </summary>
        public void Close()
        {
            try
            {
                // Closing a port that is not open does nothing and raises no event.
                if (!IsOpen)
                    return;
                Port.Close();
                IsOpen = false;
                // Handlers receive a clone that shares this instance's SerialPort. If Port.Close
                // throws, IsOpen stays true and no event is raised.
                if (eventClientClose != null)
                    eventClientClose(this, new ListenEventArgs((IChannel)this.Clone()));

            }
            catch (System.Exception)
            {               
            }
        }
        /// <summary>
        /// 获取电脑上链接到串口设备
        /// </summary>
        /// <returns></returns>
        public static string[] GetComList()
        {
            RegistryKey hklm = Registry.LocalMachine;
            // Each value under this key holds a port name such as "COM3". The method returns null
            // when the key or its value names are missing.
            RegistryKey hardware = hklm.OpenSubKey("Hardware\\DeviceMap\\SerialComm");
            if (hardware != null)
            {
                string[] strNames = hardware.GetValueNames();//串口名字数组
                if (strNames == null)
                {

                    return null;
                }
                else
                {
                    // The array is sized to the number of values, so every slot is filled in the
                    // loop.
                    string[] strComs = new string[strNames.Length];
                    int noOfComs = 0;
                    //key是串口名  value  值所对应的COM口
                    foreach (string key in strNames)
                    {
                        string com = (string)hardware.GetValue(key);
                        strComs[noOfComs++] = com;
                    }
                    return strComs;
                }
            }
            else
            {
                return null;
            }


        }
       
        /// <summary>
        /// 显示消息
        /// </summary>
        /// <returns></returns>
        public ArrayList GetMsg()
        {
        	// Returns a copy taken under oLock, so the caller can iterate while DataEvent keeps
        	// appending.
        	ArrayList ary=new ArrayList ();
        	// 显示消息队列，加锁，准备操作共享内存
            lock (oLock)
            {
                for (int i = 0; i < MsgList.Count; i++)
                    ary.Add(MsgList[i]);
            }
        	return ary;
        }
        /// <summary>
        /// 显示消息，根据index
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        public ArrayList GetMsg(int nIndex)
        {
        	ArrayList ary=new ArrayList ();
        	// 显示消息队列，加锁，准备操作共享内存
            lock (oLock)
            {
                // Starts at nIndex, so an index at or past Count gives an empty list; a negative
                // index makes the ArrayList indexer throw.
                for (int i = nIndex; i < MsgList.Count; i++)
                    ary.Add(MsgList[i]);
            }
        	return ary;
        }
        #endregion

        #region 事件
        public event ListenEvent ClientConn
        {
            add
            {
                // The explicit accessors keep the delegates in private fields, so StartListen and
                // Close can check them for null before raising.
                eventClientConn = (ListenEvent)System.Delegate.Combine(eventClientConn, value);
            }
            remove
            {
                eventClientConn = (ListenEvent)System.Delegate.Remove(eventClientConn, value);
            }
        }

        public event ListenEvent ClientClose
        {
            add
            {
                eventClientClose = (ListenEvent)System.Delegate.Combine(eventClientClose, value);
            }
            remove
            {
                eventClientClose = (ListenEvent)System.Delegate.Remove(eventClientClose, value);
            }
        }

        public event ListenEvent ServerFull
        {
            add
            {
                eventServerFull = (ListenEvent)System.Delegate.Combine(eventServerFull, value);
            }
            remove
            {
                eventServerFull = (ListenEvent)System.Delegate.Remove(eventServerFull, value);
            }
        }

        public event ListenEvent RecvData
        {
            add
            {
                eventRecvData = (ListenEvent)System.Delegate.Combine(eventRecvData, value);
            }
            remove
            {
                eventRecvData = (ListenEvent)System.Delegate.Remove(eventRecvData, value);
            }
        }
        #endregion

        #region 属性
        public string ChannelID
        {
            get
            {
                return channelID;
            }
            set
            {
                channelID = value;
            }
        }

        public string ComeSource
        {
            get
            {
                return comeSource;
            }
            set
            {
                comeSource = value;
            }
        }

        public byte[] ByteData
        {
            get
            {
                return byteData;
            }
            set
            {
                byteData = value;
            }
        }

        public int SvrNo
        {
            get
            {
                return svrNo;
            }
            set
            {
                svrNo = value;
            }
        }

        public int RtuID
        {
            get
            {
                return rtuID;
            }
            set
            {
                rtuID = value;
            }
        }
        #endregion

        #region ICloneable 成员

        public object Clone()
        {
            // The default constructor creates and hooks its own SerialPort, but that port is then
            // replaced with this instance's. IsOpen, the buffers and the lists are not copied.
            ComPortSMS channel = new ComPortSMS();
            channel.Port = Port;
            channel.ChannelID = ChannelID;
            channel.ByteData = ByteData;
            channel.ComeSource = ComeSource;
            channel.RtuID = RtuID;
            return channel;
        }

        #endregion

        #region IListenSvr 成员

        /// <summary>
        /// The IListenSvr members in this region have empty bodies and do nothing here.
        /// </summary>
        public void Stop()
        {
        }

        public void CloseClient(IChannel channel)
        {
        }

        public void CloseAllClient()
        {
        }

        public void ReceiveData(IChannel channel)
        {

        }
        /// <summary>
        /// byte转为string
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public string ByteToString(byte[] bArray)
        {
            string returnStr = "";
            for (int i = 0; i < bArray.Length; i++)
            {

                // Each byte becomes two uppercase hex digits by repeated string concatenation.
                returnStr += bArray[i].ToString("X2");

            }
            return returnStr;
        }

        /// <summary>
        /// string转byte
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public byte[] StringToByte(string str)
        {
            // A trailing odd character is ignored, so "1A0" gives {0x1A}; non-hex pairs make
            // Convert.ToByte throw FormatException.
            byte[] data = new byte[str.Length / 2];
            for (int i = 0; i < str.Length / 2; i++)
            {
                data[i] = Convert.ToByte(str.Substring(i * 2, 2), 16);

            }
            return data;
        }
        #endregion

        public override string ToString()
        {
            // Returns the channel ID, which is the port name once StartListen has succeeded.
            return channelID;
        }
    }
}
