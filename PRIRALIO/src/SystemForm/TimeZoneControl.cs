/*
 * Lets the user pick a time zone from a drop-down of 25 UTC offset labels, each bound to a
 * four-character hex key that SelectedZone reads and writes. Construction fills the list and
 * selects index 15 (key FF4C) as the default. An assigned key is upper-cased and looked up. An
 * unknown key reverts to the default and shows the rejected text in a red label, which hides again
 * on the next selection change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PRIRALIO.SystemForm
{
    public partial class TimeZoneControl : UserControl
    {
        public TimeZoneControl()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it binds data to the combo box that
            // InitializeComponent creates.
            getLocalLanguage();
        }

        private void getLocalLanguage()
        {
            List<KeyValuePair<string, string>> lst = new List<KeyValuePair<string, string>>();
            lst.Add(new KeyValuePair<string, string>("02D0", "UTC-12:00"));
            lst.Add(new KeyValuePair<string, string>("0294", "UTC-11:00"));
            lst.Add(new KeyValuePair<string, string>("0258", "UTC-10:00"));
            lst.Add(new KeyValuePair<string, string>("021C", "UTC-09:00"));
            lst.Add(new KeyValuePair<string, string>("01E0", "UTC-08:00"));
            lst.Add(new KeyValuePair<string, string>("01A4", "UTC-07:00"));
            lst.Add(new KeyValuePair<string, string>("0168", "UTC-06:00"));
            lst.Add(new KeyValuePair<string, string>("012C", "UTC-05:00"));
            lst.Add(new KeyValuePair<string, string>("00F0", "UTC-04:00"));
            lst.Add(new KeyValuePair<string, string>("00B4", "UTC-03:00"));
            lst.Add(new KeyValuePair<string, string>("0078", "UTC-02:00"));
            lst.Add(new KeyValuePair<string, string>("003C", "UTC-01:00"));
            lst.Add(new KeyValuePair<string, string>("0000", "UTC+00:00"));
            lst.Add(new KeyValuePair<string, string>("FFC4", "UTC+01:00"));
            lst.Add(new KeyValuePair<string, string>("FF88", "UTC+02:00"));
            lst.Add(new KeyValuePair<string, string>("FF4C", "UTC+03:00"));
            lst.Add(new KeyValuePair<string, string>("FF10", "UTC+04:00"));
            lst.Add(new KeyValuePair<string, string>("FED4", "UTC+05:00"));
            lst.Add(new KeyValuePair<string, string>("FE98", "UTC+06:00"));
            lst.Add(new KeyValuePair<string, string>("FE5C", "UTC+07:00"));
            lst.Add(new KeyValuePair<string, string>("FE20", "UTC+08:00"));
            lst.Add(new KeyValuePair<string, string>("FDE4", "UTC+09:00"));
            lst.Add(new KeyValuePair<string, string>("FDA8", "UTC+10:00"));
            lst.Add(new KeyValuePair<string, string>("FD6C", "UTC+11:00"));
            lst.Add(new KeyValuePair<string, string>("FD30", "UTC+12:00"));
            cmb.DataSource = lst;
            // The combo box shows each pair's Value label, while SelectedValue returns the
            // matching Key string.
            cmb.DisplayMember = "Value";
            cmb.ValueMember = "Key";
            // Index 15 is the UTC+03:00 entry with key FF4C, the same key the getter falls back
            // to.
            cmb.SelectedIndex = 15;//显示默认
        }


        /// <summary>
        /// 设置界面上的选项 如果存贮的信息是错的，则默认设置为FF4C 
        /// </summary>
        public string SelectedZone
        {
            set
            {
                try
                {
                    cmb.SelectedValue = value.ToUpper();
                    // A key that is not in the list leaves SelectedValue null, and throwing sends
                    // that case to the catch block.
                    if (cmb.SelectedValue == null)
                        throw new Exception("Error Time Zone: " + value.ToUpper());
                }
                catch
                {
                    // The index is reset before the label is shown because a changed index raises
                    // SelectedIndexChanged, whose handler would hide the label again.
                    cmb.SelectedIndex = 15;//设置为默认
                    lbError.Visible = true;
                    lbError.Text = "Err: " + value.ToUpper();
                }
            }
            get
            {

                // Returns FF4C whenever nothing is selected.
                return cmb.SelectedValue == null ? "FF4C" : cmb.SelectedValue.ToString();
            }
        }

        private void Cmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbError.Visible) lbError.Visible = false;
        }
    }
}
