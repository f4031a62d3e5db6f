/*
 * Sends a fixed set of DLMS clear commands to a three-phase meter, or writes the same commands to
 * a configuration file instead. Both paths walk the same four cases in the same order and skip
 * unticked boxes. Each command ID is looked up in the Command_DLMS table to build a ClassID, OBIS
 * and attribute string, and the value "00" is packed by the row's DataType. The meter path reads
 * port and addressing settings from sys.cfg, handshakes, writes each command, logs results through
 * the host form and then writes the operator name. Its finally block resets the meter and closes
 * the port.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

using IniFiles;
using Protocol;
using Database;

namespace PRIRALIO.ThreePhaseBasic
{
	/// <summary>
	/// Panel for clearing energy, events, everything or tamper flags on a three-phase meter over
	/// DLMS. It can send the ticked commands to the meter or save them to a configuration file.
	/// </summary>
	public class ClearData : UserControl
	{
		
		/// <summary>
		/// Held as a Form but always assigned the Main_ThreePhaseBasic passed to the constructor,
		/// so the casts used for logging hold.
		/// </summary>
		Form main;
		DataTable tabMeterCmdGroup = new DataTable();
		private Panel panel1;
		private GroupBox gbMeterPara;
		private CheckBox ckAll;
		private Panel panel2;
		private CheckBox ckClearEnergy;
		private CheckBox ckClearAll;
		private CheckBox ckClearEvent;
		private Button btnWriteMeter;
		private Button btnExportCfg;
		private CheckBox cbClearTamp;

		DatabaseTool database = new DatabaseTool(DatabaseFunc.Kind);
		Language lang = new Language();
		/// <summary>
		/// The write handler clears this at its start. Both loops check it after DoEvents on each
		/// pass, but export never clears it.
		/// </summary>
		Boolean stop = false;

		MyDlg dlg = new MyDlg();
		FormatData formatdata = new FormatData();

		private System.ComponentModel.IContainer components = null;

		public ClearData(Main_ThreePhaseBasic m,bool canwrite)
		{
			InitializeComponent();
			main = m;
			// canwrite only gates sending to the meter; export stays available either way.
			btnWriteMeter.Enabled = canwrite;
		}

		//全选
		private void ckAll_CheckedChanged(object sender, EventArgs e)
		{
			foreach (Control t in gbMeterPara.Controls)
			{
				CheckBox box = t as CheckBox;
				// Only visible boxes follow the select-all box. While energy and clear-all are
				// hidden, they stay unchecked, so neither write nor export sends them.
				if (box != null && box.Visible) box.Checked = this.ckAll.Checked;
			}
		}

		/// <summary>
		/// Runs when the control is first loaded. The texts are applied before the two boxes are
		/// hidden, so hiding does not depend on language.
		/// </summary>
		private void MeterPara_Load(object sender, EventArgs e)
		{
			this.GetLocalLanguage();
			// With key verification, hiding these two boxes keeps commands 900013 and 900015 out
			// of both the write and the export loops.
			if (Login.bVerifyByKey)
			{
				this.ckClearEnergy.Visible = false;
				this.ckClearAll.Visible = false;
			}
		}

		//多语言切换
		private void GetLocalLanguage()
		{
			// The same title is reused as the select-all box text and as the first line of the
			// exported file.
			this.Text = lang.GetLanguage("ClearData");
			this.btnWriteMeter.Text = lang.GetLanguage("Write");

			this.ckAll.Text = lang.GetLanguage("ClearData");
			this.ckClearEnergy.Text = lang.GetLanguage("DlmsCmd900013");//"电量清零"
			this.ckClearEvent.Text = lang.GetLanguage("DlmsCmd900012");//"事件清零"
			this.ckClearAll.Text = lang.GetLanguage("DlmsCmd900015");//"总清"
			this.cbClearTamp.Text = lang.GetLanguage("DlmsCmd900029");
		}

		private void checkBox3_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void txtMeterNo_KeyPress(object sender, KeyPressEventArgs e)
		{
			//屏蔽掉除数字和退格Space外的按键 
			e.Handled = true;
			if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '\b')
				e.Handled = false;	
		}

		//写表
		private void btnWriteMeter_Click(object sender, EventArgs e)
		{
			//初始化
			IniFiles.IniFiles ifile = new IniFiles.IniFiles();
			// Port and meter settings come from sys.cfg in the application folder. Each
			// ReadStrValue call supplies the default used when a key is absent.
			ifile.IniFileName = Application.StartupPath + "\\sys.cfg";
			string portName = ifile.ReadStrValue("COM", "COM", "COM1");
			// Convert throws on a non-numeric cfg value. This happens before the try block, so the
			// port is not opened and the cursor is not changed.
			int baudRate = Convert.ToInt32(ifile.ReadStrValue("COM", "BaudRate", "1200"));
			int sle = Convert.ToInt32(ifile.ReadStrValue("COM", "SleeppingTime", "200"));
			int wtt = Convert.ToInt32(ifile.ReadStrValue("COM", "WaittingTime", "1500"));
			uint loopNum = Convert.ToUInt32(ifile.ReadStrValue("Config", "LoopNums", "1"));

			stop = false;
			Protocol.Protocol protocol = new Protocol.Protocol((int)Protocol.Protocol.ProtocolList.DLMS);
			protocol.RS485 = Convert.ToBoolean(ifile.ReadStrValue("COM", "RS485", "False"));
			string meterNo = ifile.ReadStrValue("Config", "MeterNo", "");
			string priAddr = ifile.ReadStrValue("Config", "PriAddr", "17");
			string meteraddr = ifile.ReadStrValue("Config", "MeterAddr", "");

			string psw = ifile.ReadStrValue("Config", "Password", "");
			// The port and addressing must be set on the protocol object before ShakingHand is
			// called in the try block below.
			protocol.SetCom(portName, baudRate);
			// Addresses are padded to two digits, e.g. "5" becomes "05".
			protocol.SetPara(priAddr.PadLeft(2, '0'), meteraddr.PadLeft(2, '0'), meterNo);
			protocol.Password = psw;
			protocol.EK = null;
			protocol.SleeppingTime = sle;
			protocol.WaittingTime = wtt;

			string errorMsg = "";
			FormatData formatDate = new FormatData();
			try
			{
				btnWriteMeter.Enabled = false;
				this.Cursor = Cursors.WaitCursor;

				((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, "\r" + lang.GetLanguage("ShakeHand") + "......");
				//连接
				if (!protocol.ShakingHand(ref errorMsg))
				{
					((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
					dlg.ErrorDlg(lang.GetLanguage(errorMsg));
					return;
				}
				((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");

				// These are reused on every pass. Each case either sets the command ID and data or
				// skips with continue.
				int DztCmdID = 0;
				string DztCmdSql = string.Empty;
				string DztCmdOBIS = string.Empty;
				string DztMeterCmd = string.Empty;
				string DztcmdData = string.Empty;

				// The loop index fixes the send order: energy, events, clear-all, then tamper.
				// This order holds whatever the checkbox layout. An unticked box skips its case
				// before any database lookup.
				for (int i = 0; i < 4; i++)
				{
					System.Windows.Forms.Application.DoEvents();
					// DoEvents keeps the UI responsive between commands, and the stop flag is
					// checked after it. Returning here still runs the finally block.
					if (stop) return;
					DztCmdID = 0;
					switch (i)
					{
						case 0:
							//电量清零
                            if (!this.ckClearEnergy.Checked)
                                continue;
							DztCmdID = 900013;
							((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckClearEnergy.Text + "......");
							// Every clear command sends "00"; the row's DataType decides how
							// PackDlmsFormatData wraps it.
							DztcmdData = "00";

   							break;



						case 1:
							if (!this.ckClearEvent.Checked)
								continue;
							DztCmdID = 900012;
							((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckClearEvent.Text + "......");
							DztcmdData = "00";
							break;



						case 2:
							//总清
							if (!this.ckClearAll.Checked)
								continue;
							DztCmdID = 900015;
							((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, ckClearAll.Text + "......");
							DztcmdData = "00";
							break;

						case 3:
							if (!this.cbClearTamp.Checked)
								continue;
							DztCmdID = 900029;
							((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, cbClearTamp.Text + "......");
							DztcmdData = "00";
							break;
					}

					DztCmdSql = @"Select * From Command_DLMS Where CmdID={0}";
					DztCmdSql = string.Format(DztCmdSql, DztCmdID);
					DataTable tb = database.GetTable(DztCmdSql);
					// A command ID with no row in Command_DLMS is skipped, and no result is
					// written after its progress text.
					if (tb.Rows.Count == 0)
					{
						continue;
					}

					// There is no catch in this method. A non-numeric DataType or Write_YN value
					// ends the handler with an exception, after the finally block has reset the
					// meter and closed the port.
					int DataType = Convert.ToInt16(tb.Rows[0]["DataType"].ToString()); ;
					DztCmdOBIS = tb.Rows[0]["Obis"].ToString();
					DztCmdOBIS = formatDate.OBISToString(DztCmdOBIS);
					// The meter command is ClassID, then OBIS text, then Attribute, in the same
					// layout as the operator write below: "0001" + OBIS + "0200".
					DztMeterCmd = tb.Rows[0]["ClassID"].ToString() +
						DztCmdOBIS + tb.Rows[0]["Attribute"].ToString();

					// Write_YN in the table decides per command whether the protocol writes or
					// performs an action.
					protocol.WriteOrAction = Convert.ToInt16(tb.Rows[0]["Write_YN"].ToString());

					protocol.MeterCmd = DztMeterCmd;
					protocol.WriteData = formatdata.PackDlmsFormatData(DztcmdData, DataType);

					// Write uses the MeterCmd, WriteData and WriteOrAction set just above. A
					// failure is logged in red and the loop goes on to the next ticked command.
					bool result = protocol.Write();
					if (!result)
					{
						((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Red, lang.GetLanguage("Failure") + "(" + protocol.ReturnErrorInfo + ")\r");
					}
					else
						((Main_ThreePhaseBasic)main).WriteLogInRichedit(Color.Black, lang.GetLanguage("Success") + "\r");
				}

				// After a successful handshake, the operator name is always written, even when no
				// box was ticked. It is sent as ASCII hex, packed with data type 9, to
				// 0.0.96.1.3.255.
				string operatorStr = ifile.ReadStrValue("Config", "Operator", "");
				//设置操作员    
				protocol.WriteOrAction = 1;
				protocol.MeterCmd = "0001" + formatDate.OBISToString("0.0.96.1.3.255")
					+ "0200";

				protocol.WriteData = formatdata.PackDlmsFormatData(formatdata.AscToStrHex(operatorStr), 9);
				bool rt = protocol.Write();
			}
			finally
			{
				// This runs on every exit, including handshake failure and stop, so the meter is
				// reset and the port closed each time.
				protocol.ResetMeter();
				protocol.CloseCom();
				this.Cursor = Cursors.Default;
				btnWriteMeter.Enabled = true;
			}
		}

		/// <summary>
		/// Builds the same commands as the write path but opens no port and does no handshake. The
		/// lines are collected and handed to CfgFile in one call.
		/// </summary>
		private void btnExportCfg_Click(object sender, EventArgs e)
		{
			FormatData formatDate = new FormatData();

			try
			{
				this.Cursor = Cursors.WaitCursor;

				// Lines are added in loop order, so the file lists commands in the same order the
				// meter path sends them.
				ArrayList arr = new System.Collections.ArrayList();

				string DztCmdSql = string.Empty;
				string DztCmdOBIS = string.Empty;
				string DztMeterCmd = string.Empty;
				string DztcmdData = string.Empty;
				// The first line of the saved file is the panel title after "#".
				arr.Add("#" + this.Text);

				for (int i = 0; i < 4; i++)
				{
					System.Windows.Forms.Application.DoEvents();
					if (stop) return;
					int DztCmdID = 0;
                    switch (i)
                    {
                        case 0:
                            //电量清零
                            if (!this.ckClearEnergy.Checked)
                                continue;
                            DztCmdID = 900013;
                            DztcmdData = "00";

                            break;



                        case 1:
                            if (!this.ckClearEvent.Checked)
                                continue;
                            DztCmdID = 900012;
                            DztcmdData = "00";
                            break;



                        case 2:
                            //总清
                            if (!this.ckClearAll.Checked)
                                continue;
                            DztCmdID = 900015;
                            DztcmdData = "00";
                            break;

                        case 3:
                            if (!this.cbClearTamp.Checked)
                                continue;
                            DztCmdID = 900029;
                            DztcmdData = "00";
                            break;
                    }

					DztCmdSql = @"Select * From Command_DLMS Where CmdID={0}";
					DztCmdSql = string.Format(DztCmdSql, DztCmdID);
					DataTable tb = database.GetTable(DztCmdSql);
					if (tb.Rows.Count == 0)
						continue;

					int DataType = Convert.ToInt16(tb.Rows[0]["DataType"].ToString());
					DztCmdOBIS = tb.Rows[0]["Obis"].ToString();

					DztCmdOBIS = formatDate.OBISToString(DztCmdOBIS);
					DztMeterCmd = tb.Rows[0]["ClassID"].ToString() + DztCmdOBIS +
					tb.Rows[0]["Attribute"].ToString();

					// DztcmdData is overwritten with its packed form here. Each case resets it to
					// "00" first, so a value is never packed twice.
					DztcmdData = formatdata.PackDlmsFormatData(DztcmdData, DataType);

					// Each exported command is saved as "#*" + meter command + "*" + packed data.
					// The operator write is not exported.
					arr.Add("#*" + DztMeterCmd + "*" + DztcmdData);
				}


				CfgFile cfg = new CfgFile();
				cfg.Save(arr);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Managed components are released only when called with disposing true.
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
		/// gbMeterPara holds the four command boxes and ckAll, which is the collection
		/// ckAll_CheckedChanged walks.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.gbMeterPara = new System.Windows.Forms.GroupBox();
			this.ckClearAll = new System.Windows.Forms.CheckBox();
			this.cbClearTamp = new System.Windows.Forms.CheckBox();
			this.ckClearEvent = new System.Windows.Forms.CheckBox();
			this.ckClearEnergy = new System.Windows.Forms.CheckBox();
			this.ckAll = new System.Windows.Forms.CheckBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnExportCfg = new System.Windows.Forms.Button();
			this.btnWriteMeter = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.gbMeterPara.SuspendLayout();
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
			this.panel1.Size = new System.Drawing.Size(727, 548);
			this.panel1.TabIndex = 0;
			// 
			// gbMeterPara
			// 
			this.gbMeterPara.Controls.Add(this.ckClearAll);
			this.gbMeterPara.Controls.Add(this.cbClearTamp);
			this.gbMeterPara.Controls.Add(this.ckClearEvent);
			this.gbMeterPara.Controls.Add(this.ckClearEnergy);
			this.gbMeterPara.Controls.Add(this.ckAll);
			this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbMeterPara.Location = new System.Drawing.Point(0, 55);
			this.gbMeterPara.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.gbMeterPara.Name = "gbMeterPara";
			this.gbMeterPara.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.gbMeterPara.Size = new System.Drawing.Size(727, 493);
			this.gbMeterPara.TabIndex = 1;
			this.gbMeterPara.TabStop = false;
			// 
			// ckClearAll
			// 
			this.ckClearAll.AutoSize = true;
			this.ckClearAll.Location = new System.Drawing.Point(72, 132);
			this.ckClearAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.ckClearAll.Name = "ckClearAll";
			this.ckClearAll.Size = new System.Drawing.Size(51, 21);
			this.ckClearAll.TabIndex = 7;
			this.ckClearAll.Text = "总清";
			this.ckClearAll.UseVisualStyleBackColor = true;
			// 
			// cbClearTamp
			// 
			this.cbClearTamp.AutoSize = true;
			this.cbClearTamp.Location = new System.Drawing.Point(72, 89);
			this.cbClearTamp.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.cbClearTamp.Name = "cbClearTamp";
			this.cbClearTamp.Size = new System.Drawing.Size(87, 21);
			this.cbClearTamp.TabIndex = 5;
			this.cbClearTamp.Text = "清事件标示";
			this.cbClearTamp.UseVisualStyleBackColor = true;
			this.cbClearTamp.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
			// 
			// ckClearEvent
			// 
			this.ckClearEvent.AutoSize = true;
			this.ckClearEvent.Location = new System.Drawing.Point(72, 46);
			this.ckClearEvent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.ckClearEvent.Name = "ckClearEvent";
			this.ckClearEvent.Size = new System.Drawing.Size(75, 21);
			this.ckClearEvent.TabIndex = 5;
			this.ckClearEvent.Text = "事件清零";
			this.ckClearEvent.UseVisualStyleBackColor = true;
			this.ckClearEvent.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
			// 
			// ckClearEnergy
			// 
			this.ckClearEnergy.AutoSize = true;
			this.ckClearEnergy.Location = new System.Drawing.Point(72, 175);
			this.ckClearEnergy.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.ckClearEnergy.Name = "ckClearEnergy";
			this.ckClearEnergy.Size = new System.Drawing.Size(75, 21);
			this.ckClearEnergy.TabIndex = 1;
			this.ckClearEnergy.Text = "电量清零";
			this.ckClearEnergy.UseVisualStyleBackColor = true;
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
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(727, 55);
			this.panel2.TabIndex = 0;
			// 
			// btnExportCfg
			// 
			this.btnExportCfg.Image = global::PRIRALIO.Properties.Resources.save;
			this.btnExportCfg.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnExportCfg.Location = new System.Drawing.Point(133, 8);
			this.btnExportCfg.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btnExportCfg.Name = "btnExportCfg";
			this.btnExportCfg.Size = new System.Drawing.Size(113, 37);
			this.btnExportCfg.TabIndex = 38;
			this.btnExportCfg.Text = "Export";
			this.btnExportCfg.UseVisualStyleBackColor = true;
			this.btnExportCfg.Click += new System.EventHandler(this.btnExportCfg_Click);
			// 
			// btnWriteMeter
			// 
			this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
			this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnWriteMeter.Location = new System.Drawing.Point(13, 8);
			this.btnWriteMeter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btnWriteMeter.Name = "btnWriteMeter";
			this.btnWriteMeter.Size = new System.Drawing.Size(113, 37);
			this.btnWriteMeter.TabIndex = 31;
			this.btnWriteMeter.Text = "编程";
			this.btnWriteMeter.UseVisualStyleBackColor = true;
			this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
			// 
			// ClearData
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "ClearData";
			this.Size = new System.Drawing.Size(727, 548);
			this.Load += new System.EventHandler(this.MeterPara_Load);
			this.panel1.ResumeLayout(false);
			this.gbMeterPara.ResumeLayout(false);
			this.gbMeterPara.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
