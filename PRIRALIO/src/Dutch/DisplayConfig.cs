/*
 * A WinForms panel that reads and writes LCD display settings of a meter over a DLMS serial link:
 * energy digit layout and unit, scroll time, backlight time and window, key display time, and four
 * hidden decimal and test options. Read and Write each load port and address settings from
 * sys.cfg, shake hands, then walk nine numbered slots. Each checked slot maps to a CmdID whose
 * Command_DLMS row gives the class, OBIS and attribute of the meter command. Read decodes replies
 * into the controls, and Write packs control values by the row's DataType. Save and Import keep a
 * subset in a .dspf INI file tagged with MeterKind, and Export hands packed commands to CfgFile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Database;
using Protocol;

namespace PRIRALIO.Dutch
{
    public partial class DisplayConfig : UserControl
    {
        /// <summary>
        /// Owning form, held as Form and cast to Main_Dutch wherever a line goes to the log pane;
        /// set once in the constructor.
        /// </summary>
        Form main = null;
        
        /// <summary>
        /// InitializeComponent must run first so the buttons exist; the two flags only enable or
        /// disable the Read and Write buttons.
        /// </summary>
        public DisplayConfig(Main_Dutch m,bool canread,bool canwrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
       
        /// <summary>
        /// Turns a text key into localized text for captions, log lines and dialogs.
        /// </summary>
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of each read and write; the slot loops return early when it is
        /// true, testing it after each Application.DoEvents call.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Shared by all methods for lookups in the Command_DLMS and DisplayItems tables.
        /// </summary>
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Meter kind read from sys.cfg on load; btnSave_Click writes it into .dspf files, and
        /// btnImport_Click refuses a file whose kind differs.
        /// </summary>
        string MeterKind = "";
        DataTable tabDislpayGroup = new DataTable();
        private void DisplayConfig_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // An absent key leaves MeterKind empty, so only files saved with an empty kind import.
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            GetLocalLanguage();
            // This assignment fires cbDigiNums_SelectedIndexChanged while cbUnit has no selection,
            // giving "XXXXXXXX "; the next line fires the same handler again and the sample
            // becomes "XXXXXXXX kWh".
            cbDigiNums.SelectedIndex = 0;
            cbUnit.SelectedIndex = 0;
            cmbCur.SelectedIndex = 0;
            cmbVol.SelectedIndex = 0;
            cmbPower.SelectedIndex = 0;
            // Index 1 is "Enable" in cmbTest's list.
            cmbTest.SelectedIndex = 1;
        }
        /// <summary>
        /// Replaces the designer captions with localized text; ckAll reuses the control's title as
        /// its caption.
        /// </summary>
        private void GetLocalLanguage()
        {
            
            this.Text = lang.GetLanguage("LCDDisplayConfig");
            ckAll.Text = this.Text;
            ckDigiNums.Text = lang.GetLanguage("DlmsCmd500015");
            lbUnit.Text = lang.GetLanguage("Unit");
            lbSample.Text = lang.GetLanguage("Sample");
            ckLXTime.Text = lang.GetLanguage("DlmsCmd501007");
            btnReadMeter.Text = lang.GetLanguage("Read");
            btnWriteMeter.Text = lang.GetLanguage("Write");
            btnSave.Text = lang.GetLanguage("Save");
            btnImport.Text = lang.GetLanguage("Import");
            lbTo.Text = lang.GetLanguage("To");
            cbBackLight.Text = lang.GetLanguage("DlmsCmd501037");
            cbBackLightSpan.Text = lang.GetLanguage("DlmsCmd501038");
            cbKeyPress.Text = lang.GetLanguage("DlmsCmd501039");
        }
        /// <summary>
        /// Makes the grid follow a check-box tree: only level-1 nodes count as items, matched to
        /// rows by comparing the node Tag with column 2. A checked node adds a row unless one with
        /// that tag exists, and an unchecked node removes its row. The call recurses into the
        /// children of every node, whatever its level.
        /// </summary>
        private void RefreashGrid(TreeNodeCollection nodes, DataGridView grid)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Level == 1)
                {
                    if (node.Checked)
                    {
                        bool isContains = false;
                        foreach (DataGridViewRow row in grid.Rows)
                        {
                            // Column 2 holds the item tag, column 1 the shown text, and column 0
                            // the running number written by ModifyIndex.
                            if (node.Tag.ToString() == row.Cells[2].Value.ToString())
                            {
                                isContains = true; break;
                            }
                        }
                        if (!isContains)
                        {
                            grid.Rows.Add();
                            int index1 = grid.Rows.Count - 1;
                            grid.Rows[index1].Cells[2].Value = node.Tag;
                            grid.Rows[index1].Cells[1].Value = node.Text;
                        }
                    }
                    else
                    {
                        foreach (DataGridViewRow row in grid.Rows)
                        {
                            if (node.Tag.ToString() == row.Cells[2].Value.ToString())
                            {
                                // Only the first matching row is removed, and the loop ends right
                                // after the collection changes.
                                grid.Rows.Remove(row); break;
                            }
                        }
                    }
                }
                RefreashGrid(node.Nodes, grid);
            }
        }
        /// <summary>
        /// Writes 1, 2, 3 and so on into column 0 in grid order, so it has to be called again after
        /// rows are added, removed or moved.
        /// </summary>
        private void ModifyIndex(DataGridView gridDisplayItems)
        {
            int Index = 1;
            foreach (DataGridViewRow row in gridDisplayItems.Rows)
            {
                row.Cells[0].Value = Index.ToString();
                Index++;
            }
        }
        /// <summary>
        /// Gives the parent the same state, then climbs one level per call until a parent has no
        /// parent, so every ancestor up to the root ends with that state. currNode must have a
        /// parent; for a root node Parent is null.
        /// </summary>
        private void setParentNodeCheckedState(TreeNode currNode, Boolean state)
        {
            TreeNode parentNode = currNode.Parent;
            parentNode.Checked = state;
            if (currNode.Parent.Parent != null)
            {
                setParentNodeCheckedState(currNode.Parent, state);
            }

        }

        //子节点的勾选状态
        private void setChildNodeCheckedState(TreeNode currNode, Boolean state)
        {
            // Depth first: each child is set, then its own subtree, so every descendant gets the
            // state.
            TreeNodeCollection nodes = currNode.Nodes;
            if (nodes.Count > 0)
            {
                foreach (TreeNode tn in nodes)
                {
                    tn.Checked = state;
                    setChildNodeCheckedState(tn, state);
                }

            }
        }
       
        /// <summary>
        /// Reads the checked display settings from the meter and shows them in the controls; each
        /// slot's success or failure goes to the log, and one failing slot does not stop the
        /// others.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string Com = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            // The port, timing and address values all come from sys.cfg, with the literal defaults
            // used when a key is absent.
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17"); //初始地址
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            pro.SetCom(Com, BaudRate);
            // PadLeft turns a one-digit address such as "5" into "05"; "17" stays as it is.
            pro.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            pro.Password = Password;
            pro.EK = null;
            pro.SleeppingTime = SleeppingTime;
            pro.WaittingTime = WaittingTime;
            string str_return = "";

            FormatData format = new FormatData();
            try
            {
                btnReadMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake the method returns, but the finally block still resets the
                // meter, closes the port and re-enables the button.
                if (!pro.ShakingHand(ref str_return))
                {
                    ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(str_return));
                    return;
                }
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string ReadCommand = string.Empty;
                string Command = string.Empty;
                //------------------------------------------------
                #region 数据个数及单位
                for (int i = 0; i < 9; i++)
                {
                    // DoEvents lets clicks and repaints through between meter exchanges so the
                    // window keeps responding during the loop.
                    Application.DoEvents();
                    if (stop) return;
                    int CmdID = 0;
                    
                    // Each index i stands for one checkbox and one CmdID; an unchecked box
                    // continues the for loop and skips the slot. btnWriteMeter_Click uses the same
                    // order and IDs, so values written there read back into the same controls.
                    switch (i)
                    {
                        case 0:
                            if (!ckDigiNums.Checked) continue;
                            CmdID = 500015;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            break;
                        case 1:
                            if (!ckLXTime.Checked) continue;
                            CmdID = 501007;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckLXTime.Text + "......");
                            break;
                        case 2:
                            if (!cbVol.Checked) continue;
                            CmdID = 500099;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, cbVol.Text + "......");
                            break;
                        case 3:
                            if (!cbCur.Checked) continue;
                            CmdID = 500100;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, cbCur.Text + "......");
                            break;
                        case 4:
                            if (!cbPower.Checked) continue;
                            CmdID = 500101;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            break;
                        case 5:
                            if (!cbTest.Checked) continue;
                            CmdID = 500021;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            break;
                        case 6:
                            if (!cbBackLight.Checked) continue;
                            CmdID = 501037;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, cbBackLight.Text + "......");
                            break;
                        case 7:
                            if (!cbBackLightSpan.Checked) continue;
                            CmdID = 501038;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, cbBackLightSpan.Text + "......");
                            break;
                        case 8:
                            if (!cbKeyPress.Checked) continue;
                            CmdID = 501039;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, cbKeyPress.Text + "......");
                            break;
                    }
                    // The Command_DLMS row for the CmdID gives Obis, ClassID, Attribute, scaler
                    // and DataUnits; when no row exists the slot is skipped without a log line.
                    ReadCommand = "Select * From Command_DLMS Where CmdID={0}";
                    ReadCommand = string.Format(ReadCommand, CmdID);
                    DataTable TabData = database.GetTable(ReadCommand);
                    if (TabData.Rows.Count == 0) continue;
                    string str_value = "";
                    int scale = 0;
                    ReadCommand = TabData.Rows[0]["Obis"].ToString();
                    int cmdid = Convert.ToInt32(TabData.Rows[0]["CmdID"].ToString());
                    ReadCommand = format.OBISToString(ReadCommand);
                    // The meter command is the ClassID hex text, the converted OBIS and the
                    // attribute hex text, joined with no separator.
                    Command = TabData.Rows[0]["ClassID"].ToString() + ReadCommand + TabData.Rows[0]["Attribute"].ToString();
                    scale = Convert.ToInt16(TabData.Rows[0]["scaler"].ToString());
                    str_value = TabData.Rows[0]["DataUnits"].ToString();
                    string classid = TabData.Rows[0]["ClassID"].ToString();
                    // For class 0003 or 0004 read at attribute 0200, attribute 0300 of the same
                    // object is read first. GetDetailData_DLMS turns that reply into
                    // "scaler,unit", which replaces the table's scaler and unit. If this read
                    // fails, the slot is logged as failed and skipped.
                    if ((classid == "0003" || classid == "0004") && TabData.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string cmd = TabData.Rows[0]["ClassID"].ToString() + ReadCommand + "0300";
                        pro.MeterCmd = cmd;
                        ReadCommand = pro.Read();
                        if (ReadCommand == "" || ReadCommand == null)
                        {
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        ReadCommand = format.GetDetailData_DLMS(ReadCommand);
                        string[] Str = ReadCommand.Split(',');
                        scale = Convert.ToInt16(Str[0]);
                        str_value = format.GetDlmsUnit(Convert.ToByte(Str[1]));
                    }
                    pro.MeterCmd = Command;
                    ReadCommand = pro.Read();
                    // An empty or null reply counts as failure; the slot is logged and the loop
                    // moves on.
                    if (ReadCommand == "" || ReadCommand == null)
                    {
                        ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                    {
                        ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        switch (i)
                        {
                            case 0:
                                // The value carries the unit in the bit worth 8 and the decimal
                                // count in its low hex digit. Example: 121 is 0x79, so MWh is
                                // chosen and 113 remains, giving "71"; the digit "1" yields 8 - 1
                                // = 7 and the item "7+1", index 1. A combination missing from the
                                // list falls back to index 0.
                                byte numUnit = Convert.ToByte(format.GetDetailDataWithScalerAndUnit(cmdid, ReadCommand, scale, ""));
                               
                                if ((numUnit & 8) == 8)
                                {
                                    cbUnit.SelectedIndex = 1;
                                    numUnit -= 8;
                                }
                                else
                                    cbUnit.SelectedIndex = 0;
                                ReadCommand = numUnit.ToString("X2");
                                string items = (8 - int.Parse(ReadCommand.Substring(1, 1))).ToString() + "+" + ReadCommand.Substring(1, 1);
                                cbDigiNums.SelectedIndex = cbDigiNums.Items.IndexOf(items) == -1 ? 0 : cbDigiNums.Items.IndexOf(items);
                                break;
                            case 1:
                                // A NumericUpDown rejects values outside its range (2-99 here), so
                                // the meter value is clamped to that range before it is shown.
                                numLXTime.Value = ClampToRange(numLXTime, Convert.ToInt16(format.GetDetailDataWithScalerAndUnit(cmdid, ReadCommand, scale, "")));
                                break;
                            case 2:
                                // Characters 2 and 3 of the reply are parsed as a decimal index,
                                // so a reply whose third and fourth characters are "02" selects
                                // item "2". This holds for slots 2 to 5.
                                cmbVol.SelectedIndex = int.Parse(ReadCommand.Substring(2, 2));
                                break;
                            case 3:
                                cmbCur.SelectedIndex = int.Parse(ReadCommand.Substring(2, 2));
                                break;
                            case 4:
                                cmbPower.SelectedIndex = int.Parse(ReadCommand.Substring(2, 2));
                                break;
                            case 5:
                                cmbTest.SelectedIndex = int.Parse(ReadCommand.Substring(2, 2));
                                break;
                            case 6:
                                NudBackLight.Value = ClampToRange(NudBackLight, Convert.ToInt16(format.GetDetailDataWithScalerAndUnit(cmdid, ReadCommand, scale, "")));
                                break;
                            case 7:
                                // Reply characters 4 to 11 are read as decimal HHmm pairs for the
                                // start and end of the window, e.g. "18002300" there gives 18:00
                                // to 23:00. The date part is a fixed constant matching the
                                // designer values, because the pickers show only hours and
                                // minutes.
                                dtTimeFrom.Value = new DateTime(2017, 3, 10, int.Parse(ReadCommand.Substring(4, 2)), int.Parse(ReadCommand.Substring(6, 2)), 0);
                                dtTimeTo.Value = new DateTime(2017, 3, 10, int.Parse(ReadCommand.Substring(8, 2)), int.Parse(ReadCommand.Substring(10, 2)), 0);
                                break;
                            case 8:
                                nudKeyPress.Value = ClampToRange(nudKeyPress, Convert.ToInt16(format.GetDetailDataWithScalerAndUnit(cmdid, ReadCommand, scale, "")));
                                break;
                        }
                    }
                }
                #endregion
                //------------------------------------------------
            }
            catch (Exception ex)
            {
                ((Main_Dutch)main).WriteLogInRichedit(Color.Red, "\r\n" + ex.Message + "\r");
            }
            finally
            {
                // This block runs on success, on an exception and on an early return, so the port
                // never stays open after a read.
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Rebuilds the grid and the tree checks from a display-list reply. After its first 4
        /// characters the data is cut into 16-character chunks, and trailing characters short of a
        /// full chunk are dropped. In each chunk the first 4 characters are skipped and the other
        /// 12 are read as six hex bytes printed in decimal, e.g. "0A0B0C0D0E0F" becomes
        /// "10.11.12.13.14.15", which is then looked up in DisplayItems.DLMS_Obis.
        /// </summary>
        private void ShowDislpayItems(string data, TreeView treeAllDisplayItems, DataGridView gridDisplayItems)
        {
            ClearAllChecked(treeAllDisplayItems.Nodes);
            gridDisplayItems.Rows.Clear();
            string strdata = data.Substring(4, data.Length - 4);
            string[] str = new string[strdata.Length / 16];
            for (int i = 0; i < str.Length; i++)
            {
                string value = strdata.Substring(i * 16, 16);
                value = value.Substring(4, 12);
                string item_obis = "";
                for (int k = 0; k < 6; k++)
                    item_obis += Convert.ToByte(value.Substring(2 * k, 2), 16).ToString() + ".";
                item_obis = item_obis.Substring(0, item_obis.Length - 1);
                str[i] = item_obis;
                string sql_data = "Select * From DisplayItems Where DLMS_Obis='{0}'";
                sql_data = string.Format(sql_data, item_obis);
                DataTable TabData = database.GetTable(sql_data);
                // An OBIS with no DisplayItems row is skipped, so it gets neither a grid row nor a
                // tree check.
                if (TabData.Rows.Count == 0) continue;
                string tag = TabData.Rows[0]["Item"].ToString();
                gridDisplayItems.Rows.Add();
                int Index = gridDisplayItems.Rows.Count - 1;
                gridDisplayItems.Rows[Index].Cells[2].Value = tag;
                string text = TabData.Rows[0]["Item"].ToString();
                // The caption key is "DisplayItem" plus the item number; the row shows the
                // IEC_L_Obis value, two spaces and that caption.
                text = lang.GetLanguage("DisplayItem" + text);
                gridDisplayItems.Rows[Index].Cells[1].Value = TabData.Rows[0]["IEC_L_Obis"].ToString() + "  " + text;
                SetTreeItemsCheck(treeAllDisplayItems.Nodes, tag);
            }
        }
        /// <summary>
        /// Checks the first level-1 node whose Tag equals the tag. The return leaves only the
        /// current call, and the caller's loop goes on with its next node.
        /// </summary>
        private void SetTreeItemsCheck(TreeNodeCollection nodes, string tag)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Level == 1)
                {
                    if (node.Tag.ToString() == tag)
                    {
                        node.Checked = true; return;
                    }
                }
                SetTreeItemsCheck(node.Nodes, tag);
            }
        }
        /// <summary>
        /// Unchecks every node at every depth before the reply's items are checked again.
        /// </summary>
        private void ClearAllChecked(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = false;
                ClearAllChecked(node.Nodes);
            }
        }
        /// <summary>
        /// The reverse of the parsing in ShowDislpayItems. For each row the tag, read as Int16,
        /// selects a DisplayItems row, and its dotted DLMS_Obis is split and each part written as
        /// two hex digits behind "0906". So "10.11.12.13.14.15" becomes "09060A0B0C0D0E0F", 16
        /// characters per item.
        /// </summary>
        private string GetDislpayDataString(DataGridView gridDisplayItems)
        {
            string str = "";
            foreach (DataGridViewRow row in gridDisplayItems.Rows)
            {
                string tag = row.Cells[2].Value.ToString();
                string sql = string.Format("Select * From DisplayItems Where Item={0}", Convert.ToInt16(tag));
                DataTable TabData = database.GetTable(sql);
                string[] obisitem = TabData.Rows[0]["DLMS_Obis"].ToString().Split('.');
                string obis = "";
                for (int i = 0; i < obisitem.Length; i++)
                    obis += Convert.ToByte(obisitem[i]).ToString("X2");
                obis = "0906" + obis;
                str += obis;
            }
            string datastring = string.Empty;
            // The joined text is cut back into 16-character items and separated by '&'; the last
            // '&' is removed below.
            for (int i = 0; i < str.Length / 16; i++)
            {
                datastring = datastring + str.Substring(i * 16, 16) + "&";
            }
            datastring = datastring.Substring(0, datastring.Length - 1);
            return datastring;

        }

        /// <summary>
        /// Writes each checked setting to the meter in the same slot order as the read, then writes
        /// the operator name. A failed slot is logged and the loop goes on.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string Com = ini.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol pro = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            pro.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));
            string meterno = ini.ReadStrValue("Config", "MeterNo", "");
            string priaddr = ini.ReadStrValue("Config", "PriAddr", "17"); //初始地址
            string meteraddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            pro.SetCom(Com, BaudRate);
            pro.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterno);
            pro.Password = Password;
            pro.EK = null;
            pro.SleeppingTime = SleeppingTime;
            pro.WaittingTime = WaittingTime;
            string str_return = "";

            FormatData format = new FormatData();
            try
            {
                btnWriteMeter.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!pro.ShakingHand(ref str_return))
                {
                    ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(str_return));
                    return;
                }
                ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string ReadCommand = string.Empty;
                string Command = string.Empty;
                string s = string.Empty;

                #region 数据个数及单位
                for (int i = 0; i < 9; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int CmdID = 0;

                    switch (i)
                    {
                        case 0:
                            if (!ckDigiNums.Checked) continue;
                            CmdID = 500015;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            // The item text without its plus sign is parsed as hex, e.g. "7+1"
                            // gives 0x71 = 113; MWh adds 8, giving 121. The decimal text "121" is
                            // what PackDlmsFormatData receives, the same value the read side
                            // decodes.
                            byte data = Convert.ToByte(cbDigiNums.Text.Replace("+", ""), 16);
                            if (cbUnit.Text=="MWh")
                                data = (byte)(data + 8);
                            s = data.ToString();
                            break;
                        case 1:
                            if (!ckLXTime.Checked) continue;
                            CmdID = 501007;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, ckLXTime.Text + "......");
                            // A NumericUpDown's Text is its value as a decimal string, e.g. "5".
                            s = numLXTime.Text;
                            break;
                        case 2:
                            if (!cbVol.Checked) continue;
                            CmdID = 500099;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, cbVol.Text + "......");
                            // A one-digit choice such as "2" is padded to "02", the two-digit form
                            // the read side parses from characters 2 and 3.
                            s = cmbVol.Text.PadLeft(2,'0');
                            break;
                        case 3:
                            if (!cbCur.Checked) continue;
                            CmdID = 500100;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, cbCur.Text + "......");
                            s = cmbCur.Text.PadLeft(2,'0');
                            break;
                        case 4:
                            if (!cbPower.Checked) continue;
                            CmdID = 500101;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            s = cmbPower.Text.PadLeft(2,'0');
                            break;
                        case 5:
                            if (!cbTest.Checked) continue;
                            CmdID = 500021;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, cbTest.Text + "......");
                            // The index is sent, not the text, so "Enable" becomes "01".
                            s = cmbTest.SelectedIndex.ToString().PadLeft(2, '0');
                            break;
                        case 6:
                            if (!cbBackLight.Checked) continue;
                            CmdID = 501037;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, cbBackLight.Text + "......");
                            s = NudBackLight.Text;
                            break;
                        case 7:
                            if (!cbBackLightSpan.Checked) continue;
                            CmdID = 501038;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, cbBackLightSpan.Text + "......");
                            // With the designer values 18:00 and 23:00 this gives "090418002300".
                            s = "0904" + dtTimeFrom.Value.ToString("HHmm") + dtTimeTo.Value.ToString("HHmm");
                            break;
                        case 8:
                            if (!cbKeyPress.Checked) continue;
                            CmdID = 501039;
                            ((Main_Dutch)main).WriteLogInRichedit(Color.Black, cbKeyPress.Text + "......");
                            s = nudKeyPress.Text;
                            break;
                    }
                    ReadCommand = "Select * From Command_DLMS Where CmdID={0}";
                    ReadCommand = string.Format(ReadCommand, CmdID);
                    DataTable TabData = database.GetTable(ReadCommand);
                    if (TabData.Rows.Count == 0) continue;
                    // DataType tells PackDlmsFormatData how to encode s, and the Write_YN column
                    // goes to WriteOrAction unchanged.
                    int DataType = Convert.ToInt16(TabData.Rows[0]["DataType"].ToString());
                    ReadCommand = TabData.Rows[0]["Obis"].ToString();
                    ReadCommand = format.OBISToString(ReadCommand);
                    Command = TabData.Rows[0]["ClassID"].ToString() + ReadCommand + TabData.Rows[0]["Attribute"].ToString();
                    pro.WriteOrAction = Convert.ToInt16(TabData.Rows[0]["Write_YN"].ToString());
                    pro.MeterCmd = Command;
                    pro.WriteData = format.PackDlmsFormatData(s, DataType);
                    bool IsSuccess = pro.Write();
                    // A failed write is logged in red and the next slot is still tried.
                    if (!IsSuccess)
                    {
                        ((Main_Dutch)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + pro.ReturnErrorInfo + ")\r");
                    }
                    else
                        ((Main_Dutch)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                #endregion
                // After the slots, whatever their results, the Operator text from sys.cfg is
                // turned from ASCII into hex and written as data type 9 to a fixed object, with
                // WriteOrAction set to 1. There is no catch in this method, so an exception
                // reaches the caller after the finally block has run.
                string str_operator = ini.ReadStrValue("Config", "Operator", "");
                pro.WriteOrAction = 1;
                pro.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                pro.WriteData = format.PackDlmsFormatData(format.AscToStrHex(str_operator), 9);
                bool IsSuccessed = pro.Write();
            }
            finally
            {
                // Runs after the operator write, an early return or an exception, so the port is
                // always closed afterwards.
                pro.ResetMeter();
                pro.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }
        /// <summary>
        /// Copies the master box onto the five visible item boxes; the hidden voltage, current,
        /// power and test boxes keep their own state.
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
        /// Shared by cbDigiNums and cbUnit. The first character of the item is the count of integer
        /// digits and the third the count of decimals: "6+2" with MWh gives "XXXXXX.XX MWh", and
        /// "8+0" gives eight X with no point.
        /// </summary>
        private void cbDigiNums_SelectedIndexChanged(object sender, EventArgs e)
        {
            int Intnums = Convert.ToByte(cbDigiNums.Text.Substring(0, 1));
            int Uintnums = Convert.ToByte(cbDigiNums.Text.Substring(2, 1));
            string str_sample = "X".PadLeft(Intnums, 'X');
            if (Uintnums != 0)
            {
                str_sample = str_sample + "." + "X".PadLeft(Uintnums, 'X');
            }
            lbDisplaySample.Text = str_sample + " " + cbUnit.Text;
        }

        private void treeAllDisplayItems3_AfterCheck(object sender, TreeViewEventArgs e)
        {
           
        }

        /// <summary>
        /// Builds a list that starts with "#" and the title, then adds "#*", the command, "*" and
        /// the packed data for each slot that produces a line, and passes the list to CfgFile.Save.
        /// Only cases 0 and 1 set a CmdID and a value; for any other i, CmdID stays 0 and the
        /// Command_DLMS lookup for 0 decides whether a line is added.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList Src = new ArrayList();
                string ReadCommand = string.Empty;
                string Command = string.Empty;
                string s = string.Empty;
                Src.Add("#" + this.Text);
                #region 数据个数及单位
                for (int i = 0; i < 5; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int CmdID = 0;

                    switch (i)
                    {
                        case 0:
                            if (!ckDigiNums.Checked) continue;
                            CmdID = 500015;
                            byte data = Convert.ToByte(cbDigiNums.Text.Replace("+", ""), 16);
                            if (cbUnit.Text == "MWh")
                                data = (byte)(data + 8);
                            s = data.ToString();
                            break;
                        case 1:
                            if (!ckLXTime.Checked) continue;
                            CmdID = 501007;
                            s = numLXTime.Text;
                            break;
                    }
                    ReadCommand = "Select * From Command_DLMS Where CmdID={0}";
                    ReadCommand = string.Format(ReadCommand, CmdID);
                    DataTable TabData = database.GetTable(ReadCommand);
                    if (TabData.Rows.Count == 0) continue;
                    int DataType = Convert.ToInt16(TabData.Rows[0]["DataType"].ToString());
                    ReadCommand = TabData.Rows[0]["Obis"].ToString();
                    ReadCommand = format.OBISToString(ReadCommand);
                    Command = TabData.Rows[0]["ClassID"].ToString() + ReadCommand + TabData.Rows[0]["Attribute"].ToString();
                    s = format.PackDlmsFormatData(s, DataType);
                    Src.Add("#*" + Command + "*" + s);
                }
                #endregion
                CfgFile cfg = new CfgFile();
                cfg.Save(Src);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Stores MeterKind and three control values under CONFIG in a chosen .dspf INI file. The
        /// combo boxes are saved by index, not text, so btnImport_Click depends on the same item
        /// order.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Display configuration file(*.dspf)|*.dspf";
            if (dlg.ShowDialog() != DialogResult.OK) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = dlg.FileName;
            ini.WriteStrValue("CONFIG", "MeterKind", MeterKind);
            ini.WriteStrValue("CONFIG", "cbDigiNums", cbDigiNums.SelectedIndex.ToString());
            ini.WriteStrValue("CONFIG", "cbUnit", cbUnit.SelectedIndex.ToString());
            ini.WriteStrValue("CONFIG", "numLXTime", numLXTime.Value.ToString());
            this.dlg.InfoDlg(lang.GetLanguage("SaveProjectOk"));
        }

        /// <summary>
        /// Loads a .dspf file written by btnSave_Click after checking that its MeterKind matches
        /// this one. Setting the two combo indexes fires the sample handler, so the sample label
        /// follows the imported values.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Display configuration file(*.dspf)|*.dspf";
            if (dlg.ShowDialog() != DialogResult.OK) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = dlg.FileName;
            string kind = ini.ReadStrValue("CONFIG", "MeterKind", "");
            if (kind != MeterKind)
            {
                this.dlg.ErrorDlg(lang.GetLanguage("MeterNotMatch"));
                return;
            }
            cbDigiNums.SelectedIndex = Convert.ToByte(ini.ReadStrValue("CONFIG", "cbDigiNums", "0"));
            cbUnit.SelectedIndex = Convert.ToByte(ini.ReadStrValue("CONFIG", "cbUnit", "0"));
            numLXTime.Value = Convert.ToInt16(ini.ReadStrValue("CONFIG", "numLXTime", "0"));
        } 
    }
}
