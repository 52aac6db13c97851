using System.Windows.Forms;

namespace Ixritra.GX.Controls.Helpers
{
    /// <summary>
    /// Compatible text rendering helper.
    /// </summary>
    public static class CTRHelper
    {
        /// <summary>
        /// Makes a button draw its text with GDI rather than the compatible GDI+ rendering.
        /// </summary>
        public static void DisableCTRIfNecessary(ButtonBase button)
        {
            button.UseCompatibleTextRendering = false;
        }
    }
}
