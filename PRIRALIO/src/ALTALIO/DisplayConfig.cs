/*
 * Reads and writes a meter's LCD display settings over a DLMS link, and saves or imports a few of
 * them as a local file. On load the meter kind comes from sys.cfg, the labels are localized and
 * the combo boxes get their defaults. The read and write handlers build a fresh Protocol from the
 * serial settings in sys.cfg and shake hands. Each then walks nine fixed items: a ticked box picks
 * a command ID, a Command_DLMS row turns it into ClassID + OBIS + attribute, and the value is
 * decoded into the controls or packed from them. The stop flag is checked before each item, and
 * every exit resets the meter and closes the port. Tree and grid helpers convert display-item
 * lists between packed OBIS hex and DisplayItems rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using Database;

namespace PRIRALIO.ALTALIO
{
    public class DisplayConfig : UserControl
    {
        private GroupBox gbAll;
        private CheckBox ckAll;
        private Panel panel1;
        private Panel panel2;
        private Button btnReadMeter;
        private Button btnWriteMeter;
        private Label label1;
        private NumericUpDown numLXTime;
        private CheckBox ckLXTime;
        private ComboBox cbDigiNums;
        private CheckBox ckDigiNums;
        private Form main;
        private Panel panel3;
        private Panel panel4;
        private Label lbSample;
        private Label lbUnit;
        private ComboBox cbUnit;
        private Label lbDisplaySample;
        private Button btnExportCfg;
        private Button btnImport;
        private Button btnSave;
        /// <summary>
        /// Maps text keys to localized strings for labels, log lines and dialog messages.
        /// </summary>
        private Language lang = new Language();
        private FormatData format = new FormatData();
        /// <summary>
        /// Shows the error and information dialogs used by the handshake, save and import paths.
        /// </summary>
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked before each item in the read, write and export loops, which return at once when
        /// it is true; read and write set it to false before they start.
        /// </summary>
        private bool stop = false;
        /// <summary>
        /// Query helper for the Command_DLMS and DisplayItems tables; every lookup in this class
        /// reads only the first matching row.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        private ComboBox cmbTest;
        private CheckBox cbTest;
        private ComboBox cmbPower;
        private CheckBox cbPower;
        private ComboBox cmbCur;
        private CheckBox cbCur;
        private ComboBox cmbVol;
        private CheckBox cbVol;
        /// <summary>
        /// Meter kind read from sys.cfg on load; Save writes it into the file and Import refuses a
        /// file whose kind differs.
        /// </summary>
        private string MeterKind = "";
        private DataTable tabDislpayGroup = new DataTable();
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
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// canread and canwrite only set the starting enabled state of the read and write buttons;
        /// each handler disables its own button while it runs and enables it again when it
        /// finishes.
        /// </summary>
        public DisplayConfig(Main_ALTALIO m, bool canread, bool canwrite)
        {
            InitializeComponent();
            // Kept as a Form; the handlers cast it to Main_ALTALIO to write log lines.
            this.main = m;
            this.btnReadMeter.Enabled = canread;
            this.btnWriteMeter.Enabled = canwrite;
        }

        /// <summary>
        /// sys.cfg is looked up in the application's startup folder; a missing MeterKind key leaves
        /// the kind as an empty string.
        /// </summary>
        private void DisplayConfig_Load(object sender, EventArgs e)
        {
            IniFiles.IniFiles sysIniFile = new IniFiles.IniFiles();
            sysIniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            this.MeterKind = sysIniFile.ReadStrValue("Config", "MeterKind", "");

            GetLocalLanguage();

            // The digit layout is set before the unit; the unit change runs the same sample
            // handler, so the sample ends with the unit text.
            this.cbDigiNums.SelectedIndex = 0;
            this.cbUnit.SelectedIndex = 0;
            this.cmbCur.SelectedIndex = 0;
            this.cmbVol.SelectedIndex = 0;
            this.cmbPower.SelectedIndex = 0;
            // Index 1 is "Enable".
            this.cmbTest.SelectedIndex = 1;
        }

        /// <summary>
        /// ckAll shows the same title as the control, so both change together when the language
        /// changes.
        /// </summary>
        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("LCDDisplayConfig");
            this.ckAll.Text = this.Text;
            this.ckDigiNums.Text = lang.GetLanguage("DlmsCmd500015");
            this.lbUnit.Text = lang.GetLanguage("Unit");
            this.lbSample.Text = lang.GetLanguage("Sample");
            this.ckLXTime.Text = lang.GetLanguage("DlmsCmd501007");
            this.btnReadMeter.Text = lang.GetLanguage("Read");
            this.btnWriteMeter.Text = lang.GetLanguage("Write");
            this.btnSave.Text = lang.GetLanguage("Save");
            this.btnImport.Text = lang.GetLanguage("Import");
            this.lbTo.Text = lang.GetLanguage("To");
            this.cbBackLight.Text = lang.GetLanguage("DlmsCmd501037");
            this.cbBackLightSpan.Text = lang.GetLanguage("DlmsCmd501038");
            cbKeyPress.Text = lang.GetLanguage("DlmsCmd501039");
        }

        #region ***字符处理***

        /// <summary>
        /// 刷新数据列表
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="grid"></param>
        private void RefreashGrid(TreeNodeCollection nodes, DataGridView grid)
        {
            // Depth-first walk: after handling a node, the recursive call at the end visits its
            // children, so one call keeps every level-1 node in the tree in step with the grid.
            foreach (TreeNode node in nodes)
            {
                // Only level-1 nodes map to grid rows, matched by Tag against cell 2. A checked
                // node is added only when no row has its tag, so rows are never duplicated.
                if (node.Level == 1)
                    if (node.Checked)
                    {
                        bool blnFound = false;
                        foreach (DataGridViewRow row in grid.Rows)
                        {
                            // Assumes every level-1 node has a Tag and every row has a value in
                            // cell 2; a null in either throws here.
                            if (node.Tag.ToString() == row.Cells[2].Value.ToString())
                            {
                                blnFound = true;
                                break;
                            }
                        }
                        if (!blnFound)
                        {
                            // A new row gets the tag in cell 2 and the node text in cell 1; the
                            // position in cell 0 is left empty until ModifyIndex runs.
                            grid.Rows.Add();
                            int i = grid.Rows.Count - 1;
                            grid.Rows[i].Cells[2].Value = node.Tag;
                            grid.Rows[i].Cells[1].Value = node.Text;
                        }
                    }
                    else
                    {
                        foreach (DataGridViewRow row in grid.Rows)
                        {
                            if (node.Tag.ToString() == row.Cells[2].Value.ToString())
                            {
                                // Breaks right after Remove so the row collection is not
                                // enumerated after it changes; only the first row with this tag is
                                // removed.
                                grid.Rows.Remove(row);
                                break;
                            }
                        }
                    }
                RefreashGrid(node.Nodes, grid);
            }
        }

        /// <summary>
        /// 调整序号
        /// </summary>
        /// <param name="gridDisplayItems"></param>
        private void ModifyIndex(DataGridView gridDisplayItems)
        {
            // Numbers the rows in their current order, so the first row is "1" and a grid of three
            // rows ends with "3".
            int index = 1;
            foreach (DataGridViewRow row in gridDisplayItems.Rows)
            {
                // Column 0 holds the 1-based position, rewritten after rows are added or removed.
                row.Cells[0].Value = index.ToString();
                index++;
            }
        }

        #endregion

        #region ***树状列表控制***

        /// <summary>
        /// 设置父节点的选中状态
        /// </summary>
        /// <param name="currNode"></param>
        /// <param name="state"></param>
        private void setParentNodeCheckedState(TreeNode currNode, bool state)
        {
            // Precondition: currNode has a parent. Every ancestor up to the top-level node gets
            // the same state.
            TreeNode parentNode = currNode.Parent;
            parentNode.Checked = state;
            // Recursion stops once the parent is a top-level node, whose own parent is null.
            if (currNode.Parent.Parent != null)
            {
                setParentNodeCheckedState(currNode.Parent, state);
            }
        }

        /// <summary>
        /// 设置子节点的选中状态
        /// </summary>
        /// <param name="currNode"></param>
        /// <param name="state"></param>
        private void setChildNodeCheckedState(TreeNode currNode, bool state)
        {
            // Every descendant at each depth gets the same state; a leaf node returns at once.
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

        #region ***事件处理***

        /// <summary>
        /// 读取电能表数据
        /// </summary>
        private void btnReadMeter_Click(object sender, EventArgs e)
        {
            // Each ReadStrValue fallback, such as COM1 at 1200 baud, is used only when the key is
            // absent from sys.cfg.
            IniFiles.IniFiles sysIniFile = new IniFiles.IniFiles();
            sysIniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string Com = sysIniFile.ReadStrValue("COM", "COM", "COM1");
            // These settings must be numeric text; a bad value throws here, before the try, so
            // nothing is logged.
            int BaudRate = Convert.ToInt32(sysIniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(sysIniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(sysIniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(sysIniFile.ReadStrValue("Config", "LoopNums", "1"));
            // Reset here so a stop set during an earlier run doesn't end this one before it
            // starts.
            stop = false;
            // A new Protocol is made on each click and is reset and closed in the finally block,
            // so no connection outlives the handler.
            Protocol.Protocol m_protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            m_protocol.RS485 = Convert.ToBoolean(sysIniFile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = sysIniFile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = sysIniFile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = sysIniFile.ReadStrValue("Config", "MeterAddr", "");
            string Password = sysIniFile.ReadStrValue("Config", "Password", "");
            m_protocol.SetCom(Com, BaudRate);
            // Addresses are padded to two characters, so "5" becomes "05"; "17" is unchanged.
            m_protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            m_protocol.Password = Password;
            m_protocol.EK = null;
            m_protocol.SleeppingTime = SleeppingTime;
            m_protocol.WaittingTime = WaittingTime;
            string errinfo = "";

            FormatData format = new FormatData();

            try
            {
                // The wait cursor and the disabled button last for the whole exchange; the finally
                // block puts both back.
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                #region ***初始化***

                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On a failed handshake no command is sent; the finally block still resets the
                // meter and closes the port.
                if (!m_protocol.ShakingHand(ref errinfo))
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + m_protocol.ReturnErrorInfo + ")\r");
                    // ShakingHand passes back a text key through errinfo, which is looked up for
                    // the dialog; the log line shows the protocol's own error text.
                    dlg.ErrorDlg(lang.GetLanguage(errinfo));
                    return;
                }
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                #region ***读命令***

                string strsql = string.Empty;
                string strCmd = string.Empty;
                // Fixed order of the nine items; the index decides both the command ID here and
                // how the reply is decoded below, so both switches must change together. Unchecked
                // items are skipped with no log line.
                for (int i = 0; i < 9; i++)
                {
                    // Pumps UI messages so the screen stays responsive and a set stop flag is seen
                    // before the next command. Returning here still runs the finally block, which
                    // resets the meter and closes the port.
                    Application.DoEvents();
                    if (stop) return;

                    // Each of the nine cases either skips the item or sets a non-zero ID, so the
                    // query below never runs with 0.
                    int CmdID = 0;
                    switch (i)
                    {
                        case 0:
                            if (!ckDigiNums.Checked) continue;
                            CmdID = 500015;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            break;
                        case 1:
                            if (!ckLXTime.Checked) continue;
                            CmdID = 501007;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckLXTime.Text + "......");
                            break;
                        case 2:
                            if (!cbVol.Checked) continue;
                            CmdID = 500099;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbVol.Text + "......");
                            break;
                        case 3:
                            if (!cbCur.Checked) continue;
                            CmdID = 500100;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbCur.Text + "......");
                            break;
                        case 4:
                            if (!cbPower.Checked) continue;
                            CmdID = 500101;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            break;
                        case 5:
                            if (!cbTest.Checked) continue;
                            CmdID = 500021;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            break;
                        case 6:
                            if (!cbBackLight.Checked) continue;
                            CmdID = 501037;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbBackLight.Text + "......");
                            break;
                        case 7:
                            if (!cbBackLightSpan.Checked) continue;
                            CmdID = 501038;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbBackLightSpan.Text + "......");
                            break;
                        case 8:
                            if (!cbKeyPress.Checked) continue;
                            CmdID = 501039;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbKeyPress.Text + "......");
                            break;
                    }
                    strsql = "Select * From Command_DLMS Where CmdID={0}";
                    strsql = string.Format(strsql, CmdID);
                    // The row supplies ClassID, Obis, Attribute, scaler and DataUnits; only the
                    // first row is used.
                    DataTable tabCommand = database.GetTable(strsql);
                    // A command ID missing from Command_DLMS skips the item silently, leaving its
                    // log line without a result.
                    if (tabCommand.Rows.Count == 0) continue;

                    string DataUnits = "";
                    int scaler = 0;
                    string obis = tabCommand.Rows[0]["Obis"].ToString();
                    // This ID, not the loop index, tells GetDetailDataWithScalerAndUnit how to
                    // decode the reply.
                    int id = Convert.ToInt32(tabCommand.Rows[0]["CmdID"].ToString());
                    // The table stores OBIS in the form OBISToString takes; its result goes
                    // straight into the command text.
                    obis = format.OBISToString(obis);
                    // Command is ClassID, then the OBIS text, then Attribute, concatenated.
                    strCmd = tabCommand.Rows[0]["ClassID"].ToString() + obis + tabCommand.Rows[0]["Attribute"].ToString();
                    scaler = Convert.ToInt16(tabCommand.Rows[0]["scaler"].ToString());
                    // These table values are the scale and unit used unless the scaler-unit read
                    // below replaces them.
                    DataUnits = tabCommand.Rows[0]["DataUnits"].ToString();

                    #region ***增加scaler-unit***
                    string classid = tabCommand.Rows[0]["ClassID"].ToString();
                    // Register (class 3) and extended register (class 4) value attributes (0200)
                    // have their scale and unit in attribute 0300. That pair is read first and
                    // replaces the table's scaler and DataUnits. If that read fails, the value
                    // read for this item is skipped too.
                    if ((classid == "0003" || classid == "0004") && tabCommand.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        string cmd = tabCommand.Rows[0]["ClassID"].ToString() + obis + "0300";
                        m_protocol.MeterCmd = cmd;
                        // strsql is reused to hold the raw reply text; an empty or null reply
                        // counts as a failure.
                        strsql = m_protocol.Read();
                        if (strsql == "" || strsql == null)
                        {
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + m_protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        strsql = format.GetDetailData_DLMS(strsql);
                        // The scaler-unit reply is expected as "scaler,unit"; the unit byte is
                        // mapped to its text by GetDlmsUnit.
                        string[] items = strsql.Split(',');
                        // Convert.ToInt16 and Convert.ToByte throw on a reply that isn't numeric
                        // text, and the catch then ends the whole read.
                        scaler = Convert.ToInt16(items[0]);
                        DataUnits = format.GetDlmsUnit(Convert.ToByte(items[1]));
                    }
                    #endregion


                    #region 读取
                    m_protocol.MeterCmd = strCmd;
                    // Reads the item's value attribute; the raw reply is kept in strsql for the
                    // decoding switch below.
                    strsql = m_protocol.Read();

                    if (strsql == "" || strsql == null)
                    {
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + m_protocol.ReturnErrorInfo + ")\r");
                    }
                    else
                    {
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                        switch (i)
                        {
                            case 0:
                                // The decoded value must fit in a byte; anything above 255 throws
                                // and ends the read through the catch.
                                byte item1 = Convert.ToByte(format.GetDetailDataWithScalerAndUnit(id, strsql, scaler, ""));
                                // Bit 0x08 flags MWh and is cleared before the digit layout is
                                // decoded. Example: 106 (0x6A) sets MWh and leaves 98 (0x62).
                                if ((item1 & 0x08) == 0x08)
                                {
                                    // cbUnit is disabled in the designer, so a read is the only
                                    // way its selection changes here.
                                    this.cbUnit.SelectedIndex = 1;
                                    item1 -= 8;
                                }
                                else
                                    this.cbUnit.SelectedIndex = 0;
                                // Two hex characters, so the low nibble is always at offset 1.
                                // Example: 0x53 gives "53", 3 decimals, and so "5+3".
                                strsql = item1.ToString("X2");
                                // Low nibble of the hex text is the decimal digit count; integer
                                // digits are 8 minus it. Example: 0x62 gives "62", so "2" decimals
                                // and "6+2". A layout not in the list falls back to index 0.
                                string value = (8 - int.Parse(strsql.Substring(1, 1))).ToString() + "+" + strsql.Substring(1, 1);
                                this.cbDigiNums.SelectedIndex = this.cbDigiNums.Items.IndexOf(value) == -1 ? 0 : this.cbDigiNums.Items.IndexOf(value);
                                break;
                            case 1:
                                // NumericUpDown throws when the value lies outside
                                // Minimum..Maximum (2-99 here, 10-254 for the backlight and key
                                // times), so the value is held within that range.
                                this.numLXTime.Value = ClampToRange(this.numLXTime, Convert.ToInt16(format.GetDetailDataWithScalerAndUnit(id, strsql, scaler, "")));
                                break;
                            case 2:
                                // Byte at offsets 2-3 of the reply is parsed as a decimal index
                                // into the 0-3 list. A value outside the list throws, and the
                                // catch then ends the whole read.
                                this.cmbVol.SelectedIndex = int.Parse(strsql.Substring(2, 2));
                                break;
                            case 3:
                                // Decoded the same way as the voltage item: two characters from
                                // offset 2, read as a decimal index.
                                this.cmbCur.SelectedIndex = int.Parse(strsql.Substring(2, 2));
                                break;
                            case 4:
                                this.cmbPower.SelectedIndex = int.Parse(strsql.Substring(2, 2));
                                break;
                            case 5:
                                // cmbTest holds only two entries, so a parsed value above 1
                                // throws.
                                this.cmbTest.SelectedIndex = int.Parse(strsql.Substring(2, 2));
                                break;
                            case 6:
                                this.NudBackLight.Value = ClampToRange(this.NudBackLight, Convert.ToInt16(format.GetDetailDataWithScalerAndUnit(id, strsql, scaler, "")));
                                break;
                            case 7:
                                // Only the hour and minute come from the meter, parsed as decimal
                                // text from the HHmm layout; the date part is a fixed placeholder
                                // the pickers never show.
                                this.dtTimeFrom.Value = new DateTime(2017, 3, 10, int.Parse(strsql.Substring(04, 2)), int.Parse(strsql.Substring(06, 2)), 0);
                                // Example: a reply "090406301545" sets 06:30 as the start and
                                // 15:45 as the end.
                                this.dtTimeTo.Value = new DateTime(2017, 3, 10, int.Parse(strsql.Substring(08, 2)), int.Parse(strsql.Substring(10, 2)), 0);
                                break;
                            case 8:
                                this.nudKeyPress.Value = ClampToRange(this.nudKeyPress, Convert.ToInt16(format.GetDetailDataWithScalerAndUnit(id, strsql, scaler, "")));
                                break;
                        }
                    }
                    #endregion

                }
                #endregion
            }
            catch (Exception ex)
            {
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, "\r\n" + ex.Message + "\r");
            }
            finally
            {
                // Runs on every exit, including the early returns for a failed handshake or a
                // stop.
                m_protocol.ResetMeter();
                m_protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnReadMeter.Enabled = true;
            }
        }


        /// <summary>
        /// /显示数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="treeAllDisplayItems"></param>
        /// <param name="gridDisplayItems"></param>
        private void ShowDislpayItems(string data, TreeView treeAllDisplayItems, DataGridView gridDisplayItems)
        {
            // Clears the tree and the grid first, so afterwards only the items in data are checked
            // and listed.
            ClearAllChecked(treeAllDisplayItems.Nodes);
            gridDisplayItems.Rows.Clear();

            // Skips the 4-character array header; the rest is split into 16-character entries, and
            // a trailing partial entry is ignored.
            string strProfileValue = data.Substring(4, data.Length - 4);
            // Example: a 36-character string is a 4-character header plus 32 characters, giving
            // two 16-character entries.
            string[] items = new string[strProfileValue.Length / 16];
            for (int i = 0; i < items.Length; i++)
            {
                string code = strProfileValue.Substring(i * 16, 16);
                // Drops the 4-character "0906" prefix and turns the six hex bytes into dotted
                // decimals. Example: "09060100010800FF" gives "1.0.1.8.0.255".
                code = code.Substring(4, 12);
                string value1 = "";
                for (int j = 0; j < 6; j++)
                    value1 = value1 + Convert.ToByte(code.Substring(2 * j, 2), 16).ToString() + ".";
                // Removes the trailing dot left by the loop, so six bytes give five separating
                // dots.
                value1 = value1.Substring(0, value1.Length - 1);
                items[i] = value1;
                // The dotted text is matched against DLMS_Obis with exact string equality, so
                // "1.0.1.8.0.255" must be stored in that same form.
                string strsql = "Select * From DisplayItems Where DLMS_Obis='{0}'";
                strsql = string.Format(strsql, value1);
                DataTable tabData = database.GetTable(strsql);
                // Entries with no DisplayItems row are left out of both the grid and the tree.
                if (tabData.Rows.Count == 0) continue;
                string strColumn = tabData.Rows[0]["Item"].ToString();

                gridDisplayItems.Rows.Add();
                int index = gridDisplayItems.Rows.Count - 1;
                // Cell 2 keeps the Item key that RefreashGrid and SetTreeItemsCheck compare
                // against node tags; cell 0 is not filled here.
                gridDisplayItems.Rows[index].Cells[2].Value = strColumn;
                string strTemp = tabData.Rows[0]["Item"].ToString();
                strTemp = lang.GetLanguage("DisplayItem" + strTemp);
                // The shown text is the IEC_L_Obis code, two spaces, then the localized name
                // stored under "DisplayItem" plus the Item key.
                gridDisplayItems.Rows[index].Cells[1].Value = tabData.Rows[0]["IEC_L_Obis"].ToString() + "  " + strTemp;

                // Checks the tree node whose Tag equals the Item key, so the tree and the grid end
                // up matching.
                SetTreeItemsCheck(treeAllDisplayItems.Nodes, strColumn);
            }
        }

        /// <summary>
        /// 设置所选择项目的选中状态
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="tag"></param>
        private void SetTreeItemsCheck(TreeNodeCollection nodes, string tag)
        {
            // Only level-1 nodes are compared with the tag; nodes at other levels are only
            // searched through for their children.
            foreach (TreeNode node in nodes)
            {
                if (node.Level == 1)
                {
                    if (node.Tag.ToString() == tag)
                    {
                        node.Checked = true;
                        // This return ends only the current level; outer levels keep searching
                        // their later siblings.
                        return;
                    }
                }
                SetTreeItemsCheck(node.Nodes, tag);
            }
        }

        /// <summary>
        /// 清空选中状态
        /// </summary>
        /// <param name="nodes"></param>
        private void ClearAllChecked(TreeNodeCollection nodes)
        {
            // Unchecks every node at every depth.
            foreach (TreeNode node in nodes)
            {
                node.Checked = false;
                ClearAllChecked(node.Nodes);
            }
        }

        /// <summary>
        /// 生成字符串
        /// </summary>
        /// <param name="gridDisplayItems"></param>
        /// <returns></returns>
        private string GetDislpayDataString(DataGridView gridDisplayItems)
        {
            string datastr = "";
            foreach (DataGridViewRow row in gridDisplayItems.Rows)
            {
                // Cell 2 must hold numeric text that fits in Int16; otherwise Convert.ToInt16
                // throws before the query runs.
                string value = row.Cells[2].Value.ToString();
                string strsql = string.Format("Select * From DisplayItems Where Item={0}", Convert.ToInt16(value));
                DataTable tabData = database.GetTable(strsql);
                // Every grid row must have its Item in DisplayItems; otherwise Rows[0] throws.
                string[] items = tabData.Rows[0]["DLMS_Obis"].ToString().Split('.');
                string temp = "";
                for (int i = 0; i < items.Length; i++)
                    temp += Convert.ToByte(items[i]).ToString("X2");
                // Each item is "0906" plus the six OBIS bytes in hex, 16 characters in all.
                // Example: "1.0.1.8.0.255" gives "09060100010800FF". Items are then joined with
                // '&'.
                temp = "0906" + temp;
                datastr += temp;
            }
            string profiledata = string.Empty;
            // No 4-character array header is added here, unlike the string ShowDislpayItems takes
            // apart; two rows give "A&B".
            for (int i = 0; i < datastr.Length / 16; i++)
                profiledata += datastr.Substring(i * 16, 16) + "&";
            // Needs at least one row; with none, the trailing '&' cut gets length -1 and throws
            // ArgumentOutOfRangeException.
            profiledata = profiledata.Substring(0, profiledata.Length - 1);
            return profiledata;
        }

        private void btnWriteMeter_Click(object sender, EventArgs e)
        {
            // Connection setup is the same as in the read handler, so a change to the sys.cfg keys
            // or defaults applies to both.
            IniFiles.IniFiles sysIniFile = new IniFiles.IniFiles();
            sysIniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            string Com = sysIniFile.ReadStrValue("COM", "COM", "COM1");
            int BaudRate = Convert.ToInt32(sysIniFile.ReadStrValue("COM", "BaudRate", "1200"));
            int SleeppingTime = Convert.ToInt32(sysIniFile.ReadStrValue("COM", "SleeppingTime", "200"));
            int WaittingTime = Convert.ToInt32(sysIniFile.ReadStrValue("COM", "WaittingTime", "1500"));
            uint LoopNums = Convert.ToUInt32(sysIniFile.ReadStrValue("Config", "LoopNums", "1"));
            stop = false;
            Protocol.Protocol m_protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            m_protocol.RS485 = Convert.ToBoolean(sysIniFile.ReadStrValue("COM", "RS485", "False"));
            string MeterNo = sysIniFile.ReadStrValue("Config", "MeterNo", "");
            string PriAddr = sysIniFile.ReadStrValue("Config", "PriAddr", "17");
            string MeterAddr = sysIniFile.ReadStrValue("Config", "MeterAddr", "");
            string Password = sysIniFile.ReadStrValue("Config", "Password", "");
            m_protocol.SetCom(Com, BaudRate);
            m_protocol.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
            m_protocol.Password = Password;
            m_protocol.EK = null;
            m_protocol.SleeppingTime = SleeppingTime;
            m_protocol.WaittingTime = WaittingTime;
            string errinfo = "";

            FormatData format = new FormatData();

            // There is no catch here: an exception leaves the click handler after the finally
            // block resets the meter and restores the button.
            try
            {
                Cursor = Cursors.WaitCursor;
                btnWriteMeter.Enabled = false;
                #region ***初始化***

                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                if (!m_protocol.ShakingHand(ref errinfo))
                {
                    ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + m_protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(errinfo));
                    return;
                }
                ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                #endregion

                #region ***写命令***

                string strsql = string.Empty;
                string strCmd = string.Empty;
                string strData = string.Empty;
                // Same nine items, in the same order and with the same command IDs, as the read
                // loop, so a value written can be read back into the same control.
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
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            // Packs the layout "I+D" as one hex byte 0xID, with 0x08 added for
                            // MWh. Example: "6+2" becomes 0x62 = 98, or 106 with MWh, sent as the
                            // decimal text "106". The read path decodes this same layout.
                            byte digi = Convert.ToByte(this.cbDigiNums.Text.Replace("+", ""), 16);
                            if (this.cbUnit.Text == "MWh") digi += 0x08;
                            // The byte goes out as decimal text; PackDlmsFormatData then encodes
                            // it by the command's DataType.
                            strData = digi.ToString();
                            break;
                        case 1:
                            if (!ckLXTime.Checked) continue;
                            CmdID = 501007;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, ckLXTime.Text + "......");
                            // The shown value as text, for example "5"; the control keeps it
                            // within 2-99.
                            strData = numLXTime.Text;
                            break;
                        case 2:
                            if (!cbVol.Checked) continue;
                            CmdID = 500099;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbVol.Text + "......");
                            // The index text is padded to two digits, so "1" becomes "01", the
                            // same width the read path takes back from offset 2.
                            strData = this.cmbVol.Text.PadLeft(2, '0');
                            break;
                        case 3:
                            if (!cbCur.Checked) continue;
                            CmdID = 500100;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbCur.Text + "......");
                            strData = this.cmbCur.Text.PadLeft(2, '0');
                            break;
                        case 4:
                            if (!cbPower.Checked) continue;
                            CmdID = 500101;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            strData = this.cmbPower.Text.PadLeft(2, '0');
                            break;
                        case 5:
                            if (!cbTest.Checked) continue;
                            CmdID = 500021;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbTest.Text + "......");
                            // Uses SelectedIndex rather than the item text, so "Disable" sends
                            // "00" and "Enable" sends "01".
                            strData = this.cmbTest.SelectedIndex.ToString().PadLeft(2, '0');
                            break;
                        case 6:
                            if (!cbBackLight.Checked) continue;
                            CmdID = 501037;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbBackLight.Text + "......");
                            // The shown backlight time as text, held by the control within 10-254.
                            strData = NudBackLight.Text;
                            break;
                        case 7:
                            if (!cbBackLightSpan.Checked) continue;
                            CmdID = 501038;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbBackLightSpan.Text + "......");
                            // Payload is "0904" followed by the start and end time as HHmm.
                            // Example: 18:00 to 23:00 gives "090418002300". The read path takes
                            // the hours and minutes back from offsets 4, 6, 8 and 10.
                            strData = "0904" + this.dtTimeFrom.Value.ToString("HHmm") + this.dtTimeTo.Value.ToString("HHmm");
                            break;
                        case 8:
                            if (!cbKeyPress.Checked) continue;
                            CmdID = 501039;
                            ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, cbKeyPress.Text + "......");
                            strData = nudKeyPress.Text;
                            break;
                    }
                    strsql = "Select * From Command_DLMS Where CmdID={0}";
                    strsql = string.Format(strsql, CmdID);
                    DataTable tabCommand = database.GetTable(strsql);
                    if (tabCommand.Rows.Count == 0) continue;

                    // DataType from the table tells PackDlmsFormatData how to encode strData for
                    // this command.
                    int strDataType = Convert.ToInt16(tabCommand.Rows[0]["DataType"].ToString());
                    string obis = tabCommand.Rows[0]["Obis"].ToString();
                    obis = format.OBISToString(obis);
                    strCmd = tabCommand.Rows[0]["ClassID"].ToString() + obis + tabCommand.Rows[0]["Attribute"].ToString();

                    #region 写入
                    // Write_YN from the table chooses between a write and an action for this
                    // command.
                    m_protocol.WriteOrAction = Convert.ToInt16(tabCommand.Rows[0]["Write_YN"].ToString());
                    m_protocol.MeterCmd = strCmd;
                    // The packed value is what the meter receives; strData itself is plain text
                    // built in the switch above.
                    m_protocol.WriteData = format.PackDlmsFormatData(strData, strDataType);
                    bool blnWriteok = m_protocol.Write();

                    // A failed write is logged and the loop moves on to the next item; nothing is
                    // retried.
                    if (!blnWriteok)
                    {
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + m_protocol.ReturnErrorInfo + ")\r");
                    }
                    else
                        ((Main_ALTALIO)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                    #endregion

                }
                #endregion

                // Reached only when the loop ran to the end. Writes the operator name from sys.cfg
                // as an octet string (type 0x09) to class 1, OBIS 0.0.96.1.3.255, attribute 2.
                string operatorName = sysIniFile.ReadStrValue("Config", "Operator", "");
                m_protocol.WriteOrAction = 1;
                // Class 0001, the OBIS from OBISToString, attribute 0200, in the same ClassID +
                // OBIS + attribute layout as the table commands.
                m_protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                // AscToStrHex turns the name into hex text before it is packed; an empty name
                // gives an empty octet string.
                m_protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(operatorName), 0x09);
                bool blnok = m_protocol.Write();
            }
            finally
            {
                // Runs on every exit, including a failed handshake, a stop or an exception.
                m_protocol.ResetMeter();
                m_protocol.CloseCom();
                this.Cursor = Cursors.Default;
                this.btnWriteMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Setting Checked here also raises each box's own CheckedChanged event.
        /// </summary>
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only the visible items follow the all-items box; the voltage, current, power and
            // test boxes keep their own state.
            this.ckDigiNums.Checked = this.ckAll.Checked;
            this.ckLXTime.Checked = this.ckAll.Checked;
            this.cbBackLight.Checked = this.ckAll.Checked;
            this.cbBackLightSpan.Checked = this.ckAll.Checked;
            this.cbKeyPress.Checked = this.ckAll.Checked;
        }

        private void cbDigiNums_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Text is "I+D": character 0 is the integer digit count and character 2 the decimal
            // count. Example: "6+2" with kWh shows "XXXXXX.XX kWh"; "8+0" shows no point.
            int inter = Convert.ToByte(this.cbDigiNums.Text.Substring(0, 1));
            int dot = Convert.ToByte(this.cbDigiNums.Text.Substring(2, 1));
            // Gives one X per integer digit; the smallest layout in the list, "5+3", gives five
            // X's.
            string sample = "X".PadLeft(inter, 'X');
            if (dot != 0)
            {
                sample = sample + "." + "X".PadLeft(dot, 'X');
            }
            // cbUnit's SelectedIndexChanged also runs this handler, so changing either combo box
            // rebuilds the sample.
            this.lbDisplaySample.Text = sample + " " + this.cbUnit.Text;
        }

        private void treeAllDisplayItems3_AfterCheck(object sender, TreeViewEventArgs e)
        {

        }

        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            // Builds the same command text and packed data as the write path, but keeps them in a
            // list instead of sending them.
            FormatData format = new FormatData();

            try
            {
                Cursor = Cursors.WaitCursor;


                #region ***写命令***
                ArrayList alData = new ArrayList();
                string strsql = string.Empty;
                string strCmd = string.Empty;
                string strData = string.Empty;
                // The first entry is the title line, "#" plus the control's text, ahead of the
                // command lines.
                alData.Add("#" + this.Text);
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
                            byte digi = Convert.ToByte(this.cbDigiNums.Text.Replace("+", ""), 16);
                            if (this.cbUnit.Text == "MWh") digi += 0x08;
                            strData = digi.ToString();
                            break;
                        case 1:
                            if (!ckLXTime.Checked) continue;
                            CmdID = 501007;
                            strData = numLXTime.Text;
                            break;
                    }
                    strsql = "Select * From Command_DLMS Where CmdID={0}";
                    strsql = string.Format(strsql, CmdID);
                    DataTable tabCommand = database.GetTable(strsql);
                    // A missing Command_DLMS row leaves that item out of the list.
                    if (tabCommand.Rows.Count == 0) continue;

                    int strDataType = Convert.ToInt16(tabCommand.Rows[0]["DataType"].ToString());
                    string obis = tabCommand.Rows[0]["Obis"].ToString();
                    obis = format.OBISToString(obis);
                    strCmd = tabCommand.Rows[0]["ClassID"].ToString() + obis + tabCommand.Rows[0]["Attribute"].ToString();

                    #region ***生成数据***
                    strData = format.PackDlmsFormatData(strData, strDataType);
                    #endregion

                    // Each exported line is "#*" + command + "*" + packed data, after a "#" header
                    // line with the screen title.
                    alData.Add("#*" + strCmd + "*" + strData);
                }
                #endregion

                CfgFile cfg = new CfgFile();
                // The whole list is handed to CfgFile.Save in one call, after the loop ends.
                cfg.Save(alData);
            }
            finally
            {
                // Only the cursor is restored; this handler disables no button.
                this.Cursor = Cursors.Default;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            // The .dspf file is written through the INI helper, with every value under the CONFIG
            // section.
            sfd.Filter = "Display configuration file(*.dspf)|*.dspf";
            // Cancelling the dialog returns before anything is written.
            if (sfd.ShowDialog() != DialogResult.OK) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = sfd.FileName;
            ini.WriteStrValue("CONFIG", "MeterKind", MeterKind);
            // Stores list positions, not texts, so a file reads back correctly only while the
            // combo boxes keep the same item order.
            ini.WriteStrValue("CONFIG", "cbDigiNums", cbDigiNums.SelectedIndex.ToString());
            ini.WriteStrValue("CONFIG", "cbUnit", cbUnit.SelectedIndex.ToString());
            ini.WriteStrValue("CONFIG", "numLXTime", numLXTime.Value.ToString());
            // The confirmation is shown after the last value is written; a failure inside
            // WriteStrValue is not checked here.
            dlg.InfoDlg(lang.GetLanguage("SaveProjectOk"));
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog odl = new OpenFileDialog();
            odl.Filter = "Display configuration file(*.dspf)|*.dspf";
            if (odl.ShowDialog() != DialogResult.OK) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = odl.FileName;
            // An absent key reads as "", so a file without a meter kind matches only when
            // MeterKind is also empty.
            string kind = ini.ReadStrValue("CONFIG", "MeterKind", "");
            // A file saved for another meter kind is rejected before any value is applied.
            if (kind != MeterKind)
            {
                dlg.ErrorDlg(lang.GetLanguage("MeterNotMatch"));
                return;
            }
            // Only the layout index, unit index and scroll time are stored; a scroll time outside
            // 2-99 throws when assigned.
            this.cbDigiNums.SelectedIndex = Convert.ToByte(ini.ReadStrValue("CONFIG", "cbDigiNums", "0"));
            this.cbUnit.SelectedIndex = Convert.ToByte(ini.ReadStrValue("CONFIG", "cbUnit", "0"));
            // The "0" fallback is below the Minimum of 2, so a file without this key throws when
            // the value is assigned.
            this.numLXTime.Value = Convert.ToInt16(ini.ReadStrValue("CONFIG", "numLXTime", "0"));
        }
        #endregion

        /// <summary>
        /// The designer's components container is disposed only when disposing is true; the base
        /// class then disposes the child controls.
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
        /// Builds the layout. The unit box is disabled, so only a read changes it. The voltage,
        /// current, power and test rows, both sample labels and the import, save and export buttons
        /// are hidden. The ranges are 2-99 for the scroll time and 10-254 for the backlight and key
        /// times. Both time pickers show only HH:mm, starting at 18:00 and 23:00.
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

    }
}
