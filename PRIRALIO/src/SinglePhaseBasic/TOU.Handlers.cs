/*
 * Validates the TOU editor, saves it to sample.tou as an INI file, and then either writes each
 * saved item to a meter through Protocol.Protocol or exports the items to a configuration file
 * through CfgFile. Day profiles are edited as grid rows of HH:MM start times and tariffs. Each row
 * is encoded as a 6-character HHMM0n segment, and the whole profile is padded with 'F' to
 * iMaxDayTimeSpan segments. DST periods are kept twice, as dataGridView2 rows and as strDST, which
 * holds 12 characters per period (start MMddHH then end MMddHH). Adding and deleting must keep the
 * two and the DSTadd counter in step. The fields stop, bModify, iCurRow, errorAccount and
 * numDayProfileNum carry state from one handler to the next.
 */
using System;
using Protocol;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using IniFiles;
using System.Data;
using System.IO;
using PRIRALIO.SinglePhaseBasicIEC;

namespace PRIRALIO.SinglePhaseBasic
{
   public partial class TOU : UserControl
    {
        /// <summary>
        /// Writes DST and then TOU data to the meter. It validates the editor, rebuilds sample.tou,
        /// reads port and addressing settings from sys.cfg, opens the port and handshakes. Every
        /// exit from the try block, including the early returns, passes through the finally block,
        /// which resets the meter, closes the port and restores the cursor and button.
        /// </summary>
        void btnWrite_Click(object sender, EventArgs e)
        {
            if (!CheckAllTouData()) return;
            #region 生成配置文件

            // Rebuilds sample.tou from the editor, so the write loop below reads the items just
            // checked by CheckAllTouData.
            SaveTouFile(Application.StartupPath + "\\sample.tou", false);
            #endregion
            IniFiles.IniFiles ini1 = new IniFiles.IniFiles();
            ini1.IniFileName = Application.StartupPath + "\\sys.cfg";

            // Each default applies only when sys.cfg lacks the key: COM1, 1200 baud, 200 send
            // delay, 1500 receive wait.
            string SCom = ini1.ReadStrValue("COM", "COM", "COM1");//端口
            int iBaudRate = Convert.ToInt32(ini1.ReadStrValue("COM", "BaudRate", "1200"));//波特率
            int iSendTime = Convert.ToInt32(ini1.ReadStrValue("COM", "SleeppingTime", "200"));
            int iReceiveTime = Convert.ToInt32(ini1.ReadStrValue("COM", "WaittingTime", "1500"));

            // Cleared before the loop so that a stop left from an earlier run does not end this
            // write at its first check.
            stop = false;
            Protocol.Protocol m = new Protocol.Protocol(MeterProtocol);
            m.RS485 = Convert.ToBoolean(ini1.ReadStrValue("COM", "RS485", "False"));
            m.SetCom(SCom, iBaudRate);
            string meterno = ini1.ReadStrValue("Config", "MeterNo", "");
            string primary_addr = ini1.ReadStrValue("Config", "PriAddr", "17");
            string meterAddr = ini1.ReadStrValue("Config", "MeterAddr", "");
            string password = ini1.ReadStrValue("Config", "Password", "");
            m.Password_IEC62056 = ini1.ReadStrValue("Config", "Password_IEC62056", "");

            // Short addresses are left-padded, so "7" becomes "07"; the primary address falls back
            // to "17".
            m.SetPara(primary_addr.PadLeft(2, '0'), meterAddr.PadLeft(2, '0'), meterno);
            m.Password = password;
            m.EK = null;
            m.SleeppingTime = iSendTime;
            m.WaittingTime = iReceiveTime;

            string readdata = "";
            try
            {
                this.Cursor = Cursors.WaitCursor;
                btnWrite.Enabled = false;
                ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
                // A handshake must succeed before any Write; on failure the error is logged and
                // shown, and the return still runs the finally block.
                if (!m.ShakingHand(ref readdata))
                {
                    ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m.ReturnErrorInfo) + ")\r");
                    dlg.ErrorDlg(lang.GetLanguage(m.ReturnErrorInfo)); return;
                }
                else
                {
                    ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                }

                string cmdOBIS = string.Empty;
                string strMeterData = string.Empty; bool bln;
                IniFiles.IniFiles ini = new IniFiles.IniFiles();
                ini.IniFileName = Application.StartupPath + "\\sample.tou";
                // With a missing ItemsCount the default "0" makes the TOU loop write nothing.
                int iCount = Convert.ToInt16(ini.ReadStrValue("TOU_CONFIG", "ItemsCount", "0"));

