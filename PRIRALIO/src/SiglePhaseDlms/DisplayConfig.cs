/*
 * Reads and writes the LCD display settings of a single-phase DLMS meter, using the serial link
 * and meter address set in sys.cfg. The Read and Write handlers each build a Protocol object from
 * sys.cfg and do a handshake. They then walk nine fixed item indexes. Each checked item looks up
 * its Command_DLMS row and builds a ClassID+OBIS+Attribute command. Read then decodes the reply
 * into that item's control, and Write packs the control's value and sends it. Both handlers reset
 * the meter and close the port in finally, and Save and Import keep three settings in a .dspf INI
 * file tied to the MeterKind read at Load.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IniFiles;
using Database;
using System.Data.OleDb;

namespace PRIRALIO.SiglePhaseDlms
{
    /// <summary>
    /// The parent passed in is always a Main_SiglePhaseDlms, so every log call can cast main back
    /// to that type.
    /// </summary>
    public class DisplayConfig : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Set only by the constructor. It is typed as Form but cast to Main_SiglePhaseDlms each
        /// time a log line is written.
        /// </summary>
        private System.Windows.Forms.Form main;
        private System.Windows.Forms.Button btnWriteMeter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbAll;
        private System.Windows.Forms.CheckBox ckAll;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnReadMeter;
        private Label label1;
        /// <summary>
        /// Scroll time in seconds, limited to 2–99 with a default of 5. Read, Write, Export, Save
        /// and Import all use its value.
        /// </summary>
        private NumericUpDown numLXTime;
        private CheckBox ckLXTime;
        /// <summary>
        /// Items are "7+0", "6+1", "5+2" and "4+3". The sample handler and the write and export
        /// packing all parse this exact "N+M" text.
        /// </summary>
        private ComboBox cbDigiNums;
        private CheckBox ckDigiNums;
        private Panel panel3;
        private Panel panel4;
        private Label lbUnit;
        /// <summary>
        /// Items are kWh and MWh. The control is disabled, so only Load, a meter read or Import
        /// changes its selection.
        /// </summary>
        private ComboBox cbUnit;
        private Label lbDisplaySample;
        private Label lbSample;
        private Button btnExportCfg;
        #region Property

        /// <summary>
        /// Turns language keys into display text for captions, dialogs and every log line.
        /// </summary>
        private Language lang = new Language();
        /// <summary>
        /// Used only by the write handler, for packing item data and the operator code. Read and
        /// Export create their own FormatData.
        /// </summary>
        private FormatData format = new FormatData();
        private MyDlg dlg = new MyDlg();
        /// <summary>
        /// Checked before each item in the Read, Write and Export loops, where a true value ends
        /// the loop. Each of those handlers clears it on entry.
        /// </summary>
        private Boolean stop = false;
        /// <summary>
        /// Runs every Command_DLMS and DisplayItems query in this control.
        /// </summary>
        private DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        /// <summary>
        /// Empty until Load reads it. Save writes it to the file, and Import compares the file's
        /// value with it.
        /// </summary>
        private string MeterKind = "";
        private DataTable tabDislpayGroup = new DataTable();
        private Button btnImport;
        private Button btnSave;

        #endregion

        /// <summary>
        /// cmbTest holds Disable and Enable. Write sends the selected index and Read sets the
        /// index.
        /// </summary>
        private ComboBox cmbTest;
        private CheckBox cbTest;
        private ComboBox cmbPower;
        private CheckBox cbPower;
        private ComboBox cmbCur;
        private CheckBox cbCur;
        /// <summary>
        /// cmbVol, cmbCur and cmbPower hold "0" to "3". Write sends the item text and Read restores
        /// by index, which agree only because each item's text equals its index.
        /// </summary>
        private ComboBox cmbVol;
        private CheckBox cbVol;
        private CheckBox cbBackLightSpan;
        private CheckBox cbBackLight;
        /// <summary>
        /// Backlight time in seconds, 10–254. nudKeyPress below uses the same range.
        /// </summary>
        private NumericUpDown NudBackLight;
        private Label label2;
        /// <summary>
        /// Both time pickers show only HH:mm with a spinner, so only the hour and minute reach the
        /// meter.
        /// </summary>
        private DateTimePicker dtTimeTo;
        private DateTimePicker dtTimeFrom;
        private Label lbTo;
        private CheckBox cbKeyPress;
        private NumericUpDown nudKeyPress;
        private Label label3;
        private System.ComponentModel.IContainer components = null;

      

        /// <summary>
        /// canread and canwrite only enable the Read and Write buttons. They are not checked again
        /// in the handlers.
        /// </summary>
        public DisplayConfig(Main_SiglePhaseDlms m, bool canread, bool canwrite)
        {
            // Creates the controls and wires their handlers, including Load. It must run before
            // the button states are set below.
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canread;
            btnWriteMeter.Enabled = canwrite;


        }

        /// <summary>
        /// Runs when the control loads. It reads MeterKind, applies translated captions, then picks
        /// the first combo selections, which fire the sample-label handler.
        /// </summary>
        private void DisplayConfig_Load(object sender, System.EventArgs e)
        {
            // sys.cfg sits beside the executable, and the same file supplies the port and meter
            // settings to Read and Write.
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            // MeterKind is kept so that saved .dspf files can only be imported for the same meter
            // kind.
            MeterKind = ini.ReadStrValue("Config", "MeterKind", "");

            // Captions are set before the selections below. ckAll takes the panel's translated
            // title as its own text.
            GetLocalLanguage();
            // cbDigiNums is set before cbUnit. The sample first renders with an empty unit, and
            // setting cbUnit then redraws it with "kWh".
            cbDigiNums.SelectedIndex = 0;
            cbUnit.SelectedIndex = 0;
            // The hidden decimal combos start at "0".
            cmbCur.SelectedIndex = 0;
            cmbVol.SelectedIndex = 0;
            cmbPower.SelectedIndex = 0;
            // Index 1 is "Enable", so test display mode starts enabled, unlike the decimal combos.
            cmbTest.SelectedIndex = 1;
        }

        /// <summary>
        /// Each caption comes from a language key. cbVol, cbCur, cbPower and cbTest keep their
        /// designer captions.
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
        /// The match for each node is a linear scan of the grid, so one pass costs about nodes ×
        /// rows comparisons.
        /// </summary>
        private void RefreashGrid(TreeNodeCollection nodes, DataGridView grid)
        {
            // Only level-1 nodes are synced, but the recursion walks every level. Column 2 holds
            // the node Tag as the row key and column 1 the node text. A checked node adds its row
            // once, and an unchecked one removes it.
            foreach (TreeNode tn in nodes)
            {
                if (tn.Level == 1)
                {
                    if (tn.Checked)
                    {
                        bool existed = false;
                        foreach (DataGridViewRow dr in grid.Rows)
                        {
                            // Both the node Tag and the row's column-2 value must be non-null, or
                            // ToString throws.
                            if (tn.Tag.ToString() == dr.Cells[2].Value.ToString())
                            {
                                existed = true;
                                break;
                            }
                        }
                        if (!existed)
                        {
                            // The new row is added at the end with column 0 empty until
                            // ModifyIndex numbers it.
                            grid.Rows.Add();
                            int i = grid.Rows.Count - 1;
                            grid.Rows[i].Cells[2].Value = tn.Tag;
                            grid.Rows[i].Cells[1].Value = tn.Text;
                        }
                    }
                    else
                    {
                        foreach (DataGridViewRow dr in grid.Rows)
                        {
                            if (tn.Tag.ToString() == dr.Cells[2].Value.ToString())
                            {
                                // The break is needed because the foreach would go on walking Rows
                                // after one of its rows was removed.
                                grid.Rows.Remove(dr);
                                break;
                            }
                        }
                    }
                }
                RefreashGrid(tn.Nodes, grid);
            }
        }

       

        private void ModifyIndex(DataGridView gridDisplayItems)
        {
            // This renumbers column 0 from 1 in row order. Call it again after rows are added,
            // removed or moved.
            int index = 1;
            foreach (DataGridViewRow dr in gridDisplayItems.Rows)
            {
                // Values are strings, so rows one to three get "1", "2" and "3".
                dr.Cells[0].Value = index.ToString();
                index = index + 1;
            }
        }

        /// <summary>
        /// 改变所有父节点的选中状态
        /// </summary>
        /// <param name="currNode">当前节点</param>
        /// <param name="state">选中状态</param>
        private void setParentNodeCheckedState(TreeNode currNode, bool state)
        {
            // currNode must have a parent. The recursion stops at the node just below the root.
            TreeNode parentNode = currNode.Parent;
            // For a node at Level 2, this sets its Level 1 parent, and the recursive call sets the
            // Level 0 grandparent. The walk then ends because that node has no parent.
            parentNode.Checked = state;
            if (currNode.Parent.Parent != null)
            {
                setParentNodeCheckedState(currNode.Parent, state);
            }
        }

        /// <summary>
        /// 改变所有子节点的选中状态
        /// </summary>
        /// <param name="currNode">当前节点</param>
        /// <param name="state">选中状态</param>
        private void setChildNodeCheckedState(TreeNode currNode, bool state)
        {
            // Setting Checked raises AfterCheck for each child, so a handler that calls this needs
            // its own guard against re-entry.
            TreeNodeCollection nodes = currNode.Nodes;
            if (nodes.Count > 0)
            {
                foreach (TreeNode tn in nodes)
                {
                    // Each child is set before its own children, so state spreads down one level
                    // at a time.
                    tn.Checked = state;
                    setChildNodeCheckedState(tn, state);//回归调用，设置子子节点状态
                }
            }
        }

        /// <summary>
        /// 读表程序
        /// </summary>
        /// <param name="sender">事件发起者</param>
        /// <param name="e">事件参数</param>
        private void btnReadMeter_Click(object sender, System.EventArgs e)
        {
            //从配置文件中读取通讯属性
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string commport = ini.ReadStrValue("COM", "COM", "COM1");
            // These conversions run before the try block. A non-numeric value in sys.cfg throws
            // before the port is set up.
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            // LoopNums is read and converted, so it must be numeric even though nothing in this
            // method reads iLoop afterwards.
            uint iLoop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            //读表参数
            string meterno = "";
            string primary_add = "";
            string meter_address = "";
            string password = "";

            // Clears a leftover stop request so that this read does not end at its first item.
            stop = false;
            //创建协议类
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            // Convert.ToBoolean accepts "True" or "False" in any letter case and throws on other
            // text, before the try block.
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            //读取表地址，协议类并设置通讯端口
            meterno = ini.ReadStrValue("Config", "MeterNo", "");
            primary_add = ini.ReadStrValue("Config", "PriAddr", "17");
            meter_address = ini.ReadStrValue("Config", "MeterAddr", "");
            password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(commport, baud);
            // Addresses are padded to two characters, e.g. "5" becomes "05". The primary address
            // defaults to "17" when sys.cfg has none.
            protocol.SetPara(primary_add.PadLeft(2, '0'), meter_address.PadLeft(2,'0'), meterno);
            protocol.Password = password;
            protocol.EK = null;
            protocol.SleeppingTime = sleeptime;
            protocol.WaittingTime = waittingTime;
            string rec = "";
            // A fresh formatter for this click. It converts OBIS codes and decodes replies.
            FormatData fdata = new FormatData();
            try
            {
                // The button stays disabled during the exchange so that a second click cannot
                // start a parallel read, and finally re-enables it.
                Cursor = Cursors.WaitCursor;
                btnReadMeter.Enabled = false;
                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure, rec holds a language key that is shown in the error
                // dialog.
                if (!protocol.ShakingHand(ref rec))
                {
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(rec));
                    return;
                }
                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string Sql = string.Empty;
                string scmd = string.Empty;
                int loop = 0;

                // Indexes 0–8 map to fixed commands, and the second switch below uses the same
                // index to place each reply. The two switches, and the matching ones in the write
                // handler, must keep the same numbering. A continue inside the switch skips to the
                // next index, so unchecked items send nothing.
                for (; loop < 9; loop++)
                {
                    // DoEvents lets the UI run between meter exchanges so that stop can be seen.
                    // Returning here still runs finally, so the meter is reset and the port
                    // closed.
                    Application.DoEvents();
                    if (stop) return;
                    // Every index 0–8 has a case, so CmdID is always replaced before the lookup.
                    int CmdID = 0;
                    switch (loop)
                    {
                        case 0:
                            if (!ckDigiNums.Checked) continue;
                            CmdID = 500015;  //电量显示格式
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            break;
                        case 1:
                            if (!ckLXTime.Checked) continue;
                            CmdID = 501007;  //轮显时间
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckLXTime.Text + "......");
                            break;
                        case 2:
                            if (!cbVol.Checked) continue;
                            CmdID = 500099;  //补偿电压小数点位数
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbVol.Text + "......");
                            break;
                        case 3:
                            if (!cbCur.Checked) continue;
                            CmdID = 500100;  //补偿电流小数点位数
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbCur.Text + "......");
                            break;
                        case 4:
                            if (!cbPower.Checked) continue;
                            CmdID = 500101;  //功率小数点所在位数
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            break;
                        case 5:
                            if (!cbTest.Checked) continue;
                            CmdID = 500021;  //测试显示项
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            break;
                        case 6:
                            if (!cbBackLight.Checked) continue;
                            CmdID = 501037;  //背光时间
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbBackLight.Text + "......");
                            break;
                        case 7:
                            if (!cbBackLightSpan.Checked) continue;
                            CmdID = 501038;  //背光长亮时间段
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbBackLightSpan.Text + "......");
                            break;
                        case 8:
                            if (!cbKeyPress.Checked) continue;
                            CmdID = 501039;  //键显时间
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbKeyPress.Text + "......");
                            break;
                    }


                    Sql = "Select * From Command_DLMS Where CmdID={0}";

                    // CmdID is an int, so the formatted query holds only a number.
                    Sql = string.Format(Sql, CmdID);
                    DataTable tab = database.GetTable(Sql);

                    // A command with no Command_DLMS row is skipped without a Success or Failure
                    // entry. The "......" log line is left open.
                    if (tab.Rows.Count == 0) continue;
                    string sunit = "";
                    int scaler = 0;
         
                    // Sql is reused as scratch text. It holds the OBIS here, then its converted
                    // form, and later the meter reply.
                    Sql = tab.Rows[0]["Obis"].ToString();
                    // This CmdID is passed along with the reply to GetDetailDataWithScalerAndUnit
                    // for decoding.
                    int displayCmd = Convert.ToInt32(tab.Rows[0]["CmdID"].ToString());
                    Sql = fdata.OBISToString(Sql);
                    // The command string is ClassID, then the OBIS string, then Attribute, in that
                    // order, e.g. "0003" + obis + "0200". Both Read and Write build it the same
                    // way.
                    scmd = tab.Rows[0]["ClassID"].ToString() + Sql + tab.Rows[0]["Attribute"].ToString();
                    // An empty or non-numeric scaler column makes Convert.ToInt16 throw, and the
                    // catch then ends the whole read.
                    scaler = Convert.ToInt16(tab.Rows[0]["scaler"].ToString());
                    sunit = tab.Rows[0]["DataUnits"].ToString();
                    string classId = tab.Rows[0]["ClassID"].ToString();
                    // For a class 3 or 4 object whose value is attribute 2, attribute 3 (scaler
                    // and unit) is read first from the meter. This replaces the scaler and unit
                    // from the database. If that read fails, the whole item is skipped and its
                    // value is never read.
                    if ((classId == "0003" || classId == "0004") && tab.Rows[0]["Attribute"].ToString() == "0200")
                    {
                        // Same ClassID and OBIS, with attribute 0300 in place of 0200.
                        string regunit = tab.Rows[0]["ClassID"].ToString() + Sql + "0300";
                        protocol.MeterCmd = regunit;
                        Sql = protocol.Read();
                        // Both a null and an empty reply count as failure.
                        if (Sql == "" || Sql == null)
                        {
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                            continue;
                        }
                        Sql = fdata.GetDetailData_DLMS(Sql);
                        string[] scalerUnit = Sql.Split(',');
                        // The reply is "scaler,unit". The scaler must fit a short and the unit
                        // code a byte, or the conversion throws and the rest of the items are
                        // abandoned.
                        scaler = Convert.ToInt16(scalerUnit[0]);
                        sunit = fdata.GetDlmsUnit(Convert.ToByte(scalerUnit[1]));
                    }

                    // MeterCmd must be set again here, because the scaler read above left it
                    // pointing at attribute 3.
                    protocol.MeterCmd = scmd;
                    Sql = protocol.Read();
                    if (Sql == "" || Sql == null)
                    {
                        ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                    // Each case here must match the command that the same index chose above. A
                    // reply parsed under the wrong index ends up in the wrong control, or throws.
                    switch (loop)
                    {
                        case 0:
                            // The value after scaling must be a whole number from 0 to 255, or
                            // Convert.ToByte throws.
                            byte rbits = Convert.ToByte(fdata.GetDetailDataWithScalerAndUnit(displayCmd, Sql, scaler, ""));
                            // Bit 3 carries the MWh unit flag. It must be removed before the digit
                            // format is decoded, or the low hex digit would read 8 or more.
                            if ((rbits & (1 << 3))==8)
                            {
                                cbUnit.SelectedIndex = 1;
                                rbits = (byte)(rbits - 8);
                            }
                            else
                                cbUnit.SelectedIndex = 0;

                            Sql = rbits.ToString("X2");
                            // The low hex digit of the remaining byte is the number of decimals,
                            // and the digits before the point are 7 minus that. For example, 0x52
                            // gives "52", then 2 decimals, then "5+2". The high digit is not used
                            // here. A pair missing from the list falls back to index 0 ("7+0").
                            string digiNums = (7 - int.Parse(Sql.Substring(1, 1))).ToString() + "+" + Sql.Substring(1, 1);
                            cbDigiNums.SelectedIndex = cbDigiNums.Items.IndexOf(digiNums) == -1 ? 0 : cbDigiNums.Items.IndexOf(digiNums);
                            break;
                        case 1:
                            // A decoded value outside numLXTime's range of 2–99 makes the Value
                            // setter throw, and the catch then ends the read.
                            numLXTime.Value = Convert.ToInt16(fdata.GetDetailDataWithScalerAndUnit(displayCmd, Sql, scaler, ""));
                            break;
                        case 2:
                            // The two characters after the reply's first two are parsed as a
                            // decimal combo index. A value above 3 makes SelectedIndex throw, and
                            // the outer catch then ends the whole read.
                            cmbVol.SelectedIndex = int.Parse(Sql.Substring(2,2));
                            break;
                        case 3:
                            cmbCur.SelectedIndex = int.Parse(Sql.Substring(2, 2));
                            break;
                        case 4:
                            cmbPower.SelectedIndex = int.Parse(Sql.Substring(2, 2));
                            break;
                        case 5:
                            // cmbTest has only two items, so only "00" and "01" are accepted here.
                            cmbTest.SelectedIndex = int.Parse(Sql.Substring(2, 2));
                            break;
                        case 6:
                            // NudBackLight accepts 10–254. A value outside that range throws into
                            // the outer catch.
                            NudBackLight.Value = Convert.ToInt16(fdata.GetDetailDataWithScalerAndUnit(displayCmd, Sql, scaler, ""));
                            break;
                        case 7:
                            // The reply holds the start HHmm at chars 4–7 and the end HHmm at
                            // chars 8–11, after the same four-char prefix that the write side puts
                            // in front. The date is only a carrier because the pickers show HH:mm
                            // only. For example, "090418002300" reads as 18:00 to 23:00.
                            dtTimeFrom.Value = new DateTime(2017, 3, 10, int.Parse(Sql.Substring(4, 2)),int.Parse(Sql.Substring(6, 2)),0);
                            dtTimeTo.Value = new DateTime(2017, 3, 10, int.Parse(Sql.Substring(8, 2)), int.Parse(Sql.Substring(10, 2)),0);
                            break;
                        case 8:
                            // nudKeyPress has the same 10–254 range as NudBackLight.
                            nudKeyPress.Value = Convert.ToInt16(fdata.GetDetailDataWithScalerAndUnit(displayCmd, Sql, scaler, ""));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, "\r\n" + ex.Message + "\r");
            }
            finally
            {
                // This runs on every exit: handshake failure, stop, an exception or normal end. It
                // always leaves the meter reset and the serial port closed.
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnReadMeter.Enabled = true;
            }
        }

        /// <summary>
        /// Rebuilds the grid and the tree checks from a raw display-list reply. It clears both,
        /// decodes each item's OBIS and looks that code up in DisplayItems.
        /// </summary>
        private void ShowDislpayItems(string data,TreeView treeAllDisplayItems,DataGridView gridDisplayItems)
        {
            ClearAllChecked(treeAllDisplayItems.Nodes);
            gridDisplayItems.Rows.Clear();
            // data must have at least four characters, or Substring throws.
            string datastr = data.Substring(4, data.Length - 4);
            // After a four-char prefix, the data is split into 16-char items. Leftover characters
            // that do not fill a whole item are dropped.
            string[] items = new string[datastr.Length / 16];
            // With 40 characters after the prefix, two items are decoded and the last eight
            // characters are dropped.
            for (int i = 0; i < items.Length; i++)
            {
                string itemID = datastr.Substring(i * 16, 16);
                // Each item is a four-char prefix plus 12 hex chars, which is six OBIS bytes shown
                // in decimal. For example, "0102030405FF" becomes "1.2.3.4.5.255".
                itemID = itemID.Substring(4, 12);
                string obis = "";
                for (int j = 0; j < 6; j++)
                    obis = obis + System.Convert.ToByte(itemID.Substring(2 * j, 2), 16).ToString() + ".";
                // Removes the trailing dot that the loop leaves, e.g. "1.2.3.4.5.255." becomes
                // "1.2.3.4.5.255".
                obis = obis.Substring(0, obis.Length - 1);
                items[i] = obis;

                string sql = "Select * From DisplayItems Where DLMS_Obis='{0}'";
                sql = string.Format(sql, obis);
                DataTable tab = database.GetTable(sql);
                // An OBIS code not found in DisplayItems gets no grid row or tree check, but it
                // still occupies its slot in items.
                if (tab.Rows.Count == 0) continue;
                {
                    // The Item value becomes the grid key in column 2 and, after a "DisplayItem"
                    // prefix, the language key for the name.
                    string item = tab.Rows[0]["Item"].ToString();
                    gridDisplayItems.Rows.Add();
                    int k = gridDisplayItems.Rows.Count - 1;
                    gridDisplayItems.Rows[k].Cells[2].Value = item;
                    string itemName = tab.Rows[0]["Item"].ToString();
                    itemName = lang.GetLanguage("DisplayItem" + itemName);
                    // Column 1 shows the IEC_L_Obis code, two spaces, then the translated item
                    // name.
                    gridDisplayItems.Rows[k].Cells[1].Value = tab.Rows[0]["IEC_L_Obis"].ToString() + "  " + itemName;
                    // The tree is checked with the same Item value that column 2 holds, so the
                    // tree and the grid stay keyed alike.
                    SetTreeItemsCheck(treeAllDisplayItems.Nodes, item);
                }
            }
        }

        private void SetTreeItemsCheck(TreeNodeCollection nodes,string tag)
        {
            // return ends only this level's search. The caller keeps scanning its remaining
            // siblings, so matches in other branches are also checked.
            foreach (TreeNode tn in nodes)
            {
                if (tn.Level == 1)
                {
                    if (tn.Tag.ToString() == tag)
                    {
                        // Setting Checked raises the tree's AfterCheck event for this node.
                        tn.Checked = true;
                        return;
                    }
                }
                SetTreeItemsCheck(tn.Nodes, tag);
            }
        }

        /// <summary>
        /// Unchecks every node at every depth, parents before their children.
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
        /// Builds the display list from the grid in row order. It looks up each row's Item to get
        /// its OBIS and joins the 16-character entries with "&amp;".
        /// </summary>
        private string GetDislpayDataString(DataGridView gridDisplayItems)
        {
            string cmd10 = "";
            foreach (DataGridViewRow dr in gridDisplayItems.Rows)
            {
                string item = dr.Cells[2].Value.ToString();
                // Column 2 must hold a whole number for Convert.ToInt16, and the query then
                // matches Item as a number.
                string sql = string.Format("Select * From DisplayItems Where Item={0}", Convert.ToInt16(item));
                DataTable tab = database.GetTable(sql);
                string[] sobis = tab.Rows[0]["DLMS_Obis"].ToString().Split('.');
                string scmd06 = "";
                for (int i = 0; i < sobis.Length; i++)
                    scmd06 = scmd06 + Convert.ToByte(sobis[i]).ToString("X2");
                // This is the reverse of ShowDislpayItems: "1.2.3.4.5.255" becomes "0906" +
                // "0102030405FF", which is 16 chars per row. Every row's Item must exist in
                // DisplayItems, or Rows[0] throws.
                scmd06 = "0906" + scmd06;
                cmd10 = cmd10 + scmd06;
            }
            string cmd11 = string.Empty;
            // n rows give cmd10 a length of 16·n, so the loop yields n pieces, e.g. two rows give
            // "0906…&0906…&" before the trim.
            for (int i = 0; i < cmd10.Length / 16; i++)
                cmd11 = cmd11 + cmd10.Substring(i * 16, 16) + "&";
            // This drops the trailing "&". With an empty grid, cmd11 is empty and Substring with
            // length -1 throws.
            cmd11 = cmd11.Substring(0, cmd11.Length - 1);
            return cmd11;
        }

        /// <summary>
        /// Same setup as the read handler, but with no catch. An exception leaves this method after
        /// finally has reset the meter and closed the port.
        /// </summary>
        private void btnWriteMeter_Click(object sender, System.EventArgs e)
        {
            //从配置文件中读取通讯属性
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            string commport = ini.ReadStrValue("COM", "COM", "COM1");
            int baud = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
            int sleeptime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
            int waittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));
            uint iLoop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
            //读表参数
            string meterno = "";
            string primary_add = "";
            string meter_address = "";
            string password = "";

            // Clears a leftover stop request so that this write does not end at once.
            stop = false;
            //创建协议类
            Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
            protocol.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

            //读取表地址，协议类并设置通讯端口
            meterno = ini.ReadStrValue("Config", "MeterNo", "");
            primary_add = ini.ReadStrValue("Config", "PriAddr", "17");
            meter_address = ini.ReadStrValue("Config", "MeterAddr", "");
            password = ini.ReadStrValue("Config", "Password", "");
            protocol.SetCom(commport, baud);
            protocol.SetPara(primary_add.PadLeft(2, '0'), meter_address.PadLeft(2, '0'), meterno);
            protocol.Password = password;
            protocol.EK = null;
            protocol.SleeppingTime = sleeptime;
            protocol.WaittingTime = waittingTime;
            string rec = "";
            FormatData fdata = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                // The Write button stays disabled until finally so that a second click cannot
                // start a parallel write.
                btnWriteMeter.Enabled = false;

                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // On handshake failure nothing is sent, not even the operator code below.
                if (!protocol.ShakingHand(ref rec))
                {
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(rec));
                    return;
                }
                ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                string Sql = string.Empty;
                string scmd = string.Empty;
                string data = string.Empty;
                int loop = 0;
                bool infoOK;

                for (; loop < 9; loop++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int CmdID = 0;
                    switch (loop)
                    {
                        case 0:
                            if (!ckDigiNums.Checked) continue;
                            CmdID = 500015;  //电量显示格式
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckDigiNums.Text + "......");
                            // This packs the "N+M" choice into one byte: "5+2" becomes "52", read
                            // as hex, which is 0x52. Adding 8 for MWh gives 0x5A, sent as the
                            // decimal string "90". Reading it back, bit 3 gives MWh, leaving 0x52,
                            // which shows as "5+2" again.
                            byte rbits = Convert.ToByte(cbDigiNums.Text.Replace("+", ""),16); //小数点位数
                            if (cbUnit.Text == "MWh")
                                rbits = (byte)(rbits + 8);
                            // data is the decimal text of the byte, which PackDlmsFormatData later
                            // packs by the row's DataType.
                            data = rbits.ToString();
                            break;
                        case 1:
                            if (!ckLXTime.Checked) continue;
                            CmdID = 501007;  //轮显时间
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, ckLXTime.Text + "......");
                            // The spinner's shown text is sent, e.g. "5".
                            data = numLXTime.Text;                           
                            break;
                        case 2:
                            if (!cbVol.Checked) continue;
                            CmdID = 500099;  //补偿电压小数点位数
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbVol.Text + "......");
                            // The item text 0–3 is padded to two digits, so "2" becomes "02".
                            data = cmbVol.Text.PadLeft(2,'0');
                            break;
                        case 3:
                            if (!cbCur.Checked) continue;
                            CmdID = 500100;  //补偿电流小数点位数
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbCur.Text + "......");
                            data = cmbCur.Text.PadLeft(2, '0');
                            break;
                        case 4:
                            if (!cbPower.Checked) continue;
                            CmdID = 500101;  //功率小数点所在位数
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbPower.Text + "......");
                            data = cmbPower.Text.PadLeft(2, '0');
                            break;
                        case 5:
                            if (!cbTest.Checked) continue;
                            CmdID = 500021;  //测试显示项
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbTest.Text + "......");
                            // Unlike the other hidden combos, the index is sent here, so Disable
                            // gives "00" and Enable "01".
                            data = cmbTest.SelectedIndex.ToString().PadLeft(2, '0');
                            break;
                        case 6:
                            if (!cbBackLight.Checked) continue;
                            CmdID = 501037;  //背光时间
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbBackLight.Text + "......");
                            // NudBackLight's shown text is sent, and it stays within 10–254.
                            data = NudBackLight.Text;
                            break;
                        case 7:
                            if (!cbBackLightSpan.Checked) continue;
                            CmdID = 501038;  //背光长亮时间段
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbBackLightSpan.Text + "......");
                            // This sends the always-on backlight span as "0904" plus start HHmm
                            // plus end HHmm, e.g. 18:00–23:00 becomes "090418002300". The read
                            // side takes the hours and minutes from these same positions.
                            data = "0904" + dtTimeFrom.Value.ToString("HHmm") + dtTimeTo.Value.ToString("HHmm");
                            break;
                        case 8:
                            if (!cbKeyPress.Checked) continue;
                            CmdID = 501039;  //键显时间
                            ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, cbKeyPress.Text + "......");
                            data = nudKeyPress.Text;
                            break;
                    }


                    Sql = "Select * From Command_DLMS Where CmdID={0}";
                    Sql = string.Format(Sql, CmdID);
                    DataTable tab = database.GetTable(Sql);

                    if (tab.Rows.Count == 0) continue;
                    // DataType must be a whole number, or the conversion throws out of the method.
                    short datatype = Convert.ToInt16(tab.Rows[0]["DataType"].ToString());
                    Sql = tab.Rows[0]["Obis"].ToString();
                    Sql = fdata.OBISToString(Sql);
                    scmd = tab.Rows[0]["ClassID"].ToString() + Sql + tab.Rows[0]["Attribute"].ToString();
                    // Write_YN decides per command how protocol.Write sends it. It is set back to
                    // 1 for the operator write below.
                    protocol.WriteOrAction = Convert.ToInt16(tab.Rows[0]["Write_YN"].ToString());
                    protocol.MeterCmd = scmd;
                    // The same text would be packed differently under a different DataType, so the
                    // row's DataType decides the bytes that are sent.
                    protocol.WriteData = format.PackDlmsFormatData(data, datatype);
                    // A failed write is logged in red, and the loop moves on to the next item.
                    infoOK = protocol.Write();
                    if (!infoOK)
                    {
                        ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
                        continue;
                    }
                    ((Main_SiglePhaseDlms)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                // After the item loop, the operator code from sys.cfg is written as ASCII hex
                // (data type 9) to 0.0.96.1.3.255. This happens even when no item was checked or
                // every item failed.
                string operatorCode = ini.ReadStrValue("Config", "Operator", "");
                protocol.WriteOrAction = 1;
                protocol.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
                protocol.WriteData = format.PackDlmsFormatData(format.AscToStrHex(operatorCode), 9);
                // No log line is written for this step, whatever result holds.
                bool result = protocol.Write();
            }
            finally
            {
                protocol.ResetMeter();
                protocol.CloseCom();
                Cursor = Cursors.Default;
                btnWriteMeter.Enabled = true;
            }
        }
        
        private void ckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Only these five boxes follow ckAll. The hidden decimal and test items keep their own
            // state.
            ckDigiNums.Checked = ckAll.Checked;
            ckLXTime.Checked = ckAll.Checked;
            cbBackLight.Checked = ckAll.Checked;
            cbBackLightSpan.Checked = ckAll.Checked;
            cbKeyPress.Checked = ckAll.Checked;
        }

        private void cbDigiNums_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Text must be "N+M" with single digits: char 0 is the digits before the point and
            // char 2 the decimals. For example, "5+2" with kWh shows "XXXXX.XX kWh" and "7+0"
            // shows "XXXXXXX kWh". This handler also runs for cbUnit.
            int bigNums = Convert.ToByte(cbDigiNums.Text.Substring(0,1));
            int smallNums = Convert.ToByte(cbDigiNums.Text.Substring(2, 1));
            // PadLeft widens one "X" to bigNums characters, so 5 gives "XXXXX".
            string sample = ("X").PadLeft(bigNums, 'X');
            if (smallNums != 0)
            {
                sample = sample + "." + ("X").PadLeft(smallNums, 'X');
            }
            lbDisplaySample.Text = sample + " " + cbUnit.Text;
        }

        private void treeAllDisplayItems3_AfterCheck(object sender, TreeViewEventArgs e)
        {
        }

        /// <summary>
        /// Builds command lines for the two visible items and passes them to CfgFile.Save. No meter
        /// exchange takes place.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            stop = false;
            FormatData fdata = new FormatData();
            try
            {
                Cursor = Cursors.WaitCursor;
                ArrayList Cmds = new ArrayList();
                string sql = string.Empty;
                string scmd = string.Empty;
                string senddata = string.Empty;
                // The list starts with the title line, so even with nothing checked the file gets
                // that one line.
                Cmds.Add("#" + this.Text);
                CfgFile cfgfile;
                int loop = 0;
                // Only indexes 0 and 1 choose a command. The other passes query CmdID 0 and add a
                // line only if that lookup returns a row.
                for (; loop < 5; loop++)
                {
                    Application.DoEvents();
                    if (stop) return;
                    int CmdID = 0;
                    switch (loop)
                    {
                        case 0:
                            if (!ckDigiNums.Checked) continue;
                            CmdID = 500015;  //电量显示格式
                            // Packs the value as in the write handler, so "5+2" with MWh becomes
                            // "90".
                            byte rbits = Convert.ToByte(cbDigiNums.Text.Replace("+", ""), 16); //小数点位数
                            if (cbUnit.Text == "MWh")
                                rbits = (byte)(rbits + 8);
                            senddata = rbits.ToString();
                            break;
                        case 1:
                            if (!ckLXTime.Checked) continue;
                            CmdID = 501007;  //轮显时间
                            senddata = numLXTime.Text;
                            break;
                    }


                    sql = "Select * From Command_DLMS Where CmdID={0}";
                    sql = string.Format(sql, CmdID);
                    DataTable tab = database.GetTable(sql);

                    if (tab.Rows.Count == 0) continue;
                    short datatype = Convert.ToInt16(tab.Rows[0]["DataType"].ToString());
                    sql = tab.Rows[0]["Obis"].ToString();
                    sql = fdata.OBISToString(sql);
                    scmd = tab.Rows[0]["ClassID"].ToString() + sql + tab.Rows[0]["Attribute"].ToString();
                    senddata = fdata.PackDlmsFormatData(senddata, datatype);
                    // Each export line is "#*" + command string + "*" + packed data. The first
                    // line is "#" + the panel title.
                    Cmds.Add("#*" + scmd + "*" + senddata);
                }
                cfgfile = new CfgFile();
                // Save gets all lines at once after the loop. A stop request returns before this
                // point, so nothing is saved.
                cfgfile.Save(Cmds);
            }
            finally
            {
                // There is no catch, so an exception propagates once the cursor is restored.
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes MeterKind and three settings under [CONFIG] in the chosen .dspf file. The combos
        /// are stored by index and numLXTime by value.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            sfd.Filter = "Display configuration file(*.dspf)|*.dspf";
            // Cancelling the dialog writes nothing.
            if (sfd.ShowDialog() != DialogResult.OK) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = sfd.FileName;
            ini.WriteStrValue("CONFIG", "MeterKind", MeterKind);
            ini.WriteStrValue("CONFIG", "cbDigiNums", cbDigiNums.SelectedIndex.ToString());
            ini.WriteStrValue("CONFIG", "cbUnit", cbUnit.SelectedIndex.ToString());
            ini.WriteStrValue("CONFIG", "numLXTime", numLXTime.Value.ToString());
            dlg.InfoDlg(lang.GetLanguage("SaveProjectOk"));
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.Filter = "Display configuration file(*.dspf)|*.dspf";
            if (ofd.ShowDialog() != DialogResult.OK) return;
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = ofd.FileName;
            // A file without a MeterKind key reads as empty.
            string datakind = ini.ReadStrValue("CONFIG", "MeterKind", "");
            // An empty MeterKind on both sides also counts as a match.
            if (datakind != MeterKind)
            {
                dlg.ErrorDlg(lang.GetLanguage("MeterNotMatch"));
                return;
            }

            // Combo choices are saved and restored by index, so the order of items in cbDigiNums
            // and cbUnit must stay the same as when the file was saved.
            cbDigiNums.SelectedIndex = Convert.ToByte(ini.ReadStrValue("CONFIG", "cbDigiNums", "0"));
            // Changing cbUnit also fires the sample handler, so the sample label follows the
            // imported unit.
            cbUnit.SelectedIndex = Convert.ToByte(ini.ReadStrValue("CONFIG", "cbUnit", "0"));
            // A missing numLXTime key gives 0, which is below the spinner's minimum of 2, so the
            // Value setter throws.
            numLXTime.Value = Convert.ToInt16(ini.ReadStrValue("CONFIG", "numLXTime", "0"));
        }
        #region 代码
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not when called with
            // disposing false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout builds the controls and sets their ranges, items and default values. It
        /// wires the Click, SelectedIndexChanged, CheckedChanged and Load handlers, and leaves the
        /// decimal combos, the test mode, the sample labels, Save, Import and Export hidden.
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
            "7+0",
            "6+1",
            "5+2",
            "4+3"});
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
