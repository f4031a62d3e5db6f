/*
 * Turns a firmware file into meter transfers from a WinForms screen. btnOpen_Click chooses the
 * loader by extension: ReadBinFile keeps the raw .bin bytes, while readfile and paidFFandcrc lay
 * an Intel HEX file into the grid as address pages with a CRC per row. btnWriteMeter_Click then
 * runs upgradePatch or upgradeFullFirmware. Each reads link settings from sys.cfg, opens a
 * Protocol session and steps through enable, block size, initiate, status check, block sending,
 * missing-block resends, verification polling, MD5 check and activation. Loading and writing share
 * state through the grid, BinFileBytes, BinFileSize, tbSize and bPackagePatch, and a full-image
 * run leaves cStatus and iHaveSendBag behind for the next one. btnExport_Click writes the grid's
 * blocks to a file in the same form the full-image path sends them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using IniFiles;
using Protocol;

namespace PRIRALIO.VALRARA
{
    /// <summary>
    /// Screen that loads a firmware image and transfers it to the meter. A .bin file is sent as a
    /// patch, cut into blocks of the size the meter reports. An Intel HEX file is laid out in the
    /// grid as 256-byte rows, each sent as one 262-byte block. All meter traffic runs on the UI
    /// thread, and the Application.DoEvents calls between steps keep the window and the Stop button
    /// responsive.
    /// </summary>
    public class FirmwareUpgradePatch : UserControl
    {
        #region Param
        /// <summary>
        /// Supplies the display text for every key passed to GetLanguage, both for the log lines
        /// written through Main_VALRARA and for the labels and dialog titles on this screen.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Used only through GetDetailData_DLMS, which turns a hex reply from the meter into the
        /// block size or the transfer status that the upgrade methods compare.
        /// </summary>
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the error dialogs for a missing image, a failed handshake or an empty grid; the
        /// log in the main window is written separately.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        private bool stop = false;
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Always the Main_VALRARA passed to the constructor, so the casts to it throughout this
        /// class hold.
        /// </summary>
        private Form main;
        /// <summary>
        /// Index of the last block acknowledged in full-image mode. It is kept between runs so that
        /// a transfer left in the SendBag state resumes from it.
        /// </summary>
        int iHaveSendBag = 0;
        /// <summary>
        /// Stage of the last transfer. Only SendBag is ever read back, to choose the resume point
        /// in upgradeFullFirmware.
        /// </summary>
        ComStatue cStatus = ComStatue.Init;
        /// <summary>
        /// Set by the Stop button and polled by the transfer loops. The click is only handled while
        /// a loop calls Application.DoEvents, because the transfer itself runs on the UI thread.
        /// </summary>
        private bool bStop = false;
        /// <summary>
        /// Byte count of the last .bin read by ReadBinFile. It is set even when the file is
        /// refused, and the patch paths divide it by the meter's block size to count blocks.
        /// </summary>
        private int BinFileSize = 0;
        /// <summary>
        /// Raw contents of the last .bin. It is null before any .bin load and after a refused file,
        /// which is why upgradePatch tests for null before it opens the port.
        /// </summary>
        private byte[] BinFileBytes;
        /// <summary>
        /// 260 bytes: 4 address bytes then 256 data bytes, the layout of one grid row without its
        /// CRC; filled by initFF.
        /// </summary>
        byte[] byte_FF = new byte[260];
        private ulong firmware_ChekcSum = 0;
        private long firmware_CheckLen = 0;
        /// <summary>
        /// While true, CommIsDoing and CommIsDoingImport leave the progress bar alone, so the send
        /// loop's own position is not overwritten.
        /// </summary>
        private bool bSendImage = false;
        /// <summary>
        /// True after a .bin load and false after a HEX load; it selects the write path and blocks
        /// export.
        /// </summary>
        private bool bPackagePatch = false;
        #endregion

        /// <summary>
        /// canwrite decides whether the write button starts enabled.
        /// </summary>
        public FirmwareUpgradePatch(Main_VALRARA m, bool canwrite)
        {
            // Creates the designer controls; every later line in the constructor touches them, so
            // this call must come first.
            InitializeComponent();
            // Kept as Form, and each use casts it back to Main_VALRARA for WriteLogInRichedit.
            main = m;
            // Only the starting state: the finally block of every transfer method sets the write
            // button enabled again, whatever canwrite was.
            btnWriteMeter.Enabled = canwrite;
            lbPath.Text = lang.GetLanguage("ImgPath");
        }

        /// <summary>
        /// Replaces the designer's fixed captions with text for the current language. It is called
        /// once, from the Load handler, after the font settings.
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
        /// Runs when the control is first loaded: applies fonts from sys.cfg, the language texts,
        /// the initial transfer stage and the 0xFF row template, then sets the default activation
        /// time.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            // sys.cfg is looked up in the application's startup folder, the same file the transfer
            // methods read their port and meter settings from.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(ini, this);
            
            // CheckForIllegalCrossThreadCalls is static, so this turns the check off for every
            // control in the process, not only this screen.
            Control.CheckForIllegalCrossThreadCalls = false;     // 解决部分设备下线程间操作无效

            GetLocalLanguage();
            // Starting at Init means the first full-image run sends from block 0 instead of
            // resuming at iHaveSendBag.
            cStatus = ComStatue.Init;
            // byte_FF must be filled before anything reads it; here it is prepared once per load
            // of the control.
            initFF();

            // Default scheduled activation is tomorrow at 01:08:00 local time. Only hour and
            // minute reach the meter, and seconds are sent as 00.
            DateTime d = DateTime.Now.AddDays(1);
            dtTimeActive.Value = new DateTime(d.Year, d.Month, d.Day, 1, 8, 0);
        }

        /// <summary>
        /// Four zero address bytes, then 0xFF in indices 4 to 259.
        /// </summary>
        private void initFF()
        {
            byte_FF[0] = 0x00;
            byte_FF[1] = 0x00;
            byte_FF[2] = 0x00;
            byte_FF[3] = 0x00;
            for (int i = 0; i < 0x100; i++)
            {
                byte_FF[i + 4] = 0xff;
            }

        }

        #region 判断两个数组是否相等
        /// <summary>
        /// Byte-by-byte comparison; arrays of different length are unequal. Neither argument may be
        /// null.
        /// </summary>
        private Boolean BytesEquals(byte[] array1, byte[] array2)
        {
            // Length is compared first, so two arrays of different size are unequal without a byte
            // loop. In the MD5 checks both arrays have 16 bytes.
            if (array1.Length != array2.Length) return false;
            for (int i = 0; i < array1.Length; i++)
                if (array1[i] != array2[i]) return false;

            return true;
        }
        #endregion



        /// <summary>
        /// Completes every grid row after a HEX load. Empty data cells become "FF". Then the CRC
        /// column gets a 16-bit value over the 4-byte row address followed by the 256 data bytes,
        /// 260 bytes in all. Finally rows are numbered from 1 and marked not transferred.
        /// </summary>
        private void paidFFandcrc()
        {

            // One CRC helper serves all rows; chksum_calculate takes a start value, the buffer and
            // the number of bytes to cover.
            CalculateCRC crc = new CalculateCRC();
            // Reused for every row. Each row overwrites all 260 bytes, 4 address bytes and 256
            // data bytes, so no value from the previous row can leak into the next CRC.
            byte[] bytesCrcEx = new byte[260];

            // The bar counts rows here, though CommIsDoingImport steps it as a busy indicator that
            // wraps one short of Maximum.
            progressBar1.Value = 0;
            progressBar1.Maximum = dgvImageData.Rows.Count;

            int icol = 0;
            int datacount = 0;

            // Every row in the grid is completed, including rows readfile appended for skipped
            // pages, which hold no data at all until the FF fill below.
            for (int i = 0; i < dgvImageData.Rows.Count; i++)
            {
                // The address is held as hex text; padding to 8 digits gives exactly four bytes,
                // most significant first. Example: "12300" becomes "00012300", which is 00 01 23
                // 00.
                string str_addr = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');

                // Convert.ToByte with base 16 throws on text that is not hex, and btnOpen_Click's
                // catch logs the message; AddRow always writes 8 hex digits, so the rows built by
                // readfile parse cleanly.
                bytesCrcEx[0] = Convert.ToByte(str_addr.Substring(0, 2), 16);
                bytesCrcEx[1] = Convert.ToByte(str_addr.Substring(2, 2), 16);
                bytesCrcEx[2] = Convert.ToByte(str_addr.Substring(4, 2), 16);
                bytesCrcEx[3] = Convert.ToByte(str_addr.Substring(6, 2), 16);

                for (int j = 0; j < 0x100; j++)
                {
                    // Byte columns are named "00" to "FF". A cell no HEX record wrote is still
                    // null and becomes 0xFF, so gaps in the image read as erased bytes.
                    if (dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value == null)
                    {
                        dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value = "FF";
                    }
                    // Cells set by readfile hold two hex digits copied from the file. Anything
                    // that is not hex throws here and the whole load ends in btnOpen_Click's
                    // catch.
                    bytesCrcEx[j + 4] = Convert.ToByte(dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString(), 16);
                }
                ushort Check = 0;
                // The CRC starts at 0xFFFF and the result is inverted by XOR 0xFFFF. It is stored
                // as four hex digits, high byte first, and the sender swaps the bytes.
                Check = crc.chksum_calculate(0xffff, bytesCrcEx, bytesCrcEx.Length);
                Check = (ushort)(Check ^ 0xffff);
                dgvImageData.Rows[i].Cells["CRC"].Value = Check.ToString("X").PadLeft(4, '0');
                // One busy step per row keeps the bar moving during long images.
                CommIsDoingImport();
            }
            for (int i = 0; i <= datacount - icol - 2; i++)
            {

                dgvImageData.Rows.RemoveAt(icol + 1);
            }


            for (int i = icol; i < dgvImageData.Rows.Count; i++)
            {
                // No is rewritten as a number starting at 1, replacing the string AddRow stored;
                // Transferred is a hidden column and is reset to false on every load.
                dgvImageData.Rows[i].Cells["No"].Value = (i + 1);
                dgvImageData.Rows[i].Cells["Transferred"].Value = false;
            }

        }

        #region 文件处理
        /// <summary>
        /// Reads an Intel HEX file into the grid, one row per 256-byte address page. Only the line
        /// length decides the record kind, except that a data record (type 00) of any length is
        /// read as one. A 15-character line is taken as an extended linear address record whose
        /// two data bytes are the upper 16 address bits. All other lines are skipped. Returns false
        /// when a data record comes before any upper address or on a lower page than the previous
        /// record, or on any read or parse error.
        /// </summary>
        private bool readfile(string str_file_path)
        {
            firmware_ChekcSum = 0;
            firmware_CheckLen = 0;
            // HEX records are plain ASCII text, which GB2312 decodes as the same characters. The
            // reader is disposed in finally, so it is closed on every early return inside try as
            // well.
            StreamReader sr = new StreamReader(str_file_path, Encoding.GetEncoding("GB2312"));

            // UInt32.MaxValue marks that no upper address has been seen yet.
            uint high_addr = UInt32.MaxValue;
            uint low_addr = 0;
            uint total_addr = 0;
            uint total_addr1 = UInt32.MaxValue;

            // Maximum 500 is only the cycle length of the busy bar, because the number of lines is
            // not known before the file has been read.
            progressBar1.Value = 0;
            progressBar1.Maximum = 500;
            Int64 ch = 1;
            int rowCount = 0;

            try
            {
                #region 
                // Each line is read and classified on its own; the only state carried between
                // lines is the upper address and the page of the last row.
                while (!sr.EndOfStream)
                {
                    CommIsDoingImport();
                    string str_TempData = sr.ReadLine();
                    // Data records (type 00) of any length are handled by case 43.
                    bool isData = str_TempData.Length > 10 && str_TempData.Substring(7, 2) == "00";
                    switch (isData ? 43 : str_TempData.Length)
                    {
                        // Such a line is colon, count, 4-digit offset, 2-digit type, 4 data digits
                        // and a 2-digit checksum, so Substring(9, 4) takes the two data bytes. Any
                        // 15-character line that is not a data record lands here, whatever its
                        // type field says.
                        case 15:
                            high_addr = Convert.ToUInt32(str_TempData.Substring(9, 4), 16);
                            break;
                        // 43 characters fit a data record with 16 data bytes, 11 fixed characters
                        // plus 32 data digits. Because isData routes every type 00 record here,
                        // the byte count read below, not the line length, decides how many bytes
                        // are copied.
                        case 43:
                            // Returning inside try still runs finally, so the reader is closed;
                            // btnOpen_Click then clears the grid and logs the failure.
                            if (high_addr == UInt32.MaxValue) return false;
                            // Substring(3, 4) is the 16-bit offset field of the record, after the
                            // colon and the two count digits.
                            low_addr = Convert.ToUInt32(str_TempData.Substring(3, 4), 16);
                            // Full 32-bit address. Example: upper 0x0001 and offset 0x2340 give
                            // 0x00012340, on page 0x000123.
                            total_addr = high_addr * 65536 + low_addr;
                            // total_addr1 is the page (address / 256) of the last row, and
                            // UInt32.MaxValue means no row yet. The first row starts at its page,
                            // rounded down to a multiple of 256.
                            if (total_addr1 == UInt32.MaxValue)
                            {
                                AddRow(total_addr / 0x100 * 0x100);
                                total_addr1 = total_addr / 0x100;
                            }
                            else
                            {
                                uint total_addr_temp = total_addr / 0x100;
                                if (total_addr_temp < total_addr1) return false;

                                // When the page moves forward, one row is appended per page up to
                                // the current one. Example: last page 0x12 and new page 0x15
                                // append rows 0x1300, 0x1400 and 0x1500. The middle two stay empty
                                // and are filled with FF later.
                                if (total_addr_temp - total_addr1 != 0)
                                {
                                    uint blockAddr = 0;
                                    for (int num = 0; num < total_addr_temp - total_addr1; num++)
                                    {
                                        blockAddr = (total_addr1 + (uint)num) * 0x100;
                                        AddRow(blockAddr + 0x100);
                                    }

                                    // The page moves to the current one, so the next record is
                                    // compared with it and the last grid row stays the row for
                                    // this page.
                                    total_addr1 = total_addr / 0x100;
                                }
                            }
                            // 1-based index of the 16-byte slice inside the 256-byte row. Example:
                            // offset 0x2340 gives (0x40 / 0x10) + 1 = 5.
                            rowCount = ((int)low_addr % 0x100) / 0x10 + 1;

                            // Byte count field, the two hex digits after the colon. Data digits
                            // start at index 9, two per byte, which is where Substring(9 + 2 * b,
                            // 2) reads.
                            int byteCount = Convert.ToInt32(str_TempData.Substring(1, 2), 16);
                            for (int b = 0; b < byteCount; b++)
                            {
                                // A record may cross a page boundary. Example: 16 bytes at offset
                                // 0x23F8 put 8 bytes in page 0x23, then byte 8 lands at 0x2400 and
                                // a new row for page 0x24 is started for it and the rest.
                                uint byteAddr = total_addr + (uint)b;
                                if (byteAddr / 0x100 != total_addr1)
                                {
                                    AddRow(byteAddr / 0x100 * 0x100);
                                    total_addr1 = byteAddr / 0x100;
                                }
                                // Position is the byte's offset within the page plus 3, skipping
                                // No, Transferred and Address. Example: address 0x2345 writes
                                // column index 0x45 + 3 = 72, which is column "45".
                                dgvImageData.Rows[dgvImageData.Rows.Count - 1].Cells[(int)(byteAddr % 0x100) + 3].Value = str_TempData.Substring(9 + 2 * b, 2);
                            }

                            break;
                        default:
                            break;
                    }
                    ch++;
                }
                #endregion
            }
            catch (Exception ex)
            {
                return false;
            }
            finally
            {
                sr.Dispose();
                sr.Close();               
            }

            UInt64 sum = 0;
            for (long i = firmware_CheckLen; i < 0x5c00; i++)
                sum += 0xff;
            firmware_ChekcSum += sum;

            return true;
        }

        /// <summary>
        /// Appends one empty row for the page that starts at addr. No is stored as a 1-based string
        /// until paidFFandcrc renumbers it, and Address is 8 uppercase hex digits, the form that
        /// paidFFandcrc and the senders parse back. Example: addr 0x12300 gives "00012300".
        /// </summary>
        private void AddRow(uint addr)
        {
            dgvImageData.Rows.Add(1);
            dgvImageData.Rows[dgvImageData.Rows.Count - 1].Cells["No"].Value = (dgvImageData.Rows.Count).ToString();
            dgvImageData.Rows[dgvImageData.Rows.Count - 1].Cells["Address"].Value = addr.ToString("X8");
        }

        /// <summary>
        /// Copies the 16 data bytes of one record into the last grid row, so rows fill in file
        /// order. Cells are indexed by position: columns 0 to 2 are No, Transferred and Address, so
        /// byte column "00" has index 3. Example: slice 5 starts at index 3 + 4*16 = 67, which is
        /// column "40".
        /// </summary>
        private void adddata(string str_data, ref uint laddr, int rowCount)
        {
            int Row_count = dgvImageData.Rows.Count;
            // Offset 9 skips the colon, byte count, address and record type; 0x20 hex digits are
            // the 16 data bytes.
            str_data = str_data.Substring(9, 0x20);   //直接读数据，不要后面的校验
            for (int i = 0; i < 0x10; i++)
            {

                dgvImageData.Rows[Row_count - 1].Cells[i + 3 + (rowCount - 1) * 0x10].Value = str_data.Substring(2 * i, 2);
            }
        }
        #endregion

        private void addrowtodgv()
        {
        }

        #region 编程
        /// <summary>
        /// A loaded .bin goes through the block-sized patch path, and a loaded HEX through the
        /// 262-byte row path.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // bPackagePatch is false until a .bin has loaded, so before any load the HEX path
            // runs; it connects to the meter first and then stops with the load error because the
            // grid is empty.
            if (bPackagePatch)
                upgradePatch();
            else
                upgradeFullFirmware();
        }

        /// <summary>
        /// Same sequence as upgradePatch, but with the command set of upgradeFullFirmware and
        /// without the MD5 read-back before activation.
        /// </summary>
        private void upgradePatch_bak()
        {
            // BinFileBytes must not be null here: this test reads Length directly, and it runs
            // before the try block, so nothing in this method's finally applies to a throw at this
            // point.
            if (BinFileBytes.Length == 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                return;
            }

            // Cleared at the start so that a Stop pressed during an earlier run does not end this
            // one at its first check.
            bStop = false;

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            string str_Port = ini.ReadStrValue("COM", "COM", "COM1");
            int int_BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iLoopNum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            // Created outside try so that the finally block can reset and close it on every exit,
            // including a failed handshake.
            Protocol.Protocol prt = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);


            prt.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string str_MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string str_PrimaryAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string str_MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");

            // Port and baud rate come from the COM section of sys.cfg, defaulting to COM1 and
            // 1200.
            prt.SetCom(str_Port, int_BaudRate);
            prt.SetPara(
                str_PrimaryAddr.PadLeft(2, '0'),
                str_MeterAddr.PadLeft(2, '0'),
                str_MeterNo);

            prt.Password = Password;
            prt.EK = null;
            prt.SleeppingTime = SleeppingTime;
            prt.WaittingTime = WaittingTime;


            string returnmsg = "";
            FormatData formatData = new FormatData();
            try
            {
                btnOpen.Enabled = false;
                btnWriteMeter.Enabled = false;
                groupBox1.Enabled = false;
                groupBox2.Enabled = false;
                groupBox3.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                // take dlms

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // Nothing else is sent until the handshake succeeds; a failure logs the protocol's
                // error text and shows the translated returnmsg.
                if (!prt.ShakingHand(ref returnmsg))
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prt.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnmsg));
                    return;
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string returnVal = string.Empty;
                string ImageTransferredStatus = string.Empty;
                string ActivateImageInfo = string.Empty;
                progressBar1.Value = 0;
                progressBar1.Maximum = 100;
                bSendImage = false;

                ArrayList a = new ArrayList();

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                prt.WriteData = "0301";
                prt.MeterCmd = "001200002C0000FF0500";
                prt.WriteOrAction = 1;
                bool b = prt.Write();
                if (!b)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                
                
                // Between steps, DoEvents lets the log repaint and queued clicks run; Stop is only
                // acted on inside the loops below.
                Application.DoEvents();

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadBlockSize"));
                prt.MeterCmd = "001200002C0000FF0200";
                returnVal = prt.Read();

                if (returnVal == "" || returnVal == null)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                // The reply parsed to a number is the block size that cuts BinFileBytes below. A
                // value of 0 makes the division throw and the catch logs the message.
                int image_block_size = Convert.ToInt32(format.GetDetailData_DLMS(returnVal));
                txtimage_block_size.Text = image_block_size.ToString();
                Application.DoEvents();


                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Initialize"));
                //str_hash:md5
                MD5 md5 = MD5.Create();
                byte[] byt_md5 = md5.ComputeHash(BinFileBytes);
                // The size sent is tbSize, which btnOpen_Click set to the .bin byte count after
                // the file was accepted.
                string str_dlms = "0202090A" + formatData.AscToStrHex("VALRARA-01") + "06" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0');
                prt.WriteData = str_dlms;
                prt.MeterCmd = "001200002C0001FF01";
                prt.WriteOrAction = 2;

                b = prt.Write();
                if (!b)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();


                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_CheckInit"));
                // Reads the transfer status right after initiating; only status 1 lets the upgrade
                // go on.
                prt.MeterCmd = "001200002C0000FF0600";
                returnVal = prt.Read();
                if (returnVal == "" || returnVal == null)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();

                switch (format.GetDetailData_DLMS(returnVal))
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
                }
                if (returnVal.Substring(2, 2) != "01")
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();


                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                progressBar1.Value = 0;
                // Ceiling division. Example: 600 bytes in 200-byte blocks divide evenly into 3
                // blocks, so the remainder test adds nothing; 601 bytes would give 4.
                int packagenum = BinFileSize / image_block_size;
                if (BinFileSize % image_block_size != 0)
                {
                    packagenum++;
                }
                progressBar1.Maximum = packagenum;
                
                // Sending always starts at block 0 here; this path has no resume point, unlike the
                // full-image path with iHaveSendBag.
                for (int i = 0; i < packagenum; i++)
                {
                    if (bStop)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                        return;
                    }
                    // The last block is shorter when the size is not a multiple of the block size,
                    // and its length form below is computed from what was actually copied.
                    string data = CopyBytesToString(BinFileBytes, i * image_block_size, image_block_size);
                    
                    string strLen;
                    if (data.Length >= 2 * 256)
                    {
                        strLen = "82" + (data.Length / 2).ToString("X4");
                    }
                    else if (data.Length >= 2 * 128)
                    {
                        strLen = "81" + (data.Length / 2).ToString("X2");
                    }
                    else
                    {
                        strLen = (data.Length / 2).ToString("X2");
                    }
                    
                    data = "020206" + i.ToString("X").PadLeft(8, '0') + "09" + strLen + data;
                    prt.WriteData = data;
                    prt.MeterCmd = "001200002C0000FF0201";

                    // One failed block send ends the upgrade here; there is no reconnect in this
                    // loop.
                    if (!prt.DlmsActionUpgrade())
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    progressBar1.Value = i;
                    Application.DoEvents();
                }
                bSendImage = false;
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();

                #region check missing blocks
                // cStatus leaves SendBag-related values; only the full-image path compares it, so
                // this only makes a later full-image run start at block 0.
                cStatus = ComStatue.CheckBag;
                int repeat = 0;
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ImageTransferred"));
                while (true)
                {
                    prt.MeterCmd = "001200002C0000FF0300";
                    returnVal = prt.Read();
                    if (returnVal == "")
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    // Collected afresh on every pass, with the block numbers in ascending order as
                    // found in the bitmap.
                    int[] missingblock = new int[500];
                    // The first two hex digits of the reply are skipped before the length form is
                    // read.
                    returnVal = returnVal.Substring(2);
                    int count;
                    if (returnVal.Substring(0, 2) == "81")
                    {
                        count = Convert.ToByte(returnVal.Substring(2, 2), 16);
                        returnVal = returnVal.Substring(4);
                    }
                    else if (returnVal.Substring(0, 2) == "82")
                    {
                        count = Convert.ToUInt16(returnVal.Substring(2, 4), 16);
                        returnVal = returnVal.Substring(6);
                    }
                    else
                    {
                        count = Convert.ToByte(returnVal.Substring(0, 2), 16);
                        returnVal = returnVal.Substring(2);
                    }

                    int missingcount = 0;
                    for (int i = 0; i < returnVal.Length / 2; i++)
                    {
                        string t_buf = returnVal.Substring(2 * i, 2);
                        t_buf = Convert.ToString(Convert.ToByte(t_buf, 16), 2).PadLeft(8, '0');
                        for (int n = 0; n < 8; n++)
                        {
                            if ((i * 8 + n) >= count)
                            {
                                break;
                            }
                            if ((t_buf.Substring(n, 1) == "0"))
                            {
                                missingblock[missingcount] = i * 8 + n;
                                missingcount++;
                            }
                        }
                    }
                    // Each bitmap read counts as one pass; still missing blocks on the third read
                    // end the upgrade.
                    repeat++;
                    if (missingcount != 0)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, "Transfer missing blocks: " + missingcount + "\r");
                        if (repeat >= 3)
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                    }
                    progressBar1.Value = 0;
                    progressBar1.Maximum = missingcount;

                    for (int i = 0; i < missingcount; i++)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, "Write transfer missing blocks: " + missingblock[i] + "...");

                        // The same slice as the first send, found from the block number, so a
                        // resent block matches its first copy byte for byte.
                        string data = CopyBytesToString(BinFileBytes, missingblock[i] * image_block_size, image_block_size);
                        if (bStop)
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                            return;
                        }

                        string strLen;
                        if (data.Length >= 2 * 256)
                        {
                            strLen = "82" + (data.Length / 2).ToString("X4");
                        }
                        else if (data.Length >= 2 * 128)
                        {
                            strLen = "81" + (data.Length / 2).ToString("X2");
                        }
                        else
                        {
                            strLen = (data.Length / 2).ToString("X2");
                        }

                        // The block number from the bitmap, not the loop index, goes into the
                        // payload.
                        data = "020206" + missingblock[i].ToString("X").PadLeft(8, '0') + "09" + strLen + data;
                        prt.WriteData = data;
                        prt.MeterCmd = "001200002C0000FF0201";
                        
                        if (!prt.DlmsActionUpgrade())
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        progressBar1.Value = i / missingcount;
                        Application.DoEvents();
                    }
                    // 防止死回路
                    if (missingcount == 0 || repeat > 3)
                    {
                        break;
                    }
                }
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                #endregion

                #region Active firmware verification image
                // Retry limit for the reconnects during verification polling and for the
                // activation attempts below.
                int count1 = 3;
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveVerify"));
                cStatus = ComStatue.ActiveMD5;
                // Starts verification on the meter; the polling loop that follows decides the
                // outcome.
                prt.WriteData = "0F00";
                prt.MeterCmd = "001200002C0000FF03";
                prt.WriteOrAction = 2;
                b = prt.Write();
                if (!b)
                {
                    if (prt.ReturnErrorInfo == "Temporary failure!" || prt.ReturnErrorInfo == "Index was outside the bounds of the array.")
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    else
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();
                Application.DoEvents();

                // With Maximum 50 and three busy steps per poll, the bar wraps after about 16
                // polls.
                progressBar1.Maximum = 50;
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_WaitVerify"));

                int failCount = 0;
                // Polls until status 03, a failing status, Stop, or too many empty replies in a
                // row.
                while (true)
                {

                    if (bStop)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }
                    prt.MeterCmd = "001200002C0000FF0600";
                    // An empty reply is treated as a lost link and triggers a full reconnect
                    // before the next poll.
                    returnVal = prt.Read();
                    if (returnVal == "" || returnVal == null)
                    {
                        prt.ResetMeter();
                        prt.CloseCom();
                        prt = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);


                        prt.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                        prt.SetCom(str_Port, int_BaudRate);
                        prt.SetPara(
                            str_PrimaryAddr.PadLeft(2, '0'),
                            str_MeterAddr.PadLeft(2, '0'),
                            str_MeterNo);

                        prt.Password = Password;
                        prt.EK = null;
                        prt.SleeppingTime = SleeppingTime;
                        prt.WaittingTime = WaittingTime;


                        if (!prt.ShakingHand(ref returnmsg))
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prt.ReturnErrorInfo + ")\r");
                            dlg.ErrorDlg(lang.GetLanguage(returnmsg));
                            return;
                        }
                        if (failCount < count1)
                        {
                            failCount++;
                            continue;
                        }
                        else
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }
                    }
                    failCount = 0;
                    Application.DoEvents();
                    // Substring(2) is the whole rest of the reply, so only a reply of exactly two
                    // bytes whose second byte is 03 counts as verified; a longer reply is polled
                    // again.
                    if (returnVal.Substring(2) == "03")
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    else if (returnVal.Substring(2) == "00" || returnVal.Substring(2) == "04")
                    {

                        cStatus = ComStatue.Init;
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    else
                    {
                        CommIsDoing();
                        // Each sleep blocks the UI thread for a second, so the window does not
                        // respond during the wait.
                        Thread.Sleep(1000);
                        CommIsDoing();
                        Thread.Sleep(1000);
                        CommIsDoing();
                    }
                }
                Application.DoEvents();
                #endregion

                #region Activate firmware
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                // Up to count1 activation attempts; the first success stops the loop, and b keeps
                // the last result for the closing message.
                for (int i = 0; i < count1; i++)
                {
                    // radioButton1 starts checked in the designer, so activation is immediate
                    // unless the other option has been chosen.
                    if (radioButton1.Checked)//activate meter now
                    {
                        prt.WriteData = "0F00";
                        prt.MeterCmd = "001200002C0000FF04";
                        prt.WriteOrAction = 2;
                    }
                    else
                    {
                        // ActivateTime 時間  date_time
                        prt.WriteData = "010102020904"
                                        + dtTimeActive.Value.Hour.ToString("X2")
                                        + dtTimeActive.Value.Minute.ToString("X2")
                                        + "00000905"
                                        + dtTimeActive.Value.Year.ToString("X4")
                                        + dtTimeActive.Value.Month.ToString("X2")
                                        + dtTimeActive.Value.Day.ToString("X2")
                                        + ((int)(dtTimeActive.Value.DayOfWeek)).ToString("D").PadLeft(2, '0');
                        prt.MeterCmd = "001600000F0002FF0400";
                        prt.WriteOrAction = 1;
                    }
                    b = prt.Write();
                    if (b)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();

                if (b)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                }
                #endregion
            }
            catch (Exception ex)
            {
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
            finally
            {
                // Runs on every exit, including returns from inside try, and restores the controls
                // that were disabled for the run.
                progressBar1.Value = 0;
                btnOpen.Enabled = true;
                btnWriteMeter.Enabled = true;
                prt.ResetMeter();
                prt.CloseCom();
                this.Cursor = Cursors.Default;
                groupBox1.Enabled = true;
                groupBox2.Enabled = true;
                groupBox3.Enabled = true;
            }
        }

        /// <summary>
        /// Sends the loaded .bin to the meter in this order: enable transfer, read the block size,
        /// initiate with the image size, and check that the meter reports state 1. Then it sends
        /// all blocks, resends the ones reported missing, starts verification and polls until
        /// verified. Last, it compares the meter's MD5 with the local one and activates now or at
        /// the chosen time. Any failed step logs Failure and returns.
        /// </summary>
        private void upgradePatch()
        {
            // Tests null and empty: null after no load or a refused file, empty for a zero-byte
            // file. Either is turned away before any port is opened.
            if (BinFileBytes == null || BinFileBytes.Length == 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                return;
            }

            // Cleared at the start so that a Stop from an earlier run does not end this one at its
            // first check.
            bStop = false;

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            // Settings come from sys.cfg next to the executable, and a missing key falls back to
            // the default given here. These conversions run before the try block, so a non-numeric
            // value throws out of this method.
            string str_Port = ini.ReadStrValue("COM", "COM", "COM1");
            // A non-numeric value in sys.cfg throws from Convert.ToInt32 out of this method,
            // before the try block and its finally are reached.
            int int_BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iLoopNum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            // Created outside try so that finally can reset and close it even when the handshake
            // fails.
            Protocol.Protocol prt = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);


            // Every setting is applied before ShakingHand; the reconnect code below repeats the
            // same sequence on a fresh object, so a new setting must be added in both places.
            prt.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string str_MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string str_PrimaryAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string str_MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");

            prt.SetCom(str_Port, int_BaudRate);
            // The primary and meter addresses are padded to at least two characters; the meter
            // number is passed as read.
            prt.SetPara(
                str_PrimaryAddr.PadLeft(2, '0'),
                str_MeterAddr.PadLeft(2, '0'),
                str_MeterNo);

            prt.Password = Password;
            prt.EK = null;
            prt.SleeppingTime = SleeppingTime;
            prt.WaittingTime = WaittingTime;


            // Receives a key from ShakingHand that is translated for the error dialog when the
            // handshake fails.
            string returnmsg = "";
            FormatData formatData = new FormatData();
            try
            {
                // These controls stay disabled for the run because the DoEvents calls let clicks
                // through. The Stop button is not among them, so it stays usable.
                btnOpen.Enabled = false;
                btnWriteMeter.Enabled = false;
                groupBox1.Enabled = false;
                groupBox2.Enabled = false;
                groupBox3.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                // take dlms

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // Nothing is read or written until the handshake succeeds; a failure logs the
                // protocol's error text and shows the translated returnmsg.
                if (!prt.ShakingHand(ref returnmsg))
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prt.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnmsg));
                    return;
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string returnVal = string.Empty;
                string ImageTransferredStatus = string.Empty;
                string ActivateImageInfo = string.Empty;
                // bSendImage stays false for the whole patch path, so the busy steps from
                // CommIsDoing always move the bar here.
                progressBar1.Value = 0;
                progressBar1.Maximum = 100;
                bSendImage = false;

                ArrayList a = new ArrayList();

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                prt.WriteData = "0301";
                // Every MeterCmd in this method has 0001 where upgradeFullFirmware has 0000 at the
                // same position. Keep the two command sets apart.
                prt.MeterCmd = "001200002C0001FF0500";
                prt.WriteOrAction = 1;
                // A false result ends the run; the finally block still resets the meter link and
                // closes the port.
                bool b = prt.Write();
                if (!b)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                // Lets the log line paint before the next exchange with the meter, which blocks
                // the UI thread.
                Application.DoEvents();

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadBlockSize"));
                prt.MeterCmd = "001200002C0001FF0200";
                // The reply comes back as hex text; GetDetailData_DLMS below pulls the number out
                // of it.
                returnVal = prt.Read();

                // Both an empty string and null count as no reply.
                if (returnVal == "" || returnVal == null)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                // Block size in bytes that the meter accepts per transfer; it decides how the file
                // is cut up below. A value of 0 makes the division below throw, and the catch only
                // logs the message.
                int image_block_size = Convert.ToInt32(format.GetDetailData_DLMS(returnVal));
                // Shown to the user only; the value itself is used from image_block_size.
                txtimage_block_size.Text = image_block_size.ToString();

                Application.DoEvents();


                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Initialize"));
                //str_hash:md5
                MD5 md5 = MD5.Create();
                // Hash over the whole file as loaded, compared with the meter's read-back before
                // activation.
                byte[] byt_md5 = md5.ComputeHash(BinFileBytes);
                // The "0A" before the identifier is its length: the fixed identifier text has 10
                // characters. The size is the .bin byte count from tbSize as 4 bytes. Example:
                // 1000 bytes gives "000003E8".
                string str_dlms = "0202090A" + formatData.AscToStrHex("VALRARA-01") + "06" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0');
                prt.WriteData = str_dlms;
                prt.MeterCmd = "001200002C0001FF01";
                prt.WriteOrAction = 2;

                // Initiates the transfer with the payload built above; a refusal ends the run
                // before any block is sent.
                b = prt.Write();
                if (!b)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();


                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_CheckInit"));
                prt.MeterCmd = "001200002C0001FF0600";
                // Reads the transfer status right after initiating, to check that the meter
                // accepted the initiate.
                returnVal = prt.Read();
                if (returnVal == "" || returnVal == null)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();

                switch (format.GetDetailData_DLMS(returnVal))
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
                }
                // Only the byte after the leading tag decides whether to go on. It must be 01,
                // "Initiated" in the table above. The text shown comes from GetDetailData_DLMS and
                // decides nothing.
                if (returnVal.Substring(2, 2) != "01")
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();


                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                progressBar1.Value = 0;
                // Ceiling division. Example: 1000 bytes in 192-byte blocks is 5 full blocks plus
                // 40 bytes, so 6 blocks.
                int packagenum = BinFileSize / image_block_size;
                if (BinFileSize % image_block_size != 0)
                {
                    packagenum++;
                }
                progressBar1.Maximum = packagenum;

                // Sending always starts at block 0; this path has no resume point, so a stopped or
                // failed patch run sends everything again next time.
                for (int i = 0; i < packagenum; i++)
                {
                    // Stop is checked once per block, before it is sent, so a block already on its
                    // way completes first.
                    if (bStop)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                        return;
                    }
                    // Block i covers bytes i*size up to i*size+size-1. The last block is shorter
                    // when the file size is not a multiple of the block size; in the example above
                    // block 5 holds 40 bytes, 80 hex digits.
                    string data = CopyBytesToString(BinFileBytes, i * image_block_size, image_block_size);

                    string strLen;
                    // Length form of the data: below 128 bytes it is one length byte, 128 to 255
                    // is 81 plus one byte, and 256 or more is 82 plus two bytes. data.Length
                    // counts hex digits, hence the factor 2. Example: 40 bytes gives "28", 192
                    // gives "81C0", 300 gives "82012C".
                    if (data.Length >= 2 * 256)
                    {
                        strLen = "82" + (data.Length / 2).ToString("X4");
                    }
                    else if (data.Length >= 2 * 128)
                    {
                        strLen = "81" + (data.Length / 2).ToString("X2");
                    }
                    else
                    {
                        strLen = (data.Length / 2).ToString("X2");
                    }

                    // The payload is the block number as 4 bytes (8 hex digits), then the block
                    // data with its length. Example: block 5 gives "00000005".
                    data = "020206" + i.ToString("X").PadLeft(8, '0') + "09" + strLen + data;
                    prt.WriteData = data;
                    prt.MeterCmd = "001200002C0001FF0201";

                    // One failed block send ends the upgrade; this loop has no reconnect, unlike
                    // the full-image path.
                    if (!prt.DlmsActionUpgrade())
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    // Value is i, not i + 1, so on the last block the bar stands at packagenum -
                    // 1.
                    progressBar1.Value = i;
                    Application.DoEvents();
                }
                bSendImage = false;
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();

                #region check missing blocks
                // Reads the meter's bitmap of received blocks and resends each block whose bit is
                // clear. Every read counts as a pass. If blocks are still missing on the third
                // read, the upgrade fails, so at most two resend passes happen. A pass that
                // reports none missing ends the loop.
                cStatus = ComStatue.CheckBag;
                int repeat = 0;
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ImageTransferred"));
                while (true)
                {
                    // Reads the bitmap of received blocks for this pass.
                    prt.MeterCmd = "001200002C0001FF0300";
                    returnVal = prt.Read();
                    if (returnVal == "")
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    // Collected afresh on every pass, with the block numbers in ascending order as
                    // found in the bitmap.
                    int[] missingblock = new int[500];
                    // The first two hex digits of the reply are skipped before the length form is
                    // read.
                    returnVal = returnVal.Substring(2);
                    int count;
                    // The block count uses the same length forms as strLen above: 81 plus one
                    // byte, 82 plus two bytes, or otherwise a single count byte. Example: "8201F4"
                    // gives 500 blocks, and the bitmap starts after those six digits.
                    if (returnVal.Substring(0, 2) == "81")
                    {
                        count = Convert.ToByte(returnVal.Substring(2, 2), 16);
                        returnVal = returnVal.Substring(4);
                    }
                    else if (returnVal.Substring(0, 2) == "82")
                    {
                        count = Convert.ToUInt16(returnVal.Substring(2, 4), 16);
                        returnVal = returnVal.Substring(6);
                    }
                    else
                    {
                        count = Convert.ToByte(returnVal.Substring(0, 2), 16);
                        returnVal = returnVal.Substring(2);
                    }

                    int missingcount = 0;
                    // Each remaining byte of the reply covers eight blocks; the loop stops within
                    // a byte once the block number reaches count.
                    for (int i = 0; i < returnVal.Length / 2; i++)
                    {
                        string t_buf = returnVal.Substring(2 * i, 2);
                        // Bits are taken most significant first: character n of the 8-digit binary
                        // text maps to block i*8+n. Example: byte EF is 11101111, so block 3 of
                        // that byte is missing. Bits at or past count are padding and are ignored.
                        t_buf = Convert.ToString(Convert.ToByte(t_buf, 16), 2).PadLeft(8, '0');
                        for (int n = 0; n < 8; n++)
                        {
                            if ((i * 8 + n) >= count)
                            {
                                break;
                            }
                            if ((t_buf.Substring(n, 1) == "0"))
                            {
                                missingblock[missingcount] = i * 8 + n;
                                missingcount++;
                            }
                        }
                    }
                    repeat++;
                    if (missingcount != 0)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, "Transfer missing blocks: " + missingcount + "\r");
                        if (repeat >= 3)
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                    }
                    progressBar1.Value = 0;
                    progressBar1.Maximum = missingcount;

                    for (int i = 0; i < missingcount; i++)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, "Write transfer missing blocks: " + missingblock[i] + "...");

                        // Same slice as the first send, found from the block number, so a resent
                        // block is identical to its first copy.
                        string data = CopyBytesToString(BinFileBytes, missingblock[i] * image_block_size, image_block_size);
                        if (bStop)
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                            return;
                        }

                        string strLen;
                        if (data.Length >= 2 * 256)
                        {
                            strLen = "82" + (data.Length / 2).ToString("X4");
                        }
                        else if (data.Length >= 2 * 128)
                        {
                            strLen = "81" + (data.Length / 2).ToString("X2");
                        }
                        else
                        {
                            strLen = (data.Length / 2).ToString("X2");
                        }

                        // The block number from the bitmap, not the loop index, goes into the
                        // payload.
                        data = "020206" + missingblock[i].ToString("X").PadLeft(8, '0') + "09" + strLen + data;
                        prt.WriteData = data;
                        prt.MeterCmd = "001200002C0001FF0201";

                        // A failed resend ends the upgrade without trying the block again.
                        if (!prt.DlmsActionUpgrade())
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                        progressBar1.Value = i / missingcount;
                        Application.DoEvents();
                    }
                    // 防止死回路
                    if (missingcount == 0 || repeat > 3)
                    {
                        break;
                    }
                }
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                #endregion

                #region Active firmware verification image
                // Retry limit shared by the reconnect loop, the MD5 read and activation below.
                int count1 = 3;
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveVerify"));
                // Any value other than SendBag makes the next full-image run start at block 0.
                cStatus = ComStatue.ActiveMD5;
                prt.WriteData = "0F00";
                prt.MeterCmd = "001200002C0001FF03";
                prt.WriteOrAction = 2;
                // A failed start of verification is still accepted when the protocol reports
                // "Temporary failure!" or the default .NET IndexOutOfRangeException message. The
                // polling below then decides the outcome.
                b = prt.Write();
                if (!b)
                {
                    if (prt.ReturnErrorInfo == "Temporary failure!" || prt.ReturnErrorInfo == "Index was outside the bounds of the array.")
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    else
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();
                Application.DoEvents();

                // With Maximum 50 and three busy steps per poll, the bar wraps after about 16
                // polls.
                progressBar1.Maximum = 50;
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_WaitVerify"));

                // Counts consecutive empty replies during verification polling; any reply with
                // content sets it back to 0.
                int failCount = 0;
                while (true)
                {

                    // Stop is checked before each poll; a click is only seen once a DoEvents call
                    // has run since it was made.
                    if (bStop)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }
                    // Each poll reads the transfer status; the branches below act on it.
                    prt.MeterCmd = "001200002C0001FF0600";
                    returnVal = prt.Read();
                    // An empty reply drops the connection: reset, close, create a fresh Protocol
                    // with the same settings and hand-shake again. Up to count1 consecutive empty
                    // replies are tolerated, and failCount is cleared by any non-empty reply. A
                    // failed handshake ends the upgrade at once.
                    if (returnVal == "" || returnVal == null)
                    {
                        prt.ResetMeter();
                        prt.CloseCom();
                        prt = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);


                        prt.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                        prt.SetCom(str_Port, int_BaudRate);
                        prt.SetPara(
                            str_PrimaryAddr.PadLeft(2, '0'),
                            str_MeterAddr.PadLeft(2, '0'),
                            str_MeterNo);

                        prt.Password = Password;
                        prt.EK = null;
                        prt.SleeppingTime = SleeppingTime;
                        prt.WaittingTime = WaittingTime;


                        if (!prt.ShakingHand(ref returnmsg))
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prt.ReturnErrorInfo + ")\r");
                            dlg.ErrorDlg(lang.GetLanguage(returnmsg));
                            return;
                        }
                        // With count1 = 3, the first three consecutive empty replies each
                        // reconnect and poll again, as failCount goes 0 to 1, 2, 3; a fourth ends
                        // the upgrade.
                        if (failCount < count1)
                        {
                            failCount++;
                            continue;
                        }
                        else
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }
                    }
                    // Reset only after a reply with content, so empty replies are counted as
                    // consecutive ones.
                    failCount = 0;
                    Application.DoEvents();
                    // By the status table above, 03 is verification successful, and 00 (not
                    // initiated) or 04 (verification failed) end the upgrade. Any other state is
                    // polled again after about two seconds. Stop is the only other way out.
                    if (returnVal.Substring(2) == "03")
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    else if (returnVal.Substring(2) == "00" || returnVal.Substring(2) == "04")
                    {
                        cStatus = ComStatue.Init;
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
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
                Application.DoEvents();
                #endregion

                #region Check integrity of firmware image - MD5 and activate firmware
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadingMD5"));
                // Up to count1 reads. The first non-empty reply decides: a mismatch fails the
                // upgrade, a match ends the loop.
                for (int i = 0; i < count1; i++)
                {
                    prt.MeterCmd = "001200002C0001FF0700";
                    returnVal = prt.Read();

                    Application.DoEvents();
                    // The MD5 is taken from the last 32 hex digits of the reply, whatever comes
                    // before them.
                    if (returnVal != "")
                    {
                        byte[] md5chk = new byte[16];
                        for (int j = 0; j < 16; j++)
                        {
                            // A reply shorter than 32 hex digits makes Substring throw, and the
                            // catch logs the message.
                            md5chk[j] = Convert.ToByte(returnVal.Substring(returnVal.Length - 32 + 2 * j, 2), 16);
                        }
                        // byt_md5 was taken over the .bin as loaded, so any difference in what the
                        // meter holds fails here, before activation is sent.
                        if (!BytesEquals(byt_md5, md5chk))
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        break;
                    }
                }
                // After count1 empty replies returnVal is still empty and the upgrade fails
                // without activating.
                if (string.IsNullOrEmpty(returnVal))
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                Application.DoEvents();


                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                for (int i = 0; i < count1; i++)
                {
                    // Activation is tried up to count1 times, and b keeps the last result for the
                    // final message. The scheduled form writes the time as 4 bytes (hour, minute,
                    // 00, 00), then the date as 5 bytes: year in two bytes, month, day, day of
                    // week. Day of week uses .NET numbering with Sunday as 0 and is written in
                    // decimal, which for 0 to 6 equals hex. Example: 01:08 gives "01080000", and
                    // December gives "0C".
                    if (radioButton1.Checked)//activate meter now
                    {
                        prt.WriteData = "0F00";
                        prt.MeterCmd = "001200002C0001FF04";
                        prt.WriteOrAction = 2;
                    }
                    else
                    {
                        // ActivateTime 時間  date_time
                        prt.WriteData = "010102020904"
                                        + dtTimeActive.Value.Hour.ToString("X2")
                                        + dtTimeActive.Value.Minute.ToString("X2")
                                        + "00000905"
                                        + dtTimeActive.Value.Year.ToString("X4")
                                        + dtTimeActive.Value.Month.ToString("X2")
                                        + dtTimeActive.Value.Day.ToString("X2")
                                        + ((int)(dtTimeActive.Value.DayOfWeek)).ToString("D").PadLeft(2, '0');
                        prt.MeterCmd = "001600000F0002FF0400";
                        prt.WriteOrAction = 1;
                    }
                    b = prt.Write();
                    if (b)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();

                // b holds the result of the last activation attempt, or of the first success.
                if (b)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                }
                #endregion
            }
            catch (Exception ex)
            {
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
            finally
            {
                // Runs after every early return too. It closes whichever Protocol instance prt
                // refers to last, since reconnects replace it.
                progressBar1.Value = 0;
                btnOpen.Enabled = true;
                btnWriteMeter.Enabled = true;
                prt.ResetMeter();
                prt.CloseCom();
                this.Cursor = Cursors.Default;
                groupBox1.Enabled = true;
                groupBox2.Enabled = true;
                groupBox3.Enabled = true;
            }
        }

        /// <summary>
        /// Sends the HEX image from the grid. Each grid row is one block of 262 bytes: the 4-byte
        /// address, the 256 data bytes, and the CRC low byte first. Here the meter's block size is
        /// only displayed; it does not split the image.
        /// </summary>
        private void upgradeFullFirmware()
        {
            // Cleared at the start so that a Stop from an earlier run does not end this one at its
            // first check.
            bStop = false;

            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            string str_Port = ini.ReadStrValue("COM", "COM", "COM1");
            int int_BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iLoopNum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            // Created outside try so that finally can reset and close it on every exit, including
            // a failed handshake.
            Protocol.Protocol prt = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);


            prt.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string str_MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string str_PrimaryAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string str_MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");

            prt.SetCom(str_Port, int_BaudRate);
            prt.SetPara(
                str_PrimaryAddr.PadLeft(2, '0'),
                str_MeterAddr.PadLeft(2, '0'),
                str_MeterNo);

            prt.Password = Password;
            prt.EK = null;
            prt.SleeppingTime = SleeppingTime;
            prt.WaittingTime = WaittingTime;


            string returnmsg = "";
            FormatData formatData = new FormatData();
            try
            {
                btnOpen.Enabled = false;
                btnWriteMeter.Enabled = false;
                groupBox1.Enabled = false;
                groupBox2.Enabled = false;
                groupBox3.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                // take dlms

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                // Nothing is read or written until the handshake succeeds; a failure logs the
                // protocol's error text and shows the translated returnmsg.
                if (!prt.ShakingHand(ref returnmsg))
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prt.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnmsg));
                    return;
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string returnVal = string.Empty;
                string ImageTransferredStatus = string.Empty;
                string ActivateImageInfo = string.Empty;

                btnOpen.Enabled = false;
                progressBar1.Value = 0;
                progressBar1.Maximum = 100;
                bSendImage = false;

                // The grid is only filled by a HEX load; a .bin load leaves it empty.
                if (dgvImageData.Rows.Count == 0)
                {
                    dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                    return;
                }

                // Holds boxed bytes; ToArray(typeof(byte)) below turns them into the byte[] that
                // the MD5 needs.
                ArrayList a = new ArrayList();

                // listAddr[i] becomes the block's hex text (8 + 512 + 4 = 524 digits). The list a
                // collects the same 262 bytes in the same order for the MD5. Example: 48 rows give
                // 12576 bytes, matching tbSize.
                string[] listAddr = new string[dgvImageData.Rows.Count];
                string dataRow = string.Empty;
                for (int i = 0; i < listAddr.Length; i++)
                {
                    // AddRow already writes eight digits; the padding keeps the 4-byte form for
                    // any shorter address text.
                    listAddr[i] = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');

                    // Address bytes go in most significant first, both into the hex text and into
                    // the MD5 list.
                    a.Add(Convert.ToByte(listAddr[i].Substring(0, 2), 16));
                    a.Add(Convert.ToByte(listAddr[i].Substring(2, 2), 16));
                    a.Add(Convert.ToByte(listAddr[i].Substring(4, 2), 16));
                    a.Add(Convert.ToByte(listAddr[i].Substring(6, 2), 16));

                    for (int j = 0; j < 256; j++)
                    {
                        // Value must be non-null here; paidFFandcrc filled every empty cell with
                        // "FF" while the file was loaded.
                        dataRow = dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString();
                        listAddr[i] += dataRow;
                        a.Add(Convert.ToByte(dataRow, 16));
                    }
                    // The grid holds the CRC high byte first; it is swapped so the block carries
                    // it low byte first. Example: "1A2B" is sent as "2B1A".
                    dataRow = dgvImageData.Rows[i].Cells["CRC"].Value.ToString().PadLeft(4, '0');
                    dataRow = dataRow.Substring(2, 2) + dataRow.Substring(0, 2);
                    listAddr[i] += dataRow;

                    a.Add(Convert.ToByte(dataRow.Substring(0, 2), 16));
                    a.Add(Convert.ToByte(dataRow.Substring(2, 2), 16));
                }

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                // Enables the transfer, with the 0000 command set that every step of this path
                // uses.
                prt.WriteData = "0301";
                prt.MeterCmd = "001200002C0000FF0500";
                prt.WriteOrAction = 1;
                bool b = prt.Write();
                if (!b)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                prt.MeterCmd = "001200002C0000FF0200";
                // Reads the meter's block size; in this path it is only displayed.
                returnVal = prt.Read();

                if (returnVal == "" || returnVal == null)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }

                int image_block_size = Convert.ToInt32(format.GetDetailData_DLMS(returnVal));
                txtimage_block_size.Text = image_block_size.ToString();
                Application.DoEvents();

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Initialize"));
                //str_hash:md5
                MD5 md5 = MD5.Create();
                // MD5 over all blocks exactly as sent, addresses and CRCs included; compared with
                // the meter's read-back after verification.
                byte[] byt_md5 = md5.ComputeHash((byte[])a.ToArray(typeof(byte)));
                dataRow = "020311AA";
                dataRow += "09" + tbImageIdentifier.Text.Length.ToString("X2") + formatData.AscToStrHex(tbImageIdentifier.Text);
                dataRow += "0910" + Byte2String(byt_md5);
                // The image size here is tbSize, which is rows * 262.
                string str_dlms = "0202090A" + formatData.AscToStrHex("VALRARA-01") + "06" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0');
                prt.WriteData = str_dlms;
                // Initiates the transfer; a refusal ends the run before any block is sent.
                prt.MeterCmd = "001200002C0000FF01";
                prt.WriteOrAction = 2;
                b = prt.Write();
                if (!b)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_CheckInit"));
                prt.MeterCmd = "001200002C0000FF0600";
                // Reads the transfer status right after initiating.
                returnVal = prt.Read();
                if (returnVal == "" || returnVal == null)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();

                switch (format.GetDetailData_DLMS(returnVal))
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
                }
                // Same gate as the patch path: the byte after the leading tag must be 01, or the
                // run ends.
                if (returnVal.Substring(2, 2) != "01")
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                progressBar1.Value = 0;
                progressBar1.Maximum = dgvImageData.Rows.Count + 1;

                // Resume rule: if the previous run left the send loop early (Stop, or failure),
                // cStatus is still SendBag and sending restarts at iHaveSendBag. That is the last
                // acknowledged block, so it is sent once more. A run that got past the send loop
                // starts again at block 0.
                int num1 = 0;
                if (cStatus == ComStatue.SendBag)
                {
                    num1 = iHaveSendBag;
                }
                cStatus = ComStatue.SendBag;
                bSendImage = true;
                int failCount = 0;

                // Starts at num1. Blocks before the resume point are not sent again in this run;
                // the missing-block pass that follows resends any the meter lacks.
                for (int i = num1; i < listAddr.Length; i++)
                {
                    if (bStop)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }

                    // The prepared hex text of row i: address, data and the swapped CRC.
                    dataRow = listAddr[i];

                    // "82" followed by "0106" is the fixed octet-string length 0x0106 = 262 bytes,
                    // the size of every block in this path (4 address bytes + 256 data bytes + 2
                    // CRC bytes).
                    dataRow = "020206" + i.ToString("X").PadLeft(8, '0') + "09820106" + dataRow;
                    prt.WriteData = dataRow;
                    prt.MeterCmd = "001200002C0000FF0201";


                    // b also carries the result out of the loop; it is reused for later steps.
                    b = prt.DlmsActionUpgrade();
                    if (!b)
                    {
                        // failCount counts consecutive failed blocks and is cleared after each
                        // acknowledged one. The first failure reconnects, and through i-- the same
                        // block is sent again. A third consecutive failure ends the transfer.
                        if (failCount < 2)
                        {
                            prt.ResetMeter();
                            prt.CloseCom();
                            prt = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);


                            prt.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                            prt.SetCom(str_Port, int_BaudRate);
                            prt.SetPara(
                                str_PrimaryAddr.PadLeft(2, '0'),
                                str_MeterAddr.PadLeft(2, '0'),
                                str_MeterNo);

                            prt.Password = Password;
                            prt.EK = null;
                            prt.SleeppingTime = SleeppingTime;
                            prt.WaittingTime = WaittingTime;

                            if (!prt.ShakingHand(ref returnmsg))
                            {
                                ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prt.ReturnErrorInfo + ")\r");
                                dlg.ErrorDlg(lang.GetLanguage(returnmsg));
                                return;
                            }
                            // Trace: block 7 fails, so the link is reconnected and i goes back to
                            // 6, then 7 is sent again. If 7 fails again, the link is reconnected
                            // without stepping back and the loop goes on with 8. If 8 fails too,
                            // the run ends.
                            if (failCount == 0)
                                i--;
                            failCount++;
                            continue;
                        }
                        else
                        {
                            bSendImage = false;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                    }

                    // Records the last acknowledged block, the resume point if a later block stops
                    // the loop.
                    iHaveSendBag = i;
                    failCount = 0;
                    progressBar1.Value = i;
                    Application.DoEvents();
                }

                bSendImage = false;
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Thread.Sleep(500);
                Application.DoEvents();
                // The send loop finished, so the next run will not resume at iHaveSendBag.
                cStatus = ComStatue.CheckBag;

                // A single pass: the bitmap is read once, every missing block is resent, and the
                // flow goes on to verification without reading the bitmap again.
                for (int i = 0; i < 1; i++)
                {
                    // Reset so that the bitmap read gets its own allowance of reconnects.
                    failCount = 0;
                    while (true)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, "State_ImageTransferred");
                        // Reads the bitmap of received blocks, once in this path.
                        prt.MeterCmd = "001200002C0000FF0300";
                        returnVal = prt.Read();
                        if (returnVal == "" || returnVal == null)
                        {
                            prt.ResetMeter();
                            prt.CloseCom();
                            prt = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);


                            prt.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                            prt.SetCom(str_Port, int_BaudRate);
                            prt.SetPara(
                                str_PrimaryAddr.PadLeft(2, '0'),
                                str_MeterAddr.PadLeft(2, '0'),
                                str_MeterNo);

                            prt.Password = Password;
                            prt.EK = null;
                            prt.SleeppingTime = SleeppingTime;
                            prt.WaittingTime = WaittingTime;


                            if (!prt.ShakingHand(ref returnmsg))
                            {
                                ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prt.ReturnErrorInfo + ")\r");
                                dlg.ErrorDlg(lang.GetLanguage(returnmsg));
                                return;
                            }
                            // Two empty replies are reconnected and read again; the third in a row
                            // ends the upgrade, as failCount goes 0 to 1 to 2 and then 2 < 2 is
                            // false.
                            if (failCount < 2)
                            {
                                failCount++;
                                continue;
                            }
                            else
                            {
                                ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                                return;
                            }
                        }
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        failCount = 0;
                        Application.DoEvents();

                        // One byte per two hex digits of the reply; an odd trailing digit is
                        // dropped by the division.
                        byte[] result = new byte[returnVal.Length / 2];
                        for (int j = 0; j < result.Length; j++)
                        {
                            result[j] = Convert.ToByte(returnVal.Substring(j * 2, 2), 16);
                        }

                        int blockCount = 0;
                        int count2 = 0;
                        string blockCountString = string.Empty;
                        int startPostion = 0;

                        // result[0] is skipped. If result[1] is below 0x80, it is the block count
                        // itself. Otherwise its low bits give how many count bytes follow. With
                        // two count bytes the bitmap starts at byte 4.
                        if (result[1] < 0x80)
                        {
                            // Turned back into hex text so the one-byte and multi-byte counts
                            // share the parse below. Example: result[1] = 0x30 gives "30", 48
                            // blocks.
                            blockCountString = Convert.ToString(result[1], 16).PadLeft(2, '0');
                            startPostion = 2;
                        }
                        else
                        {
                            // Example: result[1] = 0x82 gives count2 = 2, so result[2] and
                            // result[3] hold the count, 01 2C giving 300, and the bitmap starts at
                            // result[4].
                            count2 = result[1] - 0x80;
                            for (int j = 0; j < count2; j++)
                            {
                                blockCountString += Convert.ToString(result[2 + j], 16).PadLeft(2, '0');
                            }
                            startPostion = 2 + count2;
                        }

                        blockCount = Convert.ToInt32(blockCountString, 16);
                        // The meter's block count must equal the number of grid rows; otherwise
                        // the upgrade stops here.
                        if (blockCount != listAddr.Length)
                        {
                            dlg.ErrorDlg("firmware error!");
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }

                        #region missing block
                        // Every byte after the count is walked; bits at or past blockCount are
                        // skipped, but the loop still runs to the end of the reply.
                        for (int j = startPostion; j < result.Length; j++)
                        {
                            for (int k = 0; k < 8; k++)
                            {
                                // Stop is checked for every bit, whether or not that block is
                                // missing.
                                if (bStop)
                                {
                                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                                    return;
                                }

                                // Example: in the third bitmap byte (j - startPostion = 2), bit
                                // position 5 is block 2 * 8 + 5 = 21.
                                int blockNum = (j - startPostion) * 8 + k;

                                if (blockNum >= blockCount)
                                {
                                    continue;
                                }
                                // getBit maps position 0 to 0x80, so blocks run from the most
                                // significant bit, as in the patch path.
                                byte r2 = getBit(k);

                                if ((r2 & result[j]) != r2)
                                {
                                    string T = Byte2String(result);

                                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, "Write transfer missing blocks: " + blockNum + "...");

                                    // Resent from the prepared listAddr text, the same 262 bytes
                                    // as the first send of that block.
                                    string str_buffer = listAddr[blockNum];
                                    str_buffer = "020206" + blockNum.ToString("X").PadLeft(8, '0') + "09820106" + str_buffer;
                                    prt.WriteData = str_buffer;
                                    prt.MeterCmd = "001200002C0000FF0201";

                                    // Up to two attempts per missing block. A block that still
                                    // fails is left to the meter's verification that follows.
                                    for (int num = 0; num < 2; num++)
                                    {
                                        // Both attempts use the same link; there is no reconnect
                                        // between them.
                                        b = prt.DlmsActionUpgrade();
                                        Application.DoEvents();
                                        if (b)
                                        {
                                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        #endregion

                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();
                #region active image verification
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveVerify"));

                // Any value other than SendBag makes the next full-image run start at block 0.
                cStatus = ComStatue.ActiveMD5;
                prt.WriteData = "0F00";
                prt.MeterCmd = "001200002C0000FF03";
                prt.WriteOrAction = 2;
                // A failed start of verification is still accepted for the same two error texts as
                // in upgradePatch; the polling decides the outcome.
                b = prt.Write();
                if (!b)
                {
                    if (prt.ReturnErrorInfo == "Temporary failure!" || prt.ReturnErrorInfo == "Index was outside the bounds of the array.")
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    else
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                Application.DoEvents();
                Application.DoEvents();

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_WaitVerify"));

                // failCount is 0 here: the bitmap read that got this far cleared it, so two
                // reconnects are allowed again.
                while (true)
                {
                    if (bStop)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }
                    prt.MeterCmd = "001200002C0000FF0600";
                    // Each poll reads the transfer status; the branches below act on it.
                    returnVal = prt.Read();
                    if (returnVal == "" || returnVal == null)
                    {
                        prt.ResetMeter();
                        prt.CloseCom();
                        prt = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);


                        prt.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                        prt.SetCom(str_Port, int_BaudRate);
                        prt.SetPara(
                            str_PrimaryAddr.PadLeft(2, '0'),
                            str_MeterAddr.PadLeft(2, '0'),
                            str_MeterNo);

                        prt.Password = Password;
                        prt.EK = null;
                        prt.SleeppingTime = SleeppingTime;
                        prt.WaittingTime = WaittingTime;


                        if (!prt.ShakingHand(ref returnmsg))
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prt.ReturnErrorInfo + ")\r");
                            dlg.ErrorDlg(lang.GetLanguage(returnmsg));
                            return;
                        }
                        // Same limit as the bitmap read: two reconnects, then failure on the third
                        // empty reply in a row.
                        if (failCount < 2)
                        {
                            failCount++;
                            continue;
                        }
                        else
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }
                    }
                    failCount = 0;
                    Application.DoEvents();
                    // Substring(2) is the whole rest of the reply, so only a reply of exactly two
                    // bytes whose second byte is 03 counts as verified; a longer one is polled
                    // again.
                    if (returnVal.Substring(2) == "03")
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    else if (returnVal.Substring(2) == "00" || returnVal.Substring(2) == "04")
                    {
                        cStatus = ComStatue.Init;
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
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
                Application.DoEvents();
                #endregion

                #region read md5
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadingMD5"));

                // Two reads here, against count1 = 3 in the patch path; the first non-empty reply
                // decides.
                for (int i = 0; i < 2; i++)
                {
                    prt.MeterCmd = "001200002C0000FF0700";
                    returnVal = prt.Read();

                    Application.DoEvents();
                    if (returnVal != "")
                    {
                        byte[] md5chk = new byte[16];
                        for (int j = 0; j < 16; j++)
                        {
                            // Takes the last 32 hex digits; a shorter reply makes Substring throw
                            // and the catch logs the message.
                            md5chk[j] = Convert.ToByte(returnVal.Substring(returnVal.Length - 32 + 2 * j, 2), 16);
                        }
                        // byt_md5 covers the 262-byte blocks with addresses and CRCs, so the
                        // meter's hash has to be over the same bytes for the two to match.
                        if (!BytesEquals(byt_md5, md5chk))
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        break;
                    }
                }
                // After two empty replies the run fails without activating.
                if (string.IsNullOrEmpty(returnVal))
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                // Activation here is always immediate; radioButton1 and dtTimeActive are not read
                // in this method.
                for (int i = 0; i < 2; i++)
                {
                    prt.WriteData = "0F00";
                    prt.MeterCmd = "001200002C0000FF04";
                    prt.WriteOrAction = 2;
                    b = prt.Write();
                    if (b)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();

                // b holds the result of the last activation attempt, or of the first success.
                if (b)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                }

                #endregion
            }
            catch (Exception ex)
            {
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, ex.Message + "\r");
            }
            finally
            {
                // Runs on every exit, including returns from inside try, and restores the controls
                // that were disabled for the run.
                progressBar1.Value = 0;
                btnOpen.Enabled = true;
                btnWriteMeter.Enabled = true;
                prt.ResetMeter();
                prt.CloseCom();
                this.Cursor = Cursors.Default;
                groupBox1.Enabled = true;
                groupBox2.Enabled = true;
                groupBox3.Enabled = true;
            }
        }

        /// <summary>
        /// Same sequence as upgradeFullFirmware, except that the initiate payload also carries the
        /// image identifier and MD5, the MD5 is not read back, and activation can be scheduled.
        /// </summary>
        private void upgradeFullFirmware_bak()
        {
            // Cleared at the start so that a Stop from an earlier run does not end this one at its
            // first check.
            bStop = false;


            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";

            string str_Port = ini.ReadStrValue("COM", "COM", "COM1");
            int int_BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iLoopNum = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;
            Protocol.Protocol prt = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);


            prt.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string str_MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string str_PrimaryAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string str_MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");

            prt.SetCom(str_Port, int_BaudRate);
            prt.SetPara(
                str_PrimaryAddr.PadLeft(2, '0'),
                str_MeterAddr.PadLeft(2, '0'),
                str_MeterNo);

            prt.Password = Password;
            prt.EK = null;
            prt.SleeppingTime = SleeppingTime;
            prt.WaittingTime = WaittingTime;


            string returnmsg = "";
            FormatData formatData = new FormatData();
            try
            {
                btnOpen.Enabled = false;
                btnWriteMeter.Enabled = false;
                groupBox1.Enabled = false;
                groupBox2.Enabled = false;
                groupBox3.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                // take dlms

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");

                if (!prt.ShakingHand(ref returnmsg))
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prt.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnmsg));
                    return;
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string returnVal = string.Empty;
                string ImageTransferredStatus = string.Empty;
                string ActivateImageInfo = string.Empty;

                btnOpen.Enabled = false;
                progressBar1.Value = 0;
                progressBar1.Maximum = 100;
                bSendImage = false;

                // An empty grid stops the run after the handshake; finally then resets and closes
                // the link.
                if (dgvImageData.Rows.Count == 0)
                {
                    dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                    return;
                }

                ArrayList a = new ArrayList();

                string[] listAddr = new string[dgvImageData.Rows.Count];
                string dataRow = string.Empty;
                for (int i = 0; i < listAddr.Length; i++)
                {
                    listAddr[i] = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');

                    a.Add(Convert.ToByte(listAddr[i].Substring(0, 2), 16));
                    a.Add(Convert.ToByte(listAddr[i].Substring(2, 2), 16));
                    a.Add(Convert.ToByte(listAddr[i].Substring(4, 2), 16));
                    a.Add(Convert.ToByte(listAddr[i].Substring(6, 2), 16));

                    for (int j = 0; j < 256; j++)
                    {
                        dataRow = dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString();
                        listAddr[i] += dataRow;
                        a.Add(Convert.ToByte(dataRow, 16));
                    }
                    dataRow = dgvImageData.Rows[i].Cells["CRC"].Value.ToString().PadLeft(4, '0');
                    dataRow = dataRow.Substring(2, 2) + dataRow.Substring(0, 2);
                    listAddr[i] += dataRow;

                    a.Add(Convert.ToByte(dataRow.Substring(0, 2), 16));
                    a.Add(Convert.ToByte(dataRow.Substring(2, 2), 16));
                }

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                prt.WriteData = "0301";
                prt.MeterCmd = "001200002C0000FF0500";
                prt.WriteOrAction = 1;
                bool b = prt.Write();
                if (!b)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                prt.MeterCmd = "001200002C0000FF0200";
                returnVal = prt.Read();

                if (returnVal == "" || returnVal == null)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }

                int image_block_size = Convert.ToInt32(format.GetDetailData_DLMS(returnVal));
                txtimage_block_size.Text = image_block_size.ToString();
                Application.DoEvents();

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Initialize"));
                //str_hash:md5
                MD5 md5 = MD5.Create();
                // Hash over all blocks as sent, addresses and CRCs included.
                byte[] byt_md5 = md5.ComputeHash((byte[])a.ToArray(typeof(byte)));
                dataRow = "020311AA";
                dataRow += "09" + tbImageIdentifier.Text.Length.ToString("X2") + formatData.AscToStrHex(tbImageIdentifier.Text);
                dataRow += "0910" + Byte2String(byt_md5);
                // The initiate payload here wraps dataRow, identifier and MD5 included, instead of
                // the fixed identifier used by upgradeFullFirmware. The length byte counts the
                // characters of dataRow, and that text is passed through AscToStrHex as
                // characters.
                string str_dlms = "020209" + dataRow.Length.ToString("X2") + formatData.AscToStrHex(dataRow) + "06" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0');
                prt.WriteData = str_dlms;
                prt.MeterCmd = "001200002C0000FF01";
                prt.WriteOrAction = 2;
                b = prt.Write();
                if (!b)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_CheckInit"));
                prt.MeterCmd = "001200002C0000FF0600";
                returnVal = prt.Read();
                if (returnVal == "" || returnVal == null)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();

                switch (format.GetDetailData_DLMS(returnVal))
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
                }
                if (returnVal.Substring(2, 2) != "01")
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                progressBar1.Value = 0;
                progressBar1.Maximum = dgvImageData.Rows.Count + 1;

                // Same resume rule as upgradeFullFirmware: a run that left cStatus at SendBag
                // starts again at iHaveSendBag.
                int num1 = 0;
                if (cStatus == ComStatue.SendBag)
                {
                    num1 = iHaveSendBag;
                }
                cStatus = ComStatue.SendBag;
                bSendImage = true;
                int failCount = 0;

                for (int i = num1; i < listAddr.Length; i++)
                {
                    if (bStop)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }

                    dataRow = listAddr[i];

                    dataRow = "020206" + i.ToString("X").PadLeft(8, '0') + "09820106" + dataRow;
                    prt.WriteData = dataRow;
                    prt.MeterCmd = "001200002C0000FF0201";


                    // On failure the same reconnect and step-back rules as upgradeFullFirmware
                    // apply: the first failure resends the block, the second moves on, the third
                    // ends the run.
                    b = prt.DlmsActionUpgrade();
                    if (!b)
                    {
                        if (failCount < 2)
                        {
                            prt.ResetMeter();
                            prt.CloseCom();
                            prt = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);


                            prt.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                            prt.SetCom(str_Port, int_BaudRate);
                            prt.SetPara(
                                str_PrimaryAddr.PadLeft(2, '0'),
                                str_MeterAddr.PadLeft(2, '0'),
                                str_MeterNo);

                            prt.Password = Password;
                            prt.EK = null;
                            prt.SleeppingTime = SleeppingTime;
                            prt.WaittingTime = WaittingTime;

                            if (!prt.ShakingHand(ref returnmsg))
                            {
                                ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prt.ReturnErrorInfo + ")\r");
                                dlg.ErrorDlg(lang.GetLanguage(returnmsg));
                                return;
                            }
                            if (failCount == 0)
                                i--;
                            failCount++;
                            continue;
                        }
                        else
                        {
                            bSendImage = false;
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                    }

                    iHaveSendBag = i;
                    failCount = 0;
                    progressBar1.Value = i;
                    Application.DoEvents();
                }

                bSendImage = false;
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Thread.Sleep(500);
                Application.DoEvents();
                // The send loop finished, so the next run will not resume at iHaveSendBag.
                cStatus = ComStatue.CheckBag;

                for (int i = 0; i < 1; i++)
                {
                    failCount = 0;
                    while (true)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, "State_ImageTransferred");
                        prt.MeterCmd = "001200002C0000FF0300";
                        returnVal = prt.Read();
                        if (returnVal == "" || returnVal == null)
                        {
                            prt.ResetMeter();
                            prt.CloseCom();
                            prt = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);


                            prt.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                            prt.SetCom(str_Port, int_BaudRate);
                            prt.SetPara(
                                str_PrimaryAddr.PadLeft(2, '0'),
                                str_MeterAddr.PadLeft(2, '0'),
                                str_MeterNo);

                            prt.Password = Password;
                            prt.EK = null;
                            prt.SleeppingTime = SleeppingTime;
                            prt.WaittingTime = WaittingTime;


                            if (!prt.ShakingHand(ref returnmsg))
                            {
                                ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prt.ReturnErrorInfo + ")\r");
                                dlg.ErrorDlg(lang.GetLanguage(returnmsg));
                                return;
                            }
                            if (failCount < 2)
                            {
                                failCount++;
                                continue;
                            }
                            else
                            {
                                ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                                return;
                            }
                        }
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        failCount = 0;
                        Application.DoEvents();

                        byte[] result = new byte[returnVal.Length / 2];
                        for (int j = 0; j < result.Length; j++)
                        {
                            result[j] = Convert.ToByte(returnVal.Substring(j * 2, 2), 16);
                        }

                        int blockCount = 0;
                        int count2 = 0;
                        string blockCountString = string.Empty;
                        int startPostion = 0;

                        if (result[1] < 0x80)
                        {
                            blockCountString = Convert.ToString(result[1], 16).PadLeft(2, '0');
                            startPostion = 2;
                        }
                        else
                        {
                            count2 = result[1] - 0x80;
                            for (int j = 0; j < count2; j++)
                            {
                                blockCountString += Convert.ToString(result[2 + j], 16).PadLeft(2, '0');
                            }
                            startPostion = 2 + count2;
                        }

                        // The meter's block count must equal the number of grid rows, or the
                        // upgrade stops with an error dialog.
                        blockCount = Convert.ToInt32(blockCountString, 16);
                        if (blockCount != listAddr.Length)
                        {
                            dlg.ErrorDlg("firmware error!");
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }

                        #region missing block
                        for (int j = startPostion; j < result.Length; j++)
                        {
                            for (int k = 0; k < 8; k++)
                            {
                                if (bStop)
                                {
                                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                                    return;
                                }

                                int blockNum = (j - startPostion) * 8 + k;

                                if (blockNum >= blockCount)
                                {
                                    continue;
                                }
                                byte r2 = getBit(k);

                                if ((r2 & result[j]) != r2)
                                {
                                    string T = Byte2String(result);

                                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, "Write transfer missing blocks: " + blockNum + "...");

                                    string str_buffer = listAddr[blockNum];
                                    str_buffer = "020206" + blockNum.ToString("X").PadLeft(8, '0') + "09820106" + str_buffer;
                                    prt.WriteData = str_buffer;
                                    prt.MeterCmd = "001200002C0000FF0201";

                                    // Up to two attempts per missing block on the same link; a
                                    // block that still fails is left to verification.
                                    for (int num = 0; num < 2; num++)
                                    {
                                        b = prt.DlmsActionUpgrade();
                                        Application.DoEvents();
                                        if (b)
                                        {
                                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        #endregion

                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();
                #region active image verification
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveVerify"));

                cStatus = ComStatue.ActiveMD5;
                prt.WriteData = "0F00";
                prt.MeterCmd = "001200002C0000FF03";
                prt.WriteOrAction = 2;
                // A failed start of verification is still accepted for the same two error texts;
                // the polling decides the outcome.
                b = prt.Write();
                if (!b)
                {
                    if (prt.ReturnErrorInfo == "Temporary failure!" || prt.ReturnErrorInfo == "Index was outside the bounds of the array.")
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    else
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                Application.DoEvents();
                Application.DoEvents();

                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_WaitVerify"));

                while (true)
                {
                    if (bStop)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }
                    prt.MeterCmd = "001200002C0000FF0600";
                    returnVal = prt.Read();
                    if (returnVal == "" || returnVal == null)
                    {
                        prt.ResetMeter();
                        prt.CloseCom();
                        prt = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);


                        prt.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                        prt.SetCom(str_Port, int_BaudRate);
                        prt.SetPara(
                            str_PrimaryAddr.PadLeft(2, '0'),
                            str_MeterAddr.PadLeft(2, '0'),
                            str_MeterNo);

                        prt.Password = Password;
                        prt.EK = null;
                        prt.SleeppingTime = SleeppingTime;
                        prt.WaittingTime = WaittingTime;


                        if (!prt.ShakingHand(ref returnmsg))
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + prt.ReturnErrorInfo + ")\r");
                            dlg.ErrorDlg(lang.GetLanguage(returnmsg));
                            return;
                        }
                        if (failCount < 2)
                        {
                            failCount++;
                            continue;
                        }
                        else
                        {
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }
                    }
                    failCount = 0;
                    Application.DoEvents();
                    // Only a reply of exactly two bytes whose second byte is 03 counts as
                    // verified; 00 or 04 fail, anything else is polled again.
                    if (returnVal.Substring(2) == "03")
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    else if (returnVal.Substring(2) == "00" || returnVal.Substring(2) == "04")
                    {
                        cStatus = ComStatue.Init;
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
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
                Application.DoEvents();
                #endregion

                #region activate firmware
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                // Two activation attempts, either immediate or at the time in dtTimeActive, chosen
                // by radioButton1.
                for (int i = 0; i < 2; i++)
                {
                    if (radioButton1.Checked)//activate meter now
                    {
                        prt.WriteData = "0F00";
                        prt.MeterCmd = "001200002C0000FF04";
                        prt.WriteOrAction = 2;
                    }
                    else
                    {
                        // ActivateTime 時間  date_time
                        prt.WriteData = "010102020904"
                                        + dtTimeActive.Value.Hour.ToString("X2")
                                        + dtTimeActive.Value.Minute.ToString("X2")
                                        + "00000905"
                                        + dtTimeActive.Value.Year.ToString("X4")
                                        + dtTimeActive.Value.Month.ToString("X2")
                                        + dtTimeActive.Value.Day.ToString("X2")
                                        + ((int)(dtTimeActive.Value.DayOfWeek)).ToString("D").PadLeft(2, '0');
                        prt.MeterCmd = "001600000F0002FF0400";
                        prt.WriteOrAction = 1;
                    }
                    b = prt.Write();
                    if (b)
                    {
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();

                if (b)
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
                }
                else
                {
                    ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                }

                #endregion
            }
            catch (Exception ex)
            {
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, ex.Message + "\r");
            }
            finally
            {
                progressBar1.Value = 0;
                btnOpen.Enabled = true;
                btnWriteMeter.Enabled = true;
                prt.ResetMeter();
                prt.CloseCom();
                this.Cursor = Cursors.Default;
                groupBox1.Enabled = true;
                groupBox2.Enabled = true;
                groupBox3.Enabled = true;
            }
        }
        #endregion

        /// <summary>
        /// Hex text of up to len bytes starting at offset. It stops at the end of buf, so the last
        /// block may be short and an offset past the end yields "".
        /// </summary>
        private string CopyBytesToString(byte[] buf, int offset, int len)
        {
            // Built by concatenating two uppercase hex digits per byte.
            string str = "";
            for (int i = 0; i < len; i++)
            {
                // Example: a 1000-byte buffer with offset 960 and len 192 copies 40 bytes and
                // gives 80 digits; offset 1000 gives "".
                if (offset + i >= buf.Length)
                {
                    break;
                }
                str += buf[offset + i].ToString("X2");
            }
            return str;
        }

        #region byte array 2 string
        /// <summary>
        /// Convert a byte array to a string array
        /// </summary>
        /// <param name="byteArray">byte array</param>
        /// <returns>Returns the specified string array byte</returns>
        public string Byte2String(byte[] byteArray)
        {
            // Two uppercase hex digits per byte, no separators; an empty array gives "". Example:
            // bytes 01 AB give "01AB".
            string str = "";
            for (int i = 0; i < byteArray.Length; i++)
            {
                str += byteArray[i].ToString("X2");
            }

            return str;
        }

        /// <summary>
        /// Returns "" when length is not smaller than the array, so for a file of 4 bytes or fewer
        /// the check in ReadBinFile compares "".
        /// </summary>
        public string Byte2String(byte[] byteArray, int length)
        {
            if (length >= byteArray.Length) return string.Empty;
            string str = "";
            // Example: a file starting 00 00 30 00 with length 4 gives "00003000", the text
            // ReadBinFile refuses.
            for (int i = 0; i < length; i++)
            {
                str += byteArray[i].ToString("X2");
            }

            return str;
        }
        #endregion

        /// <summary>
        /// Bit position 0 is the most significant bit (0x80) and 7 the least (0x01). Any other
        /// position gives 0.
        /// </summary>
        private byte getBit(int col)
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

        #region 设置进度条
        /// <summary>
        /// Advances the bar by one as a busy indicator. It wraps to 0 one step before Maximum, so
        /// Value cycles from 1 to Maximum - 1, and Maximum must be at least 1.
        /// </summary>
        private void CommIsDoingImport()
        {
            if (!bSendImage)
            {
                // Example: with Maximum 500, Value 498 steps to 499, then 499 + 1 equals Maximum,
                // so Value drops to 0 and is stepped to 1.
                if (progressBar1.Value + 1 == progressBar1.Maximum)
                {
                    progressBar1.Value = 0;
                }
                progressBar1.Value++;
            }
        }

        /// <summary>
        /// Same stepping as CommIsDoingImport; used while polling the meter.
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
        #endregion

        /// <summary>
        /// Clears the grid, then loads by extension, ignoring case. A .bin fills BinFileBytes and
        /// sets patch mode, and a .hex fills the grid and sets full-image mode. Any other extension
        /// loads nothing and leaves the mode as it was. The image identifier is the file name
        /// without its extension.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // Cleared before the dialog, so even a cancelled dialog leaves the grid empty
                // while bPackagePatch keeps its value.
                dgvImageData.Rows.Clear();
                OpenFileDialog openFile = new OpenFileDialog();
                openFile.Title = lang.GetLanguage("FirmwareUpgrade");
                // Filter indexes: all files, then .bin, then .HEX; the extension test below is
                // what picks the loader.
                openFile.Filter = @"all files|*.*|(*.bin)|*.bin|(*.HEX)|*.HEX";
                if (openFile.ShowDialog() == DialogResult.OK)
                {
                    // The identifier and path are replaced on every accepted file, before its type
                    // is checked.
                    tbImageIdentifier.Text = Path.GetFileNameWithoutExtension(openFile.FileName);
                    tbPath.Text = openFile.FileName;
                    if (openFile.FileName.ToLower().EndsWith(".bin"))
                    {
                        #region loading bin file
                        // A missing or locked file throws from the FileStream, and the catch at
                        // the end logs Failure with the message.
                        ReadBinFile(openFile.FileName);
                        if (BinFileBytes != null)
                        {
                            tbSize.Text = BinFileBytes.Length.ToString();
                            bPackagePatch = true;
                        }
                        #endregion
                    }
                    else if (openFile.FileName.ToLower().EndsWith(".hex"))
                    {

                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_LoadImgFile"));
                        dgvImageData.Rows.Clear();

                        // The 256 byte columns and the CRC column are added only once; the
                        // designer supplies the first three (No, Transferred, Address).
                        if (dgvImageData.Columns.Count <= 3)
                        {
                            // A busy bar for the 256 column additions, which can take a moment on
                            // the first HEX load.
                            progressBar1.Value = 0;
                            progressBar1.Maximum = 256;

                            for (int i = 0; i < 0x0100; i++)
                            {
                                string str_col = i.ToString("X").PadLeft(2, '0');
                                // Name and header are both the two-digit uppercase hex offset, the
                                // key used by paidFFandcrc, the senders and export.
                                dgvImageData.Columns.Add(str_col, str_col);
                                dgvImageData.Columns[str_col].SortMode = DataGridViewColumnSortMode.NotSortable;
                                CommIsDoingImport();
                            }
                            // Added after the byte columns, so byte offset n stays at position n +
                            // 3, which readfile's positional indexing relies on.
                            dgvImageData.Columns.Add("CRC", "CRC");
                            dgvImageData.Columns["CRC"].SortMode = DataGridViewColumnSortMode.NotSortable;
                        }
                        // Repaints the new columns before readfile blocks the UI thread.
                        Refresh();
                        if (!readfile(openFile.FileName))
                        {
                            // A failed parse removes any rows added so far, so nothing is left to
                            // send or export.
                            dgvImageData.Rows.Clear();
                            ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Failed!"));
                            return;
                        }
                        Refresh();
                        // Runs only after a successful parse; it fills gaps with FF and computes
                        // each row's CRC.
                        paidFFandcrc();
                        // Each row is sent as 262 bytes.
                        tbSize.Text = Convert.ToString(dgvImageData.Rows.Count * 262);
                        progressBar1.Value = 0;
                        // Set only after a full successful load, so a failed HEX load leaves the
                        // previous mode in place.
                        bPackagePatch = false;
                        ((Main_VALRARA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success"));
                    }
                }
            }
            catch (Exception ex)
            {
                ((Main_VALRARA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Loads the whole file into BinFileBytes. A file whose first four bytes give the text
        /// "00003000" is refused, and BinFileBytes is cleared. The caller then sets neither the
        /// size nor patch mode.
        /// </summary>
        private void ReadBinFile(string str_file_path)
        {
            firmware_ChekcSum = 0;
            firmware_CheckLen = 0;

            // FileMode.Open throws if the file does not exist; btnOpen_Click's catch logs it.
            FileStream fs = new FileStream(str_file_path, FileMode.Open);
            int len = (int)fs.Length;
            BinFileBytes = new byte[len];
            int BytesRead = fs.Read(BinFileBytes, 0, len);

            fs.Flush();
            fs.Close();

            // Set before the check below, so the size stays set even when the file is refused.
            BinFileSize = len;
            if (Byte2String(BinFileBytes, 4) == "00003000")
            {
                BinFileBytes = null;
                MessageBox.Show("This firmware file is incorrect!");
            }
        }

        /// <summary>
        /// Only sets the flag. The running loop sees it at its next check, which needs a DoEvents
        /// call in between.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            bStop = true;
        }

        /// <summary>
        /// A .bin target gets the raw 262-byte blocks back to back. Any other name gets text: a
        /// header line, one block command per line in the form sent to the meter, and a final MD5
        /// line over all blocks. The .bin test is case-sensitive, so only a lowercase ".bin" gives
        /// the binary form.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // In patch mode the grid holds no rows, so there is nothing in the block form to
            // export.
            if (bPackagePatch)
            {
                MessageBox.Show("This firmware file cannot be exported!");
            }
            else
            {
                // Only one writer is opened, chosen by the file name; finally closes whichever one
                // exists.
                StreamWriter sw = null;
                Stream sm = null;
                BinaryWriter sw1 = null;
                // There is no catch: an exception from parsing or file I/O leaves the handler
                // after finally has closed the writers.
                try
                {
                    // An empty grid returns before any dialog; finally still runs, with all
                    // writers null.
                    if (dgvImageData.Rows.Count == 0)
                    {
                        dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                        return;
                    }

                    SaveFileDialog sfd = new SaveFileDialog();


                    sfd.Filter = "firmware File(*.bin)|*.bin";
                    if (sfd.ShowDialog() != DialogResult.OK) return;

                    if (File.Exists(sfd.FileName)) File.Delete(sfd.FileName);


                    if (sfd.FileName.EndsWith(".bin"))
                    {
                        sm = new FileStream(sfd.FileName, FileMode.Create);
                        sw1 = new BinaryWriter(sm);
                    }
                    else
                    {
                        // Text form with ASCII encoding; every line written is hex digits or the
                        // MD5 prefix.
                        sw = new StreamWriter(sfd.FileName, false, Encoding.ASCII);
                    }
                    ArrayList a = new ArrayList();

                    string[] listAddr = new string[dgvImageData.Rows.Count];
                    string dataRow = string.Empty;
                    if (!sfd.FileName.EndsWith(".bin"))
                        sw.WriteLine("0202090A484C594444534432383506" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0'));
                    for (int i = 0; i < listAddr.Length; i++)
                    {
                        listAddr[i] = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');

                        a.Add(Convert.ToByte(listAddr[i].Substring(0, 2), 16));
                        a.Add(Convert.ToByte(listAddr[i].Substring(2, 2), 16));
                        a.Add(Convert.ToByte(listAddr[i].Substring(4, 2), 16));
                        a.Add(Convert.ToByte(listAddr[i].Substring(6, 2), 16));

                        for (int j = 0; j < 256; j++)
                        {
                            dataRow = dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString();
                            listAddr[i] += dataRow;
                            a.Add(Convert.ToByte(dataRow, 16));
                        }
                        dataRow = dgvImageData.Rows[i].Cells["CRC"].Value.ToString().PadLeft(4, '0');
                        dataRow = dataRow.Substring(2, 2) + dataRow.Substring(0, 2);
                        listAddr[i] += dataRow;

                        a.Add(Convert.ToByte(dataRow.Substring(0, 2), 16));
                        a.Add(Convert.ToByte(dataRow.Substring(2, 2), 16));
                        if (sfd.FileName.EndsWith(".bin"))
                        {
                            // String2Byte turns the 524-digit block text back into its 262 bytes.
                            sw1.Write(String2Byte(listAddr[i]));
                        }
                        else
                        {
                            // The same line upgradeFullFirmware sends to the meter for block i.
                            sw.WriteLine("020206" + i.ToString("X").PadLeft(8, '0') + "09820106" + listAddr[i]);
                        }
                    }


                    if (!sfd.FileName.EndsWith(".bin"))
                    {
                        //str_hash:md5
                        MD5 md5 = MD5.Create();
                        // Same bytes and order as the MD5 in upgradeFullFirmware, so the exported
                        // hash matches the one compared after a transfer.
                        byte[] byt_md5 = md5.ComputeHash((byte[])a.ToArray(typeof(byte)));
                        sw.WriteLine("MD5:" + Byte2String(byt_md5));
                    }

                    MessageBox.Show("Export firmware file finished!");

                }
                finally
                {
                    this.Cursor = Cursors.Default;
                    if (sw != null)
                        sw.Close();
                    if (sw1 != null)
                        sw1.Close();
                    if (sm != null)
                        sm.Close();
                }
            }
        }

        /// <summary>
        /// Turns hex text back into bytes, two digits per byte; export uses it for the binary form.
        /// </summary>
        public byte[] String2Byte(string str)
        {
            // Two hex digits per byte; an odd trailing digit is dropped.
            byte[] buf = new byte[str.Length / 2];
            for (int i = 0; i < buf.Length; i++)
            {
                buf[i] = (byte)Convert.ToInt32(str.Substring(i * 2, 2), 16);
            }
            return buf;
        }

        /// <summary>
        /// Releases the designer's component container, if any, before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgvImageData = new System.Windows.Forms.DataGridView();
            this.No = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Transferred = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Address = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.dtTimeActive = new System.Windows.Forms.DateTimePicker();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtimage_block_size = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbImageIdentifier = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOpen = new System.Windows.Forms.Button();
            this.lbPath = new System.Windows.Forms.Label();
            this.tbPath = new System.Windows.Forms.TextBox();
            this.tbSize = new System.Windows.Forms.TextBox();
            this.lbSize = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvImageData)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgvImageData);
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.progressBar1);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(879, 714);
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
            this.dgvImageData.Location = new System.Drawing.Point(0, 382);
            this.dgvImageData.Name = "dgvImageData";
            this.dgvImageData.ReadOnly = true;
            this.dgvImageData.RowTemplate.Height = 23;
            this.dgvImageData.Size = new System.Drawing.Size(879, 314);
            this.dgvImageData.TabIndex = 81;
            this.dgvImageData.Visible = false;
            // 
            // No
            // 
            this.No.HeaderText = "No.";
            this.No.Name = "No";
            this.No.ReadOnly = true;
            this.No.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.No.Width = 29;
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
            this.Address.Width = 77;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radioButton1);
            this.groupBox3.Controls.Add(this.radioButton2);
            this.groupBox3.Controls.Add(this.dtTimeActive);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(0, 285);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox3.Size = new System.Drawing.Size(879, 97);
            this.groupBox3.TabIndex = 134;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Activate firmware";
            this.groupBox3.Visible = false;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(180, 26);
            this.radioButton1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(154, 21);
            this.radioButton1.TabIndex = 82;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Activate firmware now";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(180, 59);
            this.radioButton2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(141, 21);
            this.radioButton2.TabIndex = 82;
            this.radioButton2.Text = "Activate firmware at";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // dtTimeActive
            // 
            this.dtTimeActive.CustomFormat = "dd/MM/yyyy HH:mm";
            this.dtTimeActive.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeActive.Location = new System.Drawing.Point(347, 58);
            this.dtTimeActive.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dtTimeActive.Name = "dtTimeActive";
            this.dtTimeActive.ShowUpDown = true;
            this.dtTimeActive.Size = new System.Drawing.Size(138, 23);
            this.dtTimeActive.TabIndex = 129;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtStatus);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.txtimage_block_size);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.tbImageIdentifier);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 152);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox2.Size = new System.Drawing.Size(879, 133);
            this.groupBox2.TabIndex = 133;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Firmware information";
            // 
            // txtStatus
            // 
            this.txtStatus.BackColor = System.Drawing.Color.White;
            this.txtStatus.Location = new System.Drawing.Point(180, 93);
            this.txtStatus.MaxLength = 3;
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.ReadOnly = true;
            this.txtStatus.Size = new System.Drawing.Size(145, 23);
            this.txtStatus.TabIndex = 85;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(22, 95);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 17);
            this.label3.TabIndex = 82;
            this.label3.Text = "Initial status:";
            // 
            // txtimage_block_size
            // 
            this.txtimage_block_size.BackColor = System.Drawing.Color.White;
            this.txtimage_block_size.Location = new System.Drawing.Point(180, 58);
            this.txtimage_block_size.MaxLength = 3;
            this.txtimage_block_size.Name = "txtimage_block_size";
            this.txtimage_block_size.ReadOnly = true;
            this.txtimage_block_size.Size = new System.Drawing.Size(145, 23);
            this.txtimage_block_size.TabIndex = 85;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(22, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 17);
            this.label2.TabIndex = 82;
            this.label2.Text = "Block size:";
            // 
            // tbImageIdentifier
            // 
            this.tbImageIdentifier.BackColor = System.Drawing.Color.White;
            this.tbImageIdentifier.Location = new System.Drawing.Point(180, 25);
            this.tbImageIdentifier.MaxLength = 16;
            this.tbImageIdentifier.Name = "tbImageIdentifier";
            this.tbImageIdentifier.Size = new System.Drawing.Size(145, 23);
            this.tbImageIdentifier.TabIndex = 85;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(22, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(151, 17);
            this.label1.TabIndex = 82;
            this.label1.Text = "Meter firmware ID code:";
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.progressBar1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.progressBar1.Location = new System.Drawing.Point(0, 696);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(879, 18);
            this.progressBar1.Step = 1;
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 77;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnOpen);
            this.groupBox1.Controls.Add(this.lbPath);
            this.groupBox1.Controls.Add(this.tbPath);
            this.groupBox1.Controls.Add(this.tbSize);
            this.groupBox1.Controls.Add(this.lbSize);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 55);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Size = new System.Drawing.Size(879, 97);
            this.groupBox1.TabIndex = 135;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select the correct firmware";
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(567, 23);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 24);
            this.btnOpen.TabIndex = 87;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // lbPath
            // 
            this.lbPath.AutoSize = true;
            this.lbPath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbPath.Location = new System.Drawing.Point(22, 27);
            this.lbPath.Name = "lbPath";
            this.lbPath.Size = new System.Drawing.Size(77, 17);
            this.lbPath.TabIndex = 82;
            this.lbPath.Text = "Image Path:";
            // 
            // tbPath
            // 
            this.tbPath.BackColor = System.Drawing.Color.White;
            this.tbPath.Location = new System.Drawing.Point(180, 24);
            this.tbPath.Name = "tbPath";
            this.tbPath.ReadOnly = true;
            this.tbPath.Size = new System.Drawing.Size(383, 23);
            this.tbPath.TabIndex = 83;
            // 
            // tbSize
            // 
            this.tbSize.BackColor = System.Drawing.Color.White;
            this.tbSize.Location = new System.Drawing.Point(180, 59);
            this.tbSize.Name = "tbSize";
            this.tbSize.ReadOnly = true;
            this.tbSize.Size = new System.Drawing.Size(145, 23);
            this.tbSize.TabIndex = 84;
            // 
            // lbSize
            // 
            this.lbSize.AutoSize = true;
            this.lbSize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbSize.Location = new System.Drawing.Point(22, 62);
            this.lbSize.Name = "lbSize";
            this.lbSize.Size = new System.Drawing.Size(107, 17);
            this.lbSize.TabIndex = 80;
            this.lbSize.Text = "Image Size(HEX):";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnExport);
            this.panel2.Controls.Add(this.btnStop);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(879, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnExport
            // 
            this.btnExport.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExport.Location = new System.Drawing.Point(249, 11);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(113, 37);
            this.btnExport.TabIndex = 38;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnStop
            // 
            this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new System.Drawing.Point(130, 11);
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
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 37);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // FirmwareUpgradePatch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Name = "FirmwareUpgradePatch";
            this.Size = new System.Drawing.Size(879, 714);
            this.Load += new System.EventHandler(this.MDPara_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvImageData)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        /// <summary>
        /// Starts with No, Transferred and Address; btnOpen_Click adds the 256 byte columns and CRC
        /// on the first HEX load. The grid is hidden as designed.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvImageData;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Label lbPath;
        /// <summary>
        /// Read back with Convert.ToInt32 for the initiate payload, so it must hold a decimal
        /// number; btnOpen_Click sets it after each load.
        /// </summary>
        private System.Windows.Forms.TextBox tbSize;
        private System.Windows.Forms.Label lbSize;
        private System.Windows.Forms.TextBox tbPath;
        private System.Windows.Forms.DataGridViewTextBoxColumn No;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Transferred;
        private System.Windows.Forms.DataGridViewTextBoxColumn Address;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Starts checked, so activation is immediate by default; groupBox3, which holds it, is not
        /// visible as designed.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        /// <summary>
        /// Only hour, minute and date reach the meter; seconds are always sent as 00.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtTimeActive;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Filled with the file name without its extension on each load, and editable; only the
        /// length and text go into the initiate payload of upgradeFullFirmware_bak.
        /// </summary>
        private System.Windows.Forms.TextBox tbImageIdentifier;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Shows the block size reported by the meter in the latest run.
        /// </summary>
        private System.Windows.Forms.TextBox txtimage_block_size;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Shows the status text from the latest status read after initiating.
        /// </summary>
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnExport;

        #region Nested type: ComStatue
        /// <summary>
        /// Stages of the full-image transfer; cStatus is only compared against SendBag.
        /// </summary>
        private enum ComStatue
        {
            Init,
            /// <summary>
            /// Set when the full-image send loop starts and left in place if the loop exits early,
            /// so the next run resumes at iHaveSendBag.
            /// </summary>
            SendBag,
            CheckBag,
            ActiveMD5,
            ReadMD5,
            ActiveImage
        }
        #endregion
    }
}
