/*
 * Loads a firmware image and sends it to a meter over a serial DLMS link through the Protocol
 * class. Opening a .bin file keeps the raw bytes in BinFileBytes and selects the patch path.
 * Opening a .hex file parses its Intel HEX records into the hidden grid, one 256-byte page per row
 * with a CRC column, and selects the full-image path. The Write button checks bPackagePatch and
 * calls upgradePatch or upgradeFullFirmware, and each runs a fixed order of steps: handshake,
 * enable transfer, read block size, initiate, send blocks, resend blocks the meter reports
 * missing, start verification, poll status, compare the meter's MD5, then activate now or at a
 * chosen time. The fields bStop, cStatus and iHaveSendBag carry state between clicks: Stop sets
 * bStop for the loops to see, and a full-image send that ends early leaves cStatus at SendBag so
 * the next run resumes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Database;
using Protocol;
using IniFiles;
using System.Threading;
using System.IO;
using System.Security.Cryptography;
namespace PRIRALIO.ZALDEREX
{
    public partial class FirmwareUpgradePatch : UserControl
    {
        #region 变量集合
        /// <summary>
        /// Held as a Form but cast to Main_ZALDEREX at every log call, so it must be that type. The
        /// constructor accepts only a Main_ZALDEREX, which keeps the casts valid.
        /// </summary>
        private Form main;//引用主窗体       
        /// <summary>
        /// Source of every localized caption and log message, looked up by key through GetLanguage;
        /// a key with no entry returns whatever GetLanguage gives for it.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Used to pull the block size out of the meter's reply. The upgrade methods also create a
        /// local FormatData for the other replies and for AscToStrHex.
        /// </summary>
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        private bool stop = false;
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);//引用数据库
        /// <summary>
        /// Raw bytes of the last .bin file opened. ReadBinFile sets it to null when it rejects the
        /// file, and upgradePatch checks for null and empty before it opens a session. Only the
        /// patch paths read it.
        /// </summary>
        byte[] BinFileBytes;
        /// <summary>
        /// Index of the last block the meter accepted in the full-image send loop. When cStatus is
        /// still SendBag at the start of the next run, sending restarts at this index, so that
        /// block goes out a second time.
        /// </summary>
        private int iHaveSendBag = 0;//已发送的包，传输中止后继续下载
        /// <summary>
        /// Set to Init on load and when verification fails, to SendBag while full-image blocks go
        /// out, then to CheckBag and ActiveMD5. The only value read back is SendBag, which
        /// upgradeFullFirmware uses to decide whether to resume.
        /// </summary>
        ComStatue cStatus = ComStatue.Init;
        /// <summary>
        /// Stages of an upgrade. The numeric values are never sent to the meter; they are only
        /// compared against cStatus.
        /// </summary>
        private enum ComStatue
        {
            Init = 0,//未操作
            SendBag = 1,//开始发送
            CheckBag = 2,//检查发送数据
            ActiveMD5 = 3,//激活MD5校验
            ReadMD5 = 4,//读取MD5
            ActiveImage = 5,//激活新固件
        };
        /// <summary>
        /// Set by btnStop_Click and cleared at the start of each upgrade method. The send, resend
        /// and wait loops test it between meter calls, so Stop takes effect only after the current
        /// exchange returns and a DoEvents call has let the click through.
        /// </summary>
        private bool bStop = false;
        /// <summary>
        /// Length in bytes of the last .bin file read. ReadBinFile sets it even when it rejects the
        /// file. The patch paths divide it by the meter's block size to count blocks.
        /// </summary>
        int BinFileSize = 0;      
        /// <summary>
        /// True only while upgradeFullFirmware sends its blocks. During that time CommIsDoing and
        /// CommIsDoingImport leave the progress bar alone, so the bar shows the block index instead
        /// of a busy cycle.
        /// </summary>
        private bool bSendImage = false;
        /// <summary>
        /// Chooses the upgrade path. It becomes true after a .bin file loads and false after a .hex
        /// file loads. btnExport_Click refuses to export while it is true, because there is no grid
        /// image to write.
        /// </summary>
        private bool bPackagePatch = false;
        #endregion

        #region 构造函数、窗体初始化
        /// <summary>
        /// canwrite controls only the Write button; Open, Stop and Export stay enabled. The window
        /// passed in must stay alive for the control's lifetime, because every log line goes
        /// through its WriteLogInRichedit.
        /// </summary>
        public FirmwareUpgradePatch(Main_ZALDEREX m, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnWriteMeter.Enabled = canwrite;
            // Set here so the label already reads correctly before Load runs GetLocalLanguage,
            // which sets it again.
            lbPath.Text = lang.GetLanguage("ImgPath");
        }

        /// <summary>
        /// 根据系统语言定义界面语言显示
        /// </summary>
        private void GetLocalLanguage()
        {
            // Only the Write and Open buttons and the path and size labels are localized. The
            // group box captions, the firmware information labels and the Stop and Export buttons
            // keep the text given in the designer.
            this.Text = lang.GetLanguage("FirmwareUpgrade");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnOpen.Text = lang.GetLanguage("Open");
            lbPath.Text = lang.GetLanguage("ImgPath");
            lbSize.Text = lang.GetLanguage("ImgSize");
        }

        /// <summary>
        /// Runs once when the control loads. It applies the font settings stored in sys.cfg,
        /// localizes the text, resets the stage to Init, fills byte_FF and presets the scheduled
        /// activation time.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(iniFile, this);
            // The flag is static, so this turns off the WinForms cross-thread check for every
            // control in the process, not only for this one.
            Control.CheckForIllegalCrossThreadCalls = false;

            GetLocalLanguage();
            // Because the stage is reset here, resuming a half-sent image works only within a
            // single load of the control.
            cStatus = ComStatue.Init;
            initFF();
            // The default scheduled activation is 01:08 on the following day, with seconds zero.
            // The picker shows only hours and minutes, so seconds stay zero unless code changes
            // them.
            DateTime dt = DateTime.Now.AddDays(1);
            dtTimeActive.Value = new DateTime(dt.Year, dt.Month, dt.Day, 1, 8, 0);
        }

        /// <summary>
        /// A 260-byte page laid out like the buffers paidFFandcrc checksums: four address bytes,
        /// all zero, then 256 bytes of 0xFF. initFF fills it at load.
        /// </summary>
        byte[] byte_FF = new byte[260];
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

        /// <summary>
        /// Compares element by element after the lengths. Arrays of different length are unequal,
        /// and two empty arrays are equal. Used to match the MD5 the meter returns against the one
        /// computed locally.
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
        #endregion 

        #region 程序入口

        /// <summary>
        /// Completes each page that readfile parsed. Blank cells become FF, and the four address
        /// bytes plus the 256 data bytes are checksummed with chksum_calculate seeded with 0xFFFF.
        /// The inverted result goes into the CRC column, and then the rows are numbered from 1 and
        /// marked as not transferred. It runs only after readfile returned true, so every row has
        /// an Address value.
        /// </summary>
        private void paidFFandcrc()
        {
            CalculateCRC co = new CalculateCRC();
            // One buffer serves every row. All 260 of its bytes are overwritten for each row, so
            // nothing carries over from the previous page.
            byte[] bytes = new byte[260];
            progressBar1.Value = 0;
            // One step per row, driven by CommIsDoingImport. That method wraps back before
            // reaching the maximum, so the bar never overflows even when the count changes.
            progressBar1.Maximum = dgvImageData.Rows.Count;
            int min = 0;
            int max = 0;
            for (int i = 0; i < dgvImageData.Rows.Count; ++i)
            {
                // The address is padded to eight hex digits and split into four big-endian bytes,
                // so 08001200 gives 08 00 12 00.
                string addr = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');
                bytes[0] = (byte)Convert.ToInt32(addr.Substring(0, 2), 16);
                bytes[1] = (byte)Convert.ToInt32(addr.Substring(2, 2), 16);
                bytes[2] = (byte)Convert.ToInt32(addr.Substring(4, 2), 16);
                bytes[3] = (byte)Convert.ToInt32(addr.Substring(6, 2), 16);
                for (int j = 0; j < 256; ++j)
                {
                    // Cells are looked up by the two-digit uppercase hex names 00 to FF that
                    // btnOpen_Click gave the columns. Bytes the HEX file never set are still null
                    // here. They become FF, and that FF is what gets checksummed, sent and
                    // exported.
                    if (dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value == null)
                    { dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value = "FF"; }
                    bytes[j + 4] = (byte)Convert.ToInt32(dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString(), 16);
                }
                // The seed, buffer and length go to CalculateCRC. The returned value is then XORed
                // with 0xFFFF, so a raw result of 0x1234 is stored as EDCB.
                ushort crc = co.chksum_calculate(0xFFFF, bytes, bytes.Length);
                crc = (ushort)(crc ^ 0xffff);

                // Stored as four hex digits, high byte first. The upgrade and export code swap the
                // two bytes before use, so EDCB goes out as CB ED.
                dgvImageData.Rows[i].Cells["CRC"].Value = crc.ToString("X").PadLeft(4, '0');
                CommIsDoingImport();
            }
            for (int i = 0; i < max - min - 1; ++i)
            {
                dgvImageData.Rows.RemoveAt(min + 1);
            }
            // min is 0, so every row is renumbered 1, 2, 3 in grid order, and every Transferred
            // cell is set to false whatever it held before.
            for (int i = min; i < dgvImageData.Rows.Count; ++i)
            {
                dgvImageData.Rows[i].Cells["No"].Value = i + 1;
                dgvImageData.Rows[i].Cells["Transferred"].Value = false;
            }
        }
        /// <summary>
        /// 读取HEX文件
        /// </summary>
        /// <param name="str_file_path"></param>
        /// <returns></returns>
        private bool readfile(string str_file_path)
        {
            // Parses an Intel HEX file into grid rows of 256-byte pages, adding and filling rows
            // as records arrive. It returns false when a data record comes before any extended
            // linear address record, or when a line fails to parse. The caller then clears the
            // grid. The two checksum fields are reset here and padded at the end.
            firmware_ChekcSum = 0;
            firmware_CheckLen = 0;
            // The reader is opened before the try, so a missing or locked file throws back to
            // btnOpen_Click, whose catch logs it, instead of returning false. On every later path
            // the finally disposes the reader.
            StreamReader sr = new StreamReader(str_file_path, System.Text.Encoding.GetEncoding("GB2312"));
            // UInt32.MaxValue means no extended linear address record has been seen yet. The data
            // case tests for it to reject records that have no upper address.
            uint upperaddr = UInt32.MaxValue;
            uint baseaddr = 0;
            uint addr = 0;

            uint addrdel = UInt32.MaxValue;
            progressBar1.Value = 0;
            // The line count is unknown in advance, so the maximum is a fixed 500.
            // CommIsDoingImport wraps the bar each time it would reach that value, so the bar
            // cycles while the file is read.
            progressBar1.Maximum = 500;
            int lines = 1;
            int rows = 0;
            try
            {
                while (!sr.EndOfStream)
                {
                    CommIsDoingImport();
                    string tem = sr.ReadLine();
                    // Data records (type 00) of any length go to the 43 case. Other records are
                    // told apart by line length: a 15-character line is taken as an extended
                    // linear address record, and lines of any other length are skipped.
                    switch (tem.Length > 10 && tem.Substring(7, 2) == "00" ? 43 : tem.Length)
                    {
                        case 15://if the length is 15, return the upper 2 bytes of extend linear address.                                       
                            // Characters 9 to 12 are the record's two data bytes, the upper 16
                            // bits of every data address that follows. For the line
                            // :020000040800F2 they are 0800.
                            upperaddr = Convert.ToUInt32(tem.Substring(9, 4), 16);
                            break;
                        case 43://if is 43, return the data, which include the baseaddr and addresss;
                            // A data record with no upper address cannot be placed in a page, so
                            // the whole file is rejected and nothing after it is read.
                            if (upperaddr == UInt32.MaxValue)
                                return false;
                            baseaddr = Convert.ToUInt32(tem.Substring(3, 4), 16);
                            // The full 32-bit address. An upper value of 0x0800 and an offset of
                            // 0x1234 give 0x08001234, which is in page 0x080012.
                            addr = upperaddr * 65536 + baseaddr;
                            if (addrdel == UInt32.MaxValue)
                            {
                                // The first data record opens the first row at its page start,
                                // 08001200 in the example above. Pages below it are never created,
                                // so the image starts at the first page that holds data.
                                AddRow(addr / 256 * 256);
                                // addrdel holds the 256-byte page number of the newest grid row,
                                // and UInt32.MaxValue stands for no row yet. Each grid row holds
                                // one page, and its Address cell is the page start.
                                addrdel = addr / 256;
                            }
                            else
                            {
                                // When a record lands on a later page, one row is added for each
                                // page after the current one up to the new page, so skipped pages
                                // become rows that are later filled with FF. Going from page
                                // 0x080012 to 0x080015 adds 08001300, 08001400 and 08001500.
                                uint addrnow = addr / 256;
                                if ((addrnow - addrdel) != 0)
                                {
                                    uint tadd = 0;
                                    for (int i = 0; i < addrnow - addrdel; ++i)
                                    {
                                        tadd = (addrdel + (uint)i) * 256;
                                        AddRow(tadd + 256);
                                    }
                                    addrdel = addr / 256;
                                }
                            }

                            // rows is the 16-byte line within the page, counted from 1. Address
                            // 0x08001234 has offset 0x34 in its page, so rows is 3 + 1 = 4.
                            rows = (int)(addr % 256) / 16 + 1;
                            // baseaddr is passed by ref, but adddata only reads it to get the low
                            // four bits of the address.
                            adddata(tem.Trim(), ref baseaddr, rows);
                            break;
                    }
                    lines++;
                }
            }
            catch (Exception e)
            {
                // A parse error, such as a line shorter than the substrings need or a character
                // that is not a hex digit, ends the parse with false. Rows already added stay
                // until the caller clears the grid.
                return false;
            }
            finally
            {
                sr.Dispose();
                sr.Close();
            }

            ulong addone = 0;
            // Adds 0xFF once for each byte position from firmware_CheckLen up to 0x5C00. With
            // firmware_CheckLen at 0, as set above, that is 23552 additions of 255, a total of
            // 6005760.
            for (long i = firmware_CheckLen; i < 0x5C00; ++i)
            {
                addone += 0xFF;
            }
            firmware_ChekcSum += addone;
            return true;
        }

        /// <summary>
        /// Appends one row, puts the new row count in No and writes the page start in Address as
        /// eight uppercase hex digits, so page 0x80012 shows as 08001200. The 256 data cells stay
        /// null until adddata or paidFFandcrc fills them.
        /// </summary>
        private void AddRow(uint addr)
        {
            dgvImageData.Rows.Add(1);
            dgvImageData.Rows[dgvImageData.Rows.Count - 1].Cells["No"].Value = dgvImageData.Rows.Count.ToString();
            dgvImageData.Rows[dgvImageData.Rows.Count - 1].Cells["Address"].Value = addr.ToString("X8");
        }

        /// <summary>
        /// Copies the data bytes of one HEX data record into the newest grid row. readfile has just
        /// made sure that row is the page this record falls in.
        /// </summary>
        private void adddata(string str_data, ref uint laddr, int rowCount)
        {
            int currentRow = dgvImageData.Rows.Count;
            // Characters 1 and 2 give the record's byte count, and its data bytes follow from
            // character 9 as hex digits. The type and checksum around them are not checked.
            int count = Convert.ToInt32(str_data.Substring(1, 2), 16);
            str_data = str_data.Substring(9, 2 * count);
            for (int i = 0; i < count; ++i)
            {
                // The column is 3 plus the byte's offset in the page, because No, Transferred and
                // Address take columns 0 to 2, and (rowCount - 1) * 16 + laddr % 16 equals addr %
                // 256. For offset 0x34 the first byte goes to column 55, the column named 34.
                dgvImageData.Rows[currentRow - 1].Cells[i + 3 + (rowCount - 1) * 16 + (int)(laddr % 16)].Value = str_data.Substring(2 * i, 2);
            }
        }

        private void addrowtodgv()
        { }

        /// <summary>
        /// Dispatches on the type of the last file loaded. With nothing loaded bPackagePatch is
        /// false, so the full-image path runs; it opens a session and then stops at its empty-grid
        /// check.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            if (bPackagePatch)
                upgradePatch();
            else
                upgradeFullFirmware();
        }

        ulong firmware_ChekcSum = 0;
        long firmware_CheckLen = 0;

        /// <summary>
        /// Sends BinFileBytes in blocks of the meter's block size, like upgradePatch, but with the
        /// 0000 command set the full-image path uses. It parses the missing-block reply from the
        /// hex text, reads the bitmap up to three times, and goes from verification straight to
        /// activation without reading an MD5 back.
        /// </summary>
        private void upgradePatch_bak()
        {
            if (BinFileBytes.Length == 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                return;
            }
            // Clears any earlier Stop so this run starts from a clean flag. A Stop pressed while
            // no upgrade is running therefore has no effect.
            bStop = false;
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Link settings come from sys.cfg in the program folder. When a key is missing they
            // fall back to COM1, 1200 baud and 200 and 1500 for the two timing values. A value
            // that is not numeric throws before the try, so the controls are never disabled.
            string COM = iniFile.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int delayTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            // A new Protocol object for each run. Later steps rebuild it with the same settings
            // whenever a reply comes back empty.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = iniFile.ReadStrValue("Config", "PriAddr", "11");
            string MeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string Password = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(COM, BaudRate);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.EK = null;
            protocol.SleeppingTime = delayTime;
            protocol.WaittingTime = WaitTime;

            string returnInfo = "";
            FormatData fd = new FormatData();
            try
            {


                // Controls are disabled for the run and re-enabled in finally on every exit. Stop
                // is not disabled, so its click can still set bStop through the DoEvents calls.
                this.btnOpen.Enabled = false;
                this.btnWriteMeter.Enabled = false;
                groupBox1.Enabled = false;
                groupBox2.Enabled = false;
                groupBox3.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // Every later step depends on this session. A failed handshake logs the protocol's
                // error text, shows returnInfo in a dialog and returns, and finally still resets
                // the meter and closes the port.
                if (!protocol.ShakingHand(ref returnInfo))
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnInfo));
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string returnStr = string.Empty;
                string returnStr2 = string.Empty;
                string returnStr3 = string.Empty;

                progressBar1.Value = 0;
                progressBar1.Maximum = 100;
                bSendImage = false;
                ArrayList allbytes = new ArrayList();
                //激活离线升级
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                // WriteOrAction picks between the two request kinds Protocol.Write can make. This
                // step and the scheduled activation use 1; initiate, verify and activate-now use
                // 2.
                protocol.WriteData = "0301";
                protocol.MeterCmd = "001200002C0000FF0500";
                protocol.WriteOrAction = 1;
                bool b = protocol.Write();
                if (!b)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();

                //读Block大小
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadBlockSize"));
                // The block size reply goes through GetDetailData_DLMS and must convert to an
                // integer. A non-numeric value throws, and the catch logs the message and ends the
                // run.
                protocol.MeterCmd = "001200002C0000FF0200";
                returnStr = protocol.Read();
                if (returnStr == "" || returnStr == null)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                int image_block_size = Convert.ToInt32(format.GetDetailData_DLMS(returnStr));
                txtimage_block_size.Text = image_block_size.ToString();
                Application.DoEvents();

                //开始初始化Image传输
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Initialize"));
                MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();

                byte[] MD5Value = MD5.ComputeHash(BinFileBytes);
                // The identifier and size go out as one structure. The size is the decimal number
                // in tbSize, which btnOpen_Click set to the file length, written as eight hex
                // digits: 40000 bytes becomes 00009C40.
                string str_init = "0202090A" + fd.AscToStrHex("ZALDEREX-01") + "06" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0');

                protocol.WriteData = str_init;
                protocol.MeterCmd = "001200002C0001FF01";
                protocol.WriteOrAction = 2;
                b = protocol.Write();
                if (!b)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();

                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_CheckInit"));
                protocol.MeterCmd = "001200002C0000FF0600";
                returnStr = protocol.Read();
                if (returnStr == "" || returnStr == null)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                string reutrnData = fd.GetDetailData_DLMS(returnStr);
                // Shows the meter's transfer status in txtStatus. A value outside 0 to 7 leaves
                // the box as it was.
                switch (reutrnData)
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
                // Characters 2 and 3 of the raw reply, its second byte, must read 01, Initiated,
                // or the run ends. The status box and this test read the reply in different ways:
                // one through GetDetailData_DLMS, the other by position.
                if (returnStr.Substring(2, 2) != "01")
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();

                //开始发送
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                progressBar1.Value = 0;
                // The file is cut into image_block_size pieces, rounded up. 1000 bytes in 256-byte
                // blocks gives 3 full blocks plus one of 232 bytes, so 4 blocks.
                int totalblocks = BinFileSize / image_block_size;
                if (BinFileSize % image_block_size != 0)
                {
                    totalblocks += 1;
                }
                progressBar1.Maximum = totalblocks;
                string ItemLength;
                string strBuf;
                for (int i = 0; i < totalblocks; ++i)
                {
                    // Stop is honored only between blocks; the block already in flight finishes
                    // first.
                    if (bStop)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                        return;
                    }
                    // CopyBytesToString stops at the end of the file, so only the last block can
                    // be short. The length prefix below is computed from the actual hex length,
                    // not from the block size.
                    strBuf = CopyBytesToString(BinFileBytes, i * image_block_size, image_block_size);
                    // The octet string length uses one byte below 128 bytes, 81 plus one byte from
                    // 128 to 255, and 82 plus two bytes from 256 up. strBuf has two hex digits per
                    // byte, so 512 characters are 256 bytes, and a 200-byte block takes 81C8.
                    if (strBuf.Length >= 512)
                    {
                        ItemLength = "82" + (strBuf.Length / 2).ToString("X4");
                    }
                    else if (strBuf.Length >= 256)
                    {
                        ItemLength = "81" + (strBuf.Length / 2).ToString("X2");
                    }
                    else
                    {
                        ItemLength = (strBuf.Length / 2).ToString("X2");
                    }
                    // In DLMS data encoding 02 02 opens a two-element structure, 06 tags a 32-bit
                    // unsigned value and 09 an octet string. The block number goes out as eight
                    // hex digits, so block 26 carries 0000001A.
                    strBuf = "020206" + i.ToString("X").PadLeft(8, '0') + "09" + ItemLength + strBuf;
                    protocol.WriteData = strBuf;
                    protocol.MeterCmd = "001200002C0000FF0201";


                    // A single failed block ends the run; there is no retry in this first pass.
                    if (!protocol.DlmsActionUpgrade())
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    // The bar lags one step: after the last block it stands at totalblocks - 1.
                    progressBar1.Value = i;
                    Application.DoEvents();
                }
                bSendImage = false;

                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();


                //完整性检查
                cStatus = ComStatue.CheckBag;
                // Reads the meter's bitmap of received blocks, resends each block marked missing
                // and reads the bitmap again. The run ends with an error if the third read still
                // shows gaps.
                int trycount = 0;
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ImageTransferred"));
                while (true)
                {
                    protocol.MeterCmd = "001200002C0000FF0300";
                    returnStr = protocol.Read();
                    // An empty reply ends the run here without rebuilding the session, unlike the
                    // empty-reply handling in the later steps.
                    if (returnStr == "")
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    int[] errorBag = new int[500];
                    // The first byte is dropped, then the length prefix is read: 81 means one
                    // length byte follows, 82 means two, and anything else is the length itself.
                    // itembag is the number of valid bits, one per block.
                    returnStr = returnStr.Substring(2);
                    int itembag;
                    if (returnStr.Substring(0, 2) == "81")
                    {
                        itembag = Convert.ToByte(returnStr.Substring(2, 2), 16);
                        returnStr = returnStr.Substring(4);
                    }
                    else if (returnStr.Substring(0, 2) == "82")
                    {
                        itembag = Convert.ToUInt16(returnStr.Substring(2, 4), 16);
                        returnStr = returnStr.Substring(6);
                    }
                    else
                    {
                        itembag = Convert.ToByte(returnStr.Substring(0, 2), 16);
                        returnStr = returnStr.Substring(2);
                    }

                    int falierCounter = 0;
                    for (int i = 0; i < returnStr.Length / 2; ++i)
                    {
                        string aa = returnStr.Substring(2 * i, 2);
                        // Each byte becomes eight binary digits, most significant first, so digit
                        // j of byte i stands for block i * 8 + j, and a 0 marks a block not
                        // received. Byte E0 with itembag 3 reports blocks 0 to 2 as received.
                        aa = Convert.ToString(Convert.ToByte(aa, 16), 2).PadLeft(8, '0');
                        for (int j = 0; j < 8; j++)
                        {
                            // Bits past the block count only pad out the last byte and are
                            // ignored.
                            if (i * 8 + j >= itembag)
                                break;
                            if (aa.Substring(j, 1) == "0")
                            {
                                errorBag[falierCounter] = i * 8 + j;
                                falierCounter++;
                            }
                        }
                    }
                    // trycount counts bitmap reads. A read with gaps on the third attempt ends the
                    // run before any resend, so there are at most two rounds of resends.
                    trycount++;
                    if (falierCounter != 0)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, "Transfer missing blocks: " + falierCounter + "\r");
                        if (trycount >= 3)
                        {
                            ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                    }

                    progressBar1.Value = 0;
                    progressBar1.Maximum = falierCounter;
                    for (int i = 0; i < falierCounter; ++i)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, String.Format("Write transfer missing blocks: {0}...", errorBag[i]));
                        // A resend slices the file the same way as the first pass, so block n is
                        // again the bytes starting at n times the block size.
                        strBuf = CopyBytesToString(BinFileBytes, errorBag[i] * image_block_size, image_block_size);
                        if (bStop)
                        {
                            ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                            return;
                        }
                        if (strBuf.Length >= 512)
                        {
                            ItemLength = "82" + (strBuf.Length / 2).ToString("X4");
                        }
                        else if (strBuf.Length >= 256)
                        {
                            ItemLength = "81" + (strBuf.Length / 2).ToString("X2");
                        }
                        else
                        {
                            ItemLength = (strBuf.Length / 2).ToString("X2");
                        }
                        strBuf = "020206" + errorBag[i].ToString("X").PadLeft(8, '0') + "09" + ItemLength + strBuf;
                        protocol.WriteData = strBuf;
                        protocol.MeterCmd = "001200002C0000FF0201";
                        

                        if (!protocol.DlmsActionUpgrade())
                        {
                            ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        progressBar1.Value = i / falierCounter;
                        Application.DoEvents();
                    }
                    // The loop ends when a read shows no gaps. The trycount limit above already
                    // returns on the third read with gaps, so the loop never goes past three
                    // reads.
                    if (falierCounter == 0 || trycount > 3)
                    {
                        break;
                    }
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                //激活MD5
                int trycounting = 3;

                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveVerify"));
                // Starts the meter's check of the received image. If the write fails with either
                // of the two error texts below, it is logged as success and the run goes on to
                // poll the status. Any other failure ends the run.
                cStatus = ComStatue.ActiveMD5;
                protocol.WriteData = "0F00";
                protocol.MeterCmd = "001200002C0000FF03";
                protocol.WriteOrAction = 2;
                b = protocol.Write();
                if (!b)
                {
                    if (protocol.ReturnErrorInfo == "Temporary failure!" || protocol.ReturnErrorInfo == "Index was outside the bounds of the array.")
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    else
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                }
                else
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();
                Application.DoEvents();
                //等待表端校验
                progressBar1.Maximum = 50;

                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_WaitVerify"));
                // Polls the transfer status until it reads 03, Verification Successful, and fails
                // on 00 or 04. Any other value, such as 02, keeps the loop waiting, with no
                // overall time limit other than Stop.
                int trycount2 = 0;
                while (true)
                {
                    if (bStop)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }
                    protocol.MeterCmd = "001200002C0000FF0600";
                    returnStr = protocol.Read();
                    // An empty reply resets the meter, closes the port and rebuilds the session
                    // with a new handshake. After trycounting, 3, rebuilds in a row the run fails;
                    // a successful read resets the count.
                    if (returnStr == "" || returnStr == null)
                    {
                        protocol.ResetMeter();
                        protocol.CloseCom();
                        protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                        protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
                        protocol.SetCom(COM, BaudRate);
                        protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
                        protocol.Password = Password;
                        protocol.EK = null;
                        protocol.SleeppingTime = delayTime;
                        protocol.WaittingTime = WaitTime;
                        if (!protocol.ShakingHand(ref returnInfo))
                        {
                            ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                            dlg.ErrorDlg(lang.GetLanguage(returnInfo));
                            return;
                        }
                        if (trycount2 < trycounting)
                        {
                            trycount2++;
                            continue;
                        }
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                        return;
                    }
                    trycount2 = 0;
                    Application.DoEvents();
                    // Substring(2) is everything after the first byte, so these matches succeed
                    // only when the reply is exactly two bytes long.
                    if (returnStr.Substring(2) == "03")
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    else if (returnStr.Substring(2) == "00" || returnStr.Substring(2) == "04")
                    {
                        cStatus = ComStatue.Init;
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    // The bar ticks while the loop waits. Thread.Sleep blocks the UI thread for
                    // each second, so a Stop click is seen only at the start of the next round.
                    CommIsDoing();
                    Thread.Sleep(1000);
                    CommIsDoing();
                    Thread.Sleep(1000);
                    CommIsDoing();
                }
                Application.DoEvents();
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                // Activation is tried up to trycounting times and stops at the first success. b
                // from the last try decides which final message is logged.
                for (int i = 0; i < trycounting; ++i)
                {
                    // Activate now makes a method call with no parameter. The scheduled choice
                    // instead writes the picker's time and date to a different object.
                    if (radioButton1.Checked)
                    {
                        protocol.WriteData = "0F00";
                        protocol.MeterCmd = "001200002C0000FF04";
                        protocol.WriteOrAction = 2;
                    }
                    else
                    {
                        // The hour and minute go in as hex bytes followed by 0000, then the year
                        // as four hex digits, the month, the day and the weekday. The weekday is
                        // .NET DayOfWeek in decimal, 00 for Sunday to 06 for Saturday, and 01:08
                        // gives 0108.
                        protocol.WriteData = string.Concat("010102020904", dtTimeActive.Value.Hour.ToString("X2"), dtTimeActive.Value.Minute.ToString("X2"),
                            "00000905", dtTimeActive.Value.Year.ToString("X4"), dtTimeActive.Value.Month.ToString("X2"), dtTimeActive.Value.Day.ToString("X2"),
                            ((int)dtTimeActive.Value.DayOfWeek).ToString("D").PadLeft(2, '0'));
                        protocol.MeterCmd = "001600000F0002FF0400";
                        protocol.WriteOrAction = 1;
                    }

                    b = protocol.Write();
                    if (b)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();
                if (b)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
                }
                else
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                }

            }
            catch (Exception e2)
            {
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, e2.Message + "\r");
            }
            finally
            {
                // Runs on every exit, including the returns inside the try. It re-enables the UI
                // and resets the meter session and closes its port through Protocol, so the next
                // click starts from a closed link.
                progressBar1.Value = 0;
                this.btnOpen.Enabled = true;
                this.btnWriteMeter.Enabled = true;
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                groupBox1.Enabled = true;
                groupBox2.Enabled = true;
                groupBox3.Enabled = true;
            }

        }

        /// <summary>
        /// Patch path used after a .bin file loads. It sends BinFileBytes unchanged in blocks of
        /// the size the meter reports, then resends blocks the bitmap marks missing, starts
        /// verification, polls until it passes, compares the meter's MD5 with the local one and
        /// activates. Its commands carry 0001 where the full-image path has 0000, as in
        /// 001200002C0001FF. Any failure ends the run through finally.
        /// </summary>
        private void upgradePatch()
        {
            // Null covers a file that ReadBinFile rejected; in that case the dialog is shown and
            // no session is opened.
            if (BinFileBytes == null || BinFileBytes.Length == 0)
            {
                dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                return;
            }
            bStop = false;
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Read fresh on every click, so changes to sys.cfg apply to the next run without
            // reloading the control.
            string COM = iniFile.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int delayTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = iniFile.ReadStrValue("Config", "PriAddr", "11");
            string MeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string Password = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(COM, BaudRate);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.EK = null;
            protocol.SleeppingTime = delayTime;
            protocol.WaittingTime = WaitTime;

            string returnInfo = "";
            FormatData fd = new FormatData();
            try
            {


                this.btnOpen.Enabled = false;
                this.btnWriteMeter.Enabled = false;
                groupBox1.Enabled = false;
                groupBox2.Enabled = false;
                groupBox3.Enabled = false;
                // The wait cursor is restored in finally along with the controls, whichever way
                // the run ends.
                this.Cursor = Cursors.WaitCursor;
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref returnInfo))
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnInfo));
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                string returnStr = string.Empty;
                string returnStr2 = string.Empty;
                string returnStr3 = string.Empty;


                progressBar1.Value = 0;
                progressBar1.Maximum = 100;
                bSendImage = false;
                ArrayList allbytes = new ArrayList();
                //激活离线升级
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                protocol.WriteData = "0301";
                // The same enable step as in the full-image path, sent to the 0001 object the rest
                // of this method uses.
                protocol.MeterCmd = "001200002C0001FF0500";
                protocol.WriteOrAction = 1;
                bool b = protocol.Write();
                if (!b)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();

                //读Block大小
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadBlockSize"));
                protocol.MeterCmd = "001200002C0001FF0200";
                returnStr = protocol.Read();
                if (returnStr == "" || returnStr == null)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // image_block_size sets both the block count and how the file is sliced. A reply
                // that converts to 0 makes the division below throw, and the catch ends the run.
                int image_block_size = Convert.ToInt32(format.GetDetailData_DLMS(returnStr));
                txtimage_block_size.Text = image_block_size.ToString();
                Application.DoEvents();

                //开始初始化Image传输
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Initialize"));
                MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
                // MD5 of the whole file as loaded. The MD5 the meter reports after verification
                // must equal it, or the run fails before activation.
                byte[] MD5Value = MD5.ComputeHash(BinFileBytes);

                // The 0B before the identifier is its length in bytes: ZALDEREX-01 has 11
                // characters. The image size follows as eight hex digits, so 40000 bytes becomes
                // 00009C40.
                string str_init1 = "0202090B" + fd.AscToStrHex("ZALDEREX-01") + "06" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0');
                protocol.WriteData = str_init1;
                protocol.MeterCmd = "001200002C0001FF01";
                protocol.WriteOrAction = 2;
                b = protocol.Write();
                if (!b)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();

                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_CheckInit"));
                protocol.MeterCmd = "001200002C0001FF0600";
                returnStr = protocol.Read();
                if (returnStr == "" || returnStr == null)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                string reutrnData = fd.GetDetailData_DLMS(returnStr);
                switch (reutrnData)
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
                // The second byte of the raw reply must be 01, Initiated. Any other status ends
                // the run before a block is sent.
                if (returnStr.Substring(2, 2) != "01")
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();

                //开始发送
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                progressBar1.Value = 0;
                // With a 40000-byte file and a block size of 192, 40000 / 192 is 208 with 64 left
                // over, so there are 209 blocks and the last one holds 64 bytes.
                int totalblocks = BinFileSize / image_block_size;
                if (BinFileSize % image_block_size != 0)
                {
                    totalblocks += 1;
                }
                progressBar1.Maximum = totalblocks;
                string ItemLength;
                string strBuf;
                for (int i = 0; i < totalblocks; ++i)
                {
                    if (bStop)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                        return;
                    }

                    strBuf = CopyBytesToString(BinFileBytes, i * image_block_size, image_block_size);
                    // A 192-byte block is 384 hex characters and takes the prefix 81C0; the
                    // 64-byte last block is 128 characters and takes 40.
                    if (strBuf.Length >= 512)
                    {
                        ItemLength = "82" + (strBuf.Length / 2).ToString("X4");
                    }
                    else if (strBuf.Length >= 256)
                    {
                        ItemLength = "81" + (strBuf.Length / 2).ToString("X2");
                    }
                    else
                    {
                        ItemLength = (strBuf.Length / 2).ToString("X2");
                    }
                    strBuf = "020206" + i.ToString("X").PadLeft(8, '0') + "09" + ItemLength + strBuf;
                    protocol.WriteData = strBuf;
                    protocol.MeterCmd = "001200002C0001FF0201";

                    // A failed block ends the run. This path does not record progress in
                    // iHaveSendBag, so the next run sends from block 0 again.
                    if (!protocol.DlmsActionUpgrade())
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    progressBar1.Value = i;
                    Application.DoEvents();
                }
                bSendImage = false;

                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();


                //完整性检查
                cStatus = ComStatue.CheckBag;
                int trycount = 0;
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ImageTransferred"));
                // Reads the received-block bitmap until a reply arrives, then resends each gap
                // with up to two attempts. It breaks after that single pass and does not read the
                // bitmap again.
                while (true)
                {
                    protocol.MeterCmd = "001200002C0001FF0300";
                    returnStr = protocol.Read();
                    // An empty or null reply rebuilds the session. The first two empty replies are
                    // retried, and the third in a row fails the run.
                    if (returnStr == "" || returnStr == null)
                    {
                        protocol.ResetMeter();
                        protocol.CloseCom();
                        protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                        protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
                        protocol.SetCom(COM, BaudRate);
                        protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
                        protocol.Password = Password;
                        protocol.EK = null;
                        protocol.SleeppingTime = delayTime;
                        protocol.WaittingTime = WaitTime;
                        if (!protocol.ShakingHand(ref returnInfo))
                        {
                            ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                            dlg.ErrorDlg(lang.GetLanguage(returnInfo));
                            return;
                        }
                        if (trycount < 2)
                        {
                            trycount++;
                            continue;
                        }
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                        return;
                    }
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    trycount = 0;
                    Application.DoEvents();

                    // The reply is parsed as raw bytes: byte 0 is skipped and byte 1 is a length.
                    // Below 128 it is the bit count itself; otherwise its low seven bits say how
                    // many following bytes hold the count, big-endian. 82 01 A0 gives 0x01A0, 416
                    // blocks, and the bitmap starts at byte 4.
                    byte[] bitstr = new byte[returnStr.Length / 2];
                    for (int i = 0; i < bitstr.Length; i++)
                    {
                        bitstr[i] = Convert.ToByte(returnStr.Substring(i * 2, 2), 16);
                    }
                    int totalBag;
                    int errorLen;
                    string strBag;
                    int offset;
                    totalBag = 0;
                    errorLen = 0;
                    strBag = string.Empty;
                    offset = 0;
                    if (bitstr[1] < 128)
                    {
                        strBag = Convert.ToString(bitstr[1], 16).PadLeft(2, '0');
                        offset = 2;
                    }
                    else
                    {
                        errorLen = (bitstr[1] - 128);
                        for (int k = 0; k < errorLen; k++)
                        {
                            strBag += Convert.ToString(bitstr[2 + k], 16).PadLeft(2, '0');
                        }
                        offset = 2 + errorLen;
                    }
                    totalBag = Convert.ToInt32(strBag, 16);
                    // The meter must report exactly the block count computed here from the file
                    // size and block size; otherwise the run stops with a dialog.
                    if (totalBag != totalblocks)
                    {
                        dlg.ErrorDlg("firmware error!");
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                        return;
                    }
                    for (int i = offset; i < bitstr.Length; i++)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (bStop)
                            {
                                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                                return;
                            }
                            // Bit j of bitmap byte i stands for block (i - offset) * 8 + j, read
                            // most significant bit first through getBit.
                            int Addrnums = (i - offset) * 8 + j;
                            if (Addrnums >= totalBag)
                            {
                                break;
                            }
                            byte tempbyte = getBit(j);
                            // (mask & byte) != mask is true exactly when that one bit is 0, so a
                            // clear bit marks a missing block.
                            if ((tempbyte & bitstr[i]) != tempbyte)
                            {
                                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, String.Format("Write transfer missing blocks: {0}...", Addrnums));
                                strBuf = CopyBytesToString(BinFileBytes, Addrnums * image_block_size, image_block_size);
                                if (strBuf.Length >= 512)
                                {
                                    ItemLength = "82" + (strBuf.Length / 2).ToString("X4");
                                }
                                else if (strBuf.Length >= 256)
                                {
                                    ItemLength = "81" + (strBuf.Length / 2).ToString("X2");
                                }
                                else
                                {
                                    ItemLength = (strBuf.Length / 2).ToString("X2");
                                }
                                strBuf = "020206" + Addrnums.ToString("X").PadLeft(8, '0') + "09" + ItemLength + strBuf;
                                protocol.WriteData = strBuf;
                                protocol.MeterCmd = "001200002C0001FF0201";
                                // Each missing block gets two attempts and stops at the first
                                // success. b is overwritten by the following steps, so a block
                                // that fails both attempts does not stop the run here.
                                for (int k = 0; k < 2; k++)
                                {
                                    b = protocol.DlmsActionUpgrade();
                                    Application.DoEvents();
                                    if (b)
                                    {
                                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                        break;
                                    }
                                }
                            }

                        }

                    }
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    break;
                }
                Application.DoEvents();
                //激活MD5
                int trycounting = 3;
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveVerify"));
                cStatus = ComStatue.ActiveMD5;
                protocol.WriteData = "0F00";
                protocol.MeterCmd = "001200002C0001FF03";
                protocol.WriteOrAction = 2;
                b = protocol.Write();
                if (!b)
                {
                    // The same tolerance as in the other paths: either of these two error texts
                    // counts as a started verification.
                    if (protocol.ReturnErrorInfo == "Temporary failure!" || protocol.ReturnErrorInfo == "Index was outside the bounds of the array.")
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    else
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                }
                else
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();
                Application.DoEvents();
                //等待表端校验
                progressBar1.Value = 0;
                progressBar1.Maximum = 50;

                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_WaitVerify"));
                int trycount2 = 0;
                // Here the status object is the 0001 one. Up to trycounting rebuilds in a row are
                // allowed before the run fails.
                while (true)
                {
                    if (bStop)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }
                    protocol.MeterCmd = "001200002C0001FF0600";
                    returnStr = protocol.Read();
                    if (returnStr == "" || returnStr == null)
                    {
                        protocol.ResetMeter();
                        protocol.CloseCom();
                        protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                        protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
                        protocol.SetCom(COM, BaudRate);
                        protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
                        protocol.Password = Password;
                        protocol.EK = null;
                        protocol.SleeppingTime = delayTime;
                        protocol.WaittingTime = WaitTime;
                        if (!protocol.ShakingHand(ref returnInfo))
                        {
                            ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                            dlg.ErrorDlg(lang.GetLanguage(returnInfo));
                            return;
                        }
                        if (trycount2 < trycounting)
                        {
                            trycount2++;
                            continue;
                        }
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                        return;
                    }
                    trycount2 = 0;
                    Application.DoEvents();
                    if (returnStr.Substring(2) == "03")
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    else if (returnStr.Substring(2) == "00" || returnStr.Substring(2) == "04")
                    {
                        cStatus = ComStatue.Init;
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    CommIsDoing();
                    Thread.Sleep(1000);
                    CommIsDoing();
                    Thread.Sleep(1000);
                    CommIsDoing();
                }
                Application.DoEvents();
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadingMD5"));
                // Reads the meter's MD5 up to trycounting times and stops at the first non-empty
                // reply. A mismatch fails the run at once, with no further tries.
                for (int i = 0; i < trycounting; ++i)
                {
                    protocol.MeterCmd = "001200002C0001FF0700";
                    returnStr = protocol.Read();
                    Application.DoEvents();
                    if (returnStr != "")
                    {
                        byte[] MD5Value1 = new byte[16];
                        for (int j = 0; j < 16; ++j)
                        {
                            // The last 32 hex digits of the reply are taken as the 16 digest
                            // bytes, so any header in front of them is ignored.
                            MD5Value1[j] = Convert.ToByte(returnStr.Substring(returnStr.Length - 32 + 2 * j, 2), 16);
                        }
                        if (!BytesEquals(MD5Value, MD5Value1))
                        {
                            ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        break;
                    }
                }
                // After the loop returnStr holds the last reply. If every try came back empty, the
                // run fails here and the firmware is not activated.
                if (returnStr == "" || returnStr == null)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                for (int i = 0; i < trycounting; ++i)
                {
                    // Up to three activation tries, either immediate or scheduled from the picker,
                    // as in the other paths but sent to the 0001 object.
                    if (radioButton1.Checked)
                    {
                        protocol.WriteData = "0F00";
                        protocol.MeterCmd = "001200002C0001FF04";
                        protocol.WriteOrAction = 2;
                    }
                    else
                    {
                        protocol.WriteData = string.Concat("010102020904", dtTimeActive.Value.Hour.ToString("X2"), dtTimeActive.Value.Minute.ToString("X2"),
                            "00000905", dtTimeActive.Value.Year.ToString("X4"), dtTimeActive.Value.Month.ToString("X2"), dtTimeActive.Value.Day.ToString("X2"),
                            ((int)dtTimeActive.Value.DayOfWeek).ToString("D").PadLeft(2, '0'));
                        protocol.MeterCmd = "001600000F0002FF0400";
                        protocol.WriteOrAction = 1;
                    }

                    b = protocol.Write();
                    if (b)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();
                if (b)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
                }
                else
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                }

            }
            catch (Exception e2)
            {
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, e2.Message + "\r");
            }
            finally
            {
                progressBar1.Value = 0;
                this.btnOpen.Enabled = true;
                this.btnWriteMeter.Enabled = true;
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                groupBox1.Enabled = true;
                groupBox2.Enabled = true;
                groupBox3.Enabled = true;
            }

        }

        /// <summary>
        /// Full-image path used after a .hex file loads. Each grid row goes out as one 262-byte
        /// block: the page's four address bytes, its 256 data bytes and its CRC with the low byte
        /// first. The MD5 of all blocks and the identifier go into the initiate request. The send
        /// loop can resume from iHaveSendBag and retries a failed block after rebuilding the
        /// session; the bitmap check, verification wait, MD5 compare and activation follow as in
        /// upgradePatch.
        /// </summary>
        private void upgradeFullFirmware()
        {
            bStop = false;
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COM = iniFile.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int delayTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = iniFile.ReadStrValue("Config", "PriAddr", "11");
            string MeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string Password = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(COM, BaudRate);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.EK = null;
            protocol.SleeppingTime = delayTime;
            protocol.WaittingTime = WaitTime;

            string returnInfo = "";
            FormatData fd = new FormatData();
            try
            {
                this.btnOpen.Enabled = false;
                this.btnWriteMeter.Enabled = false;
                groupBox1.Enabled = false;
                groupBox2.Enabled = false;
                groupBox3.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref returnInfo))
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnInfo));
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                string returnStr = string.Empty;
                string returnStr2 = string.Empty;
                string returnStr3 = string.Empty;


                btnOpen.Enabled = false;
                progressBar1.Value = 0;
                progressBar1.Maximum = 100;
                bSendImage = false;
                // The empty-grid check comes after the handshake, so with nothing loaded a session
                // is still opened and then closed in finally.
                if (dgvImageData.Rows.Count == 0)
                {
                    dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                    return;
                }

                ArrayList allbytes = new ArrayList();
                // bytes[i] is the hex text of block i, and allbytes holds the same bytes in order.
                // They must stay in step, because the MD5 sent at initiation is computed over
                // allbytes and the later MD5 check compares the meter's value against it.
                string[] bytes = new string[dgvImageData.Rows.Count];

                string strdata = string.Empty;

                #region 获取镜像文件内容，写入Byte数组
                for (int i = 0; i < bytes.Length; ++i)
                {
                    // Each block string is 8 address digits, 512 data digits and 4 CRC digits, 524
                    // characters or 262 bytes. That is the 0x106 length sent as 820106 below, and
                    // the reason tbSize is the row count times 262.
                    bytes[i] = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');
                    allbytes.Add(Convert.ToByte(bytes[i].Substring(0, 2), 16));
                    allbytes.Add(Convert.ToByte(bytes[i].Substring(2, 2), 16));
                    allbytes.Add(Convert.ToByte(bytes[i].Substring(4, 2), 16));
                    allbytes.Add(Convert.ToByte(bytes[i].Substring(6, 2), 16));
                    for (int j = 0; j < 256; ++j)
                    {
                        // Value.ToString needs every cell filled. paidFFandcrc replaced the blanks
                        // with FF, so a grid loaded through btnOpen_Click meets that.
                        strdata = dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString();
                        bytes[i] += strdata;
                        allbytes.Add(Convert.ToByte(strdata, 16));
                    }
                    strdata = dgvImageData.Rows[i].Cells["CRC"].Value.ToString().PadLeft(4, '0');
                    // The stored CRC is swapped to low byte first, so EDCB becomes CBED, both in
                    // the block text and in the MD5 input.
                    strdata = strdata.Substring(2, 2) + strdata.Substring(0, 2);
                    bytes[i] += strdata;
                    allbytes.Add(Convert.ToByte(strdata.Substring(0, 2), 16));
                    allbytes.Add(Convert.ToByte(strdata.Substring(2, 2), 16));
                }
                #endregion
                //激活离线升级
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                protocol.WriteData = "0301";
                protocol.MeterCmd = "001200002C0000FF0500";
                protocol.WriteOrAction = 1;
                bool b = protocol.Write();
                if (!b)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();

                //读Block大小
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                protocol.MeterCmd = "001200002C0000FF0200";
                returnStr = protocol.Read();
                if (returnStr == "" || returnStr == null)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                int image_block_size = Convert.ToInt32(format.GetDetailData_DLMS(returnStr));
                txtimage_block_size.Text = image_block_size.ToString();
                Application.DoEvents();

                //开始初始化Image传输
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Initialize"));
                MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
                // ArrayList holds boxed bytes; ToArray with typeof(byte) unboxes them into the
                // byte array the hash needs.
                byte[] MD5Value = MD5.ComputeHash((byte[])(allbytes.ToArray(typeof(byte))));
                // The inner value is itself hex text: 020311 opens a three-element structure whose
                // first item is the unsigned byte AA, followed by the identifier and the MD5 as
                // octet strings.
                string str_init = "020311AA";
                // tbImageIdentifier allows 16 characters, so this length byte is at most 10; a
                // name of 8 characters gives 08.
                str_init += "09" + tbImageIdentifier.Text.Length.ToString("X2") + fd.AscToStrHex(tbImageIdentifier.Text);
                str_init += "0910" + Byte2String(MD5Value);

                // str_init is passed through AscToStrHex again and sent as an octet string whose
                // length is str_init's character count. With an 8-character identifier str_init
                // has 8 + 2 + 2 + 16 + 4 + 32 = 64 characters, so the length is 40.
                string str_init1 = "020209" + str_init.Length.ToString("X2") + fd.AscToStrHex(str_init) + "06" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0');

                protocol.WriteData = str_init1;
                protocol.MeterCmd = "001200002C0000FF01";
                protocol.WriteOrAction = 2;
                b = protocol.Write();
                if (!b)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();

                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_CheckInit"));
                protocol.MeterCmd = "001200002C0000FF0600";
                returnStr = protocol.Read();
                if (returnStr == "" || returnStr == null)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();
                string reutrnData = fd.GetDetailData_DLMS(returnStr);
                switch (reutrnData)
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
                if (returnStr.Substring(2, 2) != "01")
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();

                //开始发送
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                progressBar1.Value = 0;
                progressBar1.Maximum = dgvImageData.Rows.Count + 1;
                int itreloops = 0;
                // A previous run that ended during sending left cStatus at SendBag, so this run
                // restarts at iHaveSendBag, the last block the meter acknowledged, and sends it
                // again. Any other stage restarts from block 0.
                if (cStatus == ComStatue.SendBag)
                {
                    itreloops = iHaveSendBag;
                }
                cStatus = ComStatue.SendBag;
                bSendImage = true;
                int trycounts = 0;
                // cStatus stays SendBag until this loop finishes, so a Stop, a failure or an
                // exception here all make the next run resume.
                for (int i = itreloops; i < bytes.Length; ++i)
                {
                    if (bStop)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }

                    string str_one = bytes[i];
                    // 820106 is the 262-byte length, so block 5 goes out as 020206, 00000005, 09,
                    // 820106 and its 524 hex digits.
                    str_one = "020206" + i.ToString("X").PadLeft(8, '0') + "09" + "820106" + str_one;
                    protocol.WriteData = str_one;
                    protocol.MeterCmd = "001200002C0000FF0201";
                    b = protocol.DlmsActionUpgrade();
                    // On failure the session is rebuilt and sending continues. trycounts resets
                    // after each success, so up to two rebuilds in a row are allowed and a third
                    // failure ends the run.
                    if (!b)
                    {
                        if (trycounts < 2)
                        {
                            protocol.ResetMeter();
                            protocol.CloseCom();
                            protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
                            protocol.SetCom(COM, BaudRate);
                            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
                            protocol.Password = Password;
                            protocol.EK = null;
                            protocol.SleeppingTime = delayTime;
                            protocol.WaittingTime = WaitTime;
                            if (!protocol.ShakingHand(ref returnInfo))
                            {
                                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                                dlg.ErrorDlg(lang.GetLanguage(returnInfo));
                                return;
                            }
                            // The first retry steps i back one so that the failed block is sent
                            // again after the reconnect.
                            if (trycounts == 0)
                                i--;
                            trycounts++;
                            continue;
                        }
                        bSendImage = false;
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }

                    iHaveSendBag = i;
                    trycounts = 0;
                    progressBar1.Value = i;
                    Application.DoEvents();

                }
                bSendImage = false;
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                // A half-second pause after the last block, before the bitmap of received blocks
                // is requested.
                Thread.Sleep(500);
                Application.DoEvents();
                //完整性检查
                cStatus = ComStatue.CheckBag;
                // The pass loop runs once. Inside it the bitmap is read until a reply arrives,
                // each gap is resent with up to two attempts, and the loop breaks without reading
                // the bitmap again.
                for (int pass = 0; pass < 1; ++pass)
                {
                    trycounts = 0;
                    while (true)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ImageTransferred"));
                        protocol.MeterCmd = "001200002C0000FF0300";
                        returnStr = protocol.Read();
                        if (returnStr == "" || returnStr == null)
                        {
                            protocol.ResetMeter();
                            protocol.CloseCom();
                            protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
                            protocol.SetCom(COM, BaudRate);
                            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
                            protocol.Password = Password;
                            protocol.EK = null;
                            protocol.SleeppingTime = delayTime;
                            protocol.WaittingTime = WaitTime;
                            if (!protocol.ShakingHand(ref returnInfo))
                            {
                                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                                dlg.ErrorDlg(lang.GetLanguage(returnInfo));
                                return;
                            }
                            if (trycounts < 2)
                            {
                                trycounts++;
                                continue;
                            }
                            ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        trycounts = 0;
                        Application.DoEvents();
                        byte[] bitstr = new byte[returnStr.Length / 2];
                        for (int i = 0; i < bitstr.Length; i++)
                        {
                            bitstr[i] = Convert.ToByte(returnStr.Substring(i * 2, 2), 16);
                        }
                        int totalBag;
                        int errorLen;
                        string strBag;
                        int offset;
                        totalBag = 0;
                        errorLen = 0;
                        strBag = string.Empty;
                        offset = 0;
                        if (bitstr[1] < 128)
                        {
                            strBag = Convert.ToString(bitstr[1], 16).PadLeft(2, '0');
                            offset = 2;
                        }
                        else
                        {
                            errorLen = (bitstr[1] - 128);
                            for (int k = 0; k < errorLen; k++)
                            {
                                strBag += Convert.ToString(bitstr[2 + k], 16).PadLeft(2, '0');
                            }
                            // The bitmap starts right after the count bytes, at 2 + errorLen.
                            offset = 2 + errorLen;
                        }
                        totalBag = Convert.ToInt32(strBag, 16);
                        // The meter's bit count must equal the number of grid rows, one block per
                        // 256-byte page.
                        if (totalBag != bytes.Length)
                        {
                            dlg.ErrorDlg("firmware error!");
                            ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }

                        for (int i = offset; i < bitstr.Length; i++)
                        {
                            for (int j = 0; j < 8; j++)
                            {
                                if (bStop)
                                {
                                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                                    return;
                                }
                                int Addrnums = (i - offset) * 8 + j;
                                if (Addrnums >= totalBag)
                                {
                                    break;
                                }
                                byte tempbyte = getBit(j);
                                // A clear bit marks a missing block; bit 0 of each byte is its
                                // most significant bit, as getBit maps it.
                                if ((tempbyte & bitstr[i]) != tempbyte)
                                {
                                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, String.Format("Write transfer missing blocks: {0}...", Addrnums));
                                    // The missing block is resent from the same prepared string,
                                    // so it is byte for byte the same as the first send.
                                    string str_one = bytes[Addrnums];
                                    str_one = "020206" + Addrnums.ToString("X").PadLeft(8, '0') + "09" + "820106" + str_one;
                                    protocol.WriteData = str_one;
                                    protocol.MeterCmd = "001200002C0000FF0201";
                                    for (int k = 0; k < 2; k++)
                                    {
                                        b = protocol.DlmsActionUpgrade();
                                        Application.DoEvents();
                                        if (b)
                                        {
                                            ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                            break;
                                        }
                                    }
                                }

                            }

                        }
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();
                //激活MD5
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveVerify"));
                cStatus = ComStatue.ActiveMD5;
                protocol.WriteData = "0F00";
                protocol.MeterCmd = "001200002C0000FF03";
                protocol.WriteOrAction = 2;
                b = protocol.Write();
                if (!b)
                {
                    // Either of these two error texts counts as a started verification; the status
                    // polling below decides the outcome.
                    if (protocol.ReturnErrorInfo == "Temporary failure!" || protocol.ReturnErrorInfo == "Index was outside the bounds of the array.")
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    else
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                }
                else
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();
                Application.DoEvents();
                //等待表端校验

                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_WaitVerify"));
                // Shares trycounts with the bitmap step. It is 0 here because the last successful
                // bitmap read reset it, so two empty replies in a row are retried and the third
                // fails the run.
                while (true)
                {
                    if (bStop)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }
                    protocol.MeterCmd = "001200002C0000FF0600";
                    returnStr = protocol.Read();
                    if (returnStr == "" || returnStr == null)
                    {
                        protocol.ResetMeter();
                        protocol.CloseCom();
                        protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                        protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
                        protocol.SetCom(COM, BaudRate);
                        protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
                        protocol.Password = Password;
                        protocol.EK = null;
                        protocol.SleeppingTime = delayTime;
                        protocol.WaittingTime = WaitTime;
                        if (!protocol.ShakingHand(ref returnInfo))
                        {
                            ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                            dlg.ErrorDlg(lang.GetLanguage(returnInfo));
                            return;
                        }
                        if (trycounts < 2)
                        {
                            trycounts++;
                            continue;
                        }
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                        return;
                    }
                    trycounts = 0;
                    Application.DoEvents();
                    if (returnStr.Substring(2) == "03")
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    else if (returnStr.Substring(2) == "00" || returnStr.Substring(2) == "04")
                    {
                        cStatus = ComStatue.Init;
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    CommIsDoing();
                    Thread.Sleep(1000);
                    CommIsDoing();
                    Thread.Sleep(1000);
                    CommIsDoing();
                }
                Application.DoEvents();
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadingMD5"));
                // Two reads of the MD5 here, against three in the patch path. The last 32 hex
                // digits of a non-empty reply are compared with the MD5 sent at initiation.
                for (int i = 0; i < 2; ++i)
                {
                    protocol.MeterCmd = "001200002C0000FF0700";
                    returnStr = protocol.Read();
                    Application.DoEvents();
                    if (returnStr != "")
                    {
                        byte[] MD5Value1 = new byte[16];
                        for (int j = 0; j < 16; ++j)
                        {
                            MD5Value1[j] = Convert.ToByte(returnStr.Substring(returnStr.Length - 32 + 2 * j, 2), 16);
                        }
                        if (!BytesEquals(MD5Value, MD5Value1))
                        {
                            ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        break;
                    }
                }
                if (returnStr == "" || returnStr == null)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                // Two activation tries, immediate or scheduled from the picker; b from the last
                // try chooses the final log line.
                for (int i = 0; i < 2; ++i)
                {
                    if (radioButton1.Checked)
                    {
                        protocol.WriteData = "0F00";
                        protocol.MeterCmd = "001200002C0000FF04";
                        protocol.WriteOrAction = 2;
                    }
                    else
                    {
                        protocol.WriteData = string.Concat("010102020904", dtTimeActive.Value.Hour.ToString("X2"), dtTimeActive.Value.Minute.ToString("X2"),
                            "00000905", dtTimeActive.Value.Year.ToString("X4"), dtTimeActive.Value.Month.ToString("X2"), dtTimeActive.Value.Day.ToString("X2"),
                            ((int)dtTimeActive.Value.DayOfWeek).ToString("D").PadLeft(2, '0'));
                        protocol.MeterCmd = "001600000F0002FF0400";
                        protocol.WriteOrAction = 1;
                    }

                    b = protocol.Write();

                    if (b)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();
                if (b)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
                }
                else
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                }

            }
            catch (Exception e)
            {
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, e.Message + "\r");
            }
            finally
            {
                progressBar1.Value = 0;
                this.btnOpen.Enabled = true;
                this.btnWriteMeter.Enabled = true;
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                groupBox1.Enabled = true;
                groupBox2.Enabled = true;
                groupBox3.Enabled = true;
            }

        }

        /// <summary>
        /// Runs the same steps as upgradeFullFirmware. The difference is in what the MD5 covers:
        /// allbytes starts with an extra 262-byte block of four zero bytes and 258 bytes of FF
        /// ahead of the grid blocks. That block only enters the hash and is never sent.
        /// </summary>
        private void upgradeFullFirmware_bak()
        {
            bStop = false;
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string COM = iniFile.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int delayTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaitTime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 LoopNums = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = iniFile.ReadStrValue("Config", "PriAddr", "11");
            string MeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string Password = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(COM, BaudRate);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = Password;
            protocol.EK = null;
            protocol.SleeppingTime = delayTime;
            protocol.WaittingTime = WaitTime;

            string returnInfo = "";
            FormatData fd = new FormatData();
            try
            {


                this.btnOpen.Enabled = false;
                this.btnWriteMeter.Enabled = false;
                groupBox1.Enabled = false;
                groupBox2.Enabled = false;
                groupBox3.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref returnInfo))
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(returnInfo));
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");


                string returnStr = string.Empty;
                string returnStr2 = string.Empty;
                string returnStr3 = string.Empty;


                btnOpen.Enabled = false;
                progressBar1.Value = 0;
                progressBar1.Maximum = 100;
                bSendImage = false;
                if (dgvImageData.Rows.Count == 0)
                {
                    dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                    return;
                }
                ArrayList allbytes = new ArrayList();
                // These leading bytes reach the MD5 only; bytes[] and the send loop hold the grid
                // rows alone, so the block count the meter reports must still equal the row count.
                allbytes.Add(Convert.ToByte(0x00));
                allbytes.Add((byte)0);
                allbytes.Add((byte)0);
                allbytes.Add((byte)0);
                for (int i = 0; i < 256; ++i)
                {
                    allbytes.Add(Convert.ToByte(0xFF));
                }
                // The two trailing FF bytes fill the CRC position, giving the extra block the same
                // 262-byte shape as the real blocks.
                allbytes.Add((byte)255);
                allbytes.Add((byte)255);

                string[] bytes = new string[dgvImageData.Rows.Count];

                string strdata = string.Empty;
                for (int i = 0; i < bytes.Length; ++i)
                {
                    bytes[i] = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');
                    allbytes.Add(Convert.ToByte(bytes[i].Substring(0, 2), 16));
                    allbytes.Add(Convert.ToByte(bytes[i].Substring(2, 2), 16));
                    allbytes.Add(Convert.ToByte(bytes[i].Substring(4, 2), 16));
                    allbytes.Add(Convert.ToByte(bytes[i].Substring(6, 2), 16));
                    for (int j = 0; j < 256; ++j)
                    {
                        strdata = dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString();
                        bytes[i] += strdata;
                        allbytes.Add(Convert.ToByte(strdata, 16));
                    }
                    strdata = dgvImageData.Rows[i].Cells["CRC"].Value.ToString().PadLeft(4, '0');
                    strdata = strdata.Substring(2, 2) + strdata.Substring(0, 2);
                    bytes[i] += strdata;
                    allbytes.Add(Convert.ToByte(strdata.Substring(0, 2), 16));
                    allbytes.Add(Convert.ToByte(strdata.Substring(2, 2), 16));
                }

                //激活离线升级
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                protocol.WriteData = "0301";
                protocol.MeterCmd = "001200002C0000FF0500";
                protocol.WriteOrAction = 1;
                bool b = protocol.Write();
                if (!b)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();

                //读Block大小
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_EnableUpgrade"));
                protocol.MeterCmd = "001200002C0000FF0200";
                returnStr = protocol.Read();
                if (returnStr == "" || returnStr == null)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                int image_block_size = Convert.ToInt32(format.GetDetailData_DLMS(returnStr));
                txtimage_block_size.Text = image_block_size.ToString();
                Application.DoEvents();

                //开始初始化Image传输
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Initialize"));
                MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
                // The hash covers the extra leading block followed by every grid block, in that
                // order.
                byte[] MD5Value = MD5.ComputeHash((byte[])(allbytes.ToArray(typeof(byte))));
                string str_init = "020311AA";
                str_init += "09" + tbImageIdentifier.Text.Length.ToString("X2") + fd.AscToStrHex(tbImageIdentifier.Text);
                str_init += "0910" + Byte2String(MD5Value);

                string str_init1 = "020209" + str_init.Length.ToString("X2") + fd.AscToStrHex(str_init) + "06" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0');

                protocol.WriteData = str_init1;
                protocol.MeterCmd = "001200002C0000FF01";
                protocol.WriteOrAction = 2;
                b = protocol.Write();
                if (!b)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Application.DoEvents();

                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_CheckInit"));
                protocol.MeterCmd = "001200002C0000FF0600";
                returnStr = protocol.Read();
                if (returnStr == "" || returnStr == null)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();
                string reutrnData = fd.GetDetailData_DLMS(returnStr);
                switch (reutrnData)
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
                if (returnStr.Substring(2, 2) != "01")
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                    return;
                }
                Application.DoEvents();

                //开始发送
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                progressBar1.Value = 0;
                progressBar1.Maximum = dgvImageData.Rows.Count + 1;
                int itreloops = 0;
                // Resumes from iHaveSendBag when a previous run stopped while sending, the same
                // rule as in upgradeFullFirmware.
                if (cStatus == ComStatue.SendBag)
                {
                    itreloops = iHaveSendBag;
                }
                cStatus = ComStatue.SendBag;
                bSendImage = true;
                int trycounts = 0;
                for (int i = itreloops; i < bytes.Length; ++i)
                {
                    if (bStop)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }

                    string str_one = bytes[i];
                    str_one = "020206" + i.ToString("X").PadLeft(8, '0') + "09" + "820106" + str_one;
                    protocol.WriteData = str_one;
                    protocol.MeterCmd = "001200002C0000FF0201";
                    b = protocol.DlmsActionUpgrade();
                    if (!b)
                    {
                        if (trycounts < 2)
                        {
                            protocol.ResetMeter();
                            protocol.CloseCom();
                            protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
                            protocol.SetCom(COM, BaudRate);
                            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
                            protocol.Password = Password;
                            protocol.EK = null;
                            protocol.SleeppingTime = delayTime;
                            protocol.WaittingTime = WaitTime;
                            if (!protocol.ShakingHand(ref returnInfo))
                            {
                                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                                dlg.ErrorDlg(lang.GetLanguage(returnInfo));
                                return;
                            }
                            if (trycounts == 0)
                                i--;
                            trycounts++;
                            continue;
                        }
                        bSendImage = false;
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }

                    iHaveSendBag = i;
                    trycounts = 0;
                    progressBar1.Value = i;
                    Application.DoEvents();

                }
                bSendImage = false;
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                Thread.Sleep(500);
                Application.DoEvents();
                //完整性检查
                cStatus = ComStatue.CheckBag;
                for (int pass = 0; pass < 1; ++pass)
                {
                    trycounts = 0;
                    while (true)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ImageTransferred"));
                        protocol.MeterCmd = "001200002C0000FF0300";
                        returnStr = protocol.Read();
                        if (returnStr == "" || returnStr == null)
                        {
                            protocol.ResetMeter();
                            protocol.CloseCom();
                            protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
                            protocol.SetCom(COM, BaudRate);
                            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
                            protocol.Password = Password;
                            protocol.EK = null;
                            protocol.SleeppingTime = delayTime;
                            protocol.WaittingTime = WaitTime;
                            if (!protocol.ShakingHand(ref returnInfo))
                            {
                                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                                dlg.ErrorDlg(lang.GetLanguage(returnInfo));
                                return;
                            }
                            if (trycounts < 2)
                            {
                                trycounts++;
                                continue;
                            }
                            ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        trycounts = 0;
                        Application.DoEvents();

                        byte[] bitstr = new byte[returnStr.Length / 2];
                        for (int i = 0; i < bitstr.Length; i++)
                        {
                            bitstr[i] = Convert.ToByte(returnStr.Substring(i * 2, 2), 16);
                        }
                        int totalBag;
                        int errorLen;
                        string strBag;
                        int offset;
                        totalBag = 0;
                        errorLen = 0;
                        strBag = string.Empty;
                        offset = 0;
                        if (bitstr[1] < 128)
                        {
                            strBag = Convert.ToString(bitstr[1], 16).PadLeft(2, '0');
                            offset = 2;
                        }
                        else
                        {
                            errorLen = (bitstr[1] - 128);
                            for (int k = 0; k < errorLen; k++)
                            {
                                strBag += Convert.ToString(bitstr[2 + k], 16).PadLeft(2, '0');
                            }
                            offset = 2 + errorLen;
                        }
                        totalBag = Convert.ToInt32(strBag, 16);
                        // The meter must count exactly one block per grid row; the extra hashed
                        // block is not part of that count.
                        if (totalBag != bytes.Length)
                        {
                            dlg.ErrorDlg("firmware error!");
                            ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }

                        for (int i = offset; i < bitstr.Length; i++)
                        {
                            for (int j = 0; j < 8; j++)
                            {
                                if (bStop)
                                {
                                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Stopped!") + "\r");
                                    return;
                                }
                                int Addrnums = (i - offset) * 8 + j;
                                if (Addrnums >= totalBag)
                                {
                                    break;
                                }
                                byte tempbyte = getBit(j);
                                if ((tempbyte & bitstr[i]) != tempbyte)
                                {
                                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, String.Format("Write transfer missing blocks: {0}...", Addrnums));
                                    string str_one = bytes[Addrnums];
                                    str_one = "020206" + Addrnums.ToString("X").PadLeft(8, '0') + "09" + "820106" + str_one;
                                    protocol.WriteData = str_one;
                                    protocol.MeterCmd = "001200002C0000FF0201";
                                    for (int k = 0; k < 2; k++)
                                    {
                                        b = protocol.DlmsActionUpgrade();
                                        Application.DoEvents();
                                        if (b)
                                        {
                                            ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                            break;
                                        }
                                    }
                                }

                            }

                        }
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();
                //激活MD5
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveVerify"));
                cStatus = ComStatue.ActiveMD5;
                protocol.WriteData = "0F00";
                protocol.MeterCmd = "001200002C0000FF03";
                protocol.WriteOrAction = 2;
                b = protocol.Write();
                if (!b)
                {
                    if (protocol.ReturnErrorInfo == "Temporary failure!" || protocol.ReturnErrorInfo == "Index was outside the bounds of the array.")
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    else
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                }
                else
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                Application.DoEvents();
                Application.DoEvents();
                //等待表端校验

                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_WaitVerify"));
                while (true)
                {
                    if (bStop)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                        return;
                    }
                    protocol.MeterCmd = "001200002C0000FF0600";
                    returnStr = protocol.Read();
                    if (returnStr == "" || returnStr == null)
                    {
                        protocol.ResetMeter();
                        protocol.CloseCom();
                        protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
                        protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));
                        protocol.SetCom(COM, BaudRate);
                        protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
                        protocol.Password = Password;
                        protocol.EK = null;
                        protocol.SleeppingTime = delayTime;
                        protocol.WaittingTime = WaitTime;
                        if (!protocol.ShakingHand(ref returnInfo))
                        {
                            ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                            dlg.ErrorDlg(lang.GetLanguage(returnInfo));
                            return;
                        }
                        if (trycounts < 2)
                        {
                            trycounts++;
                            continue;
                        }
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                        return;
                    }
                    trycounts = 0;
                    Application.DoEvents();
                    if (returnStr.Substring(2) == "03")
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                    else if (returnStr.Substring(2) == "00" || returnStr.Substring(2) == "04")
                    {
                        cStatus = ComStatue.Init;
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }
                    CommIsDoing();
                    Thread.Sleep(1000);
                    CommIsDoing();
                    Thread.Sleep(1000);
                    CommIsDoing();
                }
                Application.DoEvents();
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadingMD5"));
                // A non-empty reply is compared on its last 32 hex digits. A mismatch ends the
                // run; a match or two empty replies lead on to activation.
                for (int i = 0; i < 2; ++i)
                {
                    protocol.MeterCmd = "001200002C0000FF0700";
                    returnStr = protocol.Read();
                    Application.DoEvents();
                    if (returnStr != "")
                    {
                        byte[] MD5Value1 = new byte[16];
                        for (int j = 0; j < 16; ++j)
                        {
                            MD5Value1[j] = Convert.ToByte(returnStr.Substring(returnStr.Length - 32 + 2 * j, 2), 16);
                        }
                        if (!BytesEquals(MD5Value, MD5Value1))
                        {
                            ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        break;
                    }
                }
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                for (int i = 0; i < 2; ++i)
                {
                    if (radioButton1.Checked)
                    {
                        protocol.WriteData = "0F00";
                        protocol.MeterCmd = "001200002C0000FF04";
                        protocol.WriteOrAction = 2;
                    }
                    else
                    {
                        protocol.WriteData = string.Concat("010102020904", dtTimeActive.Value.Hour.ToString("X2"), dtTimeActive.Value.Minute.ToString("X2"),
                            "00000905", dtTimeActive.Value.Year.ToString("X4"), dtTimeActive.Value.Month.ToString("X2"), dtTimeActive.Value.Day.ToString("X2"),
                            ((int)dtTimeActive.Value.DayOfWeek).ToString("D").PadLeft(2, '0'));
                        protocol.MeterCmd = "001600000F0002FF0400";
                        protocol.WriteOrAction = 1;
                    }

                    b = protocol.Write();
                    if (b)
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        break;
                    }
                }
                Application.DoEvents();
                if (b)
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");
                }
                else
                {
                    ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                }

            }
            catch (Exception e)
            {
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, e.Message + "\r");
            }
            finally
            {
                progressBar1.Value = 0;
                this.btnOpen.Enabled = true;
                this.btnWriteMeter.Enabled = true;
                protocol.ResetMeter();
                protocol.CloseCom();
                this.Cursor = Cursors.Default;
                groupBox1.Enabled = true;
                groupBox2.Enabled = true;
                groupBox3.Enabled = true;
            }

        }

        /// <summary>
        /// Hex text of up to len bytes starting at offset, two uppercase digits per byte. It stops
        /// at the end of buf, so an offset at or past the end gives an empty string. Bytes 0A 1B at
        /// offset 0 with len 4 give 0A1B.
        /// </summary>
        private string CopyBytesToString(byte[] buf, int offset, int len)
        {
            string aa = "";
            for (int i = 0; i < len; i++)
            {
                // This bound is what makes the last block of a file shorter than the block size
                // instead of throwing.
                if (offset + i >= buf.Length)
                    break;
                aa += buf[offset + i].ToString("X2");
            }
            return aa;
        }

        //数组类型转换为字符类型
        public string Byte2String(byte[] byteArray)
        {
            // Uppercase hex, two digits per byte with no separators. An empty array gives an empty
            // string. Used for the MD5 in the initiation data and in the export file.
            string data = "";
            for (int i = 0; i < byteArray.Length; i++)
            {
                data += byteArray[i].ToString("X2");
            }
            return data;
        }

        /// <summary>
        /// Returns the first length bytes as hex only when the array is longer than length. With
        /// exactly length bytes or fewer it returns an empty string. ReadBinFile uses it to look at
        /// the first four bytes.
        /// </summary>
        public string Byte2String(byte[] byteArray, int length)
        {
            if (byteArray.Length <= length)
            {
                return string.Empty;
            }
            string data = "";
            for (int i = 0; i < length; i++)
            {
                data += byteArray[i].ToString("X2");
            }
            return data;
        }

        /// <summary>
        /// Mask for bit position col counted from the most significant end: 0 gives 0x80 and 7
        /// gives 0x01. Any other value gives 0x00; the callers pass only 0 to 7.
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
        #endregion

        #region 控件触发事件
        /// <summary>
        /// Advances the progress bar by one while no image blocks are being sent. It is used during
        /// file loading to show activity when the total is unknown.
        /// </summary>
        private void CommIsDoingImport()
        {
            if (!bSendImage)
            {
                // When Value + 1 would equal Maximum, Value goes to 0 and then to 1. With Maximum
                // 500 the bar runs 1 to 499 and back to 1, and Value never reaches Maximum.
                if (progressBar1.Value + 1 == progressBar1.Maximum)
                {
                    progressBar1.Value = 0;
                }
                progressBar1.Value++;
            }
        }
        /// <summary>
        /// Same stepping as CommIsDoingImport, used while the upgrade waits on the meter's
        /// verification.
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
        /// Loads a firmware file and picks the upgrade path by extension: .bin goes to ReadBinFile
        /// and the patch path, .hex is parsed into the grid for the full-image path. Any other
        /// extension fills the path and identifier boxes but loads nothing and leaves bPackagePatch
        /// as it was.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid is cleared before the dialog opens, so cancelling still drops a HEX
                // image loaded earlier. BinFileBytes and bPackagePatch keep their values.
                dgvImageData.Rows.Clear();

                OpenFileDialog openFileDialog = new OpenFileDialog();

                openFileDialog.Title = lang.GetLanguage("FirmwareUpgrade");

                openFileDialog.Filter = "all files|*.*|(*.bin)|*.bin|(*.HEX)|*.HEX";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The identifier sent at initiation on the full path defaults to the file name
                    // without its extension. The box stays editable before Write.
                    tbImageIdentifier.Text = Path.GetFileNameWithoutExtension(openFileDialog.FileName);
                    tbPath.Text = openFileDialog.FileName;
                    if (openFileDialog.FileName.ToLower().EndsWith(".bin"))
                    {
                        // bPackagePatch is set only when ReadBinFile kept the bytes; after a
                        // rejected file the previous mode stays in force.
                        ReadBinFile(openFileDialog.FileName);
                        if (BinFileBytes != null)
                        {
                            tbSize.Text = BinFileBytes.Length.ToString();
                            bPackagePatch = true;
                        }
                    }
                    else if (openFileDialog.FileName.ToLower().EndsWith(".hex"))
                    {
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_LoadImgFile"));
                        dgvImageData.Rows.Clear();
                        // The 256 data columns and the CRC column are added the first time a HEX
                        // file loads and kept afterwards. The designer defines only No,
                        // Transferred and Address, so more than three columns means they already
                        // exist.
                        if (dgvImageData.Columns.Count <= 3)
                        {
                            progressBar1.Value = 0;
                            progressBar1.Maximum = 256;
                            for (int i = 0; i < 256; ++i)
                            {
                                // Names are two uppercase hex digits, 00 to FF. readfile,
                                // paidFFandcrc, the send code and the export all look cells up by
                                // these names.
                                string name = i.ToString("X").PadLeft(2, '0');
                                dgvImageData.Columns.Add(name, name);
                                dgvImageData.Columns[name].SortMode = DataGridViewColumnSortMode.NotSortable;
                                CommIsDoingImport();
                            }
                            dgvImageData.Columns.Add("CRC", "CRC");
                            dgvImageData.Columns["CRC"].SortMode = DataGridViewColumnSortMode.NotSortable;
                        }
                        this.Refresh();
                        // On a parse failure the partly filled grid is cleared, so the full path's
                        // empty-grid check rejects a later Write. bPackagePatch is not changed.
                        if (!readfile(openFileDialog.FileName))
                        {
                            dgvImageData.Rows.Clear();
                            ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Failed!"));
                            return;
                        }
                        this.Refresh();
                        paidFFandcrc();
                        // Each row becomes one 262-byte block, so 10 pages give 2620. This is the
                        // image size sent at initiation and written in the export header.
                        tbSize.Text = Convert.ToString(dgvImageData.Rows.Count * 262);
                        progressBar1.Value = 0;
                        bPackagePatch = false;
                        ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success"));
                    }
                }
            }
            catch (Exception e1)
            {
                ((Main_ZALDEREX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + e1.Message.ToString());


            }
        }

        /// <summary>
        /// Reads the whole file into BinFileBytes and records its length in BinFileSize. A file
        /// whose first four bytes, as hex, equal 00003000 is rejected: BinFileBytes becomes null
        /// and a message box is shown, while BinFileSize keeps the length.
        /// </summary>
        private void ReadBinFile(string str_file_path)
        {
            firmware_ChekcSum = 0;
            firmware_CheckLen = 0;
            // 打开该文件
            FileStream fs = new FileStream(str_file_path, FileMode.Open);
            int filelen = (int)fs.Length;
            BinFileBytes = new byte[filelen];
            // 读取该文件
            int UBound = fs.Read(BinFileBytes, 0, filelen);
            fs.Flush();
            fs.Close();
            BinFileSize = filelen;
            // Files of four bytes or fewer make Byte2String return an empty string, so they pass
            // this check.
            if (Byte2String(BinFileBytes, 4) == "00003000")
            {
                BinFileBytes = null;
                MessageBox.Show("This firmware file is incorrect!");
            }
        }

        /// <summary>
        /// Only sets the flag. The running upgrade sees it at its next check, which the DoEvents
        /// calls make reachable, and returns through its finally.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            bStop = true;
        }

        /// <summary>
        /// Writes the prepared HEX image to disk in the block form the full-image path sends. A
        /// .bin name gets the 262-byte blocks back to back. Any other name gets text: a fixed
        /// initiation line with the size, one line per block with the send loop's prefix, and an
        /// MD5 line over all block bytes.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            if (bPackagePatch)
            {
                MessageBox.Show("This firmware file cannot be exported!");
            }
            else
            {
                StreamWriter fw = null;
                Stream st1 = null;
                BinaryWriter bw1 = null;
                try
                {
                    // Checked before the dialog opens, so no file is created when no HEX image is
                    // loaded.
                    if (dgvImageData.Rows.Count == 0)
                    {
                        dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                        return;
                    }
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.Filter = "firmware File(*.bin)|*.bin";
                    if (sfd.ShowDialog() != DialogResult.OK)
                        return;
                    if (File.Exists(sfd.FileName))
                        File.Delete(sfd.FileName);
                    // EndsWith is case-sensitive here, so a name ending in .BIN takes the text
                    // branch.
                    if (sfd.FileName.EndsWith(".bin"))
                    {
                        st1 = new FileStream(sfd.FileName, FileMode.Create);
                        bw1 = new BinaryWriter(st1);
                    }
                    else
                    {
                        fw = new StreamWriter(sfd.FileName, false, System.Text.Encoding.ASCII);
                    }
                    ArrayList allbytes = new ArrayList();
                    string[] bytes = new string[dgvImageData.Rows.Count];
                    string strdata = string.Empty;

                    if (!sfd.FileName.EndsWith(".bin"))
                        fw.WriteLine("0202090A484C594444534432383506" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0'));

                    for (int i = 0; i < bytes.Length; ++i)
                    {

                        bytes[i] = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');
                        allbytes.Add(Convert.ToByte(bytes[i].Substring(0, 2), 16));
                        allbytes.Add(Convert.ToByte(bytes[i].Substring(2, 2), 16));
                        allbytes.Add(Convert.ToByte(bytes[i].Substring(4, 2), 16));
                        allbytes.Add(Convert.ToByte(bytes[i].Substring(6, 2), 16));
                        for (int j = 0; j < 256; ++j)
                        {
                            strdata = dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString();
                            bytes[i] += strdata;
                            allbytes.Add(Convert.ToByte(strdata, 16));
                        }
                        strdata = dgvImageData.Rows[i].Cells["CRC"].Value.ToString().PadLeft(4, '0');
                        strdata = strdata.Substring(2, 2) + strdata.Substring(0, 2);
                        bytes[i] += strdata;
                        allbytes.Add(Convert.ToByte(strdata.Substring(0, 2), 16));
                        allbytes.Add(Convert.ToByte(strdata.Substring(2, 2), 16));


                        if (sfd.FileName.EndsWith(".bin"))
                        {
                            // String2Byte turns the 524-digit block text back into its 262 bytes.
                            bw1.Write(String2Byte(bytes[i]));
                        }
                        else
                        {
                            fw.WriteLine("020206" + i.ToString("X").PadLeft(8, '0') + "09820106" + bytes[i]);

                        }
                    }
                    if (!sfd.FileName.EndsWith(".bin"))
                    {
                        MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
                        byte[] MD5Value = MD5.ComputeHash((byte[])(allbytes.ToArray(typeof(byte))));
                        // The MD5 covers every block's bytes in order, the same value
                        // upgradeFullFirmware sends at initiation.
                        fw.WriteLine("MD5:" + Byte2String(MD5Value));
                    }
                    MessageBox.Show("Export firmware file finished!");
                }
                finally
                {
                    // The writers are closed in finally so the file is released even on an
                    // exception, which still propagates because there is no catch. Closing bw1
                    // also closes st1, and the second Close does nothing more.
                    this.Cursor = Cursors.Default;
                    if (fw != null)
                        fw.Close();
                    if (bw1 != null)
                        bw1.Close();
                    if (st1 != null)
                        st1.Close();
                }
            }
        }

        /// <summary>
        /// Converts pairs of hex digits to bytes. A trailing odd digit is dropped, and text that is
        /// not hex throws FormatException.
        /// </summary>
        public byte[] String2Byte(string str)
        {
            byte[] returnBytes = new byte[str.Length / 2];
            for (int i = 0; i < returnBytes.Length; ++i)
            {
                returnBytes[i] = (byte)Convert.ToInt32(str.Substring(i * 2, 2), 16);
            }
            return returnBytes;
        }

        #endregion

        /// <summary>
        /// components is left null by InitializeComponent, so only the base Dispose does any work
        /// here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


    }
}
