/*
 * Lets a user read, write, save and import a meter's display settings, such as the energy digit
 * format, scroll time, backlight and key-display times, through a DLMS protocol object on a serial
 * port. The read and write handlers each load port and meter settings from sys.cfg and perform a
 * handshake. They then step through nine fixed items, each gated by its checkbox: the item's CmdID
 * selects a Command_DLMS row whose ClassID, OBIS and Attribute form the command, and one value
 * moves between the meter and one control. The stop flag is cleared when an operation starts and
 * is tested before every step. Tree and grid helpers turn a display-list reply into grid rows and
 * tree checks via the DisplayItems table, and turn the grid back into a joined hex string.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Protocol;
using IniFiles;
using Database;

namespace PRIRALIO.JALDERA
{
    public class DisplayConfig : UserControl
    {
       
        /// <summary>
        /// Used only to reach WriteLogInRichedit, which takes a colour and a text: black for
        /// progress and red for failures.
        /// </summary>
        private Form main;
        private Button btnWriteMeter;
        private Panel panel1;
        private GroupBox gbAll;
        private CheckBox ckAll;
        private Panel panel2;
        private Button btnReadMeter;
        private Label label1;
        private NumericUpDown numLXTime;
        private CheckBox ckLXTime;
        private ComboBox cbDigiNums;
        private CheckBox ckDigiNums;
        private Panel panel3;
        private Panel panel4;
        private Label lbUnit;
        private ComboBox cbUnit;
        private Label lbDisplaySample;
        private Label lbSample;
        private Button btnExportCfg;
        private Button btnImport;
        private Button btnSave;
        private ComboBox cmbTest;
        private CheckBox cbTest;
        private ComboBox cmbPower;
        private CheckBox cbPower;
        private ComboBox cmbCur;
        private CheckBox cbCur;
        private ComboBox cmbVol;
        private CheckBox cbVol;
        private CheckBox cbBackLightSpan;
        private CheckBox cbBackLight;
        private NumericUpDown NudBackLight;
        private Label label2;
        private DateTimePicker dtTimeTo;
        private DateTimePicker dtTimeFrom;
        private Label lbTo;
        private CheckBox cbKeyPress;
        private NumericUpDown nudKeyPress;
        private Label label3;
        /// <summary>
        /// Turns a key such as "Read" or "DlmsCmd501007" into display text; the same lookup also
        /// turns the handshake error code into a dialog message.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Used by the write loop to pack values; the command strings there are built with a local
        /// FormatData instead.
        /// </summary>
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared when read, write or export starts and tested at the top of each loop step; when
        /// it is set the handler returns, and that return still runs any finally block.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Source of the Command_DLMS rows that give each command's OBIS, class, attribute, scaler,
        /// unit and data type, and of the DisplayItems rows used for display lists.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private string MeterKind = "";
        private DataTable tabDislpayGroup = new DataTable();
        /// <summary>
        /// Designer container, released by Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// m must be a Main_JALDERA, since main is cast back to it for every log line. The flags
        /// set only whether the read and write buttons can be used.
        /// </summary>
        public DisplayConfig(Main_JALDERA m,bool canread,bool canwrite)
        {
            // Must come first, because it creates the buttons whose Enabled state is set below.
            this.InitializeComponent();
            this.main = m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// Runs when the control is first loaded: reads MeterKind from sys.cfg, applies translated
        /// texts, then picks starting list entries so that every combo holds a value before any
        /// read, write or save.
        /// </summary>
        private void DisplayConfig_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            // sys.cfg sits in the application's start folder; the read and write handlers rebuild
            // this same path.
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";

            // MeterKind is kept for the .dspf save and import check.
            MeterKind = iniFile.ReadStrValue("Config", "MeterKind", "");
            GetLocalLanguage();
       
            // Setting the index raises cbDigiNums_SelectedIndexChanged, so the sample label is
            // filled at load.
            cbDigiNums.SelectedIndex = 0;
            // cbUnit also fires the sample handler. When cbDigiNums was set just above, cbUnit had
            // no selection, so the sample read "XXXXXXXX " with an empty unit; setting index 0
            // here runs the handler again and gives "XXXXXXXX kWh".
            cbUnit.SelectedIndex = 0;

            // Index 0 is the "0" entry in each hidden decimal list; the write path sends that text
            // padded to "00".
            cmbCur.SelectedIndex = 0;
            cmbVol.SelectedIndex = 0;
            cmbPower.SelectedIndex = 0;

            // Index 1 is "Enable" in cmbTest's item list.
            cmbTest.SelectedIndex = 1;

        }

        /// <summary>
        /// Replaces designer texts with translated ones. The DlmsCmd keys end in the same numbers
        /// as the CmdIDs in the read and write loops, so each checkbox label names the command it
        /// gates.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("LCDDisplayConfig");//显示屏配置

            // This must follow the line above, since it copies the text just set.
            this.ckAll.Text = this.Text;//显示屏配置

            this.ckDigiNums.Text = lang.GetLanguage("DlmsCmd500015");//能量显示格式
            this.lbUnit.Text = lang.GetLanguage("Unit");//单位
            this.lbSample.Text = lang.GetLanguage("Sample");//示例
            this.ckLXTime.Text = lang.GetLanguage("DlmsCmd501007");//液晶轮显时间
            this.btnReadMeter.Text = lang.GetLanguage("Read");//抄表
            this.btnWriteMeter.Text = lang.GetLanguage("Write");//编程
            this.btnSave.Text = lang.GetLanguage("Save");//保存
            this.btnImport.Text = lang.GetLanguage("Import");//导入

            this.lbTo.Text = lang.GetLanguage("To");

            this.cbBackLight.Text = lang.GetLanguage("DlmsCmd501037");
            this.cbBackLightSpan.Text = lang.GetLanguage("DlmsCmd501038");
            this.cbKeyPress.Text = lang.GetLanguage("DlmsCmd501039");
        }

        /// <summary>
        /// Walks the whole tree but syncs only level-1 nodes. Column 2 holds the node Tag as the
        /// key and column 1 its text. A checked node is added once; an unchecked node removes its
        /// first matching row.
        /// </summary>
        private void RefreashGrid(TreeNodeCollection nodes, DataGridView grid)
        {

            foreach (TreeNode tn in nodes)
            {
                // Nodes at other levels are neither added nor removed, but their children are
                // still visited by the recursive call at the end of the loop.
                if (tn.Level == 1)
                {
                    if (tn.Checked)
                    {
                        bool exist = false;
                        foreach (DataGridViewRow row in grid.Rows)
                        {
                            // Tag and cell are compared as text, so a Tag stored in column 2 must
                            // print the same way. Every row needs a column 2 value, or ToString
                            // throws.
                            if (tn.Tag.ToString() == row.Cells[2].Value.ToString())
                            {
                                exist = true;
                                break;
                            }
                        }
                        if (!exist)
                        {
                            // The new row goes at the end; column 0 stays empty until ModifyIndex
                            // numbers the rows.
                            grid.Rows.Add();
                            int a = grid.Rows.Count - 1;
                            grid.Rows[a].Cells[2].Value = tn.Tag;
                            grid.Rows[a].Cells[1].Value = tn.Text;
                        }
                    }
                    else
                    {
                        // Only the first row with this Tag is removed. The add branch above never
                        // adds a second row for the same Tag.
                        foreach (DataGridViewRow row in grid.Rows)
                        {
                            if (tn.Tag.ToString() == row.Cells[2].Value.ToString())
                            {
                                // The break is required because the row collection changed inside
                                // the foreach.
                                grid.Rows.Remove(row);
                                break;
                            }
                        }
                    }
                }

                RefreashGrid(tn.Nodes, grid);
            }
        }

        /// <summary>
        /// Column 0 gets 1-based sequence numbers in current row order. Call it again after rows
        /// are added or removed.
        /// </summary>
        private void ModifyIndex(DataGridView gridDisplayItems)
        {
            int a = 1;
            // Numbers follow display position, so after a removal every row below shifts down by
            // one number.
            foreach (DataGridViewRow row in gridDisplayItems.Rows)
            {
                row.Cells[0].Value = a.ToString();
                a++;
            }//序号
        }

        /// <summary>
        /// currNode must have a parent. Each ancestor up to the root level gets the same state, and
        /// setting Checked raises the tree's check events again.
        /// </summary>
        private void setParentNodeCheckedState(TreeNode currNode, bool state)
        {
            TreeNode parentNode = currNode.Parent;
            parentNode.Checked = state; //父节点状态    
            // Stops once the parent is a root. For a level-2 node, the level-1 parent is set, then
            // the call repeats for that parent and sets the level-0 root, whose own Parent is
            // null.
            if (currNode.Parent.Parent != null)
            {
                setParentNodeCheckedState(currNode.Parent, state);
            }

        }

        /// <summary>
        /// Sets every descendant to state depth first, each child before its own children. A node
        /// without children is left as it is, and currNode itself is never changed.
        /// </summary>
        private void setChildNodeCheckedState(TreeNode currNode, bool state)
        {
            TreeNodeCollection childNodes = currNode.Nodes;
            if (childNodes.Count > 0)
            {
                foreach (TreeNode tn in childNodes)
                {
                    tn.Checked = state;
                    setChildNodeCheckedState(tn, state);
                }
            }
        }

        #region ReadMeter

        /// <summary>
        /// Reads the checked display settings from the meter into the controls. A handshake must
        /// succeed before any item is read, and each item is logged as started, then as success or
        /// failure.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string port = iniFile.ReadStrValue("COM", "COM", "COM1");   //获取串口号
            // Baud rate defaults to 1200; the sleep and wait times, 200 and 1500 by default, go to
            // the protocol object unchanged. These conversions run before the try, so a
            // non-numeric value throws out of the handler without a log line and without the
            // finally block.
            int band = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));    //获取通讯速率
            int sleeppingtime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint loop = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            // A fresh protocol object is made on every click; CloseCom in the finally block ends
            // its port use.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // The RS485 value must read True or False in any letter case, or Convert.ToBoolean
            // throws, also before the try.
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));//RS485通讯
            string MeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string password = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(port, band);
            // Addresses are padded to two characters, "1" becoming "01". PriAddr defaults to "17"
            // when sys.cfg lacks it.
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = password;
            protocol.EK = null;
            protocol.SleeppingTime = sleeppingtime;
            protocol.WaittingTime = waittingtime;
            string ret = "";
            FormatData format = new FormatData();
            try
            {
                // The button stays disabled for the whole exchange so that a second click cannot
                // start another read; the finally block re-enables it.
                Cursor = Cursors.WaitCursor;
                this.btnReadMeter.Enabled = false;
                //握手
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On failure ret holds a code that is passed through the language table to build
                // the error dialog text.
                if (!protocol.ShakingHand(ref ret))
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));

                    return;
                }
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string cmd = string.Empty;
                string CmdFormat = string.Empty;
                // The nine steps run in a fixed order, and the index i pairs each checkbox with
                // its CmdID here. The second switch maps the reply back by the same i, so both
                // switches must be edited together.
                for (int i = 0; i < 9; i++)
                {
                    // Keeps the form responsive between serial exchanges so the stop flag can be
                    // seen. It also lets other UI events run while the port is open.
                    Application.DoEvents();

                    // Returning here skips the remaining items but still passes through finally.
                    if (stop)
                        return;

            
                    // Reset on every pass; every case either sets it or skips the item with
                    // continue.
                    int CmdID = 0;
                    switch (i)
                    {
                        case 0:
                            {
                                if (!ckDigiNums.Checked)
                                    continue;
                                CmdID = 500015;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            }
                            break;
                        case 1:
                            {
                                if (!ckLXTime.Checked)
                                    continue;
                                CmdID = 501007;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckLXTime.Text + "......");
                            }
                            break;
                        case 2:
                            {
                                if (!cbVol.Checked)
                                    continue;
                                CmdID = 500099;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbVol.Text + "......");
                            }
                            break;
                        case 3:
                            {
                                if (!cbCur.Checked)
                                    continue;
                                CmdID = 500100;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbCur.Text + "......");
                            }
                            break;
                        case 4:
                            {
                                if (!cbPower.Checked)
                                    continue;
                                CmdID = 500101;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            }
                            break;
                        case 5:
                            {
                                if (!cbTest.Checked)
                                    continue;
                                CmdID = 500021;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            }
                            break;
                        case 6:
                            {
                                if (!cbBackLight.Checked)
                                    continue;
                                CmdID = 501037;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbBackLight.Text + "......");
                            }
                            break;
                        case 7:
                            {
                                if (!cbBackLightSpan.Checked)
                                    continue;
                                CmdID = 501038;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbBackLightSpan.Text + "......");
                            }
                            break;
                        case 8:
                            {
                                if (!cbKeyPress.Checked)
                                    continue;
                                CmdID = 501039;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbKeyPress.Text + "......");
                            }
                            break;
                    }
   


                    // CmdID is inserted as a plain number into the query text.
                    cmd = "Select * From Command_DLMS Where CmdID={0}";
                    cmd = string.Format(cmd, CmdID);
                    DataTable tab = database.GetTable(cmd);
                    if (tab.Rows.Count == 0)
                        continue;

                    string d = "";
                    int Scaler = 0;
                    // The stored OBIS is converted by OBISToString before being joined into the
                    // command; the converted text is reused for the scaler read below.
                    cmd = tab.Rows[0]["Obis"].ToString();
                    int CmdID_ = Convert.ToInt32(tab.Rows[0]["CmdID"].ToString());
                    cmd = format.OBISToString(cmd);
                    // The command is ClassID + OBIS string + Attribute, all from the Command_DLMS
                    // row. A CmdID with no row is skipped silently.
                    CmdFormat = tab.Rows[0]["ClassID"].ToString() + cmd + tab.Rows[0]["Attribute"].ToString();
                    // Convert.ToInt16 needs the scaler column to hold a whole number from -32768
                    // to 32767.
                    Scaler = Convert.ToInt16(tab.Rows[0]["scaler"].ToString());
                    d = tab.Rows[0]["DataUnits"].ToString();

                    //check load profile
                    string classid=tab.Rows[0]["ClassID"].ToString();
                    // For class 0003 or 0004 attribute 0200, attribute 0300 of the same object is
                    // read first. Its first two comma fields replace the table's scaler and unit.
                    // If that read fails the item is skipped before its value is read.
                    if ((classid == "0003" || classid == "0004") && tab.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        // Builds the same class and OBIS with attribute 0300 in place of 0200.
                        string SCReadCmd = tab.Rows[0]["ClassID"].ToString() + cmd + "0300";
                        protocol.MeterCmd = SCReadCmd;
                        // The same protocol object serves every exchange, so MeterCmd must be set
                        // before each Read.
                        cmd = protocol.Read();
                        if (cmd == "" || cmd == null)
                        {
                            ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                            continue;
                        }

                        cmd = format.GetDetailData_DLMS(cmd);
                        string[] man = cmd.Split(',');
                        // Field 0 is the scaler as a signed number. Field 1 is the unit code,
                        // which must fit a byte before GetDlmsUnit maps it.
                        Scaler = Convert.ToInt16(man[0]);
                        d = format.GetDlmsUnit(Convert.ToByte(man[1]));
                    }

                    protocol.MeterCmd = CmdFormat;
                    cmd = protocol.Read();
                    // An empty or null reply counts as failure: it is logged in red with the
                    // protocol's error text, and the item's control is left unchanged.
                    if (cmd == "" || cmd == null)
                    {
                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                        continue;
                    }

                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // Cases 0, 1, 6 and 8 decode the reply through GetDetailDataWithScalerAndUnit
                    // with the scaler found above. Cases 2 to 5 and 7 slice the raw reply text by
                    // position instead.
                    switch(i)
                    {
                        case 0:
                        {
                            // The value is decoded with the scaler and an empty unit, and
                            // Convert.ToByte needs the result to be a whole number from 0 to 255.
                            byte digi=Convert.ToByte(format.GetDetailDataWithScalerAndUnit(CmdID_, cmd, Scaler, ""));
                            // Bit 0x08 carries the unit, index 1 being MWh, and is removed before
                            // the digit count is read. The write path adds the same bit back, so
                            // the two must change together.
                            if ((digi & 0x08) == 0x08)
                            {
                                // Changing cbUnit raises the sample handler, so the sample label
                                // picks up the new unit before the digit list is set.
                                cbUnit.SelectedIndex = 1;
                                digi -= 0x08;
                            }
                            else
                                cbUnit.SelectedIndex = 0;
                            // Gives two uppercase hex digits, so 0x05 becomes "05" and the low
                            // digit is always character 1.
                            cmd = digi.ToString("X2");
                            // Only the low hex digit is used, and with bit 0x08 cleared it is
                            // always 0 to 7, so int.Parse never sees A to F. Example: 0x5B has
                            // 0x08 set, giving MWh and 0x53, then "53", "3" and "5+3". A text not
                            // in the list falls back to index 0.
                            string TstrDigitNum = (8 - int.Parse(cmd.Substring(1,1))).ToString() + "+" + cmd.Substring(1,1);
                            cbDigiNums.SelectedIndex = cbDigiNums.Items.IndexOf(TstrDigitNum) == -1 ? 0 : cbDigiNums.Items.IndexOf(TstrDigitNum);
                            break;
                        }
                        case 1:
                        {
                            // NumericUpDown throws when the value lies outside its range, 2 to 99
                            // here and 10 to 254 for the backlight and key times. The outer catch
                            // handles it.
                            numLXTime.Value = Convert.ToInt16(format.GetDetailDataWithScalerAndUnit(CmdID_, cmd, Scaler, ""));
                            break;
                        }
                        case 2:
                            // The two characters after the first two are parsed as decimal and
                            // used as the list index directly. A value beyond the list, 0 to 3
                            // here or 0 to 1 for cmbTest, throws. The outer catch then ends the
                            // whole read, not just this item.
                            cmbVol.SelectedIndex = int.Parse(cmd.Substring(2, 2));
                            break;
                        case 3:
                            cmbCur.SelectedIndex = int.Parse(cmd.Substring(2, 2));
                            break;
                        case 4:
                            cmbPower.SelectedIndex = int.Parse(cmd.Substring(2, 2));
                            break;
                        case 5:
                            cmbTest.SelectedIndex = int.Parse(cmd.Substring(2, 2));
                            break;
                        case 6:
                            NudBackLight.Value= Convert.ToInt16(format.GetDetailDataWithScalerAndUnit(CmdID_, cmd, Scaler, ""));
                            break;
                        case 7:
                            // The layout matches the write path's "0904"+HHmm+HHmm: the first four
                            // characters are skipped, then from-hour, from-minute, to-hour and
                            // to-minute follow. Example: "090418002300" gives 18:00 to 23:00. The
                            // fixed date equals the designer default; only hour and minute are
                            // used.
                            dtTimeFrom.Value = new DateTime(2017, 3, 10, int.Parse(cmd.Substring(4, 2)), int.Parse(cmd.Substring(6, 2)), 0);
                            dtTimeTo.Value = new DateTime(2017, 3, 10, int.Parse(cmd.Substring(8, 2)), int.Parse(cmd.Substring(10, 2)), 0);
                            break;
                        case 8:
                            nudKeyPress.Value = Convert.ToInt16(format.GetDetailDataWithScalerAndUnit(CmdID_, cmd, Scaler, ""));
                            break;
                    }


                }


            }
            catch (Exception ex)
            {
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, "\r\n" + ex.Message + "\r");
            }
            finally
            {
                // Runs even on the handshake-failure return and after an exception, so the meter
                // is reset and the port closed on every path.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Fills the grid and tree from a display-list reply. Each record whose OBIS is found in
        /// DisplayItems becomes one grid row, in reply order, and ticks its tree node; a record
        /// without a match is left out.
        /// </summary>
        private void ShowDislpayItems(string data, TreeView treeAllDisplayItems, DataGridView gridDisplayItems)
        {
            ClearAllChecked(treeAllDisplayItems.Nodes);
            // Only the rows are removed; the grid's columns stay.
            gridDisplayItems.Rows.Clear();

            // The first four characters are a header. Each 16-character record then holds four
            // skipped characters and six hex bytes, written as a dotted decimal OBIS. Example:
            // "0100010800FF" gives "1.0.1.8.0.255". A trailing partial record is dropped by the
            // integer division.
            string datas = data.Substring(4, data.Length - 4);
            // The array length is the number of whole records, so 35 characters after the header
            // give 2.
            string[] objs = new string[datas.Length / 16];
            for (int i = 0; i < objs.Length; i++)
            {
                string s = datas.Substring(i * 16, 16);
                s = s.Substring(4, 12);
                string obj = "";
                for (int j = 0; j < 6; j++)
                    obj += Convert.ToByte(s.Substring(2 * j, 2), 16).ToString() + ".";
                // Drops the trailing dot left by the loop.
                obj = obj.Substring(0, obj.Length - 1);
                objs[i] = obj;

                // The dotted text is quoted into the query and must equal DLMS_Obis character for
                // character.
                string b = "Select * From DisplayItems Where DLMS_Obis='{0}'";
                b = string.Format(b, obj);
                DataTable di = database.GetTable(b);
                if (di.Rows.Count != 0)
                {
                    // Item is the key shared with the tree: level-1 node Tags are compared against
                    // it, and GetDislpayDataString looks it up again as a number.
                    string a=di.Rows[0]["Item"].ToString();
                    gridDisplayItems.Rows.Add();
                    int c = gridDisplayItems.Rows.Count - 1;
                    gridDisplayItems.Rows[c].Cells[2].Value = a;
                    string str  = di.Rows[0]["Item"].ToString();
                    // The translation key is "DisplayItem" followed by the Item value, so Item 12
                    // uses "DisplayItem12".
                    str = lang.GetLanguage("DisplayItem" + str);
                    // Column 1 shows the IEC_L_Obis text, two spaces, then the translated name;
                    // column 0 is not filled here.
                    gridDisplayItems.Rows[c].Cells[1].Value = di.Rows[0]["IEC_L_Obis"].ToString() + "  " + str;

                    // Setting Checked inside raises the tree's check events, which are not
                    // suppressed here.
                    SetTreeItemsCheck(treeAllDisplayItems.Nodes, a);
                }

            }


        }

        /// <summary>
        /// The return ends only the search in this collection. Outer calls go on scanning their
        /// remaining siblings.
        /// </summary>
        private void SetTreeItemsCheck(TreeNodeCollection nodes, string tag)
        {
            foreach (TreeNode tn in nodes)
            {
                if (tn.Level == 1)
                {
                    // Every level-1 node needs a Tag, since ToString is called on it.
                    if (tn.Tag.ToString() == tag)
                    {
                        tn.Checked = true;
                        return;
                    }
                }

                SetTreeItemsCheck(tn.Nodes, tag);
            }
        }

        /// <summary>
        /// Clears every node at every depth before a new list is shown, so checks from an earlier
        /// read do not remain.
        /// </summary>
        private void ClearAllChecked(TreeNodeCollection nodes)
        {
            foreach (TreeNode tn in nodes)
            {
                // Each change raises the tree's check events, and a node is cleared before its
                // children.
                tn.Checked = false;

                ClearAllChecked(tn.Nodes);

            }
        }

        #endregion

        #region Write Meter


        /// <summary>
        /// Reverses ShowDislpayItems: each row gives "0906" plus six OBIS bytes in hex, 16
        /// characters, joined with "&amp;". Each row's Item must exist in DisplayItems. The grid
        /// must hold at least one row, or c stays empty and the trim throws.
        /// </summary>
        private string GetDislpayDataString(DataGridView gridDisplayItems)
        {
            string s = "";
            foreach (DataGridViewRow row in gridDisplayItems.Rows)
            {
                string item = row.Cells[2].Value.ToString();
                // The Item text must parse as a 16-bit integer; it is placed unquoted in the
                // query.
                string cmd = string.Format("Select * From DisplayItems Where Item={0}", Convert.ToInt16(item));
                DataTable tab = database.GetTable(cmd);
                string[] objs = tab.Rows[0]["DLMS_Obis"].ToString().Split('.');
                string h = "";
                for (int i = 0; i < objs.Length; i++)
                    h += Convert.ToByte(objs[i]).ToString("X2");
                h = "0906" + h;
                s += h;

            }

            string c = string.Empty;
            // Cuts the joined text back into 16-character pieces, which lines up with the rows
            // only when every OBIS has six parts.
            for (int i = 0; i < s.Length / 16; i++)
                c += s.Substring(i * 16, 16) + "&";

            // Removes the final "&", so two rows give 16 characters, "&", then 16 characters.
            c = c.Substring(0, c.Length - 1);
            return c;
        }

        /// <summary>
        /// Writes the checked settings to the meter, then writes the operator name from sys.cfg.
        /// Setup matches the read handler, but there is no catch: after the finally block resets
        /// the meter and closes the port, any exception leaves this handler.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Settings are read as in the read handler; a bad number or RS485 text throws here,
            // outside the try.
            string port = iniFile.ReadStrValue("COM", "COM", "COM1");   //获取串口号
            int band = Convert.ToInt32(iniFile.ReadStrValue("COM", "BaudRate", "1200"));    //获取通讯速率
            int sleeppingtime = Convert.ToInt32(iniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingtime = Convert.ToInt32(iniFile.ReadStrValue("COM", "WaittingTime",  "1500"));
            uint loop = Convert.ToUInt32(iniFile.ReadStrValue("Config", "LoopNums", "1"));

            stop = false;

            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(iniFile.ReadStrValue("COM", "RS485", "False"));//RS485通讯
            string MeterNo = iniFile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = iniFile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = iniFile.ReadStrValue("Config", "MeterAddr", "");
            string password = iniFile.ReadStrValue("Config", "Password", "");
            protocol.SetCom(port, band);
            protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            protocol.Password = password;
            protocol.EK = null;
            protocol.SleeppingTime = sleeppingtime;
            protocol.WaittingTime = waittingtime;
            string ret = "";
            FormatData format = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                //握手
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref ret))
                {
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");
                    dlg.ErrorDlg(lang.GetLanguage(ret));
                    return;
                }
                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string cmd = string.Empty;
                string CmdFormat = string.Empty;
                // Holds the text form of the current item's value. Every case that does not
                // continue sets it before it is used.
                string wc = string.Empty;
                for (int i = 0; i < 9; i++)
                {
                    // Lets queued UI events run between writes, so a stop request is seen at the
                    // next step.
                    Application.DoEvents();

                    if (stop)
                        return;

                    int CmdID = 0;
                    switch (i)
                    { 
                        case 0:
                            {
                                if (!ckDigiNums.Checked)
                                    continue;
                                CmdID = 500015;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text +"......");
                                // The combo text becomes a hex byte whose high digit is the
                                // integer digits and low digit the decimals. "6+2" gives "62",
                                // which is 0x62 = 98; MWh adds 0x08 to give 106. The decimal text
                                // of that byte is what gets packed.
                                byte b=Convert.ToByte(cbDigiNums.Text.Replace("+", ""), 16);
                                if (cbUnit.Text == "MWh")
                                    b += 0x08;
                                wc=b.ToString();
                            }
                            break;
                        case 1:
                            {
                                if (!ckLXTime.Checked)
                                    continue;
                                CmdID = 501007;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, ckLXTime.Text +"......");
                                wc = numLXTime.Text;
                            }
                            break;
                        case 2:
                            {
                                if (!cbVol.Checked)
                                    continue;
                                CmdID = 500099;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbVol.Text + "......");
                                // Pads to two digits, "3" becoming "03". The read path takes the
                                // same two characters back as the index.
                                wc = cmbVol.Text.PadLeft(2, '0');
                            }
                            break;
                        case 3:
                            {
                                if (!cbCur.Checked)
                                    continue;
                                CmdID = 500100;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbCur.Text + "......");
                                wc = cmbCur.Text.PadLeft(2, '0');
                            }
                            break;
                        case 4:
                            {
                                if (!cbPower.Checked)
                                    continue;
                                CmdID = 500101;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                                wc = cmbPower.Text.PadLeft(2, '0');
                            }
                            break;
                        case 5:
                            {
                                if (!cbTest.Checked)
                                    continue;
                                CmdID = 500021;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbTest.Text + "......");
                                // The index, not the text, is sent: "Disable" gives "00" and
                                // "Enable" gives "01".
                                wc = cmbTest.SelectedIndex.ToString().PadLeft(2, '0');
                            }
                            break;
                        case 6:
                            {
                                if (!cbBackLight.Checked)
                                    continue;
                                CmdID = 501037;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbBackLight.Text + "......");
                                wc = NudBackLight.Text;
                            }
                            break;
                        case 7:
                            {
                                if (!cbBackLightSpan.Checked)
                                    continue;
                                CmdID = 501038;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbBackLightSpan.Text + "......");
                                // Both times go as HHmm, four digits each, after a fixed
                                // four-character prefix. The read path takes characters 4 to 11 in
                                // this same order.
                                wc = "0904"+dtTimeFrom.Value.ToString("HHmm") + dtTimeTo.Value.ToString("HHmm");
                            }
                            break;
                        case 8:
                            {
                                if (!cbKeyPress.Checked)
                                    continue;
                                CmdID = 501039;
                                ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, cbKeyPress.Text + "......");
                                wc = nudKeyPress.Text;
                            }
                            break;
                    }
   


                    cmd = "Select * From Command_DLMS Where CmdID={0}";
                    cmd = string.Format(cmd, CmdID);
                    DataTable tab = database.GetTable(cmd);
                    if (tab.Rows.Count == 0)
                        continue;
                    // DataType must be a whole number; it tells PackDlmsFormatData how to encode
                    // wc.
                    int type = Convert.ToInt16(tab.Rows[0]["DataType"].ToString());
                    cmd = tab.Rows[0]["Obis"].ToString();
                    cmd = format.OBISToString(cmd);
                    CmdFormat = tab.Rows[0]["ClassID"].ToString() + cmd + tab.Rows[0]["Attribute"].ToString();

                    //write cmd
                    protocol.WriteOrAction = Convert.ToInt16(tab.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = CmdFormat;
                    // DataType from the table decides how the text value in wc is encoded. Numeric
                    // controls supply their display text, such as "5".
                    protocol.WriteData = this.format.PackDlmsFormatData(wc, type);
                    bool ret1 = protocol.Write();
                    // A failed write is logged and the loop goes on to the next item. Nothing is
                    // rolled back.
                    if (!ret1)
                    {
                        ((Main_JALDERA)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")" + "\r");

                    }
                    else
                    ((Main_JALDERA)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                }


                //oprator
                string oprator = iniFile.ReadStrValue("Config", "Operator", "");
                // The operator name is written as hex ASCII with data type 9 after the item loop.
                // This runs even when no item was checked or every write failed. Its result is not
                // logged.
                protocol.WriteOrAction = 1;
                // A fixed command of class 0001, OBIS 0.0.96.1.3.255 and attribute 0200, not
                // looked up in Command_DLMS.
                protocol.MeterCmd= "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                // AscToStrHex turns the operator text into hex before packing.
                protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(oprator), 9);
                bool ret2=protocol.Write();
            }
            finally
            {

                // As in the read handler, this runs on the handshake-failure and stop returns and
                // after exceptions.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }



        }

 
        #endregion

        /// <summary>
        /// Only the five visible options follow the master box. The hidden decimal and test
        /// checkboxes keep their own state.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            ckDigiNums.Checked = ckAll.Checked;
            ckLXTime.Checked = ckAll.Checked;
            cbBackLight.Checked = ckAll.Checked;
            cbBackLightSpan.Checked = ckAll.Checked;
            cbKeyPress.Checked = ckAll.Checked;
        }

        /// <summary>
        /// Builds a placeholder such as "XXXXXX.XX kWh" for "6+2", or "XXXXXXXX kWh" for "8+0". The
        /// text must keep the one-digit "n+m" shape, since characters 0 and 2 are parsed. cbUnit
        /// uses this handler too, so a unit change refreshes the sample.
        /// </summary>
        private void cbDigiNums_SelectedIndexChanged(object sender, EventArgs e)
        {
            // cbDigiNums must already hold a selection when cbUnit fires this handler, or
            // Substring throws; the load handler sets cbDigiNums before cbUnit.
            int i = Convert.ToByte(cbDigiNums.Text.Substring(0, 1));
            int d =Convert.ToByte(cbDigiNums.Text.Substring(2, 1));
            // "X".PadLeft(i, 'X') yields i X characters, so 8 gives "XXXXXXXX".
            string s = "X".PadLeft(i, 'X');
            if (d != 0)
            {
                s += "." + "X".PadLeft(d, 'X');
            }
            lbDisplaySample.Text = s + " " + cbUnit.Text; ;
        }

        private void treeAllDisplayItems3_AfterCheck(object sender, TreeViewEventArgs e)
        {
            
        }

        #region 导出配置文件
        /// <summary>
        /// Builds a list of write commands from the checked items and hands it to CfgFile.Save. No
        /// meter is contacted, and values are packed the way the write handler packs them.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            stop = false;
            FormatData format = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                // The first entry is the header; item lines follow in step order.
                ArrayList m_SchemeWriteCmds = new ArrayList();
                string cmd = string.Empty;
                string CmdFormat = string.Empty;
                string wc = string.Empty;
               
                // The file holds a "#"+title header, then one "#*command*packed data" line per
                // exported item. Only the energy format and scroll time give values here.
                m_SchemeWriteCmds.Add("#"+this.Text);
                for (int i = 0; i < 5; i++)
                {
                    Application.DoEvents();

                    if (stop)
                        return;

                    int CmdID = 0;
                    switch (i)
                    {
                        case 0:
                            {
                                if (!ckDigiNums.Checked)
                                    continue;
                                CmdID = 500015;
                                // Same encoding as the write path: "7+1" gives 0x71 = 113, or 121
                                // with MWh.
                                byte b = Convert.ToByte(cbDigiNums.Text.Replace("+", ""), 16);
                                if (cbUnit.Text == "MWh")
                                    b += 0x08;
                                wc = b.ToString();
                            }
                            break;
                        case 1:
                            {
                                if (!ckLXTime.Checked)
                                    continue;
                                CmdID = 501007;
                                wc = numLXTime.Text;
                            }
                            break;
                    }



                    cmd = "Select * From Command_DLMS Where CmdID={0}";
                    cmd = string.Format(cmd, CmdID);
                    DataTable tab = database.GetTable(cmd);
                    if (tab.Rows.Count == 0)
                        continue;
                    int type = Convert.ToInt16(tab.Rows[0]["DataType"].ToString());
                    cmd = tab.Rows[0]["Obis"].ToString();
                    cmd = format.OBISToString(cmd);
                    CmdFormat = tab.Rows[0]["ClassID"].ToString() + cmd + tab.Rows[0]["Attribute"].ToString();

                    // wc is overwritten with its packed form, so the plain value text is not kept.
                    wc = format.PackDlmsFormatData(wc, type);
                    m_SchemeWriteCmds.Add("#*" + CmdFormat + "*" + wc);
                }

                CfgFile cfgFile = new CfgFile();
                cfgFile.Save(m_SchemeWriteCmds);


            }
            finally
            {
                // Only the cursor is restored; an exception from the lookup, the packing or the
                // save still leaves the handler.
                Cursor = Cursors.Default;
            }
        }
        #endregion

        #region 保存 导入文件

        /// <summary>
        /// Stores the current energy format, unit and scroll time in a .dspf file through the
        /// IniFiles reader and writer, for btnImport_Click to load later.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Display configuration file(*.dspf)|*.dspf";
            // Cancelling the dialog writes nothing.
            if (sfd.ShowDialog() != DialogResult.OK)
                return;
            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();

            iniFile.IniFileName = sfd.FileName;
            iniFile.WriteStrValue("CONFIG", "MeterKind", MeterKind);
            // Saves list positions and the scroll time under CONFIG, tagged with MeterKind so that
            // import can check it.
            iniFile.WriteStrValue("CONFIG", "cbDigiNums", cbDigiNums.SelectedIndex.ToString());
            iniFile.WriteStrValue("CONFIG", "cbUnit", cbUnit.SelectedIndex.ToString());
            // Value is a decimal, so 5 is written as "5".
            iniFile.WriteStrValue("CONFIG", "numLXTime", numLXTime.Value.ToString());


            dlg.InfoDlg(lang.GetLanguage("SaveProjectOk"));//项目文件保存
        }

        /// <summary>
        /// Loads a .dspf file written by btnSave_Click back into the energy format, unit and scroll
        /// time controls.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            // This local dlg hides the MyDlg field, so the error message uses this.dlg.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Display configuration file(*.dspf)|*.dspf";
            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            IniFiles.IniFiles iniFile = new IniFiles.IniFiles();
            iniFile.IniFileName = dlg.FileName;
            string MeterKind1 = iniFile.ReadStrValue("CONFIG", "MeterKind", "");
            // A file saved for another MeterKind than sys.cfg's is refused before any control
            // changes.
            if (MeterKind1 != MeterKind)
            {
                this.dlg.ErrorDlg(lang.GetLanguage("MeterNotMatch"));
                return;
            }
            // Selected indices are stored, not texts, so the file depends on the combo item order
            // in InitializeComponent. numLXTime must lie within 2 to 99 or the assignment throws.
            cbDigiNums.SelectedIndex = Convert.ToByte(iniFile.ReadStrValue("CONFIG", "cbDigiNums", "0"));
            cbUnit.SelectedIndex = Convert.ToByte(iniFile.ReadStrValue("CONFIG", "cbUnit", "0"));
            numLXTime.Value = Convert.ToInt16(iniFile.ReadStrValue("CONFIG", "numLXTime", "0"));

        }

        #endregion

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then passes the call to
        /// UserControl, which disposes the child controls.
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
        /// cbUnit is disabled, so only reading or importing changes the unit. The read, write and
        /// import code maps values to item positions, so item order in these lists must stay
        /// unchanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnWriteMeter = new Button();
            this.panel1 = new Panel();
            this.gbAll = new GroupBox();
            this.panel4 = new Panel();
            this.panel3 = new Panel();
            this.dtTimeTo = new DateTimePicker();
            this.dtTimeFrom = new DateTimePicker();
            this.lbTo = new Label();
            this.cmbTest = new ComboBox();
            this.cbTest = new CheckBox();
            this.cmbPower = new ComboBox();
            this.cbPower = new CheckBox();
            this.cmbCur = new ComboBox();
            this.cbCur = new CheckBox();
            this.cmbVol = new ComboBox();
            this.cbVol = new CheckBox();
            this.lbDisplaySample = new Label();
            this.lbSample = new Label();
            this.lbUnit = new Label();
            this.cbUnit = new ComboBox();
            this.cbDigiNums = new ComboBox();
            this.ckDigiNums = new CheckBox();
            this.cbBackLightSpan = new CheckBox();
            this.cbBackLight = new CheckBox();
            this.cbKeyPress = new CheckBox();
            this.ckLXTime = new CheckBox();
            this.NudBackLight = new NumericUpDown();
            this.label2 = new Label();
            this.nudKeyPress = new NumericUpDown();
            this.label3 = new Label();
            this.numLXTime = new NumericUpDown();
            this.label1 = new Label();
            this.ckAll = new CheckBox();
            this.panel2 = new Panel();
            this.btnImport = new Button();
            this.btnSave = new Button();
            this.btnExportCfg = new Button();
            this.btnReadMeter = new Button();
            this.panel1.SuspendLayout();
            this.gbAll.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudBackLight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudKeyPress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLXTime)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnWriteMeter
            // 
            this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
            this.btnWriteMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new Point(134, 8);
            this.btnWriteMeter.Margin = new Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new Size(113, 37);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new EventHandler(this.btnWriteMeter_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(951, 771);
            this.panel1.TabIndex = 2;
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.panel4);
            this.gbAll.Controls.Add(this.panel3);
            this.gbAll.Controls.Add(this.ckAll);
            this.gbAll.Dock = DockStyle.Fill;
            this.gbAll.Location = new Point(0, 55);
            this.gbAll.Margin = new Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new Padding(3, 4, 3, 4);
            this.gbAll.Size = new Size(951, 716);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new Point(3, 526);
            this.panel4.Margin = new Padding(3, 4, 3, 4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(945, 186);
            this.panel4.TabIndex = 20;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dtTimeTo);
            this.panel3.Controls.Add(this.dtTimeFrom);
            this.panel3.Controls.Add(this.lbTo);
            this.panel3.Controls.Add(this.cmbTest);
            this.panel3.Controls.Add(this.cbTest);
            this.panel3.Controls.Add(this.cmbPower);
            this.panel3.Controls.Add(this.cbPower);
            this.panel3.Controls.Add(this.cmbCur);
            this.panel3.Controls.Add(this.cbCur);
            this.panel3.Controls.Add(this.cmbVol);
            this.panel3.Controls.Add(this.cbVol);
            this.panel3.Controls.Add(this.lbDisplaySample);
            this.panel3.Controls.Add(this.lbSample);
            this.panel3.Controls.Add(this.lbUnit);
            this.panel3.Controls.Add(this.cbUnit);
            this.panel3.Controls.Add(this.cbDigiNums);
            this.panel3.Controls.Add(this.ckDigiNums);
            this.panel3.Controls.Add(this.cbBackLightSpan);
            this.panel3.Controls.Add(this.cbBackLight);
            this.panel3.Controls.Add(this.cbKeyPress);
            this.panel3.Controls.Add(this.ckLXTime);
            this.panel3.Controls.Add(this.NudBackLight);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.nudKeyPress);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.numLXTime);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Dock = DockStyle.Top;
            this.panel3.Location = new Point(3, 20);
            this.panel3.Margin = new Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(945, 506);
            this.panel3.TabIndex = 19;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "    HH:mm";
            this.dtTimeTo.Format = DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new Point(432, 197);
            this.dtTimeTo.Margin = new Padding(3, 4, 3, 4);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.ShowUpDown = true;
            this.dtTimeTo.Size = new Size(100, 23);
            this.dtTimeTo.TabIndex = 132;
            this.dtTimeTo.Value = new DateTime(2017, 3, 10, 23, 0, 0, 0);
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "    HH:mm";
            this.dtTimeFrom.Format = DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new Point(269, 197);
            this.dtTimeFrom.Margin = new Padding(3, 4, 3, 4);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.ShowUpDown = true;
            this.dtTimeFrom.Size = new Size(100, 23);
            this.dtTimeFrom.TabIndex = 131;
            this.dtTimeFrom.Value = new DateTime(2017, 3, 10, 18, 0, 0, 0);
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new Point(384, 201);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new Size(20, 17);
            this.lbTo.TabIndex = 130;
            this.lbTo.Text = "到";
            // 
            // cmbTest
            // 
            this.cmbTest.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTest.FormattingEnabled = true;
            this.cmbTest.Items.AddRange(new object[] {
            "Disable",
            "Enable"});
            this.cmbTest.Location = new Point(300, 385);
            this.cmbTest.Margin = new Padding(3, 4, 3, 4);
            this.cmbTest.Name = "cmbTest";
            this.cmbTest.Size = new Size(128, 25);
            this.cmbTest.TabIndex = 30;
            this.cmbTest.Visible = false;
            // 
            // cbTest
            // 
            this.cbTest.AutoSize = true;
            this.cbTest.Location = new Point(88, 390);
            this.cbTest.Margin = new Padding(3, 4, 3, 4);
            this.cbTest.Name = "cbTest";
            this.cbTest.Size = new Size(136, 21);
            this.cbTest.TabIndex = 29;
            this.cbTest.Text = "Test Display Mode";
            this.cbTest.UseVisualStyleBackColor = true;
            this.cbTest.Visible = false;
            // 
            // cmbPower
            // 
            this.cmbPower.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPower.FormattingEnabled = true;
            this.cmbPower.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.cmbPower.Location = new Point(300, 341);
            this.cmbPower.Margin = new Padding(3, 4, 3, 4);
            this.cmbPower.Name = "cmbPower";
            this.cmbPower.Size = new Size(128, 25);
            this.cmbPower.TabIndex = 28;
            this.cmbPower.Visible = false;
            // 
            // cbPower
            // 
            this.cbPower.AutoSize = true;
            this.cbPower.Location = new Point(88, 346);
            this.cbPower.Margin = new Padding(3, 4, 3, 4);
            this.cbPower.Name = "cbPower";
            this.cbPower.Size = new Size(113, 21);
            this.cbPower.TabIndex = 27;
            this.cbPower.Text = "Power Decimal";
            this.cbPower.UseVisualStyleBackColor = true;
            this.cbPower.Visible = false;
            // 
            // cmbCur
            // 
            this.cmbCur.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbCur.FormattingEnabled = true;
            this.cmbCur.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.cmbCur.Location = new Point(300, 297);
            this.cmbCur.Margin = new Padding(3, 4, 3, 4);
            this.cmbCur.Name = "cmbCur";
            this.cmbCur.Size = new Size(128, 25);
            this.cmbCur.TabIndex = 26;
            this.cmbCur.Visible = false;
            // 
            // cbCur
            // 
            this.cbCur.AutoSize = true;
            this.cbCur.Location = new Point(88, 302);
            this.cbCur.Margin = new Padding(3, 4, 3, 4);
            this.cbCur.Name = "cbCur";
            this.cbCur.Size = new Size(120, 21);
            this.cbCur.TabIndex = 25;
            this.cbCur.Text = "Current Decimal";
            this.cbCur.UseVisualStyleBackColor = true;
            this.cbCur.Visible = false;
            // 
            // cmbVol
            // 
            this.cmbVol.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbVol.FormattingEnabled = true;
            this.cmbVol.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.cmbVol.Location = new Point(300, 253);
            this.cmbVol.Margin = new Padding(3, 4, 3, 4);
            this.cmbVol.Name = "cmbVol";
            this.cmbVol.Size = new Size(128, 25);
            this.cmbVol.TabIndex = 24;
            this.cmbVol.Visible = false;
            // 
            // cbVol
            // 
            this.cbVol.AutoSize = true;
            this.cbVol.Location = new Point(88, 258);
            this.cbVol.Margin = new Padding(3, 4, 3, 4);
            this.cbVol.Name = "cbVol";
            this.cbVol.Size = new Size(122, 21);
            this.cbVol.TabIndex = 23;
            this.cbVol.Text = "Voltage Decimal";
            this.cbVol.UseVisualStyleBackColor = true;
            this.cbVol.Visible = false;
            // 
            // lbDisplaySample
            // 
            this.lbDisplaySample.AutoSize = true;
            this.lbDisplaySample.Font = new Font("Consolas", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.lbDisplaySample.Location = new Point(594, 30);
            this.lbDisplaySample.Name = "lbDisplaySample";
            this.lbDisplaySample.Size = new Size(12, 12);
            this.lbDisplaySample.TabIndex = 22;
            this.lbDisplaySample.Text = "0";
            this.lbDisplaySample.Visible = false;
            // 
            // lbSample
            // 
            this.lbSample.AutoSize = true;
            this.lbSample.Font = new Font("Consolas", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.lbSample.Location = new Point(534, 30);
            this.lbSample.Name = "lbSample";
            this.lbSample.Size = new Size(54, 12);
            this.lbSample.TabIndex = 21;
            this.lbSample.Text = "Sample:";
            this.lbSample.Visible = false;
            // 
            // lbUnit
            // 
            this.lbUnit.AutoSize = true;
            this.lbUnit.Location = new Point(384, 27);
            this.lbUnit.Name = "lbUnit";
            this.lbUnit.Size = new Size(31, 17);
            this.lbUnit.TabIndex = 20;
            this.lbUnit.Text = "Unit";
            // 
            // cbUnit
            // 
            this.cbUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbUnit.Enabled = false;
            this.cbUnit.FormattingEnabled = true;
            this.cbUnit.Items.AddRange(new object[] {
            "kWh",
            "MWh"});
            this.cbUnit.Location = new Point(432, 23);
            this.cbUnit.Margin = new Padding(3, 4, 3, 4);
            this.cbUnit.Name = "cbUnit";
            this.cbUnit.Size = new Size(67, 25);
            this.cbUnit.TabIndex = 19;
            this.cbUnit.SelectedIndexChanged += new EventHandler(this.cbDigiNums_SelectedIndexChanged);
            // 
            // cbDigiNums
            // 
            this.cbDigiNums.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDigiNums.FormattingEnabled = true;
            this.cbDigiNums.Items.AddRange(new object[] {
            "8+0",
            "7+1",
            "6+2",
            "5+3"});
            this.cbDigiNums.Location = new Point(269, 23);
            this.cbDigiNums.Margin = new Padding(3, 4, 3, 4);
            this.cbDigiNums.Name = "cbDigiNums";
            this.cbDigiNums.Size = new Size(100, 25);
            this.cbDigiNums.TabIndex = 12;
            this.cbDigiNums.SelectedIndexChanged += new EventHandler(this.cbDigiNums_SelectedIndexChanged);
            // 
            // ckDigiNums
            // 
            this.ckDigiNums.AutoSize = true;
            this.ckDigiNums.Location = new Point(45, 26);
            this.ckDigiNums.Margin = new Padding(3, 4, 3, 4);
            this.ckDigiNums.Name = "ckDigiNums";
            this.ckDigiNums.Size = new Size(109, 21);
            this.ckDigiNums.TabIndex = 11;
            this.ckDigiNums.Text = "EnergyDisplay";
            this.ckDigiNums.UseVisualStyleBackColor = true;
            // 
            // cbBackLightSpan
            // 
            this.cbBackLightSpan.AutoSize = true;
            this.cbBackLightSpan.Location = new Point(45, 201);
            this.cbBackLightSpan.Margin = new Padding(3, 4, 3, 4);
            this.cbBackLightSpan.Name = "cbBackLightSpan";
            this.cbBackLightSpan.Size = new Size(111, 21);
            this.cbBackLightSpan.TabIndex = 13;
            this.cbBackLightSpan.Text = "背光长亮时间段";
            this.cbBackLightSpan.UseVisualStyleBackColor = true;
            // 
            // cbBackLight
            // 
            this.cbBackLight.AutoSize = true;
            this.cbBackLight.Location = new Point(45, 156);
            this.cbBackLight.Margin = new Padding(3, 4, 3, 4);
            this.cbBackLight.Name = "cbBackLight";
            this.cbBackLight.Size = new Size(75, 21);
            this.cbBackLight.TabIndex = 13;
            this.cbBackLight.Text = "背光时间";
            this.cbBackLight.UseVisualStyleBackColor = true;
            // 
            // cbKeyPress
            // 
            this.cbKeyPress.AutoSize = true;
            this.cbKeyPress.Location = new Point(45, 113);
            this.cbKeyPress.Margin = new Padding(3, 4, 3, 4);
            this.cbKeyPress.Name = "cbKeyPress";
            this.cbKeyPress.Size = new Size(75, 21);
            this.cbKeyPress.TabIndex = 13;
            this.cbKeyPress.Text = "键显时间";
            this.cbKeyPress.UseVisualStyleBackColor = true;
            // 
            // ckLXTime
            // 
            this.ckLXTime.AutoSize = true;
            this.ckLXTime.Location = new Point(45, 70);
            this.ckLXTime.Margin = new Padding(3, 4, 3, 4);
            this.ckLXTime.Name = "ckLXTime";
            this.ckLXTime.Size = new Size(75, 21);
            this.ckLXTime.TabIndex = 13;
            this.ckLXTime.Text = "轮显时间";
            this.ckLXTime.UseVisualStyleBackColor = true;
            // 
            // NudBackLight
            // 
            this.NudBackLight.Location = new Point(269, 153);
            this.NudBackLight.Margin = new Padding(3, 4, 3, 4);
            this.NudBackLight.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            this.NudBackLight.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.NudBackLight.Name = "NudBackLight";
            this.NudBackLight.Size = new Size(100, 23);
            this.NudBackLight.TabIndex = 14;
            this.NudBackLight.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(384, 157);
            this.label2.Name = "label2";
            this.label2.Size = new Size(31, 17);
            this.label2.TabIndex = 15;
            this.label2.Text = "Sec.";
            // 
            // nudKeyPress
            // 
            this.nudKeyPress.Location = new Point(269, 110);
            this.nudKeyPress.Margin = new Padding(3, 4, 3, 4);
            this.nudKeyPress.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            this.nudKeyPress.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudKeyPress.Name = "nudKeyPress";
            this.nudKeyPress.Size = new Size(100, 23);
            this.nudKeyPress.TabIndex = 14;
            this.nudKeyPress.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(384, 114);
            this.label3.Name = "label3";
            this.label3.Size = new Size(31, 17);
            this.label3.TabIndex = 15;
            this.label3.Text = "Sec.";
            // 
            // numLXTime
            // 
            this.numLXTime.Location = new Point(269, 67);
            this.numLXTime.Margin = new Padding(3, 4, 3, 4);
            this.numLXTime.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numLXTime.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.numLXTime.Name = "numLXTime";
            this.numLXTime.Size = new Size(100, 23);
            this.numLXTime.TabIndex = 14;
            this.numLXTime.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(384, 71);
            this.label1.Name = "label1";
            this.label1.Size = new Size(31, 17);
            this.label1.TabIndex = 15;
            this.label1.Text = "Sec.";
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new Font("Consolas", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.ckAll.ForeColor = Color.Blue;
            this.ckAll.Location = new Point(14, 4);
            this.ckAll.Margin = new Padding(3, 4, 3, 4);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new Size(87, 16);
            this.ckAll.TabIndex = 0;
            this.ckAll.Text = "checkBox1";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new EventHandler(this.ckAll_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnImport);
            this.panel2.Controls.Add(this.btnSave);
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Margin = new Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(951, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnImport
            // 
            this.btnImport.Image = global::PRIRALIO.Properties.Resources.Download;
            this.btnImport.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnImport.Location = new Point(258, 8);
            this.btnImport.Margin = new Padding(3, 4, 3, 4);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new Size(113, 37);
            this.btnImport.TabIndex = 42;
            this.btnImport.Text = "导 入";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Visible = false;
            this.btnImport.Click += new EventHandler(this.btnImport_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = global::PRIRALIO.Properties.Resources.png_0034;
            this.btnSave.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnSave.Location = new Point(378, 8);
            this.btnSave.Margin = new Padding(3, 4, 3, 4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(113, 37);
            this.btnSave.TabIndex = 41;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Visible = false;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new Point(498, 8);
            this.btnExportCfg.Margin = new Padding(3, 4, 3, 4);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new Size(113, 37);
            this.btnExportCfg.TabIndex = 40;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Visible = false;
            this.btnExportCfg.Click += new EventHandler(this.btnExportCfg_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new Point(14, 8);
            this.btnReadMeter.Margin = new Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new EventHandler(this.btnReadMeter_Click);
            // 
            // DisplayConfig
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "DisplayConfig";
            this.Size = new Size(951, 771);
            this.Load += new EventHandler(this.DisplayConfig_Load);
            this.panel1.ResumeLayout(false);
            this.gbAll.ResumeLayout(false);
            this.gbAll.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NudBackLight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudKeyPress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLXTime)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
