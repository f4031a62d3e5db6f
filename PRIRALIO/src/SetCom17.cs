/*
 * Builds a settings dialog from a table of section, key and default triples. The constructor reads
 * each key from sys.cfg and makes a labelled row for it, and OK writes every row back. Subclasses
 * pass their own table; Cancel writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PRIRALIO
{
    /// <summary>
    /// Communication settings of an IEC 62056-21 meter, kept in sys.cfg.
    /// </summary>
    public class SetCom17 : Form
    {
        protected Language lang = new Language();
        protected IniFiles.IniFiles ini = new IniFiles.IniFiles();
        private TableLayoutPanel table = new TableLayoutPanel();
        /// <summary>
        /// Section and key of each row, paired with its editor, in table order.
        /// </summary>
        private List<KeyValuePair<string[], Control>> fields = new List<KeyValuePair<string[], Control>>();

        public SetCom17()
            : this(new string[,] {
                { "COM", "COM", "COM1" }, { "COM", "BaudRate", "300" }, { "COM", "SleeppingTime", "200" },
                { "COM", "WaittingTime", "1500" }, { "COM", "RS485", "False" }, { "Config", "LoopNums", "1" },
                { "Config", "MeterAddr", "" }, { "Config", "Password_IEC62056", "" } })
        {
        }

        /// <summary>
        /// Builds one row a key: section, key and default value.
        /// </summary>
        protected SetCom17(string[,] keys)
        {
            ini.IniFileName = Application.StartupPath + "\\sys.cfg";
            Text = lang.GetLanguage("PreConnectCommSet");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            table.ColumnCount = 2;
            table.AutoSize = true;
            table.Dock = DockStyle.Fill;
            table.Padding = new Padding(10);
            // With two columns, each label and its editor fill one row; OK and Cancel share the
            // last row.
            for (int i = 0; i < keys.GetLength(0); i++)
            {
                string value = ini.ReadStrValue(keys[i, 0], keys[i, 1], keys[i, 2]);
                Control c;
                // The default decides the editor: only a default of exactly True or False gives a
                // check box, ticked when the stored value reads true in any letter case.
                if (keys[i, 2] == "True" || keys[i, 2] == "False")
                    c = new CheckBox { Checked = value.ToLower() == "true" };
                else
                    c = new TextBox { Text = value, Width = 200 };
                c.Name = keys[i, 1];
                table.Controls.Add(new Label { Text = lang.GetLanguage(keys[i, 1]), AutoSize = true, Anchor = AnchorStyles.Left });
                table.Controls.Add(c);
                fields.Add(new KeyValuePair<string[], Control>(new string[] { keys[i, 0], keys[i, 1] }, c));
            }
            // Both buttons set DialogResult, so a modal dialog closes once the click, including
            // the saving in btnOK_Click, has been handled.
            Button ok = new Button { Text = lang.GetLanguage("OK"), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = lang.GetLanguage("Cancel"), DialogResult = DialogResult.Cancel };
            ok.Click += btnOK_Click;
            table.Controls.Add(ok);
            table.Controls.Add(cancel);
            Controls.Add(table);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (KeyValuePair<string[], Control> field in fields)
            {
                CheckBox cb = field.Value as CheckBox;
                // Check boxes save True or False, matching the defaults that make them check boxes
                // again; text is trimmed.
                ini.WriteStrValue(field.Key[0], field.Key[1], cb != null ? cb.Checked.ToString() : field.Value.Text.Trim());
            }
        }
    }
}
