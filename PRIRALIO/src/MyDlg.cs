/*
 * Shows modal message boxes whose titles come from the language file, and returns the user's
 * choice where the box offers one.
 */
using System.Windows.Forms;

namespace PRIRALIO
{
    /// <summary>
    /// The program's message boxes.
    /// </summary>
    public class MyDlg
    {
        private Language lang = new Language();

        public void ErrorDlg(string text)
        {
            MessageBox.Show(text, lang.GetLanguage("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void InfoDlg(string text)
        {
            MessageBox.Show(text, lang.GetLanguage("tips"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public bool WarnDlg(string text)
        {
            // True only when the user picks Yes.
            return MessageBox.Show(text, lang.GetLanguage("tips"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
        }

        public bool ConfirmDlg(string text)
        {
            // True only for OK; Cancel or closing the box gives false.
            return MessageBox.Show(text, lang.GetLanguage("tips"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }
    }
}
