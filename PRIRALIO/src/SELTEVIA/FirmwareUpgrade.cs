/*
 * Loads an Intel HEX firmware image into a grid of 256-byte blocks and sends it to a meter in a
 * staged upgrade through the Protocol class. btnOpen_Click adds the 256 byte columns and a CRC
 * column. readfile and adddata then fill the rows, and paidFFandcrc pads empty cells with FF and
 * stores a CRC for each row. btnWriteMeter_Click reads those cells back into frames and runs the
 * steps in order: initialise, send, gap check, verify, MD5 compare, activate. cStatus keeps the
 * last stage between clicks, so a failed or stopped run can resume, and btnStop_Click only sets
 * the bStop flag that the send and polling loops check.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Protocol;
using Database;
using System.Data.SqlClient;
using System.Threading;
using System.Collections;
using System.Security.Cryptography;
using IniFiles;
using PRIRALIO.Properties;

namespace PRIRALIO.SELTEVIA
{
    public partial class FirmwareUpgrade : UserControl
    {
        /// <summary>
        /// Stages in the order btnWriteMeter_Click runs them. Stages are compared with &lt;=, so
        /// the numeric order decides which steps a resumed run skips, and reordering the values
        /// would change that.
        /// </summary>
        private enum ComStatue { Init = 0, SendBag = 1, CheckBag = 2, ActiveMD5 = 3, ReadMD5 = 4, ActiveImage = 5 };

        /// <summary>
        /// Stored as Form but cast back to PRIRALIO_SELTEVIA for every log call. The constructor
        /// only accepts that type, so the casts hold.
        /// </summary>
        Form main;
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        bool stop = false;
        Database.DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// 记住发送成功的包数
        /// </summary>
        int iHaveSendBag = 0;
        /// <summary>
        /// 当前已完成动作
        /// </summary>
        ComStatue cStatus = ComStatue.Init;
        /// <summary>
        /// 中断读表
        /// </summary>
        bool bStop = false;

        /// <summary>
        /// initFF fills this with four zero address bytes and 256 bytes of 0xFF, the same 4 + 256
        /// layout that paidFFandcrc builds for each row before its CRC.
        /// </summary>
        byte[] byte_FF = new byte[260];

        /// <summary>
        /// readfile resets this and firmware_CheckLen at the start of every load, then adds 255 for
        /// each byte position from firmware_CheckLen up to 23552. With a length of 0 that adds
        /// 23552 × 255 = 6005760.
        /// </summary>
        ulong firmware_ChekcSum = 0x00;
        /// <summary>
        /// hex文件中实际的校验代码长度
        /// </summary>
        long firmware_CheckLen = 0;
        /// <summary>
        /// 是否正在传送文件，进度条显示用
        /// </summary>
        bool bSendImage = false;

        /// <summary>
        /// canwrite only sets whether the write button starts enabled. The path label text set here
        /// is set again by GetLocalLanguage when the control loads.
        /// </summary>
        public FirmwareUpgrade(PRIRALIO_SELTEVIA m, bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnWriteMeter.Enabled = canwrite;

            lbPath.Text = lang.GetLanguage("ImgPath");
        }

        /// <summary>
        /// Overwrites the designer captions, including the write button text, with the texts looked
        /// up by key. It runs from the load handler after the font settings are applied.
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
        /// Load handler wired in the designer. It applies fonts and language and resets the upgrade
        /// state before any button can be clicked.
        /// </summary>
        private void MDPara_Load(object sender, EventArgs e)
        {
            // The property is static, so this turns off the cross-thread call check for every
            // control in the process, not just this one.
            Control.CheckForIllegalCrossThreadCalls = false;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            // sys.cfg is read from the executable's folder. btnWriteMeter_Click reads its serial
            // and meter settings from the same file.
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            FontSettingHelper.FontSettings(ini, this);
            GetLocalLanguage();

            // A fresh load starts with no upgrade in progress, so the first write click does not
            // offer to resume.
            cStatus = ComStatue.Init;
            initFF();
        }

        /// <summary>
        /// 初始化地址为0、数据全为FF的包
        /// </summary>
        private void initFF()
        {
            byte_FF[0] = 0x00;
            byte_FF[1] = 0x00;
            byte_FF[2] = 0x00;
            byte_FF[3] = 0x00;
            // Positions 4 to 259 get 0xFF, after the four zero address bytes set above.
            for (int i = 0; i < 256; i++)
            {
                byte_FF[i + 4] = 0xFF;
            }
        }

        /// <summary>
        /// Checks length first, so arrays of different length are unequal without a byte scan. Used
        /// to compare the computed MD5 with the 16 bytes read back from the meter.
        /// </summary>
        private bool BytesEquals(byte[] array1, byte[] array2)
        {
            if (array1.Length != array2.Length) return false;

            for (int i = 0; i < array1.Length; i++)
                if (array1[i] != array2[i]) return false;

            return true;
        }

        /// <summary>
        /// 先把第一列地址4byte拿出來，后面填上255，再把整個包(地址+255)CRC校驗下
        /// </summary>
        private void paidFFandcrc()
        {
            // For each row this builds the 4 address bytes and 256 data bytes into one 260-byte
            // buffer, reusing the buffer across rows. It then stores the row's CRC in the "CRC"
            // column.
            CalculateCRC crc = new CalculateCRC();
            byte[] byteFFandaddr = new byte[4 + 256];
            progressBar1.Value = 0;
            // Maximum is the row count. CommIsDoingImport ticks the bar once per row, because
            // bSendImage is false while loading.
            progressBar1.Maximum = dgvImageData.Rows.Count;
            int k = 0;
            int n = 0;
            for (int y = 0; y < dgvImageData.Rows.Count; y++)
            {
                // AddRow writes the address as eight hex digits, and the four pairs become bytes
                // in big-endian order. Example: 00012300 gives 00 01 23 00.
                string sAddr = dgvImageData.Rows[y].Cells["Address"].Value.ToString().PadLeft(8, '0');
                byteFFandaddr[0] = (byte)Convert.ToInt32(sAddr.Substring(0, 2), 16);
                byteFFandaddr[1] = (byte)Convert.ToInt32(sAddr.Substring(2, 2), 16);
                byteFFandaddr[2] = (byte)Convert.ToInt32(sAddr.Substring(4, 2), 16);
                byteFFandaddr[3] = (byte)Convert.ToInt32(sAddr.Substring(6, 2), 16);
                for (int i = 0; i < 256; i++)
                {
                    // Cells that no HEX record wrote are still null. They become "FF" in the grid
                    // itself, so the frames and MD5 built later in btnWriteMeter_Click see the
                    // same padding this CRC covers.
                    if (dgvImageData.Rows[y].Cells[i.ToString("X").PadLeft(2, '0')].Value == null)
                    {
                        dgvImageData.Rows[y].Cells[i.ToString("X").PadLeft(2, '0')].Value = "FF";
                    }
                    // Each byte column is named by its offset as two uppercase hex digits, "00" to
                    // "FF", matching the columns created in btnOpen_Click.
                    byteFFandaddr[i + 4] = (byte)Convert.ToInt32(dgvImageData.Rows[y].Cells[i.ToString("X").PadLeft(2, '0')].Value.ToString(), 16);
                }
                ushort crcres;
                // The CRC covers all 260 bytes, address and data. It starts from 0xFFFF and is
                // inverted afterwards. It is stored as four hex digits, which btnWriteMeter_Click
                // sends low byte first.
                crcres = crc.chksum_calculate(0xffff, byteFFandaddr, byteFFandaddr.Length);
                crcres = (ushort)(crcres ^ 0xffff);
                dgvImageData.Rows[y].Cells["CRC"].Value = crcres.ToString("X").PadLeft(4, '0');
                CommIsDoingImport();
            }

            for (int i = 0; i < n - k - 2; i++)
            {
                dgvImageData.Rows.RemoveAt(k + 1);
            }

            // Numbers the rows from 1 and clears the Transferred flag for every row from index k
            // on.
            for (int y = k; y < dgvImageData.Rows.Count; y++)
            {
                dgvImageData.Rows[y].Cells["No"].Value = y + 1;
                dgvImageData.Rows[y].Cells["Transferred"].Value = false;
            }
        }

        /// <summary>
        /// 读取固件文件
        /// </summary>
        /// <param name="str_file_path"></param>
        /// <returns></returns>
        private bool readfile(string str_file_path)
        {
            // Resetting both checksum fields keeps a second load from adding to the sums of the
            // first file.
            firmware_ChekcSum = 0x00;
            firmware_CheckLen = 0;
            // The file is read as GB2312 text. HEX records are plain ASCII, so only the line
            // content matters.
            System.IO.StreamReader sr = new System.IO.StreamReader(str_file_path, Encoding.GetEncoding("GB2312"));
            // uint.MaxValue marks that no 15-character record has been seen yet. The code
            // multiplies laddr by 65536 below, so laddr carries the upper 16 bits of the address
            // and haddr the lower 16, whatever the names say.
            uint laddr = uint.MaxValue;         // 低位地址
            uint haddr = 0;                     // 高位地址
            uint Address = 0;
            uint oldIndexNo = 0;

            progressBar1.Value = 0;
            // The bar only shows activity during loading. CommIsDoingImport wraps it back to 0
            // before it reaches 500.
            progressBar1.Maximum = 500;

            int lineNumber = 1;
            int rowcount = 0;
            try
            {
                while (!sr.EndOfStream)
                {
                    CommIsDoingImport();
                    string str = sr.ReadLine();
                    // The line length and type identify the record. 15 characters means two data
                    // bytes, read as the upper address unless the type is 00. Any type 00
                    // line is a data record. All other lines are skipped.
                    switch (str.Length)//识别Hex文件每行的内容，解读并处理。
                    {
                        // 15 characters are ':', count, 4-digit address, type, two data bytes and
                        // checksum. A type 00 record of this length is a data record, so it goes
                        // to the data case.
                        case 15:
                            if (str.Substring(7, 2) == "00") goto case 43;
                            // The two data bytes, characters 9 to 12, become the upper address
                            // half for every following data record until the next such record.
                            laddr = Convert.ToUInt32(str.Substring(9, 4), 16);  //得到用于表示地址的低16位
                            break;
                        case 43:
                            // A data record before any upper-address record makes the whole load
                            // fail.
                            if (laddr == uint.MaxValue) return false;           //检查地址开关，值为uint.MaxValue说明不对。

                            // Characters 3 to 6 are the record's own 16-bit load address.
                            haddr = Convert.ToUInt32(str.Substring(3, 4), 16);  //得到用于表示地址的高16位
                            // Example: an upper half of 0x0001 and a record address of 0x2348 give
                            // 0x12348, which lies in the block starting at 0x12300.
                            Address = laddr * 65536 + haddr;                    //得到完整的地址
                            if (dgvImageData.Rows.Count == 0)
                            {
                                // The first data record opens the first row at its 256-byte block
                                // base, so the grid starts at the file's first block, not at
                                // address 0.
                                AddRow(Address / 256 * 256);
                                oldIndexNo = Address / 256;
                            }
                            else
                            {
                                uint newIndexNo = Address / 256;
                                // When the block index rises, one row is appended for each block
                                // up to and including the new one. Blocks the file skips still get
                                // rows, which are later padded with FF. Example: old index 0x120
                                // and new index 0x123 add rows 0x12100, 0x12200 and 0x12300.
                                if (newIndexNo - oldIndexNo != 0)
                                {
                                    uint tempAddr = 0;
                                    for (int i = 0; i < (newIndexNo - oldIndexNo); i++)
                                    {
                                        tempAddr = (oldIndexNo + (uint)i) * 256;
                                        AddRow(tempAddr + 256);
                                    }
                                    // Only a rise changes the row. A record in the same block
                                    // writes into the current last row.
                                    oldIndexNo = Address / 256;
                                }
                            }
                            // Gives the 16-byte slot (1..16) inside the 256-byte block; adddata adds
                            // the record's offset within the slot. Example: 0x12348 gives
                            // (0x48)/16+1 = 5 and offset 8, so it starts in column "48".
                            rowcount = (int)(Address % 256) / 16 + 1;           //该行数据在256字节中所处的16字节段
                            // adddata always writes into the last row, so data must come in
                            // ascending block order for the bytes to land in the right row.
                            adddata(str.Trim(), ref laddr, rowcount);           //为dataGridView赋值并解析数据
                            break;
                        default:
                            // Any other record longer than 11 characters with type 00 is data with
                            // a different byte count. Everything else is skipped, such as the
                            // 11-character end record.
                            if (str.Length > 11 && str.Substring(7, 2) == "00") goto case 43;
                            break;
                    }
                    lineNumber++;
                }
            }
            catch (System.Exception)
            {
                // Any parse error, such as bad hex or a short line, ends the load with false.
                // btnOpen_Click then clears the grid.
                return false;
            }
            finally
            {
                // Runs on every exit path, including the early return false for a missing upper
                // address.
                sr.Dispose();
                sr.Close();
            }
            ulong sum = 0;
            // Each byte position from firmware_CheckLen up to 23552 counts as 0xFF in the sum.
            for (long i = firmware_CheckLen; i < 23552; i++)
                sum += 255;

            firmware_ChekcSum += sum;

            return true;
        }

        /// <summary>
        /// 添加行
        /// </summary>
        /// <param name="addr"></param>
        private void AddRow(uint addr)
        {
            // Appends one row. Its No is its 1-based position and its Address is eight uppercase
            // hex digits, for example 0x12300 gives "00012300".
            dgvImageData.Rows.Add(1);
            dgvImageData.Rows[dgvImageData.Rows.Count - 1].Cells["No"].Value = dgvImageData.Rows.Count.ToString();
            dgvImageData.Rows[dgvImageData.Rows.Count - 1].Cells["Address"].Value = addr.ToString("X8");
        }

        /// <summary>
        /// 为dataGridView里的单元格赋值
        /// </summary>
        /// <param name="str_data">一行数据</param>
        /// <param name="laddr">低位地址</param>
        /// <param name="rowCount">16字节段的序号</param>
        private void adddata(string str_data, ref uint laddr, int rowCount)
        {
            // Only the last row is written. readfile appends the row for the record's block before
            // calling this.
            int dataGridView_rowcount = dgvImageData.Rows.Count;

            // Skips ':' + count + address + type (9 characters) and takes as many data bytes as
            // the count gives, from the record's offset within its 16-byte slot.
            int count = Convert.ToInt32(str_data.Substring(1, 2), 16);
            // Characters 5 and 6 are the low byte of the record address. Modulo 16 gives where the
            // record starts inside its 16-byte slot.
            int offset = Convert.ToInt32(str_data.Substring(5, 2), 16) % 16;
            // Drops the colon, count, address and type (9 characters) and keeps count × 2 data
            // characters, which leaves out the trailing checksum.
            str_data = str_data.Substring(9, count * 2);
            for (int k = 0; k < count; k++)
            {
                // The +3 skips the No, Transferred and Address columns, so cell 3 + n is byte
                // column n. Example: slot 5, offset 8, k = 0 gives 0 + 8 + 3 + 64 = 75, which is
                // column "48".
                dgvImageData.Rows[dataGridView_rowcount - 1].Cells[k + offset + 3 + (rowCount - 1) * 16].Value = str_data.Substring(2 * k, 2);
            }
        }

        private void addrowtodgv()
        {
        }

        /// <summary>
        /// 解析dataGridView数据，封装包，并向电表发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            #region  函数变量定义
            /// <summary>
            /// 用来装载全部数据包地址列表，计算MD5时用到
            /// </summary>
            ArrayList arrayLstAddress;
            /// <summary>
            /// 用来装载全部数据包列表
            /// </summary>
            string[] strFrames;
            /// <summary>
            /// dgvImageData里的数据
            /// </summary>
            string celldata;
            /// <summary>
            /// 封装包头，生产要发送的数据
            /// </summary>
            string str;
            /// <summary>
            /// 地址寄存器
            /// </summary>
            int param;
            /// <summary>
            /// write的返回结果
            /// </summary>
            bool writeResult;
            /// <summary>
            /// 错误次数
            /// </summary>
            int errNumForWhileBreak;
            /// <summary>
            /// 设置起始寄存器地址
            /// </summary>
            int startIndex;
            #endregion

            // A new run clears any earlier Stop. This handler runs on the UI thread, so a Stop
            // click is only handled during the Application.DoEvents calls below.
            bStop = false;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Serial settings come from sys.cfg. The defaults are COM1, 1200 baud, and 200 and
            // 1500 for the protocol's sleeping and waiting times.
            string COM = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loopnums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            
            // Each reconnect below repeats exactly this setup on a new Protocol object, so a
            // change to the connection settings must be made in every copy.
            global::Protocol.Protocol ptl = new global::Protocol.Protocol(3);
            ptl.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string password = ini.ReadStrValue("Config", "Password", "");

            ptl.SetCom(COM, BaudRate);
            // The primary and meter addresses are padded to at least two characters, so "5"
            // becomes "05" and "17" stays as it is.
            ptl.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            ptl.Password = password;
            ptl.EK = null;
            ptl.SleeppingTime = SleeppingTime;
            ptl.WaittingTime = WaittingTime;

            string errCode = "";

            // The outer finally resets the meter, closes the port, restores the cursor and
            // re-enables the write button after any return in any step.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Disabled so a click handled during a DoEvents call cannot start a second upgrade
                // inside this one.
                btnWriteMeter.Enabled = false;

                #region 握手
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake returns before the inner try, while the Open button is still
                // enabled.
                if (!ptl.ShakingHand(ref errCode))
                {
                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ptl.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(errCode));
                    return;
                }
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                string str_Rev_Data = string.Empty;
                // Open stays disabled while frames are built from the grid and sent. The inner
                // finally turns it back on.
                btnOpen.Enabled = false;

                try
                {
                    #region 成功握手后有许多步骤
                    progressBar1.Value = 0;
                    progressBar1.Maximum = 100;
                    bSendImage = false;

                    // No rows means no image has been loaded or the last load failed.
                    if (dgvImageData.Rows.Count == 0)
                    {
                        dlg.ErrorDlg(lang.GetLanguage("Error_LoadImgFile"));
                        return;
                    }

                    arrayLstAddress = new ArrayList();  //用来装载全部数据包地址列表，计算MD5时用到。
                    strFrames = new string[dgvImageData.Rows.Count];//用来装载全部数据包列表。
                    string tmp = string.Empty;          //装载临时数据。

                    #region 取出cell中的address和data
                    // Each frame is 8 address, 512 data and 4 CRC hex characters, which is 262
                    // bytes. arrayLstAddress gets the same 262 bytes in the same order, so the MD5
                    // in step five covers exactly what was sent.
                    for (int i = 0; i < strFrames.Length; i++)
                    {
                        strFrames[i] = dgvImageData.Rows[i].Cells["Address"].Value.ToString().PadLeft(8, '0');
                        arrayLstAddress.Add(Convert.ToByte(strFrames[i].Substring(0, 2), 16));
                        arrayLstAddress.Add(Convert.ToByte(strFrames[i].Substring(2, 2), 16));
                        arrayLstAddress.Add(Convert.ToByte(strFrames[i].Substring(4, 2), 16));
                        arrayLstAddress.Add(Convert.ToByte(strFrames[i].Substring(6, 2), 16));

                        for (int j = 0; j < 256; j++)
                        {
                            // Every byte cell must hold a value here. paidFFandcrc ensures this by
                            // filling empty cells with FF after a load.
                            tmp = dgvImageData.Rows[i].Cells[j.ToString("X").PadLeft(2, '0')].Value.ToString();
                            strFrames[i] += tmp;
                            arrayLstAddress.Add(Convert.ToByte(tmp, 16));
                        }

                        tmp = dgvImageData.Rows[i].Cells["CRC"].Value.ToString().PadLeft(4, '0');
                        // The CRC is swapped to low byte first in both the frame and the MD5
                        // input. For example "1A2B" becomes "2B1A".
                        tmp = tmp.Substring(2, 2) + tmp.Substring(0, 2);
                        strFrames[i] += tmp;
                        arrayLstAddress.Add(Convert.ToByte(tmp.Substring(0, 2), 16));
                        arrayLstAddress.Add(Convert.ToByte(tmp.Substring(2, 2), 16));
                    }
                    #endregion

                    #region 进入升级固定流程
                    // startStatus chooses which steps run. It stays Init unless the user accepts
                    // resuming an earlier run.
                    ComStatue startStatus = ComStatue.Init;     //本次从哪一步开始
                    // cStatus keeps the stage reached by an earlier click. It returns to Init on
                    // load, on completion, on a meter status of 00 or 04 in step five, and when
                    // the user declines here.
                    if (cStatus != ComStatue.Init)
                    {
                        if (MessageBox.Show("Last task still in progressing.\r\nAre you sure to continue from last upgrade point?\r\nSelect \"Yes\" to continue.", "make sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            // With Yes, a resumable stage becomes the start point. The one
                            // remaining value, ReadMD5, restarts from the beginning instead.
                            switch (cStatus)
                            {
                                case ComStatue.SendBag:
                                case ComStatue.CheckBag:
                                case ComStatue.ActiveMD5:
                                case ComStatue.ActiveImage:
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

                    #region 第一步，初始化开始
                    // Step one runs only on a fresh start, never on resume.
                    if (startStatus == ComStatue.Init)
                    {
                        ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Initialize"));
                        // The data ends with the image size as eight hex digits. tbSize holds rows
                        // × 262 in decimal, so 30 rows give 7860, which is sent as "00001EB4".
                        str = "0202090A" + "484C594444534432383506" + Convert.ToInt32(tbSize.Text).ToString("X").PadLeft(8, '0');
                        ptl.WriteData = str;
                        ptl.MeterCmd = "001200002C0000FF01";
                        ptl.WriteOrAction = 2;
                        writeResult = ptl.Write();
                        if (!writeResult)
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        else
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        }

                        ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_CheckInit"));
                        ptl.MeterCmd = "001200002C0000FF0600";
                        // The second reply byte, characters 2 and 3, must be "01" or the step
                        // fails.
                        str_Rev_Data = ptl.Read();
                        if (str_Rev_Data == "" || str_Rev_Data == null)
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }

                        Application.DoEvents();

                        if (str_Rev_Data.Substring(2, 2) != "01")
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }

                        ptl.MeterCmd = "001200002C0000FF0300";
                        // This is the same read that step three parses as the received-block bit
                        // string.
                        str_Rev_Data = ptl.Read();
                        if (str_Rev_Data == "" || str_Rev_Data == null)
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }

                        // Every character after the first eight must be 'f' in either case, or the
                        // meter type is rejected.
                        if (!str_Rev_Data.Substring(8).ToLower().Equals("f".PadLeft(str_Rev_Data.Length - 8, 'f')))
                        {
                            dlg.ErrorDlg(lang.GetLanguage("SelectMeterTypeError"));
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + ": " + lang.GetLanguage("SelectMeterTypeError") + "\r");
                            return;
                        }

                        ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        Application.DoEvents();
                    }
                    #endregion

                    #region 第二步，传送数据包开始
                    // Runs on a fresh start or when resuming at SendBag.
                    if (startStatus <= ComStatue.SendBag)
                    {
                        ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Upgrading"));
                        progressBar1.Value = 0;
                        progressBar1.Maximum = dgvImageData.Rows.Count + 1;
                        startIndex = 0;

                        if (cStatus == ComStatue.SendBag)
                        {
                            // A resumed send starts at iHaveSendBag, which is the last block that
                            // succeeded, so that block is sent once more.
                            startIndex = iHaveSendBag;
                        }
                        // Set before the first block, so a Stop or failure from here on offers to
                        // resume at this step.
                        cStatus = ComStatue.SendBag;
                        bSendImage = true;

                        errNumForWhileBreak = 0;    //初始化错误次数

                        for (int i = startIndex; i < strFrames.Length; i++)
                        {
                            if (bStop)
                            {
                                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                                return;
                            }
                            celldata = strFrames[i];

                            param = i;
                            // Prefixes the block number as eight hex digits, for example block 10
                            // gives "0000000A", ahead of the frame's address, data and CRC.
                            celldata = "020206" + param.ToString("X").PadLeft(8, '0') + "09820106" + celldata;
                            ptl.WriteData = celldata;
                            ptl.MeterCmd = "001200002C0000FF0201";

                            writeResult = ptl.DlmsActionUpgrade();

                            if (!writeResult)
                            {
                                // On a failure the session is rebuilt and handshaken again. On the
                                // first consecutive failure i-- makes the loop retry the same
                                // block. On the second it moves on and leaves that block for the
                                // gap check in step three. A third consecutive failure aborts the
                                // run.
                                if (errNumForWhileBreak < 2)
                                {
                                    ptl.ResetMeter();
                                    ptl.CloseCom();
                                    ptl = new global::Protocol.Protocol(3);
                                    ptl.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                                    ptl.SetCom(COM, BaudRate);
                                    ptl.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
                                    ptl.Password = password;
                                    ptl.EK = null;
                                    ptl.SleeppingTime = SleeppingTime;
                                    ptl.WaittingTime = WaittingTime;
                                    if (!ptl.ShakingHand(ref errCode))
                                    {
                                        ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ptl.ReturnErrorInfo + ")" + "\r");
                                        dlg.ErrorDlg(lang.GetLanguage(errCode));
                                        return;
                                    }
                                    if (errNumForWhileBreak == 0)
                                        i--;
                                    errNumForWhileBreak++;
                                    continue;
                                }
                                else
                                {
                                    bSendImage = false;
                                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                    return;
                                }
                            }

                            // Records block i as the last success for resuming, and clears the
                            // consecutive-failure count.
                            iHaveSendBag = i;
                            errNumForWhileBreak = 0;    //成功后清掉错误次数

                            // Maximum is rows + 1, so the largest index, rows − 1, stays inside
                            // the bar's range.
                            progressBar1.Value = i;
                            Application.DoEvents();
                        }
                        // With bSendImage false, CommIsDoing ticks the bar again while step five
                        // waits for the meter.
                        bSendImage = false;
                        ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        // The session is closed and reopened before the bit string is read in step
                        // three.
                        ptl.ResetMeter();
                        ptl.CloseCom();
                        ptl = new global::Protocol.Protocol(3);
                        ptl.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                        ptl.SetCom(COM, BaudRate);
                        ptl.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
                        ptl.Password = password;
                        ptl.EK = null;
                        ptl.SleeppingTime = SleeppingTime;
                        ptl.WaittingTime = WaittingTime;
                        if (!ptl.ShakingHand(ref errCode))
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ptl.ReturnErrorInfo + ")" + "\r");
                            dlg.ErrorDlg(lang.GetLanguage(errCode));
                            return;
                        }
                    }
                    #endregion

                    #region 第三步，检查包是否收齐，补发漏掉的包
                    if (startStatus <= ComStatue.CheckBag)
                    {
                        // Setting the stage first means a failure here offers to resume at the gap
                        // check.
                        cStatus = ComStatue.CheckBag;
                        // The second pass reads the bit string again after the first pass's
                        // resends, and resends any blocks still missing.
                        for (int pass = 0; pass < 2; pass++)
                        {
                            errNumForWhileBreak = 0;
                            // The loop ends with a break after one successful read and resend
                            // round, or with a return.
                            while (true)
                            {
                                ptl.MeterCmd = "001200002C0000FF0300";
                                str_Rev_Data = ptl.Read();
                                if (str_Rev_Data == "" || str_Rev_Data == null)
                                {
                                    ptl.ResetMeter();
                                    ptl.CloseCom();
                                    ptl = new global::Protocol.Protocol(3);
                                    ptl.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                                    ptl.SetCom(COM, BaudRate);
                                    ptl.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
                                    ptl.Password = password;
                                    ptl.EK = null;
                                    ptl.SleeppingTime = SleeppingTime;
                                    ptl.WaittingTime = WaittingTime;
                                    if (!ptl.ShakingHand(ref errCode))
                                    {
                                        ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ptl.ReturnErrorInfo + ")" + "\r");
                                        dlg.ErrorDlg(lang.GetLanguage(errCode));
                                        return;
                                    }
                                    // An empty reply reconnects and reads again. That allows three
                                    // reads per pass in total before the step fails.
                                    if (errNumForWhileBreak < 2)
                                    {
                                        errNumForWhileBreak++;
                                        continue;       //如果是空的，重新读取，最多2次
                                    }
                                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                                    return;
                                }
                                errNumForWhileBreak = 0;
                                Application.DoEvents();

                                // Turns the hex reply into bytes. Byte 0 is not used here.
                                byte[] bagBits = new byte[str_Rev_Data.Length / 2];
                                for (int k = 0; k < bagBits.Length; k++)
                                {
                                    bagBits[k] = Convert.ToByte(str_Rev_Data.Substring(k * 2, 2), 16);
                                }

                                //解析位串长度，即表计记录的包数
                                string sBagCount = string.Empty;
                                int bitStart = 0;
                                // The reply's second byte is the bit count, which is the number of
                                // blocks the meter expects. Short form is below 0x80 and the bits
                                // start at index 2. Example: 0x1E means 30 blocks. Long form is
                                // 0x80 + n length bytes. The bits are taken from index 2 + n, which
                                // is where they start after the length bytes. Example: 82 01
                                // 2C means 300 blocks.
                                if (bagBits[1] < 0x80)
                                {
                                    sBagCount = Convert.ToString(bagBits[1], 16).PadLeft(2, '0');
                                    bitStart = 2;
                                }
                                else
                                {
                                    int lenBytes = bagBits[1] - 0x80;
                                    for (int k = 0; k < lenBytes; k++)
                                    {
                                        sBagCount += Convert.ToString(bagBits[2 + k], 16).PadLeft(2, '0');
                                    }
                                    bitStart = 2 + lenBytes;
                                }
                                int bagCount = Convert.ToInt32(sBagCount, 16);
                                // The meter's block count must equal the number of frames loaded,
                                // or the upgrade stops.
                                if (bagCount != strFrames.Length)
                                {
                                    dlg.ErrorDlg("firmware error!");
                                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                                    return;
                                }

                                //遍历每个包，未收到的包重新发送
                                for (int k = bitStart; k < bagBits.Length; k++)
                                {
                                    // Bits are read most significant first. Bit 0 of the byte at
                                    // bitStart is block 0.
                                    for (int bit = 0; bit < 8; bit++)
                                    {
                                        int bagNo = (k - bitStart) * 8 + bit;
                                        // Padding bits past the last block are ignored.
                                        if (bagNo >= bagCount)
                                            continue;

                                        byte bitMask = getBit(bit);
                                        // A clear bit means the block is missing. Example: 0xBF at
                                        // bitStart has the 0x40 bit clear, so block 1 is resent.
                                        if ((bitMask & bagBits[k]) != bitMask)
                                        {
                                            celldata = "020206" + bagNo.ToString("X").PadLeft(8, '0') + "09820106" + strFrames[bagNo];
                                            ptl.WriteData = celldata;
                                            ptl.MeterCmd = "001200002C0000FF0201";
                                            // Up to two attempts per missing block, without
                                            // reconnecting between them.
                                            for (int n = 0; n < 2; n++)
                                            {
                                                writeResult = ptl.DlmsActionUpgrade();
                                                Application.DoEvents();
                                                if (writeResult)
                                                    break;
                                            }
                                        }
                                    }
                                }
                                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                                break;
                            }
                        }
                    }
                    #endregion

                    #region 第四步，通知电表校验固件
                    // Step four runs for every start up to ActiveMD5.
                    if (startStatus <= ComStatue.ActiveMD5)
                    {
                        ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveMD5"));
                        cStatus = ComStatue.ActiveMD5;
                        ptl.WriteData = "0F00";
                        ptl.MeterCmd = "001200002C0000FF03";
                        ptl.WriteOrAction = 2;
                        writeResult = ptl.Write();
                        //这两种返回也视为成功
                        if (!writeResult && ptl.ReturnErrorInfo != "Temporary failure!" && ptl.ReturnErrorInfo != "Index was outside the bounds of the array.")
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        Application.DoEvents();
                    }
                    #endregion

                    #region 第五步读取电表MD5，与文件MD5进行核对，一致升级有效
                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_WaitMD5"));
                    // Set before polling. A Stop or an MD5 mismatch leaves the stage here, so the
                    // next click can resume at step five, skipping steps one to four. This step
                    // runs for every start.
                    cStatus = ComStatue.ActiveImage;

                    byte[] bytesToBeHashed2;
                    MD5CryptoServiceProvider md5CryptoServiceProvider2;
                    // Hashes the concatenated 262-byte frames. Hash then holds the 16-byte digest
                    // used below.
                    bytesToBeHashed2 = (byte[])arrayLstAddress.ToArray(typeof(byte));
                    md5CryptoServiceProvider2 = new MD5CryptoServiceProvider();
                    md5CryptoServiceProvider2.ComputeHash(bytesToBeHashed2);

                    errNumForWhileBreak = 0;
                    while (true)
                    {
                        if (bStop)
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, "Stopped.\r");
                            return;
                        }
                        ptl.MeterCmd = "001200002C0000FF0600";
                        str_Rev_Data = ptl.Read();
                        if (str_Rev_Data == "" || str_Rev_Data == null)
                        {
                            ptl.ResetMeter();
                            ptl.CloseCom();
                            ptl = new global::Protocol.Protocol(3);
                            ptl.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
                            ptl.SetCom(COM, BaudRate);
                            ptl.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
                            ptl.Password = password;
                            ptl.EK = null;
                            ptl.SleeppingTime = SleeppingTime;
                            ptl.WaittingTime = WaittingTime;
                            if (!ptl.ShakingHand(ref errCode))
                            {
                                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + ptl.ReturnErrorInfo + ")" + "\r");
                                dlg.ErrorDlg(lang.GetLanguage(errCode));
                                return;
                            }
                            if (errNumForWhileBreak < 2)
                            {
                                errNumForWhileBreak++;
                                continue;
                            }
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure"));
                            return;
                        }
                        errNumForWhileBreak = 0;
                        Application.DoEvents();
                        // Substring(2) is everything after the first byte, so only a
                        // four-character reply ending "03" counts as ready. "00" or "04" aborts
                        // and resets the stage. Any other reply waits about two seconds and polls
                        // again, with no limit on the number of polls.
                        if (str_Rev_Data.Substring(2) == "03")
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            break;
                        }
                        if (str_Rev_Data.Substring(2) == "00" || str_Rev_Data.Substring(2) == "04")
                        {
                            cStatus = ComStatue.Init;
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                            return;
                        }
                        // Ticks the bar between the sleeps so the wait shows activity.
                        CommIsDoing();
                        Thread.Sleep(1000);
                        CommIsDoing();
                        Thread.Sleep(1000);
                        CommIsDoing();
                    }

                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ReadingMD5"));
                    bool md5Checked = false;
                    // Up to two reads. The last 32 hex characters are taken as the 16-byte digest
                    // and any prefix is ignored.
                    for (int i = 0; i < 2; i++)
                    {
                        ptl.MeterCmd = "001200002C0000FF0700";
                        str_Rev_Data = ptl.Read();
                        Application.DoEvents();
                        if (str_Rev_Data != "")
                        {
                            byte[] m_bReadMD5 = new byte[16];
                            for (int k = 0; k < 16; k++)
                            {
                                m_bReadMD5[k] = Convert.ToByte(str_Rev_Data.Substring(str_Rev_Data.Length - 32 + 2 * k, 2), 16);
                            }

                            if (!BytesEquals(md5CryptoServiceProvider2.Hash, m_bReadMD5))//MD5码不一致则升级失败
                            {
                                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                                return;
                            }
                            md5Checked = true;
                            break;
                        }
                    }

                    // If neither read returned a reply, the step fails.
                    if (!md5Checked)
                    {
                        ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        return;
                    }

                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    #endregion

                    #region 第六步通知电表激活程序段
                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_ActiveFirmware"));
                    // Up to two activation attempts. If both fail, that is only logged, and the
                    // run still reports finish.
                    for (int i = 0; i < 2; i++)
                    {
                        ptl.WriteData = "0F00";
                        ptl.MeterCmd = "001200002C0000FF04";
                        ptl.WriteOrAction = 2;
                        writeResult = ptl.Write();
                        if (writeResult)
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            break;
                        }
                        else
                        {
                            ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "\r");
                        }
                    }
                    #endregion

                    // The stage returns to Init once the run gets past activation, so the next
                    // click starts fresh.
                    cStatus = ComStatue.Init;
                    Application.DoEvents();

                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_Finish") + "\r");

                    #endregion //end 进入升级固定流程
                    #endregion
                }
                finally
                {
                    #region 完了整理台面
                    // Runs on every return after the handshake, resetting the bar and re-enabling
                    // Open.
                    progressBar1.Value = 0;
                    btnOpen.Enabled = true;
                    #endregion
                }
            }
            finally
            {
                // Closes the meter session on every exit from the handler.
                ptl.ResetMeter();
                ptl.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        #region 不需要在动的函数
        /// <summary>
        /// Joins the bytes as two-digit uppercase hex. For example {0x0A, 0xFF} gives "0AFF".
        /// </summary>
        public string Byte2String(byte[] byteArray)
        {
            string sOuputMsg = "";
            for (int i = 0; i < byteArray.Length; i++)
            {
                sOuputMsg += byteArray[i].ToString("X2");
            }
            return sOuputMsg;
        }

        /// <summary>
        /// 返回对应列的Bit值
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        private byte getBit(int col)
        {
            // Maps a bit position counted from the most significant bit to its mask, so 0 gives
            // 0x80 and 7 gives 0x01. Any other position gives 0.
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
        /// 进度条显示用，由于进度条可能设置maximum为0，这样的话markquee的方法就无法使用，写的简单点就方便消失。
        /// </summary>
        private void CommIsDoingImport()
        {
            // Only ticks while no image is being sent. When value + 1 reaches Maximum it wraps to
            // 0 first. With Maximum 500, values run 1 to 499 and then wrap back to 1.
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
        /// 样式写的比较简单
        /// </summary>
        private void CommIsDoing()
        {
            // Same wrapping tick as CommIsDoingImport. It is used while step five polls the meter.
            if (!bSendImage)
            {
                if (progressBar1.Value + 1 == progressBar1.Maximum)
                {
                    progressBar1.Value = 0;
                }
                progressBar1.Value++;
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // Only .HEX files are offered. Cancel leaves the grid and the path unchanged.
                OpenFileDialog OpenFile = new OpenFileDialog();
                OpenFile.Title = lang.GetLanguage("FirmwareUpgrade");
                OpenFile.Filter = "(*.HEX)|*.HEX";
                if (OpenFile.ShowDialog() == DialogResult.OK)
                {
                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("State_LoadImgFile"));
                    tbPath.Text = OpenFile.FileName;

                    // Old rows are cleared first so readfile's first-row check sees an empty grid.
                    dgvImageData.Rows.Clear();

                    // The designer adds three columns, so three or fewer means the 256 byte
                    // columns and the CRC column are still missing. Later loads reuse the existing
                    // columns.
                    if (dgvImageData.Columns.Count <= 3)
                    {
                        progressBar1.Value = 0;
                        progressBar1.Maximum = 0X100;
                        for (int i = 0; i < 0X100; i++)
                        {
                            // The names "00" to "FF" are the keys every cell lookup in this class
                            // uses.
                            string colName = i.ToString("X").PadLeft(2, '0');
                            dgvImageData.Columns.Add(colName, colName);
                            dgvImageData.Columns[colName].SortMode = DataGridViewColumnSortMode.NotSortable;
                            CommIsDoingImport();
                        }
                        dgvImageData.Columns.Add("CRC", "CRC");
                        dgvImageData.Columns["CRC"].SortMode = DataGridViewColumnSortMode.NotSortable;
                    }

                    this.Refresh();

                    if (!readfile(OpenFile.FileName))
                    {
                        // A failed read leaves partly filled rows, so they are cleared here.
                        dgvImageData.Rows.Clear();
                        ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Failed!"));
                        return;
                    }

                    this.Refresh();

                    // Padding and CRCs must be done before the size is computed and before any
                    // write.
                    paidFFandcrc();


                    // 4 address, 256 data and 2 CRC bytes per row. For example 30 rows give 7860.
                    tbSize.Text = Convert.ToString(dgvImageData.Rows.Count * (4 + 256 + 2));

                    progressBar1.Value = 0;
                    ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success"));
                }
            }
            catch (Exception ex)
            {
                // Any exception clears the rows, so the write step finds no image loaded.
                if (dgvImageData.Rows.Count > 0) dgvImageData.Rows.Clear();
                ((PRIRALIO_SELTEVIA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + ex.Message.ToString());
                return;
            }
        }
        #endregion

        /// <summary>
        /// Only sets the flag. The upgrade stops at its next check, in the send loop or the MD5
        /// wait.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            bStop = true;
        }
        
    }
}
