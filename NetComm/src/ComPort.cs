using System;
using System.IO.Ports;
using System.Threading;

namespace NetComm
{
    /// <summary>
    /// A serial port listener, modelled on ComPortSMS, for PushAlarm: StartListen opens the port,
    /// and each burst of bytes received (ended by 200 ms of silence) is raised as RecvData with
    /// the port as channel and the bytes in ByteData. A reading thread waits for the bytes, since
    /// Mono's SerialPort never raises DataReceived.
    /// </summary>
    public class ComPort : IChannel
    {
        public SerialPort Port = new SerialPort();
        //串口是否已打开
        public bool IsOpen = false;
        public int Interval = 200;
        public byte[] ReadBuff = new byte[10240];

        private string channelID = "Com1";
        private string comeSource = "未知";
        private byte[] byteData = null;
        private int svrNo = 0;
        private int rtuID = -1;

        public event ListenEvent RecvData;

        public ComPort(string portName, int dataBit, StopBits stopBit, int bordRate, Parity parity)
        {
            Port.BaudRate = bordRate;
            Port.StopBits = stopBit;
            Port.PortName = portName;
            Port.Parity = parity;
            Port.DataBits = dataBit;
            Port.DtrEnable = true;
            Port.RtsEnable = true;
            Port.ReadTimeout = Interval;
        }

        /// <summary>
        /// 打开串口; a port that cannot be opened throws.
        /// </summary>
        public void StartListen()
        {
            if (IsOpen)
                Close();
            Port.Open();
            IsOpen = true;
            ChannelID = Port.PortName;
            Thread reader = new Thread(new ThreadStart(ReadLoop));
            reader.IsBackground = true;
            reader.Start();
        }

        private void ReadLoop()
        {
            int readIndex = 0;
            while (IsOpen)
            {
                try
                {
                    readIndex += Port.Read(ReadBuff, readIndex, ReadBuff.Length - readIndex);
                    if (readIndex < ReadBuff.Length)
                        continue;
                }
                catch (TimeoutException)
                {
                }
                catch (Exception)
                {
                    // The port was closed or lost.
                    break;
                }
                if (readIndex == 0)
                    continue;
                // 将接收的数据保存到ByteData中
                ByteData = new byte[readIndex];
                Array.Copy(ReadBuff, ByteData, readIndex);
                readIndex = 0;
                try
                {
                    if (RecvData != null)
                        RecvData(this, new ListenEventArgs(this));
                }
                catch (Exception ex)
                {
                    LogExp.WriteLog(ex.ToString());
                }
            }
        }

        public void Send(byte[] bData)
        {
            Port.Write(bData, 0, bData.Length);
        }

        /// <summary>
        /// 关闭串口
        /// </summary>
        public void Close()
        {
            if (!IsOpen)
                return;
            IsOpen = false;
            Port.Close();
        }

        public string ChannelID
        {
            get { return channelID; }
            set { channelID = value; }
        }

        public string ComeSource
        {
            get { return comeSource; }
            set { comeSource = value; }
        }

        public byte[] ByteData
        {
            get { return byteData; }
            set { byteData = value; }
        }

        public int SvrNo
        {
            get { return svrNo; }
            set { svrNo = value; }
        }

        public int RtuID
        {
            get { return rtuID; }
            set { rtuID = value; }
        }
    }
}
