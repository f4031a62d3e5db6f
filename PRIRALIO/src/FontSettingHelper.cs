/*
 * Reads the surface font from the configuration and sets it on a control, then sets a grid font on
 * every DataGridView found at any depth beneath that control.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PRIRALIO
{
    /// <summary>
    /// Applies the fonts of sys.cfg (Config/SurfaceFont, SurfaceFontSize; DgvFont, DgvSize for
    /// grids) to a screen.
    /// </summary>
    public static class FontSettingHelper
    {
        public static void FontSettings(IniFiles.IniFiles ini, Control target)
        {
            float size;
            // A missing, unparsable, zero or negative size falls back to 9 points.
            if (!float.TryParse(ini.ReadStrValue("Config", "SurfaceFontSize", "9"), out size) || size <= 0)
                size = 9f;
            target.Font = new Font(ini.ReadStrValue("Config", "SurfaceFont", "Arial"), size);
            float dgvSize;
            // Grid size defaults to the surface size already chosen, so a SurfaceFontSize of 12
            // with no DgvSize gives grids 12 points.
            if (!float.TryParse(ini.ReadStrValue("Config", "DgvSize", size.ToString()), out dgvSize) || dgvSize <= 0)
                dgvSize = size;
            Font dgvFont = new Font(ini.ReadStrValue("Config", "DgvFont", target.Font.Name), dgvSize);
            SetGridFont(target, dgvFont);
        }

        private static void SetGridFont(Control parent, Font font)
        {
            foreach (Control c in parent.Controls)
            {
                // A grid gets the font, but its own child controls are not searched.
                if (c is DataGridView)
                    c.Font = font;
                else
                    SetGridFont(c, font);
            }
        }
    }
}
