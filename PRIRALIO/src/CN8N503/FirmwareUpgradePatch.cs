/*
 * Loads a firmware image and sends it to a meter through the Protocol class as a fixed series of
 * writes, reads and actions. btnOpen_Click picks the path by file extension. A .bin file goes
 * whole into BinFileBytes and sets bPackagePatch. A .hex file is parsed by readfile into 262-byte
 * pages (four address bytes, 256 data bytes and a CRC) held in the hidden grid dgvImageData, and
 * paidFFandcrc completes each page. btnWriteMeter_Click then runs upgradePatch or
 * upgradeFullFirmware; each enables the transfer, reads the block size, initialises, sends blocks,
 * resends the ones the meter reports missing, starts verification, polls its status, compares an
 * MD5 and activates. Everything runs on the UI thread; Application.DoEvents lets btnStop_Click set
 * bStop mid-run, and cStatus with iHaveSendBag lets a broken full transfer resume.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Protocol;
using Database;
using System.IO.Ports;
using System.Security.Cryptography;
using System.IO;

namespace PRIRALIO.CN8N503
{
    public partial class FirmwareUpgradePatch : UserControl
    {
        /// <summary>
        /// Declared as Form, but the constructor only accepts a Main_CN8N503, and every log call
        /// casts it back to that type to reach WriteLogInRichedit.
        /// </summary>
        Form main;

        /// <summary>
        /// Whole content of the last accepted .bin file. ReadBinFile sets it to null when the
        /// header test rejects the file, and upgradePatch refuses to start while it is null or
        /// empty. Its MD5 is the value the digest read back from the meter must match.
        /// </summary>
        byte[] BinFileBytes;
        /// <summary>
        /// Source of every caption, log line and dialog text, looked up by key; the same key
        /// strings recur across all upgrade methods.
        /// </summary>
        Language lang = new Language();
        FormatData format = new FormatData();
        /// <summary>
        /// Shows error dialogs for handshake failures, a missing image and a page-count mismatch;
        /// texts come from lang, apart from the fixed "firmware error!".
        /// </summary>
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of each upgrade method; the loops in these methods test bStop, not
        /// this flag.
        /// </summary>
        bool stop = false;
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Index of the last page the meter accepted in the full-firmware page loop. When cStatus
        /// is still SendBag at the start of the next full upgrade, sending restarts at this index,
        /// so that page is sent a second time before the rest follow.
        /// </summary>
        int iHaveSendBag = 0;
        /// <summary>
        /// Progress marker that survives between runs. The full-firmware methods read it only to
        /// test for SendBag at the start of their page loop. It stays SendBag when that loop exits
        /// early, and later steps move it to CheckBag, ActiveMD5 or back to Init.
        /// </summary>
        ComStatue cStatus = ComStatue.Init;
        /// <summary>
        /// Set by btnStop_Click and cleared when an upgrade starts. The sending, resending and
        /// verification-polling loops test it. Those loops call Application.DoEvents, so the Stop
        /// click can be handled while the run holds the UI thread.
        /// </summary>
        bool bStop = false;
        /// <summary>
        /// Byte length of the last .bin file read. upgradePatch divides it by the meter's block
        /// size to get the block count, so it must describe the same file as BinFileBytes.
        /// </summary>
        int BinFileSize = 0;

        /// <summary>
        /// Has the same 260-byte shape as the buffer paidFFandcrc feeds to the CRC: four leading
        /// bytes followed by 256 data bytes.
        /// </summary>
        byte[] byte_FF = new byte[260];
        /// <summary>
        /// Values stored in cStatus. Init is set on load and when verification reports a failed
        /// state. SendBag marks a full page transfer in progress; CheckBag and ActiveMD5 mark the
        /// later steps.
        /// </summary>
        private enum ComStatue
        {
            Init,
            SendBag,
            CheckBag,
            ActiveMD5,
            ReadMD5,
            ActiveImage
        }

        /// <summary>
        /// readfile and ReadBinFile reset both fields at the start of every load; readfile then
        /// adds a fixed fill sum to the checksum.
        /// </summary>
        ulong firmware_ChekcSum = 0;
        long firmware_CheckLen = 0;
        /// <summary>
        /// Set just before the full-firmware page loop and cleared after it or on a send failure.
        /// While it is true, CommIsDoing and CommIsDoingImport leave the bar alone, so the loop's
        /// own progressBar1.Value = i is not overwritten.
        /// </summary>
        private bool bSendImage = false;
        /// <summary>
        /// Chooses the upgrade path and gates export. btnOpen_Click sets it true after a .bin file
        /// is accepted and false after a .hex file parses. A rejected .bin file or a failed .hex
        /// parse leaves the previous value in place.
        /// </summary>
        private bool bPackagePatch = false;

        /// <summary>
        /// Keeps the owning form for logging, and enables writing only when canwrite is true. The
        /// remaining captions are set later, in MDPara_Load through GetLocalLanguage.
        /// </summary>
        public FirmwareUpgradePatch(Main_CN8N503 m,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnWriteMeter.Enabled = canwrite;
            lbPath.Text = lang.GetLanguage("ImgPath");
        }

        /// <summary>
        /// Replaces the designer captions, including the write button's original text, with texts
        /// looked up in lang by key. It runs once, from MDPara_Load.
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
        /// Load handler. It applies font settings from sys.cfg in the startup folder, turns off the
        /// cross-thread check, sets captions, resets cStatus to Init and fills byte_FF. Resetting
        /// cStatus here means a freshly loaded control never resumes an earlier page transfer.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(iniFile, this);

            // This is a static switch, so it turns off the cross-thread control-access check for
            // every control in the process, not only for this one.
            Control.CheckForIllegalCrossThreadCalls = false;
            GetLocalLanguage();
            cStatus = ComStatue.Init;
            initFF();

            // AddDays(1) runs before the time is fixed, so month and year rollover is already
            // handled. The picker then defaults to 01:08:00 on the following day.
            DateTime dt = DateTime.Now.AddDays(1);
            dtTimeActive.Value = new DateTime(dt.Year,dt.Month,dt.Day,1,8,0);
        }

        /// <summary>
        /// Writes four zero bytes and then 256 bytes of 0xFF, which is the layout paidFFandcrc
        /// gives crcByte.
        /// </summary>
        private void initFF()
        {
            byte_FF[0] = 0x00;
            byte_FF[1] = 0x00;
            byte_FF[2] = 0x00;
            byte_FF[3] = 0x00;
            // Indices 4 to 259 receive 0xFF, which fills all 260 slots exactly (4 + 256 = 260).
            for (int i = 0; i < 256; i++)
            {
                byte_FF[4 + i] = 0xFF;
            }
        }

        /// <summary>
        /// Compares the lengths first, so arrays of different sizes are unequal without any byte
        /// scan, then stops at the first differing byte. Used to compare the local MD5 with the 16
        /// bytes read back from the meter. A null argument throws, and the caller's catch block
        /// receives the exception.
        /// </summary>
        private bool BytesEquals(byte[] array1,byte[] array2)
        {
            if (array1.Length != array2.Length) return false;
            for (int i = 0; i < array1.Length; i++) if (array1[i] != array2[i])  return false; else;
            return true;
        }

        /// <summary>
        /// Runs after readfile. For each grid row it turns Address into four bytes, writes FF into
        /// every empty data cell, and runs the CRC over those 260 bytes. The result goes into the
        /// CRC column as four hex digits. It then renumbers the rows and sets Transferred to false.
        /// </summary>
        private void paidFFandcrc()
        {
            CalculateCRC crc = new CalculateCRC();
            byte[] crcByte = new byte[260];
            progressBar1.Value = 0;
            // One bar step per row. CommIsDoingImport wraps the value before it reaches Maximum.
            progressBar1.Maximum = dgvImageData.Rows.Count;
            int FFStart = 0;
            int FFEnd = 0;

            for (int i = 0; i < dgvImageData.Rows.Count; i++)
            {
                // AddRow writes addresses with X8, so the PadLeft only matters for shorter text.
                // Bytes are taken most significant first: 0001F500 gives 00 01 F5 00.
                string addr = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');
                crcByte[0] = (byte)Convert.ToInt32(addr.Substring(0, 2), 16);
                crcByte[1] = (byte)Convert.ToInt32(addr.Substring(2, 2), 16);
                crcByte[2] = (byte)Convert.ToInt32(addr.Substring(4, 2), 16);
                crcByte[3] = (byte)Convert.ToInt32(addr.Substring(6, 2), 16);
                for (int j = 0; j < 256; j++)
                {
                    // Data columns are named 00 to FF, so j = 10 looks up column 0A. Bytes that no
                    // HEX line covered are still null and become FF here. The CRC, the transfer
                    // and the export therefore all see FF for unwritten bytes.
                    if (dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value == null)
                    {
                        dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value = "FF";
                    }
                    crcByte[4 + j] = (byte)Convert.ToInt32(dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString(), 16);
                }
                // The CRC covers the address bytes as well as the data, so two pages with equal
                // data but different addresses get different CRCs.
                ushort crc16Result = crc.chksum_calculate(65535, crcByte, crcByte.Length);
                // The result is inverted: a raw value of 0x1234 is stored as EDCB. Padding to four
                // digits keeps leading zeros, so 0xAB is stored as 00AB.
                crc16Result ^= 0xFFFF;
                dgvImageData.Rows[i].Cells["CRC"].Value = crc16Result.ToString("X").PadLeft(4, '0');
                // Steps the bar once per row; the wrap inside CommIsDoingImport keeps the value
                // below Maximum.
                CommIsDoingImport();
            }
            // FFStart and FFEnd are both zero, so the loop limit is -1 and no row is removed.
            for (int i = 0; i < FFEnd - FFStart - 1; i++)
            {
                dgvImageData.Rows.RemoveAt(FFStart + 1);
            }
            // Numbering starts at FFStart, which is zero, so every row gets No = index + 1 and
            // Transferred = false.
            for (int i = FFStart; i < dgvImageData.Rows.Count; i++)
            {
                dgvImageData.Rows[i].Cells["No"].Value = (i + 1);
                dgvImageData.Rows[i].Cells["Transferred"].Value = false;
            }
        }

        /// <summary>
        /// Parses Intel HEX lines by length and record type. A 15-character line is an extended
        /// address record unless its type is 00, and any type 00 line is a data record. Every
        /// other line is skipped.
        /// </summary>
        private bool readfile(string str_file_path)
        {
            // Both fields are cleared before parsing, so a second load does not add to the sums of
            // the first.
            firmware_ChekcSum = 0;
            firmware_CheckLen = 0;
            // GB2312 keeps ASCII bytes as they are, so the hex records read the same as they would
            // in ASCII.
            StreamReader sr = new StreamReader(str_file_path, Encoding.GetEncoding("GB2312"));
            int line_idx = 1;
            string str_row;
            // Holds the upper 16 address bits from the last extended-address line. It starts at
            // 0xFFFFFFFF as a marker, so a data line met before any extended-address line ends the
            // parse with false.
            uint hbyter = 0xffffffff;

            uint laddr = 0;
            // curaddr is the 256-byte page number of the last grid row; laddr is the full address
            // of the current data line.
            uint curaddr = 0;
            int row;

            progressBar1.Value = 0;
            // The line count is unknown, so the bar gets a fixed range of 500. CommIsDoingImport
            // cycles it from 1 up to 499 and then back to 1.
            progressBar1.Maximum = 500;
            try
            {
                while (!sr.EndOfStream)
                {
                    CommIsDoingImport();
                    str_row = sr.ReadLine();
                    // 43 characters means ':' plus 8 header characters plus 32 data characters
                    // plus 2 checksum characters. Data lines of other lengths are sent to the same
                    // handling by their record type.
                    switch (str_row.Length)
                    {
                        // The type field is at characters 7–8 and the upper address at 9–12. For
                        // the line in the comment, the type is 04 and hbyter becomes 0x0001. A
                        // line of this length with any other non-00 type also sets hbyter. A
                        // 15-character type 00 line carries data and is handled as data.
                        case 15:   //:020000040001F9  获取高16字节的地址。0x0001
                            if (str_row.Substring(7, 2) == "00") goto case 43;
                            hbyter = Convert.ToUInt32(str_row.Substring(9, 4), 16);
                            break;
                        // Every 43-character line is treated as data, whatever its type field
                        // says. The 16-bit address sits at characters 3–6.
                        case 43:  //:10F56000016B10005342FF002176 获取行码
                            // The marker test in action: without an earlier extended-address line,
                            // the whole file is rejected.
                            if (hbyter == 0xffffffff) return false;
                            string str_addr = str_row.Substring(3, 4);
                            uint t = Convert.ToUInt32(str_addr, 16);
                            // For :10F56000… after hbyter 1, t = 0xF560 and laddr = 1 × 65536 +
                            // 0xF560 = 0x1F560.
                            laddr = hbyter * 65536 + t;
                           
                            // An empty grid means no row exists yet. The first data line opens a
                            // row at the start of its 256-byte page.
                            if (dgvImageData.Rows.Count == 0)
                            {
                                // With laddr 0x1F560, this opens a row at 0x1F500 and sets curaddr
                                // to 0x1F5.
                                AddRow(laddr / 256 * 256);
                                curaddr = laddr / 256;
                            }
                            else
                            {
                                // When the page changes, one row is added for each page from
                                // curaddr + 1 up to the new page. Pages that no line touches still
                                // get a row, which paidFFandcrc later fills with FF. Going from
                                // page 0x1F5 to laddr 0x1F700 adds two rows, 0001F600 and
                                // 0001F700. The subtraction is unsigned, so the addresses must not
                                // drop below the current page.
                                uint tmpcur = laddr / 256;
                                if (tmpcur - curaddr != 0)
                                {
                                    uint tmp = 0;
                                    for (int n = 0; n < tmpcur - curaddr; n++)
                                    {
                                        tmp = (uint)((curaddr + n) * 256);
                                        // (curaddr + n) × 256 + 0x100 is the start of page curaddr
                                        // + n + 1, so the last row added is the new line's own
                                        // page.
                                        AddRow(tmp + 0x0100);
                                    }
                                    curaddr = laddr / 256;
                                }
                            }

                            // Slot within the page, 1 to 16, one per 16 bytes. For t = 0xF560,
                            // 0x60 / 16 + 1 = 7.
                            row = (Int32)(t % 256) / 16 + 1;
                            // Trim strips surrounding spaces so the fixed character offsets in
                            // adddata start at the colon.
                            adddata(str_row.Trim(), ref hbyter, row);
                            break;
                        default:
                            // Lines of other lengths, such as a short last data line, count as
                            // data when they are longer than 11 characters and have type 00. The
                            // end-of-file record :00000001FF is exactly 11 characters long and
                            // falls through.
                            if (str_row.Length > 11 && str_row.Substring(7, 2) == "00") goto case 43;
                            break;
                    }

                    line_idx++;
                }
            }
            catch (Exception ex)
            {
                // Any parse error ends the load here: a non-hex character, a line too short for
                // its count, or a column index past the grid's end. btnOpen_Click then clears the
                // rows.
                return false;
            }
            finally
            {
                sr.Dispose();
                sr.Close();
            }

            ulong mFill = 0;

            // Adds 0xFF for every position from firmware_CheckLen up to 23552. Within this code
            // firmware_CheckLen is only ever set to zero, so the sum is 23552 × 255 = 6,005,760.
            for (long FFIndex = firmware_CheckLen; FFIndex < 23552; FFIndex++)
                mFill += (ulong)0xFF;

            firmware_ChekcSum += mFill;

            // Reaching here only means every line parsed; the grid rows still need paidFFandcrc
            // before they can be sent.
            return true;
        }

        /// <summary>
        /// Appends one row, numbers it by the new row count and writes the page start as eight
        /// uppercase hex digits, e.g. 0x1F500 as 0001F500. Its data cells stay null until adddata
        /// or paidFFandcrc fills them.
        /// </summary>
        private void AddRow(uint addr)
        {
            dgvImageData.Rows.Add(1);
            dgvImageData.Rows[dgvImageData.Rows.Count - 1].Cells["No"].Value = dgvImageData.Rows.Count.ToString();
            dgvImageData.Rows[dgvImageData.Rows.Count - 1].Cells["Address"].Value = addr.ToString("X8");
        }

        /// <summary>
        /// Copies the data bytes of one HEX line, as many as its count field gives, into the last row. The
        /// first three grid columns are No, Transferred and Address, so byte n of the page is
        /// column n + 3. Slot 7, byte 0 is column 99, the "60" column.
        /// </summary>
        private void adddata(string str_data,ref uint laddr,int rowCount)
        {
            // Data always goes into the last row, which readfile has just made the line's own
            // page.
            int rows = dgvImageData.Rows.Count;
            // The count field (characters 1–2) sets how many bytes are copied: 0x10 gives 16.
            int count = Convert.ToInt32(str_data.Substring(1, 2), 16);
            // The address's low hex digit (character 6) is the start offset within the 16-byte
            // slot: 0x60 % 16 = 0.
            int offset = Convert.ToInt32(str_data.Substring(5, 2), 16) % 16;
            // The data starts at character 9; a line shorter than 9 + 2 × count throws here.
            str_data = str_data.Substring(9, count * 2);
            for (int i = 0; i < count; i++)
            {
                // Byte i lands in column i + offset + 3 + (slot − 1) × 16. For slot 7 with offset
                // 0, byte 0 goes to column 99. A line that runs past its slot spills into the next
                // slot's columns; one that runs past slot 16 would reach the CRC column.
                dgvImageData.Rows[rows - 1].Cells[i + offset + 3 + (rowCount - 1) * 16].Value = str_data.Substring(2 * i, 2);
            }
        }

        private void addrowtodgv()
        {
        }

        /// <summary>
        /// Follows whatever btnOpen_Click loaded last: the byte-array flow for a .bin file, the
        /// grid flow for a .hex file. With nothing loaded, bPackagePatch is false and
        /// upgradeFullFirmware reports the empty grid after its handshake.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (bPackagePatch)
                upgradePatch();
            else
                upgradeFullFirmware();
        }

        /// <summary>
        /// Runs the same sequence as upgradePatch, with two differences. It expects BinFileBytes to
        /// be non-null, since the Length test runs before the try block. It also goes from the
        /// verification poll straight to activation, with no step that reads back and compares the
        /// meter's MD5.
        /// </summary>
        private void upgradePatch_bak()
        {
            // This test runs outside the try, so nothing is disabled yet and the finally block is
            // not involved.
            if (BinFileBytes.Length == 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                return;
            }

            bStop = false;
            #region 传入参数
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Port, baud rate, delays, addresses and password come from sys.cfg. Missing keys fall
            // back to COM1, 1200 baud, 200 and 1500 for the two timings, and 17 for the primary
            // address. A non-numeric value throws here, before the try, and leaves the controls as
            // they were.
            string sCom = iniFile.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));      
            uint LoopStripNums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            // A new Protocol object is created for each run, and every setting below is applied to
            // it before the handshake.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False")); //传入参数
            string strMerterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string strAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = iniFile.ReadStrValue("Config", "Password", "");
            #endregion

            // The addresses are padded to at least two characters, so a PriAddr of 5 is passed as
            // 05.
            protocol.SetCom(sCom, baudRate);
            protocol.SetPara(strAddr.PadLeft(2,'0'), strMeterAddr.PadLeft(2,'0'), strMerterNo);
            protocol.Password = strPassword;
            protocol.EK = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;

            string strError = "";
            FormatData fmData = new FormatData();
            try
            {
                // Inputs are disabled for the whole run and restored only in the finally block.
                // Every return inside the try block therefore re-enables them.
                btnOpen.Enabled = false;
                btnWriteMeter.Enabled = false;
                groupBox1.Enabled = false;
                groupBox2.Enabled = false;
                groupBox3.Enabled = false;
                this.Cursor = Cursors.WaitCursor;


                #region 连接电表
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake logs the protocol's error text, shows the translated strError
                // and returns. The finally block still resets and closes the port.
                if (!protocol.ShakingHand(ref strError))
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strError));
                    return;
                }
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                string sAll = string.Empty;
                string sChecksum = string.Empty;
                string sResponse = string.Empty;

                progressBar1.Value = 0;
                progressBar1.Maximum = 100;

                // bSendImage stays false throughout this path, so CommIsDoing keeps stepping the
                // bar during the verification poll.
                bSendImage = false;

                ArrayList bytesList;

                #region 允许升级
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                // Step one writes 0301 with WriteOrAction 1. WriteOrAction is set before every
                // Write in this method: 1 for this step and for the scheduled activation, 2 for
                // the initialise, verify and immediate-activate steps.
                protocol.WriteData = "0301";
                protocol.MeterCmd = "001200002C0001FF0500";
                protocol.WriteOrAction = 1;
                bool bSuccessOfFirmwareUpgrade = protocol.Write();
                if (!bSuccessOfFirmwareUpgrade)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                // The sequence runs inside the click handler, so these DoEvents calls let the log
                // repaint and a Stop click be handled between steps.
                Application.DoEvents();
                #endregion

                #region 读块大小

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadBlockSize"));
                protocol.MeterCmd = "001200002C0001FF0200";
                // A null or empty reply counts as failure; any other reply is passed on to be
                // parsed.
                sResponse = protocol.Read();
                if (sResponse == "" || sResponse == null)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                // The value GetDetailData_DLMS extracts is parsed as a decimal integer and sets
                // how the image is split. A zero block size makes the later division throw, and
                // the catch logs it.
                int imgblocksize = Convert.ToInt32(fmData.GetDetailData_DLMS(sResponse));
                txtimage_block_size.Text = imgblocksize.ToString();
                Application.DoEvents();
                #endregion


                #region 初始化
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Initialize"));
                // md5buf is the digest of the whole .bin image as loaded.
                MD5 md5data = MD5.Create();
                byte[] md5buf = md5data.ComputeHash(BinFileBytes);
                // The initialise data is built from a fixed identifier text, led by 0A, its
                // ten-character length, and the tbSize value as eight hex digits: 23580 is sent as
                // 00005C1C.
                string sSendAll = "0202090A" + fmData.AscToStrHex("CN8N503-01") + "06" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0');
                protocol.WriteData = sSendAll;
                protocol.MeterCmd = "001200002C0001FF01";
                protocol.WriteOrAction = 2;

                 bSuccessOfFirmwareUpgrade= protocol.Write();

                if (!bSuccessOfFirmwareUpgrade)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();

                #endregion

                #region 检查初始化状态是否为1
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_CheckInit"));
                protocol.MeterCmd = "001200002C0001FF0600";
                sResponse = protocol.Read();
                if (sResponse == "" || sResponse == null)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();

                // The text box shows the extracted value; the pass/fail test below reads raw
                // characters instead.
                string result = fmData.GetDetailData_DLMS(sResponse);
                switch (result)
                {
                    case "0":
                        txtStatus.Text = "0：not initiated";
                        break;
                    case "1":
                        txtStatus.Text = "1: Initiated";
                        break;
                    case "2":
                        txtStatus.Text = "2: Verification Initiated";
                        break;
                    case "3":
                        txtStatus.Text = "3: Verification Successful";
                        break;
                    case "4":
                        txtStatus.Text = "4: Verification Failed";
                        break;
                    case "5":
                        txtStatus.Text = "5: Activation Initiated";
                        break;
                    case "6":
                        txtStatus.Text = "6: Activation Successful";
                        break;
                    case "7":
                        txtStatus.Text = "7: Activation Failed";
                        break;
                    default:
                        break;
                }

                // Characters 2–3 of the raw reply must be 01, the value shown as "1: Initiated".
                // Any other status is displayed and then ends the run.
                if (sResponse.Substring(2, 2) != "01")
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();
                #endregion

                #region 发送固件

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                progressBar1.Value = 0;
                // The block count rounds up. A 1000-byte image with 192-byte blocks gives 1000 /
                // 192 = 5 remainder 40, so 6 blocks, the last one carrying 40 bytes.
                int blocks = BinFileSize / imgblocksize;
                if (BinFileSize % imgblocksize != 0) blocks++;
                progressBar1.Maximum = blocks;
                string strnum;
                int len;
                for (int i = 0; i < blocks; i++)
                {
                    // The Stop test sits at the top of each pass, so the block in flight always
                    // completes first.
                    if (bStop)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                        return;
                    }

                     sResponse = CopyBytesToString(BinFileBytes, i * imgblocksize, imgblocksize);
                    // CopyBytesToString gives two hex characters per byte, so 512 characters means
                    // 256 bytes. The length form follows from that: 256 bytes or more gives 82 and
                    // four digits, 128–255 gives 81 and two, below 128 a single byte. So 192 bytes
                    // gives 81C0, 40 gives 28 and 256 gives 820100.
                    if (sResponse.Length >= 512)
                    {
                        strnum = "82";
                        len = sResponse.Length / 2;
                        strnum  += len.ToString("X4");
                    }
                    else if (sResponse.Length >= 256)
                    {
                        strnum = "81";
                        len = sResponse.Length / 2;
                        strnum  += len.ToString("X2");
                    }
                    else
                    {
                        len = sResponse.Length / 2;
                        strnum =  len.ToString("X2");
                    }
                    // Frame: 020206, the block index as eight hex digits, 09, the length form,
                    // then the data. Block 5 is sent with index 00000005.
                    sResponse = "020206" + i.ToString("X").PadLeft(8, '0') + "09" + strnum + sResponse;

                    protocol.WriteData = sResponse;
                    protocol.MeterCmd = "001200002C0001FF0201";
                    if (!protocol.DlmsActionUpgrade())
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    // The bar reaches blocks − 1 at most, so it stays within the Maximum that was
                    // set from blocks.
                    progressBar1.Value = i;
                    Application.DoEvents();
                }
                bSendImage = false;
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                #endregion

                // The patch path never reads cStatus back, so a broken block transfer here always
                // restarts from block 0.
                cStatus = ComStatue.CheckBag;

                #region 检查传送情况
                int iTimesOfRetry = 0;

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ImageTransferred"));
                // Reads the meter's received-block bitmap and resends the gaps until a read
                // reports none missing or the retry limit is reached.
                while (true)
                {
                    protocol.MeterCmd = "001200002C0001FF0300";
                    sResponse = protocol.Read();
                    // Only an empty string ends the loop here. A null reply reaches Substring and
                    // throws, and the catch logs it.
                    if (sResponse == "")
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    int[] loseBags = new int[500];
                    // The first byte of the reply is dropped before the length form is read.
                    sResponse = sResponse.Substring(2);
                    int label;
                    // 81 means one count byte follows, 82 means two, and any other value is the
                    // count itself. label is the number of bits, one per block, that the bitmap
                    // carries.
                    if (sResponse.Substring(0, 2) == "81")
                    {
                        label = Convert.ToByte(sResponse.Substring(2, 2), 16);
                        sResponse = sResponse.Substring(4);
                    }
                    else if (sResponse.Substring(0, 2) == "82")
                    {
                        label = Convert.ToUInt16(sResponse.Substring(2, 4), 16);
                        sResponse = sResponse.Substring(6);
                    }
                    else
                    {
                        label = Convert.ToByte(sResponse.Substring(0, 2), 16);
                        sResponse = sResponse.Substring(2);
                    }
                    int lose_counter = 0;
                    // Bits are read most significant first, because the binary string is padded to
                    // eight characters. With label 10 and bitmap FF 40, block 8 (the first bit of
                    // the second byte, 0) is missing, block 9 is present, and the scan stops at
                    // bit 10.
                    for (int k = 0; k < sResponse.Length / 2; k++)
                    {
                        string strResp = sResponse.Substring(2 * k, 2);
                        strResp = Convert.ToString(Convert.ToByte(strResp, 16), 2).PadLeft(8, '0');
                        for (int l = 0; l < 8; l++)
                        {
                            // Padding bits past label are ignored, so a partly used last byte does
                            // not report blocks that do not exist.
                            if (k * 8 + l >= label) break;
                            if (strResp.Substring(l, 1) == "0")
                            {
                                loseBags[lose_counter] = k * 8 + l;
                                lose_counter++;
                            }
                        }
                    }
                    // Counts bitmap reads. Gaps are resent after the first and second reads. If
                    // the third read still shows any gap the run fails, and a read with no gaps
                    // ends the loop.
                    iTimesOfRetry++;

                    //添加有丢包情况的处理
                    if (lose_counter != 0)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, "Transfer missing blocks: " + lose_counter + "\r");
                        if (iTimesOfRetry >= 3)
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                    }

                    //检查到有丢的包，重发
                    progressBar1.Value = 0;
                    // With no gaps the Maximum becomes 0 and the resend loop does not run.
                    progressBar1.Maximum = lose_counter;
                    for (int j = 0; j < lose_counter; j++)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, string.Format("Write transfer missing blocks: {0}...", loseBags[j]));
                        // Resent blocks use the same offsets as the first pass. An index past the
                        // end of the image gives an empty string and a length byte of 00.
                        sResponse = CopyBytesToString(BinFileBytes, loseBags[j] * imgblocksize, imgblocksize);
                        if (bStop)
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                            return;
                        }
                        if (sResponse.Length >= 512)
                        {
                            strnum = "82";
                            len = sResponse.Length / 2;
                            strnum += len.ToString("X4");
                        }
                        else if (sResponse.Length >= 256)
                        {
                            strnum = "81";
                            len = sResponse.Length / 2;
                            strnum += len.ToString("X2");
                        }
                        else
                        {
                            len = sResponse.Length / 2;
                            strnum = len.ToString("X2");
                        }
                        sResponse = "020206" + loseBags[j].ToString("X").PadLeft(8, '0') + "09" + strnum + sResponse;

                        protocol.WriteData = sResponse;
                        protocol.MeterCmd = "001200002C0001FF0201";
                        if (!protocol.DlmsActionUpgrade())
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        progressBar1.Value = j / lose_counter;
                        Application.DoEvents();
                    }
                    // Leaves the loop only when the latest read shows no missing block; the
                    // iTimesOfRetry > 3 case is reached only through the return above.
                    if (lose_counter == 0 || iTimesOfRetry > 3) break;
                }
                #endregion

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();

                // Shared limit of three for the reconnects during verification polling and for the
                // activation attempts.
                int iTimesOfRetryMD5Active = 3;

                #region 激活校验
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveVerify"));
                cStatus = ComStatue.ActiveMD5;
                // 0F00 is sent as an action (WriteOrAction 2) to start verification; cStatus moves
                // to ActiveMD5 just before it.
                protocol.WriteData = "0F00";
                protocol.MeterCmd = "001200002C0001FF03";
                protocol.WriteOrAction = 2;
                bSuccessOfFirmwareUpgrade = protocol.Write();
                if (!bSuccessOfFirmwareUpgrade)
                {
                    // These two exact error texts from the protocol are logged as success, and the
                    // run moves on to polling. Any other failure ends it.
                    if (protocol.ReturnErrorInfo == "Temporary failure!" || protocol.ReturnErrorInfo == "Index was outside the bounds of the array.")
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    else
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();
                #endregion

                Application.DoEvents();
                // The poll below advances the bar with CommIsDoing, which wraps it within this
                // range of 50.
                progressBar1.Maximum = 50;

                #region 读取校验状态
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_WaitVerify"));
                int iTimesOfRetryCheckPackages = 0;
                // Polls the verification status until the meter reports success or failure,
                // reconnecting after empty replies.
                while (true)
                {
                    if (bStop)
                    {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                    return;
                    }
                    protocol.MeterCmd = "001200002C0001FF0600";
                    sResponse = protocol.Read();
                    if (sResponse == "" || sResponse == null)
                    {
                        // An empty or null reply tears the link down, builds a new Protocol with
                        // the same settings and handshakes again. A failed handshake ends the run
                        // at once.
                        protocol.ResetMeter();
                        protocol.CloseCom();
                        protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                        protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False")); //传入参数
                        protocol.SetCom(sCom, baudRate);
                        protocol.SetPara(strAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMerterNo);
                        protocol.Password = strPassword;
                        protocol.EK = null;
                        protocol.SleeppingTime = SleeppingTime;
                        protocol.WaittingTime = WaittingTime;

                        #region 连接电表
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("ShakeHand") + "......");
                        if (!protocol.ShakingHand(ref strError))
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            dlg.ErrorDlg(lang.GetLanguage(strError));
                            return;
                        }
                        #endregion

                        // Up to three reconnects in a row are allowed, and the fourth empty reply
                        // fails. A non-empty reply resets the count below.
                        if (iTimesOfRetryCheckPackages < iTimesOfRetryMD5Active)
                        {
                            iTimesOfRetryCheckPackages++;
                            continue;
                        }
                        else
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }
                    }
                    else
                    {
                        iTimesOfRetryCheckPackages = 0;
                    }
                    Application.DoEvents();
                    // The whole remainder after the first byte is compared, so only a
                    // four-character reply can match. One ending in 03 ends the wait as verified;
                    // 00 or 04 fails and resets cStatus. Anything else waits about two seconds and
                    // polls again.
                    if (sResponse.Substring(2) == "03")
                    {

                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    else if (sResponse.Substring(2) == "00" || sResponse.Substring(2) == "04")
                    {
                        cStatus = ComStatue.Init;
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    else
                    {
                        CommIsDoing();
                        // Thread.Sleep blocks the UI thread, so a Stop click during the wait is
                        // handled at the next DoEvents and tested on the next pass.
                        System.Threading.Thread.Sleep(1000);
                        CommIsDoing();
                        System.Threading.Thread.Sleep(1000);
                        CommIsDoing();
                    }
                }

                Application.DoEvents();

                #endregion
                #region 激活固件

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                // Up to three attempts, stopping at the first successful write.
                for (int i = 0; i < iTimesOfRetryMD5Active; i++)
                {
                    if (radioButton1.Checked)
                    {
                        protocol.WriteData = "0F00";
                        protocol.MeterCmd = "001200002C0001FF04";
                        protocol.WriteOrAction = 2;
                    }
                    else
                    {
                        // Scheduled activation writes the picker's time and date. Hour and minute
                        // go as two hex digits each (13:30 gives 0D1E), followed by 0000, the year
                        // as four hex digits, month and day as two each, and DayOfWeek as two
                        // decimal digits, with Sunday as 00 and Saturday as 06.
                        protocol.WriteData = "010102020904" + dtTimeActive.Value.Hour.ToString("X2") + dtTimeActive.Value.Minute.ToString("X2") + "00000905" + dtTimeActive.Value.Year.ToString("X4")
                           + dtTimeActive.Value.Month.ToString("X2") + dtTimeActive.Value.Day.ToString("X2") + ((int)dtTimeActive.Value.DayOfWeek).ToString("D").PadLeft(2, '0');
                        protocol.MeterCmd = "001600000F0002FF0400";
                        protocol.WriteOrAction = 1;
                    }

                    bSuccessOfFirmwareUpgrade = protocol.Write();
                    if (bSuccessOfFirmwareUpgrade)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();

                // After three failed writes, bSuccessOfFirmwareUpgrade is still false and a
                // failure is logged.
                if (bSuccessOfFirmwareUpgrade)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                }
                #endregion
            }
            catch (Exception ex)
            {
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, ex.Message + "\r");
                // Any exception, such as a malformed reply that breaks a Substring or Convert
                // call, is logged in red and ends the run. The finally block still restores the
                // controls.
                return;
            }
            finally
            {
                // Runs on every exit from the try, success included, so the controls are
                // re-enabled and the port closed whatever happened.
                progressBar1.Value = 0;
                btnOpen.Enabled = true;
                btnWriteMeter.Enabled = true;
                // The last Protocol object is the one closed here, including one rebuilt during
                // polling, because the local variable is reassigned on each reconnect.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                groupBox1.Enabled = true;
                groupBox2.Enabled = true;
                groupBox3.Enabled = true;
            }
        }

        /// <summary>
        /// Sends the .bin image in meter-sized blocks and takes the meter through enable,
        /// initialise, transfer, missing-block resend, verification, MD5 read-back and activation.
        /// Each step logs through the owning form and returns at the first failure. The finally
        /// block restores the controls and closes the port whatever the outcome. Progress updates
        /// and Stop depend on Application.DoEvents, because the whole run executes on the UI
        /// thread.
        /// </summary>
        private void upgradePatch()
        {
            // Covers both a rejected file (null) and an empty one. The check runs before any
            // settings are read or any port is opened.
            if (BinFileBytes == null || BinFileBytes.Length == 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                return;
            }

            // Clears a Stop left over from an earlier run, so the new run is not ended at its
            // first check.
            bStop = false;
            #region 传入参数
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string sCom = iniFile.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopStripNums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            // Reset like bStop, though only bStop is tested below.
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False")); //传入参数
            string strMerterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string strAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = iniFile.ReadStrValue("Config", "Password", "");
            #endregion

            // Each setting is in place before the handshake; the reconnects during polling repeat
            // this same block.
            protocol.SetCom(sCom, baudRate);
            protocol.SetPara(strAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMerterNo);
            protocol.Password = strPassword;
            protocol.EK = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;

            string strError = "";
            FormatData fmData = new FormatData();
            try
            {
                // Disabling groupBox1 also blocks Open, so the image cannot change under a running
                // transfer.
                btnOpen.Enabled = false;
                btnWriteMeter.Enabled = false;
                groupBox1.Enabled = false;
                groupBox2.Enabled = false;
                groupBox3.Enabled = false;
                this.Cursor = Cursors.WaitCursor;


                #region 连接电表
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // The handshake is the first exchange. If it fails, no upgrade command has been
                // sent yet.
                if (!protocol.ShakingHand(ref strError))
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strError));
                    return;
                }
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                string sAll = string.Empty;
                string sChecksum = string.Empty;
                string sResponse = string.Empty;

                // Resets the bar for the first steps; the block loop sets its own range later.
                progressBar1.Value = 0;
                progressBar1.Maximum = 100;

                bSendImage = false;

                ArrayList bytesList;

                #region 允许升级
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                // Enable step: 0301 is written to the same object whose other step codes follow,
                // with WriteOrAction 1 marking a write rather than an action.
                protocol.WriteData = "0301";
                protocol.MeterCmd = "001200002C0001FF0500";
                protocol.WriteOrAction = 1;
                bool bSuccessOfFirmwareUpgrade = protocol.Write();
                if (!bSuccessOfFirmwareUpgrade)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();
                #endregion

                #region 读块大小

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadBlockSize"));
                // Reads the block size. The same command prefix is used with a different step code
                // for each later read.
                protocol.MeterCmd = "001200002C0001FF0200";
                sResponse = protocol.Read();
                if (sResponse == "" || sResponse == null)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                // txtimage_block_size is read-only, so this value is for display only; the block
                // loop uses imgblocksize directly.
                int imgblocksize = Convert.ToInt32(fmData.GetDetailData_DLMS(sResponse));
                txtimage_block_size.Text = imgblocksize.ToString();
                Application.DoEvents();
                #endregion


                #region 初始化
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Initialize"));
                // This digest is what the meter's reported MD5 is compared with later; it covers
                // exactly the bytes that were loaded.
                MD5 md5data = MD5.Create();
                byte[] md5buf = md5data.ComputeHash(BinFileBytes);
                // The size comes from tbSize, which btnOpen_Click sets to the .bin length, so
                // 23580 bytes are sent as 00005C1C.
                string sSendAll = "0202090A" + fmData.AscToStrHex("CN8N503-01") + "06" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0');
                protocol.WriteData = sSendAll;
                protocol.MeterCmd = "001200002C0001FF01";
                protocol.WriteOrAction = 2;

                bSuccessOfFirmwareUpgrade = protocol.Write();

                if (!bSuccessOfFirmwareUpgrade)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();

                #endregion

                #region 检查初始化状态是否为1
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_CheckInit"));
                // Checks the initiation state before any block is sent, so a meter that did not
                // accept the initialise step stops the run here.
                protocol.MeterCmd = "001200002C0001FF0600";
                sResponse = protocol.Read();
                if (sResponse == "" || sResponse == null)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();

                // The status text covers values 0 to 7; any other extracted value leaves the text
                // box unchanged.
                string result = fmData.GetDetailData_DLMS(sResponse);
                switch (result)
                {
                    case "0":
                        txtStatus.Text = "0：not initiated";
                        break;
                    case "1":
                        txtStatus.Text = "1: Initiated";
                        break;
                    case "2":
                        txtStatus.Text = "2: Verification Initiated";
                        break;
                    case "3":
                        txtStatus.Text = "3: Verification Successful";
                        break;
                    case "4":
                        txtStatus.Text = "4: Verification Failed";
                        break;
                    case "5":
                        txtStatus.Text = "5: Activation Initiated";
                        break;
                    case "6":
                        txtStatus.Text = "6: Activation Successful";
                        break;
                    case "7":
                        txtStatus.Text = "7: Activation Failed";
                        break;
                    default:
                        break;
                }

                // The test reads raw characters 2–3, so it requires at least four characters in
                // the reply, and only 01 lets the transfer start.
                if (sResponse.Substring(2, 2) != "01")
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();
                #endregion

                #region 发送固件

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                progressBar1.Value = 0;
                // BinFileSize and imgblocksize set the number of blocks; with 2048 bytes and
                // 128-byte blocks this gives exactly 16, with no partial last block.
                int blocks = BinFileSize / imgblocksize;
                if (BinFileSize % imgblocksize != 0) blocks++;
                progressBar1.Maximum = blocks;
                string strnum;
                int len;
                for (int i = 0; i < blocks; i++)
                {
                    // Returning here skips everything after the block loop; the finally block
                    // still closes the port.
                    if (bStop)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                        return;
                    }

                    // Offsets step by imgblocksize, so block i starts at byte i × imgblocksize,
                    // and the last block may come out shorter.
                    sResponse = CopyBytesToString(BinFileBytes, i * imgblocksize, imgblocksize);
                    if (sResponse.Length >= 512)
                    {
                        strnum = "82";
                        len = sResponse.Length / 2;
                        strnum += len.ToString("X4");
                    }
                    else if (sResponse.Length >= 256)
                    {
                        strnum = "81";
                        len = sResponse.Length / 2;
                        strnum += len.ToString("X2");
                    }
                    else
                    {
                        len = sResponse.Length / 2;
                        strnum = len.ToString("X2");
                    }
                    // The block number goes out as eight hex digits, so block 26 is sent as
                    // 0000001A.
                    sResponse = "020206" + i.ToString("X").PadLeft(8, '0') + "09" + strnum + sResponse;

                    protocol.WriteData = sResponse;
                    protocol.MeterCmd = "001200002C0001FF0201";
                    if (!protocol.DlmsActionUpgrade())
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    // The bar reaches blocks − 1 at most, which stays within the Maximum.
                    progressBar1.Value = i;
                    Application.DoEvents();
                }
                bSendImage = false;
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                #endregion

                // Marks the move to checking; this path does not read cStatus again.
                cStatus = ComStatue.CheckBag;

                #region 检查传送情况
                int iTimesOfRetry = 0;

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ImageTransferred"));
                while (true)
                {
                    // Asks for the bitmap of received blocks. Each pass of this loop reads it
                    // again after resending.
                    protocol.MeterCmd = "001200002C0001FF0300";
                    sResponse = protocol.Read();
                    if (sResponse == "")
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    // A fresh array on each read, holding at most 500 missing indices. A 501st gap
                    // throws, and the catch ends the run.
                    int[] loseBags = new int[500];
                    sResponse = sResponse.Substring(2);
                    int label;
                    if (sResponse.Substring(0, 2) == "81")
                    {
                        // The long form with one count byte: 81 1A means 26 blocks.
                        label = Convert.ToByte(sResponse.Substring(2, 2), 16);
                        sResponse = sResponse.Substring(4);
                    }
                    else if (sResponse.Substring(0, 2) == "82")
                    {
                        // The long form with two count bytes: 82 01 00 means 256 blocks.
                        label = Convert.ToUInt16(sResponse.Substring(2, 4), 16);
                        sResponse = sResponse.Substring(6);
                    }
                    else
                    {
                        // The short form, where the byte itself is the count: 10 means 16 blocks.
                        label = Convert.ToByte(sResponse.Substring(0, 2), 16);
                        sResponse = sResponse.Substring(2);
                    }
                    int lose_counter = 0;
                    // Each pair of hex characters is a bitmap byte; the scan below decodes it bit
                    // by bit.
                    for (int k = 0; k < sResponse.Length / 2; k++)
                    {
                        string strResp = sResponse.Substring(2 * k, 2);
                        strResp = Convert.ToString(Convert.ToByte(strResp, 16), 2).PadLeft(8, '0');
                        for (int l = 0; l < 8; l++)
                        {
                            // Bits at or beyond label lie outside the image, so the scan stops
                            // there.
                            if (k * 8 + l >= label) break;
                            if (strResp.Substring(l, 1) == "0")
                            {
                                loseBags[lose_counter] = k * 8 + l;
                                lose_counter++;
                            }
                        }
                    }
                    // Counts reads, so three reads at most are spent on resends before the run
                    // gives up.
                    iTimesOfRetry++;

                    //添加有丢包情况的处理
                    if (lose_counter != 0)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, "Transfer missing blocks: " + lose_counter + "\r");
                        // The run fails only when gaps remain on the third read; earlier reads
                        // with gaps lead to a resend.
                        if (iTimesOfRetry >= 3)
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                    }

                    //检查到有丢的包，重发
                    progressBar1.Value = 0;
                    // The bar's range becomes the number of gaps for the resend pass.
                    progressBar1.Maximum = lose_counter;
                    for (int j = 0; j < lose_counter; j++)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, string.Format("Write transfer missing blocks: {0}...", loseBags[j]));
                        // The block is rebuilt from BinFileBytes at the reported index, with the
                        // same offset rule as the first pass.
                        sResponse = CopyBytesToString(BinFileBytes, loseBags[j] * imgblocksize, imgblocksize);
                        if (bStop)
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                            return;
                        }
                        if (sResponse.Length >= 512)
                        {
                            strnum = "82";
                            len = sResponse.Length / 2;
                            strnum += len.ToString("X4");
                        }
                        else if (sResponse.Length >= 256)
                        {
                            strnum = "81";
                            len = sResponse.Length / 2;
                            strnum += len.ToString("X2");
                        }
                        else
                        {
                            len = sResponse.Length / 2;
                            strnum = len.ToString("X2");
                        }
                        // The resent frame uses the block's original index, so the meter files it
                        // in the same place.
                        sResponse = "020206" + loseBags[j].ToString("X").PadLeft(8, '0') + "09" + strnum + sResponse;

                        protocol.WriteData = sResponse;
                        protocol.MeterCmd = "001200002C0001FF0201";
                        if (!protocol.DlmsActionUpgrade())
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        progressBar1.Value = j / lose_counter;
                        Application.DoEvents();
                    }
                    // The loop ends once a read shows no gaps.
                    if (lose_counter == 0 || iTimesOfRetry > 3) break;
                }
                #endregion

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();

                // The same limit of three is reused for reconnects, MD5 reads and activation
                // attempts.
                int iTimesOfRetryMD5Active = 3;

                #region 激活校验
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveVerify"));
                // Verification is started by an action carrying 0F00 on step code 03.
                cStatus = ComStatue.ActiveMD5;
                protocol.WriteData = "0F00";
                protocol.MeterCmd = "001200002C0001FF03";
                protocol.WriteOrAction = 2;
                bSuccessOfFirmwareUpgrade = protocol.Write();
                if (!bSuccessOfFirmwareUpgrade)
                {
                    // Either of these two error texts after the verify action is logged as
                    // success, and polling follows.
                    if (protocol.ReturnErrorInfo == "Temporary failure!" || protocol.ReturnErrorInfo == "Index was outside the bounds of the array.")
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    else
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();
                #endregion

                Application.DoEvents();
                // The poll below steps the bar through CommIsDoing within this range of 50.
                progressBar1.Maximum = 50;

                #region 读取校验状态
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_WaitVerify"));
                // Counts consecutive empty replies; it is reset by any reply that carries data.
                int iTimesOfRetryCheckPackages = 0;
                while (true)
                {
                    if (bStop)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }
                    protocol.MeterCmd = "001200002C0001FF0600";
                    sResponse = protocol.Read();
                    // An empty or null reply rebuilds the link from the sys.cfg values read at the
                    // start, not by reading the file again.
                    if (sResponse == "" || sResponse == null)
                    {
                        protocol.ResetMeter();
                        protocol.CloseCom();
                        protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                        protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False")); //传入参数
                        protocol.SetCom(sCom, baudRate);
                        protocol.SetPara(strAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMerterNo);
                        protocol.Password = strPassword;
                        protocol.EK = null;
                        protocol.SleeppingTime = SleeppingTime;
                        protocol.WaittingTime = WaittingTime;

                        #region 连接电表
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("ShakeHand") + "......");
                        if (!protocol.ShakingHand(ref strError))
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            dlg.ErrorDlg(lang.GetLanguage(strError));
                            return;
                        }
                        #endregion

                        // The first three empty replies in a row each reconnect and retry; the
                        // fourth fails the run.
                        if (iTimesOfRetryCheckPackages < iTimesOfRetryMD5Active)
                        {
                            iTimesOfRetryCheckPackages++;
                            continue;
                        }
                        else
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }
                    }
                    else
                    {
                        // A reply with data clears the count, so isolated empty replies never add
                        // up to a failure.
                        iTimesOfRetryCheckPackages = 0;
                    }
                    Application.DoEvents();
                    // A four-character reply ending in 03 means verification is done; the code
                    // moves on to read the MD5.
                    if (sResponse.Substring(2) == "03")
                    {

                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    else if (sResponse.Substring(2) == "00" || sResponse.Substring(2) == "04")
                    {
                        cStatus = ComStatue.Init;
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    else
                    {
                        // About two seconds per round, with three bar steps, between polls of a
                        // status that is still pending.
                        CommIsDoing();
                        System.Threading.Thread.Sleep(1000);
                        CommIsDoing();
                        System.Threading.Thread.Sleep(1000);
                        CommIsDoing();
                    }
                }

                Application.DoEvents();

                #endregion

                #region 读取校验结果
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadingMD5"));
                // Becomes true only when a non-empty reply has been compared and matched.
                bool bMD5Compared = false;
                for (int j = 0; j < iTimesOfRetryMD5Active; j++)
                {
                    // Up to three reads. The first non-empty reply decides, and the loop does not
                    // retry after a mismatch.
                    protocol.MeterCmd = "001200002C0001FF0700";
                    sResponse = protocol.Read();
                    Application.DoEvents();
                    if (sResponse != "")
                    {
                        byte[] result_md5 = new byte[16];
                        for (int t = 0; t < 16; t++)
                        {
                            // The digest is taken from the last 32 hex characters of the reply,
                            // giving 16 bytes. A reply shorter than that throws, and the catch
                            // logs it.
                            result_md5[t] = Convert.ToByte(sResponse.Substring(sResponse.Length - 32 + 2 * t, 2), 16);
                        }

                        // Any difference from the local MD5 ends the run before activation.
                        if (!BytesEquals(md5buf, result_md5))
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        bMD5Compared = true;
                        break;
                    }
                }
                // If every read returned empty, nothing was compared, and the run fails rather
                // than activating.
                if (!bMD5Compared)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                #endregion

                #region 激活固件

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                // Activation follows radioButton1: immediate as an action, or scheduled as a write
                // of the picker's value. Three attempts at most.
                for (int i = 0; i < iTimesOfRetryMD5Active; i++)
                {
                    if (radioButton1.Checked)
                    {
                        protocol.WriteData = "0F00";
                        protocol.MeterCmd = "001200002C0001FF04";
                        protocol.WriteOrAction = 2;
                    }
                    else
                    {
                        // Same layout as the scheduled write in the other methods: hex hour and
                        // minute, 0000, a four-digit hex year, month, day and a decimal weekday.
                        protocol.WriteData = "010102020904" + dtTimeActive.Value.Hour.ToString("X2") + dtTimeActive.Value.Minute.ToString("X2") + "00000905" + dtTimeActive.Value.Year.ToString("X4")
                           + dtTimeActive.Value.Month.ToString("X2") + dtTimeActive.Value.Day.ToString("X2") + ((int)dtTimeActive.Value.DayOfWeek).ToString("D").PadLeft(2, '0');
                        protocol.MeterCmd = "001600000F0002FF0400";
                        protocol.WriteOrAction = 1;
                    }

                    bSuccessOfFirmwareUpgrade = protocol.Write();
                    if (bSuccessOfFirmwareUpgrade)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();

                // Reports the outcome of the last activation attempt.
                if (bSuccessOfFirmwareUpgrade)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                }
                #endregion
            }
            catch (Exception ex)
            {
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, ex.Message + "\r");
                // Logs the exception message in red; the finally block restores the controls.
                return;
            }
            finally
            {
                // Clears the bar and re-enables the inputs after every run, whether it succeeded,
                // failed, was stopped or hit an exception.
                progressBar1.Value = 0;
                btnOpen.Enabled = true;
                btnWriteMeter.Enabled = true;
                // Closes the current link, which may be one rebuilt during polling.
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                groupBox1.Enabled = true;
                groupBox2.Enabled = true;
                groupBox3.Enabled = true;
            }
        }

        /// <summary>
        /// Sends the pages stored in dgvImageData, one 262-byte page per frame: four address bytes,
        /// 256 data bytes and the CRC low byte first. The MD5 over all pages goes into the
        /// initialise data with the identifier from tbImageIdentifier, and is later compared with
        /// the digest the meter reports. If the page loop is broken by Stop or by repeated failure,
        /// cStatus stays SendBag, and the next run resumes at iHaveSendBag.
        /// </summary>
        private void upgradeFullFirmware()
        {
            // Clears a Stop left over from an earlier run.
            bStop = false;

            #region 传入参数
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string sCom = iniFile.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopStripNums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False")); //传入参数
            string strMerterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string strAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = iniFile.ReadStrValue("Config", "Password", "");
            #endregion

            protocol.SetCom(sCom, baudRate);
            protocol.SetPara(strAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMerterNo);
            protocol.Password = strPassword;
            protocol.EK = null;
            protocol.SleeppingTime = SleeppingTime;
            protocol.WaittingTime = WaittingTime;

            string strError = "";
            FormatData fmData = new FormatData();

            try
            {
                btnOpen.Enabled = false;
                btnWriteMeter.Enabled = false;
                groupBox1.Enabled = false;
                groupBox2.Enabled = false;
                groupBox3.Enabled = false;
                this.Cursor = Cursors.WaitCursor;


                #region 连接电表
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref strError))
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strError));
                    return;
                }
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                string sAll = string.Empty;
                string sChecksum = string.Empty;
                string sResponse = string.Empty;

                btnOpen.Enabled = false;
                progressBar1.Value = 0;
                progressBar1.Maximum = 100;

                bSendImage = false;

                // The grid is checked after the handshake, so with nothing loaded the meter is
                // still contacted before the error dialog appears.
                if (dgvImageData.Rows.Count == 0)
                {
                    dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                    return;
                }

                // Each sendmsg entry is a page as hex text: 8 address digits, 512 data digits and
                // 4 CRC digits, 524 in all, which is 262 bytes. bytesList gets the same bytes in
                // the same order for the MD5.
                ArrayList bytesList = new ArrayList();
                string[] sendmsg = new string[dgvImageData.Rows.Count];
                string tmp = string.Empty;
                for(int i = 0; i < sendmsg.Length; i++)
                {
                    sendmsg[i] = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');
                    bytesList.Add(Convert.ToByte(sendmsg[i].Substring(0, 2), 16));
                    bytesList.Add(Convert.ToByte(sendmsg[i].Substring(2, 2), 16));
                    bytesList.Add(Convert.ToByte(sendmsg[i].Substring(4, 2), 16));
                    bytesList.Add(Convert.ToByte(sendmsg[i].Substring(6, 2), 16));

                    for(int j = 0; j < 256; j++)
                    {
                        // paidFFandcrc has filled every data cell, so for a grid loaded by
                        // btnOpen_Click no Value here is null.
                        tmp = dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString();//将值传入字节数组
                        sendmsg[i] += tmp;
                        bytesList.Add(Convert.ToByte(tmp, 16));
                    }
                    tmp = dgvImageData.Rows[i].Cells["CRC"].Value.ToString().PadLeft(4, '0');
                    // The stored CRC is swapped to low byte first, so EDCB is sent and hashed as
                    // CBED.
                    tmp = tmp.Substring(2, 2) + tmp.Substring(0, 2);//CRC值高低位顺序更改
                    sendmsg[i] += tmp;
                    bytesList.Add(Convert.ToByte(tmp.Substring(0,2), 16));
                    bytesList.Add(Convert.ToByte(tmp.Substring(2, 2), 16));
                }

                #region 允许升级
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                protocol.WriteData="0301";
                // The commands in this method differ from those in upgradePatch only where this
                // path has 0000FF and that one has 0001FF; the step codes at the end are the same.
                protocol.MeterCmd="001200002C0000FF0500";
                protocol.WriteOrAction = 1;
                bool bSendSuccessfully = protocol.Write();
                if (!bSendSuccessfully)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();
                #endregion

                #region 读块大小
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                protocol.MeterCmd = "001200002C0000FF0200";
                sResponse = protocol.Read();
                if (sResponse == "" || sResponse == null)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                // In this path the block size only fills txtimage_block_size; every frame carries
                // a whole 262-byte page whatever the value is.
                int imgblocksize = Convert.ToInt32(fmData.GetDetailData_DLMS(sResponse));
                txtimage_block_size.Text = imgblocksize.ToString();
                Application.DoEvents();
                #endregion


                #region 初始化
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Initialize"));

                MD5 md5data = MD5.Create();
                // The digest covers every page as sent, address and swapped CRC included, so any
                // change to a cell changes it.
                byte[] md5buf = md5data.ComputeHash((byte[])bytesList.ToArray(typeof(byte)));

                string sSendAll = "020311AA";//标签
                // The identifier field is 09, its character count as two hex digits, then its
                // text; an identifier of four characters gets 04.
                sSendAll += "09" + tbImageIdentifier.Text.Length.ToString("X2") + fmData.AscToStrHex(tbImageIdentifier.Text);//特征码
                // 0910 leads the digest: 10 is 16, the MD5 length in bytes, followed by 32 hex
                // digits.
                sSendAll += "0910" + Byte2String(md5buf);//MD5校验
                // sSendAll, which is already hex text, is passed through AscToStrHex again, and
                // its character count becomes the length byte. ToString("X2") gives two digits
                // only while that count is 255 or less.
                string sSendMsg = "0202" + "09" + sSendAll.Length.ToString("X2") + fmData.AscToStrHex(sSendAll) + "06";//头
                // The size is tbSize, 262 per page: 90 pages give 23580, sent as 00005C1C.
                sSendMsg = sSendMsg + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0');//固件大小

                protocol.WriteData = sSendMsg;
                protocol.MeterCmd = "001200002C0000FF01";

                protocol.WriteOrAction = 2;

                bSendSuccessfully = protocol.Write();
                

                if (!bSendSuccessfully)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();

                #endregion

                #region 检查初始化状态是否为1
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_CheckInit"));
                // Checks the initiation state before any page is sent; a failed read returns
                // without logging a step result.
                protocol.MeterCmd="001200002C0000FF0600";
                sResponse = protocol.Read();
                if (sResponse == "" || sResponse == null)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();

                string result = fmData.GetDetailData_DLMS(sResponse);
                switch (result)
                {
                    case "0":
                        txtStatus.Text = "0：not initiated";
                        break;
                    case "1":
                        txtStatus.Text = "1: Initiated";
                        break;
                    case "2":
                        txtStatus.Text = "2: Verification Initiated";
                        break;
                    case "3":
                        txtStatus.Text = "3: Verification Successful";
                        break;
                    case "4":
                        txtStatus.Text = "4: Verification Failed";
                        break;
                    case "5":
                        txtStatus.Text = "5: Activation Initiated";
                        break;
                    case "6":
                        txtStatus.Text = "6: Activation Successful";
                        break;
                    case "7":
                        txtStatus.Text = "7: Activation Failed";
                        break;
                    default:
                        break;
                }

                // As in upgradePatch, only raw status 01 lets the page transfer start.
                if (sResponse.Substring(2, 2) != "01")
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                #endregion

                #region 发送固件

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                progressBar1.Value = 0;
                // One bar step per page, plus one so the last page's index stays below Maximum.
                progressBar1.Maximum = dgvImageData.Rows.Count + 1;
                int iStartBag = 0;
                // If the previous full run broke off in the page loop, cStatus is still SendBag,
                // and sending restarts at iHaveSendBag, the last page the meter accepted, which is
                // sent again. MDPara_Load sets cStatus back to Init.
                if (cStatus == ComStatue.SendBag) // -> continue breakpoint(继续断点) 
                {
                    iStartBag = iHaveSendBag;
                }
                cStatus = ComStatue.SendBag;
                // Turns off the bar-stepping helpers so the loop's own progress value stays in
                // place.
                bSendImage = true;
                int iTimesOfRetry = 0;
                for (int i = iStartBag; i < sendmsg.Length;i++ )
                {
                    if (bStop)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }

                    string sendbag = sendmsg[i];

                    // 09820106 gives the page length in long form: 82, then two bytes, 0106 = 262,
                    // which matches the 524 hex digits of sendmsg. The frame index is the grid row
                    // index.
                    sendbag = "020206" + i.ToString("X").PadLeft(8,'0') + "09820106" + sendbag;

                    protocol.WriteData = sendbag;
                    protocol.MeterCmd = "001200002C0000FF0201";

                    bSendSuccessfully = protocol.DlmsActionUpgrade();
                    
                    if (!bSendSuccessfully)
                    {
                        // A failed page rebuilds the link and handshakes again. On the first
                        // retry, i steps back, so the same page is sent again. After a second
                        // consecutive failure, continue moves to the next page and leaves the
                        // skipped one to the bitmap check. A third consecutive failure ends the
                        // run.
                        if (iTimesOfRetry<2)
                        {
                            protocol.ResetMeter();
                            protocol.CloseCom();
                            protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False")); //传入参数
                            protocol.SetCom(sCom, baudRate);
                            protocol.SetPara(strAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMerterNo);
                            protocol.Password = strPassword;
                            protocol.EK = null;
                            protocol.SleeppingTime = SleeppingTime;
                            protocol.WaittingTime = WaittingTime;

                            #region 连接电表
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("ShakeHand") + "......");
                            if (!protocol.ShakingHand(ref strError))
                            {
                                ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                                dlg.ErrorDlg(lang.GetLanguage(strError));
                                return;
                            }
                            #endregion
                            if (iTimesOfRetry == 0) i--;
                            iTimesOfRetry++;
                            continue;
                        }
                        // bSendImage is cleared on failure so the bar helpers work again; cStatus
                        // stays SendBag for a resume.
                        bSendImage = false;
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }

                    // Records the page as accepted and clears the failure count, so each page gets
                    // its own retries.
                    iHaveSendBag = i;
                    iTimesOfRetry = 0;
                    progressBar1.Value = i;
                    Application.DoEvents();
                }//for end
                // Lets the helpers step the bar again during the later polls.
                bSendImage = false;

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                System.Threading.Thread.Sleep(500);
                Application.DoEvents();
                #endregion

                // Leaving SendBag means the next full run starts from page 0.
                cStatus = ComStatue.CheckBag;

                #region 检查传送情况
                // The outer loop runs once. The inner while repeats only on empty replies, with up
                // to two reconnects, and any decoded bitmap ends it after one pass of resends.
                for (int i = 0; i < 1; i++)
                {
                    iTimesOfRetry = 0;
                    while (true)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ImageTransferred"));
                        protocol.MeterCmd = "001200002C0000FF0300";
                        sResponse = protocol.Read();
                        // Two reconnects in a row are allowed here; the third empty reply fails
                        // the run.
                        if (sResponse == "" || sResponse == null)
                        {
                            protocol.ResetMeter();
                            protocol.CloseCom();
                            protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False")); //传入参数
                            protocol.SetCom(sCom, baudRate);
                            protocol.SetPara(strAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMerterNo);
                            protocol.Password = strPassword;
                            protocol.EK = null;
                            protocol.SleeppingTime = SleeppingTime;
                            protocol.WaittingTime = WaittingTime;

                            #region 连接电表
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("ShakeHand") + "......");
                            if (!protocol.ShakingHand(ref strError))
                            {
                                ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                                dlg.ErrorDlg(lang.GetLanguage(strError));
                                return;
                            }
                            #endregion

                            if (iTimesOfRetry < 2)
                            {
                                iTimesOfRetry++;
                                continue;
                            }
                            else
                            {
                                ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                                return;
                            }
                        }
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        iTimesOfRetry = 0;
                        Application.DoEvents();
                        // The reply hex is turned into bytes; odd trailing characters are dropped
                        // by the halving.
                        byte[] buffer = new byte[sResponse.Length / 2];
                        for (int j = 0; j < buffer.Length; j++)
                        {
                            buffer[j] = Convert.ToByte(sResponse.Substring(j * 2, 2), 16);
                        }
                        int sendCount = 0;//总数
                        int lenByteNum = 0;
                        string totalCount = string.Empty;//送满八个为多少，转换成十六进制的字符串123F......
                        int startIndex = 0;//

                        //correct count : 212327 00 0101 02 09 XX 01 82FF 1780  -> transfer counter -> 23 23 27 00 0101 02 09 XX 01 11 82 FF 13 39 9C ADC3 ssss Checksum
                        if (buffer[1] < 0x80)
                        {
                            totalCount = Convert.ToString(buffer[1], 16).PadLeft(2, '0');
                            startIndex = 2;
                        }
                        else
                        {
                            lenByteNum = buffer[1] - 0x80;
                            for (int z = 0; z < lenByteNum; z++)
                            {
                                totalCount += Convert.ToString(buffer[2 + z], 16).PadLeft(2, '0');
                            }
                            startIndex = 2 + lenByteNum;
                        }
                        sendCount = Convert.ToInt32(totalCount,16);
                        // The reported count must equal sendmsg.Length, the number of pages sent;
                        // otherwise the run stops with a dialog before any resend.
                        if (sendCount != sendmsg.Length)
                        {
                            dlg.ErrorDlg("firmware error!");
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }

                        for (int j = startIndex; j < buffer.Length; j++)
                        {
                            for (int k = 0; k < 8; k++)
                            {
                                if (bStop)
                                {
                                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                                    return;
                                }
                                // Bit k of bitmap byte j stands for page (j − startIndex) × 8 + k.
                                // getBit maps k = 0 to 0x80, so the most significant bit comes
                                // first.
                                int sendIndex = (j - startIndex) * 8 + k;//每次一次送八个，第一个添1
                                if (sendIndex >= sendCount) break;//如果需要发送的字节数正好是需要发送的字节数就退出，

                                //最后一个ff：1111 1111  k在0-7之间，将对应的ff每位拿出来相与
                                byte bitvalue = getBit(k);
                                // A clear bit means the page is resent, with up to two tries. The
                                // bitmap is not read again afterwards, and the method moves on to
                                // verification after this one pass.
                                if ((bitvalue & buffer[j]) != bitvalue)//找出漏掉那个包，重发
                                {
                                    string respHex = Byte2String(buffer);
                                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, string.Format("Write transfer missing blocks: {0}...", sendIndex));
                                    
                                    string sendbag = sendmsg[sendIndex];//bag是一百多字节
                                    sendbag = "020206" + sendIndex.ToString("X").PadLeft(8, '0') + "09820106" + sendbag;
                                    protocol.WriteData = sendbag;
                                    protocol.MeterCmd = "001200002C0000FF0201";
                                    for (int t = 0; t < 2; t++)//retry
                                    {
                                        bSendSuccessfully = protocol.DlmsActionUpgrade();
                                        Application.DoEvents();

                                        if (bSendSuccessfully)
                                        {
                                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                            break;
                                        }
                                    }
                                }//if end

                            }//小for
                        }//大for
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();
                #endregion

                #region 激活校验
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveVerify"));
                cStatus = ComStatue.ActiveMD5;
                protocol.WriteData="0F00";
                protocol.MeterCmd="001200002C0000FF03";
                protocol.WriteOrAction = 2;
                // Starts verification with an action carrying 0F00, as in the patch path, on this
                // path's own command prefix.
                bSendSuccessfully = protocol.Write();
                if (!bSendSuccessfully)
                {
                    // Either of these two error texts after the verify action is logged as
                    // success.
                    if (protocol.ReturnErrorInfo == "Temporary failure!" || protocol.ReturnErrorInfo == "Index was outside the bounds of the array.")
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    else
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure")+"\r");
                        return; 
                    }
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();
                #endregion

                Application.DoEvents();
                // Reuses iTimesOfRetry as the count of consecutive empty replies while polling.
                iTimesOfRetry = 0;
                #region 读取校验状态
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_WaitVerify"));
                // Same status poll as in upgradePatch, except that only two reconnects in a row
                // are allowed; the third consecutive empty reply fails the run.
                while (true)
                {
                    if (bStop)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }
                    protocol.MeterCmd = "001200002C0000FF0600";
                    sResponse = protocol.Read();
                    if (sResponse == "" || sResponse == null)
                    {
                        protocol.ResetMeter();
                        protocol.CloseCom();
                        protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                        protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False")); //传入参数
                        protocol.SetCom(sCom, baudRate);
                        protocol.SetPara(strAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMerterNo);
                        protocol.Password = strPassword;
                        protocol.EK = null;
                        protocol.SleeppingTime = SleeppingTime;
                        protocol.WaittingTime = WaittingTime;

                        #region 连接电表
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("ShakeHand") + "......");
                        if (!protocol.ShakingHand(ref strError))
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            dlg.ErrorDlg(lang.GetLanguage(strError));
                            return;
                        }
                        #endregion

                        if (iTimesOfRetry < 2)
                        {
                            iTimesOfRetry++;
                            continue;
                        }
                        else
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }
                    }

                    iTimesOfRetry = 0;
                    Application.DoEvents();
                    // A four-character reply ending in 03 ends the wait; 00 or 04 fails and resets
                    // cStatus to Init.
                    if (sResponse.Substring(2) == "03")
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    else if (sResponse.Substring(2)=="00"||sResponse.Substring(2)=="04")
                    {
                        cStatus = ComStatue.Init;
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure")+"\r");
                        return;
                    }
                    else
                    {
                        // About two seconds between polls, with the bar stepping, since bSendImage
                        // is now false.
                        CommIsDoing();
                        System.Threading.Thread.Sleep(1000);
                        CommIsDoing();
                        System.Threading.Thread.Sleep(1000);
                        CommIsDoing();
                    }
                }
                Application.DoEvents();

                #endregion
                #region 读取校验结果
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadingMD5"));
                bool bMD5Compared = false;
                // Two read attempts. The digest is the last 32 hex characters of the reply, and
                // two empty replies leave bMD5Compared false and fail the run.
                for (int j = 0; j < 2;j++ )
                {
                    protocol.MeterCmd = "001200002C0000FF0700";
                    sResponse = protocol.Read();
                    Application.DoEvents();
                    if(sResponse != "")
                    {
                        byte[] result_md5 = new byte[16];
                        for (int t = 0; t < 16; t++)
                        {
                            result_md5[t] = Convert.ToByte(sResponse.Substring(sResponse.Length - 32 + 2 * t, 2), 16);
                        }
                        // A mismatch ends the run before activation.
                        if (!BytesEquals(md5buf, result_md5))
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        bMD5Compared = true;
                        break;
                    }
                }
                if (!bMD5Compared)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                #endregion
                #region 激活固件

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                // Two activation attempts, immediate or scheduled according to radioButton1.
                for (int j = 0; j < 2;j++ )
                {
                    if (radioButton1.Checked)
                    {
                        protocol.WriteData="0F00";
                        protocol.MeterCmd="001200002C0000FF04";
                        protocol.WriteOrAction = 2;
                    }
                    else
                    {
                        // Scheduled activation uses the same time-and-date layout as the patch
                        // path.
                        protocol.WriteData = "010102020904" + dtTimeActive.Value.Hour.ToString("X2") + dtTimeActive.Value.Minute.ToString("X2") + "00000905" + dtTimeActive.Value.Year.ToString("X4")
                           + dtTimeActive.Value.Month.ToString("X2") + dtTimeActive.Value.Day.ToString("X2") + ((int)dtTimeActive.Value.DayOfWeek).ToString("D").PadLeft(2, '0');
                        protocol.MeterCmd = "001600000F0002FF0400";
                        protocol.WriteOrAction = 1;
                    }

                    bSendSuccessfully = protocol.Write();
                    if (bSendSuccessfully)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();

                // Reports the result of the last activation attempt.
                if (bSendSuccessfully)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                }
                #endregion
            }
            catch (Exception ex)
            {
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ex.Message + "\r");
            }
            finally
            {
                // Restores the controls and closes the current link on every exit, success
                // included.
                progressBar1.Value = 0;
                btnOpen.Enabled = true;
                btnWriteMeter.Enabled = true;
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                groupBox1.Enabled = true;
                groupBox2.Enabled = true;
                groupBox3.Enabled = true;
            }
        }

        /// <summary>
        /// Runs the same page flow as upgradeFullFirmware, with three differences in its code. The
        /// initialise data carries a fixed identifier text and the size, but no MD5. Activation is
        /// always the immediate action, whichever radio button is set. If both MD5 reads return
        /// empty, it logs success and goes on to activation.
        /// </summary>
        private void upgradeFullFirmware_bak()
        {
            bStop = false;

            #region 传入参数
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string sCom = iniFile.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopStripNums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            // The link object is named pro here; reconnects reassign it in the same way.
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False")); //传入参数
            string strMerterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string strAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string strMeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string strPassword = iniFile.ReadStrValue("Config", "Password", "");
            #endregion

            pro.SetCom(sCom, baudRate);
            pro.SetPara(strAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMerterNo);
            pro.Password = strPassword;
            pro.EK = null;
            pro.SleeppingTime = SleeppingTime;
            pro.WaittingTime = WaittingTime;

            string strError = "";
            FormatData fmData = new FormatData();

            try
            {
                btnOpen.Enabled = false;
                btnWriteMeter.Enabled = false;
                groupBox1.Enabled = false;
                groupBox2.Enabled = false;
                groupBox3.Enabled = false;
                this.Cursor = Cursors.WaitCursor;


                #region 连接电表
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!pro.ShakingHand(ref strError))
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strError));
                    return;
                }
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                string sAll = string.Empty;
                string sChecksum = string.Empty;
                string sResponse = string.Empty;

                btnOpen.Enabled = false;
                progressBar1.Value = 0;
                progressBar1.Maximum = 100;

                bSendImage = false;

                if (dgvImageData.Rows.Count == 0)
                {
                    dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                    return;
                }

                ArrayList bytesList = new ArrayList();
                string[] sendmsg = new string[dgvImageData.Rows.Count];
                string tmp = string.Empty;
                for (int i = 0; i < sendmsg.Length; i++)
                {
                    sendmsg[i] = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');
                 
                    bytesList.Add(Convert.ToByte(sendmsg[i].Substring(0, 2), 16));
                    bytesList.Add(Convert.ToByte(sendmsg[i].Substring(2, 2), 16));
                    bytesList.Add(Convert.ToByte(sendmsg[i].Substring(4, 2), 16));
                    bytesList.Add(Convert.ToByte(sendmsg[i].Substring(6, 2), 16));

                    for (int j = 0; j < 256; j++)
                    {
                        tmp = dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString();//将值传入字节数组
                        sendmsg[i] += tmp;
                        bytesList.Add(Convert.ToByte(tmp, 16));
                    }
                    tmp = dgvImageData.Rows[i].Cells["CRC"].Value.ToString().PadLeft(4, '0');
                    tmp = tmp.Substring(2, 2) + tmp.Substring(0, 2);//CRC值高低位顺序更改
                    sendmsg[i] += tmp;
                    bytesList.Add(Convert.ToByte(tmp.Substring(0, 2), 16));
                    bytesList.Add(Convert.ToByte(tmp.Substring(2, 2), 16));
                }

                #region 允许升级
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                pro.WriteData = "0301";
                pro.MeterCmd = "001200002C0000FF0500";
                pro.WriteOrAction = 1;
                bool bSendSuccessfully = pro.Write();
                if (!bSendSuccessfully)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();
                #endregion

                #region 读块大小
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadBlockSize"));
                pro.MeterCmd = "001200002C0000FF0200";
                sResponse = pro.Read();
                if (sResponse == "" || sResponse == null)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                // As in the full path, the block size is only displayed; pages go out whole.
                int imgblocksize = Convert.ToInt32(fmData.GetDetailData_DLMS(sResponse));
                txtimage_block_size.Text = imgblocksize.ToString();
                Application.DoEvents();
                #endregion


                #region 初始化
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Initialize"));
                MD5 md5data = MD5.Create();
                // The digest is still computed over all page bytes, for the read-back comparison
                // below.
                byte[] md5buf = md5data.ComputeHash((byte[])bytesList.ToArray(typeof(byte)));

                // The same fixed initialise layout as upgradePatch: a ten-character identifier led
                // by 0A, then the size as eight hex digits.
                string sSendAll = "0202090A" + fmData.AscToStrHex("CN8N503-01") + "06" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0');

                pro.WriteData = sSendAll;
                pro.MeterCmd = "001200002C0000FF01";

                pro.WriteOrAction = 2;

                bSendSuccessfully = pro.Write();

                if (!bSendSuccessfully)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();

                #endregion

                #region 检查初始化状态是否为1
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_CheckInit"));
                pro.MeterCmd = "001200002C0000FF0600";
                sResponse = pro.Read();
                if (sResponse == "" || sResponse == null)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();

                string result = fmData.GetDetailData_DLMS(sResponse);
                switch (result)
                {
                    case "0":
                        txtStatus.Text = "0：not initiated";
                        break;
                    case "1":
                        txtStatus.Text = "1: Initiated";
                        break;
                    case "2":
                        txtStatus.Text = "2: Verification Initiated";
                        break;
                    case "3":
                        txtStatus.Text = "3: Verification Successful";
                        break;
                    case "4":
                        txtStatus.Text = "4: Verification Failed";
                        break;
                    case "5":
                        txtStatus.Text = "5: Activation Initiated";
                        break;
                    case "6":
                        txtStatus.Text = "6: Activation Successful";
                        break;
                    case "7":
                        txtStatus.Text = "7: Activation Failed";
                        break;
                    default:
                        break;
                }

                if (sResponse.Substring(2, 2) != "01")
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();
                #endregion

                #region 发送固件

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                progressBar1.Value = 0;
                progressBar1.Maximum = dgvImageData.Rows.Count + 1;
                int iStartBag = 0;
                // Resumes from iHaveSendBag when cStatus is still SendBag, as upgradeFullFirmware
                // does.
                if (cStatus == ComStatue.SendBag) // -> continue breakpoint(继续断点) 
                {
                    iStartBag = iHaveSendBag;
                }
                cStatus = ComStatue.SendBag;
                bSendImage = true;
                int iTimesOfRetry = 0;
                for (int i = iStartBag; i < sendmsg.Length; i++)
                {
                    if (bStop)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }

                    string sendbag = sendmsg[i];

                    sendbag = "020206" + i.ToString("X").PadLeft(8, '0') + "09820106" + sendbag;

                    pro.WriteData = sendbag;
                    pro.MeterCmd = "001200002C0000FF0201";

                    bSendSuccessfully = pro.DlmsActionUpgrade();

                    if (!bSendSuccessfully)
                    {
                        if (iTimesOfRetry < 2)
                        {
                            pro.ResetMeter();
                            pro.CloseCom();
                            pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                            pro.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False")); //传入参数
                            pro.SetCom(sCom, baudRate);
                            pro.SetPara(strAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMerterNo);
                            pro.Password = strPassword;
                            pro.EK = null;
                            pro.SleeppingTime = SleeppingTime;
                            pro.WaittingTime = WaittingTime;

                            #region 连接电表
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("ShakeHand") + "......");
                            if (!pro.ShakingHand(ref strError))
                            {
                                ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                                dlg.ErrorDlg(lang.GetLanguage(strError));
                                return;
                            }
                            #endregion
                            // Only the first retry steps i back; a second consecutive failure
                            // moves on to the next page.
                            if (iTimesOfRetry == 0) i--;
                            iTimesOfRetry++;
                            continue;
                        }
                        bSendImage = false;
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }

                    iHaveSendBag = i;
                    iTimesOfRetry = 0;
                    progressBar1.Value = i;
                    Application.DoEvents();
                }//for end
                bSendImage = false;

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                System.Threading.Thread.Sleep(500);
                Application.DoEvents();
                #endregion

                cStatus = ComStatue.CheckBag;

                #region 检查传送情况
                for (int i = 0; i < 1; i++)
                {
                    iTimesOfRetry = 0;
                    while (true)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ImageTransferred"));
                        pro.MeterCmd = "001200002C0000FF0300";
                        sResponse = pro.Read();
                        if (sResponse == "" || sResponse == null)
                        {
                            pro.ResetMeter();
                            pro.CloseCom();
                            pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                            pro.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False")); //传入参数
                            pro.SetCom(sCom, baudRate);
                            pro.SetPara(strAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMerterNo);
                            pro.Password = strPassword;
                            pro.EK = null;
                            pro.SleeppingTime = SleeppingTime;
                            pro.WaittingTime = WaittingTime;

                            #region 连接电表
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("ShakeHand") + "......");
                            if (!pro.ShakingHand(ref strError))
                            {
                                ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                                dlg.ErrorDlg(lang.GetLanguage(strError));
                                return;
                            }
                            #endregion

                            if (iTimesOfRetry < 2)
                            {
                                iTimesOfRetry++;
                                continue;
                            }
                            else
                            {
                                ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                                return;
                            }
                        }
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        iTimesOfRetry = 0;
                        Application.DoEvents();
                        byte[] buffer = new byte[sResponse.Length / 2];
                        for (int j = 0; j < buffer.Length; j++)
                        {
                            buffer[j] = Convert.ToByte(sResponse.Substring(j * 2, 2), 16);
                        }
                        int sendCount = 0;
                        int lenByteNum = 0;
                        string totalCount = string.Empty;
                        int startIndex = 0;

                        //correct count : 212327 00 0101 02 09 AA 01 82FF 1780  -> transfer counter -> 23 23 27 00 0101 02 09 AA 01 11 82 FF 13 39 9C ADC3 ssss Checksum
                        if (buffer[1] < 0x80)
                        {
                            totalCount = Convert.ToString(buffer[1], 16).PadLeft(2, '0');
                            startIndex = 2;
                        }
                        else
                        {
                            lenByteNum = buffer[1] - 0x80;
                            for (int z = 0; z < lenByteNum; z++)
                            {
                                totalCount += Convert.ToString(buffer[2 + z], 16).PadLeft(2, '0');
                            }
                            startIndex = 2 + lenByteNum;
                        }
                        // The count read from the reply must equal the number of pages sent, or
                        // the run stops.
                        sendCount = Convert.ToInt32(totalCount, 16);
                        if (sendCount != sendmsg.Length)
                        {
                            dlg.ErrorDlg("firmware error!");
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }

                        for (int j = startIndex; j < buffer.Length; j++)
                        {
                            for (int k = 0; k < 8; k++)
                            {
                                if (bStop)
                                {
                                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                                    return;
                                }
                                int sendIndex = (j - startIndex) * 8 + k;
                                if (sendIndex >= sendCount) break;
                                byte bitvalue = getBit(k);
                                // A clear bit means that page is resent, with up to two tries and
                                // no re-read of the bitmap afterwards.
                                if ((bitvalue & buffer[j]) != bitvalue)
                                {
                                    string respHex = Byte2String(buffer);
                                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, string.Format("Write transfer missing blocks: {0}...", sendIndex));

                                    string sendbag = sendmsg[sendIndex];

                                    sendbag = "020206" + sendIndex.ToString("X").PadLeft(8, '0') + "09820106" + sendbag;
                                    pro.WriteData = sendbag;
                                    pro.MeterCmd = "001200002C0000FF0201";
                                    for (int t = 0; t < 2; t++)//retry
                                    {
                                        bSendSuccessfully = pro.DlmsActionUpgrade();
                                        Application.DoEvents();

                                        if (bSendSuccessfully)
                                        {
                                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                            break;
                                        }
                                    }
                                }//if end

                            }//小for
                        }//大for
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();
                #endregion

                #region 激活校验
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveVerify"));
                cStatus = ComStatue.ActiveMD5;
                pro.WriteData = "0F00";
                pro.MeterCmd = "001200002C0000FF03";
                pro.WriteOrAction = 2;
                bSendSuccessfully = pro.Write();
                if (!bSendSuccessfully)
                {
                    if (pro.ReturnErrorInfo == "Temporary failure!" || pro.ReturnErrorInfo == "Index was outside the bounds of the array.")
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    else
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();
                #endregion

                Application.DoEvents();
                iTimesOfRetry = 0;
                #region 读取校验状态
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_WaitVerify"));
                while (true)
                {
                    if (bStop)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }
                    pro.MeterCmd = "001200002C0000FF0600";
                    sResponse = pro.Read();
                    if (sResponse == "" || sResponse == null)
                    {
                        pro.ResetMeter();
                        pro.CloseCom();
                        pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                        pro.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False")); //传入参数
                        pro.SetCom(sCom, baudRate);
                        pro.SetPara(strAddr.PadLeft(2, '0'), strMeterAddr.PadLeft(2, '0'), strMerterNo);
                        pro.Password = strPassword;
                        pro.EK = null;
                        pro.SleeppingTime = SleeppingTime;
                        pro.WaittingTime = WaittingTime;

                        #region 连接电表
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("ShakeHand") + "......");
                        if (!pro.ShakingHand(ref strError))
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                            dlg.ErrorDlg(lang.GetLanguage(strError));
                            return;
                        }
                        #endregion

                        if (iTimesOfRetry < 2)
                        {
                            iTimesOfRetry++;
                            continue;
                        }
                        else
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }
                    }

                    iTimesOfRetry = 0;
                    Application.DoEvents();
                    if (sResponse.Substring(2)=="03")
                    {

                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    // 00 or 04 resets cStatus and fails; any other value waits and polls again.
                    if (sResponse.Substring(2)=="00"||sResponse.Substring(2)=="04")
                    {
                        cStatus = ComStatue.Init;
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                        return;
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
                Application.DoEvents();

                #endregion
                #region 读取校验结果
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadingMD5"));
                // Two read attempts. A mismatch fails the run, but two empty replies fall through
                // to the success log.
                for (int j = 0; j < 2; j++)
                {
                    pro.MeterCmd = "001200002C0000FF0700";
                    sResponse = pro.Read();
                    Application.DoEvents();
                    if (sResponse != "")
                    {
                        byte[] result_md5 = new byte[16];
                        for (int t = 0; t < 16; t++)
                        {
                            result_md5[t] = Convert.ToByte(sResponse.Substring(sResponse.Length - 32 + 2 * t, 2), 16);
                        }
                        if (!BytesEquals(md5buf, result_md5))
                        {
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        break;
                    }
                }
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                #endregion
                #region 激活固件

                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                // Always the immediate action, with up to two attempts.
                for (int j = 0; j < 2; j++)
                {
                    pro.WriteData = "0F00";
                    pro.MeterCmd = "001200002C0000FF04";
                    pro.WriteOrAction = 2;

                    bSendSuccessfully = pro.Write();
                    if (bSendSuccessfully)
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();

                if (bSendSuccessfully)
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
                }
                else
                {
                    ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                }
                #endregion
            }
            catch (Exception ex)
            {
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, ex.Message + "\r");
            }
            finally
            {
                progressBar1.Value = 0;
                btnOpen.Enabled = true;
                btnWriteMeter.Enabled = true;
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = Cursors.Default;
                groupBox1.Enabled = true;
                groupBox2.Enabled = true;
                groupBox3.Enabled = true;
            }
        }

        /// <summary>
        /// Hex text of up to len bytes starting at offset, two uppercase digits per byte. It stops
        /// at the end of the array, so the last block of an image comes out shorter, and an offset
        /// at or past the end gives an empty string.
        /// </summary>
        private string CopyBytesToString(byte[] buf, int offset, int len)
        {
            string sRet = "";
            for (int i = 0; i < len; i++)
            {
                if (offset + i >= buf.Length) break;
                sRet += buf[offset + i].ToString("X2");
            }
            return sRet;
        }

        /// <summary>
        /// The whole array as uppercase hex, so {0x0F, 0xA0} gives 0FA0. Used for the MD5 in the
        /// initialise data and in the export file.
        /// </summary>
        public string Byte2String(byte[] byteArray)
        {
            string backString = "";
            for (int i = 0; i < byteArray.Length; i++)
            {
                backString += byteArray[i].ToString("X2");
            }
            return backString;
        }

        /// <summary>
        /// Hex of the first length bytes, but it returns an empty string when length is not smaller
        /// than the array length: a 4-byte array asked for 4 bytes gives an empty string.
        /// ReadBinFile's header test therefore lets files of four bytes or fewer through.
        /// </summary>
        public string Byte2String(byte[] byteArray,int length)
        {
            if (length >= byteArray.Length) return string.Empty;
            string backString = "";
            for (int i = 0; i < length; i++)
            {
                backString += byteArray[i].ToString("X2");
            }
            return backString;
        }

        /// <summary>
        /// Mask for bit position col, counted from the most significant bit: 0 gives 0x80 and 7
        /// gives 0x01. Any other value gives 0, and a zero mask makes the missing-page test (mask
        /// &amp; byte) != mask false.
        /// </summary>
        private byte getBit(int col)
        {
            switch (col)
            {
                case 7:
                    return 0x01;
                case 6:
                    return 0x02;
                case 5:
                    return 0x04;
                case 4:
                    return 0x08;
                case 3:
                    return 0x10;
                case 2:
                    return 0x20;
                case 1:
                    return 0x40;
                case 0:
                    return 0x80;
                default:
                    return 0x00;
            }
        }

        /// <summary>
        /// Steps the bar by one and wraps to 0 just before Maximum, so Value never passes Maximum,
        /// which ProgressBar rejects with an exception. With Maximum 3 the values run 1, 2, then 1
        /// again. It does nothing while bSendImage is set.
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
        /// Same stepping as CommIsDoingImport. The verification polls call it between one-second
        /// sleeps to show activity while the run waits.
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
        /// Clears the grid, asks for a file and sets the image identifier to the file name without
        /// its extension. The extension test ignores case. A .bin file goes to ReadBinFile; a .hex
        /// file builds the data and CRC columns, is parsed by readfile and finished by
        /// paidFFandcrc. Any other extension only updates the path and identifier.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                dgvImageData.Rows.Clear();
                OpenFileDialog odg = new OpenFileDialog();
                odg.Title = lang.GetLanguage("FirmwareUpgrade");
                odg.Filter = "all files|*.*|(*.bin)|*.bin|(*.HEX)|*.HEX";
                if (odg.ShowDialog() == DialogResult.OK)
                {
                    tbImageIdentifier.Text = Path.GetFileNameWithoutExtension(odg.FileName);
                    tbPath.Text = odg.FileName;
                    if (odg.FileName.ToLower().EndsWith(".bin"))
                    {
                        ReadBinFile(odg.FileName);
                        if (BinFileBytes != null)
                        {
                            // tbSize and bPackagePatch change only when ReadBinFile kept the
                            // bytes, so a rejected file leaves the earlier size and path choice in
                            // place.
                            tbSize.Text = BinFileBytes.Length.ToString();
                            bPackagePatch = true;
                        }
                    }
                    else if (odg.FileName.ToLower().EndsWith(".hex"))
                    {
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_LoadImgFile"));
                        dgvImageData.Rows.Clear();

                        // Columns are added only while the grid still has its three designer
                        // columns, so a second .hex file reuses them. The names are two-digit
                        // uppercase hex, 00 to FF, the keys every other method uses to address
                        // data cells.
                        if (dgvImageData.Columns.Count <= 3)
                        {
                            progressBar1.Value = 0;
                            progressBar1.Maximum = 256;
                            for (int i = 0; i < 256; i++)
                            {
                                string strIdx = i.ToString("X").PadLeft(2, '0');
                                dgvImageData.Columns.Add(strIdx, strIdx);
                                dgvImageData.Columns[strIdx].SortMode = DataGridViewColumnSortMode.NotSortable;
                                CommIsDoingImport();
                            }
                            dgvImageData.Columns.Add("CRC", "CRC");
                            dgvImageData.Columns["CRC"].SortMode = DataGridViewColumnSortMode.NotSortable;
                        }

                        // Repaints before the long parse, since the parse runs on the UI thread.
                        Refresh();


                        // On a parse failure the grid is emptied, so no partial image can be sent
                        // or exported.
                        if (!readfile(odg.FileName))
                        {
                            dgvImageData.Rows.Clear();
                            ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Failed!"));
                            return;
                        }

                        Refresh();
                        paidFFandcrc();
                        // Each page is 262 bytes (4 address, 256 data, 2 CRC), so 90 pages give
                        // 23580; this is the size sent in the initialise step.
                        tbSize.Text = Convert.ToString(dgvImageData.Rows.Count * 262);
                        progressBar1.Value = 0;
                        bPackagePatch = false;
                        ((Main_CN8N503)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success"));
                    }
                }
            }
            catch (Exception ex)
            {
                ((Main_CN8N503)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reads the whole file into BinFileBytes and its length into BinFileSize. A file whose
        /// first four bytes are 00 00 30 00 is rejected: BinFileBytes becomes null and a message
        /// box is shown, while BinFileSize keeps the length. Open errors reach btnOpen_Click's
        /// catch.
        /// </summary>
        private void ReadBinFile(string str_file_path)
        {
            firmware_ChekcSum = 0;
            firmware_CheckLen = 0;
            FileStream fs = new FileStream(str_file_path, FileMode.Open);//创建读取文件的文件
            int intlength = (int)fs.Length;//获得文件的长度

            BinFileBytes = new byte[intlength];//将文件的大小赋予bytes属性并开辟空间存储文件
            int len = fs.Read(BinFileBytes, 0, intlength);//从文件中提取数据，存入bytes属性中
            fs.Flush();
            fs.Close();

            // Set before the header test, so it holds the length even for a rejected file.
            BinFileSize = intlength;

            if (Byte2String(BinFileBytes,4) == "00003000")
            {
                BinFileBytes = null;
                MessageBox.Show("This firmware file is incorrect!");
            }
        }

        /// <summary>
        /// Only sets bStop. The running upgrade sees it at its next check, after the meter exchange
        /// in progress has finished.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            bStop = true;
        }

        /// <summary>
        /// Writes the grid pages to a file, and refuses to when the loaded image is a .bin patch. A
        /// name ending in .bin (the test is case-sensitive) gets the raw 262-byte pages back to
        /// back. Any other name gets a text file: a fixed header line with the size, one frame line
        /// per page in the form the upgrade sends, and a final MD5: line over all page bytes.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            if(bPackagePatch)
            {
                MessageBox.Show("This firmware file cannot be exported!");
                return;
            }

            StreamWriter sw = null;
            Stream streamWriter = null;
            BinaryWriter binWriter = null;

            try
            {
                if (dgvImageData.Rows.Count == 0)
                {
                    dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                    return;
                }
                SaveFileDialog sdg = new SaveFileDialog();
                sdg.Filter = "firmware File(*.bin)|*.bin";
                if (sdg.ShowDialog() != DialogResult.OK) return;
                if (File.Exists(sdg.FileName)) File.Delete(sdg.FileName);

                if (sdg.FileName.EndsWith(".bin"))
                {
                    streamWriter = new FileStream(sdg.FileName, FileMode.Create);
                    binWriter = new BinaryWriter(streamWriter);
                }
                else
                {
                    // The text path writes only hex and fixed letters, so ASCII covers every
                    // character.
                    sw = new StreamWriter(sdg.FileName, false, Encoding.ASCII);
                }

                ArrayList bytesList = new ArrayList();
                string[] sendmsg = new string[dgvImageData.Rows.Count];
                string tmp = string.Empty;

                if (!sdg.FileName.EndsWith(".bin"))
                    sw.WriteLine("0202090A484C594444534432383506" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0'));
                for (int i = 0; i < sendmsg.Length; i++)
                {
                    sendmsg[i] = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');
                    bytesList.Add(Convert.ToByte(sendmsg[i].Substring(0, 2), 16));
                    bytesList.Add(Convert.ToByte(sendmsg[i].Substring(2, 2), 16));
                    bytesList.Add(Convert.ToByte(sendmsg[i].Substring(4, 2), 16));
                    bytesList.Add(Convert.ToByte(sendmsg[i].Substring(6, 2), 16));

                    for(int j = 0; j < 256; j++)
                    {
                        tmp = dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString();//将值传入字节数组
                        sendmsg[i] += tmp;
                        bytesList.Add(Convert.ToByte(tmp, 16));
                    }
                    tmp = dgvImageData.Rows[i].Cells["CRC"].Value.ToString().PadLeft(4, '0');
                    // Low byte first, as in the upgrade, so the exported pages match what the
                    // meter receives.
                    tmp = tmp.Substring(2, 2) + tmp.Substring(0, 2);//CRC值高低位顺序更改
                    sendmsg[i] += tmp;
                    bytesList.Add(Convert.ToByte(tmp.Substring(0, 2), 16));
                    bytesList.Add(Convert.ToByte(tmp.Substring(2, 2), 16));
                    if (sdg.FileName.EndsWith(".bin"))
                    {
                        // String2Byte turns the 524-digit page text back into 262 bytes.
                        binWriter.Write(String2Byte(sendmsg[i]));
                    }
                    else
                    {
                        // The same frame text that upgradeFullFirmware sends for page i.
                        sw.WriteLine("020206" + i.ToString("X").PadLeft(8, '0') + "09820106" + sendmsg[i]);
                    }
                }

                if (!sdg.FileName.EndsWith(".bin"))
                {
                    MD5 md5data = MD5.Create();
                    // The digest covers all pages in order, so it matches the one
                    // upgradeFullFirmware sends in its initialise data.
                    byte[] md5buf = md5data.ComputeHash((byte[])bytesList.ToArray(typeof(byte)));
                    sw.WriteLine("MD5:" + Byte2String(md5buf));
                }

                MessageBox.Show("Export firmware file finished!");
            }
            finally
            {
                // There is no catch block; writers opened before an exception are still closed
                // here before the exception leaves the handler.
                Cursor = Cursors.Default;
                if (sw != null) sw.Close();
                if (binWriter != null) binWriter.Close();
                if (streamWriter != null) streamWriter.Close();
            }
        }

        /// <summary>
        /// Two hex characters per byte. An odd final character is ignored, so ABC gives one byte,
        /// 0xAB. A non-hex pair throws FormatException.
        /// </summary>
        public byte[] String2Byte(string str)
        {
            byte[] ret = new byte[str.Length / 2];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = (byte)(Convert.ToInt32(str.Substring(i * 2, 2), 16));
            }
            return ret;
        }
    }
}
