using System;
using System.Windows.Forms;

namespace PRIRALIO.Utils
{
    public static class NumericUpDownUtils
    {
        /// <summary>
        /// Leave handler of a NumericUpDown: a cleared box is set back to its minimum.
        /// </summary>
        public static void NumericChanged(object sender, EventArgs e)
        {
            NumericUpDown nud = sender as NumericUpDown;
            if (nud != null && nud.Text == "")
            {
                nud.Text = nud.Minimum.ToString();
                nud.Value = nud.Minimum;
            }
        }
    }
}
