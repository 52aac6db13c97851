using System.Windows.Forms;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// A composite control whose inner control gives the designer its snap lines.
    /// </summary>
    public interface IDesignContainerControl
    {
        /// <summary>
        /// The inner control the designer snaps to.
        /// </summary>
        Control SnapControl { get; }
    }
}