                int icmd;
                string date;
                // Pass 0 handles DST and pass 1 handles TOU, always in that order; a break inside
                // a case leaves only the switch, so an unchecked step just moves on to the next
                // pass.
                for (int j = 0; j < 2; j++)
                {
                    switch (j)
                    {
                        case 0:
                                #region 写夏令时
                                if (!ckDaylightSaving.Checked) break;
                                icmd = 382;

                                // A four-character year is cut to its last two characters, and the
                                // text box keeps the shortened value for later clicks.
                                if (txtStartYear.Text.Length > 0 && txtStartYear.Text.Length == 4)
                                {
                                    txtStartYear.Text = txtStartYear.Text.Substring(2, 2);
                                }

                              // Payload is the 2-character year, the 2-character cmbFF code and
                              // strDST. One period gives 2+2+12 = 16 characters padded with 108
                              // 'F'; ten periods give 4+120 = 124, which fills the field exactly.
                              date = txtStartYear.Text + cmbFF.SelectedValue.ToString() + strDST;
                            date = date.PadRight(124, 'F');
                            string head = DatabaseFunc.GetCmdHeadNameByProtocol(MeterProtocol);
                            ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("WriteDST") + "...");
                            // The OBIS for command 382 comes from Command_IEC_L; with no matching
                            // row the DST step ends after logging only its start message.
                            cmdOBIS = "Select * From Command_IEC_L Where CmdID={0}";
                            cmdOBIS = String.Format(cmdOBIS, icmd);
                            DataTable table = database.GetTable(cmdOBIS);
                            if (table.Rows.Count == 0) break;
                            m.MeterCmd = table.Rows[0]["Obis"].ToString();
                            m.WriteData = date;
                            // A failed DST write is logged but does not stop the TOU pass.
                            bln = m.Write();
                            if (!bln)
                            {
                                ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m.ReturnErrorInfo) + ")\r");
                               }
                            else ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

