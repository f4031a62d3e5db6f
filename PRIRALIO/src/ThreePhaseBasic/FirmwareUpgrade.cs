/*
 * Loads an Intel HEX firmware file into a grid of 256-byte pages and sends it to a meter over DLMS
 * through the Protocol class. btnOpen_Click adds the byte columns and the CRC column, readfile
 * turns the file's records into one row per page through AddRow, and paidFFandcrc fills gaps with
 * FF and stores a CRC per row. btnWriteMeter_Click reads the grid back into 262-byte blocks plus
 * an MD5 over all of them. It then takes the meter through init, block transfer, activation,
 * status polling, an MD5 check and image activation. The progress bar is shared: CommIsDoing and
 * CommIsDoingImport step it only while bSendImage is false, so the block loop can set it by block
 * index.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Threading;

namespace PRIRALIO.ThreePhaseBasic
{
    public partial class FirmwareUpgrade : UserControl
    {
        /// <summary>
        /// Held as a Form but cast back to Main_ThreePhaseBasic wherever it is used, so that
        /// WriteLogInRichedit receives each progress and error line written here.
        /// </summary>
        private Form main;
        private Language lang = new Language();
        FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        private bool stop = false;
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Index of the block at which the transfer loop gave up after its resends; the loop starts
        /// from it only when cStatus is SendBag as the loop begins.
        /// </summary>
        private int iHaveSendBag = 0;
        /// <summary>
        /// Stage of the write sequence; btnWriteMeter_Click sets it as each stage starts, and sets
        /// it back to Init when the meter reports the image as not activated.
        /// </summary>
        ComStatue cStatus = ComStatue.Init;
        /// <summary>
        /// canwrite sets the write button's initial enabled state; the path label is localized here
        /// already, before Load runs.
        /// </summary>
        public FirmwareUpgrade(Main_ThreePhaseBasic m, bool canwrite)
        {
            InitializeComponent();
            this.main = m;
            btnWriteMeter.Enabled = canwrite;
            this.lbPath.Text = lang.GetLanguage("ImgPath");
        }

        /// <summary>
        /// Replaces the designer's fixed captions with lookups from the language table; Load calls
        /// it so the captions follow the current language.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("FirmwareUpgrade");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            this.btnOpen.Text = lang.GetLanguage("Open");
            this.lbPath.Text = lang.GetLanguage("ImgPath");
            this.lbSize.Text = lang.GetLanguage("ImgSize");
        }

        /// <summary>
        /// Control.CheckForIllegalCrossThreadCalls is a static setting, so turning it off here
        /// affects every control in the process, not only this one.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            Control.CheckForIllegalCrossThreadCalls = false;
            GetLocalLanguage();
            this.cStatus = ComStatue.Init;
            initFF();
        }


        /// <summary>
        /// Laid out like one page: 4 address bytes followed by 256 data bytes; initFF zeroes the
        /// address part and fills the data part with 0xFF.
        /// </summary>
        private byte[] byte_FF = new byte[260];

        private void initFF()
        {
            byte_FF[0] = 0;
            byte_FF[1] = 0;
            byte_FF[2] = 0;
            byte_FF[3] = 0;

            for (int j = 0; j < 256; j++)
            {
                byte_FF[j + 4] = 0xff;
            }
        }


        //判断2个byte数组是否相等
        private bool BytesEquals(byte[] array1, byte[] array2)
        {
            // Compares the lengths first, then byte by byte, stopping at the first difference; it
            // compares the MD5 read from the meter with the one computed locally. A null argument
            // throws.
            if (array1.Length != array2.Length) return false;    //先判断数据长度
            for (int i = 0; i < array1.Length; i++)
                if (array1[i] != array2[i])
                    return false;
            return true;
        }

        //补齐图片文件，补CRC
        private void paidFFandcrc()
        {
            // The CRC input buffer is reused for every row: 4 address bytes, then 256 data bytes,
            // 260 in all.
            CalculateCRC cc = new CalculateCRC();
            byte[] bytes = new byte[260];

            progressBar1.Value = 0;
            // One progress step per row through CommIsDoingImport.
            progressBar1.Maximum = dgvImageData.Rows.Count;
            int k = 0, j = 0;
            for (int i = 0; i < dgvImageData.Rows.Count; i++)
            {
                // The Address cell holds the 8 hex digits written by AddRow; they are split into 4
                // bytes, high byte first. Example: "08001300" gives 08 00 13 00.
                string strAddr = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');
                bytes[0] = Convert.ToByte(strAddr.Substring(0, 2), 0x10);
                bytes[1] = Convert.ToByte(strAddr.Substring(2, 2), 0x10);
                bytes[2] = Convert.ToByte(strAddr.Substring(4, 2), 0x10);
                bytes[3] = Convert.ToByte(strAddr.Substring(6, 2), 0x10);

                for (int m = 0; m < 256; m++)
                {
                    // Data column names are two uppercase hex digits, so m = 10 looks up "0A".
                    // Cells that readfile never filled are gaps in the HEX file and become "FF"
                    // here, which also lets btnWriteMeter_Click read every data cell without a
                    // null check.
                    if (dgvImageData.Rows[i].Cells[m.ToString("X").PadLeft(2, '0')].Value == null)
                    { dgvImageData.Rows[i].Cells[m.ToString("X").PadLeft(2, '0')].Value = "FF"; }
                    bytes[m + 4] = Convert.ToByte(dgvImageData.Rows[i].Cells[m.ToString("X").PadLeft(2, '0')].Value.ToString(), 0x10);
                }
                // chksum_calculate gets 0xFFFF and all 260 bytes, and its result is inverted by
                // XOR with 0xFFFF. The CRC is stored as 4 hex digits, so 0x00A7 becomes "00A7".
                ushort usCRC = cc.chksum_calculate(0xffff, bytes, bytes.Length);
                usCRC ^= 65535;
                dgvImageData.Rows[i].Cells["CRC"].Value = usCRC.ToString("X").PadLeft(4, '0');
                CommIsDoingImport();
            }

            for (int i = 0; i <= j - k - 2; i++)
            {
                dgvImageData.Rows.RemoveAt(k + 1);
            }

            // Numbers the rows from 1 and marks each block as not yet transferred in the hidden
            // Transferred column.
            for (int i = k; i < dgvImageData.Rows.Count; i++)
            {
                dgvImageData.Rows[i].Cells["No"].Value = i + 1;
                dgvImageData.Rows[i].Cells["Transferred"].Value = false;
            }
        }

        private ulong firmware_ChekcSum = 0;
        private long firmware_CheckLen = 0;
        /// <summary>
        /// Returns false on any exception, or on a data record that comes before a base address or
        /// on a lower page than the previous record.
        /// Rows added before the failure stay in the grid, and the caller clears them.
        /// </summary>
        private bool readfile(string str_file_path)
        {
            firmware_ChekcSum = 0;
            firmware_CheckLen = 0;

            // The reader is opened outside the try block, so a file that can't be opened throws to
            // btnOpen_Click's catch instead of returning false.
            StreamReader sr = new StreamReader(str_file_path, Encoding.GetEncoding("GB2312"));

            // 0xFFFFFFFF in baseaddr means no extended address record has been seen yet, and in
            // pageCount it means no row has been opened; otherwise pageCount holds the 256-byte
            // page number of the last grid row.
            uint baseaddr = 0xffffffff, preaddr = 0, laddr = 0, pageCount = 0xffffffff;

            progressBar1.Value = 0;
            // The bar only animates during parsing: CommIsDoingImport steps it once per line and
            // wraps it before it reaches 500.
            progressBar1.Maximum = 500;

            int linecount = 1;
            int rowCount = 0;

            try
            {
                while (!sr.EndOfStream)
                {
                    CommIsDoingImport();
                    string content = sr.ReadLine();

                    // Data records (type 00) of any length are handled by case 43. Other lines are
                    // told apart by length only. A 15-character line is read as an Intel
                    // HEX extended linear address record, with the upper 16 address bits at
                    // characters 9–12. Lines of any other length are skipped.
                    bool isData = content.Length > 10 && content.Substring(7, 2) == "00";
                    switch (isData ? 43 : content.Length)
                    {
                        // Example: ":020000040800F2" is 15 characters long and sets baseaddr to
                        // 0x0800.
                        case 15:
                            baseaddr = Convert.ToUInt32(content.Substring(9, 4), 0x10);
                            break;
                        case 43:
                            if (baseaddr == 0xffffffff)
                                return false;

                            // Characters 3 to 6 are the record's 16-bit load offset.
                            preaddr = Convert.ToUInt32(content.Substring(3, 4), 0x10);

                            // Example: baseaddr 0x0800 with offset 0x1234 gives 0x08001234, which
                            // lies on page 0x080012.
                            laddr = baseaddr * 0x10000 + preaddr;
                            // The first data record opens the first row at the start of its page,
                            // rounded down to a multiple of 256.
                            if (pageCount == 0xffffffff)
                            {
                                AddRow(laddr / 0x100 * 0x100);
                                pageCount = laddr / 0x100;
                            }
                            else
                            {
                                // A record on a later page appends one row for each page step,
                                // skipped pages included; those rows stay empty until paidFFandcrc
                                // fills them with FF. Example: pageCount 0x080012 and temp
                                // 0x080015 add rows 08001300, 08001400 and 08001500. A record on
                                // the same page adds no row.
                                uint temp = laddr / 0x100;
                                // Records must arrive in ascending page order, because bytes are
                                // only ever written into the last grid row.
                                if (temp < pageCount) return false;
                                if ((temp - pageCount) != 0)
                                {
                                    uint addr = 0;
                                    for (uint i = 0; i < (temp - pageCount); i++)
                                    {
                                        addr = (pageCount + i) * 0x100;
                                        AddRow(addr + 0x100);
                                    }
                                    pageCount = laddr / 0x100;
                                }
                            }
                            rowCount = (int)(preaddr % 0x100) / 0x10 + 1;
                            // Characters 1 and 2 hold the record's byte count; the data starts at
                            // character 9, two hex digits per byte.
                            int byteCount = Convert.ToInt32(content.Substring(1, 2), 0x10);
                            for (int b = 0; b < byteCount; b++)
                            {
                                uint byteAddr = laddr + (uint)b;
                                // A record that runs past the end of its page opens the next
                                // page's row partway through the record. Example: laddr 0x080012FE
                                // with 4 bytes puts two bytes into row 08001200 and the other two
                                // at the start of a new row 08001300.
                                if (byteAddr / 0x100 != pageCount)
                                {
                                    AddRow(byteAddr / 0x100 * 0x100);
                                    pageCount = byteAddr / 0x100;
                                }
                                // The +3 skips the No, Transferred and Address columns, so byte
                                // offset 0 lands in column "00" at index 3.
                                dgvImageData.Rows[dgvImageData.Rows.Count - 1].Cells[(int)(byteAddr % 0x100) + 0x3].Value = content.Substring(9 + 2 * b, 2);
                            }
                            break;
                    }
                    linecount++;
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                sr.Dispose();
                sr.Close();
            }

            ulong a = 0;
            for (long i = firmware_CheckLen; i < 0x5c00; i++)
                a += 0xff;
            firmware_ChekcSum += a;

            return true;
        }

        /// <summary>
        /// The No cell gets the new 1-based row count, and the address is written as 8 uppercase
        /// hex digits, the form that paidFFandcrc and btnWriteMeter_Click parse back.
        /// </summary>
        private void AddRow(uint addr)
        {
            dgvImageData.Rows.Add(1);
            dgvImageData.Rows[dgvImageData.Rows.Count - 1].Cells["No"].Value = dgvImageData.Rows.Count.ToString();
            dgvImageData.Rows[dgvImageData.Rows.Count - 1].Cells["Address"].Value = addr.ToString("X8");
        }

        private void adddata(string str_data, ref uint laddr, int rowCount)
        {
            int iRowIndex = dgvImageData.Rows.Count;
            str_data = str_data.Substring(9, 0x20);
            for (int i = 0; i < 0x10; i++)
            {
                dgvImageData.Rows[iRowIndex - 1].Cells[i + 0x3 + (rowCount - 1) * 0x10].Value = str_data.Substring(2 * i, 2);
            }
        }

        private void addrowtodgv()
        {
        }

        //写表
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Serial and meter settings come from sys.cfg in the executable's folder, and the
            // defaults shown are used when a key is absent.
            IniFiles.IniFiles my_ini = new IniFiles.IniFiles();
            my_ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            string str_port = my_ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(my_ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleep = Convert.ToInt32(my_ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int wait = Convert.ToInt32(my_ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopNums = Convert.ToUInt32(my_ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol pProtocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pProtocol.RS485 = Convert.ToBoolean(my_ini.ReadStrValue("COM", "RS485", "False"));
            string strMeterNo = my_ini.ReadStrValue("Config", "MeterNo", "");
            string strPriAddr = my_ini.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = my_ini.ReadStrValue("Config", "MeterAddr", "");
            string str_pwd = my_ini.ReadStrValue("Config", "Password", "");
            // The protocol object is configured completely before the handshake; the finally block
            // resets it and closes the port however the method ends.
            pProtocol.SetCom(str_port, baud);
            pProtocol.SetPara(strPriAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMeterNo);
            pProtocol.Password = str_pwd;
            pProtocol.EK = null;
            pProtocol.SleeppingTime = sleep;
            pProtocol.WaittingTime = wait;

            //连接前通讯状态
            string warnInfo = "";

            FormatData format = new FormatData();
            try
            {
                // Both buttons stay disabled for the whole sequence, and the finally block
                // re-enables them.
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake returns at once; the finally block still resets the meter and
                // closes the port.
                if (!pProtocol.ShakingHand(ref warnInfo))
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pProtocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(warnInfo));
                    return;
                }

                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string reply = string.Empty;
                string date = string.Empty;
                string time = string.Empty;
                btnOpen.Enabled = false;
                progressBar1.Value = 0;
                progressBar1.Maximum = 100;
                // With bSendImage false, CommIsDoing animates the bar during the stages before the
                // block transfer.
                bSendImage = false;
                // The grid is checked only after the handshake, so an empty grid still opens the
                // port before the error is shown.
                if (dgvImageData.Rows.Count == 0)
                {
                    // 载入镜像失败，请检查镜像文件！
                    dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                    return;
                }

                // alImage collects the raw bytes of every block for the MD5, and sectorImageData
                // holds each block as the hex string that is sent.
                ArrayList alImage = new ArrayList();
                string[] sectorImageData = new string[dgvImageData.Rows.Count];
                string strTemp = string.Empty;
                #region//生成镜像数据及MD5
                for (int i = 0; i < sectorImageData.Length; i++)
                {
                    // Each block is 4 address bytes, 256 data bytes and 2 CRC bytes: 262 bytes, or
                    // 524 hex characters. This is the per-row size that btnOpen_Click multiplies
                    // into tbSize.
                    sectorImageData[i] = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');
                    alImage.Add(Convert.ToByte(sectorImageData[i].Substring(0, 2), 0x10));
                    alImage.Add(Convert.ToByte(sectorImageData[i].Substring(2, 2), 0x10));
                    alImage.Add(Convert.ToByte(sectorImageData[i].Substring(4, 2), 0x10));
                    alImage.Add(Convert.ToByte(sectorImageData[i].Substring(6, 2), 0x10));
                    for (int j = 0; j < 256; j++)
                    {
                        strTemp = dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString();
                        sectorImageData[i] = sectorImageData[i] + strTemp;
                        alImage.Add(Convert.ToByte(strTemp, 0x10));
                    }
                    strTemp = dgvImageData.Rows[i].Cells["CRC"].Value.ToString().PadLeft(4, '0');
                    // The CRC is sent low byte first: a stored "1A2B" becomes "2B1A" both in the
                    // block string and in alImage.
                    strTemp = strTemp.Substring(2, 2) + strTemp.Substring(0, 2);
                    sectorImageData[i] += strTemp;
                    alImage.Add(Convert.ToByte(strTemp.Substring(0, 2), 0x10));
                    alImage.Add(Convert.ToByte(strTemp.Substring(2, 2), 0x10));
                }
                #endregion

                //1点击编程先判断上一次是否升级出错
                #region
                cStatus = ComStatue.Init;    //初始化和上次升级状态都为初始化
                if (cStatus != ComStatue.Init)
                {
                    if (dlg.WarnDlg(lang.GetLanguage("Hint_ContinueUpgrade")))// 是否从上次升级失败时继续升级？
                    {
                        switch (cStatus)
                        {
                            case ComStatue.SendBag:
                                goto SendBag;
                            case ComStatue.ActiveMD5:
                                goto ActiveMD5;
                            case ComStatue.ActiveImage:
                                goto ActiveImage;
                            default:
                                cStatus = ComStatue.Init;
                                break;
                        }
                    }
                    else
                    {
                        cStatus = ComStatue.Init;
                    }
                }
            #endregion

                SendBag:
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Initialize"));
                //2发送初始化报文
                string strInit = "0202090A484C594444534432383506" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0');
                // tbSize holds the decimal total set by btnOpen_Click, which is appended to the
                // init data as 8 hex digits. Example: 40 rows give 10480, appended as "000028F0".
                pProtocol.WriteData = strInit;
                pProtocol.MeterCmd = "001200002C0000FF01";
                pProtocol.WriteOrAction = 2;
                bool bWrite = pProtocol.Write();
                if (!bWrite)
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    goto ExitCode;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_CheckInit"));
                //3读取状态字0xff0600
                pProtocol.MeterCmd = "001200002C0000FF0600";
                reply = pProtocol.Read();
                if (reply == "" || reply == null)
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    goto ExitCode;
                }
                Application.DoEvents();
                // The status reply must carry "01" in characters 2 and 3; any other value, like an
                // empty reply, stops the sequence at ExitCode.
                if (reply.Substring(2, 2) != "01")
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    goto ExitCode;
                }
                //4读取数据块大小
                pProtocol.MeterCmd = "001200002C0000FF0300";
                // This reply is only checked for being non-empty; its value isn't used, and the
                // blocks stay 262 bytes.
                reply = pProtocol.Read();
                if (reply == "" || reply == null)
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    goto ExitCode;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                //5编程
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));

                progressBar1.Value = 0;
                // With Maximum set to rows + 1, the assignment Value = i, where i is at most rows
                // − 1, stays in range.
                progressBar1.Maximum = dgvImageData.Rows.Count + 1;
                int iStart = 0;
                if (cStatus == ComStatue.SendBag)
                {
                    iStart = iHaveSendBag;
                }
                cStatus = ComStatue.SendBag;
                // While bSendImage is true, CommIsDoing and CommIsDoingImport leave the bar alone,
                // so it shows only the block index.
                bSendImage = true;
                int iResend = 0;   //某包发送失败则重发2次
                for (int i = iStart; i < sectorImageData.Length; i++)
                {
                    string strData = sectorImageData[i];
                    // Each frame puts the block's index in front of it as 8 hex digits, so block
                    // 10 becomes "0000000A".
                    strData = "020206" + i.ToString("X").PadLeft(8, '0') + "09820106" + strData;
                    pProtocol.WriteData = strData;
                    pProtocol.MeterCmd = "001200002C0000FF0201";
                    bWrite = pProtocol.DlmsActionUpgrade();
                    if (!bWrite)
                    {
                        // A failed block is retried by stepping i back before the continue.
                        // iResend resets after each success, so every block gets up to three
                        // attempts. After the third failure the block's index goes into
                        // iHaveSendBag and the sequence stops.
                        if (iResend < 2)
                        {
                            i--;
                            
                            iResend++;
                            continue;
                        }
                        else
                        {
                            iHaveSendBag = i;
                            bSendImage = false;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            goto ExitCode;
                        }
                    }
                    iResend = 0;
                    progressBar1.Value = i;
                    Application.DoEvents();
                }
                bSendImage = false;
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #region//镜像数据发送完成后，主站下发MD5到远端设备（命令：写:0xF0000-0）
            ActiveMD5:
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveMD5"));
                cStatus = ComStatue.ActiveMD5;
                //激活镜像下载
                for (int i = 0; i < 2; i++)
                {
                    pProtocol.WriteData = "0F00";
                    pProtocol.MeterCmd = "001200002C0000FF03";
                    pProtocol.WriteOrAction = 2;
                    bWrite = pProtocol.Write();
                    if (!bWrite)
                    {
                        // A failed write that reports one of these two error texts is still logged
                        // as success and the sequence goes on; any other failure stops it.
                        if (pProtocol.ReturnErrorInfo == "Temporary failure!" || pProtocol.ReturnErrorInfo == "Index was outside the bounds of the array.")
                        {
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            break;
                        }
                        else
                        {
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            goto ExitCode;
                        }
                    }
                    else
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();
                #endregion
            #region//轮询读取初始化状态,等待升级完成
            ActiveImage:
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_WaitMD5"));
                cStatus = ComStatue.ActiveImage;
                System.Security.Cryptography.MD5 MD5_Class = System.Security.Cryptography.MD5.Create();
                // The MD5 covers the same bytes that were sent, in the same order: each block's
                // address, data and byte-swapped CRC.
                byte[] MD5_Byte = MD5_Class.ComputeHash((byte[])alImage.ToArray(typeof(byte)));
                iResend = 0;
                // Polls the status until it reads "03" or "00"; any other value waits about four
                // seconds while stepping the bar, then polls again, with no limit on rounds. An
                // empty reply is retried at once, up to twice, before the sequence stops.
                while (true)
                {
                    pProtocol.MeterCmd = "001200002C0000FF0600";
                    reply = pProtocol.Read();
                    if (reply == "" || reply == null)
                    {
                        if (iResend < 2)
                        {
                            iResend++;
                            continue;
                        }
                        else
                        {
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            goto ExitCode;
                        }
                    }
                    iResend = 0;
                    Application.DoEvents();
                    // Substring(2) takes the whole rest of the reply, so a reply matches only when
                    // it is exactly four characters long and ends in "03" or "00"; a longer reply
                    // matches neither case and keeps the loop polling.
                    if (reply.Substring(2) == "03")//已激活
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    else if (reply.Substring(2) == "00")//未激活
                    {
                        cStatus = ComStatue.Init;
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        goto ExitCode;
                    }
                    CommIsDoing();
                    Thread.Sleep(2000);
                    CommIsDoing();
                    Thread.Sleep(2000);
                    CommIsDoing();
                }
                #endregion
                #region//=====读MD5校验码，判断和升级文件中的MD5值是否一致=====
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadingMD5"));
                // Up to two reads; the meter's MD5 is taken from the last 32 hex characters of the
                // reply, two characters per byte. A mismatch stops the sequence, and two empty
                // replies are caught by the check below the loop.
                for (int i = 0; i < 2; i++)
                {
                    pProtocol.MeterCmd = "001200002C0000FF0700";
                    reply = pProtocol.Read();
                    Application.DoEvents();
                    if (!string.IsNullOrEmpty(reply))
                    {
                        byte[] byteMD5 = new byte[16];
                        for (int j = 0; j < 16; j++)
                        {
                            byteMD5[j] = Convert.ToByte(reply.Substring(reply.Length - 32 + 2 * j, 2), 0x10);
                        }
                        if (!this.BytesEquals(MD5_Byte, byteMD5))
                        {
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            goto ExitCode;
                        }
                        break;
                    }
                }
                if (string.IsNullOrEmpty(reply))
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    goto ExitCode;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                #endregion
                #region//写:0xF0000-1主站发送激活镜像报文到远端设备
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                // Up to two tries; the first success ends the loop.
                for (int i = 0; i < 2; i++)//激活镜像失败，再尝试激活一次
                {
                    pProtocol.WriteData = "0F00";
                    pProtocol.MeterCmd = "001200002C0000FF04";
                    pProtocol.WriteOrAction = 2;
                    bWrite = pProtocol.Write();
                    if (bWrite)
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    else
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    }
                }
                Application.DoEvents();
                #endregion
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
            // Reached by every failure jump and, after the finish log, by normal completion.
            ExitCode:
                progressBar1.Value = 0;
                pProtocol.ResetMeter();
                btnOpen.Enabled = true;
            }
            finally
            {
                // Runs on every exit, including the early returns and exceptions, so the port is
                // closed and the cursor and both buttons are restored.
                pProtocol.ResetMeter();
                pProtocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnOpen.Enabled = true;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Steps the bar by one unless bSendImage is set. When the next value would equal Maximum,
        /// the bar first drops to 0, so with a Maximum of 500 the value cycles from 1 to 499.
        /// </summary>
        private void CommIsDoingImport()
        {
            if (!bSendImage)
            {
                if (progressBar1.Value + 1 == progressBar1.Maximum)
                {
                    progressBar1.Value = 0;
                }
                progressBar1.Value++;
            }
        }

        /// <summary>
        /// Steps the bar the same way as CommIsDoingImport; it is used while polling the meter.
        /// </summary>
        private void CommIsDoing()
        {
            if (!bSendImage)
            {
                if (progressBar1.Value + 1 == progressBar1.Maximum)
                {
                    progressBar1.Value = 0;
                }
                progressBar1.Value++;
            }
        }
        //载入镜像
        private void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Title = lang.GetLanguage("FirmwareUpgrade");
                ofd.Filter = "(*.HEX)|*.HEX";
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_LoadImgFile"));
                    this.tbPath.Text = ofd.FileName;
                    // Rows from any earlier load are dropped before parsing.
                    dgvImageData.Rows.Clear();

                    // The designer defines only No, Transferred and Address. The 256 columns "00"
                    // to "FF" and the CRC column are therefore added on the first load and kept
                    // for later ones, which puts "00" at index 3.
                    if (dgvImageData.Columns.Count <= 3)//保证列数为259列
                    {
                        progressBar1.Value = 0;
                        progressBar1.Maximum = 256;
                        for (int i = 0; i < 256; i++)
                        {
                            string str = i.ToString("X").PadLeft(2, '0');
                            dgvImageData.Columns.Add(str, str);
                            dgvImageData.Columns[str].SortMode = DataGridViewColumnSortMode.NotSortable;
                            CommIsDoingImport();
                        }
                        dgvImageData.Columns.Add("CRC", "CRC");
                        dgvImageData.Columns["CRC"].SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
                    // Repaints before the parse, which runs on the UI thread.
                    this.Refresh();
                    // readfile can leave behind rows added before its failure, so they are cleared
                    // here.
                    if (!readfile(ofd.FileName))
                    {
                        dgvImageData.Rows.Clear();
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Failed!"));
                        return;
                    }
                    this.Refresh();
                    paidFFandcrc();
                    this.tbSize.Text = Convert.ToString(dgvImageData.Rows.Count * 262);// 地址4+数据256+crc2=262
                    progressBar1.Value = 0;
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success"));
                }
            }
            catch (Exception ex)
            {
                if (dgvImageData.Rows.Count > 0)
                    dgvImageData.Rows.Clear();
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + ex.Message);
                return;
            }
        }
        //为了停止读写,写入数据需要打开文件
        private bool bSendImage = false;
        /// <summary>
        /// Stages of the write sequence, recorded in cStatus.
        /// </summary>
        private enum ComStatue
        {
            Init = 0,
            SendBag = 1,
            ActiveMD5 = 2,
            ReadMD5 = 3,
            ActiveImage = 4
        };
    }

}
