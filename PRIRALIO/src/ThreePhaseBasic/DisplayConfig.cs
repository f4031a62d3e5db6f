/*
 * Reads and writes a meter's LCD display settings over DLMS and keeps some of them in files. The
 * read and write handlers take port and address settings from sys.cfg, handshake and walk nine
 * fixed items, skipping unchecked ones. Each CmdID is looked up in Command_DLMS to build a ClassID
 * + OBIS + Attribute command, and the reply is decoded into a control or the control's value is
 * packed and written. Export saves item commands through CfgFile, while Save and Import keep
 * control values in a .dspf file tied to the MeterKind read at load. Separate helpers turn a
 * display-list reply into tree and grid selections and back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PRIRALIO.Properties;
using IniFiles;
using Database;
using Protocol;
using myControl;

namespace PRIRALIO.ThreePhaseBasic
{
    /// <summary>
    /// 显示配置 
    /// </summary>
    public class DisplayConfig : System.Windows.Forms.UserControl
    {
        #region 变量申明和初始化

        /// <summary>
        /// Stored as Form and cast back to Main_ThreePhaseBasic wherever the log is written.
        /// </summary>
        private Form main;

        private Language lang = new Language();
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Cleared at the start of each read or write and checked between items. The loops return
        /// as soon as it is true.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Used for Command_DLMS lookups in read, write and export, and for DisplayItems lookups in
        /// the display-list helpers.
        /// </summary>
        private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Read from sys.cfg on load. Saved into settings files and compared on import.
        /// </summary>
        private string MeterKind = "";
        private DataTable tabDislpayGroup = new DataTable();
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// canread and canwrite gate only the two meter buttons. Save, import and export are not
        /// gated here.
        /// </summary>
        public DisplayConfig(Main_ThreePhaseBasic m, bool canread, bool canwrite)
        {
            InitializeComponent();

            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;
        }

        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbAll;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReadMeter;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numLXTime;
        private System.Windows.Forms.CheckBox ckLXTime;
        private System.Windows.Forms.ComboBox cbDigiNums;
        private System.Windows.Forms.CheckBox ckDigiNums;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lbUnit;
        private System.Windows.Forms.ComboBox cbUnit;
        private System.Windows.Forms.Label lbDisplaySample;
        private System.Windows.Forms.Label lbSample;
        private System.Windows.Forms.Button btnExportCfg;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnSave;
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
        /// MeterKind is captured once here. A later change to sys.cfg does not affect Save or
        /// Import until the control is loaded again.
        /// </summary>
        private void DisplayConfig_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");
            GetLocalLanguage();
            // Setting the index raises cbDigiNums_SelectedIndexChanged before cbUnit has a
            // selection. Setting cbUnit on the next line runs the same handler again, which
            // completes the sample text.
            cbDigiNums.SelectedIndex = 0;
            cbUnit.SelectedIndex = 0;
            // These lists start at index 0 so their Text is "0" rather than empty if the write
            // path reads them.
            cmbCur.SelectedIndex = 0;
            cmbVol.SelectedIndex = 0;
            cmbPower.SelectedIndex = 0;
            // Index 1 is "Enable".
            cmbTest.SelectedIndex = 1;
        }
        /// <summary>
        /// 获取国际化文字
        /// </summary>
        private void GetLocalLanguage()
        {
            // The title is also used as the select-all text and as the first line of an export.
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
        /// 重新刷新钩选项
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="grid"></param>
        private void RefreashGrid(TreeNodeCollection nodes, DataGridView grid)
        {
            // Walks the whole tree and makes the grid match the checked state of every level-1
            // node, adding missing rows and removing unchecked ones.
            foreach (TreeNode node in nodes)
            {
                if (node.Level == 1)
                {
                    if (node.Checked)
                    {
                        bool haveTag = false;
                        foreach (DataGridViewRow row in grid.Rows)
                        {
                            // Grid rows are matched to level-1 nodes by comparing cell 2 with the
                            // node Tag. Both must be non-null.
                            if (node.Tag.ToString() == row.Cells[2].Value.ToString())
                            {
                                haveTag = true;
                                break;
                            }
                        }
                        // A checked node is added only once, even if this runs repeatedly.
                        if (!haveTag)
                        {
                            // New rows go to the end with cells 1 and 2 filled. Cell 0 keeps no
                            // number until ModifyIndex runs.
                            grid.Rows.Add();
                            int index = grid.Rows.Count - 1;
                            grid.Rows[index].Cells[2].Value = node.Tag;
                            grid.Rows[index].Cells[1].Value = node.Text;
                        }
                    }
                    else
                    {
                        foreach (DataGridViewRow row in grid.Rows)
                        {
                            if (node.Tag.ToString() == row.Cells[2].Value.ToString())
                            {
                                // The break is what lets the row be removed while the collection
                                // is being enumerated. Only the first matching row is removed.
                                grid.Rows.Remove(row);
                                break;
                            }
                        }
                    }
                }
                // The recursion covers every level, but only level-1 nodes ever affect the grid.
                RefreashGrid(node.Nodes, grid);
            }
        }
        /// <summary>
        /// 更新序号
        /// </summary>
        private void ModifyIndex(DataGridView gridDisplayItems)
        {
            // Renumbering must run after any add or remove, because rows are numbered by position.
            int xh = 1;
            foreach (DataGridViewRow row in gridDisplayItems.Rows)
            {
                // Row numbers start at 1 and follow the current row order.
                row.Cells[0].Value = xh.ToString();
                xh++;
            }
        }

        /// <summary>
        /// For a level-2 node, its level-1 parent and its level-0 grandparent are both set, and
        /// then the recursion stops because the grandparent has no parent.
        /// </summary>
        private void setParentNodeCheckedState(TreeNode currNode, bool state)
        {
            TreeNode currParentNode = currNode.Parent;
            // The node must have a parent. The recursion stops at a top-level node, which is never
            // itself changed.
            currParentNode.Checked = state;
            if (currNode.Parent.Parent != null)
            {
                setParentNodeCheckedState(currNode.Parent, state);
            }
        }

        /// <summary>
        /// Sets every descendant depth-first, so a whole subtree ends with the same state.
        /// </summary>
        private void setChildNodeCheckedState(TreeNode currNode, bool state)
        {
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
        /// The setup matches btnWriteMeter_Click. Only the loop body differs: replies are decoded
        /// into the controls instead of values being packed.
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            //读取表通讯参数
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string mSerialName = ini.ReadStrValue("COM", "COM", "COM1");
            int mBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int Waitting_Time = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol MeterCom = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            MeterCom.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            MeterCom.SetCom(mSerialName, mBaudRate);
            // Addresses shorter than two characters are zero-padded, for example "5" becomes "05".
            MeterCom.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            MeterCom.Password = Password;
            MeterCom.EK = null;
            MeterCom.SleeppingTime = SleeppingTime;
            MeterCom.WaittingTime = Waitting_Time;
            string strRtnMsg = "";
            FormatData format = new FormatData();
            try
            {
                btnReadMeter.Enabled = false;
                //1握手  
                this.Cursor = Cursors.WaitCursor;
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!MeterCom.ShakingHand(ref strRtnMsg))
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + MeterCom.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strRtnMsg));
                    return;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string strSql = string.Empty;
                string ReceivedDate = string.Empty;
                string Cmd = string.Empty;

                // Items run in a fixed order. An unchecked item is skipped, and a failed one is
                // logged and followed by the next.
                for (int i = 0; i < 9; i++)
                {
                    // Lets queued UI messages run between items so the stop flag can be seen.
                    Application.DoEvents();
                    if (stop)
                        return;
                    // Each case sets CmdID or skips with continue, so the lookup below always uses
                    // the current item's ID.
                    int CmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckDigiNums.Checked)
                                continue;
                            CmdID = 500015;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            break;
                        case 1:
                            if (!ckLXTime.Checked)
                                continue;
                            CmdID = 501007;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckLXTime.Text + "......");
                            break;
                        case 2:
                            if (!cbVol.Checked)
                                continue;
                            CmdID = 500099;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbVol.Text + "......");
                            break;
                        case 3:
                            if (!cbCur.Checked)
                                continue;
                            CmdID = 500100;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbCur.Text + "......");
                            break;
                        case 4:
                            if (!cbPower.Checked)
                                continue;
                            CmdID = 500101;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            break;
                        case 5:
                            if (!cbTest.Checked)
                                continue;
                            CmdID = 500021;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            break;
                        case 6:
                            if (!cbBackLight.Checked)
                                continue;
                            CmdID = 501037;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbBackLight.Text + "......");
                            break;
                        case 7:
                            if (!cbBackLightSpan.Checked)
                                continue;
                            CmdID = 501038;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbBackLightSpan.Text + "......");
                            break;
                        case 8:
                            if (!cbKeyPress.Checked)
                                continue;
                            CmdID = 501039;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbKeyPress.Text + "......");
                            break;
                    }
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, CmdID);
                    DataTable tabSrc = database.GetTable(strSql);
                    // A CmdID missing from Command_DLMS is skipped with no success or failure
                    // logged.
                    if (tabSrc.Rows.Count == 0)
                    {
                        continue;
                    }
                    string Unit = "";
                    int scaler = 0;
                    Cmd = tabSrc.Rows[0]["Obis"].ToString();
                    // CmdIDTeg comes from the database row and is passed to
                    // GetDetailDataWithScalerAndUnit, so the decoding follows the command rather
                    // than the loop index.
                    int CmdIDTeg = Convert.ToInt32(tabSrc.Rows[0]["CmdID"].ToString());
                    Cmd = format.OBISToString(Cmd);
                    // The command string is ClassID, then the OBIS code as text, then Attribute.
                    Cmd = tabSrc.Rows[0]["ClassID"].ToString() + Cmd + tabSrc.Rows[0]["Attribute"].ToString();
                    // A non-numeric scaler column throws here, and the outer catch then ends the
                    // whole read loop.
                    scaler = Convert.ToInt16(tabSrc.Rows[0]["scaler"].ToString());
                    Unit = tabSrc.Rows[0]["DataUnits"].ToString();
                    string clsid = tabSrc.Rows[0]["ClassID"].ToString();
                    // Class 0003/0004 value attributes take their scaler and unit from attribute
                    // 0300 of the same object. The meter's answer replaces the scaler and
                    // DataUnits from the database.
                    if ((clsid == "0003" || clsid == "0004") && tabSrc.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        //功率电流电压量纲特殊处理
                        MeterCom.MeterCmd = tabSrc.Rows[0]["ClassID"].ToString() + format.OBISToString(tabSrc.Rows[0]["Obis"].ToString()) + "0300";
                        ReceivedDate = MeterCom.Read();
                        // A failed scaler read skips the item without reading its value.
                        if (ReceivedDate == "" || ReceivedDate == null)
                        {
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + MeterCom.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        ReceivedDate = format.GetDetailData_DLMS(ReceivedDate);
                        string[] Scaler_Unit = ReceivedDate.Split(',');
                        // The scaler_unit reply is expected as "scaler,unit", where the unit is a
                        // byte code turned into text by GetDlmsUnit.
                        scaler = Convert.ToInt16(Scaler_Unit[0]);
                        Unit = format.GetDlmsUnit(Convert.ToByte(Scaler_Unit[1]));
                    }
                    MeterCom.MeterCmd = Cmd;
                    // The value read uses Cmd, which was built before the scaler branch and still
                    // holds the row's own attribute.
                    ReceivedDate = MeterCom.Read();
                    if (ReceivedDate == "" || ReceivedDate == null)
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + MeterCom.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    // The same index is switched on again to route the decoded reply to the
                    // control that matches the item just read.
                    switch (i)
                    {
                        case 0:
                            byte HZ = Convert.ToByte(format.GetDetailDataWithScalerAndUnit(CmdIDTeg, ReceivedDate, scaler, ""));
                            // Bit 0x08 of the energy-format byte marks MWh. It is cleared before
                            // the digit split, so the low hex digit can only be 0 to 7.
                            if ((HZ & 0x08) == 0x08)
                            {
                                cbUnit.SelectedIndex = 1;
                                HZ -= (0x08);
                            }
                            else
                                cbUnit.SelectedIndex = 0;
                            ReceivedDate = HZ.ToString("X2");
                            // The low hex digit is the count of decimals, and the integer digits
                            // are taken as 8 minus it. For example, 0x6A sets MWh, leaves 0x62,
                            // gives "62", and selects "6+2". A value missing from the list falls
                            // back to index 0.
                            string selectName =(8 - int.Parse(ReceivedDate.Substring(1, 1))) + "+" + ReceivedDate.Substring(1, 1);
                            cbDigiNums.SelectedIndex = cbDigiNums.Items.IndexOf(selectName) == -1 ? 0 : cbDigiNums.Items.IndexOf(selectName);
                            break;
                        case 1:
                            // The value is held to the control's Minimum and Maximum (2 to 99
                            // here, 10 to 254 for the backlight and key times), as the
                            // assignment throws outside them.
                            numLXTime.Value = ClampToRange(numLXTime, Convert.ToInt16(format.GetDetailDataWithScalerAndUnit(CmdIDTeg, ReceivedDate, scaler, "")));
                            break;
                        case 2:
                            // Characters 2-3 of the reply are parsed as a decimal and used
                            // directly as the list index, so they must be 0 to 3 (0 to 1 for
                            // cmbTest). Any other value throws, and the outer catch then ends the
                            // whole read loop.
                            cmbVol.SelectedIndex = int.Parse(ReceivedDate.Substring(2, 2));
                            break;
                        case 3:
                            cmbCur.SelectedIndex = int.Parse(ReceivedDate.Substring(2, 2));
                            break;
                        case 4:
                            cmbPower.SelectedIndex = int.Parse(ReceivedDate.Substring(2, 2));
                            break;
                        case 5:
                            cmbTest.SelectedIndex = int.Parse(ReceivedDate.Substring(2, 2));
                            break;
                        case 6:
                            NudBackLight.Value = ClampToRange(NudBackLight, Convert.ToInt16(format.GetDetailDataWithScalerAndUnit(CmdIDTeg, ReceivedDate, scaler, "")));
                            break;
                        case 7:
                            // Only the hour and minute come from the reply, at characters 4-5,
                            // 6-7, 8-9 and 10-11. The date part is fixed, and the write path sends
                            // only HHmm.
                            dtTimeFrom.Value = new DateTime(2017, 3, 10, int.Parse(ReceivedDate.Substring(4, 2)),
                                int.Parse(ReceivedDate.Substring(6, 2)), 0);
                            dtTimeTo.Value = new DateTime(2017, 3, 10, int.Parse(ReceivedDate.Substring(8, 2)),
                                int.Parse(ReceivedDate.Substring(10, 2)), 0);
                            break;
                        case 8:
                            nudKeyPress.Value = ClampToRange(nudKeyPress, Convert.ToInt16(format.GetDetailDataWithScalerAndUnit(CmdIDTeg, ReceivedDate, scaler, "")));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
               ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, "\r\n" + ex.Message + "\r");
            }
            finally
            {
                // The meter is reset and the port closed on every exit, including a failed
                // handshake, a stop, or an exception already logged by the catch.
                MeterCom.ResetMeter();
                MeterCom.CloseCom();
                this.Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// 显示表中所有的显示项
        /// </summary>
        /// <param name="data">返回的数据</param>
        /// <param name="treeAllDisplayItems"></param>
        /// <param name="gridDisplayItems"></param>
        private void ShowDislpayItems(string data, TreeView treeAllDisplayItems, DataGridView gridDisplayItems)
        {
            // Clearing first makes a reply with fewer items leave no older selections behind.
            ClearAllChecked(treeAllDisplayItems.Nodes);
            gridDisplayItems.Rows.Clear();
            // The first 4 characters are a header. Each item takes 16 characters, and its first 4
            // are a prefix, leaving 12 hex digits for six OBIS bytes. For example,
            // "09060100010800FF" becomes "1.0.1.8.0.255". A trailing partial chunk is dropped by
            // the integer division.
            string Items = data.Substring(4, data.Length - 4);
            // For example, a 36-character reply leaves 32 characters after the header, which gives
            // two items.
            string[] Obis = new string[Items.Length / 16];
            for (int i = 0; i < Obis.Length; i++)
            {
                string temp = Items.Substring(i * 16, 16);
                temp = temp.Substring(4, 12);
                string IEC_Obis = "";
                for (int j = 0; j < 6; j++)
                {
                    // Each pair of hex digits becomes a decimal byte followed by a dot, so "FF"
                    // becomes "255.".
                    IEC_Obis += Convert.ToByte(temp.Substring(2 * j, 2), 16).ToString() + ".";
                }
                // The inner loop always runs six times, so there is always a trailing dot to
                // remove.
                IEC_Obis = IEC_Obis.Substring(0, IEC_Obis.Length - 1);
                Obis[i] = IEC_Obis;
                string SqlStr = "Select * From DisplayItems Where DLMS_Obis='{0}'";
                SqlStr = string.Format(SqlStr, IEC_Obis);
                DataTable tabOfOne = database.GetTable(SqlStr); 

                // An OBIS code not found in DisplayItems adds no grid row and leaves the tree
                // unchecked.
                if (tabOfOne.Rows.Count != 0)
                {
                    string tabItem = tabOfOne.Rows[0]["Item"].ToString();
                    gridDisplayItems.Rows.Add();
                    int index = gridDisplayItems.Rows.Count - 1;
                    // Cell 2 holds the Item number. RefreashGrid and GetDislpayDataString match
                    // rows on it later.
                    gridDisplayItems.Rows[index].Cells[2].Value = tabItem;
                    string description = tabOfOne.Rows[0]["Item"].ToString();
                    description = lang.GetLanguage("DisplayItem" + description);
                    // Cell 1 shows the IEC_L_Obis code followed by the translated name looked up
                    // by "DisplayItem" plus the Item number.
                    gridDisplayItems.Rows[index].Cells[1].Value = tabOfOne.Rows[0]["IEC_L_Obis"].ToString() + "  " + description;

                    SetTreeItemsCheck(treeAllDisplayItems.Nodes, tabItem);
                }
            }
        }
        /// <summary>
        /// 设置树形控件选中状态
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="tag"></param>
        private void SetTreeItemsCheck(TreeNodeCollection nodes, string tag)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Level == 1)
                {
                    if (node.Tag.ToString() == tag)
                    {
                        node.Checked = true;
                        // This return ends only the scan of the current collection. Callers higher
                        // in the recursion keep scanning their other branches.
                        return;
                    }
                }

                SetTreeItemsCheck(node.Nodes, tag);
            }
        }

        /// <summary>
        /// Unchecks every node at every depth, not only the level-1 nodes that the other helpers
        /// use.
        /// </summary>
        private void ClearAllChecked(TreeNodeCollection nodes)
        {
            foreach (TreeNode tree in nodes)
            {
                tree.Checked = false;
                ClearAllChecked(tree.Nodes);
            }
        }

        /// <summary>
        /// 根据钩选内容返回显示内容参数
        /// </summary>
        /// <param name="gridDisplayItems"></param>
        /// <returns></returns>
        private string GetDislpayDataString(DataGridView gridDisplayItems)
        {
            string allStr = "";
            foreach (DataGridViewRow row in gridDisplayItems.Rows)
            {
                // Cell 2 must hold a numeric Item that exists in DisplayItems, or Convert.ToInt16
                // or Rows[0] throws.
                string itemNo = row.Cells[2].Value.ToString();
                // Cell 2 holds the DisplayItems.Item number, and the first matching row supplies
                // the OBIS code.
                string SqlStr = string.Format("Select * From DisplayItems Where Item={0}", Convert.ToInt16(itemNo));
                DataTable tab = database.GetTable(SqlStr);
                string[] all = tab.Rows[0]["DLMS_Obis"].ToString().Split('.');
                string allobis = "";
                // For example, "1.0.1.8.0.255" becomes "0100010800FF".
                for (int i = 0; i < all.Length; i++)
                    allobis += Convert.ToByte(all[i]).ToString("X2");
                // Each item becomes "0906" plus six bytes as hex, so it is always 16 characters.
                // This is the reverse of the parsing in ShowDislpayItems.
                allobis = "0906" + allobis;
                allStr += allobis;
            }
            string sendstr = string.Empty;
            // Items are joined with "&". The grid must have at least one row, because the last
            // character is always cut off.
            for (int i = 0; i < allStr.Length / 16; i++)
                sendstr += allStr.Substring(i * 16, 16) + "&";
            // For example, two rows give 16 characters, "&", and then 16 characters, for 33 in
            // total.
            sendstr = sendstr.Substring(0, sendstr.Length - 1);
            return sendstr;
        }

        /// <summary>
        /// Mirrors the read handler's setup. Each checked item's control value is turned into
        /// WrData in the first switch and then packed by the row's DataType.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            //读取表通讯参数
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string mSerialName = ini.ReadStrValue("COM", "COM", "COM1");
            int mBaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int Waitting_Time = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol MeterCom = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);

            MeterCom.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
            string Password = ini.ReadStrValue("Config", "Password", "");
            MeterCom.SetCom(mSerialName, mBaudRate);
            MeterCom.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            MeterCom.Password = Password;
            MeterCom.EK = null;
            MeterCom.SleeppingTime = SleeppingTime;
            MeterCom.WaittingTime = Waitting_Time;
            string strRtnMsg = "";
            FormatData format = new FormatData();
            // This try has no catch, so an exception here leaves the handler. The finally still
            // resets the meter and closes the port first.
            try
            {
                btnWriteMeter.Enabled = false;
                //1握手  
                this.Cursor = Cursors.WaitCursor;
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!MeterCom.ShakingHand(ref strRtnMsg))
                {
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + MeterCom.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(strRtnMsg));
                    return;
                }
                ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string strSql = string.Empty;
                string ReceivedDate = string.Empty;
                string Cmd = string.Empty;
                string WrData = string.Empty;
                for (int i = 0; i < 9; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int CmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckDigiNums.Checked)
                                continue;
                            CmdID = 500015;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            // "6+2" becomes "62", which is read as hex 0x62 (98). Adding 0x08 for
                            // MWh gives 0x6A (106), and WrData carries the decimal text "106". The
                            // read path decodes this back to "6+2" and MWh.
                            byte HZ = Convert.ToByte(cbDigiNums.Text.Replace("+",""), 16);
                            if (cbUnit.Text == "MWh")
                                HZ += 0x08;
                            WrData = HZ.ToString();
                            break;
                        case 1:
                            if (!ckLXTime.Checked)
                                continue;
                            CmdID = 501007;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckLXTime.Text + "......");
                            // numLXTime.Text is the displayed decimal, for example "5", and is
                            // packed according to the command's DataType.
                            WrData = numLXTime.Text;
                            break;
                        case 2:
                            if (!cbVol.Checked)
                                continue;
                            CmdID = 500099;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbVol.Text + "......");
                            // The list text "0" to "3" is padded to "00" to "03".
                            WrData = cmbVol.Text.PadLeft(2, '0');
                            break;
                        case 3:
                            if (!cbCur.Checked)
                                continue;
                            CmdID = 500100;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbCur.Text + "......");
                            WrData = cmbCur.Text.PadLeft(2, '0');
                            break;
                        case 4:
                            if (!cbPower.Checked)
                                continue;
                            CmdID = 500101;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            WrData = cmbPower.Text.PadLeft(2, '0');
                            break;
                        case 5:
                            if (!cbTest.Checked)
                                continue;
                            CmdID = 500021;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbTest.Text + "......");
                            // The index is sent rather than the text, so "Disable" sends "00" and
                            // "Enable" sends "01".
                            WrData = cmbTest.SelectedIndex.ToString().PadLeft(2, '0');
                            break;
                        case 6:
                            if (!cbBackLight.Checked)
                                continue;
                            CmdID = 501037;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbBackLight.Text + "......");
                            // The displayed seconds, 10 to 254, are sent as decimal text and
                            // packed according to the row's DataType.
                            WrData = NudBackLight.Text;
                            break;
                        case 7:
                            if (!cbBackLightSpan.Checked)
                                continue;
                            CmdID = 501038;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbBackLightSpan.Text + "......");
                            // 0904 is the type and length prefix, followed by the start time and
                            // then the end time as HHmm. For example, 18:00 to 23:00 gives
                            // "090418002300". The read path takes the hours and minutes from
                            // characters 4 to 11 at these same offsets.
                            WrData = "0904"+dtTimeFrom.Value.ToString("HHmm") + dtTimeTo.Value.ToString("HHmm");
                            break;
                        case 8:
                            if (!cbKeyPress.Checked)
                                continue;
                            CmdID = 501039;
                            ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbKeyPress.Text + "......");
                            WrData = nudKeyPress.Text;
                            break;
                    }
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, CmdID);
                    DataTable tabSrc = database.GetTable(strSql);
                    if (tabSrc.Rows.Count == 0)
                    {
                        continue;
                    }
                    // A non-numeric DataType throws. With no catch in this method, the exception
                    // leaves the handler after the finally block runs.
                    int intType = Convert.ToInt16(tabSrc.Rows[0]["DataType"].ToString());
                    Cmd = tabSrc.Rows[0]["Obis"].ToString();
                    Cmd = format.OBISToString(Cmd);
                    Cmd = tabSrc.Rows[0]["ClassID"].ToString() + Cmd + tabSrc.Rows[0]["Attribute"].ToString();
                    // Write_YN selects between write and action for this item.
                    MeterCom.WriteOrAction = Convert.ToInt16(tabSrc.Rows[0]["Write_YN"].ToString());
                    MeterCom.MeterCmd = Cmd;
                    // The value is packed according to the DataType column of the command row.
                    MeterCom.WriteData = format.PackDlmsFormatData(WrData, intType);
                    bool rec = MeterCom.Write();
                    if (!rec)
                    {
                        ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + MeterCom.ReturnErrorInfo + ")\r");
                        // A failed item is logged and skipped, and the remaining items are still
                        // tried.
                        continue;
                    }
                    ((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }
                // The operator record is written after every full pass, even if no item was
                // checked or every item write failed. Only a stop return skips it.
                string Operator = ini.ReadStrValue("Config", "Operator", "");
                MeterCom.WriteOrAction = 1;
                MeterCom.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                // Type 9 is the DLMS octet-string tag, the same tag as the 09 prefix used for
                // display items and time spans. The operator name is sent as ASCII hex.
                MeterCom.WriteData = format.PackDlmsFormatData(format.AscToStrHex(Operator), 9);
                bool rec1 = MeterCom.Write();
            }
            finally
            {
                MeterCom.ResetMeter();
                MeterCom.CloseCom();
                this.Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }

        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only these five boxes follow the master check. The voltage, current, power and test
            // boxes keep their own state.
            ckDigiNums.Checked = ckAll.Checked;
            ckLXTime.Checked = ckAll.Checked;
            cbBackLight.Checked = ckAll.Checked;
            cbBackLightSpan.Checked = ckAll.Checked;
            cbKeyPress.Checked = ckAll.Checked;
        }

        private void cbDigiNums_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The text must be "L+R" with single digits, as in the cbDigiNums list. This handler
            // also serves cbUnit.
            int iEnergyLeftDigit = Convert.ToByte(cbDigiNums.Text.Substring(0, 1));
            int iEnergyRightDigit = Convert.ToByte(cbDigiNums.Text.Substring(2, 1));
            // For example, "6+2" with kWh gives "XXXXXX.XX kWh", and "8+0" gives "XXXXXXXX kWh"
            // with no point.
            string energ = "X".PadLeft(iEnergyLeftDigit, 'X');
            if (iEnergyRightDigit != 0)
            {
                energ = energ + "." + "X".PadLeft(iEnergyRightDigit, 'X');
            }
            lbDisplaySample.Text = energ + " " + cbUnit.Text;
        }

        private void treeAllDisplayItems3_AfterCheck(object sender, TreeViewEventArgs e)
        {

        }

        /// <summary>
        /// Cases 0 and 1 build the energy-format and scroll-time values with the same encoding as
        /// the write path, and each resulting line is packed the same way.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            FormatData format = new FormatData();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList dataArray = new ArrayList();
                string strSql = string.Empty;
                string Cmd = string.Empty;
                string WrData = string.Empty;
                // The first line is "#" plus the title, and each item line is "#*command*packed
                // value".
                dataArray.Add("#" + this.Text);
                for (int i = 0; i < 5; i++)
                {
                    Application.DoEvents();
                    // Export does not clear stop. A return here skips the file save, but the
                    // finally block still restores the cursor.
                    if (stop) return;
                    int CmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckDigiNums.Checked)
                                continue;
                            CmdID = 500015;
                            byte HZ = Convert.ToByte(cbDigiNums.Text.Replace("+", ""), 16);
                            if (cbUnit.Text == "MWh")
                                HZ += 0x08;
                            WrData = HZ.ToString();
                            break;
                        case 1:
                            if (!ckLXTime.Checked)
                                continue;
                            CmdID = 501007;
                            WrData = numLXTime.Text;
                            break;
                    }
                    strSql = "Select * From Command_DLMS Where CmdID={0}";
                    strSql = string.Format(strSql, CmdID);
                    DataTable tabSrc = database.GetTable(strSql);
                    if (tabSrc.Rows.Count == 0)
                    {
                        continue;
                    }
                    int intType = Convert.ToInt16(tabSrc.Rows[0]["DataType"].ToString());
                    Cmd = tabSrc.Rows[0]["Obis"].ToString();
                    Cmd = format.OBISToString(Cmd);
                    Cmd = tabSrc.Rows[0]["ClassID"].ToString() + Cmd + tabSrc.Rows[0]["Attribute"].ToString();
                    WrData = format.PackDlmsFormatData(WrData, intType);
                    dataArray.Add("#*" + Cmd + "*" + WrData);
                }
                // All collected lines, title first, are handed to CfgFile in one call.
                CfgFile file = new CfgFile();
                file.Save(dataArray);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Cancelling the dialog leaves no file. Otherwise the chosen path is written as an ini
        /// file under the CONFIG section.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog save = new SaveFileDialog();
            save.Filter = "Display configuration file(*.dspf)|*.dspf";
            if (save.ShowDialog() != DialogResult.OK)
                return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = save.FileName;
            ini.WriteStrValue("CONFIG", "MeterKind", MeterKind);
            // Combo boxes are stored by index rather than by text. An import must therefore use
            // the same item lists.
            ini.WriteStrValue("CONFIG", "cbDigiNums", cbDigiNums.SelectedIndex.ToString());
            ini.WriteStrValue("CONFIG", "cbUnit", cbUnit.SelectedIndex.ToString());
            // The decimal value is stored as plain text, for example "5".
            ini.WriteStrValue("CONFIG", "numLXTime", numLXTime.Value.ToString());
            dlg.InfoDlg(lang.GetLanguage("SaveProjectOk"));
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog open = new OpenFileDialog();
            open.Filter = "Display configuration file(*.dspf)|*.dspf";
            if (open.ShowDialog() != DialogResult.OK)
                return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = open.FileName;
            string kind = ini.ReadStrValue("CONFIG", "MeterKind", "");
            // A file saved for another meter kind is rejected. An empty kind matches only an empty
            // MeterKind.
            if (kind != MeterKind)
            {
                dlg.ErrorDlg(lang.GetLanguage("MeterNotMatch"));
                return;
            }
            // A stored index outside the list, or a numLXTime outside 2 to 99, throws on
            // assignment.
            cbDigiNums.SelectedIndex = Convert.ToByte(ini.ReadStrValue("CONFIG", "cbDigiNums", "0"));
            cbUnit.SelectedIndex = Convert.ToByte(ini.ReadStrValue("CONFIG", "cbUnit", "0")); 
            numLXTime.Value = Convert.ToInt16(ini.ReadStrValue("CONFIG", "numLXTime", "0"));
        }


        #region 设计器生成的方法

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only when called with disposing true, then lets the
            // base control dispose itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnWriteMeter = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbAll = new System.Windows.Forms.GroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dtTimeTo = new System.Windows.Forms.DateTimePicker();
            this.dtTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.lbTo = new System.Windows.Forms.Label();
            this.cmbTest = new System.Windows.Forms.ComboBox();
            this.cbTest = new System.Windows.Forms.CheckBox();
            this.cmbPower = new System.Windows.Forms.ComboBox();
            this.cbPower = new System.Windows.Forms.CheckBox();
            this.cmbCur = new System.Windows.Forms.ComboBox();
            this.cbCur = new System.Windows.Forms.CheckBox();
            this.cmbVol = new System.Windows.Forms.ComboBox();
            this.cbVol = new System.Windows.Forms.CheckBox();
            this.lbDisplaySample = new System.Windows.Forms.Label();
            this.lbSample = new System.Windows.Forms.Label();
            this.lbUnit = new System.Windows.Forms.Label();
            this.cbUnit = new System.Windows.Forms.ComboBox();
            this.cbDigiNums = new System.Windows.Forms.ComboBox();
            this.ckDigiNums = new System.Windows.Forms.CheckBox();
            this.cbBackLightSpan = new System.Windows.Forms.CheckBox();
            this.cbBackLight = new System.Windows.Forms.CheckBox();
            this.cbKeyPress = new System.Windows.Forms.CheckBox();
            this.ckLXTime = new System.Windows.Forms.CheckBox();
            this.NudBackLight = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.nudKeyPress = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numLXTime = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.ckAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnExportCfg = new System.Windows.Forms.Button();
            this.btnReadMeter = new System.Windows.Forms.Button();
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
            this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWriteMeter.Location = new System.Drawing.Point(134, 8);
            this.btnWriteMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWriteMeter.Name = "btnWriteMeter";
            this.btnWriteMeter.Size = new System.Drawing.Size(113, 37);
            this.btnWriteMeter.TabIndex = 31;
            this.btnWriteMeter.Text = "编程";
            this.btnWriteMeter.UseVisualStyleBackColor = true;
            this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbAll);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(951, 771);
            this.panel1.TabIndex = 2;
            // 
            // gbAll
            // 
            this.gbAll.Controls.Add(this.panel4);
            this.gbAll.Controls.Add(this.panel3);
            this.gbAll.Controls.Add(this.ckAll);
            this.gbAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAll.Location = new System.Drawing.Point(0, 55);
            this.gbAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Name = "gbAll";
            this.gbAll.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gbAll.Size = new System.Drawing.Size(951, 716);
            this.gbAll.TabIndex = 1;
            this.gbAll.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 526);
            this.panel4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(945, 186);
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
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 20);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(945, 506);
            this.panel3.TabIndex = 19;
            // 
            // dtTimeTo
            // 
            this.dtTimeTo.CustomFormat = "    HH:mm";
            this.dtTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeTo.Location = new System.Drawing.Point(432, 197);
            this.dtTimeTo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeTo.Name = "dtTimeTo";
            this.dtTimeTo.ShowUpDown = true;
            this.dtTimeTo.Size = new System.Drawing.Size(100, 23);
            this.dtTimeTo.TabIndex = 132;
            this.dtTimeTo.Value = new System.DateTime(2017, 3, 10, 23, 0, 0, 0);
            // 
            // dtTimeFrom
            // 
            this.dtTimeFrom.CustomFormat = "    HH:mm";
            this.dtTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtTimeFrom.Location = new System.Drawing.Point(269, 197);
            this.dtTimeFrom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dtTimeFrom.Name = "dtTimeFrom";
            this.dtTimeFrom.ShowUpDown = true;
            this.dtTimeFrom.Size = new System.Drawing.Size(100, 23);
            this.dtTimeFrom.TabIndex = 131;
            this.dtTimeFrom.Value = new System.DateTime(2017, 3, 10, 18, 0, 0, 0);
            // 
            // lbTo
            // 
            this.lbTo.AutoSize = true;
            this.lbTo.Location = new System.Drawing.Point(384, 201);
            this.lbTo.Name = "lbTo";
            this.lbTo.Size = new System.Drawing.Size(20, 17);
            this.lbTo.TabIndex = 130;
            this.lbTo.Text = "到";
            // 
            // cmbTest
            // 
            this.cmbTest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTest.FormattingEnabled = true;
            this.cmbTest.Items.AddRange(new object[] {
            "Disable",
            "Enable"});
            this.cmbTest.Location = new System.Drawing.Point(300, 385);
            this.cmbTest.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbTest.Name = "cmbTest";
            this.cmbTest.Size = new System.Drawing.Size(128, 25);
            this.cmbTest.TabIndex = 30;
            this.cmbTest.Visible = false;
            // 
            // cbTest
            // 
            this.cbTest.AutoSize = true;
            this.cbTest.Location = new System.Drawing.Point(88, 390);
            this.cbTest.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbTest.Name = "cbTest";
            this.cbTest.Size = new System.Drawing.Size(136, 21);
            this.cbTest.TabIndex = 29;
            this.cbTest.Text = "Test Display Mode";
            this.cbTest.UseVisualStyleBackColor = true;
            this.cbTest.Visible = false;
            // 
            // cmbPower
            // 
            this.cmbPower.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPower.FormattingEnabled = true;
            this.cmbPower.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.cmbPower.Location = new System.Drawing.Point(300, 341);
            this.cmbPower.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbPower.Name = "cmbPower";
            this.cmbPower.Size = new System.Drawing.Size(128, 25);
            this.cmbPower.TabIndex = 28;
            this.cmbPower.Visible = false;
            // 
            // cbPower
            // 
            this.cbPower.AutoSize = true;
            this.cbPower.Location = new System.Drawing.Point(88, 346);
            this.cbPower.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbPower.Name = "cbPower";
            this.cbPower.Size = new System.Drawing.Size(113, 21);
            this.cbPower.TabIndex = 27;
            this.cbPower.Text = "Power Decimal";
            this.cbPower.UseVisualStyleBackColor = true;
            this.cbPower.Visible = false;
            // 
            // cmbCur
            // 
            this.cmbCur.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCur.FormattingEnabled = true;
            this.cmbCur.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.cmbCur.Location = new System.Drawing.Point(300, 297);
            this.cmbCur.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbCur.Name = "cmbCur";
            this.cmbCur.Size = new System.Drawing.Size(128, 25);
            this.cmbCur.TabIndex = 26;
            this.cmbCur.Visible = false;
            // 
            // cbCur
            // 
            this.cbCur.AutoSize = true;
            this.cbCur.Location = new System.Drawing.Point(88, 302);
            this.cbCur.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbCur.Name = "cbCur";
            this.cbCur.Size = new System.Drawing.Size(120, 21);
            this.cbCur.TabIndex = 25;
            this.cbCur.Text = "Current Decimal";
            this.cbCur.UseVisualStyleBackColor = true;
            this.cbCur.Visible = false;
            // 
            // cmbVol
            // 
            this.cmbVol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVol.FormattingEnabled = true;
            this.cmbVol.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            this.cmbVol.Location = new System.Drawing.Point(300, 253);
            this.cmbVol.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbVol.Name = "cmbVol";
            this.cmbVol.Size = new System.Drawing.Size(128, 25);
            this.cmbVol.TabIndex = 24;
            this.cmbVol.Visible = false;
            // 
            // cbVol
            // 
            this.cbVol.AutoSize = true;
            this.cbVol.Location = new System.Drawing.Point(88, 258);
            this.cbVol.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbVol.Name = "cbVol";
            this.cbVol.Size = new System.Drawing.Size(122, 21);
            this.cbVol.TabIndex = 23;
            this.cbVol.Text = "Voltage Decimal";
            this.cbVol.UseVisualStyleBackColor = true;
            this.cbVol.Visible = false;
            // 
            // lbDisplaySample
            // 
            this.lbDisplaySample.AutoSize = true;
            this.lbDisplaySample.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbDisplaySample.Location = new System.Drawing.Point(594, 30);
            this.lbDisplaySample.Name = "lbDisplaySample";
            this.lbDisplaySample.Size = new System.Drawing.Size(12, 12);
            this.lbDisplaySample.TabIndex = 22;
            this.lbDisplaySample.Text = "0";
            this.lbDisplaySample.Visible = false;
            // 
            // lbSample
            // 
            this.lbSample.AutoSize = true;
            this.lbSample.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbSample.Location = new System.Drawing.Point(534, 30);
            this.lbSample.Name = "lbSample";
            this.lbSample.Size = new System.Drawing.Size(54, 12);
            this.lbSample.TabIndex = 21;
            this.lbSample.Text = "Sample:";
            this.lbSample.Visible = false;
            // 
            // lbUnit
            // 
            this.lbUnit.AutoSize = true;
            this.lbUnit.Location = new System.Drawing.Point(384, 27);
            this.lbUnit.Name = "lbUnit";
            this.lbUnit.Size = new System.Drawing.Size(31, 17);
            this.lbUnit.TabIndex = 20;
            this.lbUnit.Text = "Unit";
            // 
            // cbUnit
            // 
            this.cbUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUnit.Enabled = false;
            this.cbUnit.FormattingEnabled = true;
            this.cbUnit.Items.AddRange(new object[] {
            "kWh",
            "MWh"});
            this.cbUnit.Location = new System.Drawing.Point(432, 23);
            this.cbUnit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbUnit.Name = "cbUnit";
            this.cbUnit.Size = new System.Drawing.Size(67, 25);
            this.cbUnit.TabIndex = 19;
            this.cbUnit.SelectedIndexChanged += new System.EventHandler(this.cbDigiNums_SelectedIndexChanged);
            // 
            // cbDigiNums
            // 
            this.cbDigiNums.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDigiNums.FormattingEnabled = true;
            this.cbDigiNums.Items.AddRange(new object[] {
            "8+0",
            "7+1",
            "6+2",
            "5+3"});
            this.cbDigiNums.Location = new System.Drawing.Point(269, 23);
            this.cbDigiNums.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbDigiNums.Name = "cbDigiNums";
            this.cbDigiNums.Size = new System.Drawing.Size(100, 25);
            this.cbDigiNums.TabIndex = 12;
            this.cbDigiNums.SelectedIndexChanged += new System.EventHandler(this.cbDigiNums_SelectedIndexChanged);
            // 
            // ckDigiNums
            // 
            this.ckDigiNums.AutoSize = true;
            this.ckDigiNums.Location = new System.Drawing.Point(45, 26);
            this.ckDigiNums.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckDigiNums.Name = "ckDigiNums";
            this.ckDigiNums.Size = new System.Drawing.Size(109, 21);
            this.ckDigiNums.TabIndex = 11;
            this.ckDigiNums.Text = "EnergyDisplay";
            this.ckDigiNums.UseVisualStyleBackColor = true;
            // 
            // cbBackLightSpan
            // 
            this.cbBackLightSpan.AutoSize = true;
            this.cbBackLightSpan.Location = new System.Drawing.Point(45, 201);
            this.cbBackLightSpan.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbBackLightSpan.Name = "cbBackLightSpan";
            this.cbBackLightSpan.Size = new System.Drawing.Size(111, 21);
            this.cbBackLightSpan.TabIndex = 13;
            this.cbBackLightSpan.Text = "背光长亮时间段";
            this.cbBackLightSpan.UseVisualStyleBackColor = true;
            // 
            // cbBackLight
            // 
            this.cbBackLight.AutoSize = true;
            this.cbBackLight.Location = new System.Drawing.Point(45, 156);
            this.cbBackLight.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbBackLight.Name = "cbBackLight";
            this.cbBackLight.Size = new System.Drawing.Size(75, 21);
            this.cbBackLight.TabIndex = 13;
            this.cbBackLight.Text = "背光时间";
            this.cbBackLight.UseVisualStyleBackColor = true;
            // 
            // cbKeyPress
            // 
            this.cbKeyPress.AutoSize = true;
            this.cbKeyPress.Location = new System.Drawing.Point(45, 113);
            this.cbKeyPress.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbKeyPress.Name = "cbKeyPress";
            this.cbKeyPress.Size = new System.Drawing.Size(75, 21);
            this.cbKeyPress.TabIndex = 13;
            this.cbKeyPress.Text = "键显时间";
            this.cbKeyPress.UseVisualStyleBackColor = true;
            // 
            // ckLXTime
            // 
            this.ckLXTime.AutoSize = true;
            this.ckLXTime.Location = new System.Drawing.Point(45, 70);
            this.ckLXTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLXTime.Name = "ckLXTime";
            this.ckLXTime.Size = new System.Drawing.Size(75, 21);
            this.ckLXTime.TabIndex = 13;
            this.ckLXTime.Text = "轮显时间";
            this.ckLXTime.UseVisualStyleBackColor = true;
            // 
            // NudBackLight
            // 
            this.NudBackLight.Location = new System.Drawing.Point(269, 153);
            this.NudBackLight.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.NudBackLight.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.NudBackLight.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.NudBackLight.Name = "NudBackLight";
            this.NudBackLight.Size = new System.Drawing.Size(100, 23);
            this.NudBackLight.TabIndex = 14;
            this.NudBackLight.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(384, 157);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 17);
            this.label2.TabIndex = 15;
            this.label2.Text = "Sec.";
            // 
            // nudKeyPress
            // 
            this.nudKeyPress.Location = new System.Drawing.Point(269, 110);
            this.nudKeyPress.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.nudKeyPress.Maximum = new decimal(new int[] {
            254,
            0,
            0,
            0});
            this.nudKeyPress.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudKeyPress.Name = "nudKeyPress";
            this.nudKeyPress.Size = new System.Drawing.Size(100, 23);
            this.nudKeyPress.TabIndex = 14;
            this.nudKeyPress.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(384, 114);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 17);
            this.label3.TabIndex = 15;
            this.label3.Text = "Sec.";
            // 
            // numLXTime
            // 
            this.numLXTime.Location = new System.Drawing.Point(269, 67);
            this.numLXTime.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.numLXTime.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.numLXTime.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numLXTime.Name = "numLXTime";
            this.numLXTime.Size = new System.Drawing.Size(100, 23);
            this.numLXTime.TabIndex = 14;
            this.numLXTime.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(384, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 17);
            this.label1.TabIndex = 15;
            this.label1.Text = "Sec.";
            // 
            // ckAll
            // 
            this.ckAll.AutoSize = true;
            this.ckAll.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckAll.ForeColor = System.Drawing.Color.Blue;
            this.ckAll.Location = new System.Drawing.Point(14, 4);
            this.ckAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckAll.Name = "ckAll";
            this.ckAll.Size = new System.Drawing.Size(87, 16);
            this.ckAll.TabIndex = 0;
            this.ckAll.Text = "checkBox1";
            this.ckAll.UseVisualStyleBackColor = true;
            this.ckAll.CheckedChanged += new System.EventHandler(this.ckAll_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnImport);
            this.panel2.Controls.Add(this.btnSave);
            this.panel2.Controls.Add(this.btnExportCfg);
            this.panel2.Controls.Add(this.btnWriteMeter);
            this.panel2.Controls.Add(this.btnReadMeter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(951, 55);
            this.panel2.TabIndex = 0;
            // 
            // btnImport
            // 
            this.btnImport.Image = global::PRIRALIO.Properties.Resources.Download;
            this.btnImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnImport.Location = new System.Drawing.Point(258, 8);
            this.btnImport.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(113, 37);
            this.btnImport.TabIndex = 42;
            this.btnImport.Text = "导 入";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Visible = false;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = global::PRIRALIO.Properties.Resources.png_0034;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(378, 8);
            this.btnSave.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(113, 37);
            this.btnSave.TabIndex = 41;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Visible = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExportCfg
            // 
            this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
            this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExportCfg.Location = new System.Drawing.Point(498, 8);
            this.btnExportCfg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExportCfg.Name = "btnExportCfg";
            this.btnExportCfg.Size = new System.Drawing.Size(113, 37);
            this.btnExportCfg.TabIndex = 40;
            this.btnExportCfg.Text = "Export";
            this.btnExportCfg.UseVisualStyleBackColor = true;
            this.btnExportCfg.Visible = false;
            this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
            // 
            // btnReadMeter
            // 
            this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
            this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnReadMeter.Location = new System.Drawing.Point(14, 8);
            this.btnReadMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnReadMeter.Name = "btnReadMeter";
            this.btnReadMeter.Size = new System.Drawing.Size(113, 37);
            this.btnReadMeter.TabIndex = 24;
            this.btnReadMeter.Text = "抄表";
            this.btnReadMeter.UseVisualStyleBackColor = true;
            this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
            // 
            // DisplayConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "DisplayConfig";
            this.Size = new System.Drawing.Size(951, 771);
            this.Load += new System.EventHandler(this.DisplayConfig_Load);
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
        #endregion
    }
}
