using System.Windows.Forms;

namespace Ixritra.GX.Controls
{
    /// <summary>
    /// A control that names the buddy control reserving space on its left.
    /// </summary>
    public interface ILeftBuddyDesignator
    {
        /// <summary>
        /// Gets or sets the buddy control. Can be null.
        /// </summary>
        Control BuddyControl { get; set; }
    }
}
