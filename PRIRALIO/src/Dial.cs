/*
 * Runs a phone dial-up over a serial port from a small form. Dialling reads the port name from
 * sys.cfg beside the executable and opens it at the baud rate in the combo box. It then runs ATE0,
 * ATX1 and DialUp in that order, stops at the first step that fails, and closes the port. Hang-up
 * opens the port again, sends HangUp and closes it. The baud rate and number are read from sys.cfg
 * on load and written back on closing.
 */
using System;
using System.Windows.Forms;
using IniFiles;
using Dial;

namespace PRIRALIO
{
    public partial class Dial : Form
    {
        /// <summary>
        /// Shared by every handler; the same phone object is opened at the start of each click and
        /// closed in that click's finally block.
        /// </summary>
        Language lang = new Language();
        MyDlg dlg = new MyDlg();
        DialClasss phone = new DialClasss();
        
        public Dial()
        {
            InitializeComponent();
        }

        private void GetLocalLanguage()
        {
            this.Text = lang.GetLanguage("RemoteCom");
            btnClose.Text = lang.GetLanguage("Close");
            btnStop.Text = lang.GetLanguage("HangUp");
            btnDial.Text = lang.GetLanguage("DialUp");
            lbTelNumber.Text = lang.GetLanguage("TelNumber");
            lbBaudrate.Text = lang.GetLanguage("BaudRate");
        }

        /// <summary>
        /// Refresh repaints at once because the click handlers block the UI thread, so normal paint
        /// messages would wait until they return; the 100 ms sleep keeps each step's text visible.
        /// </summary>
        private void RefreshRemark(string s)
        {
            txtRemark.Text = s;
            this.Refresh();
            System.Threading.Thread.Sleep(100);
        }

        private void btnDial_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles myIni = new IniFiles.IniFiles();
            myIni.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comPort = myIni.ReadStrValue("COM", "COM", "COM1");
            try
            {
                this.Cursor = Cursors.WaitCursor;
                RefreshRemark(lang.GetLanguage("Step_OpenCOM"));
                // Convert.ToInt32 throws FormatException when the combo text is not a number; the
                // finally block still resets the cursor and calls CloseCom as the exception leaves
                // the handler.
                if (!phone.OpenCom(comPort, Convert.ToInt32(cbBaudRate.Text), "8,1,N"))
                {
                    this.Cursor = Cursors.Default;
                    dlg.ErrorDlg(lang.GetLanguage("Step_OpenCOM_Fail"));
                    return;
                }
                RefreshRemark("ATE0...");
                if (!phone.ATE0(2000))
                {
                    this.Cursor = Cursors.Default;
                    dlg.ErrorDlg(lang.GetLanguage("Step_Dial_Fail"));
                    return;
                }
                RefreshRemark("ATX1...");
                if (!phone.ATX1(2000))
                {
                    this.Cursor = Cursors.Default;
                    dlg.ErrorDlg(lang.GetLanguage("Step_Dial_Fail"));
                    return;
                }

                RefreshRemark(lang.GetLanguage("Step_DialUp") + " " + txtPhoneNumber.Text);
                // The number is sent exactly as typed, with no check for empty text.
                if (!phone.DialUp(45000, txtPhoneNumber.Text))
                {
                    this.Cursor = Cursors.Default;
                    dlg.ErrorDlg(lang.GetLanguage("Step_Dial_Fail"));
                    return;
                }
                RefreshRemark(lang.GetLanguage("Step_DialOK"));
                dlg.InfoDlg(lang.GetLanguage("Step_DialOK"));
            }
            finally 
            {
                this.Cursor = Cursors.Default;
                phone.CloseCom();
            }
        }

        private void Dial_Load(object sender, EventArgs e)
        {
            txtRemark.Text = lang.GetLanguage("PrepareDialUp");
            GetLocalLanguage();

            IniFiles.IniFiles myIni = new IniFiles.IniFiles();
            myIni.IniFileName = Application.StartupPath + "\\sys.cfg";
            // A missing key gives 115200 and an empty number, which replaces the designer's
            // default text.
            this.cbBaudRate.Text = myIni.ReadStrValue("COM", "DialBaudRate", "115200");
            this.txtPhoneNumber.Text = myIni.ReadStrValue("COM", "DialNumber", "");
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            IniFiles.IniFiles myIni = new IniFiles.IniFiles();
            myIni.IniFileName = Application.StartupPath + "\\sys.cfg";
            string comPort = myIni.ReadStrValue("COM", "COM", "COM1");
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Hang-up cannot reuse the port from dialling, because btnDial_Click closes it in
                // its finally block.
                if (!phone.OpenCom(comPort, Convert.ToInt32(cbBaudRate.Text), "8,1,N"))
                {
                    dlg.ErrorDlg(lang.GetLanguage("Step_OpenCOM_Fail"));
                    return;
                }
                if (!phone.HangUp(2000))
                {
                    dlg.ErrorDlg(lang.GetLanguage("Step_HangUp_Fail"));
                    return;
                }

                RefreshRemark(lang.GetLanguage("Step_HangUp_OK"));
                dlg.InfoDlg(lang.GetLanguage("Step_HangUp_OK"));
            }
            finally
            {
                phone.CloseCom();
                this.Cursor = Cursors.Default;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Dial_FormClosing(object sender, FormClosingEventArgs e)
        {
            IniFiles.IniFiles myIni = new IniFiles.IniFiles();
            myIni.IniFileName = Application.StartupPath + "\\sys.cfg";
            // Saved as typed, so a baud rate typed outside the list is stored and reloaded next
            // time.
            myIni.WriteStrValue("COM", "DialBaudRate", this.cbBaudRate.Text);

            myIni.WriteStrValue("COM", "DialNumber", this.txtPhoneNumber.Text);
        }
    }
}
