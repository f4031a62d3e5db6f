/*
 * Backs a user control that reads and writes a meter's LCD display settings over a serial DLMS
 * link, and saves or restores part of them to files. Read and Write each load port, address and
 * password settings from sys.cfg, handshake, then walk nine fixed slots. A slot runs only when its
 * checkbox is ticked; it looks up its command row in the Command_DLMS table by a fixed command ID
 * and builds the meter command from ClassID, OBIS and Attribute. Read parses each reply into the
 * matching control, while Write packs each control value by the row's DataType. Save, Import and
 * Export cover only the cbDigiNums, cbUnit and numLXTime settings, and Import accepts a file only
 * when its MeterKind equals the one Load read from sys.cfg. Tree and grid helpers keep a checked
 * TreeView and a DataGridView of display items in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Protocol;
using System.Resources;
using System.Collections;
using IniFiles;
using Database;
using System.Data.OleDb;
using Dial;

namespace PRIRALIO.QuaviLin
{
    public partial class DisplayConfig : UserControl
    {    
        #region local variables
        /// <summary>
        /// Owning form; every log call casts it to Main_QuaviLin to reach WriteLogInRichedit.
        /// </summary>
        private Form main;   
        /// <summary>
        /// Looks up display strings by key for captions, log text and dialogs; the error code
        /// filled in by a failed handshake is also passed to it as a key.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Read, Write and Export each declare a local FormatData with the same name, so this field
        /// is hidden inside those handlers.
        /// </summary>
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Read, Write and Export check this after DoEvents at the top of each slot pass, and a
        /// true value ends the handler early through its finally block. Each of those handlers
        /// clears it when it starts.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Shared query helper for the Command_DLMS and DisplayItems lookups; every lookup in this
        /// control uses only the first returned row.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Set from sys.cfg in Load; Save writes it into the file, and Import rejects a file whose
        /// stored value is not identical.
        /// </summary>
        private string MeterKind = "";
        DataTable tabDislpayGroup = new DataTable();//显示巡显项目的组号
        #endregion

        /// <summary>
        /// canread and canwrite set the starting enabled state of the read and write buttons;
        /// InitializeComponent must run first because it creates those buttons.
        /// </summary>
        public DisplayConfig(Main_QuaviLin m, bool canread, bool canwrite)
        {
            InitializeComponent();     
            // Stored as a Form but always cast to Main_QuaviLin. The constructor's parameter type
            // guarantees the cast holds.
            main = m;  
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        private void DisplayConfig_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            // sys.cfg sits in the executable's folder. Read and Write open it again on every
            // click, so edits to it take effect without reopening the control.
            inifile.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";//获取ini文件路径
            this.MeterKind = inifile.ReadStrValue("Config", "MeterKind", "");   //获取电表规格
            this.GetLocalLanguage();
            // Each of the cbDigiNums and cbUnit assignments raises SelectedIndexChanged, and both
            // events are wired to cbDigiNums_SelectedIndexChanged. The first assignment runs while
            // cbUnit is still empty and gives "XXXXXXXX "; the second gives "XXXXXXXX kWh".
            cbDigiNums.SelectedIndex = 0;
            cbUnit.SelectedIndex = 0;
            cmbCur.SelectedIndex = 0;
            cmbVol.SelectedIndex = 0;
            cmbPower.SelectedIndex = 0;
            // Index 1 is "Enable" in cmbTest's item list; the other combos start at their first
            // item.
            cmbTest.SelectedIndex = 1;
        }

        /// <summary>
        /// Only the captions set here are localized; the decimal, test and Export captions keep
        /// their designer text, and ckAll reuses the control's own localized Text.
        /// </summary>
        void GetLocalLanguage()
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
        /// Brings the grid in line with the tick state of each level-1 node. A ticked node whose
        /// Tag is not yet in column 2 gets a new row, with the node text in column 1; an unticked
        /// node has its matching row removed. The method recurses into every node's children
        /// whatever the level, so items nested at any depth are visited. Column 0 is left for
        /// ModifyIndex to fill.
        /// </summary>
        void RefreashGrid(TreeNodeCollection nodes, DataGridView grid)
        {
            foreach (TreeNode tn in nodes)
            {
                if (tn.Level == 1) //项目节点
                {
                    if (tn.Checked == true)//该节点被选中
                    {                       
                        bool bExit = false;
                        foreach (DataGridViewRow dr in grid.Rows)
                        {
                            // Tag and the column-2 value are compared as strings, so every node at
                            // this level needs a Tag and every row needs a value in column 2.
                            if (tn.Tag.ToString() == dr.Cells[2].Value.ToString())
                            {
                                bExit = true;
                                break;
                            }
                        }

                        if (!bExit)   //如果不存在，添加至gridView中
                        {
                            grid.Rows.Add();
                            int rows = grid.Rows.Count - 1;
                            grid.Rows[rows].Cells[2].Value = tn.Tag;
                            grid.Rows[rows].Cells[1].Value = tn.Text;
                        }
                    }
                    else  //未被选中则删除
                    {
                        foreach (DataGridViewRow dr in grid.Rows)
                        {
                            if (tn.Tag.ToString() == dr.Cells[2].Value.ToString())
                            {
                                // The break directly after Remove stops the foreach before it
                                // moves on over the changed row collection.
                                grid.Rows.Remove(dr);
                                break;
                            }
                        }
                    }
                }
                RefreashGrid(tn.Nodes, grid);
            }
        }

        /// <summary>
        /// Renumbers column 0 from 1 in the current row order, so three rows get "1", "2" and "3";
        /// call it after rows are added or removed.
        /// </summary>
        void ModifyIndex(DataGridView gridDisplayItems)
        {
            int Index = 1;
            foreach (DataGridViewRow dr in gridDisplayItems.Rows)
            {
                dr.Cells[0].Value = Index.ToString();
                Index++;
            }
        }

        #region 设置树用的代码
        /// <summary>
        /// Sets every ancestor of currNode to state, up to and including the root-level node. For a
        /// level-2 node it sets the level-1 parent, recurses once to set the level-0 node, and then
        /// stops because that node has no parent. currNode must itself have a parent.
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
        /// Pushes state down to every descendant, depth first; a leaf returns at once.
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
        #endregion
     
        /// <summary>
        /// Reads the ticked settings from the meter into the controls. The primary and meter
        /// addresses are left-padded to two characters before SetPara, so a PriAddr of "7" is sent
        /// as "07".
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";//获取ini文件路径
            string sCom = inifile.ReadStrValue("COM", "COM", "COM1");
            // The numeric settings go through Convert, so a non-numeric entry throws here, before
            // the try block; no handshake happens and the finally block does not run.
            int nBaudrate = Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int nSpp = Convert.ToInt32(inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWaitt = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nLoops = Convert.ToUInt32(inifile.ReadStrValue("Config", "LoopNums", "1"));
            // Cleared so that a stop left over from an earlier run does not end this read at once.
            stop = false;
            #region 初始化变量
            Protocol.Protocol dlms = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            dlms.RS485 = Convert.ToBoolean(inifile.ReadStrValue("COM", "RS485", "False"));
            string sNo = inifile.ReadStrValue("Config", "MeterNo", "");
            string pA = inifile.ReadStrValue("Config", "PriAddr", "17");
            string mA = inifile.ReadStrValue("Config", "MeterAddr", "");
            string pwd = inifile.ReadStrValue("Config", "Password", "");
            dlms.SetCom(sCom, nBaudrate); //设置串口号和波特率
            dlms.SetPara(pA.PadLeft(2, '0'), mA.PadLeft(2, '0'), sNo); //设置地址
            dlms.Password = pwd; //设置密码
            dlms.EK = null;
            dlms.SleeppingTime = nSpp;// 获取 & 设置发送延时时间
            dlms.WaittingTime = nWaitt;// 获取 & 设置等待延时时间
            #endregion
            string pErrorCode = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Kept disabled for the whole read so a second click cannot start another session;
                // the finally block enables it again.
                this.btnReadMeter.Enabled = false;
                #region 两次握手（从站模式不用握手）
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A failed handshake returns from inside the try block, so the finally block still
                // resets the meter and closes the port.
                if (!dlms.ShakingHand(ref pErrorCode))
                {
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + dlms.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(pErrorCode));
                    return;
                }
                #endregion
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string cmd = string.Empty;
                string meterCmd = string.Empty;
                // The slot number i picks one setting. The value switch after the read and
                // btnWriteMeter_Click use the same numbering. An unticked slot goes straight to
                // the next pass through continue, before any database or meter traffic.
                for (int i = 0; i < 9; i++)
                {
                    // The read runs on the UI thread, so this lets the form repaint and handle
                    // input between meter exchanges.
                    Application.DoEvents();
                    if (stop) return;
                    int icmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (ckDigiNums.Checked == false) continue;
                            icmdid = 500015; 
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            break;
                        case 1:
                            if (ckLXTime.Checked == false) continue;
                            icmdid = 501007;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckLXTime.Text + "......");
                            break;
                        case 2:
                            if (cbVol.Checked == false) continue;
                            icmdid = 500099;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbVol.Text + "......");
                            break;
                        case 3:
                            if (cbCur.Checked == false) continue;
                            icmdid = 500100;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbCur.Text + "......");
                            break;
                        case 4:
                            if (cbPower.Checked == false) continue;
                            icmdid = 500101;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            break;
                        case 5:
                            if (cbTest.Checked == false) continue;
                            icmdid = 500021;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            break;
                        case 6:
                            if (cbBackLight.Checked == false) continue;
                            icmdid = 501037;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbBackLight.Text + "......");
                            break;
                        case 7:
                            if (cbBackLightSpan.Checked == false) continue;
                            icmdid = 501038;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbBackLightSpan.Text + "......");
                            break;
                        case 8:
                            if (cbKeyPress.Checked == false) continue;
                            icmdid = 501039;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbKeyPress.Text + "......");
                            break;
                    }

                    //获取数据标识对应的sql命令（sql覆盖了章程中需要的类型的命令）
                    cmd = "Select * From Command_DLMS Where CmdID={0}";
                    cmd = string.Format(cmd, icmdid);
                    // A command ID with no row in Command_DLMS is skipped without any log line.
                    DataTable tab = database.GetTable(cmd);
                    if (tab.Rows.Count == 0)
                    {
                        continue;
                    }
                    string sOriginalData_temp = "";
                    int scaler = 0;
                    string units = "";
                    string sObis = tab.Rows[0]["Obis"].ToString();
                    int cmdid = Convert.ToInt32(tab.Rows[0]["CmdID"].ToString());
                    sObis = format.OBISToString(sObis);
                    meterCmd = tab.Rows[0]["ClassID"].ToString() + sObis + tab.Rows[0]["Attribute"].ToString();
                    // The scaler and units stored on the row are defaults; the branch below
                    // replaces them for class 0003 or 0004 rows that read attribute 0200.
                    scaler = Convert.ToInt16(tab.Rows[0]["scaler"].ToString());
                    units = tab.Rows[0]["DataUnits"].ToString();
                    //scaler和units字段的不适用于电量
                    if ((tab.Rows[0]["ClassID"].ToString() == "0003" ||
                           tab.Rows[0]["ClassID"].ToString() == "0004") &&
                            tab.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        // For such rows the scaler and unit are read from the meter first, using
                        // the same class and OBIS with attribute 0300. The detail text is split on
                        // a comma into a scaler and a unit code; for example "-2,30" gives scaler
                        // -2 and the unit name that GetDlmsUnit returns for byte 30. If this read
                        // fails, the whole slot is skipped.
                        string cmdSU = tab.Rows[0]["ClassID"].ToString() + sObis + "0300";
                        dlms.MeterCmd = cmdSU;
                        sOriginalData_temp = dlms.Read();
                        if (sOriginalData_temp == "" || sOriginalData_temp == null)
                        {
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + dlms.ReturnErrorInfo + ")\r");                            
                            continue;
                        }
                        sOriginalData_temp = format.GetDetailData_DLMS(sOriginalData_temp);
                        string[] SU = sOriginalData_temp.Split(new char[] { ',' });
                        scaler = Convert.ToInt16(SU[0]);
                        units = format.GetDlmsUnit(Convert.ToByte(SU[1]));
                    }

                    // MeterCmd is set again because the scaler read above may have replaced it;
                    // the same session is reused.
                    dlms.MeterCmd = meterCmd;
                    sOriginalData_temp = dlms.Read();
                    // A null or empty reply counts as a failure for this slot only, and the loop
                    // moves on to the next ticked slot.
                    if (sOriginalData_temp == "" || sOriginalData_temp == null)
                    {
                        ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + dlms.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    else
                    {
                        ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    }
                    //分别将规范数据赋值给控件
                    switch (i)
                    {
                        case 0:
                            // Bit 0x08 of the value selects MWh in cbUnit and is then cleared; the
                            // low hex digit gives the count after the plus sign. For a value of
                            // 121 (0x79) the unit becomes MWh, by becomes 0x71, X2 gives "71", the
                            // digit is 1 and snum is "7+1". A result that is not in cbDigiNums'
                            // list falls back to the first item.
                            byte by = Convert.ToByte(format.GetDetailDataWithScalerAndUnit(cmdid, sOriginalData_temp, scaler, ""));
                            if ((by & 0x08) == 0x08)
                            {
                                cbUnit.SelectedIndex = 1;
                                by -= 0x08;
                            }
                            else
                                cbUnit.SelectedIndex = 0;
                            sOriginalData_temp = by.ToString("X2");
                            string snum = (8 - int.Parse(sOriginalData_temp.Substring(1, 1))).ToString() + "+" + sOriginalData_temp.Substring(1, 1);
                            cbDigiNums.SelectedIndex = cbDigiNums.Items.IndexOf(snum) == -1 ? 0 : cbDigiNums.Items.IndexOf(snum);
                            break;
                        case 1:
                            // NumericUpDown throws for a value outside its 2 to 99 range; the
                            // exception reaches the catch below and ends the remaining slots.
                            numLXTime.Value = Convert.ToInt16(format.GetDetailDataWithScalerAndUnit(cmdid, sOriginalData_temp, scaler, ""));
                            break;
                        case 2:
                            // Cases 2 to 5 parse the raw reply, not the scaled detail. Its
                            // characters at offsets 2 and 3 are read as a decimal index, so "02"
                            // there selects index 2; an index past the combo's items throws.
                            cmbVol.SelectedIndex = int.Parse(sOriginalData_temp.Substring(2, 2));
                            break;
                        case 3:
                            cmbCur.SelectedIndex = int.Parse(sOriginalData_temp.Substring(2, 2));
                            break;
                        case 4:
                            cmbPower.SelectedIndex = int.Parse(sOriginalData_temp.Substring(2, 2));
                            break;
                        case 5:
                            cmbTest.SelectedIndex = int.Parse(sOriginalData_temp.Substring(2, 2));
                            break;
                        case 6:
                            NudBackLight.Value = Convert.ToInt16(format.GetDetailDataWithScalerAndUnit(cmdid, sOriginalData_temp, scaler, ""));
                            break;
                        case 7:
                            // Hours and minutes are read as decimal pairs at offsets 4, 6, 8 and
                            // 10 of the raw reply, the same layout Write builds after its
                            // four-character prefix; a tail of "18002300" gives 18:00 to 23:00.
                            // The date part is fixed because the pickers show only HH:mm.
                            dtTimeFrom.Value = new DateTime(2017, 3, 10, int.Parse(sOriginalData_temp.Substring(4, 2)), int.Parse(sOriginalData_temp.Substring(6, 2)), 0);
                            dtTimeTo.Value = new DateTime(2017, 3, 10, int.Parse(sOriginalData_temp.Substring(8, 2)), int.Parse(sOriginalData_temp.Substring(10, 2)), 0);
                            break;
                        case 8:
                            nudKeyPress.Value = Convert.ToInt16(format.GetDetailDataWithScalerAndUnit(cmdid, sOriginalData_temp, scaler, ""));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, "\r\n" + ex.Message + "\r");
            }
            finally
            {
                // Any exception in the loop is logged by the catch and ends the remaining slots.
                // This block then resets the meter and closes the port on every exit from the try
                // block, including an early return after a failed handshake or a stop request.
                dlms.ResetMeter();          // 电表复位
                dlms.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Rebuilds the grid and the tree ticks from a raw display-list reply. After the first four
        /// characters, each 16-character block holds one entry. The first four characters of each
        /// block are dropped, and the remaining twelve are read as six hex bytes written in decimal
        /// with dots between them, so "00002A0000FF" becomes "0.0.42.0.0.255". Each dotted string
        /// is looked up in DisplayItems.DLMS_Obis; unknown entries are skipped, and known ones add
        /// a row and tick the matching tree node.
        /// </summary>
        private void ShowDislpayItems(string data, TreeView treeAllDisplayItems, DataGridView gridDisplayItems)
        {
            ClearAllChecked(treeAllDisplayItems.Nodes);
            gridDisplayItems.Rows.Clear();
            //去掉前面4位ID号
            string sOriData = data.Substring(4, data.Length - 4);
            //分解OBIS
            string[] sOBIS = new string[sOriData.Length / 16];
            // Integer division drops any trailing characters that do not fill a whole 16-character
            // block.
            for (int i = 0; i < sOBIS.Length; i++)
            {
                string s = sOriData.Substring(i * 16, 16);
                //去掉07 0008 2b01 ff00 00000000 
                s = s.Substring(4, 12);
                string OBIS = "";
                for (int j = 0; j < 6; j++)
                    OBIS += Convert.ToByte(s.Substring(2 * j, 2), 16).ToString() + ".";
                // Removes the trailing dot that the loop leaves behind.
                OBIS = OBIS.Substring(0, OBIS.Length - 1);
                sOBIS[i] = OBIS;
                //通过OBIS找到相关信息并显示
                //通过OBIS获得显示项目ID
                string sql = "Select * From DisplayItems Where DLMS_Obis='{0}'";
                sql = string.Format(sql, OBIS);
                DataTable tTemp = database.GetTable(sql);
                if (tTemp.Rows.Count == 0)
                {
                    continue;
                }
                string sItemID = tTemp.Rows[0]["Item"].ToString();
                //添加至DataGridView中
                gridDisplayItems.Rows.Add();
                int rows = gridDisplayItems.Rows.Count - 1;
                gridDisplayItems.Rows[rows].Cells[2].Value = sItemID;
                string sTemp = tTemp.Rows[0]["Item"].ToString();
                sTemp = lang.GetLanguage("DisplayItem" + sTemp);
                // Column 1 shows the IEC_L_Obis text and the localized item name, whose language
                // key is "DisplayItem" followed by the item number.
                gridDisplayItems.Rows[rows].Cells[1].Value = tTemp.Rows[0]["IEC_L_Obis"].ToString() + "  " + sTemp;
                //通过sItemID设置treeitem中相应项目的check=true;               
                SetTreeItemsCheck(treeAllDisplayItems.Nodes, sItemID);
            }
        }

        /// <summary>
        /// Ticks the level-1 node whose Tag equals tag. A match breaks out of the current sibling
        /// list, skipping the matched node's children and its later siblings. Other branches are
        /// still searched, so a level-1 node with the same tag under a different parent is ticked
        /// too.
        /// </summary>
        private void SetTreeItemsCheck(TreeNodeCollection nodes, string tag)
        {
            foreach (TreeNode tn in nodes)
            {
                if (tn.Level == 1) //项目节点
                {
                    if (tn.Tag.ToString() == tag)
                    {
                        tn.Checked = true;
                        break;
                    }
                }
                SetTreeItemsCheck(tn.Nodes, tag);
            }
        }

        /// <summary>
        /// Unticks every node at every depth; ShowDislpayItems calls it before ticking nodes again
        /// from a reply.
        /// </summary>
        private void ClearAllChecked(TreeNodeCollection nodes)
        {
            foreach (TreeNode tn in nodes)
            {
                tn.Checked = false;
                ClearAllChecked(tn.Nodes);
            }
        }

        /// <summary>
        /// Builds the write form of the grid. For each row, the item ID in column 2 is looked up in
        /// DisplayItems, and its dotted DLMS_Obis is turned into two hex digits per part with
        /// "0906" in front, giving 16 characters per item; "0.0.42.0.0.255" becomes "0906" +
        /// "00002A0000FF". The blocks are joined with "&amp;". Every row's ID must exist in
        /// DisplayItems, and at least one row is needed because the final trim removes one
        /// character.
        /// </summary>
        private string GetDislpayDataString(DataGridView gridDisplayItems)
        {
            string sTemp = "";
            foreach (DataGridViewRow dr in gridDisplayItems.Rows)
            {
                string sItemID = dr.Cells[2].Value.ToString();
                string sql = string.Format("Select * From DisplayItems Where Item={0}", Convert.ToInt16(sItemID));
                DataTable data = database.GetTable(sql);
                string[] sOBIS = data.Rows[0]["DLMS_Obis"].ToString().Split(new char[] { '.' });
                string sData_temp = "";
                for (int i = 0; i < sOBIS.Length; i++)
                    sData_temp += Convert.ToByte(sOBIS[i]).ToString("X2");
                sData_temp = "0906" + sData_temp;
                sTemp += sData_temp;
            }
            string sSendCmd_temp = string.Empty;
            // The string is cut again in 16-character steps, so each item's block stays whole only
            // when its OBIS has exactly six parts.
            for (int i = 0; i < sTemp.Length / 16; i++)
                sSendCmd_temp = sSendCmd_temp + sTemp.Substring(i * 16, 16) + "&";
            sSendCmd_temp = sSendCmd_temp.Substring(0, sSendCmd_temp.Length - 1);
            return sSendCmd_temp;
        }

        /// <summary>
        /// Sends the ticked settings to the meter, using the same sys.cfg connection setup,
        /// handshake and nine-slot numbering as btnReadMeter_Click. There is no catch block, so an
        /// exception leaves the method once the finally block has reset the meter and closed the
        /// port.
        /// </summary>
        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = System.Windows.Forms.Application.StartupPath + "\\sys.cfg";//获取ini文件路径
            string sCom = inifile.ReadStrValue("COM", "COM", "COM1");
            int nBaudrate = Convert.ToInt32(inifile.ReadStrValue("COM", "BaudRate", "1200"));
            int nSpp = Convert.ToInt32(inifile.ReadStrValue("COM", "SleeppingTime", "200"));
            int nWaitt = Convert.ToInt32(inifile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint nLoops = Convert.ToUInt32(inifile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            #region 初始化变量
            Protocol.Protocol dlms = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            dlms.RS485 = Convert.ToBoolean(inifile.ReadStrValue("COM", "RS485", "False"));
            string sNo = inifile.ReadStrValue("Config", "MeterNo", "");
            string pA = inifile.ReadStrValue("Config", "PriAddr", "17");
            string mA = inifile.ReadStrValue("Config", "MeterAddr", "");
            string pwd = inifile.ReadStrValue("Config", "Password", "");
            dlms.SetCom(sCom, nBaudrate); //设置串口号和波特率
            dlms.SetPara(pA.PadLeft(2, '0'), mA.PadLeft(2, '0'), sNo); //设置地址
            dlms.Password = pwd; //设置密码
            dlms.EK = null;
            dlms.SleeppingTime = nSpp;// 获取 & 设置发送延时时间
            dlms.WaittingTime = nWaitt;// 获取 & 设置等待延时时间
            #endregion
            string ErrorCode = "";
            FormatData format = new FormatData();
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                this.btnWriteMeter.Enabled = false;
                #region 两次握手（从站模式不用握手）
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!dlms.ShakingHand(ref ErrorCode))
                {
                    ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + dlms.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(ErrorCode));
                    return;
                }
                #endregion
                ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string sCmd_temp = string.Empty;
                string meterCmd = string.Empty;
                string sWrite_temp = string.Empty;
                for (int i = 0; i < 9; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int icmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (ckDigiNums.Checked == false) continue;
                            icmdid = 500015;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            // The "a+b" text is read as a two-digit hex byte, MWh adds bit 0x08,
                            // and the decimal form is sent. "6+2" gives 0x62 = 98, or 0x6A = 106
                            // with MWh; Read reverses this using the low digit.
                            byte by = Convert.ToByte(cbDigiNums.Text.Replace("+", ""), 16);
                            if (cbUnit.Text == "MWh") by += 0x08;
                            sWrite_temp = by.ToString();
                            break;
                        case 1:
                            if (ckLXTime.Checked == false) continue;
                            icmdid = 501007;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, ckLXTime.Text + "......");
                            sWrite_temp = numLXTime.Text;
                            break;
                        case 2:
                            if (cbVol.Checked == false) continue;
                            icmdid = 500099;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbVol.Text + "......");
                            // The count is left-padded to two characters, so "3" becomes "03";
                            // Read takes the same two characters back from offset 2.
                            sWrite_temp = cmbVol.Text.PadLeft(2, '0');
                            break;
                        case 3:
                            if (cbCur.Checked == false) continue;
                            icmdid = 500100;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbCur.Text + "......");
                            sWrite_temp = cmbCur.Text.PadLeft(2, '0');
                            break;
                        case 4:
                            if (cbPower.Checked == false) continue;
                            icmdid = 500101;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            sWrite_temp = cmbPower.Text.PadLeft(2, '0');
                            break;
                        case 5:
                            if (cbTest.Checked == false) continue;
                            icmdid = 500021;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbTest.Text + "......");
                            // The selected index is sent, not the text, so "Enable" at index 1
                            // goes out as "01".
                            sWrite_temp = cmbTest.SelectedIndex.ToString().PadLeft(2, '0');
                            break;
                        case 6:
                            if (cbBackLight.Checked == false) continue;
                            icmdid = 501037;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbBackLight.Text + "......");
                            sWrite_temp = NudBackLight.Text;
                            break;
                        case 7:
                            if (cbBackLightSpan.Checked == false) continue;
                            icmdid = 501038;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbBackLightSpan.Text + "......");
                            // The four-character prefix is followed by HHmm from both pickers, so
                            // 18:00 to 23:00 gives "0904" + "18002300"; Read expects the times at
                            // offsets 4 to 11.
                            sWrite_temp = "0904" + dtTimeFrom.Value.ToString("HHmm") + dtTimeTo.Value.ToString("HHmm");
                            break;
                        case 8:
                            if (cbKeyPress.Checked == false) continue;
                            icmdid = 501039;
                            ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, cbKeyPress.Text + "......");
                            sWrite_temp = nudKeyPress.Text;
                            break;
                    }
                    //获取数据标识对应的sql命令（sql覆盖了章程中需要的类型的命令）
                    sCmd_temp = "Select * From Command_DLMS Where CmdID={0}";
                    sCmd_temp = string.Format(sCmd_temp, icmdid);
                    DataTable tabTemp = database.GetTable(sCmd_temp);
                    if (tabTemp.Rows.Count == 0)
                    {
                        continue;
                    }
                    int datatype = Convert.ToInt16(tabTemp.Rows[0]["DataType"].ToString());
                    sCmd_temp = tabTemp.Rows[0]["Obis"].ToString();
                    sCmd_temp = format.OBISToString(sCmd_temp);
                    meterCmd = tabTemp.Rows[0]["ClassID"].ToString() + sCmd_temp + tabTemp.Rows[0]["Attribute"].ToString();
                    // Write_YN from the command row goes to the session as WriteOrAction, and
                    // DataType goes to PackDlmsFormatData along with the text.
                    dlms.WriteOrAction = Convert.ToInt16(tabTemp.Rows[0]["Write_YN"].ToString());
                    dlms.MeterCmd = meterCmd;
                    dlms.WriteData = format.PackDlmsFormatData(sWrite_temp, datatype);
                    bool ret1 = dlms.Write();
                    // A failed write is logged, and only that slot is skipped.
                    if (!ret1)
                    {
                        ((Main_QuaviLin)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + dlms.ReturnErrorInfo + ")\r");                        
                        continue;
                    }
                    else
                        ((Main_QuaviLin)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");  
                }
                //信息变量赋值
                string sOperator = format.AscToStrHex(inifile.ReadStrValue("Config", "Operator", ""));
                // After the loop, one more write goes out whichever slots succeeded. It sends the
                // Operator value from sys.cfg, converted by AscToStrHex, to class 0001 at the
                // fixed OBIS with attribute 0200, packed with data type 9.
                dlms.WriteOrAction = 1;
                dlms.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                dlms.WriteData = format.PackDlmsFormatData(sOperator, 9);
                bool ret = dlms.Write();
            }            
            finally
            {
                dlms.ResetMeter();          // 电表复位
                dlms.CloseCom();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Copies the master tick to the five visible setting boxes; the hidden decimal and test
        /// boxes keep their own state.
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
        /// Builds a sample of the digit layout in lbDisplaySample from the "a+b" text and cbUnit.
        /// "6+2" with kWh gives "XXXXXX.XX kWh", while "8+0" gives "XXXXXXXX kWh" because a zero
        /// after the plus adds no dot. The text must be a single digit, a plus and a single digit.
        /// cbUnit's SelectedIndexChanged is wired here too, so changing the unit refreshes the
        /// sample.
        /// </summary>
        private void cbDigiNums_SelectedIndexChanged(object sender, EventArgs e)
        {
            int count1 = Convert.ToByte(cbDigiNums.Text.Substring(0, 1));
            int count2 = Convert.ToByte(cbDigiNums.Text.Substring(2, 1));
            // PadLeft pads the one-character "X" out to count1 characters, all of them X.
            string s = "X".PadLeft(count1, 'X');
            if (count2 != 0)
            {
                s += "." + "X".PadLeft(count2, 'X');
            }
            lbDisplaySample.Text = s + " " + cbUnit.Text;
        }

        private void treeAllDisplayItems3_AfterCheck(object sender, TreeViewEventArgs e)
        { }

        #region 巡显
        /// <summary>
        /// Packs slots 0 and 1 the same way Write does and hands the lines to CfgFile.Save. The
        /// first line is "#" plus the control caption, followed by one "#*command*data" line per
        /// slot. The loop makes five passes, but only cases 0 and 1 set a command ID; the other
        /// passes query CmdID 0 and continue when no row comes back.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            stop = false;
            FormatData format = new FormatData();
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                #region 创建列表文件
                ArrayList arr = new ArrayList();
                string sCmd_temp = string.Empty;
                string meterCmd = string.Empty;
                string sCmdData_temp = string.Empty;
                arr.Add("#" + this.Text);
                #endregion
                for (int i = 0; i < 5; i++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int icmdid = 0;
                    switch (i)
                    {
                        case 0:
                            if (ckDigiNums.Checked == false) continue;
                            icmdid = 500015;
                            byte by = Convert.ToByte(cbDigiNums.Text.Replace("+", ""), 16);
                            if (cbUnit.Text == "MWh") by += 0x08;
                            sCmdData_temp = by.ToString();
                            break;
                        case 1:
                            if (ckLXTime.Checked == false) continue;
                            icmdid = 501007;
                            sCmdData_temp = numLXTime.Text;
                            break;
                    }
                    //获取数据标识对应的sql命令（sql覆盖了章程中需要的类型的命令）
                    sCmd_temp = "Select * From Command_DLMS Where CmdID={0}";
                    sCmd_temp = string.Format(sCmd_temp, icmdid);
                    DataTable tabTemp = database.GetTable(sCmd_temp);
                    if (tabTemp.Rows.Count == 0)
                    {
                        continue;
                    }
                    int datatype = Convert.ToInt16(tabTemp.Rows[0]["DataType"].ToString());
                    sCmd_temp = tabTemp.Rows[0]["Obis"].ToString();
                    sCmd_temp = format.OBISToString(sCmd_temp);
                    meterCmd = tabTemp.Rows[0]["ClassID"].ToString() + sCmd_temp + tabTemp.Rows[0]["Attribute"].ToString();
                    sCmdData_temp = format.PackDlmsFormatData(sCmdData_temp, datatype);
                    arr.Add("#*" + meterCmd + "*" + sCmdData_temp);
                }
                CfgFile file = new CfgFile();
                file.Save(arr);
            }
            finally
            {
                // There is no catch block; an exception passes on to the caller once the cursor is
                // restored.
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        #endregion

        /// <summary>
        /// Stores MeterKind, the cbDigiNums index, the cbUnit index and the numLXTime value in an
        /// ini-style .dspf file under section CONFIG. Indexes are saved rather than texts, so
        /// Import depends on the combo item order staying the same.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveDlg = new SaveFileDialog();
            saveDlg.Filter = "Display configuration file(*.dspf)|*.dspf";
            if (saveDlg.ShowDialog() != DialogResult.OK)
                return;
            IniFiles.IniFiles inifile1 = new IniFiles.IniFiles();
            inifile1.IniFileName = saveDlg.FileName;
            //写入文件            
            inifile1.WriteStrValue("CONFIG", "MeterKind", MeterKind);
            inifile1.WriteStrValue("CONFIG", "cbDigiNums", cbDigiNums.SelectedIndex.ToString());
            inifile1.WriteStrValue("CONFIG", "cbUnit", cbUnit.SelectedIndex.ToString());
            inifile1.WriteStrValue("CONFIG", "numLXTime", numLXTime.Value.ToString());

            dlg.InfoDlg(lang.GetLanguage("SaveProjectOk"));
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog openDlg = new OpenFileDialog();
            openDlg.Filter = "Display configuration file(*.dspf)|*.dspf";
            if (openDlg.ShowDialog() != DialogResult.OK)
                return;
            IniFiles.IniFiles inifile = new IniFiles.IniFiles();
            inifile.IniFileName = openDlg.FileName;
            string sMeterKind = inifile.ReadStrValue("CONFIG", "MeterKind", "");
            // The comparison is exact, so the file must carry the same MeterKind that Load read
            // from sys.cfg.
            if (sMeterKind != this.MeterKind)
            {
                dlg.ErrorDlg(lang.GetLanguage("MeterNotMatch"));
                return;
            }
            // Settings are restored by index, and a missing key falls back to "0". Each index
            // assignment raises SelectedIndexChanged, which refreshes the sample label. numLXTime
            // accepts only 2 to 99, so a stored value outside that range throws.
            cbDigiNums.SelectedIndex = Convert.ToByte(inifile.ReadStrValue("CONFIG", "cbDigiNums", "0"));
            cbUnit.SelectedIndex = Convert.ToByte(inifile.ReadStrValue("CONFIG", "cbUnit", "0"));
            numLXTime.Value = Convert.ToInt16(inifile.ReadStrValue("CONFIG", "numLXTime", "0"));
        }
    }
}
