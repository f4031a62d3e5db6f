using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections;
using System.Security.Cryptography;
using Protocol;
using IniFiles;
namespace PRIRALIO.SELTEVIA
{
    /// <summary>
    /// The fields live as long as the control, so state from one button click reaches the next: the
    /// loaded image, the grid rows, cStatus and iHaveSendBag. While an upgrade runs, only btnOpen,
    /// btnWriteMeter and the three group boxes are disabled. Stop and Export in panel2 can still be
    /// clicked whenever a loop calls Application.DoEvents, and each upgrade method's finally turns
    /// the disabled controls back on however it exits.
    /// </summary>
    public class FirmwareUpgradePatch : UserControl
    {
        /// <summary>
        /// Host form that receives every progress, success and failure line through
        /// WriteLogInRichedit. btnOpen_Click and all upgrade methods log through it, so it must be
        /// set before any button is used.
        /// </summary>
        PRIRALIO_SELTEVIA main;
        /// <summary>
        /// Whole content of the last .bin opened. It is null before any .bin load and after
        /// ReadBinFile refuses a file. upgradePatch slices it into block_size pieces for sending
        /// and hashes all of it for the MD5 comparison.
        /// </summary>
        byte[] BinFileBytes;
        byte[] byte_FF = new byte[260];
        /// <summary>
        /// canwrite only decides whether Write starts enabled. On exit, the finally blocks of the
        /// upgrade methods set btnWriteMeter.Enabled to true whatever this value was.
        /// </summary>
        public FirmwareUpgradePatch(PRIRALIO_SELTEVIA m,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnWriteMeter.Enabled = canwrite;
            lbPath.Text = lang.GetLanguage("ImgPath");
        }
        /// <summary>
        /// Called once from MDPara_Load, after the font settings. Every caption set in
        /// InitializeComponent is replaced by the text lang returns for its key before the control
        /// first shows.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("FirmwareUpgrade");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnOpen.Text = lang.GetLanguage("Open");
            lbPath.Text = lang.GetLanguage("ImgPath");
            lbSize.Text = lang.GetLanguage("ImgSize");
            groupBox1.Text = lang.GetLanguage("SelectCorrectFirware");
            groupBox2.Text = lang.GetLanguage("FirmwareInfo");
            label1.Text = lang.GetLanguage("MeterFirmwareIDCode");
            label2.Text = lang.GetLanguage("BlockSize");
            label3.Text = lang.GetLanguage("IntialStatus");
        }
        /// <summary>
        /// Stage markers kept in cStatus between runs. Load sets Init. upgradeFullFirmware sets
        /// SendBag before its row loop, and both upgrade paths set CheckBag after sending,
        /// ActiveMD5 at the verify action, and Init again when verification reports 00 or 04. Only
        /// upgradeFullFirmware reads the value, and only SendBag changes what it does, by making
        /// sending resume instead of starting at row 0.
        /// </summary>
        enum ComStatue
        {
            Init,
            SendBag,
            CheckBag,
            ActiveMD5,
            ReadMD5,
            ActiveImage
        }
        bool stop = false;
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Wired to the Load event in InitializeComponent, so it runs once before the control first
        /// shows. Fonts from sys.cfg come first and captions second, so the translated texts are
        /// laid out in the configured font.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(ini, this);
            // This switches off cross-thread checks for every control in the process, not only
            // this one. The upgrade runs on the UI thread, and the Application.DoEvents calls in
            // its loops are what let Stop set bStop.
            Control.CheckForIllegalCrossThreadCalls = false;
            GetLocalLanguage();
            // A freshly loaded control starts at Init, so upgradeFullFirmware's first run sends
            // from row 0. Resuming needs an earlier run of this control that returned while
            // cStatus was still SendBag.
            cStatus = ComStatue.Init;
            initFF();
            // Only the year, month and day of tomorrow's local date are kept; the time of day is
            // replaced below. dtTimeActive is read only when radioButton1 is not checked.
            DateTime d = DateTime.Now.AddDays(1);
            // The default scheduled activation is the next day at 01:08.
            dtTimeActive.Value = new DateTime(d.Year,d.Month,d.Day,1,8,0);
            
        }
        /// <summary>
        /// 260 bytes laid out like a row buffer: four zero address bytes, then 256 0xFF.
        /// </summary>
        private void initFF()
        {
            byte_FF[0] = 0;
            byte_FF[1] = 0;
            byte_FF[2] = 0;
            byte_FF[3] = 0;
            for (int i = 0; i < 256; i++)
            {
                byte_FF[i + 4] = 0xFF;
            }
        }
        /// <summary>
        /// Compares the meter's digest with the one computed locally. At every call in this control
        /// both arrays are 16-byte MD5 values, so the length test passes and the bytes are compared
        /// in order until the first difference returns false.
        /// </summary>
        private bool BytesEquals(byte[] array1, byte[] array2)
        {
            if (array1.Length != array2.Length)
                return false;
            for (int i = 0; i < array1.Length; i++)
                if (array1[i] != array2[i])
                    return false;
            return true;
        }
        /// <summary>
        /// Written after each acknowledged row in upgradeFullFirmware and never reset, so it holds
        /// the row from the most recent run that got any acknowledgement.
        /// </summary>
        private int iHaveSendBag = 0;
        /// <summary>
        /// Set to Init on Load and moved through ComStatue by both upgrade paths. It keeps its
        /// value when a run returns early, and that is what lets an interrupted full-firmware send
        /// resume.
        /// </summary>
        ComStatue cStatus = ComStatue.Init;
        /// <summary>
        /// Cleared at the start of each upgrade method and set only by btnStop_Click. It is read in
        /// the block loops, the resend loops, the status waits and the bitmap walk, but never
        /// during the handshake, init, MD5 read or activation. A Stop pressed during those steps
        /// takes effect at the next loop that tests it, or not at all in that run.
        /// </summary>
        bool bStop = false;
        /// <summary>
        /// Byte length of the last .bin read, set even when the file is then refused. upgradePatch
        /// divides it by the meter's block size to get the block count, while the init frame takes
        /// the size from tbSize; for an accepted .bin both hold the same number.
        /// </summary>
        int BinFileSize = 0;
        /// <summary>
        /// For each row, a 260-byte buffer is built from 4 address bytes (high first) and 256 data
        /// bytes. Empty cells become "FF" in both the grid and the buffer. The CRC is computed with
        /// seed 0xFFFF, then inverted and stored as four hex digits. Afterwards the rows are
        /// renumbered and Transferred is cleared.
        /// </summary>
        private void paidFFandcrc()
        {
            CalculateCRC crc = new CalculateCRC();
            byte[] data = new byte[260];
            progressBar1.Value = 0;
            // Maximum is the row count, but commIsDoingImport wraps just before reaching it. With
            // 5 rows the five calls take Value to 1, 2, 3 and 4, and since 4 + 1 equals Maximum
            // the fifth call wraps it to 0 and then 1.
            progressBar1.Maximum = dgvImageData.Rows.Count;
            int beginIndex = 0;
            int endIndex = 0;
            for (int i = 0; i < dgvImageData.Rows.Count; i++)
            {
                // The address is split high byte first: "08001200" becomes 08 00 12 00.
                string str_address = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');
                data[0] = (byte)(Convert.ToInt32(str_address.Substring(0, 2), 16));
                data[1] = (byte)(Convert.ToInt32(str_address.Substring(2, 2), 16));
                data[2] = (byte)(Convert.ToInt32(str_address.Substring(4, 2), 16));
                data[3] = (byte)(Convert.ToInt32(str_address.Substring(6, 2), 16));
                for (int j = 0; j < 256; j++)
                {
                    // Bytes no data record covered, including whole gap rows, become 0xFF. This
                    // makes every row complete before the CRC and before sending.
                    if (dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value == null)
                    {
                        dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value = "FF";
                    }
                    // Each cell is read back as a two-digit hex string. Text that is not hex
                    // throws here, and btnOpen_Click's catch logs the message with the grid left
                    // partly filled.
                    data[j + 4] = (byte)Convert.ToInt32(dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString(), 16);
                }
                // The CRC covers all 260 bytes, the four address bytes included, so identical data
                // at two addresses gets two different CRCs. The buffer is reused across rows, but
                // all of its bytes are overwritten for each row before the calculation.
                ushort b = crc.chksum_calculate(0xFFFF, data, data.Length);
                // The result is inverted: a raw 0x1234 is stored as "EDCB".
                b = (ushort)(b ^ 0xFFFF);
                // Stored as text, high digit first and padded to four, so 0x0ABC becomes "0ABC".
                dgvImageData.Rows[i].Cells["CRC"].Value = b.ToString("X").PadLeft(4, '0');
                commIsDoingImport();
            }
            for (int i = 0; i < (endIndex - beginIndex - 2); i++)
            {
                dgvImageData.Rows.RemoveAt(beginIndex + 1);
            }
            for (int i = beginIndex; i < dgvImageData.Rows.Count; i++)
            {
                dgvImageData.Rows[i].Cells["No"].Value = (i + 1);
                dgvImageData.Rows[i].Cells["Transferred"].Value = false;
            }
        }

        private ulong firmware_ChekcSum = 0;
        private long firmware_CheckLen = 0;
        /// <summary>
        /// Set true only by upgradeFullFirmware around its main row loop. Both upgrade methods
        /// reset it to false near their start, and the two busy helpers test it before touching the
        /// bar.
        /// </summary>
        bool bSendImage = false;
        /// <summary>
        /// Parses HEX text line by line into 256-byte rows. It returns false on any parse error, or
        /// when a data line comes before any address-extension line. Rows added before a failure
        /// stay; the caller clears them.
        /// </summary>
        private bool readfile(string str_file_path)
        {
            firmware_ChekcSum = 0;
            firmware_CheckLen = 0;
            // The reader is disposed in the finally, so the file is released on the early false
            // returns and on exceptions, as well as at the end.
            StreamReader sr = new StreamReader(str_file_path, Encoding.GetEncoding("GB2312"));
            uint high_addr = uint.MaxValue;
            uint low_addr = 0;
            uint addr32 = 0;
            // Page number (address / 256) of the grid's last row. Each data record's page is
            // compared with it to decide how many rows to append before the bytes are placed.
            uint nextaddr32 = 0;
            progressBar1.Value = 0;
            // The line count is not known before reading, so the bar just cycles against a fixed
            // Maximum of 500 through commIsDoingImport.
            progressBar1.Maximum = 500;
            
            int iCount = 1;
            int rowCount = 0;
            try
            {
                while (!sr.EndOfStream)
                {
                    commIsDoingImport();
                    string line = sr.ReadLine();
                    // Lines of exactly 15 characters (address extension, unless the type is 00)
                    // and data records (43 characters, or any type 00 line) are used. Every other
                    // line is skipped.
                    if (line.Length == 15 && line.Substring(7, 2) != "00")
                    {
                        // The four hex digits at offset 9 become the upper 16 bits of all
                        // following addresses.
                        high_addr = Convert.ToUInt32(line.Substring(9, 4), 16);
                    }
                    else if (line.Length == 43 || (line.Length > 11 && line.Substring(7, 2) == "00"))
                    {
                        if (high_addr == uint.MaxValue)
                        {
                            return false;
                        }
                        // Characters 3 to 6 of the line are the record's 16-bit address;
                        // characters 7 and 8 hold the record type tested above.
                        low_addr = Convert.ToUInt32(line.Substring(3, 4), 16);
                        // Example: an upper part of 0x0800 and a record address of 0x1230 give
                        // 0x08001230.
                        addr32 = high_addr * 0x10000 + low_addr;

                        // An empty grid means no row exists yet. The first row starts at the
                        // record's 256-byte page; later rows step in whole pages from there.
                        if (dgvImageData.Rows.Count == 0)
                        {
                            addRow(addr32 / 256 * 256);
                            nextaddr32 = addr32 / 256;
                        }
                        else
                        {
                            uint addr256 = addr32 / 256;
                            if (addr256 - nextaddr32 != 0)
                            {
                                uint blockAddr = 0;
                                // When a record falls in a later 256-byte page, one row is
                                // appended per page stepped, so gap pages become rows of 0xFF.
                                // Example: going from page 0x80000 to address 0x08000310 adds rows
                                // 0x08000100, 0x08000200 and 0x08000300. Rows are only ever
                                // appended, so records are expected in ascending address order.
                                for (int k = 0; k < addr256 - nextaddr32; k++)
                                {
                                    blockAddr = (uint)(nextaddr32 + k) * 256;
                                    addRow(blockAddr + 256);

                                }
                                nextaddr32 = addr32 / 256;
                            }
                        }
                        // This is the record's 16-byte slot within its row, from 1 to 16. Record
                        // address 0x1230 gives 0x30/16 + 1 = 4, so its bytes go to columns "30" to
                        // "3F". Data always goes into the last row.
                        rowCount = (int)((low_addr % 256) / 16) + 1;
                        adddata(line.Trim(), ref high_addr, rowCount);
                    }
                    iCount++;
                }
            }
            catch (Exception)
            { return false; }
            finally { sr.Dispose(); sr.Close(); }
            ulong sum = 0;
            for (long i = firmware_CheckLen; i < 23296 + 256; i++)
                sum += 0xff;
            firmware_ChekcSum += sum;
            return true;
        }
        /// <summary>
        /// Same cycling as commIsDoing, used while loading and parsing files.
        /// </summary>
        private void commIsDoingImport()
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
        /// Appends one row for a 256-byte page. No gets the new 1-based count as text, and Address
        /// gets the page start as eight upper-case hex digits, so 0x8001200 shows as "08001200".
        /// The byte cells stay null until adddata or paidFFandcrc fills them.
        /// </summary>
        private void addRow(uint addr)
        {
            dgvImageData.Rows.Add(1);
            dgvImageData.Rows[dgvImageData.Rows.Count - 1].Cells["No"].Value = dgvImageData.Rows.Count.ToString();
            dgvImageData.Rows[dgvImageData.Rows.Count - 1].Cells["Address"].Value = addr.ToString("X8");
        }
        /// <summary>
        /// Writes one data record's bytes, as two-digit strings, into the grid's last row. readfile
        /// has already appended the row for the record's page before calling it.
        /// </summary>
        private void adddata(string str_data, ref uint laddr, int rowCount)
        {
            int tmprowCount = dgvImageData.Rows.Count;

            // Offset 9 skips the colon, byte count, address and record type. The digits taken
            // are the data bytes the count gives; the trailing checksum is not used.
            int count = Convert.ToInt32(str_data.Substring(1, 2), 16);
            // Only the low address byte is read, so this is address % 16, and together with
            // rowCount the cell index becomes 3 + (address % 256) + j. Record address 0x1234 gives
            // offset 4 and rowCount 4, so the index is 3 + 0x34 + j: column "34" for the first
            // byte and "35" for the next.
            int offset = Convert.ToInt32(str_data.Substring(5, 2), 16) % 16;
            str_data = str_data.Substring(9, count * 2);

            for (int j = 0; j < count; j++)
            {
                // The first three columns are No, Transferred and Address, so column index 3 is
                // byte column "00".
                dgvImageData.Rows[tmprowCount - 1].Cells[j + offset + 3 + (rowCount - 1) * 16].Value = str_data.Substring(2 * j, 2);
            }
        }
        void addrowtodgv()
        {

        }
        /// <summary>
        /// Loads either kind of file and records which one in bPackagePatch for
        /// btnWriteMeter_Click. Any exception from the dialog, reading or parsing is logged in red
        /// with its message, and the grid and fields stay as far as they got.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid is emptied before the dialog opens, so cancelling still leaves it
                // empty.
                dgvImageData.Rows.Clear();
                OpenFileDialog fd = new OpenFileDialog();
                fd.Title = lang.GetLanguage("FirmwareUpgrade");
                fd.Filter = "all files|*.*|(*.bin)|*.bin|(*.HEX)|*.HEX";

                if (fd.ShowDialog() == DialogResult.OK)
                {
                    // The file name without its extension becomes the editable image identifier in
                    // groupBox2. Path and name are shown before the file is read, so they stay in
                    // place after a failed load.
                    tbImageIdentifier.Text = Path.GetFileNameWithoutExtension(fd.FileName);
                    tbPath.Text = fd.FileName;
                    // The extension test ignores case. Files with any other extension are not
                    // loaded.
                    if (fd.FileName.ToLower().EndsWith(".bin"))
                    {
                        // A .bin load does not touch the grid; the upgrade and the size shown work
                        // from BinFileBytes alone.
                        ReadBinFile(fd.FileName);
                        // When ReadBinFile refuses the file, BinFileBytes is null. Neither tbSize
                        // nor bPackagePatch is then updated, so the flag keeps the value from the
                        // previous load.
                        if (BinFileBytes != null)
                        {
                            tbSize.Text = BinFileBytes.Length.ToString();
                            bPackagePatch = true;
                        }
                    }
                    else if (fd.FileName.ToLower().EndsWith(".hex"))
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_LoadImgFile"));
                        dgvImageData.Rows.Clear();
                        // The 256 byte columns "00" to "FF" and "CRC" are added only when just the
                        // three designer columns exist. Later loads reuse them.
                        if (dgvImageData.Columns.Count <= 3)
                        {
                            progressBar1.Value = 0;
                            progressBar1.Maximum = 256;
                            for (int i = 0; i < 256; i++)
                            {
                                string colName = i.ToString("X").PadLeft(2, '0');
                                dgvImageData.Columns.Add(colName, colName);
                                dgvImageData.Columns[colName].SortMode = DataGridViewColumnSortMode.NotSortable;
                                commIsDoingImport();
                            }
                            dgvImageData.Columns.Add("CRC", "CRC");
                            dgvImageData.Columns["CRC"].SortMode = DataGridViewColumnSortMode.NotSortable;
                        }
                        // Refresh repaints at once, before the parse and again before the fill,
                        // because both run on the UI thread without pumping messages.
                        this.Refresh();
                        if (!readfile(fd.FileName))
                        {
                            dgvImageData.Rows.Clear();
                            main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Failed!"));
                            return;
                        }
                        this.Refresh();
                        // The fill needs a successful parse, because it reads every row's Address
                        // cell and all 256 byte cells. After it, every byte cell holds hex text
                        // and every CRC cell is set, which upgradeFullFirmware and btnExport_Click
                        // rely on.
                        paidFFandcrc();
                        // The size shown for a HEX image is the sent size, 262 bytes per row: 100
                        // rows give 26200.
                        tbSize.Text = Convert.ToString(dgvImageData.Rows.Count * (256 + 4 + 2));
                        progressBar1.Value = 0;
                        // bPackagePatch chooses the write path. A .bin load sets it (raw bytes,
                        // upgradePatch), and a .hex load clears it (grid rows,
                        // upgradeFullFirmware).
                        bPackagePatch = false;
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success"));
                    }
                }
            }
            catch (Exception ex)
            {
                main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Starts false, so with nothing loaded Write takes the grid path.
        /// </summary>
        bool bPackagePatch = false;
        /// <summary>
        /// Reads the whole file into BinFileBytes and BinFileSize, then checks its first four
        /// bytes. The checksum fields are zeroed first, as in readfile.
        /// </summary>
        private void ReadBinFile(string str_file_path)
        {
            firmware_ChekcSum = 0;
            firmware_CheckLen = 0;
            // FileMode.Open throws for a missing file, and btnOpen_Click's catch reports it.
            FileStream fs = new FileStream(str_file_path, FileMode.Open);
            int length = (int)fs.Length;
            BinFileBytes = new byte[length]; //创建byte数组
            int lenBytes = fs.Read(BinFileBytes, 0, length);
            fs.Flush();
            fs.Close();
            BinFileSize = length;
            // A file whose first four bytes read 00 00 30 00 is refused, and BinFileBytes is left
            // null so a write reports no image. Byte2String returns empty for files of four bytes
            // or fewer, so those are not tested.
            if (Byte2String(BinFileBytes, 4) == "00003000")
            {
                BinFileBytes = null;
                MessageBox.Show("This firmware file is incorrect!");
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Only seen when a loop checks it after DoEvents has run. Thread.Sleep in the status
            // wait can delay it by up to about two seconds.
            bStop = true;
        }
        /// <summary>
        /// The choice follows the last successful load only. Loading a .hex after a .bin switches
        /// Write to the grid path, and loading a .bin after a .hex switches it back.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // A .bin image goes to upgradePatch; otherwise the HEX rows go to upgradeFullFirmware.
            if (bPackagePatch)
                upgradePatch();
            else
                upgradeFullFirmware();
        }

        /// <summary>
        /// Runs the upgradePatch stages with the "0000" command strings and its own length-prefix
        /// thresholds. It goes from a verified state straight to activation without reading the
        /// meter's MD5. Its settings, reconnect handling and finally match upgradePatch.
        /// </summary>
        private void upgradePatch_bak()
        {
            if (BinFileBytes.Length == 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                return;
            }
            bStop = false;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 loops = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(com, baudRate);
            p.SetPara(priaddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
            p.Password = password;
            p.EK = null;
            p.SleeppingTime = sleepTime;
            p.WaittingTime = waittingTime;
            string err = "";
            FormatData fmtData = new FormatData();
            try
            {
                btnOpen.Enabled = false;
                btnWriteMeter.Enabled = false;
                groupBox1.Enabled = false;
                groupBox2.Enabled = false;
                groupBox3.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake logs the protocol's error text, shows err through lang in a
                // dialog and returns; the finally still resets and closes the port.
                if (!p.ShakingHand(ref err))
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(err));
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string strDetailData = string.Empty;
                string strDetailData1 = string.Empty;
                string image_transferred_status = string.Empty;
                progressBar1.Value = 0;
                progressBar1.Maximum = 100;
                bSendImage = false;
                ArrayList array_check = new ArrayList();
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                // Each step logs its state key first and then Success or Failure after the meter
                // replies, so the log shows exactly at which step a run stopped.
                p.WriteData = "0301";
                p.MeterCmd = "001200002C0000FF0500";
                p.WriteOrAction = 1;
                bool result = p.Write();
                if (!result)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadBlockSize"));
                p.MeterCmd = "001200002C0000FF0200";
                strDetailData = p.Read();
                if (strDetailData == "" || strDetailData == null)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // The reply value must parse as an integer, or Convert throws into the catch and
                // the run ends with the exception message in red.
                int block_size = Convert.ToInt32(fmtData.GetDetailData_DLMS(strDetailData));
                txtimage_block_size.Text = block_size.ToString();
                Application.DoEvents();
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Initialize"));
                MD5 md5 = MD5.Create();
                byte[] bytes_md5 = md5.ComputeHash(BinFileBytes);

                string str_tran_init = "0202090A" + fmtData.AscToStrHex("SELTEVIA-01") + "06" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0');
                p.WriteData = str_tran_init;
                p.MeterCmd = "001200002C0000FF01";
                p.WriteOrAction = 2;
                result = p.Write();
                if (!result)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_CheckInit"));
                p.MeterCmd = "001200002C0000FF0600";
                strDetailData = p.Read();
                if (strDetailData == "" || strDetailData == null)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();
                string strstate = fmtData.GetDetailData_DLMS(strDetailData);
                switch (strstate)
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
                if (strDetailData.Substring(2, 2) != "01")
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                progressBar1.Value = 0;
                int block_count = (BinFileSize / block_size);
                if (BinFileSize % block_size != 0)
                {
                    block_count++;
                }
                progressBar1.Maximum = block_count;
                int int_item_count;
                string str_item_count;
                string str_image_block_value;
                for (int n = 0; n < block_count; n++)
                {
                    if (bStop)
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                        return;
                    }
                    // Here 512 or more bytes take the "82" prefix and 256 or more take "81";
                    // upgradePatch switches at 256 and 128 bytes.
                    str_image_block_value = CopyBytesToString(BinFileBytes, n * block_size, block_size);
                    if (str_image_block_value.Length >= 2 * 256 * 2)
                    {
                        int_item_count = str_image_block_value.Length / 2;
                        str_item_count = "82" + int_item_count.ToString("X4");
                    }
                    else if (str_image_block_value.Length >= 2 * 256)
                    {
                        int_item_count = str_image_block_value.Length / 2;
                        str_item_count = "81" + int_item_count.ToString("X2");
                    }
                    else
                    {
                        int_item_count = str_image_block_value.Length / 2;
                        str_item_count = int_item_count.ToString("X2");
                    }

                    str_image_block_value = "020206" + n.ToString("X").PadLeft(8, '0') + "09" + str_item_count + str_image_block_value;
                    p.WriteData = str_image_block_value;
                    p.MeterCmd = "001200002C0000FF0201";
                    if (!p.DlmsActionUpgrade())
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;

                    }
                    progressBar1.Value = n;
                    Application.DoEvents();
                }
                bSendImage = false;
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();

                this.cStatus = ComStatue.CheckBag;
                int iCount = 0;
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ImageTransferred"));
                do
                {
                    p.MeterCmd = "001200002C0000FF0300";
                    strDetailData = p.Read();
                    if (strDetailData == "")
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    int[] arryItem = new int[500];
                    strDetailData = strDetailData.Substring(2);
                    int totalBit;
                    if (strDetailData.Substring(0, 2) == "81")
                    {
                        totalBit = Convert.ToByte(strDetailData.Substring(2, 2), 16);
                        strDetailData = strDetailData.Substring(4);
                    }
                    else if (strDetailData.Substring(0, 2) == "82")
                    {
                        totalBit = Convert.ToUInt16(strDetailData.Substring(2, 4), 16);
                        strDetailData = strDetailData.Substring(6);
                    }
                    else
                    {
                        totalBit = Convert.ToByte(strDetailData.Substring(0, 2), 16);
                        strDetailData = strDetailData.Substring(2);
                    }
                    int missingCount = 0;
                    for (int jj = 0; jj < strDetailData.Length / 2; jj++)
                    {
                        string strTemp = strDetailData.Substring(2 * jj, 2);

                        strTemp = Convert.ToString(Convert.ToByte(strTemp, 16), 2).PadLeft(8, '0');
                        for (int iii = 0; iii < 8; iii++)
                        {
                            if (jj * 8 + iii >= totalBit) break;
                            if (strTemp.Substring(iii, 1) == "0")
                            {
                                arryItem[missingCount] = jj * 8 + iii;
                                missingCount++;
                            }
                        }
                    }
                    iCount++;
                    if (missingCount != 0)
                    {
                        main.WriteLogInRichedit(Color.Red, "Transfer missing blocks: " + missingCount.ToString() + "\r");
                        if (iCount >= 3)
                        {
                            main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                    }
                    progressBar1.Value = 0;
                    progressBar1.Maximum = missingCount;
                    for (int i = 0; i < missingCount; i++)
                    {
                        main.WriteLogInRichedit(Color.Black, string.Format("Write transfer missing blocks: {0}...", arryItem[i]));
                        str_image_block_value = CopyBytesToString(BinFileBytes, arryItem[i] * block_size, block_size);
                        if (bStop)
                        {
                            main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                            return;
                        }
                        if (str_image_block_value.Length >= 2 * 256 * 2)
                        {
                            int_item_count = str_image_block_value.Length / 2;
                            str_item_count = "82" + int_item_count.ToString("X4");
                        }
                        else if (str_image_block_value.Length >= 2 * 256)
                        {
                            int_item_count = str_image_block_value.Length / 2;
                            str_item_count = "81" + int_item_count.ToString("X2");
                        }
                        else
                        {
                            int_item_count = str_image_block_value.Length / 2;
                            str_item_count = int_item_count.ToString("X2");
                        }

                        str_image_block_value = "020206" + arryItem[i].ToString("X").PadLeft(8, '0') + "09" + str_item_count + str_image_block_value;
                        p.WriteData = str_image_block_value;
                        p.MeterCmd = "001200002C0000FF0201";
                        if (!p.DlmsActionUpgrade())
                        {
                            main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        progressBar1.Value = i;
                        Application.DoEvents();
                    }
                    if (missingCount == 0 || iCount > 3)
                    {
                        break;
                    }
                } while (true);
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                int reconnect_times = 3;
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveVerify"));
                cStatus = ComStatue.ActiveMD5;
                p.WriteData = "0F00";
                p.MeterCmd = "001200002C0000FF03";	//actionParameter=0F00
                p.WriteOrAction = 2;
                result = p.Write();
                if (!result)
                {
                    if (p.ReturnErrorInfo == "Temporary failure!" || p.ReturnErrorInfo == "Index was outside the bounds of the array.")
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    else
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");//失败
                        return;
                    }
                }
                else
                {
                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();
                Application.DoEvents();
                progressBar1.Maximum = 50;
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_WaitVerify"));
                int iRead = 0;
                while (true)
                {
                    if (bStop)
                    {
                        main.WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }
                    p.MeterCmd = "001200002C0000FF0600";
                    strDetailData = p.Read();
                    if (strDetailData == "" || strDetailData == null)
                    {
                        p.ResetMeter();
                        p.CloseCom();
                        p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                        p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                        p.SetCom(com, baudRate);
                        p.SetPara(priaddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
                        p.Password = password;
                        p.EK = null;
                        p.SleeppingTime = sleepTime;
                        p.WaittingTime = waittingTime;
                        if (!p.ShakingHand(ref err))
                        {
                            main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                            dlg.ErrorDlg(lang.GetLanguage(err));
                            return;
                        }
                        else
                        {
                            if (iRead < reconnect_times)
                            {
                                iRead++;
                                continue;
                            }
                            main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }


                    }
                    iRead = 0;
                    Application.DoEvents();
                    if (strDetailData.Substring(2) == "03")
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    else if (strDetailData.Substring(2) == "00" || strDetailData.Substring(2) == "04")
                    {
                        cStatus = ComStatue.Init;
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    commIsDoing();
                    Thread.Sleep(1000);
                    commIsDoing();
                    Thread.Sleep(1000);
                    commIsDoing();
                }
                Application.DoEvents();

                // Activation follows directly once the state reads 03; this method makes no MD5
                // read before it.
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                //激活
                for (int j = 0; j < reconnect_times; j++)
                {
                    if (radioButton1.Checked)
                    {
                        p.WriteData = "0F00";
                        p.MeterCmd = "001200002C0000FF04";	//actionParameter=0F00
                        p.WriteOrAction = 2;
                    }
                    else
                    {
                        p.WriteData = "010102020904" + dtTimeActive.Value.Hour.ToString("X2").PadLeft(2, '0') + dtTimeActive.Value.Minute.ToString("X2").PadLeft(2, '0') + "00000905" + dtTimeActive.Value.Year.ToString("X").PadLeft(4, '0')
                            + dtTimeActive.Value.Month.ToString("X").PadLeft(2, '0') + dtTimeActive.Value.Day.ToString("X").PadLeft(2, '0') + ((int)dtTimeActive.Value.DayOfWeek).ToString("D").PadLeft(2, '0');
                        p.MeterCmd = "001600000F0002FF0400";

                        p.WriteOrAction = 1;
                    }
                    result = p.Write();
                    if (result)
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();
                if (result)
                {
                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
                }
                else
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                }
            }
            catch (Exception ex)
            {
                main.WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
            finally
            {
                // Runs on every exit, the early returns included: the bar is reset, the disabled
                // controls are enabled, and the Protocol in p is reset and closed.
                progressBar1.Value = 0;
                btnOpen.Enabled = true;
                btnWriteMeter.Enabled = true;
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                groupBox1.Enabled = true;
                groupBox2.Enabled = true;
                groupBox3.Enabled = true;
            }
        }
        /// <summary>
        /// Upgrades from the raw .bin bytes in this order: handshake, enable, read block size,
        /// init, send blocks, resend missing ones, verify, wait for the state, compare MD5, then
        /// activate. Its command strings carry "0001" where upgradeFullFirmware's carry "0000", so
        /// keep each path's strings together.
        /// </summary>
        private void upgradePatch()
        {
            // The null test covers both a control with no .bin loaded and a refused file; the
            // length test covers a zero-byte file.
            if (BinFileBytes == null || BinFileBytes.Length == 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                return;
            }
            bStop = false;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            // Settings come from sys.cfg with defaults COM1, 1200 baud, 200 ms and 1500 ms. A
            // non-numeric value throws here, before the try.
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 loops = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            // Each run builds its own Protocol from sys.cfg, so changed settings take effect on
            // the next Write without reopening the control.
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(com, baudRate);
            // Both addresses are left-padded to two digits: the default PriAddr "17" stays as it
            // is, and an empty MeterAddr becomes "00".
            p.SetPara(priaddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
            p.Password = password;
            p.EK = null;
            p.SleeppingTime = sleepTime;
            p.WaittingTime = waittingTime;
            string err = "";
            FormatData fmtData = new FormatData();
            try
            {
                btnOpen.Enabled = false;
                btnWriteMeter.Enabled = false;
                groupBox1.Enabled = false;
                groupBox2.Enabled = false;
                groupBox3.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref err))
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(err));
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string strDetailData = string.Empty;
                string strDetailData1 = string.Empty;
                string image_transferred_status = string.Empty;
                progressBar1.Value = 0;
                progressBar1.Maximum = 100;
                bSendImage = false;
                ArrayList array_check = new ArrayList();
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                p.WriteData = "0301";
                p.MeterCmd = "001200002C0001FF0500";
                // In this control WriteOrAction 1 always goes with a ten-byte MeterCmd such as
                // "...FF0500", and 2 with a nine-byte one such as "...FF01". Keep each pair
                // together when a step changes.
                p.WriteOrAction = 1;
                bool result = p.Write();
                if (!result)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadBlockSize"));
                // This read returns the block size that decides how BinFileBytes is sliced below.
                p.MeterCmd = "001200002C0001FF0200";
                strDetailData = p.Read();
                if (strDetailData == "" || strDetailData == null)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // txtimage_block_size only displays the value; the block loop uses block_size
                // directly.
                int block_size = Convert.ToInt32(fmtData.GetDetailData_DLMS(strDetailData));
                txtimage_block_size.Text = block_size.ToString();
                Application.DoEvents();
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Initialize"));
                MD5 md5 = MD5.Create();
                // The digest covers the whole file and is taken before sending, for the comparison
                // after verification.
                byte[] bytes_md5 = md5.ComputeHash(BinFileBytes);

                // Transfer init: "0202", then "09" with length 0x0B for the 11-character
                // "SELTEVIA-01" as ASCII hex, then "06" and the image size as 8 hex digits from
                // tbSize. A 23050-byte file gives "00005A0A". tbSize must parse as an integer, or
                // the catch ends the upgrade.
                string str_tran_init = "0202090B" + fmtData.AscToStrHex("SELTEVIA-01") + "06" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0');
                p.WriteData = str_tran_init;
                p.MeterCmd = "001200002C0001FF01";
                p.WriteOrAction = 2;
                result = p.Write();
                if (!result)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_CheckInit"));
                p.MeterCmd = "001200002C0001FF0600";
                strDetailData = p.Read();
                if (strDetailData == "" || strDetailData == null)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();
                string strstate = fmtData.GetDetailData_DLMS(strDetailData);
                // A value outside 0 to 7 leaves txtStatus holding the text from the previous run.
                switch (strstate)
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
                // Only "01" in the second reply byte ("1: Initiated" above) lets sending start.
                // The switch above only fills the display.
                if (strDetailData.Substring(2, 2) != "01")
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                progressBar1.Value = 0;
                // The block count rounds up, and the last block carries only the bytes left.
                // Example: 23050 bytes in 200-byte blocks give 116 blocks, the last one 50 bytes
                // with prefix "32". A block size of 0 throws here and ends the upgrade through the
                // catch.
                int block_count = (BinFileSize / block_size);
                if (BinFileSize % block_size != 0)
                {
                    block_count++;
                }
                progressBar1.Maximum = block_count;
                int int_item_count;
                string str_item_count;
                string str_image_block_value;
                for (int n = 0; n < block_count; n++)
                {
                    if (bStop)
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                        return;
                    }
                    str_image_block_value = CopyBytesToString(BinFileBytes, n * block_size, block_size);
                    // Length prefix of the block bytes, based on the byte count (half the hex
                    // length). Under 128 bytes it is one byte, 128 to 255 is "81" plus one byte,
                    // and 256 or more is "82" plus two bytes. Examples: 64 bytes give "40", 200
                    // give "81C8", 512 give "820200".
                    if (str_image_block_value.Length >= 2 * 256)
                    {
                        int_item_count = str_image_block_value.Length / 2;
                        str_item_count = "82" + int_item_count.ToString("X4");
                    }
                    else if (str_image_block_value.Length >= 2 * 128)
                    {
                        int_item_count = str_image_block_value.Length / 2;
                        str_item_count = "81" + int_item_count.ToString("X2");
                    }
                    else
                    {
                        int_item_count = str_image_block_value.Length / 2;
                        str_item_count = int_item_count.ToString("X2");
                    }

                    // Frame: "020206", the block number as 8 hex digits, "09", the length prefix,
                    // then the block bytes. Block 10 gives "0000000A" as the number part.
                    str_image_block_value = "020206" + n.ToString("X").PadLeft(8, '0') + "09" + str_item_count + str_image_block_value;
                    p.WriteData = str_image_block_value;
                    p.MeterCmd = "001200002C0001FF0201";
                    // A single false from DlmsActionUpgrade ends the run at once. Unlike
                    // upgradeFullFirmware, this path does not reconnect and retry a block.
                    if (!p.DlmsActionUpgrade())
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;

                    }
                    // Value is set to n after the block goes out, so the last block shows
                    // block_count - 1. That stays below Maximum, which is block_count.
                    progressBar1.Value = n;
                    Application.DoEvents();
                }
                bSendImage = false;
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();

                // Setting CheckBag here means a later upgradeFullFirmware run will not resume from
                // iHaveSendBag, even though this path never sets SendBag itself.
                this.cStatus = ComStatue.CheckBag;
                int iCount = 0;
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ImageTransferred"));
                do
                {
                    p.MeterCmd = "001200002C0001FF0300";
                    strDetailData = p.Read();
                    // Only an empty string ends the check here.
                    if (strDetailData == "")
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    // Holds up to 500 missing block numbers per pass.
                    int[] arryItem = new int[500];
                    // The first reply byte is a type tag and is dropped. Next comes the bit count:
                    // one byte, "81" plus one byte, or "82" plus two bytes. The bitmap follows.
                    strDetailData = strDetailData.Substring(2);
                    int totalBit;
                    if (strDetailData.Substring(0, 2) == "81")
                    {
                        totalBit = Convert.ToByte(strDetailData.Substring(2, 2), 16);
                        strDetailData = strDetailData.Substring(4);
                    }
                    else if (strDetailData.Substring(0, 2) == "82")
                    {
                        totalBit = Convert.ToUInt16(strDetailData.Substring(2, 4), 16);
                        strDetailData = strDetailData.Substring(6);
                    }
                    else
                    {
                        totalBit = Convert.ToByte(strDetailData.Substring(0, 2), 16);
                        strDetailData = strDetailData.Substring(2);
                    }
                    int missingCount = 0;
                    for (int jj = 0; jj < strDetailData.Length / 2; jj++)
                    {
                        string strTemp = strDetailData.Substring(2 * jj, 2);

                        // Bits are read most significant first, so byte jj, bit iii stands for
                        // block jj*8+iii, and a 0 bit means the meter lacks that block. Bits from
                        // totalBit on are padding and are skipped. Example: a first byte of "F7"
                        // is 11110111, so block 4 is missing.
                        strTemp = Convert.ToString(Convert.ToByte(strTemp, 16), 2).PadLeft(8, '0');
                        for (int iii = 0; iii < 8; iii++)
                        {
                            if (jj * 8 + iii >= totalBit) break;
                            if (strTemp.Substring(iii, 1) == "0")
                            {
                                arryItem[missingCount] = jj * 8 + iii;
                                missingCount++;
                            }
                        }
                    }
                    // The first and second passes resend whatever is missing. If blocks are still
                    // missing on the third read, the upgrade fails without resending. The loop
                    // ends as soon as a read shows no missing block.
                    iCount++;
                    if (missingCount != 0)
                    {
                        main.WriteLogInRichedit(Color.Red, "Transfer missing blocks: " + missingCount.ToString() + "\r");
                        if (iCount >= 3)
                        {
                            main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                    }
                    // When nothing is missing, Maximum becomes 0, the resend loop does not run,
                    // and the test below ends the loop.
                    progressBar1.Value = 0;
                    progressBar1.Maximum = missingCount;
                    // Each resend uses the same frame and length prefix as the main loop, with the
                    // block number taken from the bitmap. arryItem lists the numbers in ascending
                    // order because the bitmap is walked from block 0 upward.
                    for (int i = 0; i < missingCount; i++)
                    {
                        main.WriteLogInRichedit(Color.Black, string.Format("Write transfer missing blocks: {0}...", arryItem[i]));
                        str_image_block_value = CopyBytesToString(BinFileBytes, arryItem[i] * block_size, block_size);
                        if (bStop)
                        {
                            main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                            return;
                        }
                        if (str_image_block_value.Length >= 2 * 256)
                        {
                            int_item_count = str_image_block_value.Length / 2;
                            str_item_count = "82" + int_item_count.ToString("X4");
                        }
                        else if (str_image_block_value.Length >= 2 * 128)
                        {
                            int_item_count = str_image_block_value.Length / 2;
                            str_item_count = "81" + int_item_count.ToString("X2");
                        }
                        else
                        {
                            int_item_count = str_image_block_value.Length / 2;
                            str_item_count = int_item_count.ToString("X2");
                        }

                        str_image_block_value = "020206" + arryItem[i].ToString("X").PadLeft(8, '0') + "09" + str_item_count + str_image_block_value;
                        p.WriteData = str_image_block_value;
                        p.MeterCmd = "001200002C0001FF0201";
                        if (!p.DlmsActionUpgrade())
                        {
                            main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        progressBar1.Value = i;
                        Application.DoEvents();
                    }
                    if (missingCount == 0 || iCount > 3)
                    {
                        break;
                    }
                } while (true);
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                int reconnect_times = 3;
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveVerify"));
                cStatus = ComStatue.ActiveMD5;
                p.WriteData = "0F00";
                p.MeterCmd = "001200002C0001FF03";	//actionParameter=0F00
                p.WriteOrAction = 2;
                result = p.Write();
                if (!result)
                {
                    // These two error texts count as accepted, and the upgrade goes on to poll the
                    // status below, which decides the outcome. Any other write failure stops here.
                    if (p.ReturnErrorInfo == "Temporary failure!" || p.ReturnErrorInfo == "Index was outside the bounds of the array.")
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    else
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");//失败
                        return;
                    }
                }
                else
                {
                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();
                Application.DoEvents();
                // A fixed Maximum of 50 gives commIsDoing a range to cycle through while the meter
                // verifies; the bar shows activity here, not progress.
                progressBar1.Maximum = 50;
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_WaitVerify"));
                int iRead = 0;
                while (true)
                {
                    if (bStop)
                    {
                        main.WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }
                    // Polls the state until it reads "03", a failure state, a stop, or too many
                    // lost reads.
                    p.MeterCmd = "001200002C0001FF0600";
                    strDetailData = p.Read();
                    // An empty or null read counts as lost contact. The port is reset and closed,
                    // and a fresh Protocol is built from the same settings and handshaken. Up to
                    // reconnect_times reconnects in a row are allowed, and any good read clears
                    // the count. A failed handshake ends the upgrade at once.
                    if (strDetailData == "" || strDetailData == null)
                    {
                        p.ResetMeter();
                        p.CloseCom();
                        p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                        p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                        p.SetCom(com, baudRate);
                        p.SetPara(priaddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
                        p.Password = password;
                        p.EK = null;
                        p.SleeppingTime = sleepTime;
                        p.WaittingTime = waittingTime;
                        if (!p.ShakingHand(ref err))
                        {
                            main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                            dlg.ErrorDlg(lang.GetLanguage(err));
                            return;
                        }
                        else
                        {
                            if (iRead < reconnect_times)
                            {
                                iRead++;
                                // continue skips the two-second wait, so the fresh connection is
                                // polled at once.
                                continue;
                            }
                            main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }


                    }
                    iRead = 0;
                    Application.DoEvents();
                    // The reply is compared whole after its leading tag byte, so it must be
                    // exactly two bytes. "03" (verification successful in the table above) ends
                    // the wait. "00" and "04" (not initiated, verification failed) abort. Any
                    // other value is polled again about every two seconds.
                    if (strDetailData.Substring(2) == "03")
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    else if (strDetailData.Substring(2) == "00" || strDetailData.Substring(2) == "04")
                    {
                        cStatus = ComStatue.Init;
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    // Thread.Sleep blocks the UI thread, so the window does not repaint or react
                    // for about a second at a time. The three nudges keep the bar moving between
                    // polls.
                    commIsDoing();
                    Thread.Sleep(1000);
                    commIsDoing();
                    Thread.Sleep(1000);
                    commIsDoing();
                }
                Application.DoEvents();
                //读取MD5
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadingMD5"));
                // md5Checked stays false when every read is empty, and that also ends the run as a
                // failure before activation.
                bool md5Checked = false;
                // Up to reconnect_times reads are made on the same connection. Unlike the status
                // wait, an empty reply here does not trigger a reconnect.
                for (int i = 0; i < reconnect_times; i++)
                {
                    p.MeterCmd = "001200002C0001FF0700";
                    strDetailData = p.Read();
                    Application.DoEvents();
                    if (strDetailData != "")
                    {
                        byte[] bytes_meter_md5 = new byte[16];
                        for (int k = 0; k < 16; k++)
                        {
                            // The digest is the last 32 hex digits of the reply, whatever comes
                            // before them. It is compared with the MD5 of BinFileBytes taken
                            // before sending.
                            bytes_meter_md5[k] = Convert.ToByte(strDetailData.Substring(strDetailData.Length - 32 + 2 * k, 2), 16);
                        }
                        // The digests must match before activation starts. A mismatch ends the run
                        // at once, with no further read.
                        if (!BytesEquals(bytes_md5, bytes_meter_md5))
                        {
                            main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        md5Checked = true;
                        break;
                    }
                }
                if (!md5Checked)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                //激活
                for (int j = 0; j < reconnect_times; j++)
                {
                    // "Now" sends the immediate action; otherwise the chosen time is written
                    // instead. Up to reconnect_times attempts are made, and the first success ends
                    // the loop. The last result decides the final message.
                    if (radioButton1.Checked)
                    {
                        p.WriteData = "0F00";
                        p.MeterCmd = "001200002C0001FF04";	//actionParameter=0F00
                        p.WriteOrAction = 2;
                    }
                    else
                    {
                        // The hour and minute go as two hex digits each, so 13:08 gives "0D08".
                        // The year goes as four hex digits, month and day as hex padded to two,
                        // and the weekday as the .NET DayOfWeek number, where Sunday is 0.
                        p.WriteData = "010102020904" + dtTimeActive.Value.Hour.ToString("X2").PadLeft(2, '0') + dtTimeActive.Value.Minute.ToString("X2").PadLeft(2, '0') + "00000905" + dtTimeActive.Value.Year.ToString("X").PadLeft(4, '0')
                            + dtTimeActive.Value.Month.ToString("X").PadLeft(2, '0') + dtTimeActive.Value.Day.ToString("X").PadLeft(2, '0') + ((int)dtTimeActive.Value.DayOfWeek).ToString("D").PadLeft(2, '0');
                        p.MeterCmd = "001600000F0002FF0400";
                        
                        p.WriteOrAction = 1;
                    }
                    result = p.Write();
                    if (result)
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();
                if (result)
                {
                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
                }
                else
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                }
            }
            catch (Exception ex)
            {
                main.WriteLogInRichedit(Color.Red, ex.Message + "\r");
            }
            finally
            {
                // The Protocol closed here is whichever one p refers to at exit, including one
                // built by a reconnect during the status wait.
                progressBar1.Value = 0;
                btnOpen.Enabled = true;
                btnWriteMeter.Enabled = true;
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                groupBox1.Enabled = true;
                groupBox2.Enabled = true;
                groupBox3.Enabled = true; 
            }
        }
        //全量升级
        private void upgradeFullFirmware()
        {
            // Sends the HEX grid rows as whole 262-byte blocks with the "0000" command strings.
            // Beyond what upgradePatch does, it reconnects and retries failed blocks, can resume
            // an interrupted send, and checks the meter's block count against the row count. It
            // needs the grid as btnOpen_Click leaves it, CRC column included.
            bStop = false;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = ini.ReadStrValue("COM", "COM", "COM1");
            int baudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleepTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 loops = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");
            p.SetCom(com, baudRate);
            p.SetPara(priaddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
            p.Password = password;
            p.EK = null;
            p.SleeppingTime = sleepTime;
            p.WaittingTime = waittingTime;
            string err = "";
            FormatData fmtData = new FormatData();
            try
            {
                btnOpen.Enabled = false;
                btnWriteMeter.Enabled = false;
                groupBox1.Enabled = false;
                groupBox2.Enabled = false;
                groupBox3.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                main.WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!p.ShakingHand(ref err))
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(err));
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string strDetailData = string.Empty;
                string strDetailData1 = string.Empty;
                string image_transferred_status = string.Empty;
                btnOpen.Enabled = false;
                progressBar1.Value = 0;
                progressBar1.Maximum = 100;
                bSendImage = false;
                // The empty-grid check comes after the handshake; the finally still closes the
                // port.
                if (dgvImageData.Rows.Count == 0)
                {
                    dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                    return;
                }
                ArrayList array_check = new ArrayList();
                // One hex string per row, in sending order: 8 address digits, 512 data digits and
                // 4 CRC digits, 524 in all, which is 262 bytes. array_check collects the same
                // bytes in the same order for the digest.
                string[] image_blocks = new string[dgvImageData.Rows.Count];
                string tempBlock = string.Empty;
                for (int i = 0; i < image_blocks.Length; i++)
                {
                    image_blocks[i] = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');
                    array_check.Add(Convert.ToByte(image_blocks[i].Substring(0, 2), 16));
                    array_check.Add(Convert.ToByte(image_blocks[i].Substring(2, 2), 16));
                    array_check.Add(Convert.ToByte(image_blocks[i].Substring(4, 2), 16));
                    array_check.Add(Convert.ToByte(image_blocks[i].Substring(6, 2), 16));
                    for (int j = 0; j < 256; j++)
                    {
                        // Every byte cell holds text at this point, because paidFFandcrc filled
                        // the empty ones after the parse.
                        tempBlock = dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString();
                        image_blocks[i] += tempBlock;
                        array_check.Add(Convert.ToByte(tempBlock, 16));
                    }
                    tempBlock = dgvImageData.Rows[i].Cells["CRC"].Value.ToString().PadLeft(4, '0');
                    // The CRC cell holds the high byte first. It is swapped so the block carries
                    // it low byte first: "1A2B" becomes "2B1A".
                    tempBlock = tempBlock.Substring(2, 2) + tempBlock.Substring(0, 2);
                    image_blocks[i] += tempBlock;
                    array_check.Add(Convert.ToByte(tempBlock.Substring(0, 2), 16));
                    array_check.Add(Convert.ToByte(tempBlock.Substring(2, 2), 16));
                }
                
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                p.WriteData = "0301";
                p.MeterCmd = "001200002C0000FF0500";
                p.WriteOrAction = 1;
                bool result = p.Write();
                if (!result)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                p.MeterCmd = "001200002C0000FF0200";
                strDetailData = p.Read();
                if (strDetailData == "" || strDetailData == null)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                // The reported size is shown in txtimage_block_size, but the rows below are sent
                // whole, 262 bytes each, whatever its value.
                int block_size = Convert.ToInt32(fmtData.GetDetailData_DLMS(strDetailData));
 
                txtimage_block_size.Text = block_size.ToString();
                Application.DoEvents();
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Initialize"));
                MD5 md5 = MD5.Create();
                // The digest covers every row exactly as sent: 4 address bytes, 256 data bytes and
                // the CRC low byte first, in row order. The meter's MD5 read later is compared
                // against it.
                byte[] bytes_md5 = md5.ComputeHash(array_check.ToArray(typeof(byte)) as byte[]);
                string str_image_identity = "020311AA";
                str_image_identity += "09" + tbImageIdentifier.Text.Length.ToString("X2") + fmtData.AscToStrHex(tbImageIdentifier.Text);
                str_image_identity += "0910" + Byte2String(bytes_md5);

                // Same init as the patch path, but the size is rows * 262. 100 rows give 26200,
                // sent as "00006658".
                string str_tran_init = "0202090B" + fmtData.AscToStrHex("SELTEVIA-01") + "06" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0');
                p.WriteData = str_tran_init;
                p.MeterCmd = "001200002C0000FF01";
                p.WriteOrAction = 2;
                result = p.Write();
                if (!result)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_CheckInit"));
                p.MeterCmd = "001200002C0000FF0600";
                strDetailData = p.Read();
                if (strDetailData == "" || strDetailData == null)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();
                string strstate = fmtData.GetDetailData_DLMS(strDetailData);
                switch (strstate)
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
                if (strDetailData.Substring(2, 2) != "01")
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                progressBar1.Value = 0;
                // One more than the row count, so the last row index never fills the bar past
                // Maximum.
                progressBar1.Maximum = dgvImageData.Rows.Count + 1;
                int startBlock = 0;
                // If the previous run ended while still sending, cStatus is still SendBag and
                // sending restarts at iHaveSendBag. That is the last block the meter acknowledged,
                // so it is sent once more. A run that got as far as the check step has set
                // CheckBag, and then sending starts again from block 0.
                if (cStatus == ComStatue.SendBag)
                {
                    // Example: a run stops after row 40 is acknowledged, so iHaveSendBag is 40 and
                    // cStatus stays SendBag. The next run goes through handshake, enable and init
                    // again and then sends from row 40.
                    startBlock = iHaveSendBag;
                }
                cStatus = ComStatue.SendBag;
                // While this is set, the busy-cycling helpers leave the bar alone so it shows real
                // block progress.
                bSendImage = true;
                int failCount = 0;
                // Rows before startBlock are not sent again in a resumed run. If the meter lacks
                // any of them, the missing-block pass below resends them.
                for (int i = startBlock; i < image_blocks.Length; i++)
                {
                    if (bStop)
                    {
                        main.WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }
                    string str_image_block_value = image_blocks[i];
                    // Each row goes out as one block: "020206", the row number as 8 hex digits,
                    // then "09" with the fixed length 0x0106 = 262 bytes. Those bytes are 4
                    // address, 256 data and 2 CRC. If the row layout changes, this length must
                    // change with it.
                    str_image_block_value = "020206" + i.ToString("X").PadLeft(8, '0') + "09" + "820106" + str_image_block_value;
                    p.WriteData = str_image_block_value;
                    p.MeterCmd = "001200002C0000FF0201";
                    result = p.DlmsActionUpgrade();
                    if (!result)
                    {
                        // Example: row 7 fails with failCount 0, so i drops to 6 and the continue
                        // brings it back to 7. It fails again with failCount 1, and the loop goes
                        // on to row 8. If row 8 also fails, failCount is 2 and the run ends.
                        if (failCount < 2)
                        {
                            p.ResetMeter();
                            p.CloseCom();
                            // Same settings as at the start of the run. The new connection must
                            // pass a handshake before the row is sent again, and a failed
                            // handshake ends the run.
                            p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                            p.SetCom(com, baudRate);
                            p.SetPara(priaddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
                            p.Password = password;
                            p.EK = null;
                            p.SleeppingTime = sleepTime;
                            p.WaittingTime = waittingTime;
                            if (!p.ShakingHand(ref err))
                            {
                                main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                                dlg.ErrorDlg(lang.GetLanguage(err));
                                return;
                            }
                            // A first failure on a block reconnects and steps i back, so after the
                            // continue the same block is sent again. A second failure in a row
                            // reconnects without stepping back, so the loop moves on and leaves
                            // that block to the missing-block check. A third failure ends the
                            // upgrade. failCount is cleared after every acknowledged block.
                            if (failCount == 0) i--;
                            failCount++;
                            continue;
                        }
                        else
                        {
                            // bSendImage is cleared on this exit so the busy helpers can move the
                            // bar again.
                            bSendImage = false;
                            main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }

                    }
                    // This is recorded after each acknowledged block so that a stopped or failed
                    // run can resume from here.
                    iHaveSendBag = i;
                    failCount = 0;
                    progressBar1.Value = i;
                    Application.DoEvents();
                }
                bSendImage = false;
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Thread.Sleep(500);
                Application.DoEvents();

                this.cStatus = ComStatue.CheckBag;
                // Only one check pass is made. The do loop repeats only to retry a failed read,
                // allowing up to two reconnects, and breaks once the bitmap has been walked.
                for (int kk = 0; kk < 1; kk++)
                {
                    // failCount is reused here to count reconnects for the check read, starting
                    // again at 0.
                    failCount = 0;
                    do
                    {
                        main.WriteLogInRichedit(Color.Black, "State_ImageTransferred");
                        p.MeterCmd = "001200002C0000FF0300";
                        strDetailData = p.Read();
                        // An empty reply reconnects and reads again. After two reconnects, a third
                        // empty reply ends the run.
                        if (strDetailData == "" || strDetailData == null)
                        {
                            p.ResetMeter();
                            p.CloseCom();
                            p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                            p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                            p.SetCom(com, baudRate);
                            p.SetPara(priaddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
                            p.Password = password;
                            p.EK = null;
                            p.SleeppingTime = sleepTime;
                            p.WaittingTime = waittingTime;
                            if (!p.ShakingHand(ref err))
                            {
                                main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                                dlg.ErrorDlg(lang.GetLanguage(err));
                                return;
                            }
                            if (failCount < 2)
                            {
                                failCount++;
                                continue;
                            }
                            main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        failCount = 0;
                        Application.DoEvents();
                        byte[] bytes_check = new byte[strDetailData.Length / 2];
                        for (int i = 0; i < bytes_check.Length; i++)
                        {
                            bytes_check[i] = Convert.ToByte(strDetailData.Substring(i * 2, 2), 16);
                        }
                        int total_count = 0;
                        int header_length = 0;
                        string temp_byte = string.Empty;
                        int item_begin = 0;
                        // Byte 0 is a type tag. Byte 1 is the bit count when below 128; otherwise
                        // it is 0x80 plus the number of count bytes that follow. The count must
                        // equal the number of rows, or the upgrade stops.
                        if (bytes_check[1] < 128)
                        {
                            temp_byte = Convert.ToString(bytes_check[1], 16).PadLeft(2, '0');
                            item_begin = 2;
                        }
                        else
                        {
                            header_length = bytes_check[1] - 0x80;
                            for (int kkk = 0; kkk < header_length; kkk++)
                            {
                                temp_byte += Convert.ToString(bytes_check[2 + kkk], 16).PadLeft(2, '0');
                            }
                            item_begin = 2 + header_length;
                        }
                        // With 100 rows, byte 1 is 0x64, so the count is 100 and the bitmap starts
                        // at byte 2. With 300 rows, byte 1 is 0x82, bytes 2 and 3 are 01 2C, and
                        // the bitmap starts at byte 4.
                        total_count = Convert.ToInt32(temp_byte, 16);
                        // A mismatch shows "firmware error!" and ends the run without resending
                        // anything.
                        if (total_count != image_blocks.Length)
                        {
                            dlg.ErrorDlg("firmware error!");
                            main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }
                        // Each bitmap byte covers eight rows: at i = item_begin + 1, bit j stands
                        // for row 8 + j.
                        for (int i = item_begin; i < (bytes_check.Length); i++)
                        {
                            for (int j = 0; j < 8; j++)
                            {
                                // bStop is tested for every bit, so a Stop during the walk takes
                                // effect before the next resend.
                                if (bStop)
                                {
                                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                                    return;
                                }
                                int blockNum = ((i - item_begin) * 8) + j;
                                if (blockNum >= total_count)
                                    break;
                                // The mask from getBit picks bit j most significant first. A clear
                                // bit means block blockNum is missing, and it is resent up
                                // to twice. A failed resend does not stop the upgrade.
                                byte btemp = (getBit(j));
                                if ((btemp & bytes_check[i]) != btemp)
                                {
                                    string strdata = Byte2String(bytes_check);
                                    main.WriteLogInRichedit(Color.Black, string.Format("Write transfer missing blocks: {0}...", blockNum));
                                    string str_image_block_value = image_blocks[blockNum];
                                    str_image_block_value = "020206" + blockNum.ToString("X").PadLeft(8, '0') + "09" + "820106" + str_image_block_value;
                                    p.WriteData = str_image_block_value;
                                    p.MeterCmd = "001200002C0000FF0201";
                                    for (int jj = 0; jj < 2; jj++)
                                    {
                                        result = p.DlmsActionUpgrade();
                                        Application.DoEvents();
                                        if (result)
                                        {
                                            main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                            break;
                                        }
                                    }

                                }
                            }
                        }
                        // One walk ends the check whatever the resends returned; the verification
                        // status below decides the outcome.
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    while (true);
                }
                Application.DoEvents();

                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveVerify"));
                cStatus = ComStatue.ActiveMD5;
                p.WriteData = "0F00";
                p.MeterCmd = "001200002C0000FF03";	//actionParameter=0F00
                p.WriteOrAction = 2;
                result = p.Write();
                if (!result)
                {
                    if (p.ReturnErrorInfo == "Temporary failure!" || p.ReturnErrorInfo == "Index was outside the bounds of the array.")
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    else
                    {
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");//失败
                        return;
                    }
                }
                else
                {
                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();
                Application.DoEvents();
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_WaitVerify"));
                while (true)
                {
                    if (bStop)
                    {
                        main.WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }
                    p.MeterCmd = "001200002C0000FF0600";
                    strDetailData = p.Read();
                    // Reconnects like the check read above and shares its failCount, which the
                    // check cleared after its good read.
                    if (strDetailData == "" || strDetailData == null)
                    {
                        p.ResetMeter();
                        p.CloseCom();
                        p = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                        p.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                        p.SetCom(com, baudRate);
                        p.SetPara(priaddr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
                        p.Password = password;
                        p.EK = null;
                        p.SleeppingTime = sleepTime;
                        p.WaittingTime = waittingTime;
                        if (!p.ShakingHand(ref err))
                        {
                            main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + p.ReturnErrorInfo + ")\r");
                            dlg.ErrorDlg(lang.GetLanguage(err));
                            return;
                        }
                        // Two reconnects in a row are allowed here, and any good status read
                        // clears the count.
                        if (failCount < 2)
                        {
                            failCount++;
                            continue;
                        }
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                        return;


                    }
                    failCount = 0;
                    Application.DoEvents();
                    if (strDetailData.Substring(2) == "03")
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    else if (strDetailData.Substring(2) == "00" || strDetailData.Substring(2) == "04")
                    {
                        cStatus = ComStatue.Init;
                        main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    commIsDoing();
                    Thread.Sleep(1000);
                    commIsDoing();
                    Thread.Sleep(1000);
                    commIsDoing();
                }
                Application.DoEvents();
                //读取MD5
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadingMD5"));

                // At most two reads are made, and the first non-empty reply is the one compared.
                bool md5Checked = false;
                for (int i = 0; i < 2; i++)
                {
                    p.MeterCmd = "001200002C0000FF0700";
                    strDetailData = p.Read();
                    Application.DoEvents();
                    // A reply shorter than 32 hex digits makes Substring throw, and the catch logs
                    // the message.
                    if (strDetailData != "")
                    {
                        byte[] bytes_meter_md5 = new byte[16];
                        for (int k = 0; k < 16; k++)
                        {
                            bytes_meter_md5[k] = Convert.ToByte(strDetailData.Substring(strDetailData.Length - 32 + 2 * k, 2), 16);
                        }
                        if (!BytesEquals(bytes_md5, bytes_meter_md5))
                        {
                            main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        md5Checked = true;
                        break;
                    }
                }
                if (!md5Checked)
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                //激活
                for (int j = 0; j < 2; j++)
                {
                    if (radioButton1.Checked)
                    {
                        p.WriteData = "0F00";
                        p.MeterCmd = "001200002C0000FF04";	//actionParameter=0F00
                        p.WriteOrAction = 2;
                    }
                    else
                    {
                        p.WriteData = "010102020904" + dtTimeActive.Value.Hour.ToString("X2").PadLeft(2, '0') + dtTimeActive.Value.Minute.ToString("X2").PadLeft(2, '0') + "00000905" + dtTimeActive.Value.Year.ToString("X").PadLeft(4, '0')
                            + dtTimeActive.Value.Month.ToString("X").PadLeft(2, '0') + dtTimeActive.Value.Day.ToString("X").PadLeft(2, '0') + ((int)dtTimeActive.Value.DayOfWeek).ToString("D").PadLeft(2, '0');
                        p.MeterCmd = "001600000F0002FF0400";
                  
                        p.WriteOrAction = 1;
                    }
                    result = p.Write();
                    if (result)
                    {
                        main.WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();
                if (result)
                {
                    main.WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
                }
                else
                {
                    main.WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                }
            }
            catch (Exception ex)
            {
                main.WriteLogInRichedit(Color.Black, ex.Message + "\r");
            }
            finally
            {
                progressBar1.Value = 0;
                btnOpen.Enabled = true;
                btnWriteMeter.Enabled = true;
                p.ResetMeter();
                p.CloseCom();
                this.Cursor = Cursors.Default;
                groupBox1.Enabled = true;
                groupBox2.Enabled = true;
                groupBox3.Enabled = true;
            }
        }
        /// <summary>
        /// Formats len bytes from offset as upper-case two-digit hex. For a 10-byte buf, offset 8
        /// and len 4 give only bytes 8 and 9, four digits.
        /// </summary>
        private string CopyBytesToString(byte[] buf, int offset, int len)
        {
            string str_tmp = "";
            for (int i = 0; i < len; i++)
            {
                // Stops at the end of buf, so a last block may be short, and an offset past the
                // end yields an empty string.
                if (offset + i >= buf.Length)
                {
                    break;
                }
                str_tmp += buf[offset + i].ToString("X2");
            }
            return str_tmp;
        }

        /// <summary>
        /// {0x0A, 0xFF} gives "0AFF", and an empty array gives an empty string.
        /// </summary>
        public string Byte2String(byte[] byteArray)
        {
            string str_tmp = "";
            for (int i = 0; i < byteArray.Length; i++)
            {
                str_tmp += byteArray[i].ToString("X2");
            }
            return str_tmp;
        }
        /// <summary>
        /// A six-byte array with length 4 gives its first four bytes as eight digits, while a
        /// four-byte array gives "".
        /// </summary>
        public string Byte2String(byte[] byteArray,int length)
        {
            // Returns empty unless the array is strictly longer than length.
            if (length >= byteArray.Length) return string.Empty;
            string str_tmp = "";
            for (int i = 0; i < length; i++)
            {
                str_tmp += byteArray[i].ToString("X2");
            }
            return str_tmp;
        }
        
        /// <summary>
        /// Masks run most significant first: column 0 gives 0x80 and column 7 gives 0x01. Anything
        /// else gives 0.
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
                default: return 0;
            }
        }
        /// <summary>
        /// Cycles the bar between 1 and Maximum - 1 as a busy sign, so Value never reaches Maximum.
        /// It does nothing while bSendImage is set.
        /// </summary>
        void commIsDoing()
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
        /// Export works only for HEX-loaded images. A .bin target gets the rows back to back, 262
        /// bytes each, CRC low byte first. Any other name gets a text file: an init line, one block
        /// command per line in the same form as sent, and an MD5 line over the same bytes as
        /// upgradeFullFirmware. The .bin test is case sensitive.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // A .bin load leaves no grid rows, so only HEX-loaded images can be exported.
            if (bPackagePatch)
            {
                MessageBox.Show("This firmware file cannot be exported!");
            }
            else
            {
                StreamWriter sw = null;
                Stream str = null;
                BinaryWriter bw = null;
                try
                {
                    if (dgvImageData.Rows.Count == 0)
                    {
                        dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                        return;
                    }
                    SaveFileDialog sf = new SaveFileDialog();
                    sf.Filter = "firmware File(*.bin)|*.bin";
                    if (sf.ShowDialog() != DialogResult.OK) return;
                    // Any existing file is deleted before writing.
                    if (File.Exists(sf.FileName))
                        File.Delete(sf.FileName);
                    
                    if (sf.FileName.EndsWith(".bin"))
                    {
                        // The .bin branch writes raw bytes through a BinaryWriter over this
                        // stream; the text branch writes ASCII lines through sw.
                        str = new FileStream(sf.FileName, FileMode.Create);
                        bw = new BinaryWriter(str);
                    }
                    else
                    {
                        sw = new StreamWriter(sf.FileName,false,Encoding.ASCII);
                    }
                    ArrayList array_check = new ArrayList();
                    string[] image_blocks = new string[dgvImageData.Rows.Count];
                    string tempBlock = string.Empty;
                    // The text file's first line is a fixed init prefix followed by tbSize as
                    // eight hex digits, the same rows * 262 total shown after loading.
                    if(!sf.FileName.EndsWith(".bin"))
                    sw.WriteLine("0202090A" + "484C594444534432383506" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0'));
                    for (int i = 0; i < image_blocks.Length; i++)
                    {
                        image_blocks[i] = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');
                        array_check.Add(Convert.ToByte(image_blocks[i].Substring(0, 2), 16));
                        array_check.Add(Convert.ToByte(image_blocks[i].Substring(2, 2), 16));
                        array_check.Add(Convert.ToByte(image_blocks[i].Substring(4, 2), 16));
                        array_check.Add(Convert.ToByte(image_blocks[i].Substring(6, 2), 16));
                        for (int j = 0; j < 256; j++)
                        {
                            tempBlock = dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString();
                            image_blocks[i] += tempBlock;
                            array_check.Add(Convert.ToByte(tempBlock, 16));
                        }
                        tempBlock = dgvImageData.Rows[i].Cells["CRC"].Value.ToString().PadLeft(4, '0');
                        tempBlock = tempBlock.Substring(2, 2) + tempBlock.Substring(0, 2);
                        image_blocks[i] += tempBlock;
                        array_check.Add(Convert.ToByte(tempBlock.Substring(0, 2), 16));
                        array_check.Add(Convert.ToByte(tempBlock.Substring(2, 2), 16));
                        // String2Byte turns the row's 524 digits back into its 262 bytes, so the
                        // .bin file is rows * 262 bytes long.
                        if (sf.FileName.EndsWith(".bin"))
                        {
                            bw.Write(String2Byte(image_blocks[i]));
                        }
                        else
                        {
                            sw.WriteLine("020206" + i.ToString("X").PadLeft(8, '0') + "09" + "820106" + image_blocks[i]);
                        }
                    }
                    // The digest covers every row's 262 bytes in grid order, the same bytes
                    // upgradeFullFirmware hashes. For the same grid, this line matches the digest
                    // that path compares the meter against.
                    if (!sf.FileName.EndsWith(".bin"))
                    {
                        MD5 md5 = MD5.Create();
                        byte[] bytes_md5 = md5.ComputeHash(array_check.ToArray(typeof(byte)) as byte[]);
                        sw.WriteLine("MD5:"+Byte2String(bytes_md5));
                    }
                    MessageBox.Show("Export firmware file finished!");
                }
                finally
                {
                    // The writers are closed here even when a cell fails to convert. Closing bw
                    // also closes str, and the second Close on the stream has no further effect.
                    this.Cursor = Cursors.Default;
                    if (sw != null)
                        sw.Close();
                    if(bw!=null)
                        bw.Close();
                    if(str!=null)
                        str.Close();
                }
            }
        }
        /// <summary>
        /// Reads two hex digits per byte; an odd last digit is dropped.
        /// </summary>
        public byte[] String2Byte(string str)
        {
            // "0AFF" gives {0x0A, 0xFF}, and a pair that is not hex makes Convert.ToByte throw.
            byte[] bytes = new byte[str.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(str.Substring(2 * i, 2), 16); 
            }
            return bytes;
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// components is disposed only on an explicit Dispose; the base call then disposes the
        /// control and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// dgvImageData is created hidden with three columns, No, Transferred and Address, and
        /// btnOpen_Click adds the byte and CRC columns only while just these three exist. groupBox3
        /// is also created hidden with radioButton1 checked, so the activation step takes the
        /// immediate branch by default. The Load event and the four button clicks are wired here.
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
            this.btnExport.Image = PRIRALIO.Properties.Resources.save;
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
            this.btnStop.Image = PRIRALIO.Properties.Resources.stop2;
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
            this.btnWriteMeter.Image = PRIRALIO.Properties.Resources.png_1130;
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

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnWriteMeter;
        /// <summary>
        /// Row store for HEX images, with columns No, Transferred, Address, then "00" to "FF" and
        /// "CRC", and one row per 256-byte page. It stays hidden; readfile, paidFFandcrc,
        /// upgradeFullFirmware and btnExport_Click all work through its cells by column name.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvImageData;
        /// <summary>
        /// Shared by real progress and by the busy helpers, so whichever step runs last sets
        /// Maximum. Each upgrade's finally resets Value to 0.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Label lbPath;
        /// <summary>
        /// Shows the byte length of a .bin, or rows * 262 for a HEX image. The init frame and the
        /// export init line parse it as an integer.
        /// </summary>
        private System.Windows.Forms.TextBox tbSize;
        private System.Windows.Forms.Label lbSize;
        private System.Windows.Forms.TextBox tbPath;
        private System.Windows.Forms.DataGridViewTextBoxColumn No;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Transferred;
        private System.Windows.Forms.DataGridViewTextBoxColumn Address;
        /// <summary>
        /// Its click only sets bStop; the running loop stops at its next test of the flag.
        /// </summary>
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Checked sends the activation action at once; unchecked writes the time from dtTimeActive
        /// instead.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton2;
        /// <summary>
        /// Only its hour, minute, year, month, day and day of week go into the activation frame.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtTimeActive;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Filled from the file name when a file is opened, and editable after that.
        /// </summary>
        private System.Windows.Forms.TextBox tbImageIdentifier;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Read-only display of the block size the meter reported in the last run.
        /// </summary>
        private System.Windows.Forms.TextBox txtimage_block_size;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Read-only display of the state text from the init check of the last run.
        /// </summary>
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnExport;
    }
}
