/*
 * Provides a WinForms panel that reads and writes a meter's LCD display settings over DLMS. These
 * cover the energy digits and unit, rotation time, key-display and backlight times, backlight
 * hours and brightness, plus hidden decimal-place and test-mode options. Read and write each open
 * a serial link from the sys.cfg settings, handshake, then walk ten fixed item indexes, skipping
 * any whose check box is clear. Each item's command ID is looked up in Command_DLMS to get the
 * ClassID, OBIS and Attribute that form the meter command. Read decodes replies into the controls
 * and write encodes control values, so the two encodings must stay mirror images. Save and import
 * keep part of the settings in a .dspf INI file, and tree and grid helpers convert display-item
 * lists between OBIS hex text and checked tree nodes.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Protocol;
using PRIRALIO.ZENRATIX;
using Encrpty;
using Microsoft.Win32;
using System.Collections.Generic;

using Database;
using IniFiles;

namespace PRIRALIO.ZENRATIX
{
    /// <summary>
    /// 液晶显示配置界面
    /// </summary>
    public partial class DisplayConfig : UserControl
    {
        private Form main;
        /// <summary>
        /// main is used only cast back to Main_ZENRATIX for logging, and the parameter type
        /// guarantees that cast holds. canread and canwrite only enable the read and write buttons.
        /// </summary>
        public DisplayConfig(Main_ZENRATIX m, bool canread, bool canwrite)
        {
            InitializeComponent();

            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }
        /// <summary>
        /// Shared helpers: lang turns resource keys into UI text, format packs and unpacks DLMS
        /// data, and dlg shows message boxes; several handlers declare a local format that hides
        /// this field.
        /// </summary>
        Language lang = new Language();
        FormatData format = new FormatData();
        MyDlg dlg = new MyDlg();
        //停止控制
        bool stop = false;
        //数据库操作类
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);

        /// <summary>
        /// Meter model read from sys.cfg at load; save writes it into the .dspf file, and import
        /// refuses any file whose value differs.
        /// </summary>
        string MeterKind = "";
        #region 调度数据
        System.Data.DataTable tabDislpayGroup = new DataTable();
        #endregion

        /// <summary>
        /// Reads MeterKind, localizes the labels, then picks default list entries; it must run
        /// before the read and write handlers rely on every list having a selection.
        /// </summary>
        private void DisplayConfig_Load(object sender, EventArgs e)
        {
            // sys.cfg is looked up in the executable's folder; a missing MeterKind key yields an
            // empty string, which an imported file must then match.
            IniFiles.IniFiles inifiles = new IniFiles.IniFiles();
            inifiles.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = inifiles.ReadStrValue("Config", "MeterKind", "");
            //程序本地语言化
            GetLocalLanguage();
            // Setting SelectedIndex raises SelectedIndexChanged. The first call builds the sample
            // while cbUnit is still empty, and the cbUnit line that follows rebuilds it with the
            // kWh unit.
            cbDigiNums.SelectedIndex = 0;
            cbUnit.SelectedIndex = 0;
            cmbCur.SelectedIndex = 0;
            cmbVol.SelectedIndex = 0;
            cmbPower.SelectedIndex = 0;
            // Index 1 is Enable in the test-mode list.
            cmbTest.SelectedIndex = 1;
        }
        /// <summary>
        /// Replaces the designer's texts with localized ones and fills the brightness list, which
        /// the designer leaves empty.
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
            cbBacklightS.Text = lang.GetLanguage("DlmsCmd501045");
            // The five entries, indexes 0–4, stand for the brightness values 0, 25, 50, 75 and 100
            // that read and write convert to and from.
            cmbBrightness.Items.Clear();
            cmbBrightness.Items.Add(lang.GetLanguage("Brightness0"));
            cmbBrightness.Items.Add(lang.GetLanguage("Brightness1"));
            cmbBrightness.Items.Add(lang.GetLanguage("Brightness2"));
            cmbBrightness.Items.Add(lang.GetLanguage("Brightness3"));
            cmbBrightness.Items.Add(lang.GetLanguage("Brightness4"));
            cmbBrightness.SelectedIndex = 0;
        }
        #region   RefreashGrid
        /// <summary>
        /// Brings a grid in line with the checked state of a display-item tree, keyed by node Tag
        /// in column 2 and showing node Text in column 1; it recurses into every node.
        /// </summary>
        void RefreashGrid(TreeNodeCollection nodes, DataGridView grid)
        {
            foreach (TreeNode subNode in nodes)
            {
                // Only level-1 nodes, the children of a root, stand for display items; nodes at
                // other levels are just walked through.
                if (subNode.Level == 1)
                {
                    if (subNode.Checked)
                    {
                        bool have = false;
                        // The Tag is compared with column 2 of each row, so a checked item that is
                        // already listed is not added a second time.
                        foreach (DataGridViewRow row in grid.Rows)
                        {
                            if (subNode.Tag.ToString() == row.Cells[2].Value.ToString())
                            {
                                have = true;
                                break;
                            }
                        }

                        if (have == false)
                        {
                            grid.Rows.Add();
                            int i = grid.Rows.Count - 1;

                            grid.Rows[i].Cells[2].Value = subNode.Tag;
                            grid.Rows[i].Cells[1].Value = subNode.Text;
                        }
                    }
                    else
                    {
                        // The row is removed inside the foreach, and the break that follows at
                        // once keeps enumeration from continuing over the changed collection.
                        foreach (DataGridViewRow row in grid.Rows)
                        {
                            if (subNode.Tag.ToString() == row.Cells[2].Value.ToString())
                            {
                                grid.Rows.Remove(row);
                                break;
                            }
                        }
                    }
                }

                RefreashGrid(subNode.Nodes, grid);
            }
        }
        #endregion
        /// <summary>
        /// Rewrites column 0 as 1-based positions, e.g. three rows get 1, 2 and 3; it needs to run
        /// again after any rows are added or removed.
        /// </summary>
        void ModifyIndex(DataGridView gridDisplayItems)
        {
            int n = 1;
            foreach (DataGridViewRow row in gridDisplayItems.Rows)
            {
                row.Cells[0].Value = n.ToString();
                n++;
            }
        }
        #region  treeview 选择状态
        /// <summary>
        /// Sets Checked on each ancestor in turn up to the root; currNode must have a parent, or
        /// the first line throws.
        /// </summary>
        private void setParentNodeCheckedState(TreeNode currNode, bool state)
        {
            TreeNode parentNode = currNode.Parent;
            parentNode.Checked = state;
            if (currNode.Parent.Parent != null)
            {
                setParentNodeCheckedState(currNode.Parent, state);
            }
        }
       
        /// <summary>
        /// Sets Checked on every descendant of currNode, depth first; a node with no children is
        /// left as it is.
        /// </summary>
        private void setChildNodeCheckedState(TreeNode currNode, bool state)
        {
            TreeNodeCollection nodes = currNode.Nodes;
            if (nodes.Count > 0)
                foreach (TreeNode tn in nodes)
                {
                    tn.Checked = state;
                    setChildNodeCheckedState(tn, state);
                }
        }
        #endregion
        /// <summary>
        /// Reads each checked item from the meter and shows the decoded value in its control,
        /// logging progress through the main window.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles inifiles = new IniFiles.IniFiles();
            inifiles.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = inifiles.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(inifiles.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(inifiles.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(inifiles.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 loopNums = Convert.ToUInt32(inifiles.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            // A new protocol object is made on each click, so no link state carries over between
            // clicks.
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(inifiles.ReadStrValue("COM", "RS485", "False"));
            string meterNo = inifiles.ReadStrValue("Config", "MeterNo", "");
            string priaddr = inifiles.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = inifiles.ReadStrValue("Config", "MeterAddr", "");
            string password = inifiles.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baudrate);
            // Both addresses are left-padded to two characters, e.g. a configured 1 becomes 01.
            protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.EK = null;
            protocol.SleeppingTime = sleeppingTime;
            protocol.WaittingTime = waittingTime;
            string result = "";
            FormatData format = new FormatData();
            // The catch sits outside the item loop, so one exception stops every remaining item.
            // An example is a list index that the reply does not match. The finally block still
            // resets the meter and closes the port.
            try
            {
                btnReadMeter.Enabled = false;
                Cursor = Cursors.WaitCursor;

                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // The early return after a failed handshake still runs the finally block, which
                // resets the meter and closes the port.
                if (!protocol.ShakingHand(ref result))
                {
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(result));
                    return;
                }
                else ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string exec = string.Empty;
                string cmd = string.Empty;
                // Indexes 0–9 fix the item order, and a case whose check box is clear goes on to
                // the next index before any query is made.
                for (int i = 0; i < 10; i++)
                {
                    // DoEvents lets the UI repaint between items; the read button is disabled
                    // during the run, and the stop flag is checked right after.
                    Application.DoEvents();
                    if (stop) return;
                    int cmdid = 0;
                    switch (i)
                    {
                        case 0://积分电量小数位数
                            if (!ckDigiNums.Checked) continue;
                            cmdid = 500015;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            break;
                        case 1://轮显项数
                            if (!ckLXTime.Checked) continue;
                            cmdid = 501007;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckLXTime.Text + "......");
                            break;
                        case 2://电压小数位
                            if (!cbVol.Checked) continue;
                            cmdid = 500099;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbVol.Text + "......");
                            break;
                        case 3://电流小数位
                            if (!cbCur.Checked) continue;
                            cmdid = 500100;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbCur.Text + "......");
                            break;
                        case 4://功率小数位
                            if (!cbPower.Checked) continue;
                            cmdid = 500101;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            break;
                        case 5://测试显示模式
                            if (!cbTest.Checked) continue;
                            cmdid = 500021;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            break;
                        case 6://背光时间
                            if (!cbBackLight.Checked) continue;
                            cmdid = 501037;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbBackLight.Text + "......");
                            break;
                        case 7://背光时间段
                            if (!cbBackLightSpan.Checked) continue;
                            cmdid = 501038;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbBackLightSpan.Text + "......");
                            break;
                        case 8://键显时间
                            if (!cbKeyPress.Checked) continue;
                            cmdid = 501039;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbKeyPress.Text + "......");
                            break;
                        case 9:
                            if (!cbBacklightS.Checked) continue;
                            cmdid = 501045;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbBacklightS.Text + "......");
                            break;
                    }
                    exec = "Select * From Command_DLMS Where CmdID={0}";
                    exec = string.Format(exec, cmdid);
                    // An ID with no row in Command_DLMS is skipped without any log line.
                    System.Data.DataTable dt_command = database.GetTable(exec);
                    if (dt_command.Rows.Count == 0) continue;
                    string unit = "";
                    int scaler = 0;
                    exec = dt_command.Rows[0]["Obis"].ToString();
                    int cmdid1 = Convert.ToInt32(dt_command.Rows[0]["CmdID"].ToString());
                    exec = format.OBISToString(exec);
                    // The meter command is the ClassID, the OBIS hex and the Attribute joined as
                    // text.
                    cmd = dt_command.Rows[0]["ClassID"].ToString() + exec + dt_command.Rows[0]["Attribute"].ToString();
                    scaler = Convert.ToInt16(dt_command.Rows[0]["scaler"].ToString());
                    unit = dt_command.Rows[0]["DataUnits"].ToString();
                    // For class 3 or 4 value reads (attribute 0200), attribute 0300 of the same
                    // object, the DLMS scaler_unit, is read first; its reply is split on a comma
                    // into scaler then unit code, replacing the table's values.
                    if ((dt_command.Rows[0]["ClassID"].ToString() == "0003" || dt_command.Rows[0]["ClassID"].ToString() == "0004") &&
                        dt_command.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string cmd1 = dt_command.Rows[0]["ClassID"].ToString() + exec + "0300";
                        protocol.MeterCmd = cmd1;
                        exec = protocol.Read();
                        if (exec == "" || exec == null)
                        {
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        exec = format.GetDetailData_DLMS(exec);
                        string[] scalerUnit = exec.Split(',');
                        scaler = Convert.ToInt16(scalerUnit[0]);
                        unit = format.GetDlmsUnit(Convert.ToByte(scalerUnit[1]));
                    }
                    protocol.MeterCmd = cmd;
                    exec = protocol.Read();
                    // A null or empty reply logs the error and moves on to the next item.
                    if (exec == "" || exec == null)
                    {
                        ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    //获取数据
                    switch (i)
                    {
                        case 0://积分电量小数位数
                            // Trace: a value of 121 is 0x79, whose 0x08 bit selects MWh and leaves
                            // 0x71; the hex text 71 gives low digit 1, and 8 − 1 = 7 yields 7+1.
                            // Only the low hex digit is used, and text not in the list selects
                            // 8+0.
                            byte tmp = Convert.ToByte(format.GetDetailDataWithScalerAndUnit(cmdid1, exec, scaler, ""));
                            if ((tmp & 0x08) == 8)
                            {
                                cbUnit.SelectedIndex = 1;
                                tmp -= 0x08;
                            }
                            else cbUnit.SelectedIndex = 0;
                            exec = tmp.ToString("X2");
                            string s = (8 - int.Parse(exec.Substring(1, 1))).ToString() + "+" + exec.Substring(1, 1);
                            cbDigiNums.SelectedIndex = cbDigiNums.Items.IndexOf(s) == -1 ? 0 : cbDigiNums.Items.IndexOf(s);
                            break;
                        case 1://轮显项数
                            // A value outside the control's 2–99 range is held to it, as the
                            // assignment throws outside it.
                            numLXTime.Value = ClampToRange(numLXTime, Convert.ToInt16(format.GetDetailDataWithScalerAndUnit(cmdid1, exec, scaler, "")));
                            break;
                        case 2://电压小数位
                            // Characters 2–3 of the reply are parsed as a decimal list index,
                            // which undoes the two-digit text sent by write, e.g. 02 selects index
                            // 2.
                            cmbVol.SelectedIndex = int.Parse(exec.Substring(2, 2));
                            break;
                        case 3://电流小数位
                            cmbCur.SelectedIndex = int.Parse(exec.Substring(2, 2));
                            break;
                        case 4://功率小数位
                            cmbPower.SelectedIndex = int.Parse(exec.Substring(2, 2));
                            break;
                        case 5://测试显示模式
                            cmbTest.SelectedIndex = int.Parse(exec.Substring(2, 2));
                            break;
                        case 6://背光时间
                            NudBackLight.Value = ClampToRange(NudBackLight, Convert.ToInt16(format.GetDetailDataWithScalerAndUnit(cmdid1, exec, scaler, "")));
                            break;
                        case 7://背光时间段
                            // The reply from character 4 holds HHmmHHmm, the layout write sends
                            // after 0904. The date part is a fixed value, and only hours and
                            // minutes are shown.
                            dtTimeFrom.Value = new DateTime(2017, 3, 10, int.Parse(exec.Substring(4, 2)), int.Parse(exec.Substring(6, 2)), 0);
                            dtTimeTo.Value = new DateTime(2017, 3, 10, int.Parse(exec.Substring(8, 2)), int.Parse(exec.Substring(10, 2)), 0);
                            break;
                        case 8://键显时间
                            nudKeyPress.Value = ClampToRange(nudKeyPress, Convert.ToInt16(format.GetDetailDataWithScalerAndUnit(cmdid1, exec, scaler, "")));
                            break;
                        case 9://backlight brightness 背光亮度
                            try
                            {
                                // The text after the first two characters is parsed as hex and
                                // divided by 25 to give the list index, matching the write.
                                // Anything that fails to parse or falls outside 0–4 selects the
                                // last entry.
                                cmbBrightness.SelectedIndex = Convert.ToInt32(exec.Substring(2), 16) / 25;
                            }
                            catch
                            {
                                cmbBrightness.SelectedIndex = 4;
                            }
                            break;
                    }
                }
            }
            catch (Exception e1)
            {
                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, "\r\n" + e1.Message + "\r");
            }
            finally
            {
                // Runs after success, after an exception and after the early returns; the button
                // is enabled again only here.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }
        #region  显示电表对象数据
        /// <summary>
        /// Fills the grid and ticks the tree from a display list read from the meter, clearing both
        /// first so that only items in the list remain.
        /// </summary>
        private void ShowDislpayItems(string data, TreeView treeAllDisplayItems, DataGridView gridDisplayItems)
        {
            ClearAllChecked(treeAllDisplayItems.Nodes);
            gridDisplayItems.Rows.Clear();
            // The first four characters are a header. Each following 16-character block is one
            // object whose last 12 hex characters are six OBIS bytes, e.g. 0100010800FF becomes
            // 1.0.1.8.0.255; leftover characters short of a full block are dropped.
            string obisdata = data.Substring(4, data.Length - 4);
            string[] objs = new string[obisdata.Length / 16];
            for (int i = 0; i < objs.Length; i++)
            {
                string obisdetail = obisdata.Substring(i * 16, 16);
                obisdetail = obisdetail.Substring(4, 12);
                string objstr = "";
                for (int j = 0; j < 6; j++)
                    objstr += Convert.ToByte(obisdetail.Substring(2 * j, 2), 16).ToString() + ".";
                objstr = objstr.Substring(0, objstr.Length - 1);
                objs[i] = objstr;
                string exec = "Select * From DisplayItems Where DLMS_Obis='{0}'";
                exec = string.Format(exec, objstr);
                System.Data.DataTable dt = database.GetTable(exec);
                // OBIS codes not found in DisplayItems are skipped, so they produce neither a row
                // nor a checked node.
                if (dt.Rows.Count == 0) continue;
                string tag = dt.Rows[0]["Item"].ToString();
                gridDisplayItems.Rows.Add();
                int n = gridDisplayItems.Rows.Count - 1;
                gridDisplayItems.Rows[n].Cells[2].Value = tag;
        
                string name = dt.Rows[0]["Item"].ToString();
                name = lang.GetLanguage("DisplayItem" + name);
                // Column 1 shows the IEC code and the localized item name, and column 2 keeps the
                // Item key that RefreashGrid and GetDislpayDataString match on.
                gridDisplayItems.Rows[n].Cells[1].Value = dt.Rows[0]["IEC_L_Obis"].ToString() + "  " + name;
                SetTreeItemsCheck(treeAllDisplayItems.Nodes, tag);
            }
        }
        /// <summary>
        /// Checks level-1 nodes whose Tag equals tag. The return ends only the current call, so
        /// callers higher up keep scanning their siblings, and the same tag in another branch is
        /// also checked.
        /// </summary>
        private void SetTreeItemsCheck(TreeNodeCollection nodes, string tag)
        {
            foreach (TreeNode subNode in nodes)
            {
                if (subNode.Level == 1)
                {
                    if (subNode.Tag.ToString() == tag)
                    {
                        subNode.Checked = true;
                        return;
                    }
                }
                SetTreeItemsCheck(subNode.Nodes, tag);
            }
        }
        /// <summary>
        /// Clears Checked on every node at every depth.
        /// </summary>
        private void ClearAllChecked(TreeNodeCollection nodes)
        {
            foreach (TreeNode subNode in nodes)
            {
                subNode.Checked = false;
                ClearAllChecked(subNode.Nodes);
            }
        }
        #endregion
        /// <summary>
        /// Turns grid rows back into the list form: each row's Item gives a DLMS_Obis, e.g.
        /// 1.0.1.8.0.255 becomes 09060100010800FF, and the blocks are joined with &amp;. At least
        /// one row is needed for the final trim, and every Item must have a DisplayItems row.
        /// </summary>
        private string GetDislpayDataString(DataGridView gridDisplayItems)
        {
            string command = "";
            foreach (DataGridViewRow row in gridDisplayItems.Rows)
            {
                string item = row.Cells[2].Value.ToString();
                string exec = string.Format("Select * From DisplayItems Where Item={0}", Convert.ToInt16(item));
                System.Data.DataTable dt = database.GetTable(exec);
                string[] dlms_item = dt.Rows[0]["DLMS_Obis"].ToString().Split('.');
                string item_hex = "";
                for (int i = 0; i < dlms_item.Length; i++)
                    item_hex += Convert.ToByte(dlms_item[i]).ToString("X2");
                item_hex = "0906" + item_hex;
                command += item_hex;
            }
            string str1 = string.Empty;
            // Cutting back into 16-character pieces lines up because every block built above is
            // exactly 16 characters.
            for (int i = 0; i < command.Length / 16; i++)
                str1 += command.Substring(i * 16, 16) + "&";
            str1 = str1.Substring(0, str1.Length - 1);
            return str1;
        }

        /// <summary>
        /// Writes each checked item to the meter, then writes the operator name; it uses the same
        /// settings, handshake and cleanup as the read handler.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles inifiles = new IniFiles.IniFiles();
            inifiles.IniFileName = Application.StartupPath + "\\sys.cfg";
            string com = inifiles.ReadStrValue("COM", "COM", "COM1");
            int baudrate = Convert.ToInt32(inifiles.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeppingTime = Convert.ToInt32(inifiles.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(inifiles.ReadStrValue("COM", "WaittingTime", "1500"));
            UInt32 loopNums = Convert.ToUInt32(inifiles.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(inifiles.ReadStrValue("COM", "RS485", "False"));
            string meterNo = inifiles.ReadStrValue("Config", "MeterNo", "");
            string priaddr = inifiles.ReadStrValue("Config", "PriAddr", "17");
            string meteraddr = inifiles.ReadStrValue("Config", "MeterAddr", "");
            string password = inifiles.ReadStrValue("Config", "Password", "");
            protocol.SetCom(com, baudrate);
            protocol.SetPara(priaddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterNo);
            protocol.Password = password;
            protocol.EK = null;
            protocol.SleeppingTime = sleeppingTime;
            protocol.WaittingTime = waittingTime;
            string result = "";
            FormatData format = new FormatData();
            try
            {
                btnWriteMeter.Enabled = false;
                Cursor = Cursors.WaitCursor;

                ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!protocol.ShakingHand(ref result))
                {
                    ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(result));
                    return;
                }
                else ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                string exec = string.Empty;
                string cmd = string.Empty;
                string writedata = string.Empty;
                // This loop keeps the same index order and skip rule as the read loop, so each
                // case here must encode its value in the form the matching read case decodes.
                for (int i = 0; i < 10; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int id = 0;
                    switch(i)
                    {
                        case 0://积分电量小数位数
                            if (!ckDigiNums.Checked) continue;
                            id = 500015;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            // The list text without the plus sign is parsed as hex, e.g. 6+2 gives
                            // 0x62 = 98, and MWh adds 0x08 to give 106; the decimal text of that
                            // byte is what gets packed.
                            byte tmp = Convert.ToByte(cbDigiNums.Text.Replace("+", ""), 16);
                            if(cbUnit.Text == "MWh") tmp += 0x08;
                            writedata = tmp.ToString();
                            break;
                        case 1://轮显项数
                            if (!ckLXTime.Checked) continue;
                            id = 501007;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckLXTime.Text + "......");
                            // The text of the up-down control is sent as it is, so it stays within
                            // the control's 2–99 range.
                            writedata = numLXTime.Text;
                            break;
                        case 2://电压小数位
                            if (!cbVol.Checked) continue;
                            id = 500099;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbVol.Text + "......");
                            writedata = cmbVol.Text.PadLeft(2, '0');
                            break;
                        case 3://电流小数位
                            if (!cbCur.Checked) continue;
                            id = 500100;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbCur.Text + "......");
                            writedata = cmbCur.Text.PadLeft(2, '0');
                            break;
                        case 4://功率小数位
                            if (!cbPower.Checked) continue;
                            id = 500101;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            writedata = cmbPower.Text.PadLeft(2, '0');
                            break;
                        case 5://测试显示模式
                            if (!cbTest.Checked) continue;
                            id = 500021;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbTest.Text + "......");
                            // The index is sent, not the text, so Disable and Enable go out as 00
                            // and 01.
                            writedata = cmbTest.SelectedIndex.ToString().PadLeft(2, '0');
                            break;
                        case 6://背光时间
                            if (!cbBackLight.Checked) continue;
                            id = 501037;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbBackLight.Text + "......");
                            writedata = NudBackLight.Text;
                            break;
                        case 7://背光时间段
                            if (!cbBackLightSpan.Checked) continue;
                            id = 501038;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbBackLightSpan.Text + "......");
                            
                            // E.g. 18:00 to 23:00 gives 090418002300, and the read side takes
                            // hours and minutes back from characters 4–11.
                            writedata = "0904" + dtTimeFrom.Value.ToString("HHmm") + dtTimeTo.Value.ToString("HHmm");
                            break;
                        case 8://键显时间
                            if (!cbKeyPress.Checked) continue;
                            id = 501039;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbKeyPress.Text + "......");
                            writedata = nudKeyPress.Text;
                            break;
                        case 9:
                            if (!cbBacklightS.Checked) continue;
                            id = 501045;
                            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, cbBacklightS.Text + "......");
                            // The index times 25 gives 0, 25, 50, 75 or 100, which the read side
                            // divides by 25 again.
                            writedata = (cmbBrightness.SelectedIndex * 25).ToString();
                            break;
                    }
                    exec = "Select * From Command_DLMS Where CmdID={0}";
                    exec = string.Format(exec, id);
                    System.Data.DataTable dt_command = database.GetTable(exec);
                    if (dt_command.Rows.Count == 0) continue;
                    int dataType = Convert.ToInt16(dt_command.Rows[0]["DataType"].ToString());
                    exec = dt_command.Rows[0]["Obis"].ToString();
                    exec = format.OBISToString(exec);
                    cmd = dt_command.Rows[0]["ClassID"].ToString() + exec + dt_command.Rows[0]["Attribute"].ToString();
                    // Write_YN from the row chooses between write and action, and DataType from
                    // the same row tells PackDlmsFormatData how to encode writedata.
                    protocol.WriteOrAction = Convert.ToInt16(dt_command.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = cmd;
                    protocol.WriteData = format.PackDlmsFormatData(writedata, dataType);
                    // A failed write is logged, and the loop still tries the later items.
                    bool b_re = protocol.Write();
                    if (!b_re)
                    {
                        ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                // After the loop, even when no item was checked, the operator name from sys.cfg is
                // written as ASCII hex to 0.0.96.1.3.255, attribute 0200, packed with data type 9.
                string oper = inifiles.ReadStrValue("Config", "Operator", "");
                protocol.WriteOrAction = 1;
                protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(oper), 9);
                bool b = protocol.Write();
            }
            finally
            {
                // With no catch block, an exception leaves the handler after this cleanup has
                // reset the meter, closed the port and re-enabled the button.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Toggles only the six visible item check boxes; the hidden decimal-place and test boxes
        /// keep their state.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            ckDigiNums.Checked = ckAll.Checked;
            ckLXTime.Checked = ckAll.Checked;
            cbBackLight.Checked = ckAll.Checked;
            cbBackLightSpan.Checked = ckAll.Checked;
            cbKeyPress.Checked = ckAll.Checked;
            cbBacklightS.Checked = ckAll.Checked;
        }
        /// <summary>
        /// 显示对应的电量显示格式
        /// </summary>
        private void cbDigiNums_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Takes the digit counts from characters 0 and 2 of the list text, e.g. 6+2 gives
            // XXXXXX.XX kWh and 8+0 gives XXXXXXXX with no point. cbUnit is wired to this handler
            // too, so a change of unit also refreshes the sample.
            int bigNums = Convert.ToByte(cbDigiNums.Text.Substring(0, 1));
            int smallNums = Convert.ToByte(cbDigiNums.Text.Substring(2, 1));
            string sample = "X".PadLeft(bigNums, 'X');
            if (smallNums != 0)
            {
                sample += "." + "X".PadLeft(smallNums, 'X');
            }
            lbDisplaySample.Text = sample + " " + cbUnit.Text;
        }

        private void treeAllDisplayItems3_AfterCheck(object sender, TreeViewEventArgs e)
        {
            
        }

        /// <summary>
        /// Collects the checked energy-display and rotation-time settings into lines of the form
        /// #*command*packed data, after a # title line. It uses the same lookup and encoding as the
        /// write handler, passes the list to CfgFile.Save, and opens no meter link.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                ArrayList arr = new ArrayList();
                string exec = string.Empty;
                string cmd = string.Empty;
                string writedata = string.Empty;
                arr.Add("#" + this.Text);
                for (int i = 0; i < 5; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int id = 0;
                    switch (i)
                    {
                        case 0://积分电量小数位数
                            if (!ckDigiNums.Checked) continue;
                            id = 500015;
                            byte tmp = Convert.ToByte(cbDigiNums.Text.Replace("+", ""), 16);
                            if (cbUnit.Text == "MWh") tmp += 0x08;
                            writedata = tmp.ToString();
                            break;
                        case 1://轮显项数
                            if (!ckLXTime.Checked) continue;
                            id = 501007;
                            writedata = numLXTime.Text;
                            break;
                    }
                    exec = "Select * From Command_DLMS Where CmdID={0}";
                    exec = string.Format(exec, id);
                    System.Data.DataTable dt_command = database.GetTable(exec);
                    if (dt_command.Rows.Count == 0) continue;
                    int dataType = Convert.ToInt16(dt_command.Rows[0]["DataType"].ToString());
                    exec = dt_command.Rows[0]["Obis"].ToString();
                    exec = format.OBISToString(exec);
                    cmd = dt_command.Rows[0]["ClassID"].ToString() + exec + dt_command.Rows[0]["Attribute"].ToString();
                    writedata = format.PackDlmsFormatData(writedata, dataType);
                    arr.Add("#*" + cmd + "*" + writedata);
                }
                CfgFile cfgfile = new CfgFile();
                cfgfile.Save(arr);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Stores MeterKind, the digit and unit indexes and the rotation time in an INI file chosen
        /// by the user; cancelling the dialog writes nothing.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog save = new SaveFileDialog();
            save.Filter = "Display configuration file(*.dspf)|*.dspf";
            if (save.ShowDialog() != DialogResult.OK) return;
            IniFiles.IniFiles inifiles = new IniFiles.IniFiles();
            inifiles.IniFileName = save.FileName;
            inifiles.WriteStrValue("CONFIG", "MeterKind", MeterKind);
            inifiles.WriteStrValue("CONFIG", "cbDigiNums", cbDigiNums.SelectedIndex.ToString());
            inifiles.WriteStrValue("CONFIG", "cbUnit", cbUnit.SelectedIndex.ToString());
            inifiles.WriteStrValue("CONFIG", "numLXTime", numLXTime.Value.ToString());
            dlg.InfoDlg(lang.GetLanguage("SaveProjectOk"));
        }

        /// <summary>
        /// Loads a .dspf file only when its MeterKind matches the one loaded from sys.cfg.
        /// Restoring the indexes through SelectedIndex also refreshes the sample label.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog open = new OpenFileDialog();
            open.Filter = "Display configuration file(*.dspf)|*.dspf";
            if (open.ShowDialog() != DialogResult.OK) return;
            IniFiles.IniFiles inifiles = new IniFiles.IniFiles();
            inifiles.IniFileName = open.FileName;
            string KIND = inifiles.ReadStrValue("CONFIG", "MeterKind", "");
            if (KIND != MeterKind)
            {
                dlg.ErrorDlg(lang.GetLanguage("MeterNotMatch"));
                return;
            }
            cbDigiNums.SelectedIndex = Convert.ToByte(inifiles.ReadStrValue("CONFIG", "cbDigiNums", "0"));
            cbUnit.SelectedIndex = Convert.ToByte(inifiles.ReadStrValue("CONFIG", "cbUnit", "0"));
            numLXTime.Value = Convert.ToInt16(inifiles.ReadStrValue("CONFIG", "numLXTime", "0"));
        }
    }
}
