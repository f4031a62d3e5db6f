/*
 * Drives a modem over a serial port with AT commands. OpenCom configures and opens the one shared
 * SerialPort. ATE0, ATX1, DialUp and HangUp each write a command, sleep for the caller's overtime
 * in milliseconds, then read whatever bytes have arrived and search them for "OK" or "CONNECT".
 * OpenCom must succeed first, since the command methods write to the port without checking that it
 * is open.
 */
using System;

//加入此引用才可以使用串口
using System.IO.Ports;
//加入此引用才可以使用定时器
using System.Threading;

namespace Dial
{
    ///
    ///   Modem的打号控制
    ///
    public class DialClasss
    {
        //--------------------------------------------------------------------------
        SerialPort myPort = new SerialPort();

        //--------------------------------------------------------------------------
        public bool OpenCom(string PortName, int BaudRate, string CtrBit)
        {
            try
            {
                //设置端口名（由参数获得）  
                myPort.PortName = PortName;
                //设置波特率
                myPort.BaudRate = BaudRate;
                //设置数据位
                string[] ayCtrBit = CtrBit.Split(',');
                // CtrBit is "data,stop,parity", e.g. "8,1,N" gives 8 data bits, StopBits.One and
                // Parity.None; with fewer than three fields the indexing throws and the catch
                // returns false.
                myPort.DataBits = Convert.ToByte(ayCtrBit[0]);
                //设置停止位
                switch (ayCtrBit[1])
                {
                    // A stop-bit text matching no case leaves the port's previous StopBits setting
                    // in place.
                    case "1":
                        myPort.StopBits = StopBits.One;
                        break;
                    case "1.5":
                        myPort.StopBits = StopBits.OnePointFive;
                        break;
                    case "2":
                        myPort.StopBits = StopBits.Two;
                        break;
                    case " ":
                        myPort.StopBits = StopBits.None;
                        break;
                }
                //设置奇偶位
                switch (ayCtrBit[2])
                {
                    // An unlisted parity letter likewise keeps the previous Parity.
                    case "N":
                        myPort.Parity = Parity.None;
                        break;
                    case "O":
                        myPort.Parity = Parity.Odd;
                        break;
                    case "E":
                        myPort.Parity = Parity.Even;
                        break;
                    case "M":
                        myPort.Parity = Parity.Mark;
                        break;
                    case "S":
                        myPort.Parity = Parity.Space;
                        break;
                }
                //这里的打开串口可以关闭串口再打开，注意不要关闭modem拔号所用的串口就好了
                myPort.Open();
                return true;
            }
            catch
            {
                // Any exception from a setting, the conversion or Open ends here, so false can
                // mean bad CtrBit text as well as an unavailable port.
                return false;
            }
        }

        public void CloseCom()
        {
            if (myPort.IsOpen) myPort.Close();
        }


        //------------------------------------------------------------------------------
        // Modem的拨号的命令
        //------------------------------------------------------------------------------
        public bool ATE0(int overtime)
        {
            bool ok = false;
            // Echo is turned off first so later replies hold only modem responses, not the echoed
            // command text.
            myPort.Write("ATE0" + "\r");//ate0
            // The sleep is the only wait: a reply that arrives after overtime is not seen, and the
            // check fails.
            System.Threading.Thread.Sleep(overtime);

            char[] rec = new char[20];
            int len;
            len = myPort.BytesToRead;
            // The buffer grows to the pending byte count so Read never writes past its end.
            if (len > rec.Length) rec = new char[len];
            myPort.Read(rec, 0, len);
            string rec_str = CharToString(rec, len);
            if (rec_str.IndexOf(@"OK") > -1) ok = true;
            else ok = false ;
            // The remaining setup commands are sent only after ATE0 is answered with OK.
            if (ok == false) return false;

       
            // Replies to these five commands are never read, so the result rests on ATE0 alone;
            // they stay in the input buffer for the next method's read.
            myPort.Write("AT&D0" + "\r");//at&d0
            System.Threading.Thread.Sleep(overtime);
            myPort.Write("AT+IFC=0,0" + "\r");//AT+IFC=0,0
            System.Threading.Thread.Sleep(overtime);
            myPort.Write("AT+CR=1" + "\r");//AT+CR=1,
            System.Threading.Thread.Sleep(overtime);
            myPort.Write("AT+CRC=1" + "\r");//AT+crc=1,
            System.Threading.Thread.Sleep(overtime);
            myPort.Write("AT&W" + "\r");//AT&W,
            System.Threading.Thread.Sleep(overtime);

            return ok;

        }
        ///
        /// 设置X1
        /// 
        /// 设置超时时间
        /// X1
        public bool ATX1(int overtime)
        {
            bool ok = false;
            myPort.Write("ATX1" + "\r");//atx1
            System.Threading.Thread.Sleep(overtime);

            char[] rec = new char[120];
            int len;
            len = myPort.BytesToRead;
            if (len > rec.Length) rec = new char[len];
            myPort.Read(rec, 0, len);
            string rec_str = CharToString(rec, len);
            if (rec_str.IndexOf(@"OK") > -1) ok = true;
            else ok = false;

            return ok;
        }
        ///
        /// 拨号
        /// 
        /// 设置超时
        /// 拨打的电话号码
        /// true成功false失败
        public bool DialUp(int overtime, string PhoneNumber)
        {
            bool ok = false;
            // Removing CR and LF keeps the number from ending the ATDT line early and starting
            // another command; a null number sends a bare "ATDT\r".
            string safeNumber = PhoneNumber == null ? null : PhoneNumber.Replace("\r", "").Replace("\n", "");
            myPort.Write("ATDT" + safeNumber + "\r");//atdt
            System.Threading.Thread.Sleep(overtime);

            char[] rec = new char[120];
            int len;
            len = myPort.BytesToRead;
            if (len > rec.Length) rec = new char[len];
            myPort.Read(rec, 0, len);
            string rec_str = CharToString(rec, len);
            // Success needs CONNECT within overtime, so overtime must cover the whole call setup,
            // not just a command echo.
            if (rec_str.IndexOf(@"CONNECT") > -1) ok = true;
            else ok = false;

            return ok;
        }

        ///
        /// 挂断电话
        /// 
        /// 设置超时
        public bool HangUp(int overtime)
        {
            bool ok = false;

            // The escape sequence is sent without CR so the modem treats it as a switch to command
            // mode, not a command line.
            myPort.Write("+++");//+++,注意此处不用发\r\n
            System.Threading.Thread.Sleep(overtime);

            char[] rec = new char[20];
            int len;
            len = myPort.BytesToRead;
            if (len > rec.Length) rec = new char[len];
            myPort.Read(rec, 0, len);
            string rec_str = CharToString(rec, len);
            if (rec_str.IndexOf(@"OK") > -1) ok = true;
            else ok = false;

            myPort.Write("ATH" + "\r");//ath
            System.Threading.Thread.Sleep(overtime);

            len = myPort.BytesToRead;
            // rec is reused, and older characters past len are ignored because CharToString reads
            // only the first len.
            if (len > rec.Length) rec = new char[len];
            myPort.Read(rec, 0, len);
            rec_str = CharToString(rec, len);
            // ok is overwritten here, so the result reflects only the ATH reply, not the +++ one.
            if (rec_str.IndexOf(@"OK") > -1) ok = true;
            else ok = false;

            return ok;
        }

        private string CharToString(char[] buf, int len)
        {
            string rec = "";
            // Joins the first len characters one at a time; a len of 0 gives an empty string.
            for (int i = 0; i < len; i++) rec = rec + buf[i].ToString();
            return rec;
        }
    }
}
