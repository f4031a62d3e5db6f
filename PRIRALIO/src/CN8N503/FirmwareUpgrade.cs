/*
 * Loads a firmware image from a HEX record file into a grid of 256-byte blocks and writes it to a
 * meter through a DLMS protocol object. Opening a file parses the records into rows (readfile with
 * AddRow and adddata), then fills empty bytes with FF and adds a CRC per block (paidFFandcrc).
 * After that the grid is the only store of image data, so Open must succeed before Write. Writing
 * runs a staged sequence on the UI thread: initialise, send every block, read back a bitmap and
 * resend missing blocks, start the digest, compare MD5, then activate the image. The stage reached
 * is kept in cStatus so a later click can resume there, and bStop, set by the Stop button, is
 * polled between requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using Database;
using IniFiles;
using PRIRALIO.Properties;
using Protocol;

namespace PRIRALIO.CN8N503
{
    public class FirmwareUpgrade : UserControl
    {
        private Label lbPath;
        private TextBox tbSize;
        private Label lbSize;
        private TextBox tbPath;
        private Button btnOpen;
        private Form main;
        private Panel panel1;
        private Panel panel2;
        private Button btnWriteMeter;
        private DataGridView dgvImageData;
        private DataGridViewTextBoxColumn No;
        private DataGridViewCheckBoxColumn Transferred;
        private DataGridViewTextBoxColumn Address;
        private ProgressBar progressBar1;
        private Panel panel3;
        private Button btnStop;
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        private bool stop = false;
        private Database.DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Index of the last block the send loop got an acknowledgement for. A resumed send starts
        /// at this index, so that block is sent once more.
        /// </summary>
        private int iHaveSendBag = 0;
        /// <summary>
        /// Stage the write sequence last entered. It survives between Write clicks and is set back
        /// to Init only on load, on a declined or unmatched resume, on a 00 or 04 activation
        /// status, and after the final activation step. Any other exit leaves it set, so the next
        /// click offers to resume.
        /// </summary>
        private ComStatue cStatus = ComStatue.Init;

        /// <summary>
        /// Set by the Stop button and cleared at the start of each Write click. Only the block send
        /// loop and the activation polling loop check it, and only between requests.
        /// </summary>
        private bool bStop = false;
        /// <summary>
        /// Once initFF has run, holds four zero bytes followed by 256 bytes of 0xFF, the same
        /// 260-byte shape as an address plus one data block.
        /// </summary>
        byte[] byte_FF = new byte[260];

        /// <summary>
        /// readfile resets both, then adds 0xFF to the sum for each position from firmware_CheckLen
        /// up to 0x5C00.
        /// </summary>
        ulong firmware_ChekcSum = 0;
        long firmware_CheckLen = 0;
        /// <summary>
        /// True only while the main send loop runs. CommIsDoing and CommIsDoingImport leave the
        /// progress bar alone while it is set, so the loop's per-block progress is not overwritten.
        /// </summary>
        private bool bSendImage = false;
        private IContainer components = null;

        /// <summary>
        /// Stages of btnWriteMeter_Click, kept in cStatus. On resume, SendBag, CheckBag, ActiveMD5
        /// and ActiveImage jump to their labels; a stage with no case in that switch resets to
        /// Init.
        /// </summary>
        private enum ComStatue
        {
            Init = 0,                //初始状态
            SendBag = 1,             //发送数据包
            CheckBag = 2,            //严重数据包，补发
            ActiveMD5 = 3,           //激活digest功能
            ReadMD5 = 4,             //读digest
            ActiveImage = 5          //激活升级
        }
        /// <summary>
        /// main must be a Main_CN8N503, since every log call casts it to that type. canwrite sets
        /// whether the Write button starts enabled.
        /// </summary>
        public FirmwareUpgrade(Main_CN8N503 m,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnWriteMeter.Enabled = canwrite;
            lbPath.Text = lang.GetLanguage("ImgPath");
         
        }

        /// <summary>
        /// Sets the caption texts from the Language lookup. It is called on load, after the
        /// designer texts have been applied.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("FirmwareUpgrade");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnOpen.Text = lang.GetLanguage("Open");
            lbPath.Text = lang.GetLanguage("ImgPath");
            lbSize.Text = lang.GetLanguage("ImgSize");
        }
        /// <summary>
        /// Runs when the control loads. It turns off the cross-thread check for controls, applies
        /// the font setting read from sys.cfg in the startup folder, sets the captions and resets
        /// the stage, so a freshly loaded control never offers to resume.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            CheckForIllegalCrossThreadCalls = false;

            IniFiles.IniFiles ifs = new IniFiles.IniFiles();
            ifs.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(ifs, (UserControl)this);
            GetLocalLanguage();

            cStatus = ComStatue.Init;
            initFF();
        }
        /// <summary>
        /// Fills byte_FF with four zero bytes and then 256 bytes of 0xFF, writing every index from
        /// 0 to 259.
        /// </summary>
        private void initFF()
        {
            byte_FF[0] = 0x00;
            byte_FF[1] = 0x00;
            byte_FF[2] = 0x00;
            byte_FF[3] = 0x00;
            for (int i = 0; i < 256; i++)
            {
                byte_FF[i + 4] = 0xff;
            }
        }

        //数据块长度不一致
        private bool BytesEquals(byte[] array1, byte[] array2)
        {
            // Compares two arrays element by element and returns false at once on a length
            // mismatch. It is used to compare the locally computed MD5 with the 16 bytes read from
            // the meter.
            if (array1.Length != array2.Length)
                return false;
            for (int i = 0; i < array1.Length; i++)
            {
                if (array1[i] != array2[i])
                    return false;
            }
            return true;
        }
        //数据块补FF+CRC校验
        private void paidFFandcrc()
        {
            // Turns each grid row into a 260-byte buffer of 4 address bytes and 256 data bytes,
            // writes FF into every byte cell readfile left empty, and stores a CRC of the buffer
            // in the CRC column. One buffer serves every row, because all 260 bytes are rewritten
            // each time.
            CalculateCRC ca = new CalculateCRC();
            //补FF
            byte[] bytedata = new byte[260];
            progressBar1.Value = 0;
            progressBar1.Maximum = dgvImageData.Rows.Count;
            int EIndex = 0;
            int RemoveIndex = 0;
            for (int i = 0; i < dgvImageData.Rows.Count; i++)
            {
                // The address is read as 8 hex digits, most significant first: "08001200" gives
                // bytes 08, 00, 12, 00.
                string Addr = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');
                bytedata[0] = Convert.ToByte(Int32.Parse(Addr.Substring(0, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
                bytedata[1] = Convert.ToByte(Int32.Parse(Addr.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
                bytedata[2] = Convert.ToByte(Int32.Parse(Addr.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
                bytedata[3] = Convert.ToByte(Int32.Parse(Addr.Substring(6, 2), System.Globalization.NumberStyles.AllowHexSpecifier));
                    for (int j = 0; j < 256; j++)
                    {
                        // Byte columns are named by the two-digit uppercase hex of their index,
                        // "00" to "FF", as created in btnOpen_Click.
                        if (dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value == null)
                        {
                            dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value = "FF";
                        }
                        bytedata[j + 4] = Convert.ToByte(Int32.Parse(dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString(), System.Globalization.NumberStyles.AllowHexSpecifier));
                    }
                
                // The CRC starts from 0xFFFF over all 260 bytes and is inverted afterwards. The
                // column holds it as 4 hex digits, which btnWriteMeter_Click sends low byte first.
                ushort crcresult = ca.chksum_calculate(0xFFFF, bytedata, bytedata.Length);
                crcresult ^= 0xFFFF;
                dgvImageData.Rows[i].Cells["CRC"].Value = crcresult.ToString("X").PadLeft(4, '0');
                CommIsDoingImport();
            }
            //去除目标空间装不下的数据包
            for (int i = 0; i < EIndex - RemoveIndex - 2; i++)
            {
                dgvImageData.Rows.RemoveAt(RemoveIndex + 1);
            }
            //重新整理序号
            for (int i = RemoveIndex; i < dgvImageData.Rows.Count; i++)
            {
                // Numbers rows from 1 and clears Transferred on each one. With RemoveIndex at 0
                // this covers every row, and since EIndex is also 0, the removal loop above has a
                // bound of -2 and runs no times.
                dgvImageData.Rows[i].Cells["No"].Value = i + 1;
                dgvImageData.Rows[i].Cells["Transferred"].Value = false;
            }
        }
        private bool readfile(string str_file_path)
        {
            // Parses the HEX file line by line into grid rows. It returns false on a data record
            // that comes before any address record, or on any exception, and the caller then
            // clears the grid. Progress ticks once per line, cycling within a maximum of 500.
            firmware_ChekcSum = 0;
            firmware_CheckLen = 0;
            // Lines are read with the GB2312 encoding.
            StreamReader sr = new StreamReader(str_file_path, System.Text.Encoding.GetEncoding("GB2312"));
            // uint.MaxValue marks that no address record has been seen yet.
            uint uihigh = uint.MaxValue;
            uint uiLow = 0;
            uint uiTotal = 0;

            uint uiRowFlag = uint.MaxValue;
            progressBar1.Value = 0;
            progressBar1.Maximum = 500;
            int iline = 1;
            int iRowCount = 0;
            try
            {
                while (!sr.EndOfStream)
                {
                    CommIsDoingImport();
                    string str = sr.ReadLine();
                    //Start(:)-byte count-16 bit offset-record typ-(data)-check
                    switch (str.Length)
                    {
                        // Records are told apart by length and type. 15 characters is an address
                        // record whose four data digits give the upper address bits, unless its
                        // type is 00; any type 00 line is a data record. Other lines, such as the
                        // end record, are skipped.
                        case 15:
                            if (str.Substring(7, 2) == "00") goto case 43;
                            uihigh = Convert.ToUInt32(str.Substring(9, 4), 16);
                            break;
                        case 43:
                            // Data that comes before any address record cannot be placed, so the
                            // whole file is rejected.
                            if (uihigh == uint.MaxValue) return false;
                            // The 4-digit offset gives the low 16 bits. With high 0x0800 and
                            // offset 0x1234 the total is 0x08001234, which is in block 0x80012,
                            // whose row address is 0x08001200.
                            uiLow = Convert.ToUInt32(str.Substring(3, 4), 16);
                            uiTotal = uihigh * 0x10000 + uiLow; //Convert high and low to total address.
                            // uiRowFlag holds the block number (address / 256) of the last row
                            // added; MaxValue is taken to mean no row yet.
                            if (uiRowFlag == uint.MaxValue) //If it is the first row.
                            {
                                AddRow(uiTotal / 256 * 256);
                                uiRowFlag = uiTotal / 256;
                            }
                            else
                            {
                                // When the data falls in a later block, one row is appended for
                                // every block from the previous one up to the new one, so gaps
                                // become rows that paidFFandcrc fills with FF. Example: last block
                                // 0x11, new block 0x14 gives rows 00001200, 00001300 and 00001400.
                                // Rows are only appended and data always goes to the last row, so
                                // records must come in ascending address order to land in their
                                // own block.
                                uint uiTemp = uiTotal / 256;
                                if (uiTemp - uiRowFlag != 0)
                                {
                                    uint uiTemp1 = 0;
                                    for (int i = 0; i < (uiTemp - uiRowFlag); i++)
                                    {
                                        uiTemp1 = (uiRowFlag + (uint)i) * 256;
                                        AddRow(uiTemp1 + 256);
                                    }
                                    uiRowFlag = uiTotal / 256;
                                }
                            }
                            // Selects the 16-byte slot within the block, from 1 to 16. Address low
                            // byte 0x34 is 52; 52 / 16 = 3, plus 1 gives slot 4.
                            iRowCount = (int)(uiTotal % 256) / 16 + 1;

                            adddata(str.Trim(), ref uihigh, iRowCount);
                            break;
                        default:
                            if (str.Length > 11 && str.Substring(7, 2) == "00") goto case 43;
                            break;
                    }
                    iline = iline + 1;
                }
            }
            catch (Exception)
            {
                // Any parse error, such as a short line or a bad hex digit, rejects the whole
                // file, and the caller clears the rows already added.
                return false;
            }
            finally
            {
                sr.Dispose();
                sr.Close();
            }
            // Adds 0xFF once for each position from firmware_CheckLen up to 0x5C00. With
            // firmware_CheckLen at 0, that is 0x5C00 additions.
            ulong new_check = 0;
            for (long i = firmware_CheckLen; i < 0x5C00; i++)
                new_check += 0xFF;

            firmware_ChekcSum += new_check;
            return true;
        }
        private void AddRow(uint addr)
        {
            // Appends one empty row with the next 1-based number and the block address as 8
            // uppercase hex digits. All byte cells stay null until adddata or paidFFandcrc fill
            // them.
            dgvImageData.Rows.Add(1);

            dgvImageData.Rows[dgvImageData.Rows.Count - 1].Cells["No"].Value = dgvImageData.Rows.Count.ToString();
            dgvImageData.Rows[dgvImageData.Rows.Count - 1].Cells["Address"].Value = addr.ToString("X8");
        }
        private void adddata(string str_data, ref uint laddr, int rowCount)
        {
            int iRowNow = dgvImageData.Rows.Count;
            // Skips the 9-character header (colon, count, offset, type), takes as many bytes as
            // the count gives and drops the trailing record checksum.
            int count = Convert.ToInt32(str_data.Substring(1, 2), 16);
            // Only the last two offset digits matter, taken modulo 16 as the position within the
            // slot: offset 0x1234 gives 0x34 % 16 = 4.
            int offset = Convert.ToInt32(str_data.Substring(5, 2), 16) % 16;
            str_data = str_data.Substring(9, count * 2);
            
            for (int i = 0; i < count; i++)
            {
                // The first three columns are No, Transferred and Address, so data byte i of slot
                // s goes to column 3 + (s-1)*16 + offset + i. Example: slot 4, i 0 is column 51,
                // headed "30".
                dgvImageData.Rows[iRowNow - 1].Cells[i + offset + 3 + (rowCount - 1) * 16].Value = str_data.Substring(2 * i, 2);
            }
        }

        private void addrowtodgv()
        {

        }
        private void btnWriteMeter_Click(object sender, System.EventArgs e)
        {
           
            // Clears any earlier Stop request; bStop is not cleared anywhere else.
            bStop = false;
            //Port
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            // Serial settings come from sys.cfg, with defaults of COM1, 1200 baud, 200 ms sleep
            // and 1500 ms wait. The same values are reused for every reconnect below.
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string Port = iniFile.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            // The protocol object is replaced on each reconnect, so the finally block closes
            // whichever instance is current.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string METER_ID = iniFile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string Addr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string Password = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(Port, BaudRate);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), Addr.PadLeft(2, '0'), METER_ID);
            protocol.Password = Password;
            protocol.EK = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;
            string ReadLog = "";
            FormatData formatData = new FormatData();
            try
            {
                // All the work runs on the UI thread. The Application.DoEvents calls further down
                // let a Stop click through between requests.
                Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake returns before any data is built; the finally block still
                // resets and closes the port.
                if (!protocol.ShakingHand(ref ReadLog))
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(ReadLog));
                    return;
                }
                else
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string strResultTemp = string.Empty;
                string watt = string.Empty;
                string varihar = string.Empty;
                btnOpen.Enabled = false;
                progressBar1.Value = 0;
                progressBar1.Maximum = 100;

                bSendImage = false;
                
                // An empty grid means no image was opened, so nothing is sent.
                if (dgvImageData.Rows.Count == 0)
                {
                    dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                    btnOpen.Enabled = true;
                    return;
                }
                // 用于整体的MD5校验
                ArrayList allData = new ArrayList();
                string[] strdata = new string[dgvImageData.Rows.Count];
                string str_temp = string.Empty;
                #region Send
                // Builds each block's payload as 524 hex characters: 8 for the address, 512 for
                // the data and 4 for the CRC. That is 262 bytes, the per-row size btnOpen_Click
                // shows. allData collects the same bytes in the same order for the later MD5
                // comparison.
                for (int i = 0; i < strdata.Length; i++)
                {
                    strdata[i] = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');
                    allData.Add(Convert.ToByte(strdata[i].Substring(0, 2), 16));
                    allData.Add(Convert.ToByte(strdata[i].Substring(2, 2), 16));
                    allData.Add(Convert.ToByte(strdata[i].Substring(4, 2), 16));
                    allData.Add(Convert.ToByte(strdata[i].Substring(6, 2), 16));
                    for (int j = 0; j < 256; j++)
                    {
                        str_temp = dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString();
                        strdata[i] += str_temp;
                        allData.Add(Convert.ToByte(str_temp, 16));
                    }
                    str_temp = dgvImageData.Rows[i].Cells["CRC"].Value.ToString().PadLeft(4, '0');
                    // The CRC is swapped to low byte first: a stored "1A2B" is sent as "2B1A".
                    str_temp = str_temp.Substring(2, 2) + str_temp.Substring(0, 2);
                    strdata[i] += str_temp;
                    allData.Add(Convert.ToByte(str_temp.Substring(0, 2), 16));
                    allData.Add(Convert.ToByte(str_temp.Substring(2, 2), 16));
                }

                // A stage left set by an earlier click can be resumed. The payload is rebuilt from
                // the grid above first, so a resume sends whatever image is loaded now. Because
                // Load resets the stage, resuming only works within the same control instance.
                if (cStatus != ComStatue.Init)
                {
                    if (MessageBox.Show("Last task still in progressing.\r\nAre you sure to continue from last upgrade point?\r\nSelect \"Yes\" to continue.", "make sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    {
                        switch (cStatus)
                        {
                            case ComStatue.SendBag:         //发送数据包
                                goto sendBag;
                            case ComStatue.CheckBag:        //严重数据包，补发
                                goto CheckSendBag;
                            case ComStatue.ActiveMD5:       //激活digest功能
                                goto ActiveDigest;
                            case ComStatue.ActiveImage:     //激活升级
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

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Initialize"));
                // The initialisation payload is a fixed prefix followed by the image size in
                // tbSize as 8 hex digits. For example, 100 rows give 26200 bytes, which is 0x6658,
                // sent as 00006658.
                string strinit = "0202090A484C594444534432383506" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0');
                protocol.WriteData = strinit;
                protocol.MeterCmd = "001200002C0000FF01";
                // WriteOrAction is set to 2 before each Write call in this method.
                protocol.WriteOrAction = 2;
                bool Sstate = protocol.Write();
                if (!Sstate)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    goto EndCom;
                }
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                //检测初始化是否成功
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_CheckInit"));

                protocol.MeterCmd = "001200002C0000FF0600";
                strResultTemp = protocol.Read();
                if (strResultTemp == "" || strResultTemp == null)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    goto EndCom;
                }
                Application.DoEvents();
                // The reply's second byte, hex characters 2 and 3, must be 01 before the transfer
                // starts.
                if (strResultTemp.Substring(2, 2) != "01")
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    goto EndCom;
                }

                //检测掉电是否保存图像
                protocol.MeterCmd = "001200002C0000FF0300";
                // This status reply must be all zeros after its first 8 hex characters. Otherwise
                // the meter type is reported as wrong and the method returns without entering the
                // transfer.
                strResultTemp = protocol.Read();
                if (strResultTemp == "" || strResultTemp == null)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    goto EndCom;
                }
                if (!strResultTemp.Substring(8).ToLower().Equals("0".PadLeft(strResultTemp.Length - 8, '0')))
                {
                    dlg.ErrorDlg(lang.GetLanguage("SelectMeterTypeError"));
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + ": " + lang.GetLanguage("SelectMeterTypeError") + "\r");
                    return;
                }
                else
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                #endregion
            //upgrading
            sendBag:
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                // The progress maximum is rows + 1 and the loop sets the value to the block index,
                // so the bar never fills during sending.
                progressBar1.Value = 0;
                progressBar1.Maximum = dgvImageData.Rows.Count + 1;
                int i0 = 0;
                // A resumed send starts at the last acknowledged block instead of at 0.
                if (cStatus == ComStatue.SendBag)
                {
                    i0 = iHaveSendBag;
                }
                cStatus = ComStatue.SendBag;
                bSendImage = true;
                int retryCount = 0;
                for (int i = i0; i < strdata.Length; i++)
                {
                    if (bStop)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                        goto EndCom;
                    }
                    string MeterCmd_send = strdata[i];
                    // Each request carries the block index as 8 hex digits inside fixed framing:
                    // block 5 gives "020206" + "00000005" + "09820106" followed by the
                    // 524-character payload.
                    MeterCmd_send = "020206" + i.ToString("X").PadLeft(8, '0') + "09820106" + MeterCmd_send;
                    protocol.WriteData = MeterCmd_send;
                    protocol.MeterCmd = "001200002C0000FF0201";
                    Sstate = protocol.DlmsActionUpgrade();
                    // Only a success records progress and resets the retry count. The DoEvents
                    // call here is what lets the Stop button take effect during sending.
                    if (Sstate)
                    {
                        iHaveSendBag = i;
                        retryCount = 0;
                        progressBar1.Value = i;
                        Application.DoEvents();
                    }
                    else
                    {
                        // On failure the link is torn down and re-established with the same
                        // settings. The first failure steps i back, so the same block is retried.
                        // A second failure in a row reconnects without stepping back, so that
                        // block is passed over and left for the bitmap check. A third failure
                        // aborts. Example: block 7 fails, is retried as 7, fails again, and
                        // sending continues with block 8.
                        if (retryCount < 2)
                        {
                            protocol.ResetMeter();
                            protocol.CloseCom();

                            protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
                            protocol.SetCom(Port, BaudRate);
                            protocol.SetPara(PriAddr.PadLeft(2, '0'), Addr.PadLeft(2, '0'), METER_ID);
                            protocol.Password = Password;
                            protocol.EK = null;
                            protocol.SleeppingTime = SleeppingTime;
                            protocol.WaittingTime = WaittingTime;

                            if (!protocol.ShakingHand(ref ReadLog))
                            {
                                ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                                dlg.ErrorDlg(lang.GetLanguage(ReadLog));
                                goto EndCom;
                            }

                            if (retryCount == 0)
                                i--;
                            retryCount++;
                            continue;
                        }
                        else
                        {
                            bSendImage = false;
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            goto EndCom;
                        }
                    }
                }
                // After all blocks are sent, the link is closed, left idle for 2 seconds and
                // opened again before the bitmap is read.
                bSendImage = false;
                #region 补发
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                protocol.ResetMeter();
                protocol.CloseCom();
                Thread.Sleep(2000);
                protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
                protocol.SetCom(Port, BaudRate);
                protocol.SetPara(PriAddr.PadLeft(2, '0'), Addr.PadLeft(2, '0'), METER_ID);
                protocol.Password = Password;
                protocol.EK = null;
                protocol.SleeppingTime = SleeppingTime;
                protocol.WaittingTime = WaittingTime;

                if (!protocol.ShakingHand(ref ReadLog))
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(ReadLog));
                    goto EndCom;
                }
            //单包发送
            CheckSendBag:
                cStatus = ComStatue.CheckBag;
                // Makes two passes. Each pass reads the meter's bitmap of received blocks and
                // resends the blocks it marks as missing, so the second pass sees the result of
                // the first. The final MD5 comparison is what confirms the whole image.
                for (int if2 = 0; if2 < 2; if2++)
                {
                    retryCount = 0;
                    while (true)
                    {
                        // An empty reply triggers a reconnect and another read, up to two more
                        // attempts, before the run fails. A failed handshake ends the run at once.
                        protocol.MeterCmd = "001200002C0000FF0300";
                        strResultTemp = protocol.Read();
                        if (strResultTemp == "" || strResultTemp == null)
                        {
                            protocol.ResetMeter();
                            protocol.CloseCom();

                            protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
                            protocol.SetCom(Port, BaudRate);
                            protocol.SetPara(PriAddr.PadLeft(2, '0'), Addr.PadLeft(2, '0'), METER_ID);
                            protocol.Password = Password;
                            protocol.EK = null;
                            protocol.SleeppingTime = SleeppingTime;
                            protocol.WaittingTime = WaittingTime;
                            if (!protocol.ShakingHand(ref ReadLog))
                            {
                                ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                                dlg.ErrorDlg(lang.GetLanguage(ReadLog));
                                goto EndCom;
                            }
                            if (retryCount < 2)
                            {
                                retryCount++;
                                continue;
                            }
                            else
                            {
                                ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                                goto EndCom;
                            }
                        }
                        retryCount = 0;
                        Application.DoEvents();
                        byte[] result = new byte[strResultTemp.Length / 2];
                        for (int i = 0; i < result.Length; i++)
                        {
                            result[i] = Convert.ToByte(strResultTemp.Substring(i * 2, 2), 16);
                        }
                        //getinfo
                        int check_count = 0;
                        int dateLen = 0;
                        string dataStr = string.Empty;
                        int startindex = 0;
                        // Byte 0 of the reply is skipped and byte 1 is a length. Below 128 it is
                        // the block count itself, and the bits start at byte 2. Otherwise its low
                        // 7 bits give how many following bytes hold the count, most significant
                        // first. Example: 04 82 01 2C gives 2 count bytes, a count of 0x012C =
                        // 300, and bits from byte 4.
                        if (result[1] < 128)
                        {
                            dataStr = Convert.ToString(result[1], 16).PadLeft(2, '0');
                            startindex = 2;
                        }
                        else
                        {
                            dateLen = result[1] - 128;
                            for (int i = 0; i < dateLen; i++)
                            {
                                dataStr += Convert.ToString(result[2 + i], 16).PadLeft(2, '0');
                            }
                            startindex = 2 + dateLen;
                        }
                        // The meter's block count must equal the number of blocks loaded here, or
                        // the run stops.
                        check_count = Convert.ToInt32(dataStr, 16);
                        if (check_count != strdata.Length)
                        {
                            dlg.ErrorDlg("firmware error!");
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            goto EndCom;
                        }
                        //Checking
                        byte CheckBit1 = 0;
                        // Bits are read most significant first, one per block: bit j of the k-th
                        // bitmap byte is block k*8 + j. A clear bit means the block is missing.
                        // For example, a second bitmap byte of 0xBF has bit 1 clear, so block 9 is
                        // resent. Padding bits past the block count are ignored.
                        for (int i = startindex; i < result.Length; i++)
                        {
                            for (int j = 0; j < 8; j++)
                            {
                                int blockIndex = (i - startindex) * 8 + j;
                                if (blockIndex >= check_count)
                                    break;
                                CheckBit1 = getBit(j);
                                if ((CheckBit1 & result[i]) != CheckBit1)
                                {
                                    string strdata1 = Byte2String(result);
                                    string MeterCmd_send = strdata[blockIndex];
                                    MeterCmd_send = "020206" + blockIndex.ToString("X").PadLeft(8, '0') + "09820106" + MeterCmd_send;
                                    protocol.WriteData = MeterCmd_send;
                                    protocol.MeterCmd = "001200002C0000FF0201";
                                    int ix = 0;
                                    // A missing block is resent at most twice, stopping at the
                                    // first success. The next pass's bitmap shows whether it
                                    // arrived.
                                    for (; ix < 2; ix++)
                                    {
                                        Sstate = protocol.DlmsActionUpgrade();
                                        Application.DoEvents();
                                        if (Sstate)
                                            break;
                                    }
                                }
                            }

                        }
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                #endregion
            //active md5
            ActiveDigest:
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveMD5"));
                // Asks the meter to start computing its digest. A failed write whose error text is
                // "Temporary failure!" or the array-bounds message is accepted as success; any
                // other failure ends the run.
                cStatus = ComStatue.ActiveMD5;
                for (int i4 = 0; i4 < 2; i4++)
                {
                    protocol.WriteData = "0F00";
                    protocol.MeterCmd = "001200002C0000FF03";
                    protocol.WriteOrAction = 2;
                    Sstate = protocol.Write();
                    if (!Sstate)
                    {
                        if ((protocol.ReturnErrorInfo == "Temporary failure!") || (protocol.ReturnErrorInfo == "Index was outside the bounds of the array."))
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            break;
                        }
                        else
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            goto EndCom;
                        }
                    }
                    else
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();
            //active upgrade
            ActiveImage:
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_WaitMD5"));
                //计算MD5 被测开始激活汇总MD5值
                cStatus = ComStatue.ActiveImage;
                // The MD5 is computed over allData: 262 bytes per block in send order, including
                // the address and CRC bytes.
                MD5 md5 = MD5.Create();
                byte[] md5data = md5.ComputeHash((byte[])allData.ToArray(typeof(byte)));

                retryCount = 0;
                while (true)
                {
                    if (bStop)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                        goto EndCom;
                    }
                    // Empty replies reconnect as in the bitmap stage, with up to two more
                    // attempts.
                    protocol.MeterCmd = "001200002C0000FF0600";
                    strResultTemp = protocol.Read();
                    if (strResultTemp == "" || strResultTemp == null)
                    {
                        protocol.ResetMeter();
                        protocol.CloseCom();

                        protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                        protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
                        protocol.SetCom(Port, BaudRate);
                        protocol.SetPara(PriAddr.PadLeft(2, '0'), Addr.PadLeft(2, '0'), METER_ID);
                        protocol.Password = Password;
                        protocol.EK = null;
                        protocol.SleeppingTime = SleeppingTime;
                        protocol.WaittingTime = WaittingTime;
                        if (!protocol.ShakingHand(ref ReadLog))
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                            dlg.ErrorDlg(lang.GetLanguage(ReadLog));
                            goto EndCom;
                        }
                        if (retryCount < 2)
                        {
                            retryCount++;
                            continue;
                        }
                        else
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            goto EndCom;
                        }
                    }
                    retryCount = 0;
                    Application.DoEvents();
                    // Status 03 means ready. 00 or 04 means failure and resets the stage. Anything
                    // else waits about 2 seconds with progress ticks and polls again. Substring(2)
                    // compares everything after the first byte, so only a two-byte reply can
                    // match. The loop ends only on one of these results, on Stop, or on a failed
                    // reconnect.
                    if (strResultTemp.Substring(2) == "03")
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    else if ((strResultTemp.Substring(2) == "00") || (strResultTemp.Substring(2) == "04"))
                    {
                        cStatus = ComStatue.Init;
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        goto EndCom;
                    }
                    else
                    {
                        CommIsDoing();
                        Thread.Sleep(1000);
                        CommIsDoing();
                        Thread.Sleep(1000);
                        CommIsDoing();
                    }
                }
                //读md5
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadingMD5"));
                // If both reads come back empty, no comparison is made and the run fails.
                bool bMD5Compared = false;
                for (int i3 = 0; i3 < 2; i3++)
                {
                    protocol.MeterCmd = "001200002C0000FF0700";     //读取md5
                    strResultTemp = protocol.Read();
                    Application.DoEvents();
                    if (strResultTemp != "")
                    {
                        // The digest is taken from the last 32 hex characters of the reply, 16
                        // bytes, and must equal the local MD5 exactly or the run fails.
                        byte[] md5data1 = new byte[16];
                        for (int i = 0; i < 16; i++)
                        {
                            md5data1[i] = Convert.ToByte(strResultTemp.Substring(strResultTemp.Length - 32 + 2 * i, 2), 16);

                        }
                        //判断md5是否相等
                        if (!BytesEquals(md5data, md5data1))
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            goto EndCom;
                        }
                        bMD5Compared = true;
                        break;
                    }
                }
                if (!bMD5Compared)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    goto EndCom;
                }

                //active upgrade
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                // Sends the activation command up to twice, stopping at the first success. Whether
                // or not either attempt succeeds, execution continues to reset the stage and log
                // completion.
                for (int i4 = 0; i4 < 2; i4++)
                {
                    protocol.WriteData = "0F00";
                    protocol.MeterCmd = "001200002C0000FF04";       //激活固件
                    protocol.WriteOrAction = 2;
                    Sstate = protocol.Write();
                    if (Sstate)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                }
                cStatus = ComStatue.Init;
                Application.DoEvents();
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
            // Every failure path jumps here to reset the progress bar. Returns made earlier in the
            // try skip this step but still run the finally block.
            EndCom:
                progressBar1.Value = 0;
                btnOpen.Enabled = true;
            }
            finally
            {
                // Closes whichever protocol instance is current and restores the cursor and
                // buttons, whatever path left the try.
                protocol.ResetMeter();
                protocol.CloseCom();
                btnOpen.Enabled = true;
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /**
         * 将byte数组转换成16进制字符串
         *
         * @param byteArray
         * @return
         */
        public String Byte2String(byte[] byteArray)
        {
            // Appends each byte as two uppercase hex digits: {0x0A, 0xFF} gives "0AFF".
            String strHexStr = "";
            for (int i = 0; i < byteArray.Length; i++)
            {
                strHexStr += (byteArray[i]).ToString("X2");
            }
            return strHexStr;
        }

        /// <summary>
        /// Returns the mask for a bit counted from the most significant end: 0 gives 0x80 and 7
        /// gives 0x01. Any other value gives 0, and since 0 &amp; b is 0, such a position would
        /// never be flagged as missing.
        /// </summary>
        private static byte getBit(int col)
        {
            switch (col)
            {
                case 7: return 0x01;
                case 6: return 0x02;
                case 5: return 0x04;
                case 4: return 0x08;
                case 3: return 0x10;
                case 2: return 0x20;
                case 1: return 0x40;
                case 0: return 0x80;
                default: return 0x00;
            }
        }

        /// <summary>
        /// Advances the progress bar by one, wrapping before it reaches Maximum: with Maximum 500
        /// the value runs from 1 to 499 and then back to 1. It does nothing while bSendImage is
        /// set.
        /// </summary>
        private void CommIsDoingImport()
        {
            if (!bSendImage)
            {
                if (progressBar1.Value + 1 == progressBar1.Maximum)
                {
                    progressBar1.Value = 0;
                }
                progressBar1.Value += 1;
            }
        }
        /// <summary>
        /// Same stepping as CommIsDoingImport, used while polling the activation status.
        /// </summary>
        private void CommIsDoing()
        {
            if (!bSendImage)
            {
                if (progressBar1.Value + 1 == progressBar1.Maximum)
                {
                    progressBar1.Value = 0;
                }
                progressBar1.Value += 1;
            }
        }

        /// <summary>
        /// Lets the user pick a .HEX file, rebuilds the grid from it and sets tbSize to 262 bytes
        /// per row in decimal, the value btnWriteMeter_Click later sends as the image size. Any
        /// exception clears the rows and logs the message.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Title = lang.GetLanguage("FirmwareUpgrade");
                dlg.Filter = "(*.HEX)|*.HEX";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_LoadImgFile"));
                    tbPath.Text = dlg.FileName;
                    dgvImageData.Rows.Clear();

                    // Byte and CRC columns are added only on the first open, when just the three
                    // designer columns exist. This gives byte column k the index 3 + k and the CRC
                    // column index 259; later opens reuse these columns.
                    if (dgvImageData.Columns.Count <= 3)
                    {
                        progressBar1.Value = 0;
                        progressBar1.Maximum = 256;
                        for (int i = 0; i < 256; i++)
                        {
                            string text1 = i.ToString("X").PadLeft(2, '0');
                            dgvImageData.Columns.Add(text1, text1);
                            dgvImageData.Columns[text1].SortMode = DataGridViewColumnSortMode.NotSortable;
                            CommIsDoingImport();
                        }
                        dgvImageData.Columns.Add("CRC", "CRC");
                        dgvImageData.Columns["CRC"].SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
                    Refresh();
                    // readfile must succeed before paidFFandcrc runs, since the padding and CRC
                    // steps work on the rows it added.
                    if (!readfile(dlg.FileName))
                    {
                        dgvImageData.Rows.Clear();
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Failed!"));
                        return;
                    }
                    Refresh();
                    paidFFandcrc();
                    tbSize.Text = Convert.ToString(dgvImageData.Rows.Count * 262);
                    progressBar1.Value = 0;
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success"));
                }
            }
            catch (Exception Ex)
            {
                if (dgvImageData.Rows.Count > 0)
                    dgvImageData.Rows.Clear();
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + Ex.Message.ToString());
            }
        }

        /// <summary>
        /// Only sets bStop. The running write sees it at its next check, which comes between
        /// requests once DoEvents has processed this click.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            bStop = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The grid starts with only the No, hidden Transferred and Address
        /// columns, is read-only, and has no user-added row, so Rows.Count counts only rows added
        /// by code.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.dgvImageData = new DataGridView();
            this.No = new DataGridViewTextBoxColumn();
            this.Transferred = new DataGridViewCheckBoxColumn();
            this.Address = new DataGridViewTextBoxColumn();
            this.progressBar1 = new ProgressBar();
            this.panel3 = new Panel();
            this.btnOpen = new Button();
            this.lbPath = new Label();
            this.tbSize = new TextBox();
            this.lbSize = new Label();
            this.tbPath = new TextBox();
            this.panel2 = new Panel();
            this.btnStop = new Button();
            this.btnWriteMeter = new Button();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.dgvImageData)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgvImageData);
            this.panel1.Controls.Add(this.progressBar1);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(874, 602);
            this.panel1.TabIndex = 3;
            // 
            // dgvImageData
            // 
            this.dgvImageData.AllowUserToAddRows = false;
            this.dgvImageData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.dgvImageData.BackgroundColor = Color.AliceBlue;
            this.dgvImageData.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvImageData.Columns.AddRange(new DataGridViewColumn[] {
            this.No,
            this.Transferred,
            this.Address});
            this.dgvImageData.Dock = DockStyle.Fill;
            this.dgvImageData.Location = new Point(0, 132);
            this.dgvImageData.Margin = new Padding(3, 4, 3, 4);
            this.dgvImageData.Name = "dgvImageData";
            this.dgvImageData.ReadOnly = true;
            this.dgvImageData.RowTemplate.Height = 23;
            this.dgvImageData.Size = new Size(874, 445);
            this.dgvImageData.TabIndex = 81;
            // 
            // No
            // 
            this.No.HeaderText = "No.";
            this.No.Name = "No";
            this.No.ReadOnly = true;
            this.No.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.No.Width = 35;
            // 
            // Transferred
            // 
            this.Transferred.HeaderText = "Transferred";
            this.Transferred.Name = "Transferred";
            this.Transferred.ReadOnly = true;
            this.Transferred.Visible = false;
            this.Transferred.Width = 77;
            // 
            // Address
            // 
            this.Address.HeaderText = "  Address  ";
            this.Address.Name = "Address";
            this.Address.ReadOnly = true;
            this.Address.Resizable = DataGridViewTriState.True;
            this.Address.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Address.Width = 78;
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = DockStyle.Bottom;
            this.progressBar1.ForeColor = SystemColors.GradientActiveCaption;
            this.progressBar1.ImeMode = ImeMode.NoControl;
            this.progressBar1.Location = new Point(0, 577);
            this.progressBar1.Margin = new Padding(3, 6, 3, 6);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(874, 25);
            this.progressBar1.Step = 1;
            this.progressBar1.Style = ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 77;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.btnOpen);
            this.panel3.Controls.Add(this.lbPath);
            this.panel3.Controls.Add(this.tbSize);
            this.panel3.Controls.Add(this.lbSize);
            this.panel3.Controls.Add(this.tbPath);
            this.panel3.Dock = DockStyle.Top;
            this.panel3.Location = new Point(0, 55);
            this.panel3.Margin = new Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(874, 77);
            this.panel3.TabIndex = 1;
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new Point(622, 8);
            this.btnOpen.Margin = new Padding(3, 4, 3, 4);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new Size(99, 33);
            this.btnOpen.TabIndex = 87;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
            // 
            // lbPath
            // 
            this.lbPath.AutoSize = true;
            this.lbPath.ImeMode = ImeMode.NoControl;
            this.lbPath.Location = new Point(9, 17);
            this.lbPath.Name = "lbPath";
            this.lbPath.Size = new Size(77, 17);
            this.lbPath.TabIndex = 82;
            this.lbPath.Text = "Image Path:";
            // 
            // tbSize
            // 
            this.tbSize.BackColor = Color.AliceBlue;
            this.tbSize.Location = new Point(154, 43);
            this.tbSize.Margin = new Padding(3, 4, 3, 4);
            this.tbSize.Name = "tbSize";
            this.tbSize.ReadOnly = true;
            this.tbSize.Size = new Size(135, 23);
            this.tbSize.TabIndex = 84;
            // 
            // lbSize
            // 
            this.lbSize.AutoSize = true;
            this.lbSize.ImeMode = ImeMode.NoControl;
            this.lbSize.Location = new Point(9, 47);
            this.lbSize.Name = "lbSize";
            this.lbSize.Size = new Size(107, 17);
            this.lbSize.TabIndex = 80;
            this.lbSize.Text = "Image Size(HEX):";
            // 
            // tbPath
            // 
            this.tbPath.BackColor = Color.AliceBlue;
            this.tbPath.Location = new Point(154, 13);
            this.tbPath.Margin = new Padding(3, 4, 3, 4);
            this.tbPath.Name = "tbPath";
            this.tbPath.Size = new Size(462, 23);
            this.tbPath.TabIndex = 83;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Margin = new Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(874, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.Image = Resources.stop2;
            this.btnStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStop.Location = new Point(130, 11);
            this.btnStop.Margin = new Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(113, 37);
            this.btnStop.TabIndex = 33;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = Resources.png_1130;
            this.btnWriteMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new Point(11, 11);
            this.btnWriteMeter.Margin = new Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new Size(113, 37);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new EventHandler(this.btnWriteMeter_Click);
            // 
            // FirmwareUpgrade
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "FirmwareUpgrade";
            this.Size = new Size(874, 602);
            this.Load += new EventHandler(this.MDPara_Load);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvImageData)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