                            #endregion
                            break;
                        case 1:
                            if (!ckTOU.Checked) break;
                            #region 写TOU
                            // Writing TOU data is refused while the active calendar is selected in
                            // the visible calendar panel.
                            if (panel1.Visible && rbCurrentTou.Checked)
                            {
                                dlg.ErrorDlg(lang.GetLanguage("CurrentTouWriteFault")); break;
                            }
                            ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("WriteTouData") + "...");
                            // Item n in sample.tou (1-based) supplies IDn as the meter command and
                            // ItemDatan as its data; the first failed write returns, and the port
                            // is still released in finally.
                            for (int i = 0; i < iCount; i++)
                            {
                                // DoEvents lets other handlers run so that stop can be set during
                                // a long write; the disabled button keeps this handler from being
                                // re-entered.
                                System.Windows.Forms.Application.DoEvents();
                                if (stop) return;
                                strMeterData = ini.ReadStrValue("TOU_CONFIG", "ID" + (i + 1).ToString(), "0"); ;
                                m.MeterCmd = strMeterData; m.WriteData = ini.ReadStrValue("TOU_CONFIG", "ItemData" + (i + 1).ToString(), "0");
                                bln = m.Write();
                                if (!bln) { ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + lang.GetLanguage(m.ReturnErrorInfo) + ")\r"); return; }
                                else ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, ".");
                            }
                            ((Main_SinglePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
                            #endregion
                            break;

                    }
                }

            }
            finally
            {
                
                m.ResetMeter();
                m.CloseCom();
                this.Cursor = Cursors.Default;
                btnWrite.Enabled = true;
            }
        }
        /// <summary>
        /// Loads a .tou file into the editor. Cancelling the dialog leaves the editor as it was;
        /// otherwise InitUI clears it first, and each IDn/ItemDatan pair (missing keys read as "")
        /// goes to DisplayTou in file order.
        /// </summary>
        void btnOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog open = new OpenFileDialog();
            open.Filter = "TOU File(*.tou)|*.tou";
            if (open.ShowDialog() != DialogResult.OK) return;

            InitUI();
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = open.FileName;
            int iCount = Convert.ToInt16(ini.ReadStrValue("TOU_CONFIG", "ItemsCount", "0"));
            for (int i = 0; i < iCount; i++)
            {
                //获取OBIS
                string OBIS = ini.ReadStrValue("TOU_CONFIG", "ID" + (i + 1).ToString(), "");
                string cmddata = ini.ReadStrValue("TOU_CONFIG", "ItemData" + (i + 1).ToString(), "");
                DisplayTou(OBIS, cmddata);
            }
        }
        /// <summary>
        /// Fills the code-bearing combo boxes and sets every caption through lang. Each DSTset
        /// pairs a translated label (ChineseName, shown) with a code (Num, the SelectedValue), so
        /// the code, not the label, is what later code reads. The cmbFF code becomes part of the
        /// DST payload in btnWrite_Click.
        /// </summary>
        void GetLocalLanguage()
        {
            #region 切换语言
            list.Add(new DSTset(lang.GetLanguage("Add an hour"), "01"));
            list.Add(new DSTset(lang.GetLanguage("Add two hours"), "02"));
            list.Add(new DSTset(lang.GetLanguage("Close"), "00"));
            list.Add(new DSTset(lang.GetLanguage("Reduce an hour"), "81"));
            list.Add(new DSTset(lang.GetLanguage("Reduce two hours"), "82"));

            cmbFF.DataSource = list;
            cmbFF.DisplayMember = "ChineseName";
            cmbFF.ValueMember = "Num";
            groupBox3.Text = lang.GetLanguage("TraiffSwitch");
            List<DSTset> list2 = new List<DSTset>();
            list2.Add(new DSTset(lang.GetLanguage("Internal"), "00"));
            list2.Add(new DSTset(lang.GetLanguage("External"), "EE"));
            list2.Add(new DSTset(lang.GetLanguage("1-tAr"), "AA"));
            cmbTarriffSwitch.DataSource = list2;
            cmbTarriffSwitch.DisplayMember = "ChineseName";
            cmbTarriffSwitch.ValueMember = "Num";
            List<DSTset> list3 = new List<DSTset>();
            list3.Add(new DSTset(lang.GetLanguage("T1"), "00"));
            list3.Add(new DSTset(lang.GetLanguage("T2"), "01"));
            cmb240V.DataSource = list3;
            cmb240V.DisplayMember = "ChineseName";
            cmb240V.ValueMember = "Num";
            btnInitUI.Text = lang.GetLanguage("Clear");
            this.Text = lang.GetLanguage("TouConfig");
            btnWrite.Text = lang.GetLanguage("Write");
            btnOpen.Text = lang.GetLanguage("Open");
            btnSave.Text = lang.GetLanguage("Save");
            btnReadMeter.Text = lang.GetLanguage("Read");
            tabPage1.Text = lang.GetLanguage("DayProfile");
            tabPage2.Text = lang.GetLanguage("WeekProfile");
            tabPage3.Text = lang.GetLanguage("SeasonProfile");
            tabPage4.Text = lang.GetLanguage("Holiday");
            tabPage5.Text = lang.GetLanguage("DST");
            lbDayProfileNumber.Text = lang.GetLanguage("DayProfileNumber");
            DayProfile_Index.HeaderText = lang.GetLanguage("Index");
            DayProfile_Data.HeaderText = lang.GetLanguage("DayProfile");
            DayProfile_Edit.HeaderText = lang.GetLanguage("Edit");
            lbTou.Text = lang.GetLanguage("DayProfile");
            lbWeek1.Text = lang.GetLanguage("Week1");
            lbWeek2.Text = lang.GetLanguage("Week2");
            lbWeek3.Text = lang.GetLanguage("Week3");
            lbWeek4.Text = lang.GetLanguage("Week4");
            lbWeek5.Text = lang.GetLanguage("Week5");
            lbWeek6.Text = lang.GetLanguage("Week6");
            lbWeek7.Text = lang.GetLanguage("Week7");
            Grid_WeekProfile.Columns[0].HeaderText = lang.GetLanguage("Index");
            Grid_WeekProfile.Columns[1].HeaderText = lang.GetLanguage("Week1");
            Grid_WeekProfile.Columns[2].HeaderText = lang.GetLanguage("Week2");
            Grid_WeekProfile.Columns[3].HeaderText = lang.GetLanguage("Week3");
            Grid_WeekProfile.Columns[4].HeaderText = lang.GetLanguage("Week4");
            Grid_WeekProfile.Columns[5].HeaderText = lang.GetLanguage("Week5");
            Grid_WeekProfile.Columns[6].HeaderText = lang.GetLanguage("Week6");
            Grid_WeekProfile.Columns[7].HeaderText = lang.GetLanguage("Week7");
            lbBeginDate.Text = lang.GetLanguage("BeginDate");
            lbWeekTou.Text = lang.GetLanguage("WeekTou");
            Grid_SeasonProfile.Columns[0].HeaderText = lang.GetLanguage("Index");
            Grid_SeasonProfile.Columns[1].HeaderText = lang.GetLanguage("BeginDate");
            Grid_SeasonProfile.Columns[2].HeaderText = lang.GetLanguage("WeekProfile");
            lbFixHoliday.Text = lang.GetLanguage("FixHoliday");
            lbSpeHoliday.Text = lang.GetLanguage("SpeHoliday");
            lbTou1.Text = lang.GetLanguage("DayProfile");
            lbTou2.Text = lang.GetLanguage("DayProfile");
            gridFixDay.Columns[0].HeaderText = lang.GetLanguage("Index");
            gridFixDay.Columns[1].HeaderText = lang.GetLanguage("Time");
            gridFixDay.Columns[2].HeaderText = lang.GetLanguage("DayProfile");
            gridSpeDay.Columns[0].HeaderText = lang.GetLanguage("Index");
            gridSpeDay.Columns[1].HeaderText = lang.GetLanguage("Time");
            gridSpeDay.Columns[2].HeaderText = lang.GetLanguage("DayProfile");
            gbSelect.Text = lang.GetLanguage("SelectTOU");
            lbTouName.Text = lang.GetLanguage("TouName");
            groupBox1.Text = lbTouName.Text;
            rbActiveTouNow.Text = lang.GetLanguage("ActiveTouNow");
            rbActiveTouTime.Text = lang.GetLanguage("ActiveTouTime");
            gbActiveTou.Text = lang.GetLanguage("PassivityCalendar");
            rbCurrentTou.Text = lang.GetLanguage("ActivityCalendar");
            rbBakTou.Text = lang.GetLanguage("PassivityCalendar");
            btnInitUI.Text = lang.GetLanguage("Clear");
            btnAddDayProfile.Text = lang.GetLanguage("Add");
            btnDelDayProfile.Text = lang.GetLanguage("Delete");
            btnWeekProfile_Add.Text = lang.GetLanguage("Add");
            btnWeekProfile_Delete.Text = lang.GetLanguage("Delete");
            btnSeasonProfile_Add.Text = lang.GetLanguage("Add");
            btnSeasonProfile_Delete.Text = lang.GetLanguage("Delete");
            btnFixHoliday_Add.Text = lang.GetLanguage("Add");
            btnFixHoliday_Delete.Text = lang.GetLanguage("Delete");
            btnSpeHoliday_Add.Text = lang.GetLanguage("Add");
            btnSpeHoliday_Delete.Text = lang.GetLanguage("Delete");
            lbNums.Text = lang.GetLanguage("TOUNums");
            dataGridView1.Columns["Index"].HeaderText = lang.GetLanguage("Index");
            dataGridView1.Columns["TimeDay"].HeaderText = lang.GetLanguage("Time");
            dataGridView1.Columns["TariffDay"].HeaderText = lang.GetLanguage("Tariff");
            // One above iMaxDayProfile, because btnAddDayProfile_Click only adds while the count
            // is below Maximum - 1, which allows up to iMaxDayProfile profiles.
            numDayProfileNum.Maximum = iMaxDayProfile + 1;
            #endregion
            #region 夏令时
            label2.Text = lang.GetLanguage("startyear");
            label3.Text = lang.GetLanguage("SetTime");
            label14.Text = lang.GetLanguage("DSTstart");
            label15.Text = lang.GetLanguage("DstEnd");

            dataGridView2.Columns[0].HeaderText = lang.GetLanguage("Index");
            dataGridView2.Columns[1].HeaderText = lang.GetLanguage("DSTStart");
            dataGridView2.Columns[2].HeaderText = lang.GetLanguage("DSTEnd");
            #endregion
            ckTOU.Text = lang.GetLanguage("TOU");
            ckDaylightSaving.Text = lang.GetLanguage("DST");
            btnAdd.Text = lang.GetLanguage("Add");
            btnExportCfg.Text = lang.GetLanguage("Export");
        }
        private void rbActiveTouNow_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void gbActiveTou_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clear resets only the day profile part of the editor.
        /// </summary>
        private void btnInitUI_Click(object sender, EventArgs e)
        {
            InitDayProfile();
        }

        /// <summary>
        /// Shows the shared TempComboBox_FixHoliday over the current cell of column 2, the day
        /// profile column, sized to the cell's display rectangle; any other column hides it.
        /// </summary>
        private void gridFixDay_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (gridFixDay.CurrentCell == null) return;
            if (gridFixDay.CurrentCell.ColumnIndex == 2)
            {
                Rectangle oRectangle = gridFixDay.GetCellDisplayRectangle(gridFixDay.CurrentCell.ColumnIndex,
                         gridFixDay.CurrentCell.RowIndex, false);
                string str = "";
                if (gridFixDay.CurrentCell.Value != null) str = gridFixDay.CurrentCell.Value.ToString();
                // IndexOf returns -1 when the cell text matches no item, which leaves the combo
                // with no selection.
                TempComboBox_FixHoliday.SelectedIndex = TempComboBox_FixHoliday.Items.IndexOf(str);
                TempComboBox_FixHoliday.Left = oRectangle.Left;
                TempComboBox_FixHoliday.Top = oRectangle.Top;
                TempComboBox_FixHoliday.Width = oRectangle.Width;
                TempComboBox_FixHoliday.Height = oRectangle.Height;
                TempComboBox_FixHoliday.Visible = true;
            }
            else TempComboBox_FixHoliday.Visible = false;
     }

      /// <summary>
      /// Hides the overlay so it does not stay over a cell the user has left.
      /// </summary>
      private void gridFixDay_CellLeave(object sender, DataGridViewCellEventArgs e)
      {
          TempComboBox_FixHoliday.Visible = false;

      }

      /// <summary>
      /// Same overlay behaviour as gridFixDay_CellEnter, applied to the special holiday grid and
      /// its own combo box.
      /// </summary>
      private void gridSpeDay_CellEnter(object sender, DataGridViewCellEventArgs e)
      {
          if (gridSpeDay.CurrentCell == null) return;
          if (gridSpeDay.CurrentCell.ColumnIndex == 2)
          {
              Rectangle oRectangle = gridSpeDay.GetCellDisplayRectangle(gridSpeDay.CurrentCell.ColumnIndex,
                       gridSpeDay.CurrentCell.RowIndex, false);
              string str = "";
              if (gridSpeDay.CurrentCell.Value != null) str = gridSpeDay.CurrentCell.Value.ToString();
              TempComboBox_SpeHoliday.SelectedIndex = TempComboBox_SpeHoliday.Items.IndexOf(str);
              TempComboBox_SpeHoliday.Left = oRectangle.Left;
              TempComboBox_SpeHoliday.Top = oRectangle.Top;
              TempComboBox_SpeHoliday.Width = oRectangle.Width;
              TempComboBox_SpeHoliday.Height = oRectangle.Height;
              TempComboBox_SpeHoliday.Visible = true;
          }
          else TempComboBox_SpeHoliday.Visible = false;
      }

      private void gridSpeDay_CellLeave(object sender, DataGridViewCellEventArgs e)
      {
          TempComboBox_SpeHoliday.Visible = false;

      }

      private void btnSpeHoliday_Delete_Click(object sender, EventArgs e)
      {
          // The uncommitted new-row placeholder cannot be removed, so it is skipped.
          if (gridSpeDay.CurrentRow != null && !gridSpeDay.CurrentRow.IsNewRow) gridSpeDay.Rows.Remove(gridSpeDay.CurrentRow);
          CheckHoliday();
          // Hidden because the overlay may have been sitting over the removed row.
          TempComboBox_SpeHoliday.Visible = false;
      }

        /// <summary>
        /// Exports the passive calendar only. It rebuilds sample.tou, then writes a "#" + title
        /// header line followed by one "#*" + class id + OBIS + attribute + "*" + data line per
        /// item, and passes the list to CfgFile.Save.
        /// </summary>
        private void btnExportCfg_Click(object sender, EventArgs e)
        {
            if (!rbBakTou.Checked)
            {
                dlg.ErrorDlg(lang.GetLanguage("OnlyWriteBakTou")); return;
            }
            if (!CheckAllTouData()) return;
            #region 生成配置文件
            SaveTouFile(Application.StartupPath + "\\sample.tou", false);
            #endregion
            FormatData form = new FormatData();
            stop = false;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                ArrayList list1 = new ArrayList();

                string cmdOBIS = string.Empty;
                string classid = string.Empty;
                string data = string.Empty;

                list1.Add("#" + this.Text);

                IniFiles.IniFiles ini = new IniFiles.IniFiles();
                ini.IniFileName = Application.StartupPath + "\\sample.tou";
                int iCount = Convert.ToInt16(ini.ReadStrValue("TOU_CONFIG", "ItemsCount", "0"));
                for (int i = 0; i < iCount; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (stop) return;
                    // Here each IDn must parse as an integer CmdID for the Command_DLMS lookup.
                    int cmd = Convert.ToInt32(ini.ReadStrValue("TOU_CONFIG", "ID" + (i + 1).ToString(), "0"));
                    this.Refresh();
                    cmdOBIS = "Select * From Command_DLMS Where CmdID={0}";
                    cmdOBIS = String.Format(cmdOBIS, cmd);
                    DataTable table = database.GetTable(cmdOBIS);
                    cmdOBIS = table.Rows[0]["Obis"].ToString();
                    // Each dotted decimal OBIS part becomes two hex digits, so "0.0.13.0.0.255"
                    // becomes "00000D0000FF"; every part must fit in a byte or Convert.ToByte
                    // throws.
                    string[] array = cmdOBIS.Split(new char[] { '.' });
                    cmdOBIS = "";
                    for (int j = 0; j < array.Length; j++) cmdOBIS += Convert.ToByte(array[j]).ToString("X2");
                    // ClassID, hex OBIS and Attribute are joined as plain strings with no
                    // separators.
                    classid = table.Rows[0]["ClassID"].ToString() + cmdOBIS + table.Rows[0]["Attribute"].ToString();
                    data = ini.ReadStrValue("TOU_CONFIG", "ItemData" + (i + 1).ToString(), "00");
                    list1.Add("#*" + classid + "*" + data);
                }

                CfgFile file = new CfgFile();
                file.Save(list1);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Shows the first SelectedIndex + 1 rows of the day grid and hides the rest, so index 2
        /// shows rows 0 to 2; with no selection (-1) all rows are hidden.
        /// </summary>
        private void cbNums_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < iMaxDayTimeSpan; i++)
            {
                if (i <= (cbNums.SelectedIndex)) dataGridView1.Rows[i].Visible = true;
                else dataGridView1.Rows[i].Visible = false;
            }
        }
        /// <summary>
        /// Prepares the day grid: tariff choices T1 to TiMaxTariffNum, counts 1 to iMaxDayTimeSpan
        /// in cbNums, and iMaxDayTimeSpan rows numbered from 1 with blank times. All rows start
        /// hidden until cbNums picks a count.
        /// </summary>
        void LoadDaySet()
        {
            cbNums.Items.Clear();
            for (int i = 0; i < iMaxTariffNum; i++) ((DataGridViewComboBoxColumn)dataGridView1.Columns["TariffDay"]).Items.Add("T" + (i + 1).ToString());
            for (int i = 0; i < iMaxDayTimeSpan; i++) cbNums.Items.Add(i + 1);
            dataGridView1.Rows.Add(iMaxDayTimeSpan);
            int j = 1;
            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                dr.Cells[1].Value = "";
                dr.Cells[0].Value = j.ToString();
                j++;
                dr.Visible = false;
            }

        }

        /// <summary>
        /// Normalizes an edited time cell to HH:MM. Five-character values are accepted as already
        /// formatted. Other values must match r, are left-padded to four digits and range-checked,
        /// so "930" becomes "0930" and then "09:30", while "2460" is cleared because the minutes
        /// are 60.
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 1) return;
            if (dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null) return;
            string strTime = dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
            if (strTime.Length == 5) return;
            if (!r.IsMatch(strTime))
            {
                dlg.ErrorDlg(lang.GetLanguage("TimeError"));
                dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "";
            }
            else
            {
                strTime = strTime.PadLeft(4, '0');
                int hour = Convert.ToInt16(strTime.Substring(0, 2));
                int min = Convert.ToInt16(strTime.Substring(2, 2));
                if (hour >= 24 || min >= 60)
                {
                    dlg.ErrorDlg(lang.GetLanguage("TimeError"));
                    dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "";
                }
                else dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = strTime.Substring(0, 2) + ":" + strTime.Substring(2, 2);
            }
        }
        /// <summary>
        /// Every visible row needs a time and a tariff, and the start times must rise strictly.
        /// Times are compared as integers with the colon removed, so "08:00" (800) must be below
        /// "12:30" (1230); a repeated time fails.
        /// </summary>
        bool CheckTouData()
        {
            for (int i = 0; i <= cbNums.SelectedIndex; i++)
            {
                if (dataGridView1.Rows[i].Cells[1].Value == null || dataGridView1.Rows[i].Cells[1].Value.ToString() == "" || dataGridView1.Rows[i].Cells[2].Value == null) { dlg.ErrorDlg(lang.GetLanguage("InputWholeTou")); return false; }

                if (i == 0) { ; }
                else
                {
                    int last = Convert.ToInt16(dataGridView1.Rows[i - 1].Cells[1].Value.ToString().Replace(":", ""));
                    int current = Convert.ToInt16(dataGridView1.Rows[i].Cells[1].Value.ToString().Replace(":", ""));
                    if (last >= current)
                    {
                        dlg.ErrorDlg(lang.GetLanguage("TouError"));
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Encodes the visible rows as one day profile. Each row becomes HHMM + "0" + the tariff
        /// digit, so 08:00 with T2 gives "080002". The string is padded with 'F' to 6 *
        /// iMaxDayTimeSpan characters, stored in DayProfile_WData, and shown as text in
        /// DayProfile_Data.
        /// </summary>
        private void btnAddDayProfile_Click(object sender, EventArgs e)
        {
            if (!CheckTouData()) return;
            int iNums = cbNums.SelectedIndex + 1;
            string strtime, strContent;
            string strSour = "";
            for (int i = 0; i < iNums; i++)
            {
                strtime = dataGridView1.Rows[i].Cells[1].Value.ToString();
                strtime = Convert.ToByte(strtime.Substring(0, 2)).ToString("").PadLeft(2, '0') + Convert.ToByte(strtime.Substring(3, 2)).ToString("").PadLeft(2, '0');
                strContent = dataGridView1.Rows[i].Cells[2].Value.ToString().Trim();
                // Only the single character after "T" is kept, so the encoding covers tariffs T1
                // to T9.
                strContent = "0" + strContent.Substring(1, 1);
                strSour = strSour + strtime + strContent;
            }
            strSour = strSour.PadRight(6 * iMaxDayTimeSpan, 'F');
            if (strSour == "00,") return;
            // Edit mode overwrites row iCurRow. getDisplayString raises the profile count whenever
            // it returns text, and the decrement below cancels that so an edit keeps the count.
            if (bModify)
            {
                int i = iCurRow;
                Grid_DayProfile.Rows[i].Cells["DayProfile_WData"].Value = strSour;
                Grid_DayProfile.Rows[i].Cells["DayProfile_Data"].Value =
                    getDisplayString(strSour);
                numDayProfileNum.Value--;
                bModify = false;
            }
            else
            {
                // Add mode writes to the row at index count, the next free row; getDisplayString
                // then raises the count by one.
                if (numDayProfileNum.Value < numDayProfileNum.Maximum - 1)
                {
                    int i = (int)numDayProfileNum.Value;
                    Grid_DayProfile.Rows[i].Cells["DayProfile_WData"].Value = strSour;
                    Grid_DayProfile.Rows[i].Cells["DayProfile_Data"].Value =
                        getDisplayString(strSour);
                }
            }
        }

        /// <summary>
        /// Turns an encoded profile into readable text and, as a side effect, raises
        /// numDayProfileNum by one when the text is not empty. It reads iMaxDayTimeSpan 6-character
        /// segments and skips "FFFFFF" and repeats of the previous segment. Each segment closes the
        /// range begun by the one before, and the last range wraps to the first start. For
        /// "080001","170002" padded with F this gives "08:00-17:00  T1" and then "17:00-08:00  T2";
        /// a single segment gives "all day: T1".
        /// </summary>
        string getDisplayString(string strSource)
        {
            string str = "";
            try
            {
                int MAXtime = iMaxDayTimeSpan;
                int iCount = 0;
                string[] a = new string[MAXtime];
                string[] f = new string[MAXtime];
                string last = "";
                for (int p = 0; p < iMaxDayTimeSpan; p++)
                {
                    string tem = strSource.Substring(p * 6, 6);
                    if (tem.ToUpper() == "FFFFFF") continue;
                    if (last == tem) continue;
                    last = tem;
                    iCount++;
                    a[p] = (tem.Substring(0, 2) + ":" + tem.Substring(2, 2));
                    f[p] = (" T" + tem.Substring(5, 1));
                    if (p > 0) str = str + a[p - 1] + "-" + a[p] + " " + f[p - 1] + "\r\n";


                }
                {
                    if (iCount > 1) str = str + a[iCount - 1] + "-" + a[0] + " " + f[iCount - 1];
                    else if (iCount == 1) str = "all day:" + f[0];
                    else str = "";
                }

            }
            catch (Exception er)
            {
                // Any exception, such as a source shorter than 6 * iMaxDayTimeSpan, yields empty
                // text, and then the count is not raised.
                str = "";
            }
            if (str != "") numDayProfileNum.Value = numDayProfileNum.Value + 1;
            return str;
        }

        /// <summary>
        /// Deletes the selected profile. Its number comes from the first cell, so "DT2" becomes
        /// index 1, and numbers at or beyond the count do nothing. Later used rows shift up by one
        /// and the count drops, so deleting DT1 of 3 moves DT2 and DT3 into rows 0 and 1 and leaves
        /// 2. bModify is cleared so a pending edit cannot target a row that has moved.
        /// </summary>
        private void btnDelDayProfile_Click(object sender, EventArgs e)
        {
            if (numDayProfileNum.Value > 0 && Grid_DayProfile.SelectedRows.Count > 0)
            {
                int curRows = int.Parse(Grid_DayProfile.SelectedRows[0].Cells[0].Value.ToString().Replace("DT","")) - 1;
                if (curRows >= numDayProfileNum.Value) return;
                for (int i = curRows; i < numDayProfileNum.Value - 1; i++)
                {
                    Grid_DayProfile.Rows[i].Cells["DayProfile_Data"].Value = Grid_DayProfile.Rows[i + 1].Cells["DayProfile_Data"].Value;
                    Grid_DayProfile.Rows[i].Cells["DayProfile_WData"].Value = Grid_DayProfile.Rows[i + 1].Cells["DayProfile_WData"].Value;
                }

                numDayProfileNum.Value--; bModify = false;
            }

        }

        private void rbBakTou_CheckedChanged(object sender, EventArgs e)
        {
            // The activation options for the passive calendar are shown only while the passive
            // calendar is selected.
            gbActiveTou.Visible = rbBakTou.Checked;
        }

        /// <summary>
        /// Adds a DST period unless the end is before the start. Up to ten periods are kept (DSTadd
        /// 0 to 9). Each adds a row showing dd/MM HH, keeps MMddHH in the cell tags, and appends
        /// start+end MMddHH (12 characters) to strDST. When the list is full, no row is added and
        /// focus goes to the last row.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (dateTimePicker2.Value < dateTimePicker1.Value)
            {
                dlg.ErrorDlg(lang.GetLanguage("TimeError"));
                dateTimePicker2.Focus();
                return;
            }
            // Reset so dateTimePicker2_Leave can show its error dialog again for the next entry.
            errorAccount = 0;
            if (DSTadd <= 9)
            {
                dataGridView2.Rows.Add();
                dataGridView2.Rows[DSTadd].Cells[0].Value = DSTadd + 1;
                dataGridView2.Rows[DSTadd].Cells[1].Value = dateTimePicker1.Value.ToString("dd/MM HH");
                dataGridView2.Rows[DSTadd].Cells[1].Tag = dateTimePicker1.Value.ToString("MMddHH");
                dataGridView2.Rows[DSTadd].Cells[2].Value = dateTimePicker2.Value.ToString("dd/MM HH");
                dataGridView2.Rows[DSTadd].Cells[2].Tag = dateTimePicker2.Value.ToString("MMddHH");
                strDST = strDST + dateTimePicker1.Value.ToString("MMddHH") + dateTimePicker2.Value.ToString("MMddHH");
                DSTadd++;
            }
            dataGridView2.CurrentCell = dataGridView2.Rows[DSTadd - 1].Cells[0];
        }

        /// <summary>
        /// Clears the grid, strDST and the counter together so all three stay in step.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataGridView2.Rows.Clear();
            strDST = string.Empty;
            DSTadd = 0;
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string strSelectedRow = string.Empty;
            // When every row is selected, the whole list is cleared instead of being removed
            // period by period.
            if (dataGridView2.SelectedRows.Count == dataGridView2.Rows.Count)
            {
                strDST = "";
                dataGridView2.Rows.Clear();
                DSTadd = 0;
            }
            else
            {
                foreach (DataGridViewRow dr in dataGridView2.SelectedRows)
                {
                    // The cast expects the ColIndex cell to hold an int, which is how this
                    // handler's renumbering stores it.
                    strSelectedRow += ((int)dr.Cells["ColIndex"].Value - 1).ToString();
                    dataGridView2.Rows.Remove(dr);
                    System.Windows.Forms.Application.DoEvents();
                }

                // Each selected row adds one digit, its zero-based index. Rows stay 0 to 9 because
                // btnAdd_Click allows 10 periods. The digits are then removed from the highest
                // index down, so earlier 12-character offsets in strDST are still valid. The digits
                // are sorted first because SelectedRows may list the rows in any
                // order.
                if (strSelectedRow.Length == 0) return;
                char[] sortedRows = strSelectedRow.ToCharArray(); Array.Sort(sortedRows); strSelectedRow = new string(sortedRows);
                // Example: rows 1 and 3 selected give "13", which removes the period at offset 36
                // and then the one at offset 12.
                int temp = 0; bool bln = Convert.ToInt32(strSelectedRow.Substring(strSelectedRow.Length - 1, 1)) > Convert.ToInt32(strSelectedRow.Substring(0, 1));
                for (int i = 0, j = 1; i < strSelectedRow.Length; i++, j++)
                {
                    if (bln) temp = Convert.ToInt32(strSelectedRow.Substring(strSelectedRow.Length - j, 1));
                    else temp = Convert.ToInt32(strSelectedRow.Substring(j - 1, 1));
                    strDST = strDST.Remove(12 * temp, 12);
                }



                // The remaining rows are renumbered 1 to n, and DSTadd ends equal to the row
                // count, ready for the next btnAdd_Click.
                DSTadd = 0;
                foreach (DataGridViewRow dr in dataGridView2.Rows)
                {
                    dataGridView2.Rows[DSTadd].Cells["ColIndex"].Value = DSTadd + 1;
                    DSTadd++;
                }
            }
        }

        /// <summary>
        /// Keeps focus on the end picker while the end is before the start. The error dialog
        /// appears only once until btnAdd_Click resets errorAccount, so focus changes do not repeat
        /// it.
        /// </summary>
        private void dateTimePicker2_Leave(object sender, EventArgs e)
        {
            if (dateTimePicker2.Value < dateTimePicker1.Value)
            {
                if (errorAccount == 0)
                {
                    dlg.ErrorDlg(lang.GetLanguage("TimeError"));
                    errorAccount++;
                }
                dateTimePicker2.Focus();
            }
        }

        /// <summary>
        /// Removes all fixed holiday rows; any exception from clearing is ignored.
        /// </summary>
        private void deleteAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                gridFixDay.Rows.Clear();

            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes all special holiday rows; any exception from clearing is ignored.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                gridSpeDay.Rows.Clear();
            }
            catch
            {
            }
        }

        /// <summary>
        /// When disposing, releases the designer's components container before the base UserControl
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
