/*
 * Loads a firmware image from an Intel HEX file into a grid of 256-byte blocks and sends it to a
 * meter over a serial or RS485 link in ordered stages. Opening a file parses its records into grid
 * rows, fills unwritten bytes with FF and stores a CRC per row. Writing shakes hands with the
 * meter, then goes through initialisation, block transfer, a block-status check that resends
 * missing blocks, an action and status poll, an MD5 comparison and activation. The stage reached
 * is kept in cStatus between clicks so a later run can resume, and the Stop button sets a flag
 * that the long loops check. All work runs on the UI thread, which Application.DoEvents keeps
 * responsive for logging, progress and the Stop click.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Protocol;
using Database;



namespace PRIRALIO.BRADENOR
{
    public class FirmwareUpgrade : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Upgrade stages in the order they run. The write handler compares values with &lt;= to
        /// decide which stages to run, so reordering members changes which stages a resumed run
        /// skips.
        /// </summary>
        private enum ComStatue
        {
            Init, SendBag, CheckBag, ActiveMD5, ReadMD5, ActiveImage
        }
        #region
        /// <summary>
        /// Host form, cast to Main_BN90001 whenever a line is written to its log.
        /// </summary>
        private System.Windows.Forms.Form main;
        private Panel panel1;
        private Panel panel2;
        private Button btnWriteMeter;
        private DataGridView dgvImageData;
        private ProgressBar progressBar1;
        private Panel panel3;
        private Button btnOpen;
        private Label lbPath;
        private TextBox tbSize;
        private Label lbSize;
        private TextBox tbPath;
        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        private bool stop = false;
        private DataGridViewTextBoxColumn No;
        private DataGridViewCheckBoxColumn Transferred;
        private DataGridViewTextBoxColumn Address;
        private Button btnStop;
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Index of the last block the meter acknowledged during transfer. A run resumed at SendBag
        /// starts from this index, so that block is sent again.
        /// </summary>
        int iHaveSendBag = 0;
        /// <summary>
        /// Stage reached by the last write run. It lives on the control, not in the handler, so a
        /// later click can offer to resume from it.
        /// </summary>
        ComStatue cStatus = ComStatue.Init;        
        /// <summary>
        /// Set by the Stop button and cleared at the start of each write. It is read only in the
        /// block transfer loop and the status poll loop.
        /// </summary>
        bool bStop = false;
        
        
        /// <summary>
        /// Protocol number for the meter kind named in sys.cfg, set on load and passed to every new
        /// Protocol instance.
        /// </summary>
        private int MeterProtocol = 0;       
        /// <summary>
        /// Filled by initFF with four zero bytes followed by 256 bytes of 0xFF, the same 260-byte
        /// shape as one address-plus-data block.
        /// </summary>
        byte[] byte_FF = new byte[260];
        ulong firmware_ChekcSum = 0;
        long firmware_CheckLen = 0;
        /// <summary>
        /// True only while blocks are being sent. While it is set, the CommIsDoing helpers leave
        /// the progress bar alone because the transfer loop sets the bar to the block index itself.
        /// </summary>
        private bool bSendImage = false;
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// The canwrite flag sets only the initial enabled state of the write button.
        /// </summary>
        public FirmwareUpgrade(Main_BN90001 m,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnWriteMeter.Enabled = canwrite;
            lbPath.Text = lang.GetLanguage("ImgPath");
        }

        #region
        /// <summary>
        /// Applies localised captions to the control and its buttons and labels.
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
        /// Runs on Load. It reads the meter kind from sys.cfg to choose the protocol number,
        /// applies fonts and captions, and resets the stage so the first write starts from
        /// initialisation.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            // Turns off the cross-thread check for every control in the process, not just this
            // one.
            Control.CheckForIllegalCrossThreadCalls = false;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string meter = ini.ReadStrValue("Config", "MeterKind", "");
            this.MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(meter);
            FontSettingHelper.FontSettings(ini, this);
            GetLocalLanguage();
            cStatus = ComStatue.Init;
            
            initFF();
        }        
        /// <summary>
        /// Builds the 260-byte pattern in byte_FF. Indices 0 to 3 hold zeros and indices 4 to 259
        /// hold 0xFF.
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
        #region BytesEquals

        /// <summary>
        /// BytesEquals Input the two byte[] that need to be contrasted,if same will return True,else return False;
        /// </summary>
        /// <param name="array1">contrasted byte[]</param>
        /// <param name="array2">contrasted byte[]</param>
        /// <returns></returns>
        private bool BytesEquals(byte[] array1, byte[] array2)
        {
            // Arrays of different lengths are unequal at once. Arrays of equal length are compared
            // byte by byte and the first difference returns false, so two empty arrays count as
            // equal.
            if (array1.Length != array2.Length)

                return false;
            for (int i = 0; i < array1.Length; i++)
            {
                if (array1[i] != array2[i])
                    return false;
            }
            return true;
        }
        #endregion
        /// <summary>
        /// 补FF，计算CRC
        /// </summary>
        private void paidFFandcrc()
        {
            
            // For each grid row this builds the same 260-byte block the meter receives: the four
            // address bytes, big-endian from the Address text, followed by the 256 data bytes.
            CalculateCRC crc = new CalculateCRC();
            
            byte[] crcByte = new byte[260];
            progressBar1.Value = 0;
            // The bar's maximum is the row count, and CommIsDoingImport moves it one step per row,
            // restarting just before the maximum.
            progressBar1.Maximum = dgvImageData.Rows.Count;

            int iNoFF = 0;
            int iNoMTxd = 0;

            for (int i = 0; i < dgvImageData.Rows.Count; i++)
            {
                // The Address cell holds 8 hex digits, for example "08001200", which become the
                // bytes 08 00 12 00.
                string addr = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');
                crcByte[0] = Convert.ToByte(addr.Substring(0, 2), 16);
                crcByte[1] = Convert.ToByte(addr.Substring(2, 2), 16);
                crcByte[2] = Convert.ToByte(addr.Substring(4, 2), 16);
                crcByte[3] = Convert.ToByte(addr.Substring(6, 2), 16);
                for (int j = 0; j < 0x100; j++)
                {
                    // Byte cells are named by their offset in two uppercase hex digits; for
                    // example, j = 10 gives "A", which is padded to "0A". A cell with no data from
                    // the file is filled with "FF" here, so the grid, the CRC and the bytes sent
                    // later all agree.
                    if (dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value == null)
                    {
                        dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value = "FF";
                    }
                    crcByte[j + 4] = Convert.ToByte(dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString(), 16);
                }

                ushort result;
                // CalculateCRC runs over all 260 bytes with a start value of 0xFFFF, and the
                // result is inverted by the XOR. The CRC is stored as 4 hex digits;
                // btnWriteMeter_Click later swaps its two bytes before sending.
                result = crc.chksum_calculate(0xFFFF, crcByte, crcByte.Length);
                result ^= 0xFFFF;
                dgvImageData.Rows[i].Cells["CRC"].Value = result.ToString("X").PadLeft(4, '0');

                CommIsDoingImport();
            }
            for (int n = 0; n <= iNoMTxd - iNoFF - 2; n++)
            {
                dgvImageData.Rows.RemoveAt(iNoFF + 1);
            }
            // Numbers every row from 1 in grid order and marks each row as not yet transferred.
            for (int i = iNoFF; i < dgvImageData.Rows.Count; i++)
            {
                dgvImageData.Rows[i].Cells["No"].Value = (i + 1);
                dgvImageData.Rows[i].Cells["Transferred"].Value = false;
            }

        }
        /// <summary>
        /// Parses the HEX file into grid rows. It returns false if a data record comes before any
        /// extended address record or if any line fails to parse, and true otherwise. Each row
        /// covers one 256-byte block, and blocks between two data records are added as empty rows.
        /// </summary>
        private bool readfile(string str_file_path)
        {
            firmware_ChekcSum = 0;
            firmware_CheckLen = 0;

            // ext_addr keeps MaxValue until an extended address record is read; data records that
            // arrive before that make the load fail.
            StreamReader file = new StreamReader(str_file_path, System.Text.Encoding.GetEncoding("GB2312"));
            uint ext_addr = UInt32.MaxValue;
            uint lw_addr = 0;
            uint addr = 0;
            uint last_addr = UInt32.MaxValue;
            progressBar1.Value = 0;
            progressBar1.Maximum = 500;

            int count_line = 1;
            int row_count = 0;
            try
            {
                while (!file.EndOfStream)
                {
                    CommIsDoingImport();
                    string line_str = file.ReadLine();
                    // The line length selects the record kind, and the record type field is
                    // checked only for lines of other lengths. A 15-character line is taken as an
                    // extended address whose upper 16 bits are at offset 9, unless its type is 00
                    // (a 2-byte data record). A 43-character line is taken as a 16-byte data
                    // record. Any other line of record type 00 is taken as a shorter data record,
                    // and every other line is skipped.
                    switch (line_str.Length)
                    {
                        case 15:
                            if (line_str.Substring(7, 2) == "00")
                            {
                                goto case 43;
                            }
                            // For a 15-character record such as ":02000004080 0F2" the four hex
                            // digits from offset 9 are the upper 16 bits of the address; for
                            // example, "0800" gives 0x0800.
                            ext_addr = System.Convert.ToUInt32(line_str.Substring(9, 4), 16);
                            break;
                        case 43:
                            if (ext_addr == UInt32.MaxValue)
                            {
                                return false;
                            }
                            // Characters 3 to 6 are the record's 16-bit address. For example,
                            // ext_addr 0x0800 with lw_addr 0x1234 gives 0x08001234.
                            lw_addr = System.Convert.ToUInt32(line_str.Substring(3, 4), 16);
                            addr = ext_addr * 0x10000 + lw_addr;
                            // last_addr of MaxValue marks that no row exists yet. The first row takes
                            // the start of the data line's block, rounded down to 0x100.
                            if (last_addr == UInt32.MaxValue)
                            {
                                // The first row begins at the block holding the first data byte;
                                // for example, 0x08001234 gives a row with Address 08001200.
                                AddRow(addr / 0x100 * 0x100);
                                last_addr = addr / 0x100; //与每行第一个数据地址第9～16位一致
                            }
                            else
                            {
                                // next_addr is the block number, the address with its low 8 bits
                                // dropped; for example, 0x08001534 gives 0x080015.
                                uint next_addr = addr / 0x100; //与每行第一个数据地址第9～16位一致

                                if ((next_addr - last_addr) != 0)
                                {//添加行
                                    uint add_addr = 0;

                                    // One row is added for each block after last_addr up to
                                    // next_addr. For example, last_addr 0x080012 and next_addr
                                    // 0x080015 add rows 08001300, 08001400 and 08001500, so the
                                    // new data always goes into the last row.
                                    for (int i = 0; i < next_addr - last_addr; i++)
                                    {
                                        add_addr = (last_addr + (uint)i) * 0x100;
                                        AddRow(add_addr + 0x100);
                                    }
                                    last_addr = addr / 0x100;
                                }

                            }
                            row_count = (int)(lw_addr % 0x100) / 0x10 + 1; //数据行序号
                            // adddata always writes into the last grid row, so the row for this
                            // block must already exist at this point.
                            adddata(line_str.Trim(), ref ext_addr, row_count);
                            break;
                        default:
                            if (line_str.Length > 11 && line_str.Substring(7, 2) == "00")
                            {
                                goto case 43;
                            }
                            break;
                    }
                    count_line++;

                }
            }
            catch (Exception)
            {
                // Any parse or conversion error fails the whole load; btnOpen_Click then clears
                // the grid.
                return false;
            }
            finally
            {
                file.Dispose();
                file.Close();
            }

            ulong result;

            result = 0;
            for (long i = firmware_CheckLen; i < ((91 * 256) + 256); i++)
                result = result + 0xFF;

            firmware_ChekcSum = firmware_ChekcSum + result;

            return true;
        }
        /// <summary>
        /// Appends one grid row with its 1-based number and the block address as 8 uppercase hex
        /// digits; for example, 0x08001300 gives "08001300".
        /// </summary>
        private void AddRow(uint addr)
        {
            dgvImageData.Rows.Add();

            dgvImageData.Rows[dgvImageData.Rows.Count - 1].Cells["No"].Value = dgvImageData.Rows.Count.ToString();
            dgvImageData.Rows[dgvImageData.Rows.Count - 1].Cells["Address"].Value = addr.ToString("X8");
        }
        /// <summary>
        /// Copies one record's data bytes as hex text into the last grid row. rowCount is the
        /// 1-based 16-byte line within the block.
        /// </summary>
        private void adddata(string str_data, ref uint laddr, int rowCount)
        {
            // Only the last row is written, so readfile must add the row for this record's block
            // before calling this.
            int rowCountOut = dgvImageData.Rows.Count;
            // This takes the data hex characters after ':', the byte count, the address and the
            // type. The byte count gives the number of data bytes, and the record checksum is not read.
            int byteCount = Convert.ToInt32(str_data.Substring(1, 2), 16);
            // Characters 5 to 6 are the low byte of the record address, and the remainder after
            // dividing by 16 is the start column within the 16-byte line; for example, address
            // 0x1234 gives 4.
            int offset = Convert.ToInt32(str_data.Substring(5, 2), 16) % 0x10;
            str_data = str_data.Substring(9, byteCount * 2);

            for (int i = 0; i < byteCount; i++)
            {
                dgvImageData.Rows[rowCountOut - 1].Cells[i + offset + 3 + (rowCount - 1) * 0x10].Value = str_data.Substring(2 * i, 2);
            }
        }
        private void addrowtodgv()
        {
        }
        #endregion
        /// <summary>
        /// Runs the whole upgrade on the UI thread. The stages run in order: initialise, send all
        /// blocks, check the block bitmap and resend, send the verify action, poll the status,
        /// compare MD5 values and activate. Each stage runs only if nothing has aborted and the
        /// resume point is not past it. The finally block always resets and closes the link and
        /// re-enables the write button, including on the early returns.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            bStop = false;
            string comm = "";
            string meterno = "";
            string meterAddr = "";
            string psw = "";

            // Port, baud rate, timing and meter address all come from sys.cfg next to the
            // executable, with the defaults shown used when a key is absent.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            comm = ini.ReadStrValue("COM", "COM", "COM1");
            int nbaudrate = System.Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int nSleeppingTime = System.Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWaittingTime = System.Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = System.Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol(MeterProtocol);
            protocol.RS485 = System.Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string strPrivAddr = ini.ReadStrValue("Config", "PriAddr", "32");
            meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            psw = ini.ReadStrValue("Config", "Password", "");

            // Every reconnect below repeats this same setup on a fresh Protocol instance after
            // resetting and closing the old one, so a change to this setup has to be made in each
            // of those places too.
            protocol.SetCom(comm, nbaudrate);
            protocol.SetPara(strPrivAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
            protocol.Password = psw;
            protocol.EK = null;
            protocol.SleeppingTime = nSleeppingTime;
            protocol.WaittingTime = nWaittingTime;

            
            string str_ret = "";
            FormatData f = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake returns before btnOpen is disabled; the finally block still
                // resets the link and re-enables the write button.
                if (!protocol.ShakingHand(ref str_ret))
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(str_ret));
                    return;
                }

                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string retstr = string.Empty;

                btnOpen.Enabled = false;

                progressBar1.Value = 0;
                progressBar1.Maximum = 100;

                // Cleared before any stage runs so the progress helpers work until block sending
                // starts.
                bSendImage = false;
                if (dgvImageData.Rows.Count == 0)
                {
                    dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                    btnOpen.Enabled = true;
                    return;
                }
                // Prepares the blocks to send. strAddr_[i] holds 8 address hex digits, 512 data
                // hex digits and 4 CRC hex digits. fmByte holds the same 262 bytes per row in grid
                // order and is hashed for the MD5 comparison later.
                ArrayList fmByte = new ArrayList();
                string[] strAddr_ = new string[dgvImageData.Rows.Count];
                string strValue = string.Empty;
                for (int i = 0; i < strAddr_.Length; i++)
                {
                    strAddr_[i] = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');
                    fmByte.Add(Convert.ToByte(strAddr_[i].Substring(0, 2), 16));
                    fmByte.Add(Convert.ToByte(strAddr_[i].Substring(2, 2), 16));
                    fmByte.Add(Convert.ToByte(strAddr_[i].Substring(4, 2), 16));
                    fmByte.Add(Convert.ToByte(strAddr_[i].Substring(6, 2), 16));

                    for (int j = 0; j < 0x100; j++)
                    {
                        strValue = dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString();
                        strAddr_[i] += strValue;
                        fmByte.Add(Convert.ToByte(strValue, 16));
                    }

                    strValue = dgvImageData.Rows[i].Cells["CRC"].Value.ToString().PadLeft(4, '0');
                    // The CRC goes out low byte first; for example, "1A2B" is sent as "2B1A".
                    strValue = strValue.Substring(2, 2) + strValue.Substring(0, 2);
                    strAddr_[i] += strValue;
                    fmByte.Add(Convert.ToByte(strValue.Substring(0, 2), 16));
                    fmByte.Add(Convert.ToByte(strValue.Substring(2, 2), 16));

                }

                ComStatue startStatus = ComStatue.Init;
                // A previous run stopped partway. If the user answers Yes, the run resumes from
                // the SendBag, CheckBag, ActiveMD5 or ActiveImage stage; any other answer or stage
                // starts again from Init.
                if (cStatus != ComStatue.Init)
                {
                    if (MessageBox.Show("Last task still in progressing.\r\nAre you sure to continue from last upgrade point?\r\nSelect \"Yes\" to continue.", "make sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    {
                        switch (cStatus)
                        {
                            case ComStatue.SendBag:
                            case ComStatue.ActiveMD5:
                            case ComStatue.ActiveImage:
                            case ComStatue.CheckBag:
                                startStatus = cStatus;
                                break;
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

                bool bRet = false;
                bool bAbort = false;
                int faild = 0;

                // The initialisation stage runs only for a fresh start.
                if (startStatus == ComStatue.Init)
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Initialize"));
                    // Fixed hex prefix followed by the image size from tbSize as 8 hex digits. For
                    // example, 92 rows give 92 × 262 = 24104, which is sent as 00005E28.
                    string str_kind = "0202090A484C594444534432383506" +
                                      Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0');

                    protocol.WriteData = str_kind;
                    protocol.MeterCmd = "001200002C0000FF01";
                    protocol.WriteOrAction = 2;
                    bRet = protocol.Write();
                    if (!bRet)
                    {
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        bAbort = true;
                    }
                    else
                    {
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_CheckInit"));
                        // After a successful write this reads the status. The second and third hex
                        // characters of the reply must be "01", otherwise the run aborts.
                        protocol.MeterCmd = "001200002C0000FF0600";
                        retstr = protocol.Read();
                        if (retstr == "" || retstr == null)
                        {
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            bAbort = true;
                        }
                        else
                        {
                            System.Windows.Forms.Application.DoEvents();
                            if (retstr.Substring(2, 2) != "01")
                            {
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                bAbort = true;
                            }
                            else
                            {
                                protocol.MeterCmd = "001200002C0000FF0300";
                                retstr = protocol.Read();
                                // This reads the block bitmap. Every hex character after the first
                                // eight must be 'f', otherwise the run shows a meter type error
                                // and returns with btnOpen re-enabled.
                                if (retstr == "" || retstr == null)
                                {
                                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                    bAbort = true;
                                }
                                else if (!retstr.Substring(8).ToLower().Equals("f".PadLeft(retstr.Length - 8, 'f')))
                                {
                                    dlg.ErrorDlg(lang.GetLanguage("SelectMeterTypeError"));
                                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + ": " + lang.GetLanguage("SelectMeterTypeError") + "\r");
                                    btnOpen.Enabled = true;
                                    return;
                                }
                                else
                                {
                                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                    System.Windows.Forms.Application.DoEvents();
                                }
                            }
                        }
                    }
                }

                // Block transfer runs for a fresh start or when resuming at SendBag.
                if (!bAbort && startStatus <= ComStatue.SendBag)
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));

                    progressBar1.Value = 0;
                    progressBar1.Maximum = dgvImageData.Rows.Count + 1;

                    int f00Index = 0;
                    // Resuming at SendBag starts at the last acknowledged block; a fresh start
                    // begins at block 0.
                    if (cStatus == ComStatue.SendBag)
                    {
                        f00Index = iHaveSendBag;
                    }
                    cStatus = ComStatue.SendBag;

                    bSendImage = true;

                    faild = 0;
                    for (int i = f00Index; i < strAddr_.Length; i++)
                    {
                        if (bStop)
                        {
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                            bAbort = true;
                            break;
                        }

                        strValue = strAddr_[i];
                        // The block index as 8 hex digits is placed between two fixed hex
                        // prefixes, followed by the block's 262 bytes as hex text.
                        strValue = "020206" + i.ToString("X").PadLeft(8, '0') + "09820106" + strValue;
                        protocol.WriteData = strValue;
                        protocol.MeterCmd = "001200002C0000FF0201";
                        bRet = protocol.DlmsActionUpgrade();

                        if (!bRet)
                        {
                            // Each failure reconnects and shakes hands again. The first failure
                            // retries the same block because i-- cancels the loop increment. A
                            // second failure in a row moves on to the next block, leaving the
                            // failed one for the check stage to resend if the meter reports it
                            // missing. A third failure in a row aborts.
                            if (faild < 2)
                            {
                                protocol.ResetMeter();
                                protocol.CloseCom();
                                protocol = new Protocol.Protocol(MeterProtocol);
                                protocol.RS485 = System.Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

                                protocol.SetCom(comm, nbaudrate);
                                protocol.SetPara(strPrivAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
                                protocol.Password = psw;
                                protocol.EK = null;
                                protocol.SleeppingTime = nSleeppingTime;
                                protocol.WaittingTime = nWaittingTime;

                                if (!protocol.ShakingHand(ref str_ret))
                                {
                                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                                    dlg.ErrorDlg(lang.GetLanguage(str_ret));
                                    bAbort = true;
                                    break;
                                }
                                if (faild == 0)
                                    i--;
                                faild++;
                                continue;
                            }
                            bSendImage = false;
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            bAbort = true;
                            break;
                        }
                        else
                        {
                            // Records progress for resuming; the bar shows the block index
                            // directly because bSendImage suppresses the cycling ticks.
                            iHaveSendBag = i;
                            faild = 0;
                            progressBar1.Value = i;
                            System.Windows.Forms.Application.DoEvents();
                        }
                    }

                    // After a complete transfer the link is rebuilt with a fresh handshake before
                    // the check stage.
                    if (!bAbort)
                    {
                        bSendImage = false;
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        protocol.ResetMeter();
                        protocol.CloseCom();
                        protocol = new Protocol.Protocol(MeterProtocol);
                        protocol.RS485 = System.Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

                        protocol.SetCom(comm, nbaudrate);
                        protocol.SetPara(strPrivAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
                        protocol.Password = psw;
                        protocol.EK = null;
                        protocol.SleeppingTime = nSleeppingTime;
                        protocol.WaittingTime = nWaittingTime;

                        if (!protocol.ShakingHand(ref str_ret))
                        {
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                            dlg.ErrorDlg(lang.GetLanguage(str_ret));
                            bAbort = true;
                        }
                    }
                }

                if (!bAbort && startStatus <= ComStatue.CheckBag)
                {
                    //检查包
                    cStatus = ComStatue.CheckBag;
                    // Makes two check passes. Blocks resent in the first pass are checked again in
                    // the second, which resends any that are still missing. Each pass ends after
                    // one successful read, through the break after the bitmap is handled.
                    for (int t = 0; t < 2; t++)
                    {
                        faild = 0;
                        while (true)
                        {
                            protocol.MeterCmd = "001200002C0000FF0300";
                            retstr = protocol.Read();

                            // An empty reply reconnects and reads again, up to two more times; the
                            // third empty reply aborts. A failed handshake aborts at once.
                            if (retstr == "" || retstr == null)
                            {
                                protocol.ResetMeter();
                                protocol.CloseCom();
                                protocol = new Protocol.Protocol(MeterProtocol);
                                protocol.RS485 = System.Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

                                protocol.SetCom(comm, nbaudrate);
                                protocol.SetPara(strPrivAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
                                protocol.Password = psw;
                                protocol.EK = null;
                                protocol.SleeppingTime = nSleeppingTime;
                                protocol.WaittingTime = nWaittingTime;

                                if (!protocol.ShakingHand(ref str_ret))
                                {
                                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                                    dlg.ErrorDlg(lang.GetLanguage(str_ret));
                                    bAbort = true;
                                    break;
                                }

                                if (faild < 2)
                                {
                                    faild++;
                                    continue;
                                }
                                else
                                {
                                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                                    bAbort = true;
                                    break;
                                }
                            }
                            else
                            {
                                faild = 0;
                                System.Windows.Forms.Application.DoEvents();

                                // The reply is hex text turned into bytes. Byte 1 starts the bit
                                // count, in the form explained below.
                                byte[] byteData = new byte[retstr.Length / 2];
                                for (int i = 0; i < byteData.Length; i++)
                                {
                                    byteData[i] = Convert.ToByte(retstr.Substring(i * 2, 2), 16);
                                }

                                int cur = 0;
                                int length = 0;
                                string sLength = string.Empty;
                                int start = 0;

                                // The bit count uses a one-byte length when it is below 128.
                                // Otherwise the low 7 bits give the number of length bytes, and
                                // the bits start right after those length
                                // bytes. For example, 92 blocks give 0x5C with bits from byte 2,
                                // and 300 blocks give 0x82 0x01 0x2C with bits from byte 4.
                                if (byteData[1] < 128)
                                {
                                    sLength = Convert.ToString(byteData[1], 16).PadLeft(2, '0');
                                    start = 2;
                                }
                                else
                                {
                                    length = byteData[1] - 128;
                                    for (int m = 0; m < length; m++)
                                    {
                                        sLength += Convert.ToString(byteData[2 + m], 16).PadLeft(2, '0');
                                    }
                                    start = 2 + length;
                                }

                                cur = Convert.ToInt32(sLength, 16);

                                // The bit count must equal the number of blocks sent, otherwise
                                // the image and the meter disagree and the run aborts.
                                if (cur != strAddr_.Length)
                                {
                                    dlg.ErrorDlg("firmware error!");
                                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                                    bAbort = true;
                                    break;
                                }

                                for (int i = start; i < byteData.Length; i++)
                                {
                                    for (int j = 0; j < 8; j++)
                                    {
                                        // Bits are read from the most significant bit down, so bit
                                        // j of byte i stands for block (i - start) × 8 + j. Bits
                                        // past the block count are ignored.
                                        int rowNo = (i - start) * 8 + j;
                                        if (rowNo >= cur)
                                        {
                                            break;
                                        }
                                        byte testByte = getBit(j);
                                        // This is true when the block's bit is clear. For example,
                                        // byte 0xFB with j = 5 tests mask 4, which is clear, so
                                        // that block is resent.
                                        if (((testByte & (~byteData[i])) == testByte))
                                        {//发送
                                            string checkStr = Byte2String(byteData);

                                            strValue = strAddr_[rowNo];
                                            strValue = "020206" + rowNo.ToString("X").PadLeft(8, '0') + "09820106" + strValue;
                                            protocol.WriteData = strValue;
                                            protocol.MeterCmd = "001200002C0000FF0201";
                                            // A missing block is sent up to twice and stops at the
                                            // first success.
                                            for (int m = 0; m < 2; m++)
                                            {
                                                bRet = protocol.DlmsActionUpgrade();
                                                System.Windows.Forms.Application.DoEvents();
                                                if (bRet)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                }

                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                break;
                            }
                        }
                        // The inner break leaves only the while loop; this break also ends the
                        // pass loop after an abort.
                        if (bAbort)
                        {
                            break;
                        }
                    }
                }

                // Sends the action that starts the meter's verification; every branch leaves the
                // loop, so it is sent once. A failed write whose error text is one of the two
                // listed messages is logged as success and the run continues.
                if (!bAbort && startStatus <= ComStatue.ActiveMD5)
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveMD5"));
                    cStatus = ComStatue.ActiveMD5;
                    for (int i = 0; i < 2; i++)
                    {
                        protocol.WriteData = "0F00";
                        protocol.MeterCmd = "001200002C0000FF03";
                        protocol.WriteOrAction = 2;
                        bRet = protocol.Write();
                        if (!bRet)
                        {
                            if (protocol.ReturnErrorInfo == "Temporary failure!" || protocol.ReturnErrorInfo == "Index was outside the bounds of the array.")
                            {
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                break;
                            }
                            else
                            {
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                bAbort = true;
                                break;
                            }
                        }
                        else
                        {
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            break;
                        }
                    }
                    if (!bAbort)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }
                }

                // This stage runs for every run that has not aborted, including one resumed at
                // ActiveImage, which enters here directly.
                if (!bAbort)
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_WaitMD5"));
                    cStatus = ComStatue.ActiveImage;
                    System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
                    // The MD5 covers every block's 262 bytes (address, data and swapped CRC) in
                    // grid order, the same bytes that were sent.
                    byte[] ret = md5.ComputeHash((byte[])fmByte.ToArray(typeof(byte)));
                    faild = 0;
                    // Polls the meter state until it is ready. The whole reply after its first two
                    // hex characters must be exactly "03" for success. "00" or "04" abort and
                    // reset the stage to Init so the next run starts over. Any other value waits
                    // about two seconds and polls again. Empty replies reconnect and retry twice,
                    // as in the check stage.
                    while (true)
                    {
                        if (bStop)
                        {
                            ((Main_BN90001)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                            bAbort = true;
                            break;
                        }

                        protocol.MeterCmd = "001200002C0000FF0600";
                        retstr = protocol.Read();

                        if (retstr == "" || retstr == null)
                        {
                            protocol.ResetMeter();
                            protocol.CloseCom();
                            protocol = new Protocol.Protocol(MeterProtocol);
                            protocol.RS485 = System.Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                            protocol.SetCom(comm, nbaudrate);
                            protocol.SetPara(strPrivAddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
                            protocol.Password = psw;
                            protocol.EK = null;
                            protocol.SleeppingTime = nSleeppingTime;
                            protocol.WaittingTime = nWaittingTime;

                            if (!protocol.ShakingHand(ref str_ret))
                            {
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                                dlg.ErrorDlg(lang.GetLanguage(str_ret));
                                bAbort = true;
                                break;
                            }

                            if (faild < 2)
                            {
                                faild++;
                                continue;
                            }
                            else
                            {
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                                bAbort = true;
                                break;
                            }
                        }
                        else
                        {
                            faild = 0;
                            System.Windows.Forms.Application.DoEvents();
                            if (retstr.Substring(2) == "03")
                            {
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                break;
                            }
                            else if (retstr.Substring(2) == "00" || retstr.Substring(2) == "04")
                            {
                                cStatus = ComStatue.Init;
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                bAbort = true;
                                break;
                            }
                            else
                            {
                                CommIsDoing();
                                System.Threading.Thread.Sleep(1000);
                                CommIsDoing();
                                System.Threading.Thread.Sleep(1000);
                                CommIsDoing();
                            }

                        }
                    }

                    // Reads the meter's digest up to twice. The last 32 hex characters of the
                    // reply are taken as 16 bytes and must match the local MD5, otherwise the run
                    // aborts. Two empty replies also abort.
                    if (!bAbort)
                    {
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadingMD5"));
                        for (int i = 0; i < 2; i++)
                        {
                            protocol.MeterCmd = "001200002C0000FF0700";
                            retstr = protocol.Read();

                            System.Windows.Forms.Application.DoEvents();
                            if (!string.IsNullOrEmpty(retstr))
                            {
                                byte[] bb = new byte[16];
                                for (int k = 0; k < 16; k++)
                                {
                                    bb[k] = Convert.ToByte(retstr.Substring(retstr.Length - 32 + 2 * k, 2), 16);
                                }

                                if (!BytesEquals(ret, bb))
                                {
                                    ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                    bAbort = true;
                                    break;
                                }
                                else
                                {
                                    break;
                                }

                            }
                            else if (i == 1)
                            {
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                bAbort = true;
                            }
                        }
                    }

                    if (!bAbort)
                    {
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                        // Sends the activation action up to twice and stops at the first success.
                        // The stage returns to Init either way, so a later run starts from the
                        // beginning.
                        for (int i = 0; i < 2; i++)
                        {
                            protocol.WriteData = "0F00";
                            protocol.MeterCmd = "001200002C0000FF04";
                            protocol.WriteOrAction = 2;
                            bRet = protocol.Write();
                            if (!bRet)
                            {
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            }
                            else
                            {
                                ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                break;
                            }
                        }
                        cStatus = ComStatue.Init;
                        System.Windows.Forms.Application.DoEvents();

                        ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
                    }
                }

                // Reached only when the handler does not return early; the early returns re-enable
                // btnOpen on their own paths where needed.
                progressBar1.Value = 0;
                btnOpen.Enabled = true;
            } 
            
            finally
            {
                // Runs on every exit, including early returns and exceptions, and always leaves
                // the port closed and the write button enabled.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Byte2String   it used to convert a byte[] to a string.
        /// </summary>
        /// <param name="byteArray">byte [] waiting to be converted.</param>
        /// <returns>string that be gotten .</returns>
        public string Byte2String(byte[] byteArray)
        {
            // Produces two uppercase hex digits per byte; for example, {0x0A, 0xFF} gives "0AFF",
            // and an empty array gives "".
            string hex = "";

            for (int u = 0; u < byteArray.Length; u++)
            {
                hex += byteArray[u].ToString("X2");
            }
            return hex;
        }

        /// <summary>
        /// Maps a bit position counted from the most significant bit to its mask; for example, 0
        /// gives 128 and 7 gives 1. Any other value gives 0.
        /// </summary>
        private byte getBit(int col)
        {
            switch (col)
            {
                case 7:
                    return 1;
                case 6:
                    return 2;
                case 5:
                    return 4;
                case 4:
                    return 8;
                case 3:
                    return 16;
                case 2:
                    return 32;
                case 1:
                    return 64;
                case 0:
                    return 128;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Moves the progress bar one step during file loading, restarting before it reaches the
        /// maximum. For example, with a maximum of 500 the values run ..., 498, 499, 1, 2. It does
        /// nothing while blocks are being sent.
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
        /// Does the same cycling step as CommIsDoingImport; it is used while the status poll waits.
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
        /// <summary>
        /// Lets the user pick a .HEX file, then rebuilds the grid from it. It adds byte columns,
        /// parses the file, pads the gaps with FF, computes the CRCs and shows the image size. Any
        /// exception clears the rows and logs the message.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog OFD = new OpenFileDialog();
                OFD.Title = lang.GetLanguage("FirmwareUpgrade");
                OFD.Filter = "(*.HEX)|*.HEX";

                if (OFD.ShowDialog() == DialogResult.OK)
                {
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_LoadImgFile"));
                    tbPath.Text = OFD.FileName;
                    dgvImageData.Rows.Clear();

                    // The 256 byte columns "00" to "FF" and the CRC column are added only once,
                    // while just the three designer columns exist, so they are reused for later
                    // files.
                    if (dgvImageData.Columns.Count <= 3)
                    {
                        progressBar1.Value = 0;
                        progressBar1.Maximum = 0x100;
                        for (int i = 0; i < 0x100; i++)
                        {
                            string ss = i.ToString("X").PadLeft(2, '0');
                            dgvImageData.Columns.Add(ss, ss);
                            dgvImageData.Columns[ss].SortMode = DataGridViewColumnSortMode.NotSortable;
                            CommIsDoingImport();
                        }
                        dgvImageData.Columns.Add("CRC", "CRC");
                        dgvImageData.Columns["CRC"].SortMode = DataGridViewColumnSortMode.NotSortable;
                    }

                    this.Refresh();
                    // A failed parse clears any rows that were partly added, so the write handler
                    // finds no rows and refuses to start.
                    if (!readfile(OFD.FileName))
                    {
                        dgvImageData.Rows.Clear();
                        ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Failed!"));
                        return;
                    }

                    this.Refresh();

                    paidFFandcrc();

                    // Each block is sent as 262 bytes (0x106), so 92 rows show 24104. The text is
                    // decimal; the write handler parses it as decimal and sends it in hex.
                    tbSize.Text = Convert.ToString(dgvImageData.Rows.Count * 0x106);

                    progressBar1.Value = 0;
                    ((Main_BN90001)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success"));

                }
            }

            catch (Exception ex)
            {
                // Clears any partly loaded image so a failed load cannot be written.
                if (dgvImageData.Rows.Count > 0)
                    dgvImageData.Rows.Clear();
                ((Main_BN90001)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + ex.Message.ToString());

            }

        }

        /// <summary>
        /// Only sets the flag; because the upgrade loops call Application.DoEvents, this click can
        /// be handled while a write is running.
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
        /// Builds the layout: a top panel with the write and stop buttons, a panel with the path
        /// and size fields and the open button, the grid with No, a hidden Transferred column and
        /// Address, and a progress bar docked at the bottom. It also connects the Load and button
        /// handlers. The 256 byte columns and the CRC column are added at run time by
        /// btnOpen_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgvImageData = new System.Windows.Forms.DataGridView();
            this.No = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Transferred = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Address = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnOpen = new System.Windows.Forms.Button();
            this.lbPath = new System.Windows.Forms.Label();
            this.tbSize = new System.Windows.Forms.TextBox();
            this.lbSize = new System.Windows.Forms.Label();
            this.tbPath = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvImageData)).BeginInit();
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
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(874, 602);
            this.panel1.TabIndex = 3;
            // 
            // dgvImageData
            // 
            this.dgvImageData.AllowUserToAddRows = false;
            this.dgvImageData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.dgvImageData.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.dgvImageData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvImageData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.No,
            this.Transferred,
            this.Address});
            this.dgvImageData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvImageData.Location = new System.Drawing.Point(0, 132);
            this.dgvImageData.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dgvImageData.Name = "dgvImageData";
            this.dgvImageData.ReadOnly = true;
            this.dgvImageData.RowTemplate.Height = 23;
            this.dgvImageData.Size = new System.Drawing.Size(874, 445);
            this.dgvImageData.TabIndex = 81;
            // 
            // No
            // 
            this.No.HeaderText = "No.";
            this.No.Name = "No";
            this.No.ReadOnly = true;
            this.No.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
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
            this.Address.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Address.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Address.Width = 78;
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.progressBar1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.progressBar1.Location = new System.Drawing.Point(0, 577);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(874, 25);
            this.progressBar1.Step = 1;
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 77;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.btnOpen);
            this.panel3.Controls.Add(this.lbPath);
            this.panel3.Controls.Add(this.tbSize);
            this.panel3.Controls.Add(this.lbSize);
            this.panel3.Controls.Add(this.tbPath);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 55);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(874, 77);
            this.panel3.TabIndex = 1;
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(622, 8);
            this.btnOpen.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(99, 33);
            this.btnOpen.TabIndex = 87;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // lbPath
            // 
            this.lbPath.AutoSize = true;
            this.lbPath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbPath.Location = new System.Drawing.Point(9, 17);
            this.lbPath.Name = "lbPath";
            this.lbPath.Size = new System.Drawing.Size(77, 17);
            this.lbPath.TabIndex = 82;
            this.lbPath.Text = "Image Path:";
            // 
            // tbSize
            // 
            this.tbSize.BackColor = System.Drawing.Color.AliceBlue;
            this.tbSize.Location = new System.Drawing.Point(154, 43);
            this.tbSize.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbSize.Name = "tbSize";
            this.tbSize.ReadOnly = true;
            this.tbSize.Size = new System.Drawing.Size(135, 23);
            this.tbSize.TabIndex = 84;
            // 
            // lbSize
            // 
            this.lbSize.AutoSize = true;
            this.lbSize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbSize.Location = new System.Drawing.Point(9, 47);
            this.lbSize.Name = "lbSize";
            this.lbSize.Size = new System.Drawing.Size(107, 17);
            this.lbSize.TabIndex = 80;
            this.lbSize.Text = "Image Size(HEX):";
            // 
            // tbPath
            // 
            this.tbPath.BackColor = System.Drawing.Color.AliceBlue;
            this.tbPath.Location = new System.Drawing.Point(154, 13);
            this.tbPath.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbPath.Name = "tbPath";
            this.tbPath.Size = new System.Drawing.Size(462, 23);
            this.tbPath.TabIndex = 83;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(874, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(130, 11);
            this.btnStop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(113, 37);
            this.btnStop.TabIndex = 33;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(11, 11);
            this.btnWriteMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 37);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // FirmwareUpgrade
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FirmwareUpgrade";
            this.Size = new System.Drawing.Size(874, 602);
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvImageData)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
