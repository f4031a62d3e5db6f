/*
 * Reads the relay state, control state and control mode from a DLMS meter, writes the control mode
 * or a connect/disconnect action, and exports the same writes as command lines. The serial and
 * address settings come from sys.cfg. The read and write handlers each open a new Protocol
 * session, handshake, then loop over fixed step indices. Each checked step looks up its
 * Command_DLMS row by command ID and builds the meter command as ClassID + formatted OBIS +
 * attribute. Both handlers reset the meter and close the port in their finally blocks. The export
 * handler runs the same lookups with no port and passes the lines to CfgFile. The order of the
 * mode items in the combo box ties all three handlers together.
 */
using PRIRALIO;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace PRIRALIO.ZENRATIX
{
  /// <summary>
  /// A screen that reads the relay state and control mode from a meter, writes the mode or a
  /// connect/disconnect action, and exports those settings to a configuration file.
  /// </summary>
  public class RelayControl : UserControl
  {
    /// <summary>
    /// Typed as Form but only assigned from the constructor's Main_ZENRATIX argument, which makes
    /// the casts in the handlers valid.
    /// </summary>
    private System.Windows.Forms.Form main;
    /// <summary>
    /// Looks up display text by key for labels, log lines and the handshake error dialog.
    /// </summary>
    private Language lang = new Language(); 
    //格式化
    FormatData format = new FormatData();
    /// <summary>
    /// Shows the error dialog when a handshake fails.
    /// </summary>
    MyDlg dlg = new MyDlg();
    /// <summary>
    /// Checked before every step of all three loops. Read and write clear it when they start.
    /// Export does not, so export sees whatever value the last read or write left.
    /// </summary>
    private bool stop = false;
    /// <summary>
    /// Runs every Command_DLMS lookup.
    /// </summary>
    private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
    /// <summary>
    /// The buttons are enabled from the read and write permissions passed in. The logging calls
    /// cast main back to Main_ZENRATIX.
    /// </summary>
    public RelayControl(Main_ZENRATIX m, bool canread, bool canwrite)
    {
      // Must run before the next lines, because it creates the buttons they enable or disable.
      InitializeComponent();

      main = m;
      btnReadMeter.Enabled = canread;
      btnWriteMeter.Enabled = canwrite;
    }

    //绑定多语言
    private void GetLocalLanguage()
    {
      this.Text = lang.GetLanguage("RelayControl");
      ckAll.Text = lang.GetLanguage("RelayControl");
      btnReadMeter.Text = lang.GetLanguage("Read");
      btnWriteMeter.Text = lang.GetLanguage("Write");
      ckRelayCurrentState.Text = lang.GetLanguage("DlmsCmd500075") + "(" + lang.GetLanguage("ReadOnly") + ")";
      ckRelayControlState.Text = lang.GetLanguage("DlmsCmd500076") + "(" + lang.GetLanguage("ReadOnly") + ")";
      ckRelayMode.Text = lang.GetLanguage("DlmsCmd500077");
      // The connect and disconnect labels use the same command IDs, 500079 and 500078, that the
      // write handler sends for these buttons.
      rbConnect.Text = lang.GetLanguage("DlmsCmd500079");
      rbDisConnect.Text = lang.GetLanguage("DlmsCmd500078");
      ckRelayAction.Text = lang.GetLanguage("OperaterRelay") + "(" + lang.GetLanguage("WriteOnly") + ")";
      // Index 0 must stay mode 3 and index 1 mode 4. The read, write and export handlers all map
      // the selected index to these numbers.
      cbRelayMode.Items.Add(lang.GetLanguage("RelayMode3"));
      cbRelayMode.Items.Add(lang.GetLanguage("RelayMode4"));
      // With index 0 selected by default, mode 3 is what gets written unless the user picks
      // another item or a read changes it. Items are added on each call, so this method must run
      // only once.
      cbRelayMode.SelectedIndex = 0;
    }


    /// <summary>
    /// Wired to this control's Load event in InitializeComponent, so the labels and mode items are
    /// filled once, when the control first loads.
    /// </summary>
    private void BillingParameter_Load(object sender, EventArgs e)
    {
      GetLocalLanguage();    
      // Connect is the default relay action, so one radio button is always selected.
      rbConnect.Checked = true;
    }

    private void ckAll_CheckedChanged(object sender, EventArgs e)
    {
      // Only visible check boxes placed directly in this group box follow ckAll. ckAll is one of
      // them, but assigning its own value raises no event again.
      foreach (Control c in gbMeterPara.Controls)
      {
        // Text boxes and the combo box give null here and are skipped.
        CheckBox myCtrl = c as CheckBox;
        if (myCtrl != null && myCtrl.Visible)
          myCtrl.Checked = ckAll.Checked;
      }
    }

    /// <summary>
    /// The config values are read before the try block, so a non-numeric value makes Convert throw
    /// before any port or cursor state changes.
    /// </summary>
    private void btnReadMeter_Click(object sender, EventArgs e)
    {
      IniFiles.IniFiles fileini = new IniFiles.IniFiles();
      fileini.IniFileName = Application.StartupPath + "\\sys.cfg";
      //读取配置文件，获取端口
      string com = fileini.ReadStrValue("COM", "COM", "COM1");
      //波特率
      int IR_BaudRate = Convert.ToInt32(fileini.ReadStrValue("COM", "BaudRate", "1200"));
      //延时
      int IR_SleeppingTime = Convert.ToInt32(fileini.ReadStrValue("COM", "SleeppingTime", "200"));
      //等待时间
      int IR_WaittingTime = Convert.ToInt32(fileini.ReadStrValue("COM", "WaittingTime", "1500"));
      UInt32 looptimes = Convert.ToUInt32(fileini.ReadStrValue("Config", "LoopNums", "1"));

      // Clears any earlier stop so it cannot end this new read.
      stop = false;
      // Each click builds its own Protocol, so no session state carries over between clicks.
      Protocol.Protocol mtp = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
      mtp.RS485 = Convert.ToBoolean(fileini.ReadStrValue("COM", "RS485", "False"));
      string meterNo = fileini.ReadStrValue("Config", "MeterNo", "");
      string priAddr = fileini.ReadStrValue("Config", "PriAddr", "17");
      string secAddr = fileini.ReadStrValue("Config", "MeterAddr", "");
      string pwd = fileini.ReadStrValue("Config", "Password", "");
      mtp.SetCom(com, IR_BaudRate);
      // Addresses are padded to two digits, so "7" becomes "07". The primary address defaults to
      // "17".
      mtp.SetPara(priAddr.PadLeft(2, '0'), secAddr.PadLeft(2, '0'), meterNo);
      mtp.Password = pwd;
      mtp.EK = null;
      mtp.SleeppingTime = IR_SleeppingTime;
      mtp.WaittingTime = IR_WaittingTime;
      // Passed by ref to the handshake. On failure, the text it holds is used as the language key
      // for the error dialog.
      string strMeterType = "";

      FormatData format = new FormatData();
      try
      {
        // Disabling the button matters here: Application.DoEvents in the loop lets clicks through,
        // and a second click would start an overlapping session on the same port. The finally
        // block enables it again.
        btnReadMeter.Enabled = false;
        this.Cursor = Cursors.WaitCursor;

        //握手
        ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
        // A failed handshake returns at once, and the finally block still resets the meter and
        // closes the port.
        if (!mtp.ShakingHand(ref strMeterType))
        {
          ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mtp.ReturnErrorInfo + ")\r");
          dlg.ErrorDlg(lang.GetLanguage(strMeterType));
          return;
        }
        else
          ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

        // Holds the SQL text first and then each meter reply, so it is overwritten on every step.
        string strSql = string.Empty;      
        string strRet = string.Empty;

        // Each index is tied to one command ID in the first switch and to one target control in
        // the second. Keep the two switches in step when adding items.
        for (int i = 0; i < 3; i++)
        {
          // Pumps the message loop between meter exchanges so the screen repaints and a set stop
          // flag is seen.
          Application.DoEvents();
          if (stop)
            return;

          #region 依次编入指令
          int iCmdName = 0;
          switch (i)
          {
            case 0:
              if (!ckRelayCurrentState.Checked)
                continue;
              ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckRelayCurrentState.Text + "......");
              // Command IDs 500075 to 500077 match the DlmsCmd label keys used in GetLocalLanguage
              // for the same check boxes.
              iCmdName = 500075;
              break;
            case 1:
              if (!ckRelayControlState.Checked)
                continue;
              ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckRelayControlState.Text + "......");
              iCmdName = 500076;
              break;
            case 2:
              if (!ckRelayMode.Checked)
                continue;
              ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckRelayMode.Text + "......");
              iCmdName = 500077;
              break;
          }
          #endregion

          #region 获取obis码
          // The integer ID is formatted into the query text.
          strSql = "Select * From Command_DLMS Where CmdID={0}";
          strSql = string.Format(strSql, iCmdName);
          DataTable dt = database.GetTable(strSql);
          // An unknown command ID skips the item. Its label stays in the log with no result after
          // it.
          if (dt.Rows.Count == 0)
            continue;
          #endregion

          #region 从数据库中明细数据
          string strObis = "";
          int scaler = 0;
          strObis = dt.Rows[0]["Obis"].ToString();
          // The row's own ID is passed to the formatter so it can choose how to render the reply.
          int cmdId = Convert.ToInt32(dt.Rows[0]["CmdID"].ToString());
          strObis = format.OBISToString(strObis);
          // The three column values are joined with no separator. The result becomes the meter
          // command for the main read.
          strRet = dt.Rows[0]["ClassID"].ToString() + strObis + dt.Rows[0]["Attribute"].ToString();
          // Convert.ToInt16 throws if the scaler column is empty or not numeric. The exception
          // leaves the handler through the finally block.
          scaler = Convert.ToInt16(dt.Rows[0]["scaler"].ToString());
          // strMeterType held the handshake result until here. From now on it holds the unit text
          // passed to the formatter.
          strMeterType = dt.Rows[0]["DataUnits"].ToString();
          #endregion
          
          string classid = dt.Rows[0]["ClassID"].ToString();
          // For a register-type class (0003 or 0004) read on its value attribute 0200, attribute
          // 0300 is read first to get the scaler and unit. Otherwise the scaler and unit come from
          // the database row.
          if ((classid == "0003" || classid == "0004") && dt.Rows[0]["Attribute"].ToString() == "0200")
          {
            // Same class and OBIS as the value, but with attribute 0300.
            string cmd = dt.Rows[0]["ClassID"].ToString() + strObis + "0300";
            mtp.MeterCmd = cmd;
            strSql = mtp.Read();
            // If the scaler and unit read fails, the value read is skipped too, because it could
            // not be scaled.
            if (strSql == "" || strSql == null)
            {
              ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red,
                lang.GetLanguage("Failure") + "(" + mtp.ReturnErrorInfo + ")\r");
              continue;
            }
            strSql = format.GetDetailData_DLMS(strSql);
            // The decoded scaler and unit string is split as "scaler,unitByte". Element 0 replaces
            // the database scaler and element 1 replaces the unit.
            string[] ret = strSql.Split(',');
            // For a decoded "-1,30", the scaler becomes -1 and byte 30 is passed to GetDlmsUnit
            // for the unit text.
            scaler = Convert.ToInt16(ret[0]);
            strMeterType = format.GetDlmsUnit(Convert.ToByte(ret[1]));
          }
          #region 解析数据
          // The command is sent whether or not the scaler read above took place.
          mtp.MeterCmd = strRet;
          strSql = mtp.Read();
          // No continue is needed after a failure, because nothing follows in the loop body.
          if (strSql == "" || strSql == null)
          {
            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red,
              lang.GetLanguage("Failure") + "(" + mtp.ReturnErrorInfo + ")\r");

          }
          else
          {/*所有编辑框填上数据*/
            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
            switch (i)
            {
              case 0:
                // The raw reply is combined with the scaler and unit chosen above, from either the
                // row or the meter.
                txtRelayCurrentState.Text = format.GetDetailDataWithScalerAndUnit(cmdId, strSql, scaler, strMeterType);
                break;
              case 1:
                txtRelayControlState.Text = format.GetDetailDataWithScalerAndUnit(cmdId, strSql, scaler, strMeterType);
                break;
              case 2:
                // The first three characters of the reply are dropped and the rest is taken as the
                // mode number. Mode 3 selects index 0 and any other value selects index 1,
                // matching the item order added in GetLocalLanguage.
                Byte controlMode = Convert.ToByte(strSql.Substring(3));
                if(controlMode==3)
                  cbRelayMode.SelectedIndex = 0;
                else
                  cbRelayMode.SelectedIndex = 1;
                break;
            }
          }
          #endregion
        }
      }
      finally
      {
        // Runs on every exit, including a failed handshake or a stop, so the meter session is
        // reset and the port is released.
        mtp.ResetMeter();
        // ResetMeter runs before CloseCom, while the port is still open.
        mtp.CloseCom();
        this.Cursor = Cursors.Default;
        btnReadMeter.Enabled = true;
      }
    }

    /// <summary>
    /// Uses the same connection setup as the read handler, then runs the mode step and the relay
    /// step, then writes the operator name.
    /// </summary>
    private void btnWriteMeter_Click(object sender, EventArgs e)
    {
      IniFiles.IniFiles fileini = new IniFiles.IniFiles();
      fileini.IniFileName = Application.StartupPath + "\\sys.cfg";
      //读取配置文件，获取端口
      string com = fileini.ReadStrValue("COM", "COM", "COM1");
      //波特率
      int IR_BaudRate = Convert.ToInt32(fileini.ReadStrValue("COM", "BaudRate", "1200"));
      //延时
      int IR_SleeppingTime = Convert.ToInt32(fileini.ReadStrValue("COM", "SleeppingTime", "200"));
      //等待时间
      int IR_WaittingTime = Convert.ToInt32(fileini.ReadStrValue("COM", "WaittingTime", "1500"));
      UInt32 looptimes = Convert.ToUInt32(fileini.ReadStrValue("Config", "LoopNums", "1"));

      stop = false;
      Protocol.Protocol mtp = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
      mtp.RS485 = Convert.ToBoolean(fileini.ReadStrValue("COM", "RS485", "False"));
      string meterNo = fileini.ReadStrValue("Config", "MeterNo", "");
      string priAddr = fileini.ReadStrValue("Config", "PriAddr", "17");
      string secAddr = fileini.ReadStrValue("Config", "MeterAddr", "");
      string pwd = fileini.ReadStrValue("Config", "Password", "");
      mtp.SetCom(com, IR_BaudRate);
      mtp.SetPara(priAddr.PadLeft(2, '0'), secAddr.PadLeft(2, '0'), meterNo);
      mtp.Password = pwd;
      mtp.EK = null;
      mtp.SleeppingTime = IR_SleeppingTime;
      mtp.WaittingTime = IR_WaittingTime;
      // Used here only for the handshake and its error key.
      string strMeterType = "";

      FormatData format = new FormatData();
      try
      {
        btnWriteMeter.Enabled = false;
        this.Cursor = Cursors.WaitCursor;
        //握手
        ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
        if (!mtp.ShakingHand(ref strMeterType))
        {
          ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + mtp.ReturnErrorInfo + ")\r");
          dlg.ErrorDlg(lang.GetLanguage(strMeterType));
          return;
        }
        else
          ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

        string strSql = string.Empty;       
        string strRet = string.Empty;
        // Set by each step and packed by PackDlmsFormatData before it is sent.
        string strData = string.Empty;

        // Index 0 writes the mode and index 1 runs the relay action, so a mode change is sent
        // before connect or disconnect.
        for (int i = 0; i < 2; i++)
        {
          Application.DoEvents();
          if (stop)
            return;

          #region 依次编入指令
          int iCmdName = 0;
          switch (i)
          {
            case 0:
              if (!ckRelayMode.Checked)
                continue;
              // Same ID the read handler uses for the mode, so a read after a write shows the
              // value written.
              iCmdName = 500077;
              ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, ckRelayMode.Text + "......");
              // Index 0 writes "3" and index 1 writes "4", the same mapping used when reading the
              // mode back.
              if (cbRelayMode.SelectedIndex == 0)
                strData = "3";
              else
                strData = "4";
              break;
            case 1:
              if (!ckRelayAction.Checked)
                continue;
              // Connect and disconnect differ only by command ID. Both send the same "00"
              // parameter.
              if (rbConnect.Checked)
                iCmdName = 500079; else
                iCmdName = 500078;
              ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("DlmsCmd" + iCmdName) + "......");
              strData = "00";
              break;
          }
          #endregion

          #region 获取obis码信息
          strSql = "Select * From Command_DLMS Where CmdID={0}";
          strSql = string.Format(strSql, iCmdName);
          DataTable dt = database.GetTable(strSql);
          if (dt.Rows.Count == 0)
            continue;
          #endregion

          #region 从数据库中明细数据
          string strObis = "";
          // The DataType column tells PackDlmsFormatData how to encode strData for this command.
          int type = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
          strObis = dt.Rows[0]["Obis"].ToString();
          strObis = format.OBISToString(strObis);
          strRet = dt.Rows[0]["ClassID"].ToString() + strObis + dt.Rows[0]["Attribute"].ToString();
          // The Write_YN column of the command row decides whether the protocol sends a write or
          // an action for this step.
          mtp.WriteOrAction = Convert.ToInt16(dt.Rows[0]["Write_YN"].ToString());
          #endregion

          #region 组织数据
          mtp.MeterCmd = strRet;
          // For mode index 1, "4" is packed according to the row's DataType.
          mtp.WriteData = format.PackDlmsFormatData(strData, type);
          bool flg = mtp.Write();

          // A failed step is logged and the next one still runs.
          if (!flg)
          {
            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Red,
              lang.GetLanguage("Failure") + "(" + mtp.ReturnErrorInfo + ")\r");
            continue;
          }
          else
            ((Main_ZENRATIX)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
          #endregion
        }
        
        // Read from the Config section, with an empty default.
        string Operator = fileini.ReadStrValue("Config", "Operator", "");
        // Write mode is set again here because the relay step may have left the protocol in action
        // mode.
        mtp.WriteOrAction = 1;
        // After both steps the operator name is sent as ASCII hex, type 9, to 0.0.96.1.3.255
        // attribute 0200. This runs even when a step above failed. An early return on stop skips
        // it.
        mtp.MeterCmd = "0001" + format.OBISToString("0.0.96.1.3.255") + "0200";
        mtp.WriteData = format.PackDlmsFormatData(format.AscToStrHex(Operator), 9);
        bool flag = mtp.Write();
      }
      finally
      {
        // Same cleanup order as the read handler. It runs even if a step threw.
        mtp.ResetMeter();
        mtp.CloseCom();
        this.Cursor = Cursors.Default;
        btnWriteMeter.Enabled = true;
      }
    }

    private void gbMeterPara_Enter(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Builds one title line plus one line for each checked step that has a command row, then
    /// passes the list to CfgFile.Save. No meter is contacted.
    /// </summary>
    private void btnExportCfg_Click(object sender, EventArgs e)
    {
      FormatData format = new FormatData();
      try
      {
        this.Cursor = Cursors.WaitCursor;

        // Holds strings only. The title line goes first.
        System.Collections.ArrayList lstCmd = new System.Collections.ArrayList();

        string strSql = string.Empty;
        string strRet = string.Empty;
        string strData = string.Empty;
        //添加表名
        lstCmd.Add("#" + this.Text);

        // Follows the same two steps as the write handler but talks to no meter. It only collects
        // the packed commands for the file.
        for (int i = 0; i < 2; i++)
        {
          Application.DoEvents();
          // A return here skips the Save call, so no file is written.
          if (stop)
            return;

          #region 依次编入指令
          int iCmdName = 0;
          switch (i)
          {
            case 0:
              if (!ckRelayMode.Checked)
                continue;
              iCmdName = 500077;
              // Same index-to-mode mapping as the write handler, so the exported value matches
              // what a write would send.
              if (cbRelayMode.SelectedIndex == 0)
                strData = "3";
              else
                strData = "4";
              break;
            case 1:
              if (!ckRelayAction.Checked)
                continue;
              // Same command ID choice as the write handler.
              if (rbConnect.Checked)
                iCmdName = 500079; 
              else
                iCmdName = 500078;
              strData = "00";
              break;
          }
          #endregion

          #region 获取obis码信息
          strSql = "Select * From Command_DLMS Where CmdID={0}";
          strSql = string.Format(strSql, iCmdName);
          DataTable dt = database.GetTable(strSql);
          if (dt.Rows.Count == 0)
            continue;
          #endregion

          #region 从数据库中明细数据
          string strObis = "";
          int type = Convert.ToInt16(dt.Rows[0]["DataType"].ToString());
          strObis = dt.Rows[0]["Obis"].ToString();
          strObis = format.OBISToString(strObis);
          strRet = dt.Rows[0]["ClassID"].ToString() + strObis + dt.Rows[0]["Attribute"].ToString();
          #endregion

          #region 组织数据
          // strData is replaced by its packed form. The next step assigns it again before packing.
          strData = format.PackDlmsFormatData(strData, type);
          // Each command line is "#*" + ClassID + OBIS + attribute + "*" + packed data. The first
          // line is "#" followed by the screen title.
          lstCmd.Add("#*" + strRet + "*" + strData);//写命令
          #endregion
        }
        // With both check boxes clear, the list passed to Save holds only the title line.
        CfgFile cfg = new CfgFile();
        cfg.Save(lstCmd);
      }
      finally
      {
        // Restores the cursor even if a lookup or Save throws.
        this.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// The designer container. Dispose releases it only when it is not null.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout and wires the Load, ckAll CheckedChanged, group box Enter and three button
    /// Click handlers. The designer texts on the labels and the read and write buttons are replaced
    /// by GetLocalLanguage on Load. The export button keeps its designer text.
    /// </summary>
    private void InitializeComponent()
    {
      this.panel1 = new System.Windows.Forms.Panel();
      this.gbMeterPara = new System.Windows.Forms.GroupBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.ckRelayAction = new System.Windows.Forms.CheckBox();
      this.rbDisConnect = new System.Windows.Forms.RadioButton();
      this.rbConnect = new System.Windows.Forms.RadioButton();
      this.cbRelayMode = new System.Windows.Forms.ComboBox();
      this.ckRelayMode = new System.Windows.Forms.CheckBox();
      this.txtRelayControlState = new System.Windows.Forms.TextBox();
      this.ckRelayControlState = new System.Windows.Forms.CheckBox();
      this.txtRelayCurrentState = new System.Windows.Forms.TextBox();
      this.ckRelayCurrentState = new System.Windows.Forms.CheckBox();
      this.ckAll = new System.Windows.Forms.CheckBox();
      this.panel2 = new System.Windows.Forms.Panel();
      this.btnExportCfg = new System.Windows.Forms.Button();
      this.btnWriteMeter = new System.Windows.Forms.Button();
      this.btnReadMeter = new System.Windows.Forms.Button();
      this.panel1.SuspendLayout();
      this.gbMeterPara.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.gbMeterPara);
      this.panel1.Controls.Add(this.panel2);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(988, 802);
      this.panel1.TabIndex = 3;
      // 
      // gbMeterPara
      // 
      this.gbMeterPara.Controls.Add(this.ckRelayAction);
      this.gbMeterPara.Controls.Add(this.groupBox1);
      this.gbMeterPara.Controls.Add(this.cbRelayMode);
      this.gbMeterPara.Controls.Add(this.ckRelayMode);
      this.gbMeterPara.Controls.Add(this.txtRelayControlState);
      this.gbMeterPara.Controls.Add(this.ckRelayControlState);
      this.gbMeterPara.Controls.Add(this.txtRelayCurrentState);
      this.gbMeterPara.Controls.Add(this.ckRelayCurrentState);
      this.gbMeterPara.Controls.Add(this.ckAll);
      this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
      this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.gbMeterPara.Name = "gbMeterPara";
      this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.gbMeterPara.Size = new System.Drawing.Size(988, 747);
      this.gbMeterPara.TabIndex = 1;
      this.gbMeterPara.TabStop = false;
      this.gbMeterPara.Enter += new System.EventHandler(this.gbMeterPara_Enter);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.rbDisConnect);
      this.groupBox1.Controls.Add(this.rbConnect);
      this.groupBox1.Location = new System.Drawing.Point(61, 170);
      this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.groupBox1.Size = new System.Drawing.Size(419, 82);
      this.groupBox1.TabIndex = 14;
      this.groupBox1.TabStop = false;
      // 
      // ckRelayAction
      // 
      this.ckRelayAction.AutoSize = true;
      this.ckRelayAction.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
      this.ckRelayAction.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ckRelayAction.Location = new System.Drawing.Point(61, 160);
      this.ckRelayAction.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.ckRelayAction.Name = "ckRelayAction";
      this.ckRelayAction.Size = new System.Drawing.Size(84, 16);
      this.ckRelayAction.TabIndex = 11;
      this.ckRelayAction.Text = "继电器控制";
      this.ckRelayAction.UseVisualStyleBackColor = true;
      // 
      // rbDisConnect
      // 
      this.rbDisConnect.AutoSize = true;
      this.rbDisConnect.Location = new System.Drawing.Point(239, 37);
      this.rbDisConnect.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.rbDisConnect.Name = "rbDisConnect";
      this.rbDisConnect.Size = new System.Drawing.Size(50, 21);
      this.rbDisConnect.TabIndex = 13;
      this.rbDisConnect.TabStop = true;
      this.rbDisConnect.Text = "断开";
      this.rbDisConnect.UseVisualStyleBackColor = true;
      // 
      // rbConnect
      // 
      this.rbConnect.AutoSize = true;
      this.rbConnect.Location = new System.Drawing.Point(49, 37);
      this.rbConnect.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.rbConnect.Name = "rbConnect";
      this.rbConnect.Size = new System.Drawing.Size(50, 21);
      this.rbConnect.TabIndex = 12;
      this.rbConnect.TabStop = true;
      this.rbConnect.Text = "合上";
      this.rbConnect.UseVisualStyleBackColor = true;
      // 
      // cbRelayMode
      // 
      this.cbRelayMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbRelayMode.FormattingEnabled = true;
      this.cbRelayMode.Location = new System.Drawing.Point(307, 117);
      this.cbRelayMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.cbRelayMode.Name = "cbRelayMode";
      this.cbRelayMode.Size = new System.Drawing.Size(173, 25);
      this.cbRelayMode.TabIndex = 10;
      // 
      // ckRelayMode
      // 
      this.ckRelayMode.AutoSize = true;
      this.ckRelayMode.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
      this.ckRelayMode.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ckRelayMode.Location = new System.Drawing.Point(61, 124);
      this.ckRelayMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.ckRelayMode.Name = "ckRelayMode";
      this.ckRelayMode.Size = new System.Drawing.Size(108, 16);
      this.ckRelayMode.TabIndex = 9;
      this.ckRelayMode.Text = "继电器控制模式";
      this.ckRelayMode.UseVisualStyleBackColor = true;
      // 
      // txtRelayControlState
      // 
      this.txtRelayControlState.Location = new System.Drawing.Point(307, 78);
      this.txtRelayControlState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.txtRelayControlState.Name = "txtRelayControlState";
      this.txtRelayControlState.ReadOnly = true;
      this.txtRelayControlState.Size = new System.Drawing.Size(173, 23);
      this.txtRelayControlState.TabIndex = 8;
      // 
      // ckRelayControlState
      // 
      this.ckRelayControlState.AutoSize = true;
      this.ckRelayControlState.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
      this.ckRelayControlState.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ckRelayControlState.Location = new System.Drawing.Point(61, 85);
      this.ckRelayControlState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.ckRelayControlState.Name = "ckRelayControlState";
      this.ckRelayControlState.Size = new System.Drawing.Size(108, 16);
      this.ckRelayControlState.TabIndex = 7;
      this.ckRelayControlState.Text = "继电器控制状态";
      this.ckRelayControlState.UseVisualStyleBackColor = true;
      // 
      // txtRelayCurrentState
      // 
      this.txtRelayCurrentState.Location = new System.Drawing.Point(307, 40);
      this.txtRelayCurrentState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.txtRelayCurrentState.Name = "txtRelayCurrentState";
      this.txtRelayCurrentState.ReadOnly = true;
      this.txtRelayCurrentState.Size = new System.Drawing.Size(173, 23);
      this.txtRelayCurrentState.TabIndex = 6;
      // 
      // ckRelayCurrentState
      // 
      this.ckRelayCurrentState.AutoSize = true;
      this.ckRelayCurrentState.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
      this.ckRelayCurrentState.ForeColor = System.Drawing.SystemColors.ControlText;
      this.ckRelayCurrentState.Location = new System.Drawing.Point(61, 47);
      this.ckRelayCurrentState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.ckRelayCurrentState.Name = "ckRelayCurrentState";
      this.ckRelayCurrentState.Size = new System.Drawing.Size(108, 16);
      this.ckRelayCurrentState.TabIndex = 5;
      this.ckRelayCurrentState.Text = "继电器当前状态";
      this.ckRelayCurrentState.UseVisualStyleBackColor = true;
      // 
      // ckAll
      // 
      this.ckAll.AutoSize = true;
      this.ckAll.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
      this.ckAll.ForeColor = System.Drawing.SystemColors.ActiveCaption;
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
      this.panel2.Controls.Add(this.btnExportCfg);
      this.panel2.Controls.Add(this.btnWriteMeter);
      this.panel2.Controls.Add(this.btnReadMeter);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel2.Location = new System.Drawing.Point(0, 0);
      this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(988, 55);
      this.panel2.TabIndex = 0;
      // 
      // btnExportCfg
      // 
      this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
      this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnExportCfg.Location = new System.Drawing.Point(254, 7);
      this.btnExportCfg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.btnExportCfg.Name = "btnExportCfg";
      this.btnExportCfg.Size = new System.Drawing.Size(113, 37);
      this.btnExportCfg.TabIndex = 45;
      this.btnExportCfg.Text = "Export";
      this.btnExportCfg.UseVisualStyleBackColor = true;
      this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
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
      // RelayControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.panel1);
      this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
      this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.Name = "RelayControl";
      this.Size = new System.Drawing.Size(988, 802);
      this.Load += new System.EventHandler(this.BillingParameter_Load);
      this.panel1.ResumeLayout(false);
      this.gbMeterPara.ResumeLayout(false);
      this.gbMeterPara.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Button btnReadMeter;
    private System.Windows.Forms.Button btnWriteMeter;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.GroupBox gbMeterPara;
    private System.Windows.Forms.CheckBox ckAll;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.CheckBox ckRelayCurrentState;
    /// <summary>
    /// Read-only in the designer, so only the read handler fills it.
    /// </summary>
    private System.Windows.Forms.TextBox txtRelayCurrentState;
    /// <summary>
    /// DropDownList style limits the choice to the two items added in GetLocalLanguage, which keeps
    /// the index-to-mode mapping valid.
    /// </summary>
    private System.Windows.Forms.ComboBox cbRelayMode;
    private System.Windows.Forms.CheckBox ckRelayMode;
    private System.Windows.Forms.TextBox txtRelayControlState;
    private System.Windows.Forms.CheckBox ckRelayControlState;
    private System.Windows.Forms.GroupBox groupBox1;
    /// <summary>
    /// A direct child of gbMeterPara, so ckAll toggles it. The two radio buttons sit in groupBox1
    /// and are not affected by ckAll.
    /// </summary>
    private System.Windows.Forms.CheckBox ckRelayAction;
    private System.Windows.Forms.RadioButton rbDisConnect;
    private System.Windows.Forms.RadioButton rbConnect;
    private System.Windows.Forms.Button btnExportCfg;
  }
}
