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

        /// <summary>
        /// A value read from the meter, held within the box's Minimum..Maximum: the Value setter
        /// throws outside them.
        /// </summary>
        public static decimal ClampToRange(NumericUpDown nud, decimal value)
        {
            return value < nud.Minimum ? nud.Minimum : value > nud.Maximum ? nud.Maximum : value;
        }
    }
}
