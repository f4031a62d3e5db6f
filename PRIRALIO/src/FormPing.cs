/*
 * Pings a host a chosen number of times on a worker thread and streams each result into the
 * read-only text box. A click on Ping packs host, count and timeout into one string and starts
 * doPing on a new thread. Every piece of output goes back through Invoke to showPingInfo on the UI
 * thread. The shared bStopPing flag lets Stop end the loop between pings, and the IP field seeds
 * the host box when the form loads.
 */
using System;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace PRIRALIO
{
    public partial class FormPing : Form
    {
        /// <summary>
        /// Set by the opening code before the form loads. FormPing_Load copies it into the host
        /// box, replacing the designer default even when it is still empty.
        /// </summary>
        public string IP = string.Empty;
        private Thread threadDoWork = null;
        private bool bStopPing = false;        

        public FormPing()
        {
            InitializeComponent();
        }
        
        private void btnPing_Click(object sender, EventArgs e)
        {
            // Aborts any ping thread still running, so only one loop writes to the text box. The
            // flag is reset afterwards, so a Stop pressed during an earlier run does not end the
            // new one.
            if (threadDoWork != null && threadDoWork.IsAlive) threadDoWork.Abort();
            threadDoWork = new Thread(new ParameterizedThreadStart(doPing));
            bStopPing = false;
            threadDoWork.Start(tbHost.Text + "*" + nudPingCount.Value.ToString() + "*" + nudPingOverTime.Value.ToString());
        }

        private delegate void delShowPingInfo(string info);
        private void doPing(object strPara)
        {
            string s = (string)strPara;
            string host = s.Split('*')[0];
            int pingCnt = int.Parse(s.Split('*')[1]);
            int pingOverTime = int.Parse(s.Split('*')[2]);
            using (Ping pingSender = new Ping())
            {
                try
                {
                    PingOptions options = new PingOptions();

                    // Use the default Ttl value which is 128,
                    // but change the fragmentation behavior.
                    options.DontFragment = true;

                    // Create a buffer of 32 bytes of data to be transmitted.
                    string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
                    byte[] buffer = Encoding.ASCII.GetBytes(data);
                    // Seconds from the timeout box become the millisecond timeout Send expects: 5
                    // gives 5000.
                    int nTimeOut = 1000 * pingOverTime;

                    this.Invoke(new delShowPingInfo(showPingInfo), "Start Ping " + DateTime.Now.ToString() + ":\r\n");
                    for (int i = 0; i < pingCnt; i++)
                    {
                        // Checked once per iteration, so Stop takes effect only after the current
                        // Send and pause have finished.
                        if (bStopPing)
                        {
                            this.Invoke(new delShowPingInfo(showPingInfo), "Stopped;");
                            break;
                        }

                        // This prefix has no trailing ';', so showPingInfo leaves the line open
                        // and the result appended next lands on the same line.
                        this.Invoke(new delShowPingInfo(showPingInfo), "[" + DateTime.Now + "]Ping to " + host + ": ");

                        PingReply reply = pingSender.Send(host, nTimeOut, buffer, options);
                        if (reply.Status == IPStatus.Success)
                        {
                            string show = String.Format("Success, TTL: {1}, Buffer size: {2}, RoundTrip time: {3} ms;",
                                reply.Address.ToString(), reply.Options.Ttl, reply.Buffer.Length, reply.RoundtripTime);
                            this.Invoke(new delShowPingInfo(showPingInfo), show);
                        }
                        else
                        {
                            this.Invoke(new delShowPingInfo(showPingInfo), reply.Status.ToString() + ";");
                        }
                        Thread.Sleep(500);
                    }
                }
                catch(Exception ex)
                {
                    // Reporting the error can itself fail once the form is closed, so those two
                    // exceptions are swallowed and the thread simply ends.
                    try
                    {
                        this.Invoke(new delShowPingInfo(showPingInfo), ex.Message + ";");
                    }
                    catch (ObjectDisposedException) { }
                    catch (InvalidOperationException) { }
                }
            }            
        }

        /// <summary>
        /// Runs on the UI thread. Text ending in ';' closes a line; anything else stays open for
        /// the next append. Moving the caret to the end and scrolling keeps the newest output in
        /// view.
        /// </summary>
        private void showPingInfo(string info)
        {
            rtbPingInfo.AppendText(info);
            if (info.EndsWith(";"))
            {
                rtbPingInfo.AppendText("\r\n");
            }
            rtbPingInfo.Select(rtbPingInfo.Text.Length, 0);
            rtbPingInfo.ScrollToCaret();
            rtbPingInfo.Refresh();    
        }

        private void btnStopPing_Click(object sender, EventArgs e)
        {
            // Only sets the flag; the worker thread reads it before its next ping.
            bStopPing = true;
        }

        private void btnClearPing_Click(object sender, EventArgs e)
        {
            rtbPingInfo.Clear();
        }
        
        private void FormPing_Load(object sender, EventArgs e)
        {
            tbHost.Text = IP;
        }
    }
}
