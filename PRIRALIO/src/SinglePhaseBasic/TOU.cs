/*
 * Edits a meter's time-of-use schedule in a WinForms control. The schedule has twelve day-profile
 * rows of time spans and tariffs, week rows that give each of seven days a day profile, seasons
 * that give a start date a week, and fixed and special holidays that give a date a day profile.
 * DisplayTou takes one meter record at a time, as an address and a data string, and fills the
 * matching grid. SaveTouFile turns the grids back into the same address and data pairs in a .tou
 * file. Grids refer to each other by label text such as "DT03" or "Week02". For that reason
 * deletions are checked against those references, and many combo boxes are resized to match grid
 * counts. The limits on weeks, seasons and day profiles depend on a regional setting that is read
 * at load.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using PRIRALIO.Properties;

namespace PRIRALIO.SinglePhaseBasic
{
    public partial class TOU : UserControl
    {
        Language lang = new Language();
        MyDlg dlg = new MyDlg();
        DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
        Form main;
        bool stop = false;
        bool bModify = false;
        int iCurRow = 0;
        /// <summary>
        /// The day-profile count captured when the count box gains focus; ControlDayProfileUI
        /// compares the new count with it to find which profiles would disappear.
        /// </summary>
        int DayProfileNum = 0;
        int errorAccount = 0;
        int DSTadd = 0;
        string strDST = "";
        /// <summary>
        /// Read from sys.cfg at load and mapped to a protocol number through DatabaseFunc.
        /// </summary>
        string MeterKind = "";
        int MeterProtocol = 0;
        List<DSTset> list = new List<DSTset>();
        /// <summary>
        /// Matches a string of one to four decimal digits and nothing else.
        /// </summary>
        System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("^[0-9]{1,4}$");
        // The meter addresses 83.11-83.19 and 83.31-83.39 (84.x for the passive calendar) leave
        // room for at most nine day profiles and nine weeks.
        int iMaxHoliday = 200, iMaxWeek = 8, iMaxSeason = 8, iMaxDayProfile = 9, iMaxTariffNum = 4, iMaxDayTimeSpan = 10;

        /// <summary>
        /// The parent form is kept as a plain Form; the two flags only enable or disable the read
        /// and write buttons.
        /// </summary>
        public TOU(Main_SinglePhaseBasic m, bool canRead, bool canWrite)
        {
            InitializeComponent();
            main = m;
            btnReadMeter.Enabled = canRead;
            btnWrite.Enabled = canWrite;
        }

        #region Display TOU

        /// <summary>
        /// Routes one meter record by its address text to the grid it belongs to. Week, season and
        /// holiday records append rows, so records must arrive in address order into grids that
        /// InitDayProfile has cleared, or labels and positions drift. Day-profile records instead
        /// overwrite a fixed row chosen from the address.
        /// </summary>
        private void DisplayTou(string id, string data)
        {
            // These header addresses carry nothing to display and are ignored. 84.60 is not in the
            // list because it holds the activation time.
            if (id == "83.10" || id == "83.30" ||
                id == "83.50" || id == "83.60" ||
                id == "84.10" || id == "84.30" ||
                id == "84.50")
            {
                return;
            }
            try
            {
                if (id.Contains("83.1") || id.Contains("84.1"))
                {
                    // A blank reply or the exact text "0100" leaves the row unchanged.
                    if (data == "" || data == "0100") return;
                    int index = 0;

                    // The last two digits choose the row, for example "83.14" gives 14 − 11 = 3,
                    // the fourth row, labelled DT04.
                    if (id.Contains("83.1")) index = Convert.ToInt32(id.Replace("83.", "")) - 11;
                    if (id.Contains("84.1")) index = Convert.ToInt32(id.Replace("84.", "")) - 11;

                    // The stored form is always exactly ten six-character spans, 60 characters.
                    // Longer data is cut, and shorter data is padded with 'F' so unused spans
                    // contain FF and are skipped by EditSingleDayProfile.
                    if (data.Length > 6 * iMaxDayTimeSpan)
                        Grid_DayProfile.Rows[index].Cells["DayProfile_WData"].Value = data.Substring(0, 6 * iMaxDayTimeSpan);
                    else
                        Grid_DayProfile.Rows[index].Cells["DayProfile_WData"].Value = data.PadRight(6 * iMaxDayTimeSpan, 'F');

                    Grid_DayProfile.Rows[index].Cells["DayProfile_Data"].Value = getDisplayString(Grid_DayProfile.Rows[index].Cells["DayProfile_WData"].Value.ToString());
                    // Rebuilds the "DT" combo lists to the current count so that week and holiday
                    // editors offer the profiles.
                    ControlDayProfileUI();
                }
                if (id.Contains("83.3") || id.Contains("84.3"))
                {
                    // A week record with any "FF" is treated as padding and not added.
                    if (data == "" || data == "0100" || data.Contains("FF")) return;
                    // The new row's position sets its label, so the third week record read becomes
                    // "Week03".
                    int index = Grid_WeekProfile.Rows.Count;
                    Grid_WeekProfile.Rows.Add();
                    Grid_WeekProfile.Rows[index].Cells[0].Value = "Week" + (index + 1).ToString().PadLeft(2, '0');
                    for (int j = 0; j < 7; j++)
                    {
                        // Two characters per day, seven days: "01010101010202" gives DT01 for the
                        // first five days and DT02 for the last two.
                        Grid_WeekProfile.Rows[index].Cells[j + 1].Value = "DT" + data.Substring(j * 2, 2);
                    }
                    // Week choices for new seasons and for in-cell season editing follow the week
                    // count.
                    CtrlComboBoxList(cbWeek, Grid_WeekProfile.Rows.Count, "Week");
                    CtrlComboBoxList(TempComboBox_Season, Grid_WeekProfile.Rows.Count, "Week");
                }
                if (id.Contains("83.51") || id.Contains("84.51"))
                {
                    if (data == "" || data == "0100") return;
                    // Seasons are 8-character records: month (0-1), day (2-3), two characters that
                    // are not used, then the week number (6-7). A record containing "FF" is
                    // skipped. Example: "03150001" gives a row "15/03" using "Week01".
                    for (int i = 0; i < data.Length / 8; i++)
                    {
                        string temp = data.Substring(i * 8, 8);
                        if (temp.Contains("FF")) continue;
                        string m = temp.Substring(0, 2);
                        string d = temp.Substring(2, 2);
                        Grid_SeasonProfile.Rows.Add();
                        Grid_SeasonProfile.Rows[Grid_SeasonProfile.Rows.Count - 1].Cells[0].Value = "SeaS" + Grid_SeasonProfile.Rows.Count.ToString().PadLeft(2, '0');
                        Grid_SeasonProfile.Rows[Grid_SeasonProfile.Rows.Count - 1].Cells[1].Value = d + "/" + m;
                        // The week number is kept in two-digit form, so "01" becomes "Week01".
                        Grid_SeasonProfile.Rows[Grid_SeasonProfile.Rows.Count - 1].Cells[2].Value = "Week" + int.Parse(temp.Substring(6, 2)).ToString().PadLeft(2, '0');
                    }
                }
                // Holidays are read only from 83.6x and 83.7x addresses. Each 8-character record
                // is week code, day, month, day profile.
                if (id.Contains("83.6") || id.Contains("83.7"))
                {
                    if (data == "" || data == "0100") return;
                    for (int i = 0; i < data.Length / 8; i++)
                    {
                        string temp = data.Substring(i * 8, 8);
                        // Any "FFF" marks a padding record; a lone "FF" week code does not match,
                        // so fixed holidays pass this test.
                        if (temp.Contains("FFF"))
                        {
                            continue;
                        }
                        string d = temp.Substring(2, 2);
                        string m = temp.Substring(4, 2);
                        string dt = "DT" + temp.Substring(6, 2);
                        string week = temp.Substring(0, 2);
                        // Week code FF marks a fixed holiday: "FF251212" gives a fixed row "12/25"
                        // with DT12. Any other code makes a special day: "03150702" gives
                        // "07/15/03" with DT02.
                        if (week == "FF")
                        {
                            gridFixDay.Rows.Add();
                            gridFixDay.Rows[gridFixDay.Rows.Count - 1].Cells[0].Value = gridFixDay.Rows.Count;
                            gridFixDay.Rows[gridFixDay.Rows.Count - 1].Cells[1].Value = m + "/" + d;
                            gridFixDay.Rows[gridFixDay.Rows.Count - 1].Cells[2].Value = dt;
                        }
                        else
                        {
                            gridSpeDay.Rows.Add();
                            gridSpeDay.Rows[gridSpeDay.Rows.Count - 1].Cells[0].Value = gridSpeDay.Rows.Count;
                            gridSpeDay.Rows[gridSpeDay.Rows.Count - 1].Cells[1].Value = m + "/" + d + "/" + week.ToString();
                            gridSpeDay.Rows[gridSpeDay.Rows.Count - 1].Cells[2].Value = dt;
                        }
                    }
                }
                // Twelve 'f' characters, in either case, mean activation now. Anything else is
                // read as a yyMMddHHmmss time.
                if (id == "84.60")
                {
                    if (data == "" || data.Length != 12) return;
                    try
                    {
                        if (data.ToLower() == "f".PadLeft(12, 'f'))
                        {
                            rbActiveTouNow.Checked = true;
                        }
                        else
                        {
                            rbActiveTouTime.Checked = true;
                            // If parsing fails, the inner catch swallows it, leaving the time
                            // option selected with the picker's previous value.
                            dtActiveTouClock.Value = DateTime.ParseExact(data, "yyMMddHHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                        }
                    }
                    catch { }
                }
                // Both 85.x records are two-character codes applied through the combo's
                // SelectedValue; the combo boxes are in panel1, shown only under the regional
                // setting.
                if (id == "85.00")
                {
                    if (data == "" || data.Length != 2) return;
                    cmbTarriffSwitch.SelectedValue = data;
                }
                if (id == "85.01")
                {
                    if (data == "" || data.Length != 2) return;
                    cmb240V.SelectedValue = data;
                }
            }
            catch (Exception exc)
            {
                // Any other failure, such as a non-numeric week number in a season record, is
                // shown to the user and stops processing of this record only.
                MessageBox.Show(exc.Message);
            }
        }

        #endregion

        /// <summary>
        /// Sets limits and visibility from the regional setting, reads the meter kind, then resets
        /// every grid before fonts, language and day settings are applied.
        /// </summary>
        private void TouConfig_Load(object sender, EventArgs e)
        {
            tabControl1.TabPages.Remove(tabPage5);
            // Under this setting panel1 is shown, which also makes SaveTouFile write the 85.00 and
            // 85.01 records. Weeks and seasons drop to four, day profiles drop to eight, and the
            // daylight-saving option is hidden.
            if (Settings.Default.bGerman)
            {
                panel1.Visible = true;
                iMaxHoliday = 200;
                iMaxWeek = 4;
                iMaxSeason = 4;
                iMaxDayProfile = 8;
                iMaxTariffNum = 4;
                iMaxDayTimeSpan = 10;
                ckDaylightSaving.Visible = false;
                ckDaylightSaving.Enabled = false;
                ckTOU.Visible = false;
                ckTOU.Enabled = true;
                tabControl1.TabPages.Remove(tabPage5);
            }
            // sys.cfg is read from the application's start-up folder.
            IniFiles.IniFiles IniFile = new IniFiles.IniFiles();
            IniFile.IniFileName = Application.StartupPath + "\\sys.cfg";
            MeterKind = IniFile.ReadStrValue("Config", "MeterKind", "");
            MeterProtocol = DatabaseFunc.GetProtocolNoByMeterType(MeterKind);
            InitDayProfile();
            FontSettings(IniFile);
            GetLocalLanguage();
            LoadDaySet();
        }

        #region Day Profile

        /// <summary>
        /// Shows the first N of the twelve day-profile rows, where N is the count box value, but
        /// only after ControlDayProfileUI has accepted the change.
        /// </summary>
        private void numDayProfileNum_ValueChanged(object sender, EventArgs e)
        {
            // On refusal ControlDayProfileUI has already put the old count back. That assignment
            // raises ValueChanged again, and the nested call passes the check and sets row
            // visibility.
            if (!ControlDayProfileUI()) return;
            for (int i = 0; i < 12; i++)
            {
                if (i < numDayProfileNum.Value)
                    Grid_DayProfile.Rows[i].Visible = true;
                else
                    Grid_DayProfile.Rows[i].Visible = false;
            }
        }

        /// <summary>
        /// Empties every grid and builds twelve hidden day-profile rows labelled DT01 to DT12 with
        /// empty data, so later lookups by row index never fail.
        /// </summary>
        private void InitDayProfile()
        {
            TempComboBox_Week.Items.Clear();
            TempComboBox_Season.Items.Clear();
            TempComboBox_FixHoliday.Items.Clear();
            TempComboBox_SpeHoliday.Items.Clear();
            Grid_WeekProfile.Rows.Clear();
            Grid_SeasonProfile.Rows.Clear();
            gridFixDay.Rows.Clear();
            gridSpeDay.Rows.Clear();
            Grid_DayProfile.Rows.Clear();
            for (int i = 0; i < 12; i++)
            {
                Grid_DayProfile.Rows.Add();
                Grid_DayProfile.Rows[i].Visible = false;
                Grid_DayProfile.Rows[i].Cells["DayProfile_Index"].Value = "DT" + (i + 1).ToString().PadLeft(2, '0');
                Grid_DayProfile.Rows[i].Cells["DayProfile_Edit"].Value = lang.GetLanguage("Edit");
                Grid_DayProfile.Rows[i].Cells["DayProfile_WData"].Value = "";
            }
            // With the count at zero, all profile combo lists are trimmed on the next
            // ControlDayProfileUI call.
            numDayProfileNum.Value = 0;
            // The floating combo boxes become children of their grids. This lets cell display
            // rectangles, which are in grid coordinates, be used directly as their positions.
            Grid_WeekProfile.Controls.Add(TempComboBox_Week);
            Grid_SeasonProfile.Controls.Add(TempComboBox_Season);
            gridFixDay.Controls.Add(TempComboBox_FixHoliday);
            gridSpeDay.Controls.Add(TempComboBox_SpeHoliday);
        }

        /// <summary>
        /// Only clicks in the Edit column load a profile into the span editor. The row index is
        /// recorded for the edit in progress.
        /// </summary>
        private void Grid_DayProfile_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (Grid_DayProfile.Columns[e.ColumnIndex].Name != "DayProfile_Edit") return;
            bModify = true;
            iCurRow = e.RowIndex;
            EditSingleDayProfile(e.RowIndex);
        }

        /// <summary>
        /// Splits a profile's stored data into six-character spans and fills the editor rows with a
        /// "hh:mm" time and a "T" tariff. Padding spans and spans equal to the one before them are
        /// dropped. Empty data leaves no spans, so cbNums gets index −1 and every editor row is
        /// cleared.
        /// </summary>
        private void EditSingleDayProfile(int RowIndex)
        {
            string WData = Grid_DayProfile.Rows[RowIndex].Cells["DayProfile_WData"].Value.ToString();

            int iTimeSpan = WData.Length / 6;
            int iNums = 0;
            string sTemp = "";
            for (int i = 0; i < iTimeSpan; i++)
            {
                string sData = WData.Substring(i * 6, 6);
                // Padding spans contain FF and never reach the editor.
                if (sData.Contains("FF")) continue;
                // Only a span equal to the one directly before it is dropped, so repeated trailing
                // spans collapse into one.
                if (sTemp == sData) continue;
                sTemp = sData;
                iNums++;
                // Characters 0–1 are hours, 2–3 minutes and 5 the tariff digit: "073001" becomes
                // 07:30 with T1.
                dataGridView1.Rows[iNums - 1].Cells[1].Value = sData.Substring(0, 2) + ":" + sData.Substring(2, 2);
                ((DataGridViewComboBoxCell)dataGridView1.Rows[iNums - 1].Cells[2]).Value = "T" + sData.Substring(5, 1);
            }
            // The span-count selector is zero-based, so three spans select index 2.
            cbNums.SelectedIndex = iNums - 1;
            // Rows past the last real span are blanked so an earlier, longer profile leaves
            // nothing behind.
            for (int i = iNums; i < dataGridView1.Rows.Count; i++)
            {
                dataGridView1.Rows[i].Cells[1].Value = "";
                ((DataGridViewComboBoxCell)dataGridView1.Rows[i].Cells[2]).Value = "";
            }
        }

        /// <summary>
        /// Grows or shrinks a combo's items to listCount, adding or removing only at the end. New
        /// items are numbered from the current count: two items and a count of 4 add "DT03" and
        /// "DT04". Existing items are not renamed, so the list is expected to be numbered 01..n
        /// already.
        /// </summary>
        private void CtrlComboBoxList(ComboBox comboBox, int listCount, string exString)
        {
            int cn = comboBox.Items.Count;
            if (cn == listCount) return;
            if (cn < listCount)
            {
                for (int i = 0; i < listCount - cn; i++)
                {
                    comboBox.Items.Insert(comboBox.Items.Count, exString + (comboBox.Items.Count + 1).ToString().PadLeft(2, '0'));
                }
            }
            else
            {
                // Shrinking removes from the end, so going from 5 to 3 removes the items at index
                // 4 and then 3.
                for (int i = cn; i > listCount; i--)
                {
                    comboBox.Items.RemoveAt(i - 1);
                }
            }
            return;
        }

        /// <summary>
        /// When the count goes down, each profile that would vanish is looked up in all week cells
        /// and in the day-profile column of both holiday grids. A reference blocks the change,
        /// restores the old count and returns false. Otherwise the twelve "DT" combo boxes are
        /// resized to the new count and true is returned.
        /// </summary>
        private bool ControlDayProfileUI()
        {
            if ((int)numDayProfileNum.Value < DayProfileNum)
            {
                // Dropping from 5 to 3 checks DT04 and DT05.
                int index = (int)numDayProfileNum.Value + 1;
                for (int i = index; i <= DayProfileNum; i++)
                {
                    // Week label cells are compared too; "WeekNN" never equals a "DTnn" value.
                    foreach (DataGridViewRow dr in Grid_WeekProfile.Rows)
                    {
                        for (int j = 0; j < dr.Cells.Count; j++)
                        {
                            if (dr.Cells[j].Value.ToString() == "DT" + i.ToString().PadLeft(2, '0'))
                            {
                                dlg.ErrorDlg(lang.GetLanguage("CannotDeleteDayProfile"));
                                numDayProfileNum.Value = DayProfileNum;
                                return false;
                            }
                        }
                    }

                    foreach (DataGridViewRow dr in gridFixDay.Rows)
                    {
                        if (dr.Cells[2].Value.ToString() == "DT" + i.ToString().PadLeft(2, '0'))
                        {
                            dlg.ErrorDlg(lang.GetLanguage("CannotDeleteDayProfile"));
                            numDayProfileNum.Value = DayProfileNum;
                            return false;
                        }
                    }

                    foreach (DataGridViewRow dr in gridSpeDay.Rows)
                    {
                        if (dr.Cells[2].Value.ToString() == "DT" + i.ToString().PadLeft(2, '0'))
                        {
                            dlg.ErrorDlg(lang.GetLanguage("CannotDeleteDayProfile"));
                            numDayProfileNum.Value = DayProfileNum;
                            return false;
                        }
                    }
                }
            }

            // Seven per-day pickers for new weeks, the floating week and holiday editors, and the
            // two holiday pickers all offer DT01 up to the current count.
            CtrlComboBoxList(cbTou1, (int)numDayProfileNum.Value, "DT");
            CtrlComboBoxList(cbTou2, (int)numDayProfileNum.Value, "DT");
            CtrlComboBoxList(cbTou3, (int)numDayProfileNum.Value, "DT");
            CtrlComboBoxList(cbTou4, (int)numDayProfileNum.Value, "DT");
            CtrlComboBoxList(cbTou5, (int)numDayProfileNum.Value, "DT");
            CtrlComboBoxList(cbTou6, (int)numDayProfileNum.Value, "DT");
            CtrlComboBoxList(cbTou7, (int)numDayProfileNum.Value, "DT");
            CtrlComboBoxList(TempComboBox_Week, (int)numDayProfileNum.Value, "DT");
            CtrlComboBoxList(TempComboBox_FixHoliday, (int)numDayProfileNum.Value, "DT");
            CtrlComboBoxList(TempComboBox_SpeHoliday, (int)numDayProfileNum.Value, "DT");
            CtrlComboBoxList(cbDT_FixHoliday, (int)numDayProfileNum.Value, "DT");
            CtrlComboBoxList(cbDT_SpeHoliday, (int)numDayProfileNum.Value, "DT");
            return true;
        }

        private void numDayProfileNum_Enter(object sender, EventArgs e)
        {
            DayProfileNum = (int)numDayProfileNum.Value;
        }

        #endregion

        #region Week Profile

        /// <summary>
        /// Appends a week from the seven per-day pickers. Every picker must have a selection, and
        /// new rows get their label from ModifyWeekProfileIndex.
        /// </summary>
        private void btnWeekProfile_Add_Click(object sender, EventArgs e)
        {
            if (cbTou1.SelectedIndex == -1
                || cbTou2.SelectedIndex == -1
                || cbTou3.SelectedIndex == -1
                || cbTou4.SelectedIndex == -1
                || cbTou5.SelectedIndex == -1
                || cbTou6.SelectedIndex == -1
                || cbTou7.SelectedIndex == -1)
            {
                dlg.ErrorDlg(lang.GetLanguage("DataNotGood"));
                return;
            }
            Grid_WeekProfile.Rows.Add();
            int index = Grid_WeekProfile.Rows.Count - 1;
            Grid_WeekProfile.Rows[index].Cells[1].Value = cbTou1.Text;
            Grid_WeekProfile.Rows[index].Cells[2].Value = cbTou2.Text;
            Grid_WeekProfile.Rows[index].Cells[3].Value = cbTou3.Text;
            Grid_WeekProfile.Rows[index].Cells[4].Value = cbTou4.Text;
            Grid_WeekProfile.Rows[index].Cells[5].Value = cbTou5.Text;
            Grid_WeekProfile.Rows[index].Cells[6].Value = cbTou6.Text;
            Grid_WeekProfile.Rows[index].Cells[7].Value = cbTou7.Text;
            // Relabel before resizing the week lists so labels and list items both run
            // Week01..WeekN.
            ModifyWeekProfileIndex();
            CtrlComboBoxList(cbWeek, Grid_WeekProfile.Rows.Count, "Week");
            CtrlComboBoxList(TempComboBox_Season, Grid_WeekProfile.Rows.Count, "Week");
        }

        /// <summary>
        /// Labels rows Week01, Week02, … by position. Deleting a middle row therefore renames every
        /// later week.
        /// </summary>
        private void ModifyWeekProfileIndex()
        {
            int i = 1;
            foreach (DataGridViewRow dr in Grid_WeekProfile.Rows)
            {
                dr.Cells[0].Value = "Week" + i.ToString().PadLeft(2, '0');
                i++;
            }
            Grid_WeekProfile.ClearSelection();
        }

        /// <summary>
        /// Deletion is checked first, and the current row is then removed and the lists shrink by
        /// one.
        /// </summary>
        private void btnWeekProfile_Delete_Click(object sender, EventArgs e)
        {
            // ControlWeekProfileUI is given the count before removal, which is the label that
            // disappears once rows are renumbered.
            if (!ControlWeekProfileUI(Grid_WeekProfile.Rows.Count)) return;
            if (Grid_WeekProfile.Rows.Count == 0) return;
            Grid_WeekProfile.Rows.Remove(Grid_WeekProfile.Rows[Grid_WeekProfile.CurrentRow.Index]);
            TempComboBox_Week.Visible = false;
            ModifyWeekProfileIndex();
            CtrlComboBoxList(cbWeek, Grid_WeekProfile.Rows.Count, "Week");
            CtrlComboBoxList(TempComboBox_Season, Grid_WeekProfile.Rows.Count, "Week");
        }

        /// <summary>
        /// Whichever row is deleted, renumbering removes the highest label. With three weeks,
        /// deleting any one leaves Week01 and Week02, so no season may still name Week03. The check
        /// therefore looks only for Week{index} in the season grid's week column.
        /// </summary>
        private bool ControlWeekProfileUI(int index)
        {
            //check Season 
            foreach (DataGridViewRow dr in Grid_SeasonProfile.Rows)
            {
                if (dr.Cells[2].Value.ToString() == "Week" + index.ToString().PadLeft(2, '0'))
                {
                    dlg.ErrorDlg(lang.GetLanguage("CannotDeleteWeekProfile"));
                    return false;
                }
            }
            //control combobox item list
            CtrlComboBoxList(cbWeek, Grid_WeekProfile.Rows.Count, "Week");
            CtrlComboBoxList(TempComboBox_Season, Grid_SeasonProfile.Rows.Count, "Week");
            return true;
        }

        /// <summary>
        /// Add is disabled once the week grid reaches iMaxWeek rows.
        /// </summary>
        private void Grid_WeekProfile_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            btnWeekProfile_Add.Enabled = true;
            btnWeekProfile_Delete.Enabled = true;
            if (Grid_WeekProfile.Rows.Count == iMaxWeek)
            {
                btnWeekProfile_Add.Enabled = false;
                btnWeekProfile_Delete.Enabled = true;
            }
        }

        /// <summary>
        /// After a removal Add is always possible, and Delete is disabled only when the grid is
        /// empty.
        /// </summary>
        private void Grid_WeekProfile_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            btnWeekProfile_Add.Enabled = true;
            btnWeekProfile_Delete.Enabled = true;
            if (Grid_WeekProfile.Rows.Count == 0)
            {
                btnWeekProfile_Add.Enabled = true;
                btnWeekProfile_Delete.Enabled = false;
            }
        }

        /// <summary>
        /// Places the floating week combo over any day cell, but not over the label column, and
        /// preselects the cell's current value (−1 if absent).
        /// </summary>
        private void Grid_WeekProfile_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (Grid_WeekProfile.CurrentCell == null) return;
            if (Grid_WeekProfile.CurrentCell.ColumnIndex != 0)
            {
                Rectangle ct = Grid_WeekProfile.GetCellDisplayRectangle(Grid_WeekProfile.CurrentCell.ColumnIndex, Grid_WeekProfile.CurrentCell.RowIndex, false);
                string sTemp = "";
                if (Grid_WeekProfile.CurrentCell.Value != null)
                    sTemp = Grid_WeekProfile.CurrentCell.Value.ToString();
                // Visible is set last because changing SelectedIndex raises the selection handler,
                // which hides the combo.
                TempComboBox_Week.SelectedIndex = TempComboBox_Week.Items.IndexOf(sTemp);
                TempComboBox_Week.Left = ct.Left;
                TempComboBox_Week.Top = ct.Top;
                TempComboBox_Week.Width = ct.Width;
                TempComboBox_Week.Height = ct.Height;
                TempComboBox_Week.Visible = true;
            }
            else
                TempComboBox_Week.Visible = false;
        }

        private void Grid_WeekProfile_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            TempComboBox_Week.Visible = false;
        }

        /// <summary>
        /// Copies the chosen profile into the cell under the combo and hides the combo.
        /// </summary>
        private void TempComboBox_Week_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid_WeekProfile.CurrentCell.Value = TempComboBox_Week.Text;
            TempComboBox_Week.Visible = false;
        }
        #endregion

        #region Season Profile

        /// <summary>
        /// Appends a season whose date, taken from the date picker text, must come after the last
        /// season's date.
        /// </summary>
        private void btnSeasonProfile_Add_Click(object sender, EventArgs e)
        {
            if (cbWeek.SelectedIndex == -1)
            {
                dlg.ErrorDlg(lang.GetLanguage("DataNotGood"));
                return;
            }
            // Runs only after a week is chosen, so the date check never sees an incomplete row.
            if (!CheckSeason()) return;
            Grid_SeasonProfile.Rows.Add();
            int index = Grid_SeasonProfile.Rows.Count - 1;
            Grid_SeasonProfile.Rows[index].Cells[1].Value = dtSeasonDate.Text;
            Grid_SeasonProfile.Rows[index].Cells[2].Value = cbWeek.Text;
            ModifySeasonProfileIndex();
        }

        /// <summary>
        /// Accepts any first season. After that, a date text containing a space is rejected.
        /// Otherwise the new date must be strictly later, within the year, than the last row only.
        /// </summary>
        private bool CheckSeason()
        {
            if (Grid_SeasonProfile.Rows.Count == 0) return true;
            if (dtSeasonDate.Text.IndexOf(" ") != -1)
            {
                dlg.ErrorDlg(lang.GetLanguage("TouError"));
                return false;
            }
            string temp = Grid_SeasonProfile.Rows[Grid_SeasonProfile.Rows.Count - 1].Cells[1].Value.ToString();
            // The stored "DD/MM" text is turned into a MMDD number: "15/03" gives 0315.
            temp = temp.Substring(3, 2) + temp.Substring(0, 2);
            string m = dtSeasonDate.Text.Substring(3, 2) + dtSeasonDate.Text.Substring(0, 2);
            // After "15/03", "01/06" (0601) is accepted while "10/03" (0310) or "15/03" itself is
            // rejected.
            if (Convert.ToInt32(m) <= Convert.ToInt32(temp))
            {
                dlg.ErrorDlg(lang.GetLanguage("TouError"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Relabels seasons SeaS01..SeaSN and sets both buttons from the count and iMaxSeason.
        /// </summary>
        private void ModifySeasonProfileIndex()
        {
            int i = 1;
            foreach (DataGridViewRow dr in Grid_SeasonProfile.Rows)
            {
                dr.Cells[0].Value = "SeaS" + i.ToString().PadLeft(2, '0');
                i++;
            }

            Grid_SeasonProfile.ClearSelection();

            // For user adds this runs after the RowsAdded handler, so iMaxSeason decides the final
            // button state.
            if (Grid_SeasonProfile.Rows.Count == iMaxSeason)
            {
                btnSeasonProfile_Add.Enabled = false;
                btnSeasonProfile_Delete.Enabled = true;
            }
            else if (Grid_SeasonProfile.Rows.Count == 0)
            {
                btnSeasonProfile_Add.Enabled = true;
                btnSeasonProfile_Delete.Enabled = false;
            }
            else
            {
                btnSeasonProfile_Add.Enabled = true;
                btnSeasonProfile_Delete.Enabled = true;
            }
            return;
        }

        /// <summary>
        /// Removes the current season. No week or holiday refers to seasons, so no reference check
        /// is needed.
        /// </summary>
        private void btnSeasonProfile_Delete_Click(object sender, EventArgs e)
        {
            if (Grid_SeasonProfile.Rows.Count == 0) return;
            Grid_SeasonProfile.Rows.Remove(Grid_SeasonProfile.Rows[Grid_SeasonProfile.CurrentRow.Index]);
            ModifySeasonProfileIndex();
        }

        /// <summary>
        /// Unlike the week editor, this handler leaves the combo visible; it is hidden when the
        /// cell is left.
        /// </summary>
        private void TempComboBox_Season_SelectedIndexChanged(object sender, EventArgs e)
        {
            Grid_SeasonProfile.CurrentCell.Value = TempComboBox_Season.Text;
        }

        /// <summary>
        /// Add is disabled at four rows. This is the state that remains when DisplayTou adds rows,
        /// because nothing runs ModifySeasonProfileIndex afterwards.
        /// </summary>
        private void Grid_SeasonProfile_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            btnSeasonProfile_Add.Enabled = true;
            btnSeasonProfile_Delete.Enabled = true;
            if (Grid_SeasonProfile.Rows.Count == 4)
            {
                btnSeasonProfile_Add.Enabled = false;
                btnSeasonProfile_Delete.Enabled = true;
            }
        }

        private void Grid_SeasonProfile_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            btnSeasonProfile_Add.Enabled = true;
            btnSeasonProfile_Delete.Enabled = true;
            if (Grid_SeasonProfile.Rows.Count == 0)
            {
                btnSeasonProfile_Add.Enabled = true;
                btnSeasonProfile_Delete.Enabled = false;
            }
        }

        /// <summary>
        /// Only the week column (index 2) gets the floating combo; date and label cells are not
        /// edited this way.
        /// </summary>
        private void Grid_SeasonProfile_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (Grid_SeasonProfile.CurrentCell == null) return;
            if (Grid_SeasonProfile.CurrentCell.ColumnIndex == 2)
            {
                Rectangle ct = Grid_SeasonProfile.GetCellDisplayRectangle(Grid_SeasonProfile.CurrentCell.ColumnIndex, Grid_SeasonProfile.CurrentCell.RowIndex, false);
                string sTemp = "";
                if (Grid_SeasonProfile.CurrentCell.Value != null)
                    sTemp = Grid_SeasonProfile.CurrentCell.Value.ToString();
                TempComboBox_Season.SelectedIndex = TempComboBox_Season.Items.IndexOf(sTemp);
                TempComboBox_Season.Left = ct.Left;
                TempComboBox_Season.Top = ct.Top;
                TempComboBox_Season.Width = ct.Width;
                TempComboBox_Season.Height = ct.Height;
                TempComboBox_Season.Visible = true;
            }
            else
                TempComboBox_Season.Visible = false;
        }

        private void Grid_SeasonProfile_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            TempComboBox_Season.Visible = false;
        }

        #endregion

        #region FixHoliday

        /// <summary>
        /// Appends a fixed holiday after validation, then recomputes button states for both holiday
        /// grids.
        /// </summary>
        private void btnFixHoliday_Add_Click(object sender, EventArgs e)
        {
            if (!CheckFixDay()) return;
            gridFixDay.Rows.Add();
            int index = gridFixDay.Rows.Count - 1;
            gridFixDay.Rows[index].Cells[1].Value = dtFixHoliday.Text;
            gridFixDay.Rows[index].Cells[2].Value = cbDT_FixHoliday.Text;
            CheckHoliday();
        }

        /// <summary>
        /// Fixed and special holidays share one limit: Add for both is disabled once their combined
        /// count reaches iMaxHoliday.
        /// </summary>
        private void CheckHoliday()
        {
            btnFixHoliday_Delete.Enabled = true;
            btnFixHoliday_Add.Enabled = true;
            btnSpeHoliday_Add.Enabled = true;
            btnSpeHoliday_Delete.Enabled = true;
            if (gridFixDay.Rows.Count == 0) btnFixHoliday_Delete.Enabled = false;
            if (gridSpeDay.Rows.Count == 0) btnSpeHoliday_Delete.Enabled = false;
            if (gridSpeDay.Rows.Count + gridFixDay.Rows.Count >= iMaxHoliday)
            {
                btnFixHoliday_Add.Enabled = false;
                btnSpeHoliday_Add.Enabled = false;
            }
        }

        /// <summary>
        /// Needs a day profile and a date text with no space. A date already in the fixed grid is
        /// refused, comparing texts exactly.
        /// </summary>
        private bool CheckFixDay()
        {
            if (cbDT_FixHoliday.SelectedIndex == -1 || dtFixHoliday.Text.IndexOf(" ") != -1)
            {
                dlg.ErrorDlg(lang.GetLanguage("DataNotGood"));
                return false;
            }
            foreach (DataGridViewRow dr in gridFixDay.Rows)
            {
                if (dr.Cells[1].Value.ToString() == dtFixHoliday.Text)
                {
                    dlg.ErrorDlg(lang.GetLanguage("HolidayExist"));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// CheckHoliday afterwards re-enables the special-holiday Add button, which the RowsRemoved
        /// handler does not touch.
        /// </summary>
        private void btnFixHoliday_Delete_Click(object sender, EventArgs e)
        {
            if (gridFixDay.SelectedRows != null) gridFixDay.Rows.Remove(gridFixDay.CurrentRow);
            CheckHoliday();
            TempComboBox_FixHoliday.Visible = false;
        }

        #endregion

        #region Other Holiday

        /// <summary>
        /// Same flow as fixed holidays; the date text also includes the week code field.
        /// </summary>
        private void btnSpeHoliday_Add_Click(object sender, EventArgs e)
        {
            if (!CheckSpeDay()) return;
            gridSpeDay.Rows.Add();
            int index = gridSpeDay.Rows.Count - 1;
            gridSpeDay.Rows[index].Cells[1].Value = dtSpeHoliday.Text;
            gridSpeDay.Rows[index].Cells[2].Value = cbDT_SpeHoliday.Text;
            CheckHoliday();
        }

        /// <summary>
        /// Duplicates are found by exact date text, so the same date with a different week code is
        /// allowed.
        /// </summary>
        private bool CheckSpeDay()
        {
            if (cbDT_SpeHoliday.SelectedIndex == -1 || dtSpeHoliday.Text.IndexOf(" ") != -1)
            {
                dlg.ErrorDlg(lang.GetLanguage("DataNotGood"));
                return false;
            }
            foreach (DataGridViewRow dr in gridSpeDay.Rows)
            {
                if (dr.Cells[1].Value.ToString() == dtSpeHoliday.Text)
                {
                    dlg.ErrorDlg(lang.GetLanguage("HolidayExist"));
                    return false;
                }
            }
            return true;
        }
        #endregion

        private void TempComboBox_FixHoliday_SelectedIndexChanged(object sender, EventArgs e)
        {
            gridFixDay.CurrentCell.Value = TempComboBox_FixHoliday.Text;
        }

        private void TempComboBox_SpeHoliday_SelectedIndexChanged(object sender, EventArgs e)
        {
            gridSpeDay.CurrentCell.Value = TempComboBox_SpeHoliday.Text;
        }

        /// <summary>
        /// Renumbers the index column 1..n on every add; DisplayTou then overwrites the new row's
        /// index with the same number.
        /// </summary>
        private void gridFixDay_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            ModifyGridIndex(gridFixDay);
            btnFixHoliday_Add.Enabled = true;
            btnFixHoliday_Delete.Enabled = true;
            if (gridFixDay.Rows.Count + gridSpeDay.Rows.Count >= iMaxHoliday)
            {
                btnFixHoliday_Add.Enabled = false;
                btnSpeHoliday_Add.Enabled = false;
            }
        }

        /// <summary>
        /// Only this grid's own buttons are reset here; the shared limit is re-evaluated by
        /// CheckHoliday.
        /// </summary>
        private void gridFixDay_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            ModifyGridIndex(gridFixDay);
            btnFixHoliday_Add.Enabled = true;
            btnFixHoliday_Delete.Enabled = true;
            if (gridFixDay.Rows.Count == 0) btnFixHoliday_Delete.Enabled = false;
        }

        private void gridSpeDay_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            ModifyGridIndex(gridSpeDay);
            btnSpeHoliday_Add.Enabled = true;
            btnSpeHoliday_Delete.Enabled = true;
            if (gridSpeDay.Rows.Count == 0) btnSpeHoliday_Delete.Enabled = false;
        }

        private void gridSpeDay_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            ModifyGridIndex(gridSpeDay);
            btnSpeHoliday_Add.Enabled = true;
            btnSpeHoliday_Delete.Enabled = true;
            if (gridFixDay.Rows.Count + gridSpeDay.Rows.Count >= iMaxHoliday)
            {
                btnFixHoliday_Add.Enabled = false;
                btnSpeHoliday_Add.Enabled = false;
            }
        }

        /// <summary>
        /// Writes 1-based row numbers as text into the first column.
        /// </summary>
        private void ModifyGridIndex(DataGridView grid)
        {
            int index = 1;
            foreach (DataGridViewRow dr in grid.Rows)
            {
                dr.Cells[0].Value = index.ToString();
                index++;
            }
            return;
        }

        /// <summary>
        /// Validates, asks for a .tou path and writes the file; cancelling the dialog writes
        /// nothing.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!CheckAllTouData()) return;
            // This local named dlg hides the message-dialog field, which is why the success
            // message uses this.dlg.
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "TOU File(*.tou)|*.tou";
            if (dlg.ShowDialog() != DialogResult.OK) return;
            SaveTouFile(dlg.FileName, false);
            this.dlg.InfoDlg(lang.GetLanguage("SaveProjectOk"));
        }

        private void FontSettings(IniFiles.IniFiles file)
        {
            FontSettingHelper.FontSettings(file, this);
        }

        /// <summary>
        /// Resets all grids and the day-profile rows by way of InitDayProfile.
        /// </summary>
        private void InitUI()
        {
            InitDayProfile();
        }

        /// <summary>
        /// Writes the schedule as [TOU_CONFIG] ItemsCount, IDn (the meter address) and ItemDatan,
        /// in the forms that DisplayTou reads back. Every caller passes false for the flag.
        /// </summary>
        private void SaveTouFile(string fileName, bool bFlag)
        {
            // rbBakTou chooses the 84.x calendar for day, week and season records. Holidays always
            // use 83.x.
            string cal = rbBakTou.Checked ? "84." : "83.";
            List<string[]> items = new List<string[]>();
            // Only the first N day-profile rows are saved, at 83.11, 83.12, …, in the 60-character
            // form DisplayTou stores.
            for (int i = 0; i < numDayProfileNum.Value; i++)
                items.Add(new string[] { cal + (11 + i), Grid_DayProfile.Rows[i].Cells["DayProfile_WData"].Value.ToString() });
            for (int i = 0; i < Grid_WeekProfile.Rows.Count; i++)
            {
                string week = "";
                // Dropping "DT" from each cell gives the two-digit codes: DT01 ×5, DT02 ×2 gives
                // "01010101010202".
                for (int j = 1; j < 8; j++) week += Grid_WeekProfile.Rows[i].Cells[j].Value.ToString().Replace("DT", "");
                items.Add(new string[] { cal + (31 + i), week });
            }
            string season = "";
            foreach (DataGridViewRow dr in Grid_SeasonProfile.Rows)
            {
                string d = dr.Cells[1].Value.ToString();
                // Each "DD/MM" row becomes MM, DD, "00" and a two-digit week: "15/03" with Week01
                // gives "03150001".
                season += d.Substring(3, 2) + d.Substring(0, 2) + "00" + int.Parse(dr.Cells[2].Value.ToString().Replace("Week", "")).ToString("00");
            }
            // The season record is padded with F to 8 × iMaxSeason characters, 64 normally or 32
            // under the regional setting.
            items.Add(new string[] { cal + "51", season.PadRight(8 * iMaxSeason, 'F') });
            // Holidays go 25 to a record: fixed ones (week code FF) from 83.61, special ones from 83.71.
            string fix = "", spe = "";
            foreach (DataGridViewRow dr in gridFixDay.Rows)
            {
                string d = dr.Cells[1].Value.ToString();
                // The fixed-grid date "MM/DD" is written as FF, day, month, profile: "12/25" with
                // DT12 gives "FF251212".
                fix += "FF" + d.Substring(3, 2) + d.Substring(0, 2) + dr.Cells[2].Value.ToString().Replace("DT", "");
            }
            foreach (DataGridViewRow dr in gridSpeDay.Rows)
            {
                string d = dr.Cells[1].Value.ToString();
                // The special-grid text "MM/DD/WW" is written as week code, day, month, profile:
                // "07/15/03" with DT02 gives "03150702".
                spe += d.Substring(6, 2) + d.Substring(3, 2) + d.Substring(0, 2) + dr.Cells[2].Value.ToString().Replace("DT", "");
            }
            // The i == 0 test always writes at least one record, which is all 'F' when there are
            // no holidays. Thirty fixed holidays (240 characters) give 83.61 with 200 characters
            // and 83.62 with 40 characters padded to 200.
            for (int i = 0; i == 0 || i * 200 < fix.Length; i++)
                items.Add(new string[] { "83." + (61 + i), fix.Substring(i * 200, Math.Min(200, fix.Length - i * 200)).PadRight(200, 'F') });
            for (int i = 0; i == 0 || i * 200 < spe.Length; i++)
                items.Add(new string[] { "83." + (71 + i), spe.Substring(i * 200, Math.Min(200, spe.Length - i * 200)).PadRight(200, 'F') });
            // The activation time is written only for the 84.x calendar, as twelve F or a
            // yyMMddHHmmss value, matching what DisplayTou parses.
            if (cal == "84.")
                items.Add(new string[] { "84.60", rbActiveTouNow.Checked ? "FFFFFFFFFFFF" : dtActiveTouClock.Value.ToString("yyMMddHHmmss") });
            // The 85.x codes are written only when the regional panel is shown; an empty combo
            // selection would make SelectedValue null here.
            if (panel1.Visible)
            {
                items.Add(new string[] { "85.00", cmbTarriffSwitch.SelectedValue.ToString() });
                items.Add(new string[] { "85.01", cmb240V.SelectedValue.ToString() });
            }
            IniFiles.IniFiles ini = new IniFiles.IniFiles();
            ini.IniFileName = fileName;
            // Entries are numbered from 1 in the order they were gathered, with ItemsCount giving
            // the total.
            ini.WriteStrValue("TOU_CONFIG", "ItemsCount", items.Count.ToString());
            for (int i = 0; i < items.Count; i++)
            {
                ini.WriteStrValue("TOU_CONFIG", "ID" + (i + 1), items[i][0]);
                ini.WriteStrValue("TOU_CONFIG", "ItemData" + (i + 1), items[i][1]);
            }
        }

        /// <summary>
        /// Needs a TOU name. Every visible profile must have display text and the same leading two
        /// digits as row 0's stored data.
        /// </summary>
        private bool CheckAllTouData_bak()
        {
            if (txtTOUName.Text.Trim() == "")
            {
                dlg.ErrorDlg(lang.GetLanguage("InputTOUName"));
                return false;
            }

            // Row 0 is the reference even when hidden, and its data must start with two digits or
            // Convert throws.
            string temp = Grid_DayProfile.Rows[0].Cells["DayProfile_WData"].Value.ToString();
            int dtime = Convert.ToInt16(temp.Substring(0, 2));

            foreach (DataGridViewRow dr in Grid_DayProfile.Rows)
            {
                if (!dr.Visible) continue;
                if (dr.Cells["DayProfile_Data"].Value == null || dr.Cells["DayProfile_Data"].Value.ToString() == "")
                {
                    dlg.ErrorDlg(lang.GetLanguage("DataNotGood"));
                    return false;
                }
                string ss = dr.Cells["DayProfile_WData"].Value.ToString();
                int st = Convert.ToInt16(ss.Substring(0, 2));
                // For example, if row 0 starts "06" and another visible row starts "07", saving
                // stops with DayProfileNumsError.
                if (dtime != st)
                {
                    dlg.ErrorDlg(lang.GetLanguage("DayProfileNumsError"));
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Used before saving: every visible day-profile row must have display text, otherwise
        /// saving stops with DataNotGood. Hidden rows are never checked.
        /// </summary>
        private bool CheckAllTouData()
        {
            int dtime = 0;
            foreach (DataGridViewRow dr in Grid_DayProfile.Rows)
            {
                if (!dr.Visible) continue;
                // The display-text check comes first, so rows with empty stored data are refused
                // before their leading digits are read.
                if (dr.Cells["DayProfile_Data"].Value == null || dr.Cells["DayProfile_Data"].Value.ToString() == "")
                {
                    dlg.ErrorDlg(lang.GetLanguage("DataNotGood"));
                    return false;
                }
                string ss = dr.Cells["DayProfile_WData"].Value.ToString();
                int st = Convert.ToInt16(ss.Substring(0, 2));
                dtime = Math.Max(dtime, st);
            }
            return true;
        }
    }
}
