/*
 * Lets the user read and write a meter's basic parameters over a serial link: meter number,
 * password, status, measurement mode and active constant. Load translates the labels, binds the
 * two coded combo boxes and maps MeterKind from sys.cfg to a protocol number. Each button builds a
 * fresh Protocol from sys.cfg, handshakes, then walks a fixed index order of items, skipping
 * unchecked ones. For each item it looks up the Obis code by command ID in Command_IEC_L and reads
 * or writes it. Writing first calls BeforeWrite, which depends on checkNum, a count kept by the
 * item checkboxes' CheckedChanged events.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PRIRALIO.SinglePhaseBasicIEC;

namespace PRIRALIO.FM1S
{
	/// <summary>
	/// MeterPara 的摘要说明。
	/// </summary>
	public class MeterPara : System.Windows.Forms.UserControl
	{
		#region 变量定义
		private DataTable tabMeterCmdGroup = new DataTable();
		/// <summary>
		/// Used only to fetch Command_IEC_L rows by CmdID. Every caller takes the Obis column of
		/// the first row returned.
		/// </summary>
		private Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
 
		/// <summary>
		/// Held as a Form, and every log call casts it back to Main_FM1S. The constructor's
		/// parameter type is what keeps that cast valid.
		/// </summary>
		private System.Windows.Forms.Form main; 

		Language	  lang=new Language();

		/// <summary>
		/// 停止
		/// </summary>
		private bool stop=false; 

		MyDlg dlg = new MyDlg();

		PRIRALIO.FormatData formatdata = new PRIRALIO.FormatData();
		#endregion
		#region MeterPara
		/// <summary>
		/// Stays 0 until MeterPara_Load sets it. Each Protocol built by the read and write handlers
		/// is created with this number.
		/// </summary>
		int MeterProtocol=0;
		string  MeterKind="";
		System.Windows.Forms.Panel panel1;
		System.Windows.Forms.GroupBox gbMeterPara;
		System.Windows.Forms.Panel panel2;
		System.Windows.Forms.CheckBox ckAll;
		System.Windows.Forms.Button btnStop;
		System.Windows.Forms.Button btnReadMeter;
		System.Windows.Forms.TextBox txtMeterNo;
		System.Windows.Forms.CheckBox ckMeterNumber;
		int checkNum=0;
		System.Windows.Forms.Button btnWriteMeter;
		System.Windows.Forms.TextBox txtActiveConstant;
		System.Windows.Forms.CheckBox cbActiveConstant;
		System.Windows.Forms.TextBox txtVersion;
		System.Windows.Forms.CheckBox cbProgramVersion;
		System.Windows.Forms.TextBox txtReactiveConstant;
		System.Windows.Forms.CheckBox cbReactiveConstant;
		System.Windows.Forms.CheckBox ckMM;
		System.Windows.Forms.TextBox txtPassword;
		System.Windows.Forms.CheckBox ckPassword;
		System.Windows.Forms.ComboBox cmbMeasure;
		System.Windows.Forms.ComboBox cmbStatus;
		System.Windows.Forms.CheckBox ckStatus;
		/// <summary>
		/// Its items are plain strings added in the designer with no DataSource. Reading therefore
		/// sets SelectedItem and writing sends Text instead of SelectedValue.
		/// </summary>
		System.Windows.Forms.ComboBox cmbYGConstant;
		System.Windows.Forms.CheckBox ckYGConstant;
		System.Windows.Forms.Label label1;
		System.Windows.Forms.Label label2;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// canread and canwrite only enable the buttons. m is stored as a Form and cast back to
		/// Main_FM1S for logging.
		/// </summary>
		public MeterPara(Main_FM1S m,bool canread,bool canwrite)
		{
			// Must come first, because the buttons assigned below are created inside
			// InitializeComponent.
			InitializeComponent();
			this.main=m;
			btnReadMeter.Enabled = canread;
			btnWriteMeter.Enabled = canwrite;
		}
		
		/// <summary>
		/// Only visible checkboxes follow ckAll, so the hidden version and constant boxes never
		/// change. ckAll is in the same collection, but setting it to its own value changes
		/// nothing.
		/// </summary>
		private void ckAll_CheckedChanged(object sender, System.EventArgs e)
		{
			foreach(Control c in gbMeterPara.Controls)
			{
				CheckBox ck = c as CheckBox;
				if (ck != null && ck.Visible)
					ck.Checked = ckAll.Checked;
			}
		}

		/// <summary>
		/// The protocol number comes from MeterKind in sys.cfg and is used by both the read and
		/// write buttons.
		/// </summary>
		private void MeterPara_Load(object sender, System.EventArgs e)
		{
			// The combo boxes get their DataSource here. ClearData's SelectedIndex = 0 on
			// cmbStatus and cmbMeasure needs at least one bound item, so Load must have run before
			// either button is used.
			GetLocalLanguage();

			IniFiles.IniFiles ini=new IniFiles.IniFiles();
			ini.IniFileName=Application.StartupPath+@"\sys.cfg";
			MeterKind= ini.ReadStrValue("Config","MeterKind","");
			MeterProtocol=DatabaseFunc.GetProtocolNoByMeterType(MeterKind);	
		}

		/// <summary>
		/// 翻译界面
		/// </summary>
		private void GetLocalLanguage()
		{
			//把需要翻译的地方写在下面
			this.Text				= lang.GetLanguage("BasicParameter");
			btnStop.Text			= lang.GetLanguage("Stop");
			btnReadMeter.Text		= lang.GetLanguage("Read");
			btnWriteMeter.Text		= lang.GetLanguage("Write");
		 
			//仪表参数
			ckAll.Text			= lang.GetLanguage("BasicParameter");
			ckMeterNumber.Text	= lang.GetLanguage("IECLCmd2");
			cbProgramVersion.Text = lang.GetLanguage("IECLCmd3");
			cbActiveConstant.Text = lang.GetLanguage("IECLCmd4");
			cbReactiveConstant.Text=lang.GetLanguage("IECLCmd5");
			ckMM.Text			= lang.GetLanguage("Measurement Mode");
 
			// This replaces the text assigned to ckMeterNumber above. The label therefore comes
			// from IECLCmd439, the same ID as the command used to read and write the meter number.
			ckMeterNumber.Text  = lang.GetLanguage("IECLCmd439");//表号;
			ckPassword.Text		= lang.GetLanguage("ChangePwd");//密码修改
			ckStatus.Text		= lang.GetLanguage("StatusSwitch");//状态开关
			ckYGConstant.Text	= lang.GetLanguage("YGConstant");//有功常数
			label1.Text			= lang.GetLanguage("WriteOnly");//(仅编程)
			label2.Text			= lang.GetLanguage("ReadOnly");//(仅抄表)
			//计量模式
			System.Collections.Generic.List<DSTset> l1=new System.Collections.Generic.List<DSTset>();
			// The blank first entry makes index 0 mean nothing chosen, and ClearData resets to it.
			// Writing with it chosen sends an empty value.
			l1.Add(new DSTset("",""));
			// These codes are what a read must return for an entry to be selected, and what a
			// write sends for the chosen entry.
			l1.Add(new DSTset(lang.GetLanguage("MeasurementMode1"),"00"));
			l1.Add(new DSTset(lang.GetLanguage("MeasurementMode2"),"01"));
			l1.Add(new DSTset(lang.GetLanguage("MeasurementMode3"),"02"));
			cmbMeasure.DataSource=l1;
			cmbMeasure.DisplayMember="ChineseName";
			cmbMeasure.ValueMember="Num";
			//状态
			System.Collections.Generic.List<DSTset> l2=new System.Collections.Generic.List<DSTset>();
			l2.Add(new DSTset("",""));
			// Status is only ever read, so these codes are matched against replies and never sent.
			l2.Add(new DSTset(lang.GetLanguage("Status1"),"AA"));
			l2.Add(new DSTset(lang.GetLanguage("Status2"),"CD"));
			cmbStatus.DataSource=l2;
			cmbStatus.DisplayMember="ChineseName";
			cmbStatus.ValueMember="Num";
 
		}
 

		/// <summary>
		/// 只允许输入数字
		/// </summary>
		private void txtMeterNo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Every key starts out rejected, and the test below lets through only the allowed
			// ones.
			e.Handled = true;

			// 48 to 57 are the digits '0' to '9', and 8 is backspace. Every other key is
			// swallowed.
			if ((e.KeyChar >= 48 && e.KeyChar <= 57) || (e.KeyChar == 8))
				e.Handled = false;
		}

		/// <summary>
		/// 读电表运行参数
		/// </summary>
		private void btnReadMeter_Click(object sender, System.EventArgs e)
		{
			//清空数据
			ClearData();
			IniFiles.IniFiles ini = new IniFiles.IniFiles();
			ini.IniFileName = Application.StartupPath + @"\sys.cfg";

			string COM = ini.ReadStrValue("COM", "COM", "COM1");
			// These conversions run before the try block, so a non-numeric setting throws before
			// the cursor changes or the port is touched.
			int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
			int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
			int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

			uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));
 
			//==================================================			
			stop=false;		
 
			//通讯协议参数
			Protocol.Protocol ptc = new Protocol.Protocol(MeterProtocol);
			// Convert.ToBoolean accepts "True" or "False" in any letter case. Any other text
			// throws here, before the try block.
			ptc.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

			string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
			string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
			string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
			string Password=ini.ReadStrValue("Config", "Password", "");
			ptc.Password_IEC62056 = ini.ReadStrValue("Config", "Password_IEC62056", "");

			ptc.SetCom(COM, BaudRate);
			// Addresses are padded to two digits, e.g. "7" becomes "07". The default "17" is
			// unchanged.
			ptc.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
			ptc.Password = Password;
			// MeterAddr is stored unpadded here, while SetPara above received the padded form.
			ptc.MeterAddr = MeterAddr;
			ptc.EK = null;
			ptc.SleeppingTime = SleeppingTime;
			ptc.WaittingTime = WaittingTime;
 			// ShakingHand fills err, but the text that is logged and shown comes from
 			// ptc.ReturnErrorInfo.
 			string err = "";
			FormatData fd = new FormatData();		
			//==================================================
			try
			{
			// The button stays disabled until the finally block, so the DoEvents calls in the loop
			// cannot start this handler a second time.
			btnReadMeter.Enabled = false;
 
			this.Cursor=Cursors.WaitCursor;
 
			((Main_FM1S)main).WriteLogInRichedit(Color.Black,"\r"+lang.GetLanguage("ShakeHand")+"......");
					
			// A failed handshake logs, shows the error and returns, so no item is read.
			if(!ptc.ShakingHand(ref err))
			{
				((Main_FM1S)main).WriteLogInRichedit(Color.Red,lang.GetLanguage("Failure")+"("+lang.GetLanguage(ptc.ReturnErrorInfo)+")\r");
				dlg.ErrorDlg(lang.GetLanguage(ptc.ReturnErrorInfo));
				// Returning inside the try still runs the finally block, so a failed handshake
				// also resets the meter and closes the port.
				return ;
			}
			else
				((Main_FM1S)main).WriteLogInRichedit(Color.Black,lang.GetLanguage("Success")+"\r");

			string sql = string.Empty;
			string err1 = string.Empty;
			string val = string.Empty;
			// Each index stands for one item in a fixed order: 0 meter number, 1 password, 2
			// status, 3 measurement mode, 4 active constant. Index 1 is always skipped here
			// because the password is write-only, while the write loop skips index 2 because the
			// status is read-only.
			for(int i=0;i<5;i++)
			{
				// Lets the log repaint and pending clicks run between items. stop is tested before
				// each one.
				Application.DoEvents();
				// Leaving here skips the remaining items but still goes through the finally block.
				if(stop) return;
 
				int cmdID = 0;
				switch(i)
				{
					case 0:
					{
						if(!ckMeterNumber.Checked) continue;
						cmdID = 439;
						((Main_FM1S)main).WriteLogInRichedit(Color.Black,ckMeterNumber.Text+"...");//读取表号
						break;
					}
					case 1:
					{
						continue;
					}
					case 2:
					{
						if(!ckStatus.Checked) continue;
						cmdID =441;
						((Main_FM1S)main).WriteLogInRichedit(Color.Black,ckStatus.Text+"...");//状态
						break;
					}
					case 3:
					{
						if(!ckMM.Checked) continue;
						cmdID =391;
						((Main_FM1S)main).WriteLogInRichedit(Color.Black,ckMM.Text+"...");//计量模式
						break;
					}
					case 4:
					{
						if(!ckYGConstant.Checked) continue;
						cmdID =4;
						((Main_FM1S)main).WriteLogInRichedit(Color.Black,ckYGConstant.Text+"...");//有功常数
						break;
					}
 
				}
				sql = "Select * From Command_IEC_L Where CmdID={0}";
				// The query is built from the fixed integer command ID, never from user input.
				sql = string.Format(sql, cmdID);
				// A missing row skips the item. Only the first row's Obis code is used.
				DataTable tabCmd = database.GetTable(sql);
				if(tabCmd.Rows.Count==0)
				{
					continue;
				}
				ptc.MeterCmd = tabCmd.Rows[0]["Obis"].ToString();
				val = ptc.Read();
				// A null or empty reply counts as a failed read. The failure is logged and the
				// remaining checked items are still read.
				if(val=="" || val==null)
				{
					((Main_FM1S)main).WriteLogInRichedit(Color.Red,lang.GetLanguage("Failure")+"("+lang.GetLanguage(ptc.ReturnErrorInfo)+")\r");
					continue;
				}
				((Main_FM1S)main).WriteLogInRichedit(Color.Black,lang.GetLanguage("Success")+"\r");
						
				// This must keep the same index order as the first switch, because i is the only
				// link between the command sent and the control that receives the reply.
				switch(i)
				{
					case 0:
					{
						// The reply is shown exactly as received. The 8-digit padding from
						// txtMeterNo_Leave applies only when focus leaves the box.
						txtMeterNo.Text = val;
						break;
					}
					case 1:
					{
						txtPassword.Text = val;
						break;
					}
					case 2:
					{
						// This only selects an entry when the reply equals a bound code such as
						// "AA" or "CD".
						cmbStatus.SelectedValue = val;
						break;
					}
					case 3:
					{
						cmbMeasure.SelectedValue= val;
						break;
					}
					case 4:
					{
						// This only selects an entry when the reply equals one of the four fixed
						// strings, e.g. "0500".
						cmbYGConstant.SelectedItem = val;
						break;
					}
				}
			}
			}
			finally
			{
				// The finally block runs on every exit, including a failed handshake or a stop, so
				// the meter is always reset, the port closed and the cursor restored.
				ptc.ResetMeter();
				// ResetMeter comes before CloseCom so the reset is sent while the port is still
				// open.
				ptc.CloseCom();
				this.Cursor=Cursors.Default;
				btnReadMeter.Enabled = true;
			}
		}
		#region WriteProcessing
		/// <summary>
		/// Reads command 443 and returns true only when its row exists and the meter answers with a
		/// non-empty value. s is only used as the query buffer.
		/// </summary>
		private bool WriteProcessing(Protocol.Protocol protocol,ref string s)
		{
			//内部命令
			int cmdID = 0;
			cmdID = 443;
			string val = string.Empty;
			s = "Select * From Command_IEC_L Where CmdID={0}";
			s = string.Format(s, cmdID);
			DataTable tabCmd = database.GetTable(s);
			if(tabCmd.Rows.Count==0)
			{
				return false;
			}
			protocol.MeterCmd = tabCmd.Rows[0]["Obis"].ToString();
			// The reply is only tested for being non-empty; its content is not used.
			val = protocol.Read();
			if(val=="" || val==null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Opens the internal command mode before programming. When checkNum is 0, WriteProcessing
		/// is not called, so val stays false and the error plus the SelectCheck dialog are shown.
		/// The write loop runs afterwards whatever the outcome.
		/// </summary>
		private void BeforeWrite(Protocol.Protocol protocol)
		{

			bool val=false;
			string s=string.Empty;
			// With no item counted, the meter is not asked for command 443 at all.
			if(checkNum>0)
			val=WriteProcessing(protocol,ref s);
			if(!val)
			{     
				((Main_FM1S)main).WriteLogInRichedit(Color.Red,
					"error:打开内部命令失败"+lang.GetLanguage("Failure")+"("+protocol.ReturnErrorInfo+")\r");

				// This same SelectCheck dialog appears when items were checked but command 443
				// failed. The log line above shows ReturnErrorInfo untranslated, unlike the other
				// failure lines.
				dlg.ErrorDlg(lang.GetLanguage("SelectCheck"));
 
			}
		}
		#endregion
		//==========================================================================
		/// <summary>
		/// 写电表运行参数
		/// </summary>
		private void btnWriteMeter_Click(object sender, System.EventArgs e)
		{
			IniFiles.IniFiles ini = new IniFiles.IniFiles();
			ini.IniFileName = Application.StartupPath + @"\sys.cfg";

			string COM = ini.ReadStrValue("COM", "COM", "COM1");
			int BaudRate = Convert.ToInt32(ini.ReadStrValue("COM", "BaudRate", "1200"));
			int SleeppingTime = Convert.ToInt32(ini.ReadStrValue("COM", "SleeppingTime", "200"));
			int WaittingTime = Convert.ToInt32(ini.ReadStrValue("COM", "WaittingTime", "1500"));

			uint loop = Convert.ToUInt32(ini.ReadStrValue("Config", "LoopNums", "1"));

			//==================================================
			stop=false;		
 
			//通讯协议参数
			Protocol.Protocol ptc = new Protocol.Protocol(MeterProtocol);
			ptc.RS485 = Convert.ToBoolean(ini.ReadStrValue("COM", "RS485", "False"));

			string MeterNo = ini.ReadStrValue("Config", "MeterNo", "");
			string PriAddr = ini.ReadStrValue("Config", "PriAddr", "17");
			string MeterAddr = ini.ReadStrValue("Config", "MeterAddr", "");
			string Password=ini.ReadStrValue("Config", "Password", "");
			ptc.Password_IEC62056 = ini.ReadStrValue("Config", "Password_IEC62056", "");

			ptc.SetCom(COM, BaudRate);
			ptc.SetPara(PriAddr.PadLeft(2, '0'), MeterAddr.PadLeft(2, '0'), MeterNo);
			ptc.Password = Password;
			ptc.MeterAddr = MeterAddr;
			ptc.EK = null;
			ptc.SleeppingTime = SleeppingTime;
			ptc.WaittingTime = WaittingTime;
 			string err = "";
			FormatData fd = new FormatData();		
			//==================================================
			try
			{
			// Disabled for the whole run for the same reason as the read button: DoEvents below
			// could otherwise start another write.
			btnWriteMeter.Enabled = false;
			this.Cursor=Cursors.WaitCursor;
 
			((Main_FM1S)main).WriteLogInRichedit(Color.Black,"\r"+lang.GetLanguage("ShakeHand")+"......");

			// No item is written unless the handshake succeeds; on failure the finally block still
			// cleans up.
			if(!ptc.ShakingHand(ref err))
			{
				((Main_FM1S)main).WriteLogInRichedit(Color.Red,lang.GetLanguage("Failure")+"("+lang.GetLanguage(ptc.ReturnErrorInfo)+")\r");
				dlg.ErrorDlg(lang.GetLanguage(ptc.ReturnErrorInfo));
				return ;
			}
			else
				((Main_FM1S)main).WriteLogInRichedit(Color.Black,lang.GetLanguage("Success")+"\r");

			string sql = string.Empty;
			string err1 = string.Empty;
			bool val = false;
			string data = string.Empty;
			//写之前
			BeforeWrite(ptc);

			// Same index order as the read loop: 0 meter number, 1 password, 2 status, 3
			// measurement mode, 4 active constant.
			for(int i=0;i<5;i++)
			{
				Application.DoEvents();
				if(stop) return;

				int cmdID = 0;
				switch(i)
				{
					case 0:
					{
						if(!ckMeterNumber.Checked) continue;
						cmdID = 439;
						((Main_FM1S)main).WriteLogInRichedit(Color.Black,ckMeterNumber.Text+"...");//表号
						// The box text is sent as it stands, so an empty box sends an empty value.
						data = txtMeterNo.Text;
						break;
					}
					case 1:
					{
						if(!ckPassword.Checked) continue;
						cmdID = 440;
						((Main_FM1S)main).WriteLogInRichedit(Color.Black,ckPassword.Text+"...");//密码
						// The password is capped at 6 characters by MaxLength and sent exactly as
						// typed, including when empty.
						data = txtPassword.Text;
						break;
					}
					case 2:
					{
						continue;
					}
					case 3:
					{
						if(!ckMM.Checked) continue;
						cmdID = 391;
						((Main_FM1S)main).WriteLogInRichedit(Color.Black,ckMM.Text+"...");//计量模式
						// ToString needs a bound selection. With the blank first entry chosen,
						// SelectedValue is "" and an empty value is written.
						data  = cmbMeasure.SelectedValue.ToString();
						break;
					}
					case 4:
					{
						if(!ckYGConstant.Checked) continue;
						cmdID = 4;
						((Main_FM1S)main).WriteLogInRichedit(Color.Black,ckYGConstant.Text+"...");//有功常数
						// This sends the shown text as is, e.g. "0200".
						data  = cmbYGConstant.Text;
						break;
					}
	 
				}
				sql = "Select * From Command_IEC_L Where CmdID={0}";
				sql = string.Format(sql, cmdID);
				DataTable tabCmd = database.GetTable(sql);
				if(tabCmd.Rows.Count==0)
				{
					continue;
				}
				ptc.MeterCmd =  tabCmd.Rows[0]["Obis"].ToString();
				// WriteData must be set before Write, because each item reuses the same Protocol
				// instance.
				ptc.WriteData=data;
				val = ptc.Write();
				// A failed write is logged, and the loop moves on to the next checked item without
				// retrying.
				if(!val)
				{
					((Main_FM1S)main).WriteLogInRichedit(Color.Red,lang.GetLanguage("Failure")+"("+lang.GetLanguage(ptc.ReturnErrorInfo)+")\r");
					continue;
				}
				else
				 	((Main_FM1S)main).WriteLogInRichedit(Color.Black,lang.GetLanguage("Success")+"\r");

			}
			}
			finally
			{
				// As in the read handler, this runs on every exit, including a failed handshake, a
				// stop and an exception.
				ptc.ResetMeter();
				ptc.CloseCom();
				this.Cursor=Cursors.Default;
				btnWriteMeter.Enabled = true;
			}

		}

		/// <summary>
		/// 格式化
		/// </summary>
		private void txtMeterNo_Leave(object sender, System.EventArgs e)
		{
			// Pads to the 8-digit MaxLength, e.g. "1234" becomes "00001234". An empty box becomes
			// "00000000".
			txtMeterNo.Text = txtMeterNo.Text.PadLeft(8, '0');
			
		}
		#region ClearData()      
		/// <summary>
		/// Only checked items are cleared, so values of unchecked items stay on screen.
		/// </summary>
		private void ClearData()
		{
			// Uses the same index order as the read and write loops. Status and password are
			// cleared here even though each is handled in only one direction.
			for(int i=0;i<5;i++)
			{
				switch(i)
				{
					case 0:
					{
						if(!ckMeterNumber.Checked) continue;
						txtMeterNo.Text = "";
						break;
					}
					case 1:
					{
						if(!ckPassword.Checked) continue;
						txtPassword.Text = "";
						break;
					}
					case 2:
					{
						if(!ckStatus.Checked) continue;
						// Index 0 is the blank entry added in GetLocalLanguage, so the box looks
						// empty until a matching reply arrives.
						cmbStatus.SelectedIndex = 0;
						break;
					}
					case 3:
					{
						if(!ckMM.Checked) continue;
						cmbMeasure.SelectedIndex = 0;
						break;
					}
					case 4:
					{
						if(!ckYGConstant.Checked) continue;
						// This list has no blank entry, so -1 is used to clear it. Its Text then
						// becomes empty.
						cmbYGConstant.SelectedIndex = -1;
						break;
					}
				}
			}
			// Lets the cleared controls repaint before the read handler starts talking to the
			// meter.
			Application.DoEvents();
		}
		#endregion
		#region private void checkNum_count(object sender, System.EventArgs e)
		/// <summary>
		/// Wired to the five item checkboxes only, not to ckAll or the hidden ones. It starts at 0
		/// with all boxes unchecked, so it equals the number of checked items.
		/// </summary>
		private void checkNum_count(object sender, System.EventArgs e)
		{
			// The cast assumes sender is a CheckBox. InitializeComponent wires this handler only
			// to checkboxes.
			if(((CheckBox)sender).Checked)
				checkNum++;
			else
				checkNum--;
		}
		#endregion
		#endregion

		#region 组件设计器生成的代码
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is null unless the designer created container-owned components, so it is
			// disposed only when present.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and lays out every control. It wires checkNum_count to the five visible item
		/// checkboxes, ckAll to its own handler, and KeyPress and Leave on txtMeterNo. The hidden
		/// version and pulse-constant boxes are not wired to checkNum_count, so they never change
		/// checkNum.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.gbMeterPara = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.cmbYGConstant = new System.Windows.Forms.ComboBox();
			this.ckYGConstant = new System.Windows.Forms.CheckBox();
			this.cmbStatus = new System.Windows.Forms.ComboBox();
			this.ckStatus = new System.Windows.Forms.CheckBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.ckPassword = new System.Windows.Forms.CheckBox();
			this.cmbMeasure = new System.Windows.Forms.ComboBox();
			this.ckMM = new System.Windows.Forms.CheckBox();
			this.txtActiveConstant = new System.Windows.Forms.TextBox();
			this.cbActiveConstant = new System.Windows.Forms.CheckBox();
			this.txtVersion = new System.Windows.Forms.TextBox();
			this.cbProgramVersion = new System.Windows.Forms.CheckBox();
			this.txtReactiveConstant = new System.Windows.Forms.TextBox();
			this.cbReactiveConstant = new System.Windows.Forms.CheckBox();
			this.txtMeterNo = new System.Windows.Forms.TextBox();
			this.ckMeterNumber = new System.Windows.Forms.CheckBox();
			this.ckAll = new System.Windows.Forms.CheckBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnWriteMeter = new System.Windows.Forms.Button();
			this.btnStop = new System.Windows.Forms.Button();
			this.btnReadMeter = new System.Windows.Forms.Button();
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
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(700, 500);
			this.panel1.TabIndex = 0;
			// 
			// gbMeterPara
			// 
			this.gbMeterPara.Controls.Add(this.label2);
			this.gbMeterPara.Controls.Add(this.label1);
			this.gbMeterPara.Controls.Add(this.cmbYGConstant);
			this.gbMeterPara.Controls.Add(this.ckYGConstant);
			this.gbMeterPara.Controls.Add(this.cmbStatus);
			this.gbMeterPara.Controls.Add(this.ckStatus);
			this.gbMeterPara.Controls.Add(this.txtPassword);
			this.gbMeterPara.Controls.Add(this.ckPassword);
			this.gbMeterPara.Controls.Add(this.cmbMeasure);
			this.gbMeterPara.Controls.Add(this.ckMM);
			this.gbMeterPara.Controls.Add(this.txtActiveConstant);
			this.gbMeterPara.Controls.Add(this.cbActiveConstant);
			this.gbMeterPara.Controls.Add(this.txtVersion);
			this.gbMeterPara.Controls.Add(this.cbProgramVersion);
			this.gbMeterPara.Controls.Add(this.txtReactiveConstant);
			this.gbMeterPara.Controls.Add(this.cbReactiveConstant);
			this.gbMeterPara.Controls.Add(this.txtMeterNo);
			this.gbMeterPara.Controls.Add(this.ckMeterNumber);
			this.gbMeterPara.Controls.Add(this.ckAll);
			this.gbMeterPara.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbMeterPara.Location = new System.Drawing.Point(0, 49);
			this.gbMeterPara.Name = "gbMeterPara";
			this.gbMeterPara.Size = new System.Drawing.Size(700, 451);
			this.gbMeterPara.TabIndex = 1;
			this.gbMeterPara.TabStop = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(126, 108);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(71, 12);
			this.label2.TabIndex = 49;
			this.label2.Text = "(Read Only)";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(155, 73);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 12);
			this.label1.TabIndex = 48;
			this.label1.Text = "(Write Only)";
			// 
			// cmbYGConstant
			// 
			this.cmbYGConstant.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbYGConstant.FormattingEnabled = true;
			this.cmbYGConstant.Items.AddRange(new object[] {
				"1000",
				"0500",
				"0200",
				"0100"});
			this.cmbYGConstant.Location = new System.Drawing.Point(236, 173);
			this.cmbYGConstant.Name = "cmbYGConstant";
			this.cmbYGConstant.Size = new System.Drawing.Size(164, 20);
			this.cmbYGConstant.TabIndex = 47;
			// 
			// ckYGConstant
			// 
			this.ckYGConstant.AutoSize = true;
			this.ckYGConstant.Location = new System.Drawing.Point(48, 175);
			this.ckYGConstant.Name = "ckYGConstant";
			this.ckYGConstant.Size = new System.Drawing.Size(72, 16);
			this.ckYGConstant.TabIndex = 46;
			this.ckYGConstant.Text = "有功常数";
			this.ckYGConstant.UseVisualStyleBackColor = true;
			this.ckYGConstant.CheckedChanged += new System.EventHandler(this.checkNum_count);
			// 
			// cmbStatus
			// 
			this.cmbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbStatus.FormattingEnabled = true;
			this.cmbStatus.Location = new System.Drawing.Point(236, 105);
			this.cmbStatus.Name = "cmbStatus";
			this.cmbStatus.Size = new System.Drawing.Size(164, 20);
			this.cmbStatus.TabIndex = 45;
			// 
			// ckStatus
			// 
			this.ckStatus.AutoSize = true;
			this.ckStatus.Location = new System.Drawing.Point(48, 107);
			this.ckStatus.Name = "ckStatus";
			this.ckStatus.Size = new System.Drawing.Size(72, 16);
			this.ckStatus.TabIndex = 44;
			this.ckStatus.Text = "状态开关";
			this.ckStatus.UseVisualStyleBackColor = true;
			this.ckStatus.CheckedChanged += new System.EventHandler(this.checkNum_count);
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(236, 70);
			this.txtPassword.MaxLength = 6;
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Size = new System.Drawing.Size(164, 21);
			this.txtPassword.TabIndex = 43;
			// 
			// ckPassword
			// 
			this.ckPassword.AutoSize = true;
			this.ckPassword.Location = new System.Drawing.Point(48, 72);
			this.ckPassword.Name = "ckPassword";
			this.ckPassword.Size = new System.Drawing.Size(72, 16);
			this.ckPassword.TabIndex = 42;
			this.ckPassword.Text = "设置密码";
			this.ckPassword.UseVisualStyleBackColor = true;
			this.ckPassword.CheckedChanged += new System.EventHandler(this.checkNum_count);
			// 
			// cmbMeasure
			// 
			this.cmbMeasure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbMeasure.FormattingEnabled = true;
			this.cmbMeasure.Location = new System.Drawing.Point(236, 139);
			this.cmbMeasure.Name = "cmbMeasure";
			this.cmbMeasure.Size = new System.Drawing.Size(164, 20);
			this.cmbMeasure.TabIndex = 41;
			// 
			// ckMM
			// 
			this.ckMM.AutoSize = true;
			this.ckMM.Location = new System.Drawing.Point(48, 141);
			this.ckMM.Name = "ckMM";
			this.ckMM.Size = new System.Drawing.Size(120, 16);
			this.ckMM.TabIndex = 38;
			this.ckMM.Text = "Measurement Mode";
			this.ckMM.UseVisualStyleBackColor = true;
			this.ckMM.CheckedChanged += new System.EventHandler(this.checkNum_count);
			// 
			// txtActiveConstant
			// 
			this.txtActiveConstant.Location = new System.Drawing.Point(276, 347);
			this.txtActiveConstant.MaxLength = 50;
			this.txtActiveConstant.Name = "txtActiveConstant";
			this.txtActiveConstant.Size = new System.Drawing.Size(288, 21);
			this.txtActiveConstant.TabIndex = 37;
			this.txtActiveConstant.Visible = false;
			// 
			// cbActiveConstant
			// 
			this.cbActiveConstant.AutoSize = true;
			this.cbActiveConstant.Location = new System.Drawing.Point(48, 349);
			this.cbActiveConstant.Name = "cbActiveConstant";
			this.cbActiveConstant.Size = new System.Drawing.Size(150, 16);
			this.cbActiveConstant.TabIndex = 36;
			this.cbActiveConstant.Text = "Active pulse constant";
			this.cbActiveConstant.UseVisualStyleBackColor = true;
			this.cbActiveConstant.Visible = false;
			// 
			// txtVersion
			// 
			this.txtVersion.Location = new System.Drawing.Point(276, 320);
			this.txtVersion.MaxLength = 7;
			this.txtVersion.Name = "txtVersion";
			this.txtVersion.Size = new System.Drawing.Size(288, 21);
			this.txtVersion.TabIndex = 35;
			this.txtVersion.Visible = false;
			// 
			// cbProgramVersion
			// 
			this.cbProgramVersion.AutoSize = true;
			this.cbProgramVersion.Location = new System.Drawing.Point(48, 322);
			this.cbProgramVersion.Name = "cbProgramVersion";
			this.cbProgramVersion.Size = new System.Drawing.Size(156, 16);
			this.cbProgramVersion.TabIndex = 34;
			this.cbProgramVersion.Text = "Program version number";
			this.cbProgramVersion.UseVisualStyleBackColor = true;
			this.cbProgramVersion.Visible = false;
			// 
			// txtReactiveConstant
			// 
			this.txtReactiveConstant.Location = new System.Drawing.Point(276, 375);
			this.txtReactiveConstant.MaxLength = 8;
			this.txtReactiveConstant.Name = "txtReactiveConstant";
			this.txtReactiveConstant.Size = new System.Drawing.Size(288, 21);
			this.txtReactiveConstant.TabIndex = 33;
			this.txtReactiveConstant.Visible = false;
			// 
			// cbReactiveConstant
			// 
			this.cbReactiveConstant.AutoSize = true;
			this.cbReactiveConstant.Location = new System.Drawing.Point(48, 377);
			this.cbReactiveConstant.Name = "cbReactiveConstant";
			this.cbReactiveConstant.Size = new System.Drawing.Size(162, 16);
			this.cbReactiveConstant.TabIndex = 32;
			this.cbReactiveConstant.Text = "Reactive pulse constant";
			this.cbReactiveConstant.UseVisualStyleBackColor = true;
			this.cbReactiveConstant.Visible = false;
			// 
			// txtMeterNo
			// 
			this.txtMeterNo.Location = new System.Drawing.Point(236, 35);
			this.txtMeterNo.MaxLength = 8;
			this.txtMeterNo.Name = "txtMeterNo";
			this.txtMeterNo.Size = new System.Drawing.Size(164, 21);
			this.txtMeterNo.TabIndex = 2;
			this.txtMeterNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMeterNo_KeyPress);
			this.txtMeterNo.Leave += new System.EventHandler(this.txtMeterNo_Leave);
			// 
			// ckMeterNumber
			// 
			this.ckMeterNumber.AutoSize = true;
			this.ckMeterNumber.Location = new System.Drawing.Point(48, 37);
			this.ckMeterNumber.Name = "ckMeterNumber";
			this.ckMeterNumber.Size = new System.Drawing.Size(96, 16);
			this.ckMeterNumber.TabIndex = 1;
			this.ckMeterNumber.Text = "Meter Number";
			this.ckMeterNumber.UseVisualStyleBackColor = true;
			this.ckMeterNumber.CheckedChanged += new System.EventHandler(this.checkNum_count);
			// 
			// ckAll
			// 
			this.ckAll.AutoSize = true;
			this.ckAll.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.ckAll.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.ckAll.Location = new System.Drawing.Point(12, 3);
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
			this.panel2.Controls.Add(this.btnWriteMeter);
			this.panel2.Controls.Add(this.btnStop);
			this.panel2.Controls.Add(this.btnReadMeter);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(700, 49);
			this.panel2.TabIndex = 0;
			// 
			// btnWriteMeter
			// 
			this.btnWriteMeter.Image = global::PRIRALIO.Properties.Resources.png_1130;
			this.btnWriteMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnWriteMeter.Location = new System.Drawing.Point(115, 12);
			this.btnWriteMeter.Name = "btnWriteMeter";
			this.btnWriteMeter.Size = new System.Drawing.Size(97, 26);
			this.btnWriteMeter.TabIndex = 31;
			this.btnWriteMeter.Text = "编程";
			this.btnWriteMeter.UseVisualStyleBackColor = true;
			this.btnWriteMeter.Click += new System.EventHandler(this.btnWriteMeter_Click);
			// 
			// btnStop
			// 
			this.btnStop.Image = global::PRIRALIO.Properties.Resources.stop2;
			this.btnStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnStop.Location = new System.Drawing.Point(218, 12);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(97, 26);
			this.btnStop.TabIndex = 25;
			this.btnStop.Text = "停止";
			this.btnStop.UseVisualStyleBackColor = true;
			this.btnStop.Visible = false;
			// 
			// btnReadMeter
			// 
			this.btnReadMeter.Image = global::PRIRALIO.Properties.Resources.reading1;
			this.btnReadMeter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnReadMeter.Location = new System.Drawing.Point(12, 12);
			this.btnReadMeter.Name = "btnReadMeter";
			this.btnReadMeter.Size = new System.Drawing.Size(97, 26);
			this.btnReadMeter.TabIndex = 24;
			this.btnReadMeter.Text = "抄表";
			this.btnReadMeter.UseVisualStyleBackColor = true;
			this.btnReadMeter.Click += new System.EventHandler(this.btnReadMeter_Click);
			// 
			// MeterPara
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Name = "MeterPara";
			this.Size = new System.Drawing.Size(700, 500);
			this.Tag = "MeterPara";
			this.Load += new System.EventHandler(this.MeterPara_Load);
			this.panel1.ResumeLayout(false);
			this.gbMeterPara.ResumeLayout(false);
			this.gbMeterPara.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
